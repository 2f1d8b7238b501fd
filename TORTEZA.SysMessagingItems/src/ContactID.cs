/*
 * Identifies a contact, the key that IReader2.GetContact takes; it adds nothing to GenericItemID.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class ContactID : GenericItemID
    {
    }
}
