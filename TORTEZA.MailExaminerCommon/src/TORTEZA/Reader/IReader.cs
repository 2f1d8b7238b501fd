using System;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader
{
    /// <summary>A reader found a mailbox (a Mailbox).</summary>
    public delegate void MailboxFound(object p_objMailbox);
    /// <summary>A reader found a folder (a Folder).</summary>
    public delegate void FolderFound(object p_objFolder);
    /// <summary>A reader read a mail (a Mail).</summary>
    public delegate void MailFound(object p_objMail);
    /// <summary>A reader read an attachment (an Attachment).</summary>
    public delegate void AttachmentFound(object p_objAttachment);
    /// <summary>How far a reader's scan has got, in percent.</summary>
    public delegate void UpdatePercentage(int p_iPercentage);
    /// <summary>A reader has read every item of a folder.</summary>
    public delegate void FolderItemsCompletion(ClsFolderCompletion p_objFolderCompletion);

    /// <summary>
    /// A reader of one mail source: it reports what it finds through its events and hands out
    /// attachments on request.
    /// </summary>
    public interface IReader
    {
        event MailboxFound eGetMailbox;
        event FolderFound eGetFolder;
        event MailFound eGetMail;
        event UpdatePercentage eGetPercentage;
        event FolderItemsCompletion eFolderItemsCompletion;

        /// <summary>The file or folder the reader reads.</summary>
        string m_strSrcFilePath { get; }

        /// <summary>The reader's ID, the first part of every ID it hands out.</summary>
        Guid m_ReaderGuid { get; }

        bool StopProcess();

        Attachment GetAttachment(AttachmentID p_objAttachmentId);
    }
}
