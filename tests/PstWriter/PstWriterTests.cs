using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Tests.PstWriter
{
    public class PstWriterTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "PstWriterTests_" + Guid.NewGuid().ToString("N"));

        public PstWriterTests()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "Export"));
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>The PST entry of Writer.xml, read as ViewManager's GetClassNameFromWriterXMLFile reads it.</summary>
        private static void GetPstWriterEntry(out string p_className, out string p_dllName)
        {
            string l_appDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            XmlDocument l_doc = new XmlDocument();
            l_doc.LoadXml(new FileProtection().DecryptXMLFile(Path.Combine(l_appDir, "XML", "Writer.xml")));
            XmlNode l_node = l_doc.GetElementsByTagName("Writer").Cast<XmlNode>().Single(n => n.Attributes["Name"].Value.ToLower() == "pst");
            p_className = l_node.Attributes["ClassName"].Value;
            p_dllName = l_node.Attributes["Dll"].Value;
        }

        private string WriteEml(string p_name, string p_from, string p_subject)
        {
            string l_path = Path.Combine(m_dir, p_name);
            File.WriteAllText(l_path, "From: " + p_from + "\r\nTo: Kim Lee <kim@example.org>\r\nSubject: " + p_subject +
                "\r\nDate: Tue, 02 Jan 2024 10:00:00 +0000\r\nMIME-Version: 1.0\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nBody of " + p_subject + "\r\n");
            return l_path;
        }

        [Fact]
        public void PstExportAsViewManagerDrivesItWritesBothMailsUnderTheFolderOfOneFile()
        {
            string l_className, l_dllName;
            GetPstWriterEntry(out l_className, out l_dllName);
            string l_dllPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + "\\" + l_dllName;
            string l_pstPath = Path.Combine(m_dir, "Export", "Archive.pst");

            // CreateWriterParams as ViewManager.8 fills them for a PST export with Split off; like
            // ViewManager.8, the test hands each mail to AddItem, which makes the file and its folders.
            CreateWriterParams l_params = new CreateWriterParams();
            l_params.objMode = TORTEZA.Writer.SysWriterCommon.Mode.IMPORT;
            l_params.objWriterSubTypes = WriterSubTypes.PST;
            l_params.p_strPath = l_pstPath;
            l_params.SizeLimit = 19L;
            IWriter l_writer = (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(l_dllPath, l_className, new object[] { l_params });
            int l_successes = 0;
            l_writer.OnExportSuccess += p_info => l_successes++;

            MailboxID l_mailboxId = new MailboxID();
            l_mailboxId.m_strReaderID = Guid.NewGuid().ToString();
            FolderID l_folderId = new FolderID();
            l_folderId.m_objMailboxId = l_mailboxId;
            Folder l_folder = new Folder();
            l_folder.m_objFolderID = l_folderId;
            l_folder.m_folderPath = "Notes Mail\\Projects";
            l_folder.m_FolderType = FolderType.MAIL;
            try
            {
                foreach (string[] l_row in new[] { new[] { "one.eml", "Ann Smith <ann@example.org>", "First report" },
                                                   new[] { "two.eml", "bob@example.org", "Second report" } })
                {
                    Mail l_mail = new Mail();
                    l_mail.Subject = l_row[2];
                    l_mail.SenderEmailAddress = l_row[1];
                    l_mail.SentOn = new DateTime(2024, 1, 2, 10, 0, 0);
                    l_mail.ReceivedDateTime = new DateTime(2024, 1, 2, 10, 5, 0);
                    l_mail.To = "kim@example.org";
                    ((GenericMessageItem)l_mail).m_objIPMClassType = IPMClassType.Note;
                    l_mail.m_strEMLFilePath = WriteEml(l_row[0], l_row[1], l_row[2]);
                    CreateParams l_item = new CreateParams();
                    l_item.DestinationFileNameWithoutExtension = l_row[2];
                    l_item.objGenericMsgItem = l_mail;
                    l_writer.AddItem(l_folder, l_item);
                }
            }
            finally
            {
                l_writer.Release();
            }

            Assert.Equal(2, l_successes);
            Assert.Equal(new[] { l_pstPath }, Directory.GetFiles(Path.Combine(m_dir, "Export")));
            using (PersonalStorage l_pst = PersonalStorage.FromFile(l_pstPath))
            {
                List<MapiMessage> l_mails = l_pst.RootFolder.GetSubFolder("Notes Mail").GetSubFolder("Projects").GetContents();
                Assert.Equal(new[] { "First report", "Second report" }, l_mails.Select(m => m.Subject));
                Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, l_mails.Select(m => m.SenderEmailAddress));
                Assert.Equal("Ann Smith", l_mails[0].SenderName);
            }
        }
    }
}
