using System;
using System.Threading;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Names a folder: its mailbox, the folder's own identifier and the kind of items it holds.
    /// </summary>
    [Serializable]
    public class FolderID
    {
        public MailboxID m_objMailboxId;
        public string m_strFolderID;
        public FolderType m_FolderType;

        public FolderID()
        {
        }

        /// <summary>
        /// A copy that shares the mailbox ID, so that the copy's folder type can be changed alone.
        /// </summary>
        public FolderID(FolderID p_objFolderID)
        {
            m_objMailboxId = p_objFolderID.m_objMailboxId;
            m_strFolderID = p_objFolderID.m_strFolderID;
            m_FolderType = p_objFolderID.m_FolderType;
        }

        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID)
        {
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
        }

        /// <summary>
        /// The key ReaderID_MailboxID_FolderID_ThreadID. The hosts drop the part after the last
        /// underscore (the ID of the thread that built the key) to get the folder's key
        /// ReaderID_MailboxID_FolderID, and the item IDs add "_" and the item's identifier.
        /// </summary>
        public string GetUniqueFolderID()
        {
            return m_objMailboxId.m_strReaderID + "_" + m_objMailboxId.m_strMailboxID + "_" +
                m_strFolderID + "_" + Thread.CurrentThread.ManagedThreadId;
        }

        /// <summary>
        /// Reads back a key made by GetUniqueFolderID: the reader and mailbox IDs are the first two
        /// parts, the folder ID is everything up to the last underscore.
        /// </summary>
        public static FolderID GetFolderObject(string p_strUniqueFolderID)
        {
            string[] arr = p_strUniqueFolderID.Split('_');
            int iFolderStart = arr[0].Length + arr[1].Length + 2;
            string strFolderID = p_strUniqueFolderID.Substring(iFolderStart,
                p_strUniqueFolderID.LastIndexOf('_') - iFolderStart);
            return new FolderID(arr[0], arr[1], strFolderID);
        }
    }
}
