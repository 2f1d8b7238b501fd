/*
 * Names a note; it adds nothing to the inherited folder and identifier.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class NoteID : GenericItemID
    {
    }
}
