/*
 * Identifies one mail. The four-string constructor builds its folder ID and stores the mail
 * identifier in both m_strMailID and m_strGenericID, so GetUniqueID ends with it.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class MailID : GenericItemID
    {
        public string m_strMailID;

        /// <summary>
        /// This constructor leaves m_objFolderID null, so it must be set before GetUniqueID is
        /// called.
        /// </summary>
        public MailID()
        {
        }

        public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_strGenericID = m_strMailID = p_strMailID;
        }
    }
}
