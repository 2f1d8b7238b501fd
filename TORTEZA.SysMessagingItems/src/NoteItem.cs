/*
 * A serializable record of one note, kept as public fields with no behaviour and named by Note_ID.
 * Color, Height and Width sit beside the text and date fields that the other item kinds share.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class NoteItem : GenericMessageItem
    {
        public NoteID Note_ID;

        public string Subject;
        public string Body;
        public string RTFBody;
        public string Categories;
        public string To;
        public string SenderEmailAddress;
        public DateTime CreationTime;
        public DateTime SentOn;
        public int Size;

        public int Color;
        public int Height;
        public int Width;

        /// <summary>The note's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
