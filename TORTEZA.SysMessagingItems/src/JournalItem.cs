/*
 * A serializable record of one journal entry, kept as public fields with no behaviour of its own.
 * Journal_ID names the entry, and the inherited class type tells it apart from the other item
 * kinds.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class JournalItem : GenericMessageItem
    {
        public JournalID Journal_ID;

        public string Subject;
        public string Body;
        public string RTFBody;
        public string Categories;
        public string Companies;
        public string To;
        public string SenderEmailAddress;
        /// <summary>The kind of entry (e-mail message, phone call ...).</summary>
        public string Type;
        public string TypeDescription;

        /// <summary>
        /// Start, End and Duration are separate fields, and nothing here derives one from the
        /// others, so whoever fills them must keep them consistent.
        /// </summary>
        public DateTime Start;
        public DateTime End;
        /// <summary>In minutes.</summary>
        public int Duration;
        public DateTime CreationTime;
        public DateTime SentOn;
        public int Size;

        public bool DocPosted;
        public bool DocPrinted;
        public bool DocRouted;
        public bool DocSaved;

        /// <summary>The entry's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
