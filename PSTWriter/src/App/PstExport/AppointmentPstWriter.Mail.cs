/*
 * Stores one mail item as a MAPI message in a PST folder, and includes helpers for PST folder
 * paths, free disk space and mail addresses. saveSysEmailToPST first makes sure there is a target:
 * in multi-part mode it saves the item to a separate file, otherwise it creates the PST at
 * PstFilePath if the file is missing. It then calls the size-split check and resolves the folder.
 * The message comes either from a temporary .eml, .emlx or .msg file or from the item's own
 * fields, and is converted to a Unicode MapiMessage before WriteMessageProperties and the folder
 * add. BuildPstFolderPath and FindPstFileName rename the .pst segment of a backslash path,
 * CheckDiskSpace raises the drive-full event below 100 MB free, and setpropertyToMailObject and
 * ValidateEmailAddress copy and normalise fields and address lists.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Mime;
using Aspose.Email.Storage.Pst;
using TORTEZA.MessagingHelper;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using System;
using System.IO;
using System.Security.Cryptography;

namespace App.PstExport
{
    internal partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        /// <summary>
        /// Returns true only after folderInfoNew.AddMessage has run for this item; every failure is
        /// logged and yields false rather than an exception. A non-empty p_tmpEmlPath selects the
        /// load-from-file path, and an empty one builds the message from p_sysEmail's fields.
        /// p_NewPstFileName is assigned the incoming p_pstFileName at the start and is not
        /// reassigned later in this method.
        /// </summary>
        private bool saveSysEmailToPST(TORTEZA.SysMessagingItems.Mail p_sysEmail, string p_tmpEmlPath, string p_folderPath, string p_pstFileName, out string p_NewPstFileName, TORTEZA.SysMessagingItems.FolderType p_FolderType, CreateParams p_objParams = null)
        {
            string methodName = "saveSysEmailToPST";
            // An out parameter must be assigned on every return path, so it is set before any step
            // that can fail.
            p_NewPstFileName = p_pstFileName;
            bool isSaved = false;
            // Set again for each attachment in the field-building loop: true means the current
            // attachment is hidden and is handled through GetCIDString, and false means it is
            // added as a regular attachment.
            bool All = false;

            // These three are declared outside the try blocks so that the finally block can
            // dispose of whatever is still alive, whichever branch failed.
            MailMessage mailMessageObj = null;
            Aspose.Email.Mapi.MapiMessage oNewMsg = null;
            FolderInfo folderInfoNew = null;

            try
            {
                try
                {
                    // In both branches the code goes on to the split check and the folder add
                    // below, so multi-part mode still writes the message into a PST folder.
                    if (IsMultiPartExport)
                    {
                        SaveItemToSeparateFile(p_sysEmail, p_objParams);
                    }
                    else
                    {
                        if (!File.Exists(PstFilePath))
                        {
                            CreatePst(PstFilePath, TORTEZA.Writer.SysWriterCommon.Mode.Create);
                        }
                    }
                    // Called before createAsposeFolder, so the folder lookup happens after any
                    // split this call performs.
                    SplitPSTIfMaxSizeExceeded();

                    try
                    {
                        string filePath = p_tmpEmlPath;
                        // If this returns null, the condition below sends control to the
                        // field-building branch. There, folderInfoNew.AddMessage throws, and the
                        // outer catch logs the failure and returns false.
                        folderInfoNew = createAsposeFolder(p_folderPath, p_FolderType);
                        try
                        {
                            // GetTotalMemory(false) gives bytes without forcing a collection
                            // first, and the two divisions turn the value into whole megabytes.
                            // For example, 600 MB in use gives 600 > 500, so a full collection
                            // runs before the next large load.
                            if (GC.GetTotalMemory(false) / 1024 / 1024 > 500)
                            {
                                GC.Collect();
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.LogError("ASPOSEWriter", methodName, "Error while Calculating Memory  " + ex.Message);
                            ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                        }

                        // The file path is used only when a folder exists and the path is
                        // non-empty; otherwise the message is built from the item's fields.
                        if (folderInfoNew != null && !(string.IsNullOrEmpty(filePath)))
                        {
                            try
                            {
                                // The extension is lower-cased, so ".EML" and ".eml" both match.
                                // An extension other than .eml, .emlx or .msg leaves
                                // mailMessageObj null at the conversion step.
                                if (Path.GetExtension(filePath).ToLower() == ".eml")
                                {
                                    try
                                    {
                                        mailMessageObj = MailMessage.Load(filePath, new EmlLoadOptions());
                                        // The Reply-To addresses are copied into the folderNames
                                        // field, which is reallocated to the exact count, and the
                                        // list is then cleared so that the converted message
                                        // carries none. When there are no Reply-To addresses,
                                        // folderNames keeps whatever value it had before.
                                        if (mailMessageObj.ReplyToList.Count > 0)
                                        {
                                            int i = 0;
                                            folderNames = new string[mailMessageObj.ReplyToList.Count];
                                            foreach (MailAddress ma in mailMessageObj.ReplyToList)
                                            {
                                                folderNames[i] = ma.Address.ToString();
                                                i++;
                                            }

                                            mailMessageObj.ReplyToList.Clear();
                                        }

                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        // After an out-of-memory failure the load is retried once,
                                        // after a collection. A second failure is not caught here
                                        // and falls to the IOException or general catch further
                                        // down.
                                        GC.Collect();
                                        ErrorLog.LogError("ASPOSEWriter", methodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        ErrorLog.LogError("ASPOSEWriter", methodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                        mailMessageObj = MailMessage.Load(filePath, new EmlLoadOptions());
                                    }
                                }
                                if (Path.GetExtension(filePath).ToLower() == ".emlx")
                                {
                                    try
                                    {
                                        mailMessageObj = MailMessage.Load(filePath, new EmlxLoadOptions());
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        ErrorLog.LogError("ASPOSEWriter", methodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        GC.Collect();
                                        mailMessageObj = MailMessage.Load(filePath, new EmlLoadOptions());
                                    }
                                }
                                if (Path.GetExtension(filePath).ToLower() == ".msg")
                                {
                                    try
                                    {
                                        mailMessageObj = MailMessage.Load(filePath, new MsgLoadOptions());
                                    }
                                    catch (OutOfMemoryException)
                                    {
                                        ErrorLog.LogError("ASPOSEWriter", methodName, "Error while loading file in mapimessage due to outOfMemoryException.");
                                        GC.Collect();
                                        mailMessageObj = MailMessage.Load(filePath, new MsgLoadOptions());
                                    }
                                }
                                // The same conversion and property step is used for all three file
                                // types. The true argument separates this path from the
                                // field-built path, which passes false.
                                oNewMsg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessageObj, MapiConversionOptions.UnicodeFormat);
                                WriteMessageProperties(ref oNewMsg, p_sysEmail, true);
                                // The check is made against p_pstFileName. If it leads
                                // DiskFullContinue to be false, the message is disposed without
                                // being added and isSaved stays false.
                                CheckDiskSpace(p_pstFileName);

                                if (DiskFullContinue)
                                {
                                    folderInfoNew.AddMessage(oNewMsg);
                                    isSaved = true;
                                }
                                // Disposing and nulling the message here stops the finally block
                                // from disposing it a second time.
                                oNewMsg.Dispose();
                                oNewMsg = null;
                            }
                            catch (IOException ex)
                            {
                                // Disk-full is recognised only by matching the exception text. Any
                                // other IOException is logged, and no retry is made.
                                if (ex.Message.Contains("There is not enough space on the disk"))
                                {
                                    RaiseOnExportDriveFull();
                                }
                                else
                                {
                                    ErrorLog.LogError("ASPOSEWriter", methodName, "Error while loading file in mapimessage due to " + ex.Message);
                                    ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any other failure triggers one retry of the conversion and add
                                // from the already loaded mailMessageObj, after a collection. This
                                // retry does not call CheckDiskSpace and does not test
                                // DiskFullContinue. If the load itself failed, mailMessageObj may
                                // be null and nothing is added.
                                ErrorLog.LogError("ASPOSEWriter", methodName, "SUBJECT FAILED=>" + p_sysEmail.Subject + "GOING FOR DISPOSE MEMORY AND TRYING AGAIN");
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                                try
                                {
                                    GC.Collect();
                                    if (mailMessageObj != null)
                                    {
                                        oNewMsg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessageObj, MapiConversionOptions.UnicodeFormat);
                                        WriteMessageProperties(ref oNewMsg, p_sysEmail, true);
                                        folderInfoNew.AddMessage(oNewMsg);
                                        isSaved = true;
                                    }
                                    if (oNewMsg != null)
                                        oNewMsg.Dispose();
                                    oNewMsg = null;
                                }
                                catch (Exception ex2)
                                {
                                    ErrorLog.LogError("ASPOSEWriter", methodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                    ErrorLog.LogError("ASPOSEWriter", methodName, "MAIL FAILED");
                                    ErrorLog.LogError("ASPOSEWriter", methodName, ex2);
                                }
                            }
                        }
                        else
                        {
                            // Each field is set in its own try block, so one bad value is logged
                            // and skipped while the remaining fields are still filled in.
                            mailMessageObj = new MailMessage();

                            try
                            {
                                // With no To value, a single-space entry is added to the To
                                // collection; otherwise the whole string is passed to one
                                // MailAddress.
                                if (!string.IsNullOrEmpty(p_sysEmail.To))
                                    mailMessageObj.To = new MailAddress(p_sysEmail.To, true);
                                else
                                    mailMessageObj.To.Add(" ");
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                if (!string.IsNullOrEmpty(p_sysEmail.Subject))
                                    mailMessageObj.Subject = p_sysEmail.Subject;
                                else
                                    mailMessageObj.Subject = "";
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                if (!string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                                    mailMessageObj.From = new MailAddress(p_sysEmail.SenderEmailAddress, true);
                                else
                                    mailMessageObj.From = new MailAddress(" ");
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                if (!string.IsNullOrEmpty(p_sysEmail.BCC))
                                    mailMessageObj.Bcc = new MailAddress(p_sysEmail.BCC, true);
                                else
                                    mailMessageObj.Bcc = new MailAddress(string.Empty);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                if (!string.IsNullOrEmpty(p_sysEmail.CC))
                                    mailMessageObj.CC = new MailAddress(p_sysEmail.CC, true);
                                else
                                    mailMessageObj.CC = new MailAddress(" ");
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // DateTime.MinValue is treated as "not set" and is replaced by the
                                // FILETIME epoch, the UTC instant of file time zero.
                                if (p_sysEmail.SentOn != DateTime.MinValue)
                                    mailMessageObj.Date = p_sysEmail.SentOn;
                                else
                                    mailMessageObj.Date = DateTime.FromFileTimeUtc(0);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // Importance values 0, 1 and 2 are mapped to Low, Normal and High,
                                // as in setpropertyToMailObject.
                                if (p_sysEmail.Importance >= 0 && p_sysEmail.Importance <= 2)
                                    mailMessageObj.Priority = p_sysEmail.Importance == 0 ? MailPriority.Low : (p_sysEmail.Importance == 1 ? MailPriority.Normal : MailPriority.High);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // Reply-To is left empty when the item has none; there is no
                                // placeholder here, unlike To, From and CC.
                                if (!string.IsNullOrEmpty(p_sysEmail.ReplyTo))
                                    mailMessageObj.ReplyToList = new MailAddress(p_sysEmail.ReplyTo);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // Both bodies can be set. The HTML body also sets IsBodyHtml, so a
                                // message with both carries the plain text and the HTML.
                                if (!(string.IsNullOrEmpty(p_sysEmail.Body)))
                                {
                                    mailMessageObj.Body = p_sysEmail.Body;
                                }
                                if (!(string.IsNullOrEmpty(p_sysEmail.HTMLBody)))
                                {
                                    mailMessageObj.HtmlBody = p_sysEmail.HTMLBody;
                                    mailMessageObj.IsBodyHtml = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // Hidden attachments feed GetCIDString, which receives the message
                                // and a running content string. Visible ones are added from their
                                // file path. After the loop, AddAlternateViews receives the
                                // accumulated content, and that call is made only when the item
                                // has at least one attachment.
                                if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                                {
                                    string content = "";
                                    for (short j = 0; j < p_sysEmail.Attachments.Count; j++)
                                    {
                                        Aspose.Email.Attachment attach = null;
                                        try
                                        {
                                            TORTEZA.SysMessagingItems.Attachment itmAttachmentSys = null;
                                            try
                                            {
                                                itmAttachmentSys = (TORTEZA.SysMessagingItems.Attachment)p_sysEmail.Attachments[j];
                                                // All is reassigned for every attachment, so each
                                                // decision depends only on the current item's Hidden
                                                // flag.
                                                if (itmAttachmentSys.Hidden)
                                                    All = true;
                                                else
                                                    All = false;
                                                if (itmAttachmentSys != null & All)
                                                {

                                                    GetCIDString(ref mailMessageObj, itmAttachmentSys, ref content);
                                                }
                                                if (!All)
                                                {
                                                    if (!string.IsNullOrEmpty(itmAttachmentSys.Attachment_Path))
                                                        attach = new Aspose.Email.Attachment(itmAttachmentSys.Attachment_Path);
                                                    mailMessageObj.AddAttachment(attach);
                                                    // Clearing the reference after AddAttachment keeps
                                                    // the finally block from disposing an attachment
                                                    // that now belongs to the message.
                                                    attach = null;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                                            }
                                        }
                                        finally
                                        {
                                            // An attachment that was not added to the message
                                            // is disposed here.
                                            if (attach != null)
                                                attach.Dispose();
                                            attach = null;
                                        }

                                    } // attachment count loop.
                                    // content holds what GetCIDString built across all hidden
                                    // attachments, so the alternate views are added once, after
                                    // every attachment has been processed.
                                    AddAlternateViews(ref mailMessageObj, content);
                                } //attachment count checking.
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            //new message creator from mailMessage obj;
                            oNewMsg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mailMessageObj, MapiConversionOptions.UnicodeFormat);
                            try
                            {
                                // The unread state is applied by clearing MSGFLAG_READ and
                                // keeping the other flag bits.
                                if (p_sysEmail.UnRead)
                                    oNewMsg.SetMessageFlags(oNewMsg.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }

                            try
                            {
                                // The RTF body is set on the converted MAPI message, after the
                                // plain and HTML bodies were copied onto the MailMessage.
                                if (!string.IsNullOrEmpty(p_sysEmail.RTFBody))
                                    oNewMsg.BodyRtf = p_sysEmail.RTFBody;
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", methodName, ex);
                            }
                            // Here the flag is false, unlike the file path. The add that follows
                            // has no disk-space check and no DiskFullContinue gate, so a failure
                            // reaches the catch below.
                            WriteMessageProperties(ref oNewMsg, p_sysEmail, false);
                            //add message to pst folder object.
                            folderInfoNew.AddMessage(oNewMsg);
                            isSaved = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // ex?.ToString() writes the full exception with its stack trace, and the
                        // subject is logged separately to identify the item.
                        ErrorLog.LogError("ASPOSEWriter", methodName + "::: Creating Mail Outer->", " Exception :" + ex?.ToString());
                        isSaved = false;
                        ErrorLog.LogError("ASPOSEWriter", methodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.LogError("ASPOSEWriter", methodName + "::: Outer loop ->", " Exception :" + ex?.ToString());
                    isSaved = false;
                    ErrorLog.LogError("ASPOSEWriter", methodName, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                }

            }
            finally
            {
                // Successful paths have already disposed and nulled oNewMsg, so this block
                // disposes only what an exception left behind. mailMessageObj is always disposed
                // here when it was created.
                folderInfoNew = null;
                if (oNewMsg != null)
                    oNewMsg.Dispose();
                oNewMsg = null;
                if (mailMessageObj != null)
                    mailMessageObj.Dispose();
                mailMessageObj = null;
            }
            return isSaved;
        }

        /// <summary>
        /// Rebuilds a backslash path with its .pst segment renamed to p_pstFileName plus ".pst".
        /// p_rootPstFolderName is set to the part of the path that ends at that segment. Example:
        /// "Export\Old.pst\Inbox" with "New" gives p_secondLevelPST "Export\New.pst\Inbox" and
        /// p_rootPstFolderName "Export\New.pst". With no .pst segment the path is rebuilt unchanged
        /// and the root name stays empty.
        /// </summary>
        private void BuildPstFolderPath(string p_folderpath, string p_pstFileName, out string p_rootPstFolderName, out string p_secondLevelPST)
        {
            p_secondLevelPST = string.Empty;
            p_rootPstFolderName = string.Empty;
            string RootFolder = FindPstFileName(p_folderpath);
            if (string.IsNullOrEmpty(p_folderpath))
            {
                // An empty destination path is rejected by throwing, instead of returning empty
                // outputs.
                throw new Exception("Destination Path is NULL");
            }
            // Segments are joined back with a trailing backslash after every one except the last.
            // A segment equal to the .pst name is replaced each time it occurs, and the root name
            // then ends at the last occurrence.
            string[] arrFolderInnerFolders = p_folderpath.Split('\\');
            var last = arrFolderInnerFolders.Length - 1;
            int index = 0;
            foreach (string value in arrFolderInnerFolders)
            {
                // The last segment is found by position and is appended without a trailing
                // backslash; if it is the .pst segment it is renamed as well.
                if (index++ == last)
                {
                    // The last segment is compared only when a .pst name was found. Example:
                    // "Export\Old.pst" with "New" gives "Export\New.pst" for both outputs, because
                    // the root is taken from the full rebuilt path.
                    if (!string.IsNullOrEmpty(RootFolder) && value.Equals(RootFolder))
                    {
                        p_secondLevelPST = p_secondLevelPST + p_pstFileName + ".pst";
                        p_rootPstFolderName = p_secondLevelPST;
                    }
                    else
                        p_secondLevelPST = p_secondLevelPST + value;
                }
                else
                {
                    if (value.Equals(RootFolder))
                    {
                        p_secondLevelPST = p_secondLevelPST + p_pstFileName + ".pst" + "\\";
                        // The trailing backslash appended just above is trimmed, so the root name
                        // ends with ".pst".
                        p_rootPstFolderName = p_secondLevelPST.TrimEnd('\\');
                    }
                    else
                    {
                        p_secondLevelPST = p_secondLevelPST + value + "\\";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first backslash-separated segment that contains ".pst" anywhere, using a
        /// case-sensitive substring match. The result is an empty string when no segment matches.
        /// Example: "A\Mail.pst\Inbox" gives "Mail.pst".
        /// </summary>
        private string FindPstFileName(string p_folderpath)
        {
            string RootFolder = string.Empty;
            if (p_folderpath.Contains(".pst"))
            {
                string[] arrfolderPath = p_folderpath.Split('\\');
                foreach (string value in arrfolderPath)
                {
                    if (value.Contains(".pst"))
                    {
                        RootFolder = value;
                        break;
                    }
                }
            }
            return RootFolder;
        }

        /// <summary>
        /// Measures free space on the root drive of the destination file's path. At 104,857,600
        /// bytes (100 × 1024 × 1024) or less, it raises the drive-full event. Any exception while
        /// resolving the drive is swallowed, so in that case no event is raised.
        /// </summary>
        private void CheckDiskSpace(string p_pstDestinationFile)
        {
            try
            {
                FileInfo fi = new FileInfo(p_pstDestinationFile);
                DriveInfo di = new DriveInfo(fi.Directory.Root.FullName);
                long aFreeBytes = di.AvailableFreeSpace;
                //IMP: Not to write to pst if disc space is < 100MB
                if (aFreeBytes <= 1024 * 1024 * 100)
                {
                    RaiseOnExportDriveFull();
                }
            } catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copies recipients, sender, priority, date, body and content IDs from p_Mail onto an
        /// existing MailMessage. Each group runs in its own try block with an empty or logging
        /// catch, so a bad field leaves that property as it was while the rest are still applied.
        /// </summary>
        private void setpropertyToMailObject(ref MailMessage p_Objmailmessage, TORTEZA.SysMessagingItems.Mail p_Mail)
        {
            string[] emainCollection = null;
            string[] ccCollection = null;
            string[] bccCollection = null;
            System.Text.Encoding senderCodePage = null;
            try
            {
                try
                {
                    try
                    {
                        // The encoding comes from the item's code page. If GetEncoding throws, the
                        // body and subject encodings are left unchanged.
                        senderCodePage = System.Text.Encoding.GetEncoding(p_Mail.InternetCodepage);
                        p_Objmailmessage.BodyEncoding = senderCodePage;
                        p_Objmailmessage.SubjectEncoding = senderCodePage;
                    }
                    catch (Exception ex)
                    {
                    }

                    p_Objmailmessage.Subject = p_Mail.Subject;

                    try
                    {
                        // Existing To entries are cleared only when the item has a To value;
                        // otherwise the message's current To list is kept.
                        if (!string.IsNullOrEmpty(p_Mail.To))
                        {
                            if (p_Objmailmessage.To != null && p_Objmailmessage.To.Count > 0)
                                p_Objmailmessage.To.Clear();
                            // A ';' anywhere wins over ','. For example, "a@x;b@y,c@z" splits into
                            // "a@x" and "b@y,c@z", and the second entry is passed to MailAddress
                            // whole. A single entry that fails is skipped silently.
                            if (p_Mail.To.Contains(";") || p_Mail.To.Contains(","))
                            {
                                if (p_Mail.To.Contains(";"))
                                    emainCollection = p_Mail.To.Split(';');
                                else if (p_Mail.To.Contains(","))
                                    emainCollection = p_Mail.To.Split(',');

                                foreach (string ea in emainCollection)
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(ea))
                                        {
                                            p_Objmailmessage.To.Add(new MailAddress(ea.TrimStart(' '), true));
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                            else
                            {
                                p_Objmailmessage.To.Add(new MailAddress(p_Mail.To, true));
                            }
                            emainCollection = null;

                        }
                        else if (!string.IsNullOrEmpty(p_Mail.ReplyTo))
                        {

                            if (p_Mail.ReplyTo.Contains(";") || p_Mail.ReplyTo.Contains(","))
                            {
                                if (p_Mail.ReplyTo.Contains(";"))
                                    emainCollection = p_Mail.ReplyTo.Split(';');
                                else if (p_Mail.ReplyTo.Contains(","))
                                    emainCollection = p_Mail.ReplyTo.Split(',');

                                if (!string.IsNullOrEmpty(p_Mail.ReplyTo))
                                {
                                    if (p_Objmailmessage.ReplyToList.Count > 0)
                                    {
                                        p_Objmailmessage.ReplyToList.Clear();
                                    }
                                }

                                foreach (string ea in emainCollection)
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(ea))
                                        {
                                            // Entries made only of spaces are skipped, but the
                                            // untrimmed entry is what gets added.
                                            string temp = ea.Replace(" ", string.Empty);
                                            if (!string.IsNullOrEmpty(temp))
                                            {
                                                p_Objmailmessage.ReplyToList.Add(new MailAddress(ea, true));
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }

                            }
                            else
                            {
                                // A value containing "@" uses the one-argument MailAddress
                                // constructor, and any other value uses the two-argument form with
                                // true.
                                if (p_Mail.ReplyTo.Contains("@"))
                                {
                                    p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo);
                                }
                                else
                                {
                                    p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo, true);
                                }
                            }
                            emainCollection = null;

                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(p_Mail.SenderEmailAddress))
                        {
                            if (p_Mail.SenderEmailAddress.Contains("@"))
                                p_Objmailmessage.Sender = new MailAddress(p_Mail.SenderEmailAddress);
                            else
                                p_Objmailmessage.Sender = new MailAddress(p_Mail.SenderEmailAddress, true);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    try
                    {
                        // The display name is applied after the sender address, so it overrides
                        // any name parsed from SenderEmailAddress.
                        if (!string.IsNullOrEmpty(p_Mail.SenderName))
                        {
                            if (p_Objmailmessage.Sender == null)
                                p_Objmailmessage.Sender = new MailAddress(null);
                            p_Objmailmessage.Sender.DisplayName = p_Mail.SenderName;
                        }
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_Mail.CC))
                        {
                            if (p_Objmailmessage.CC != null && p_Objmailmessage.CC.Count > 0)
                                p_Objmailmessage.CC.Clear();
                            try
                            {
                                // CC follows the same rules as To: it is cleared only when a new
                                // value exists, ';' takes precedence over ',', and empty entries
                                // are skipped.
                                if (p_Mail.CC.Contains(";") || p_Mail.CC.Contains(","))
                                {
                                    if (p_Mail.CC.Contains(";"))
                                        ccCollection = p_Mail.CC.Split(';');
                                    else if (p_Mail.CC.Contains(","))
                                        ccCollection = p_Mail.CC.Split(',');
                                    foreach (string ccid in ccCollection)
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(ccid))
                                            {
                                                p_Objmailmessage.CC.Add(new MailAddress(ccid.TrimStart(' '), true));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }

                                }
                                else
                                {
                                    p_Objmailmessage.CC.Add(new MailAddress(p_Mail.CC, true));
                                }

                                ccCollection = null;
                            }
                            catch (Exception ex2)
                            {

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(p_Mail.BCC))
                        {
                            if (p_Objmailmessage.Bcc != null && p_Objmailmessage.Bcc.Count > 0)
                                p_Objmailmessage.Bcc.Clear();
                            // The split entries share one try block, so the first failing BCC
                            // address stops the remaining entries from being added, unlike the
                            // per-entry try blocks used for To and CC.
                            if (p_Mail.BCC.Contains(";") || p_Mail.BCC.Contains(","))
                            {
                                try
                                {
                                    if (p_Mail.BCC.Contains(";"))
                                        bccCollection = p_Mail.BCC.Split(';');
                                    else if (p_Mail.BCC.Contains(","))
                                        bccCollection = p_Mail.BCC.Split(',');
                                    foreach (string bccid in bccCollection)
                                    {
                                        if (!string.IsNullOrEmpty(bccid))
                                        {
                                            p_Objmailmessage.Bcc.Add(new MailAddress(bccid.TrimStart(' '), true));
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                p_Objmailmessage.Bcc.Add(new MailAddress(p_Mail.BCC, true));
                            }
                            bccCollection = null;
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    try
                    {
                        // Values 0, 1 and 2 map to Low, Normal and High; any other value leaves
                        // Priority as it was.
                        switch (p_Mail.Importance)
                        {
                            case 0:// IMPORTANCE_LOW:
                                {
                                    p_Objmailmessage.Priority = MailPriority.Low;
                                    break;
                                }
                            case 1: //IMPORTANCE_NORMAL:
                                {
                                    p_Objmailmessage.Priority = MailPriority.Normal;
                                    break;
                                }
                            case 2://IMPORTANCE_HIGH:
                                {
                                    p_Objmailmessage.Priority = MailPriority.High;
                                    break;
                                }
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    // Date of E-Mail
                    if (p_Mail.ReceivedDateTime != DateTime.MinValue && p_Mail.ReceivedDateTime != DateTime.MaxValue)
                    {
                        // Both extremes of DateTime are treated as unset, so the message's
                        // existing Date is kept for them.
                        p_Objmailmessage.Date = p_Mail.ReceivedDateTime;
                    }


                    // Html Body
                    if (p_Mail != null)
                    {
                        // Only one body source is applied, in this order: HTML, then RTF converted
                        // to HTML, then plain Body, then BodyPrefix.
                        if (!string.IsNullOrEmpty(p_Mail.HTMLBody))
                        {
                            p_Objmailmessage.HtmlBody = p_Mail.HTMLBody;
                        }
                        else if (!string.IsNullOrEmpty(p_Mail.RTFBody))
                        {
                            try
                            {
                                // If the RTF conversion fails, the exception is swallowed and no
                                // body is set from this item.
                                TORTEZA.MessagingHelper.MailManipulator mailConvert = new TORTEZA.MessagingHelper.MailManipulator();
                                p_Objmailmessage.HtmlBody = mailConvert.convertRTF_To_HTML(p_Mail.RTFBody);
                                mailConvert = null;
                            }
                            catch
                            {

                            }
                        }
                        else if (!string.IsNullOrEmpty(p_Mail.Body))
                        {
                            p_Objmailmessage.Body = p_Mail.Body;
                        }
                        else if (!string.IsNullOrEmpty(p_Mail.BodyPrefix))
                        {
                            p_Objmailmessage.Body = p_Mail.BodyPrefix;
                        }
                    }

                    // Attachments
                    if (p_Mail.Attachments != null && p_Mail.Attachments.Count > 0)
                    {
                        for (int i = 0; i < p_Mail.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment itmAttachment = (TORTEZA.SysMessagingItems.Attachment)p_Mail.Attachments[i];

                                // For a hidden attachment, the loop looks for the first linked
                                // resource whose content-type name equals the attachment's file
                                // name and stops at that match.
                                if (itmAttachment.Hidden)
                                {
                                    for (int j = 0; j < p_Objmailmessage.LinkedResources.Count; j++)
                                    {
                                        LinkedResource resource = p_Objmailmessage.LinkedResources[j];
                                        if (itmAttachment.FileName.Equals(resource.ContentType.Name))
                                        {
                                            p_Objmailmessage.LinkedResources[j].ContentId = resource.ContentId;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.LogError("ASPOSEWriter", "setpropertyToMailObject::: Set content id ->", " Exception :" + ex?.ToString());
                            }
                        }// End of for loop
                    } // End of If
                }
                catch (Exception ex2)
                {
                    ErrorLog.LogError("ASPOSEWriter", "setpropertyToMailObject", ex2);
                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// Normalises a ';' or ',' separated address list. Each entry has quotes, apostrophes and
        /// spaces removed and is followed by "; ". Example: "\"Ann\" &lt;a@x&gt;; &lt;b@y" becomes
        /// "Ann&lt;a@x&gt;; &lt;b@y&gt;; ". An empty input returns null. A single address with no
        /// separator comes back unchanged through the catch block, which also logs it.
        /// </summary>
        private string ValidateEmailAddress(string p_emailAddress)
        {
            string emailValidAddress = string.Empty;
            string[] emailAddress = null;
            try
            {
                if (string.IsNullOrEmpty(p_emailAddress))
                {
                    return null;
                }
                if (p_emailAddress.Contains(";"))
                {
                    emailAddress = p_emailAddress.Split(';');
                }
                else if (p_emailAddress.Contains(","))
                {
                    emailAddress = p_emailAddress.Split(',');
                }
                else
                    emailValidAddress = p_emailAddress;

                foreach (string value in emailAddress)
                {
                    string tempVal = value;
                    tempVal = tempVal.Replace("\"", "");
                    tempVal = tempVal.Replace("'", "");
                    tempVal = tempVal.Replace(" ", string.Empty);
                    // Entries that are empty after stripping, or that are a lone "<" or ">", are
                    // dropped.
                    if (!(string.IsNullOrEmpty(tempVal)) && tempVal != ">" && tempVal != "<")
                    {
                        // An entry that opens "<" without a closing ">" has ">" appended, as in
                        // "<b@y" turning into "<b@y>".
                        if (tempVal.Contains("<") && (!(tempVal.Contains(">"))))
                        {
                            emailValidAddress = emailValidAddress + tempVal + ">" + "; ";

                        }
                        else
                        {
                            emailValidAddress = emailValidAddress + tempVal + "; ";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.Message);
                ErrorLog.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.StackTrace);
                // On any failure the original input is returned unchanged rather than a partial
                // result.
                emailValidAddress = p_emailAddress;
            }
            return emailValidAddress;
        }
    }
}
