/*
 * Holds one distribution list, as a reader raises it through eventDistListFound or returns it from
 * IReader2.GetDistributionList. Members and Attachments are untyped ArrayLists, so each element
 * needs a cast when read.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class DistListItem : GenericMessageItem
    {
        public DistributionListID DistList_ID;

        public string DLName;
        public string Subject;
        public string Categories;
        public string Location;
        public string To;
        public string SenderEmailAddress;
        public DateTime CreationTime;
        public DateTime SentOn;
        public int Size;

        /// <summary>The list's members, each a DistListEntry.</summary>
        public ArrayList Members;

        /// <summary>The list's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
