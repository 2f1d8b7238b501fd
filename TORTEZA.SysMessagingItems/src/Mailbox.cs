using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A mailbox that a reader reports; the host only hangs it on a tree node.
    /// </summary>
    [Serializable]
    public class Mailbox
    {
    }
}
