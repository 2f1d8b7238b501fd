using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Names an attachment: the item it belongs to, that item's class, and the attachment's own
    /// identifier (a reader's index, or a file path).
    /// </summary>
    [Serializable]
    public class AttachmentID
    {
        public GenericItemID m_objItemID;
        public IPMClassType m_objItemType;
        public string m_strAttachmentID;

        public AttachmentID()
        {
        }

        /// <summary>
        /// The attachment p_strAttachmentID of the mail p_strMailID in the given folder.
        /// </summary>
        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID,
                            string p_strAttachmentID)
        {
            m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID);
            m_strAttachmentID = p_strAttachmentID;
        }
    }
}
