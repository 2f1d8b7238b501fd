/*
 * Serializable data holder with four public string fields per entry; it has no behaviour.
 */
namespace TORTEZA.SysMessagingItems
{
    [System.Serializable]
    public class DistListEntry
    {
        public string Name;
        public string Type;
        public string EmailID;
        public string EntryID;
    }
}
