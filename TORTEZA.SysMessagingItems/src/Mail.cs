/*
 * A serializable record of one mail message, kept as public fields with no logic. m_objMailID
 * places the message by reader, mailbox, folder and item, and the inherited class type lets
 * writers tell it from other kinds.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class Mail : GenericMessageItem
    {
        /// <summary>
        /// There is no constructor, so a new Mail has null references and strings, zero numbers and
        /// DateTime.MinValue dates until something assigns each field.
        /// </summary>
        public MailID m_objMailID;
        public string m_strFolderPath;
        public string m_strEMLFilePath;
        public string SourceFilePath;

        public string Subject;
        public string ConversationTopic;
        public string ConversationIndex;
        public string Body;
        public string BodyPrefix;
        public string HTMLBody;
        public string RTFBody;
        public int BodyFormat;
        public int InternetCodepage;

        public string To;
        public string CC;
        public string BCC;
        public string ReplyTo;
        public string SenderName;
        public string SenderEmailAddress;
        public string SenderEmailType;
        public string SentOnBehalfOfName;
        public string SentOnBehalfOfEmailAddress;
        public string ReceivedByName;

        public DateTime SentOn;
        public DateTime ReceivedDateTime;
        public DateTime CreationTime;
        public DateTime LastModificationTime;
        public DateTime DeferredDeliveryTime;
        public DateTime ExpiryTime;

        public string InternetMessageID;
        public string TransportMessageHeader;
        public string IPMClass;
        public string EntryID;
        public string InetAcctID;
        public string InetAcctName;
        public string Categories;
        public string Companies;
        public string Contacts;

        public int Importance;
        public int Sensitivity;
        public int Size;
        public bool UnRead;
        public bool Sent;

        public bool ReminderSet;
        public DateTime ReminderTime;
        public int FlagIcon;
        public int FlagStatus;
        /// <summary>
        /// FlagStartBy is the only nullable date here, so its "not set" state is null; every other
        /// date is a plain DateTime and defaults to DateTime.MinValue.
        /// </summary>
        public DateTime? FlagStartBy;
        public DateTime FlagDueBy;

        public string MD5;
        public string SHA1;

        /// <summary>
        /// AttachmentCount is its own field and is never computed from Attachments, so the two
        /// agree only if whoever fills the mail sets both.
        /// </summary>
        public int AttachmentCount;
        /// <summary>The mail's attachments, each an Attachment.</summary>
        public ArrayList Attachments;

        /// <summary>
        /// The mail's ID under the second name some callers read it by; the same storage as
        /// m_objMailID.
        /// </summary>
        public MailID m_objMail_ID
        {
            get { return m_objMailID; }
            set { m_objMailID = value; }
        }
    }
}
