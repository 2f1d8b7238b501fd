// Stand-in for the commercial MIME library's Email class: only the members this project calls, each handing on to MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.IO;

namespace Chilkat
{
    /// <summary>
    /// One MIME message. Its parts are sorted once, when the message is loaded: regular
    /// attachments, related items (the parts of a multipart/related other than its root, such as
    /// inline images) and attached messages (message/rfc822 parts).
    /// </summary>
    public class Email
    {
        private MimeMessage m_objMessage;
        private List<MimePart> m_lstAttachments;
        private List<MimePart> m_lstRelated;
        private List<MimeMessage> m_lstAttachedMessages;

        /// <summary>
        /// An empty message, with no headers and no body.
        /// </summary>
        public Email()
            : this(new MimeMessage((IEnumerable<Header>)new Header[0]))
        {
        }

        private Email(MimeMessage p_objMessage)
        {
            SetMessage(p_objMessage);
        }

        #region Loading

        /// <summary>
        /// Loads the message from a .eml file. False when the file cannot be read or parsed; the
        /// message held before is kept.
        /// </summary>
        public bool LoadEml(string p_strPath)
        {
            try
            {
                SetMessage(MimeMessage.Load(p_strPath));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads the message from its MIME text (written as UTF-8). False when it does not parse.
        /// </summary>
        public bool SetFromMimeText(string p_strMime)
        {
            try
            {
                using (MemoryStream objStream = new MemoryStream(Encoding.UTF8.GetBytes(p_strMime)))
                    SetMessage(MimeMessage.Load(objStream));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The whole message as MIME text, read back as UTF-8.
        /// </summary>
        public string GetMime()
        {
            using (MemoryStream objStream = new MemoryStream())
            {
                m_objMessage.WriteTo(objStream);
                return Encoding.UTF8.GetString(objStream.ToArray());
            }
        }

        private void SetMessage(MimeMessage p_objMessage)
        {
            m_objMessage = p_objMessage;
            m_lstAttachments = new List<MimePart>();
            m_lstRelated = new List<MimePart>();
            m_lstAttachedMessages = new List<MimeMessage>();
            if (m_objMessage.Body != null)
                SortParts(m_objMessage.Body, false);
        }

        private void SortParts(MimeEntity p_objEntity, bool p_blnRelated)
        {
            if (p_objEntity is MessagePart objMessagePart)
            {
                if (objMessagePart.Message != null)
                    m_lstAttachedMessages.Add(objMessagePart.Message);
            }
            else if (p_objEntity is Multipart objMultipart)
            {
                MimeEntity objRoot = (objMultipart as MultipartRelated)?.Root;
                foreach (MimeEntity objChild in objMultipart)
                {
                    if (objRoot != null)
                        SortParts(objChild, objChild != objRoot);
                    else
                        SortParts(objChild, p_blnRelated);
                }
            }
            else if (p_objEntity is MimePart objPart)
            {
                // A text part that is neither marked as an attachment nor named is a body.
                bool blnBody = objPart is TextPart && !objPart.IsAttachment && objPart.FileName == null;
                if (p_blnRelated)
                    m_lstRelated.Add(objPart);
                else if (!blnBody)
                    m_lstAttachments.Add(objPart);
            }
        }

        #endregion

        #region Headers

        public string Subject
        {
            get { return m_objMessage.Subject; }
        }

        /// <summary>
        /// The From header as text, such as "Name &lt;address&gt;".
        /// </summary>
        public string From
        {
            get { return m_objMessage.From.ToString(); }
        }

        public string FromName
        {
            get { return FirstSender()?.Name; }
        }

        public string FromAddress
        {
            get { return FirstSender()?.Address; }
        }

        public string ReplyTo
        {
            get { return m_objMessage.ReplyTo.ToString(); }
        }

        /// <summary>
        /// The message date in local time.
        /// </summary>
        public DateTime LocalDate
        {
            get { return m_objMessage.Date.LocalDateTime; }
        }

        /// <summary>
        /// The decoded value of the named header, or null when the message has none.
        /// </summary>
        public string GetHeaderField(string p_strName)
        {
            return m_objMessage.Headers[p_strName];
        }

        /// <summary>
        /// The size of the message's MIME text in bytes.
        /// </summary>
        public int Size
        {
            get
            {
                using (MeasuringStream objStream = new MeasuringStream())
                {
                    m_objMessage.WriteTo(objStream);
                    return (int)objStream.Length;
                }
            }
        }

        private MailboxAddress FirstSender()
        {
            return m_objMessage.From.Mailboxes.FirstOrDefault();
        }

        #endregion

        #region Recipients

        public int NumTo
        {
            get { return m_objMessage.To.Mailboxes.Count(); }
        }

        public int NumCC
        {
            get { return m_objMessage.Cc.Mailboxes.Count(); }
        }

        public int NumBcc
        {
            get { return m_objMessage.Bcc.Mailboxes.Count(); }
        }

        /// <summary>
        /// The recipient as text, such as "Name &lt;address&gt;".
        /// </summary>
        public string GetTo(int p_intIndex)
        {
            return m_objMessage.To.Mailboxes.ElementAt(p_intIndex).ToString();
        }

        public string GetCC(int p_intIndex)
        {
            return m_objMessage.Cc.Mailboxes.ElementAt(p_intIndex).ToString();
        }

        public string GetBcc(int p_intIndex)
        {
            return m_objMessage.Bcc.Mailboxes.ElementAt(p_intIndex).ToString();
        }

        /// <summary>
        /// The recipient's address alone.
        /// </summary>
        public string GetToAddr(int p_intIndex)
        {
            return m_objMessage.To.Mailboxes.ElementAt(p_intIndex).Address;
        }

        public string GetCcAddr(int p_intIndex)
        {
            return m_objMessage.Cc.Mailboxes.ElementAt(p_intIndex).Address;
        }

        public string GetBccAddr(int p_intIndex)
        {
            return m_objMessage.Bcc.Mailboxes.ElementAt(p_intIndex).Address;
        }

        #endregion

        #region Bodies

        public bool HasPlainTextBody()
        {
            return m_objMessage.TextBody != null;
        }

        public bool HasHtmlBody()
        {
            return m_objMessage.HtmlBody != null;
        }

        public string GetPlainTextBody()
        {
            return m_objMessage.TextBody;
        }

        public string GetHtmlBody()
        {
            return m_objMessage.HtmlBody;
        }

        /// <summary>
        /// The plain-text body.
        /// </summary>
        public string Body
        {
            get { return m_objMessage.TextBody; }
        }

        #endregion

        #region Attachments

        public int NumAttachments
        {
            get { return m_lstAttachments.Count; }
        }

        public string GetAttachmentFilename(int p_intIndex)
        {
            return PartFileName(m_lstAttachments[p_intIndex], "attach", p_intIndex);
        }

        public void SetAttachmentFilename(int p_intIndex, string p_strName)
        {
            m_lstAttachments[p_intIndex].FileName = p_strName;
        }

        public byte[] GetAttachmentData(int p_intIndex)
        {
            return PartData(m_lstAttachments[p_intIndex]);
        }

        public string GetAttachmentContentID(int p_intIndex)
        {
            return m_lstAttachments[p_intIndex].ContentId;
        }

        /// <summary>
        /// Writes every regular attachment into the folder, under its file name; the folder is
        /// created when missing. False when a file cannot be written.
        /// </summary>
        public bool SaveAllAttachments(string p_strDir)
        {
            try
            {
                Directory.CreateDirectory(p_strDir);
                for (int intIndex = 0; intIndex < m_lstAttachments.Count; intIndex++)
                    File.WriteAllBytes(Path.Combine(p_strDir, GetAttachmentFilename(intIndex)), GetAttachmentData(intIndex));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Related items

        public int NumRelatedItems
        {
            get { return m_lstRelated.Count; }
        }

        public string GetRelatedFilename(int p_intIndex)
        {
            return PartFileName(m_lstRelated[p_intIndex], "related", p_intIndex);
        }

        public void SetRelatedFilename(int p_intIndex, string p_strName)
        {
            m_lstRelated[p_intIndex].FileName = p_strName;
        }

        public byte[] GetRelatedData(int p_intIndex)
        {
            return PartData(m_lstRelated[p_intIndex]);
        }

        public string GetRelatedContentID(int p_intIndex)
        {
            return m_lstRelated[p_intIndex].ContentId;
        }

        /// <summary>
        /// Writes one related item into the folder, under its file name; the folder is created
        /// when missing. False when the file cannot be written.
        /// </summary>
        public bool SaveRelatedItem(int p_intIndex, string p_strDir)
        {
            try
            {
                Directory.CreateDirectory(p_strDir);
                File.WriteAllBytes(Path.Combine(p_strDir, GetRelatedFilename(p_intIndex)), GetRelatedData(p_intIndex));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Attached messages

        public int NumAttachedMessages
        {
            get { return m_lstAttachedMessages.Count; }
        }

        public Email GetAttachedMessage(int p_intIndex)
        {
            return new Email(m_lstAttachedMessages[p_intIndex]);
        }

        #endregion

        /// <summary>
        /// The part's file name; a part without one is named after its kind, position and type,
        /// such as "attach1.pdf".
        /// </summary>
        private static string PartFileName(MimePart p_objPart, string p_strKind, int p_intIndex)
        {
            if (!string.IsNullOrEmpty(p_objPart.FileName))
                return p_objPart.FileName;
            string strExt;
            if (!MimeTypes.TryGetExtension(p_objPart.ContentType.MimeType, out strExt))
                strExt = ".dat";
            return p_strKind + (p_intIndex + 1) + strExt;
        }

        private static byte[] PartData(MimePart p_objPart)
        {
            using (MemoryStream objStream = new MemoryStream())
            {
                if (p_objPart.Content != null)
                    p_objPart.Content.DecodeTo(objStream);
                return objStream.ToArray();
            }
        }
    }
}
