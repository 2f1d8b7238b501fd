using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.Model
{
    public class UniqueIDTests
    {
        [Fact]
        public void FolderKey_LessItsLastPart_IsTheReaderMailboxFolderKeyOfTheViewTables()
        {
            // The view keeps its tables under ReaderID_MailboxID_FolderID and finds them again by
            // cutting the instance key at its last underscore.
            string strKey = new FolderID("reader1", "mailbox1", "folder1").GetUniqueFolderID();

            Assert.Equal("reader1_mailbox1_folder1", strKey.Remove(strKey.LastIndexOf('_')));
        }

        [Fact]
        public void JournalKey_IsReadBackIntoTheSameJournalAndFolder()
        {
            JournalID objJournalID = new JournalID("reader1", "mailbox1", "folder1", "journal7");

            JournalID objReadBack = JournalID.GetJournalIDObject(objJournalID.GetUniqueID());

            Assert.Equal("journal7", objReadBack.strJournalID);
            Assert.Equal("folder1", objReadBack.m_objFolderID.m_strFolderID);
            Assert.Equal("reader1", objReadBack.m_objFolderID.m_objMailboxId.m_strReaderID);
            Assert.Equal("mailbox1", objReadBack.m_objFolderID.m_objMailboxId.m_strMailboxID);
        }
    }
}
