/*
 * Identifies a journal by pairing a folder ID with a journal string, and converts it to and from
 * one underscore-joined string; the constructors set the folder type to Journals. GetUniqueID
 * appends the journal part to the folder's unique ID, and GetJournalIDObject splits it back off at
 * the last underscore.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class JournalID : GenericItemID
    {
        public string strJournalID;

        public JournalID()
        {
        }

        public JournalID(JournalID p_objJournalID)
        {
            this.m_objFolderID = new FolderID(p_objJournalID.m_objFolderID);
            this.m_objFolderID.m_FolderType = iFolderType.Journals;
            // The journal string is kept in both fields so base-class code sees the same value.
            m_strGenericID = strJournalID = p_objJournalID.strJournalID;
        }

        public JournalID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strJournalID)
        {
            m_objFolderID = new FolderID(p_strReaderID, p_strMailboxID, p_strFolderID);
            m_objFolderID.m_FolderType = iFolderType.Journals;
            m_strGenericID = strJournalID = p_strJournalID;
        }

        public string GetUniqueID()
        {
            string strID = string.Empty;
            strID = m_objFolderID.GetUniqueFolderID() + "_" + strJournalID;
            return strID;
        }

        public static JournalID GetJournalIDObject(string p_strUniqueID)
        {
            JournalID objJournalID = null;
            char cSeparator = '_';
            string[] arr = null;
            string strFolderID = string.Empty;

            if (p_strUniqueID.Contains(cSeparator.ToString()))
            {
                arr = p_strUniqueID.Split(cSeparator);
                // Only exactly five underscore-separated parts are accepted; otherwise null is
                // returned. For "a_b_c_d_j", the folder part is "a_b_c_d" and the journal part is
                // "j".
                if (arr.Length == 5)
                {
                    objJournalID = new JournalID();
                    strFolderID = p_strUniqueID.Substring(0, p_strUniqueID.LastIndexOf(cSeparator));
                    objJournalID.m_objFolderID = FolderID.GetFolderObject(strFolderID);
                    objJournalID.m_strGenericID = objJournalID.strJournalID = arr[arr.Length - 1];
                }
            }
            
            return objJournalID;
        }
    }
}
