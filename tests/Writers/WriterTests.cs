using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using OpenMcdf;
using FileProtection = TORTEZA.MailExaminerCommon.FileProtection;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Tests.Writers
{
    /// <summary>
    /// The MSG and PDF writers, made by WriterManager from the exe folder's XML\Writer.xml and
    /// driven as the DXL export drives them (one AddItem per mail, with the demo marks).
    /// </summary>
    public class WriterTests : IDisposable
    {
        readonly string m_strAppDir = AppDomain.CurrentDomain.BaseDirectory;
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "writers-" + Guid.NewGuid().ToString("N"));
        readonly string m_strEml;

        public WriterTests()
        {
            Directory.CreateDirectory(m_strDir);
            m_strEml = Path.Combine(m_strDir, "source.eml");
            File.WriteAllText(m_strEml,
                "From: Alice Example <alice@example.com>\r\nTo: bob@example.com\r\nSubject: Quarterly report\r\n" +
                "Date: Tue, 04 Mar 2025 10:15:00 +0100\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"b\"\r\n\r\n" +
                "--b\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nHello Bob, the figures are attached.\r\n" +
                "--b\r\nContent-Type: text/plain; name=\"figures.txt\"\r\nContent-Disposition: attachment; filename=\"figures.txt\"\r\n\r\n1 2 3\r\n--b--\r\n");
        }

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        /// <summary>The writer named p_strName in Writer.xml, read and made as ViewManager does.</summary>
        IWriter GetWriter(string p_strName, WriterSubTypes p_objSubType)
        {
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(new FileProtection().DecryptXMLFile(Path.Combine(m_strAppDir, "XML", "Writer.xml")));
            XmlNode objNode = objDoc.GetElementsByTagName("Writer").Cast<XmlNode>().Single(n => n.Attributes["Name"].Value == p_strName);
            CreateWriterParams objParams = new CreateWriterParams { objMode = Mode.IMPORT, objWriterSubTypes = p_objSubType, p_strPath = m_strDir, SizeLimit = 19L };
            return (IWriter)new TORTEZA.WriterManager.WriterManager().GetWriter(m_strAppDir + "\\" + objNode.Attributes["Dll"].Value, objNode.Attributes["ClassName"].Value, new object[] { objParams });
        }

        CreateParams GetCreateParams(string p_strDestFolder)
        {
            Mail objMail = new Mail { Subject = "Quarterly report", m_strEMLFilePath = m_strEml };
            objMail.m_objIPMClassType = IPMClassType.Note;
            return new CreateParams { DestinationFolderPath = p_strDestFolder, ShortFolderPath = p_strDestFolder, DestinationFileNameWithoutExtension = "Quarterly report", objGenericMsgItem = objMail };
        }

        static string ReadUnicode(RootStorage p_objMsg, string p_strTag)
        {
            using (CfbStream objStream = p_objMsg.OpenStream("__substg1.0_" + p_strTag))
            {
                byte[] arrBytes = new byte[objStream.Length];
                objStream.Read(arrBytes, 0, arrBytes.Length);
                return p_strTag.EndsWith("001F") ? Encoding.Unicode.GetString(arrBytes) : Encoding.UTF8.GetString(arrBytes);
            }
        }

        [Fact]
        public void MsgWriter_WritesTheMailAsMsgWithTheDemoText()
        {
            Assert.NotNull(GetWriter("EML", WriterSubTypes.PST));
            IWriter objWriter = GetWriter("MSG", WriterSubTypes.WRITER_EML_MSG);
            string strDest = Path.Combine(m_strDir, "Inbox");
            CreateParams objParams = GetCreateParams(strDest);
            objParams.demoLimitationDetails = new DemoLimitaionDetails { HTMLDEMOTEXT = "<br><font color=blue>DEMO License</font>", IS_DEMO_VERSION = true };

            Assert.True(objWriter.AddItem(new Folder { m_FolderType = FolderType.MAIL }, objParams));
            Assert.True(objWriter.AddItem(new Folder { m_FolderType = FolderType.MAIL }, objParams));
            objWriter.Release();

            Assert.Equal(new[] { "Quarterly report(1).msg", "Quarterly report.msg" }, Directory.GetFiles(strDest).Select(Path.GetFileName).OrderBy(n => n));
            using (RootStorage objMsg = RootStorage.OpenRead(Path.Combine(strDest, "Quarterly report.msg")))
            {
                Assert.Equal("Quarterly report", ReadUnicode(objMsg, "0037001F"));
                Assert.Equal("alice@example.com", ReadUnicode(objMsg, "0C1F001F"));
                Assert.Contains("Hello Bob", ReadUnicode(objMsg, "10130102"));
                Assert.Contains("DEMO License", ReadUnicode(objMsg, "10130102"));
            }
        }

        [Fact]
        public void PdfWriter_WritesOnePdfPerMailWithTheWatermark()
        {
            IWriter objWriter = GetWriter("PDF", WriterSubTypes.PST);
            string strWatermark = Path.Combine(m_strAppDir, "Images", "PDFWaterMarkImage.png");
            CreateParams objParams = GetCreateParams(m_strDir);
            objParams.watermarkDetails = new WatermarkDetails { ImagePath = strWatermark, imageOpacity = 0.4f, scaleTofit = true };

            Assert.True(objWriter.AddItem(new Folder { m_FolderType = FolderType.MAIL }, objParams));
            objWriter.Release();

            string strPdf = Path.Combine(m_strDir, "Quarterly report.pdf");
            Assert.Equal("%PDF", Encoding.ASCII.GetString(File.ReadAllBytes(strPdf), 0, 4));
            using (UglyToad.PdfPig.PdfDocument objPdf = UglyToad.PdfPig.PdfDocument.Open(strPdf))
            {
                string strText = string.Join("\n", objPdf.GetPages().Select(p => p.Text));
                Assert.Contains("Quarterly report", strText);
                Assert.Contains("alice@example.com", strText);
                Assert.Contains("figures.txt", strText);
                Assert.Contains("Hello Bob", strText);
                Assert.NotEmpty(objPdf.GetPage(1).GetImages());
            }
        }
    }
}
