using System;
using System.IO;
using System.Linq;
using System.Net;
using MimeKit;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;

namespace MSGWriter
{
    /// <summary>
    /// Writes each mail handed to AddItem as an Outlook .msg file, converted from the mail's .eml
    /// with MsgKit, at the folder and name that CreateParams carries.
    /// </summary>
    public class MsgKitWriter : IWriter
    {
        #region Member variable

        const string CLASS_NAME = "MsgKitWriter";
        Guid m_WriterID = Guid.NewGuid();
        Mode m_objMode;
        /// <summary>
        /// The destination folder the writer was made for; used when CreateParams names none.
        /// </summary>
        string m_strPath;

        #endregion

        public MsgKitWriter(Mode p_objMode, string p_strPath)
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
        /// Converts the mail's .eml to DestinationFolderPath\DestinationFileNameWithoutExtension.msg
        /// ("name(1).msg", "name(2).msg" ... when taken). A demo run adds demoLimitationDetails'
        /// HTML text to the message body. Returns false, logged, when the item is not a mail with
        /// an .eml or the conversion fails.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            try
            {
                Mail l_objMail = p_objParams.objGenericMsgItem as Mail;
                if (l_objMail == null || !File.Exists(l_objMail.m_strEMLFilePath))
                {
                    MSGWriterFactory.m_objLogFile.LogError(CLASS_NAME, "AddItem", "no .eml for the item");
                    return false;
                }
                string l_strFolder = string.IsNullOrEmpty(p_objParams.DestinationFolderPath) ? m_strPath : p_objParams.DestinationFolderPath;
                Directory.CreateDirectory(l_strFolder);
                string l_strMsgPath = GetFreeFilePath(l_strFolder, p_objParams.DestinationFileNameWithoutExtension, ".msg");

                MimeMessage l_objMessage = MimeMessage.Load(l_objMail.m_strEMLFilePath);
                if (p_objParams.demoLimitationDetails != null && p_objParams.demoLimitationDetails.IS_DEMO_VERSION)
                    AddHtmlToBody(l_objMessage, p_objParams.demoLimitationDetails.HTMLDEMOTEXT);
                using (MemoryStream l_objEml = new MemoryStream())
                {
                    l_objMessage.WriteTo(l_objEml);
                    l_objEml.Position = 0;
                    using (FileStream l_objMsg = File.Create(l_strMsgPath))
                        MsgKit.Converter.ConvertEmlToMsg(l_objEml, l_objMsg);
                }
                return true;
            }
            catch (Exception ex)
            {
                MSGWriterFactory.m_objLogFile.LogError(CLASS_NAME, "AddItem", ex);
                return false;
            }
        }

        public Guid GetWriterID()
        {
            return m_WriterID;
        }

        /// <summary>
        /// Each file is closed as soon as it is written, so nothing is held open.
        /// </summary>
        public void Release()
        {
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Appends p_strHtml to the HTML body. A mail with only a text body gets an HTML
        /// alternative: the text (encoded) followed by p_strHtml.
        /// </summary>
        static void AddHtmlToBody(MimeMessage p_objMessage, string p_strHtml)
        {
            TextPart l_objHtml = p_objMessage.BodyParts.OfType<TextPart>().FirstOrDefault(p => p.IsHtml && !p.IsAttachment);
            if (l_objHtml != null)
            {
                l_objHtml.Text = l_objHtml.Text + p_strHtml;
                return;
            }
            TextPart l_objText = p_objMessage.BodyParts.OfType<TextPart>().FirstOrDefault(p => !p.IsAttachment);
            string l_strText = l_objText == null ? "" : l_objText.Text;
            MultipartAlternative l_objAlternative = new MultipartAlternative();
            l_objAlternative.Add(new TextPart("plain") { Text = l_strText });
            l_objAlternative.Add(new TextPart("html") { Text = "<pre>" + WebUtility.HtmlEncode(l_strText) + "</pre>" + p_strHtml });
            // The text part is replaced where it stands, so attachments beside it stay.
            using (MimeIterator l_objIterator = new MimeIterator(p_objMessage))
            {
                while (l_objText != null && l_objIterator.MoveNext())
                {
                    Multipart l_objParent = l_objIterator.Parent as Multipart;
                    if (l_objIterator.Current == l_objText && l_objParent != null)
                    {
                        l_objParent[l_objParent.IndexOf(l_objText)] = l_objAlternative;
                        return;
                    }
                }
            }
            if (l_objText == null && p_objMessage.Body is Multipart)
                ((Multipart)p_objMessage.Body).Insert(0, l_objAlternative);
            else
                p_objMessage.Body = l_objAlternative;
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
