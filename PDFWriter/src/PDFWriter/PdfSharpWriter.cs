using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using MimeKit;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;

namespace PDFWriter
{
    /// <summary>
    /// Writes each mail handed to AddItem as one PDF (sender, recipients, subject, date,
    /// attachment names, then the body), read from the mail's .eml, at the folder and name that
    /// CreateParams carries. With watermarkDetails set, its image is drawn over every page.
    /// </summary>
    public class PdfSharpWriter : IWriter
    {
        #region Member variable

        const string CLASS_NAME = "PdfSharpWriter";
        const double MARGIN = 40;
        const double LABEL_WIDTH = 80;
        Guid m_WriterID = Guid.NewGuid();
        Mode m_objMode;
        /// <summary>
        /// The destination folder the writer was made for; used when CreateParams names none.
        /// </summary>
        string m_strPath;

        // The page being written.
        PdfDocument m_objDocument;
        PdfPage m_objPage;
        XGraphics m_objGraphics;
        double m_dblY;
        XImage m_objWatermark;
        WatermarkDetails m_objWatermarkDetails;

        #endregion

        public PdfSharpWriter(Mode p_objMode, string p_strPath)
        {
            m_objMode = p_objMode;
            m_strPath = p_strPath;
        }

        #region IWriter Members

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        public bool DiskFullContinue { get; set; }

        /// <summary>
        /// Folders are made when an item is written into them.
        /// </summary>
        public bool AddFolder(Folder p_objFolder)
        {
            return true;
        }

        public bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            return false;
        }

