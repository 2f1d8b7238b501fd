using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Names a mailbox: the reader that found it and the mailbox's own identifier.
    /// </summary>
    [Serializable]
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;

        public MailboxID()
        {
        }

        public MailboxID(string p_strReaderID, string p_strMailboxID)
        {
            m_strReaderID = p_strReaderID;
            m_strMailboxID = p_strMailboxID;
        }
    }
}
