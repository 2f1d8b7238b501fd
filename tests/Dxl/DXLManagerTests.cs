/*
 * Checks that DXLManager turns a folder of .dxl exports into Mail objects, and that
 * HashCalculator's mail hash follows their content. xUnit creates a new instance of the class for
 * each test, so the constructor copies the Data/Dxl files into a fresh temporary folder and
 * Dispose deletes it. Scan wires both DXLManager events into lists before calling GetFolderItems,
 * so the tests can check the order of events as well as the items. The indexes used in the asserts
 * expect the files to be read in name order: mailbox.dxl, then memo_attachments.dxl, then
 * memo_recipients.dxl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.DXLReaderEngine;
using TORTEZA.HashCodeCalculator;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace Tests.Dxl
{
    public class DXLManagerTests : IDisposable
    {
        /// <summary>
        /// The "in" subfolder holds the source files; "eml" is passed as the temp storage folder,
        /// where the scan writes its .eml files.
        /// </summary>
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "dxltest_" + Guid.NewGuid().ToString("N"));
        private readonly string m_strSource;
        private readonly string m_strTemp;

        public DXLManagerTests()
        {
            m_strSource = Path.Combine(m_strRoot, "in");
            m_strTemp = Path.Combine(m_strRoot, "eml");
            Directory.CreateDirectory(m_strSource);
            foreach (string strFile in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Dxl")))
            {
                File.Copy(strFile, Path.Combine(m_strSource, Path.GetFileName(strFile)));
            }
        }

        public void Dispose()
        {
            Directory.Delete(m_strRoot, true);
        }

        private List<object> Scan(string p_strPath, out List<string> p_lstEvents)
        {
            List<object> lstItems = new List<object>();
            List<string> lstEvents = new List<string>();
            DXLManager objManager = new DXLManager();
            // Each found item is added to both lists, and the completion handler appends "done",
            // the path and the count. One list therefore records the exact order of all events.
            objManager.eItemFound += new DXLManager.Item_Found(o => { lstItems.Add(o); lstEvents.Add("item"); });
            objManager.eFolderComplition += new DXLManager.Folder_Completion((p, n) => lstEvents.Add("done " + p + " " + n));
            CreateParams objParams = new CreateParams();
            objParams.ShortFolderPath = p_strPath;
            objParams.TempStorageFolderPath = m_strTemp;
            objParams.DestinationFolderPath = "";
            // The caller reads the lists as soon as this returns, so these asserts need every
            // event to be raised before GetFolderItems returns.
            objManager.GetFolderItems(objParams);
            p_lstEvents = lstEvents;
            return lstItems;
        }

        [Fact]
        public void FolderOfDxlFilesGivesOneMailPerMailDocumentThenTheCount()
        {
            // Not well-formed: passed over, the other files still come through.
            File.WriteAllText(Path.Combine(m_strSource, "broken.dxl"), "<document xmlns='http://www.lotus.com/dxl'><item name='Subject'><text>x</item>");

            List<string> lstEvents;
            List<Mail> lstMails = Scan(m_strSource, out lstEvents).Cast<Mail>().ToList();

            // The completion event comes last, after every item, and carries the number of mails
            // found, 4. The appointment in mailbox.dxl adds no item.
            Assert.Equal(new[] { "item", "item", "item", "item", "done " + m_strSource + " 4" }, lstEvents);
            // Each mail gets its own .eml file directly inside the temp storage folder.
            Assert.Equal(4, lstMails.Select(m => m.m_strEMLFilePath).Distinct().Count());
            Assert.All(lstMails, m => Assert.Equal(m_strTemp, Path.GetDirectoryName(m.m_strEMLFilePath)));

            // mailbox.dxl: a rich text reply, a MIME memo; its appointment is not a mail.
            Mail objReply = lstMails[0];
            Assert.Equal("Re: Q1 report", objReply.Subject);
            Assert.Equal("Jane Doe", objReply.SenderName);
            Assert.Equal("Jane Doe/Acme", objReply.SenderEmailAddress);
            Assert.Equal("anna.berg@acme.example", objReply.To);
            // The expected sent time is built in UTC and converted to local time, as SentOn is, so
            // the comparison holds in any time zone.
            Assert.Equal(new DateTime(2024, 3, 6, 8, 0, 0, DateTimeKind.Utc).ToLocalTime(), objReply.SentOn);
            Assert.Equal("Thanks, looks good.", objReply.Body);

            Mail objMime = lstMails[1];
            Assert.Equal("Minutes", objMime.Subject);
            Assert.Equal("kim@example.com", objMime.SenderEmailAddress);
            Assert.Equal("Kim Lee", objMime.SenderName);
            Assert.Equal("jane.doe@acme.example", objMime.To);
            Assert.Equal("See the minutes.", objMime.Body.Trim());
            Assert.Contains("<b>minutes</b>", objMime.HTMLBody);
            Attachment objMinutes = (Attachment)Assert.Single(objMime.Attachments);
            Assert.Equal("minutes.txt", objMinutes.FileName);
            // ASCII decoding of the stored bytes shows that the attachment keeps its trailing
            // newline.
            Assert.Equal("Minutes of the meeting.\n", Encoding.ASCII.GetString(objMinutes.AsArray));

            // memo_attachments.dxl: INetFrom wins over the Notes name; two $FILE attachments.
            Mail objMemo = lstMails[2];
            Assert.Equal("Anna Berg", objMemo.SenderName);
            Assert.Equal("anna.berg@acme.example", objMemo.SenderEmailAddress);
            Assert.Equal("bob@example.com", objMemo.To);
            Assert.Equal("Q1 report", objMemo.Subject);
            Assert.Equal(new DateTimeOffset(2024, 3, 5, 9, 30, 0, TimeSpan.FromHours(1)).LocalDateTime, objMemo.SentOn);
            // Built with its offset and converted with LocalDateTime. The received time also keeps
            // its 500 milliseconds.
            Assert.Equal(new DateTimeOffset(2024, 3, 5, 9, 31, 5, 500, TimeSpan.FromHours(1)).LocalDateTime, objMemo.ReceivedDateTime);
            // The body's lines come back joined with CR LF.
            Assert.Equal("Hello Bob,\r\nthe figures are attached.\r\nRegards, Anna", objMemo.Body);
            Assert.Equal(2, objMemo.Attachments.Count);
            Attachment objFigures = (Attachment)objMemo.Attachments[0];
            Attachment objChart = (Attachment)objMemo.Attachments[1];
            Assert.Equal("figures.txt", objFigures.FileName);
            Assert.Equal("Quarterly figures: 42\n", Encoding.ASCII.GetString(objFigures.AsArray));
            Assert.Equal("chart.bin", objChart.FileName);
            // The expected bytes are 0, 7, 14 and so on up to 252: 37 values of i*7, all under
            // 256, so the byte cast keeps each one unchanged.
            Assert.Equal(Enumerable.Range(0, 37).Select(i => (byte)(i * 7)).ToArray(), objChart.AsArray);

            // memo_recipients.dxl: several recipients in To, CC and BCC.
            Mail objLunch = lstMails[3];
            Assert.Equal("carol@example.org", objLunch.SenderEmailAddress);
            // Recipients are joined with "; " in the form each one was stored in: a Notes name, a
            // bare address, and a name with an address.
            Assert.Equal("Dan Eke/Acme; erin@example.net; Frank Gale <frank@example.net>", objLunch.To);
            Assert.Equal("gina@example.com; hank@example.com", objLunch.CC);
            Assert.Equal("ivy@example.com", objLunch.BCC);
            // An ampersand is escaped in XML, so this checks that it comes back as a single
            // character.
            Assert.Equal("Team lunch & plans", objLunch.Subject);
            Assert.Equal("Friday at noon.", objLunch.Body);
            Assert.Equal(new DateTimeOffset(2023, 11, 30, 18, 0, 0, TimeSpan.FromHours(-5)).LocalDateTime, objLunch.ReceivedDateTime);
        }

        [Fact]
        public void MailHashFollowsTheContent()
        {
            List<string> lstEvents;
            List<Mail> lstFirst = Scan(m_strSource, out lstEvents).Cast<Mail>().ToList();
            // A second scan builds new Mail objects from the same files, so equal hashes show that
            // the hash depends on content rather than on the object.
            List<Mail> lstSecond = Scan(m_strSource, out lstEvents).Cast<Mail>().ToList();
            HashCalculator objHash = new HashCalculator();

            string strHash = objHash.getMailHashCode(lstFirst[2]);
            // 32 lowercase hex digits, the hex length of a 128-bit digest.
            Assert.Matches("^[0-9a-f]{32}$", strHash);
            Assert.Equal(strHash, objHash.getMailHashCode(lstSecond[2]));
            // The four mails give four distinct hashes.
            Assert.Equal(4, lstFirst.Select(m => objHash.getMailHashCode(m)).Distinct().Count());

            // Same headers and body, another attachment content: another hash.
            ((Attachment)lstSecond[2].Attachments[1]).AsArray = new byte[] { 1 };
            // Replacing one attachment's bytes with a single byte changes the hash, so attachment
            // content takes part in it.
            Assert.NotEqual(strHash, objHash.getMailHashCode(lstSecond[2]));
        }
    }
}