        public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            bool l_blAll = true;
            foreach (CreateParams l_objParams in p_objParams)
                l_blAll &= AddItem(p_objFolder, l_objParams);
            return l_blAll;
        }

        /// <summary>
        /// Writes DestinationFolderPath\DestinationFileNameWithoutExtension.pdf ("name(1).pdf" ...
        /// when taken). Returns false, logged, when the item is not a mail with an .eml or writing
        /// fails.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            try
            {
                Mail l_objMail = p_objParams.objGenericMsgItem as Mail;
                if (l_objMail == null || !File.Exists(l_objMail.m_strEMLFilePath))
                {
                    PDFWriterFactory.m_objLogFile.LogError(CLASS_NAME, "AddItem", "no .eml for the item");
                    return false;
                }
                string l_strFolder = string.IsNullOrEmpty(p_objParams.DestinationFolderPath) ? m_strPath : p_objParams.DestinationFolderPath;
                Directory.CreateDirectory(l_strFolder);
                string l_strPdfPath = GetFreeFilePath(l_strFolder, p_objParams.DestinationFileNameWithoutExtension, ".pdf");

                MimeMessage l_objMessage = MimeMessage.Load(l_objMail.m_strEMLFilePath);
                m_objWatermarkDetails = p_objParams.watermarkDetails;
                m_objWatermark = m_objWatermarkDetails == null ? null : LoadFadedImage(m_objWatermarkDetails.ImagePath, m_objWatermarkDetails.imageOpacity);
                m_objDocument = new PdfDocument();
                m_objDocument.Info.Title = l_objMessage.Subject ?? "";
                NewPage();

                XFont l_objBold = new XFont("DejaVu Sans", 10, XFontStyleEx.Bold);
                XFont l_objRegular = new XFont("DejaVu Sans", 10, XFontStyleEx.Regular);
                WriteField("From:", l_objMessage.From.ToString(), l_objBold, l_objRegular);
                WriteField("To:", l_objMessage.To.ToString(), l_objBold, l_objRegular);
                if (l_objMessage.Cc.Count > 0)
                    WriteField("Cc:", l_objMessage.Cc.ToString(), l_objBold, l_objRegular);
                WriteField("Subject:", l_objMessage.Subject ?? "", l_objBold, l_objRegular);
                WriteField("Date:", l_objMessage.Date.ToString("yyyy-MM-dd HH:mm zzz"), l_objBold, l_objRegular);
                List<string> l_lstAttachments = l_objMessage.Attachments.Select(a => a is MimePart ? ((MimePart)a).FileName : a.ContentType.Name).Where(n => !string.IsNullOrEmpty(n)).ToList();
                if (l_lstAttachments.Count > 0)
                    WriteField("Attachments:", string.Join("; ", l_lstAttachments), l_objBold, l_objRegular);
                m_dblY += l_objRegular.GetHeight();

                string l_strBody = l_objMessage.TextBody;
                if (l_strBody == null && l_objMessage.HtmlBody != null)
                    l_strBody = MailManipulator.convertHTML_To_Text(l_objMessage.HtmlBody);
                WriteField("", l_strBody ?? "", l_objBold, l_objRegular);

                EndPage();
                m_objDocument.Save(l_strPdfPath);
                return true;
            }
            catch (Exception ex)
            {
                PDFWriterFactory.m_objLogFile.LogError(CLASS_NAME, "AddItem", ex);
                return false;
            }
            finally
            {
                if (m_objGraphics != null)
                    m_objGraphics.Dispose();
                m_objGraphics = null;
                m_objDocument = null;
                m_objWatermark = null;
            }
        }

        public Guid GetWriterID()
        {
            return m_WriterID;
        }

        /// <summary>
        /// Each PDF is closed as soon as it is written, so nothing is held open.
        /// </summary>
        public void Release()
        {
        }

        #endregion

        #region Page layout

        /// <summary>
        /// Writes p_strLabel in bold at the left margin and p_strText wrapped beside it (an empty
        /// label gives the full width), going on to new pages as needed.
        /// </summary>
        void WriteField(string p_strLabel, string p_strText, XFont p_objLabelFont, XFont p_objFont)
        {
            double l_dblX = MARGIN + (p_strLabel.Length > 0 ? LABEL_WIDTH : 0);
            double l_dblWidth = m_objPage.Width.Point - MARGIN - l_dblX;
            double l_dblLineHeight = p_objFont.GetHeight();
            bool l_blFirst = true;
            foreach (string l_strLine in WrapText(p_strText, p_objFont, l_dblWidth))
            {
                if (m_dblY + l_dblLineHeight > m_objPage.Height.Point - MARGIN)
                {
                    EndPage();
                    NewPage();
                }
                if (l_blFirst)
                    m_objGraphics.DrawString(p_strLabel, p_objLabelFont, XBrushes.Black, MARGIN, m_dblY, XStringFormats.TopLeft);
                m_objGraphics.DrawString(l_strLine, p_objFont, XBrushes.Black, l_dblX, m_dblY, XStringFormats.TopLeft);
                m_dblY += l_dblLineHeight;
                l_blFirst = false;
            }
        }

        /// <summary>
        /// Breaks the text into lines no wider than p_dblWidth: at spaces where it can, inside a
        /// word that alone is too wide.
        /// </summary>
        List<string> WrapText(string p_strText, XFont p_objFont, double p_dblWidth)
        {
            List<string> l_lstLines = new List<string>();
            foreach (string l_strParagraph in p_strText.Replace("\r", "").Replace("\t", "    ").Split('\n'))
            {
                string l_strLine = "";
                foreach (string l_strWord in l_strParagraph.Split(' '))
                {
                    string l_strTry = l_strLine.Length == 0 ? l_strWord : l_strLine + " " + l_strWord;
                    if (m_objGraphics.MeasureString(l_strTry, p_objFont).Width <= p_dblWidth)
                    {
                        l_strLine = l_strTry;
                        continue;
                    }
                    if (l_strLine.Length > 0)
                        l_lstLines.Add(l_strLine);
                    l_strLine = l_strWord;
                    while (l_strLine.Length > 1 && m_objGraphics.MeasureString(l_strLine, p_objFont).Width > p_dblWidth)
                    {
                        int l_iFit = l_strLine.Length - 1;
                        while (l_iFit > 1 && m_objGraphics.MeasureString(l_strLine.Substring(0, l_iFit), p_objFont).Width > p_dblWidth)
                            l_iFit--;
                        l_lstLines.Add(l_strLine.Substring(0, l_iFit));
                        l_strLine = l_strLine.Substring(l_iFit);
                    }
                }
                l_lstLines.Add(l_strLine);
            }
            return l_lstLines;
        }

        void NewPage()
        {
            m_objPage = m_objDocument.AddPage();
            m_objGraphics = XGraphics.FromPdfPage(m_objPage);
            m_dblY = MARGIN;
        }

        /// <summary>
        /// Draws the watermark over the finished page: scaled to fit the page (keeping its
        /// proportions) when scaleTofit is set, else at its own size, centred either way.
        /// </summary>
        void EndPage()
        {
            if (m_objWatermark != null)
            {
                double l_dblPageWidth = m_objPage.Width.Point;
                double l_dblPageHeight = m_objPage.Height.Point;
                double l_dblScale = m_objWatermarkDetails.scaleTofit ? Math.Min(l_dblPageWidth / m_objWatermark.PointWidth, l_dblPageHeight / m_objWatermark.PointHeight) : 1;
                double l_dblWidth = m_objWatermark.PointWidth * l_dblScale;
                double l_dblHeight = m_objWatermark.PointHeight * l_dblScale;
                m_objGraphics.DrawImage(m_objWatermark, (l_dblPageWidth - l_dblWidth) / 2, (l_dblPageHeight - l_dblHeight) / 2, l_dblWidth, l_dblHeight);
            }
            m_objGraphics.Dispose();
            m_objGraphics = null;
        }

        /// <summary>
        /// The image at p_strPath with its alpha multiplied by p_fOpacity, as a PNG for PDFsharp
        /// (which draws images opaque).
        /// </summary>
        static XImage LoadFadedImage(string p_strPath, float p_fOpacity)
        {
            // Read through File, which takes the program's backslash paths under Mono's MONO_IOMAP;
            // GDI+ opening the file by name does not.
            using (Bitmap l_objSource = new Bitmap(new MemoryStream(File.ReadAllBytes(p_strPath))))
            using (Bitmap l_objFaded = new Bitmap(l_objSource.Width, l_objSource.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics l_objGraphics = Graphics.FromImage(l_objFaded))
                using (ImageAttributes l_objAttributes = new ImageAttributes())
                {
                    l_objAttributes.SetColorMatrix(new ColorMatrix { Matrix33 = p_fOpacity });
                    l_objGraphics.DrawImage(l_objSource, new Rectangle(0, 0, l_objSource.Width, l_objSource.Height), 0, 0, l_objSource.Width, l_objSource.Height, GraphicsUnit.Pixel, l_objAttributes);
                }
                MemoryStream l_objPng = new MemoryStream();
                l_objFaded.Save(l_objPng, ImageFormat.Png);
                l_objPng.Position = 0;
                return XImage.FromStream(l_objPng);
            }
        }

        /// <summary>
        /// p_strFolder\p_strName + p_strExt, or the first free "p_strName(n)" + p_strExt.
        /// </summary>
        static string GetFreeFilePath(string p_strFolder, string p_strName, string p_strExt)
        {
            string l_strPath = Path.Combine(p_strFolder, p_strName + p_strExt);
            for (int l_iCount = 1; File.Exists(l_strPath); l_iCount++)
                l_strPath = Path.Combine(p_strFolder, p_strName + "(" + l_iCount + ")" + p_strExt);
            return l_strPath;
        }

        #endregion
    }
}
