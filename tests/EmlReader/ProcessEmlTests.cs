/*
 * Writes a text file that is not a mail into a fresh temporary folder, loads it with ProcessEml,
 * and checks that ReadEmlProperty still returns a Mail whose fields are null and whose attachment
 * list is empty.
 */
using System;
using System.IO;
using SelriVel.Migration.SysEmlReader;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.EmlReader
{
    public class ProcessEmlTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test instance its own folder, so tests never share or clash over
        /// files.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "EmlReaderTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Dispose also runs when a test fails before creating the folder, and Directory.Delete
            // would throw on a missing path.
            if (Directory.Exists(m_strDir))
                Directory.Delete(m_strDir, true);
        }

        [Fact]
        public void FileThatIsNotAMessageGivesAnEmptyMail()
        {
            Directory.CreateDirectory(m_strDir);
            string strEml = Path.Combine(m_strDir, "broken.eml");
            File.WriteAllText(strEml, "this is not a mail\r\njust some text\r\n");

            ProcessEml objReader = new ProcessEml();
            // False: the file exists, but the mail component cannot parse it.
            Assert.False(objReader.LoadEml(strEml, m_strDir));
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
