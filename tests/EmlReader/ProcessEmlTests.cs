using System;
using System.Collections;
using System.IO;
using System.Text;
using SelriVel.Migration.SysEmlReader;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.EmlReader
{
    public class ProcessEmlTests : IDisposable
    {
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "EmlReaderTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_strDir))
                Directory.Delete(m_strDir, true);
        }

        [Fact]
        public void MailWrittenAsEmlComesBackThroughThePreviewReader()
        {
            byte[] bytNotes = Encoding.ASCII.GetBytes("first line\r\nsecond line\r\n");
            Mail objMail = new Mail();
            objMail.SenderName = "Ann Sender";
            objMail.SenderEmailAddress = "ann@example.com";
            objMail.To = "bob@example.com; Carl Doe <carl@example.com>";
            objMail.CC = "dan@example.com";
            objMail.Subject = "Quarterly report";
            objMail.SentOn = new DateTime(2021, 3, 4, 10, 20, 30);
            objMail.Body = "Plain text body";
            objMail.HTMLBody = "<p>Html body</p>";
            Attachment objAttachment = new Attachment();
            objAttachment.FileName = "notes.txt";
            objAttachment.AsArray = bytNotes;
            objMail.Attachments = new ArrayList { objAttachment };
            string strEml = Path.Combine(m_strDir, "mail.eml");

            new MailManipulator().convertEmailItemToEml(ref objMail, strEml, m_strDir);

            // As the preview does: load the file, then read its properties.
            string strPreview = Path.Combine(m_strDir, "preview");
            ProcessEml objReader = new ProcessEml();
            Assert.True(objReader.LoadEml(strEml, strPreview));
            Mail objBack = objReader.ReadEmlProperty();

            Assert.Equal("Quarterly report", objBack.Subject);
            Assert.Equal("Ann Sender", objBack.SenderName);
            Assert.Equal("ann@example.com", objBack.SenderEmailAddress);
            Assert.Equal("bob@example.com;carl@example.com;", objBack.To);
            Assert.Equal("dan@example.com;", objBack.CC);
            Assert.Null(objBack.BCC);
            Assert.Equal(objMail.SentOn, objBack.SentOn);
            Assert.Equal("Plain text body", objBack.Body.TrimEnd());
            Assert.Contains("<p>Html body</p>", objBack.HTMLBody);
            Assert.Equal(1, objBack.AttachmentCount);
            Attachment objBackAttachment = Assert.IsType<Attachment>(Assert.Single(objBack.Attachments));
            Assert.Equal("notes.txt", objBackAttachment.FileName);
            Assert.Equal(bytNotes, objBackAttachment.AsArray);
            Assert.False(objBackAttachment.Hidden);
            Assert.Equal(bytNotes, File.ReadAllBytes(objBackAttachment.Attachment_Path));
        }

        [Fact]
        public void FileThatIsNotAMessageGivesAnEmptyMail()
        {
            Directory.CreateDirectory(m_strDir);
            string strEml = Path.Combine(m_strDir, "broken.eml");
            File.WriteAllText(strEml, "this is not a mail\r\njust some text\r\n");

            ProcessEml objReader = new ProcessEml();
            // True means the file existed and loading it threw nothing, as ProcessEml says.
            Assert.True(objReader.LoadEml(strEml, m_strDir));
            Mail objBack = objReader.ReadEmlProperty();

            Assert.Null(objBack.Subject);
            Assert.Null(objBack.SenderEmailAddress);
            Assert.Null(objBack.To);
            Assert.Null(objBack.Body);
            Assert.Equal(0, objBack.AttachmentCount);
            Assert.Empty(objBack.Attachments);
        }
    }
}
