using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using MimeKit.Text;
using RtfPipe;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Writes a Mail item out as a message file (.eml or .msg) and turns RTF bodies into HTML.
    /// </summary>
    public class MailManipulator
    {
        public MailManipulator()
        {
        }

        /// <summary>
        /// Writes the mail as a MIME .eml file at p_strEmlPath: sender, recipients, reply-to,
        /// subject, date, message id, plain and HTML bodies (the RTF body, turned into HTML, when
        /// there is no HTML one), attachments, inline items and embedded mails. The folder of the
        /// file is created when missing. The message is built in memory, so p_strTempFolder is not
        /// needed.
        /// </summary>
        public void convertEmailItemToEml(ref Mail p_objMail, string p_strEmlPath, string p_strTempFolder)
        {
            MimeMessage objMessage = BuildMessage(p_objMail);
            string strFolder = Path.GetDirectoryName(p_strEmlPath);
            if (!string.IsNullOrEmpty(strFolder))
                Directory.CreateDirectory(strFolder);
            objMessage.WriteTo(MimeFormat(), p_strEmlPath);
        }

        /// <summary>
        /// Writes the mail as an Outlook .msg file at p_strMsgPath, converted from the MIME form
        /// that convertEmailItemToEml writes. The conversion runs in memory, so p_strTempFolder is
        /// not needed.
        /// </summary>
        public void convertEmailItemToMsg(ref Mail p_objMail, string p_strMsgPath, string p_strTempFolder)
        {
            using (MemoryStream objEml = new MemoryStream())
            {
                BuildMessage(p_objMail).WriteTo(MimeFormat(), objEml);
                objEml.Position = 0;
                using (FileStream objMsg = File.Create(p_strMsgPath))
                    MsgKit.Converter.ConvertEmlToMsg(objEml, objMsg);
            }
        }

        /// <summary>
        /// The HTML form of an RTF body; HTML that the RTF only wraps comes back as it was.
        /// </summary>
        public string convertRTF_To_HTML(string p_strRtf)
        {
            return Rtf.ToHtml(p_strRtf);
        }

        /// <summary>
        /// The text of an HTML body: runs of white space as one space, a line break at &lt;br&gt;
        /// and at the end of a paragraph, division, table row or list item; head, style and
        /// script left out.
        /// </summary>
        public static string convertHTML_To_Text(string p_strHtml)
        {
            StringBuilder l_objText = new StringBuilder();
            HtmlTokenizer l_objTokenizer = new HtmlTokenizer(new StringReader(p_strHtml));
            HtmlToken l_objToken;
            bool l_blSkip = false;
            while (l_objTokenizer.ReadNextToken(out l_objToken))
            {
                HtmlTagToken l_objTag = l_objToken as HtmlTagToken;
                if (l_objTag != null)
                {
                    if (l_objTag.Id == HtmlTagId.Head || l_objTag.Id == HtmlTagId.Style || l_objTag.Id == HtmlTagId.Script)
                        l_blSkip = !l_objTag.IsEndTag;
                    else if (l_objTag.Id == HtmlTagId.Br || (l_objTag.IsEndTag && (l_objTag.Id == HtmlTagId.P || l_objTag.Id == HtmlTagId.Div || l_objTag.Id == HtmlTagId.TR || l_objTag.Id == HtmlTagId.LI)))
                        l_objText.Append('\n');
                }
                else if (l_objToken is HtmlDataToken && !l_blSkip)
                    l_objText.Append(Regex.Replace(((HtmlDataToken)l_objToken).Data, @"\s+", " "));
            }
            return l_objText.ToString();
        }

        private MimeMessage BuildMessage(Mail p_objMail)
        {
            MimeMessage objMessage = new MimeMessage();

            InternetAddressList objSender = new InternetAddressList();
            AddAddresses(objSender, p_objMail.SenderEmailAddress);
            foreach (MailboxAddress objMailbox in objSender.Mailboxes)
            {
                if (string.IsNullOrEmpty(objMailbox.Name))
                    objMailbox.Name = p_objMail.SenderName;
                objMessage.From.Add(objMailbox);
                break;
            }
            AddAddresses(objMessage.To, p_objMail.To);
            AddAddresses(objMessage.Cc, p_objMail.CC);
            AddAddresses(objMessage.Bcc, p_objMail.BCC);
            AddAddresses(objMessage.ReplyTo, p_objMail.ReplyTo);

            objMessage.Subject = p_objMail.Subject ?? string.Empty;
            // The sent time is the message date; a mail never sent has its received or creation time.
            DateTime dtDate = p_objMail.SentOn;
            if (dtDate == DateTime.MinValue)
                dtDate = p_objMail.ReceivedDateTime;
            if (dtDate == DateTime.MinValue)
                dtDate = p_objMail.CreationTime;
            if (dtDate != DateTime.MinValue)
                objMessage.Date = new DateTimeOffset(dtDate);
            else
                objMessage.Headers.Remove(HeaderId.Date);
            if (!string.IsNullOrEmpty(p_objMail.InternetMessageID))
                objMessage.MessageId = p_objMail.InternetMessageID.Trim().TrimStart('<').TrimEnd('>');

            BodyBuilder objBuilder = new BodyBuilder();
            objBuilder.TextBody = p_objMail.Body;
            if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                objBuilder.HtmlBody = p_objMail.HTMLBody;
            else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                objBuilder.HtmlBody = convertRTF_To_HTML(p_objMail.RTFBody);

            if (p_objMail.Attachments != null)
            {
                foreach (Attachment objAttachment in p_objMail.Attachments)
                    AddAttachment(objBuilder, objAttachment);
            }
            objMessage.Body = objBuilder.ToMessageBody();
            return objMessage;
        }

        /// <summary>
        /// An embedded mail goes in as an attached message; a hidden item with a content id as an
        /// inline item of the HTML body; any other as a regular attachment. Its bytes come from
        /// AsArray, or else from the file at Attachment_Path.
        /// </summary>
        private void AddAttachment(BodyBuilder p_objBuilder, Attachment p_objAttachment)
        {
            Mail objEmbedded = p_objAttachment.EmbeddedMessage as Mail;
            if (p_objAttachment.IsEmbeded && objEmbedded != null)
            {
                MessagePart objPart = new MessagePart();
                objPart.Message = BuildMessage(objEmbedded);
                p_objBuilder.Attachments.Add(objPart);
                return;
            }

            byte[] bytData = p_objAttachment.AsArray;
            if (bytData == null && !string.IsNullOrEmpty(p_objAttachment.Attachment_Path) && File.Exists(p_objAttachment.Attachment_Path))
                bytData = File.ReadAllBytes(p_objAttachment.Attachment_Path);
            if (bytData == null)
                return;

            string strName = p_objAttachment.FileNameLong;
            if (string.IsNullOrEmpty(strName))
                strName = p_objAttachment.FileName;
            if (string.IsNullOrEmpty(strName))
                strName = p_objAttachment.DisplayName;
            if (string.IsNullOrEmpty(strName))
                strName = "attachment";

            MimeEntity objEntity;
            if (p_objAttachment.Hidden && !string.IsNullOrEmpty(p_objAttachment.ContentID))
                objEntity = p_objBuilder.LinkedResources.Add(strName, bytData);
            else
                objEntity = p_objBuilder.Attachments.Add(strName, bytData);
            if (!string.IsNullOrEmpty(p_objAttachment.ContentID))
                objEntity.ContentId = p_objAttachment.ContentID;
            // Base64 keeps the bytes as they are; a text encoding would change their line ends.
            ((MimePart)objEntity).ContentTransferEncoding = ContentEncoding.Base64;
        }

        /// <summary>
        /// MIME text with CRLF line ends, on every system.
        /// </summary>
        private static FormatOptions MimeFormat()
        {
            FormatOptions objFormat = FormatOptions.Default.Clone();
            objFormat.NewLineFormat = NewLineFormat.Dos;
            return objFormat;
        }

        /// <summary>
        /// Adds the addresses of a "; "-separated list. An entry that is not an Internet address,
        /// such as a directory name with spaces, is kept as a quoted address of its own.
        /// </summary>
        private static void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            if (string.IsNullOrEmpty(p_strAddresses))
                return;
            foreach (string strEntry in p_strAddresses.Split(';'))
            {
                string strToken = strEntry.Trim();
                if (strToken.Length == 0)
                    continue;
                InternetAddressList objParsed;
                if (InternetAddressList.TryParse(strToken, out objParsed)
                    || InternetAddressList.TryParse("<\"" + strToken.Replace("\"", "") + "\">", out objParsed))
                    p_objList.AddRange(objParsed);
            }
        }
    }
}
