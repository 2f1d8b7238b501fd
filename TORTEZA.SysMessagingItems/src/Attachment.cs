using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class Attachment
    {
        public AttachmentID Attachment_ID;
        public string FileName;
        public string FileNameLong;
        public string DisplayName;
        public string Extension;
        public string ContentID;
        public string Attachment_Path;
        public int FileSize;
        /// <summary>The attachment's content.</summary>
        public byte[] AsArray;
        public bool Hidden;
        public bool AttachmentContactPhoto;
        /// <summary>True when the attachment is itself a message, held in EmbeddedMessage.</summary>
        public bool IsEmbeded;
        public object EmbeddedMessage;
        public DateTime CreationTime;
        public DateTime LastModificationTime;
        public FileMetaDataProperties FileMetaDataProperties;
    }

    /// <summary>Dates that the file system keeps for an attached file.</summary>
    [Serializable]
    public class FileMetaDataProperties
    {
        public DateTime LastAccessTimeDate;
    }
}
