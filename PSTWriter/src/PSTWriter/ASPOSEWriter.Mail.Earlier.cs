/*
 * Writes one mail item into a folder of a PST store, either by loading an .eml, .emlx or .msg file
 * from disk or, when no file path is given, by building the message field by field from a TORTEZA
 * Mail object. Before each write, saveSysEmailToPST makes sure a target store exists, lets it
 * split on size, and resolves the folder. When a message is loaded from a file,
 * setpropertyToMailObject overlays recipients, sender, priority, date, body and encoding from the
 * Mail object before MAPI conversion. ValidatePath and IdentifyPSTFileName rewrite a destination
 * path around its .pst segment, and ValidateEmailAddress normalises a separated address string.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Logger;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using PSTItems = TORTEZA.SysMessagingItems;
namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        #region private Methods
        #region GenericMethods

        /// <summary>
        /// Saves one mail into the PST folder at p_folderPath and returns true only when AddMessage
        /// ran. A non-empty p_tmpEmlPath with a resolved folder takes the file path, and every
        /// route through that block returns from inside it. Otherwise a new MailMessage is
        /// assembled from p_sysEmail's fields. Exceptions are logged rather than thrown, and the
        /// finally block disposes whichever Aspose objects are still referenced. Paths that already
        /// disposed an object set the local to null, so nothing is disposed twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveSysEmailToPST(TORTEZA.SysMessagingItems.Mail p_sysEmail,

                                        string p_tmpEmlPath,
                                        string p_folderPath,
                                        string p_pstFileName,
                                        out string p_NewPstFileName,
                                        TORTEZA.SysMessagingItems.FolderType p_FolderType,
                                        CreateParams p_objParams = null)
        {
            const string FUNCTION_NAME = "saveSysEmailToPST";
            // This method assigns the out name nothing else, so callers always get back the file
            // name they passed in.
            p_NewPstFileName = p_pstFileName;
            bool retVal = false;

            bool isAttchmentshow = false;

            MailMessage objMailMessage = null;
            MapiMessage objMapiMessage = null;
            FolderInfo objFolderInfo = null;

            try
            {
                // In multipart mode MultiExportProcess is handed the mail and the create
                // parameters, and no existence check on m_pstFileName is made here. In single-file
                // mode a missing store at m_pstFileName is created new. The size-split check below
                // runs in both modes before every write.
                if (m_isMultipartExport)
                {
                    MultiExportProcess(p_sysEmail, p_objParams);
                }
                else if (!File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, TORTEZA.Writer.SysWriterCommon.Mode.NEW);
                }
                SplitPSTIfMaxSizeExceeded();
                try
                {
                    string emailPath = p_tmpEmlPath;
                    // Resolves or creates the target folder inside the current store. A null
                    // result skips the file-loading block and drops through to the field-by-field
                    // build.
                    objFolderInfo = createAsposeFolder(p_folderPath, p_FolderType);

                    try
                    {
                        // GetTotalMemory returns bytes, so two divisions by 1024 give megabytes.
                        // For example, 600,000,000 bytes is 572 MB, which is above 500, so a full
                        // collection is forced. A failure here is only logged and does not stop
                        // the save.
                        if (GC.GetTotalMemory(false) / 1024 / 1024 > 500)
                        {
                            GC.Collect();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "Error while Calculating Memory  " + ex.Message);
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }

                    if (objFolderInfo != null && !String.IsNullOrEmpty(emailPath))
                    {
                        try
                        {
                            // The extension checks are independent ifs compared in lower case, so
                            // ".EML" matches. An extension other than the three handled leaves
                            // objMailMessage unset.
                            if (Path.GetExtension(emailPath).ToLower() == ".eml")
                            {
                                try
                                {
                                    objMailMessage = MailMessage.Load(emailPath, new EmlLoadOptions());
                                    // Reply-to addresses from the file are copied into
                                    // m_strReplyTo in list order and then cleared from the
                                    // message. For example, two reply-to entries give a
                                    // two-element array. setpropertyToMailObject below refills
                                    // ReplyToList only when p_sysEmail.To is empty.
                                    if (objMailMessage.ReplyToList.Count > 0)
                                    {
                                        int j = 0;
                                        m_strReplyTo = new string[objMailMessage.ReplyToList.Count];
                                        foreach (MailAddress mailAddress in objMailMessage.ReplyToList)
                                        {
                                            m_strReplyTo[j] = mailAddress.Address.ToString();
                                            j++;
                                        }
                                        objMailMessage.ReplyToList.Clear();
                                    }
                                }
                                catch (OutOfMemoryException)
                                {
                                    // After an out-of-memory failure the load is retried once
                                    // after a collection. A second failure propagates to the
                                    // generic catch below.
                                    GC.Collect();
                                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                    objMailMessage = MailMessage.Load(emailPath, new EmlLoadOptions());
                                }
                            }

                            #region blobk for save emlx format
                            if (Path.GetExtension(emailPath).ToLower() == ".emlx")
                            {
                                try
                                {
                                    objMailMessage = MailMessage.Load(emailPath, new EmlxLoadOptions());
                                }
                                catch (OutOfMemoryException)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    GC.Collect();
                                    objMailMessage = MailMessage.Load(emailPath, new EmlLoadOptions());
                                }
                            }
                            #endregion

                            if (Path.GetExtension(emailPath).ToLower() == ".msg")
                            {
                                try
                                {
                                    objMailMessage = Aspose.Email.MailMessage.Load(emailPath, new Aspose.Email.MsgLoadOptions());
                                }
                                catch (OutOfMemoryException)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    GC.Collect();
                                    objMailMessage = Aspose.Email.MailMessage.Load(emailPath, new Aspose.Email.MsgLoadOptions());
                                }
                            }

                            // Field values from p_sysEmail are overlaid before conversion, because
                            // conversion to MapiMessage is taken from the MailMessage state at
                            // that moment. addByPropertyTag then runs on the converted message
                            // with true as its third argument; the fallback build passes false.
                            setpropertyToMailObject(ref objMailMessage, p_sysEmail);
                            objMapiMessage = MapiMessage.FromMailMessage(objMailMessage, MapiConversionOptions.UnicodeFormat);
                            addByPropertyTag(ref objMapiMessage, p_sysEmail, true);

                            #region Free space Checker
                            // A low-space result only raises the drive-full notification. Whether
                            // the message is written is decided by DiskFullContinue on the next
                            // line.
                            CheckFreeSpaceIfFull(p_pstFileName);
                            #endregion
                            // When DiskFullContinue is false, the message is converted but not
                            // added, and the method returns false.
                            if (DiskFullContinue)
                            {
                                objFolderInfo.AddMessage(objMapiMessage);
                                retVal = true;
                            }
                            // The MAPI message is disposed and its local nulled, so the finally
                            // block only disposes the loaded MailMessage.
                            objMapiMessage.Dispose(); objMapiMessage = null;
                            return retVal;
                        }
                        catch (System.IO.IOException ioException)
                        {
                            // Out-of-disk errors are recognised only by this exact message text.
                            // They raise the drive-full notification without logging. Any other
                            // IOException is logged, and the current retVal is returned.
                            if (ioException.Message.Contains("There is not enough space on the disk"))
                            {
                                RaiseOnExportDriveFull();
                            }
                            else
                            {
                                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "Error while loading file in mapimessage due to " + ioException.Message);
                                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ioException);
                            }
                            return retVal;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "SUBJECT FAILED=>" + p_sysEmail.Subject + "GOING FOR DISPOSE MEMORY AND TRYING AGAIN");
                            m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                            // The retry reconverts the already loaded and already overlaid
                            // MailMessage and adds it once more. It skips the free-space check and
                            // the DiskFullContinue gate, and does nothing when the load itself
                            // failed and objMailMessage is still null.
                            try
                            {
                                GC.Collect();

                                if (objMailMessage != null)
                                {
                                    objMapiMessage = MapiMessage.FromMailMessage(objMailMessage, MapiConversionOptions.UnicodeFormat);
                                    addByPropertyTag(ref objMapiMessage, p_sysEmail, true);
                                    objFolderInfo.AddMessage(objMapiMessage);
                                    retVal = true;
                                }
                                if (objMapiMessage != null)
                                {
                                    objMapiMessage.Dispose();
                                }
                                objMapiMessage = null;
                                return retVal;
                            }
                            catch (Exception ex1)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "MAIL FAILED");
                                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex1);
                            }
                            return retVal;
                        }
                    }


                    // This fallback build is reached when the folder lookup returned null or no
                    // file path was given. Each field is set inside its own try, so a bad value is
                    // logged and the remaining fields are still applied.
                    objMailMessage = new MailMessage();
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.To))
                        {
                            // The whole To string is passed as one MailAddress. An empty To adds a
                            // single space entry, so the recipient list is never empty.
                            objMailMessage.To = new MailAddress(p_sysEmail.To, true);
                        }
                        else
                        {
                            objMailMessage.To.Add(" ");
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.Subject))
                        {
                            objMailMessage.Subject = p_sysEmail.Subject;
                        }
                        else
                        {
                            objMailMessage.Subject = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                        {
                            objMailMessage.From = new MailAddress(p_sysEmail.SenderEmailAddress, true);
                        }
                        else
                        {
                            objMailMessage.From = new MailAddress(" ");
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.BCC))
                        {
                            objMailMessage.Bcc = new MailAddress(p_sysEmail.BCC, true);
                        }
                        else
                        {
                            objMailMessage.Bcc = new MailAddress(string.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.CC))
                        {
                            objMailMessage.CC = new MailAddress(p_sysEmail.CC, true);
                        }
                        else
                        {
                            objMailMessage.CC = new MailAddress(" ");
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        // DateTime.MinValue means the sent time is unset. In that case the date
                        // becomes file time zero, the start of the Windows file-time epoch,
                        // instead of the minimum DateTime.
                        if (p_sysEmail.SentOn != DateTime.MinValue)
                        {
                            objMailMessage.Date = p_sysEmail.SentOn;
                        }
                        else
                        {
                            objMailMessage.Date = DateTime.FromFileTimeUtc(0);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        // Importance 0 maps to Low, 1 to Normal and 2 to High. Any other value,
                        // such as -1 or 3, leaves the message's default priority.
                        if (p_sysEmail.Importance >= 0 && p_sysEmail.Importance <= 2)
                        {
                            objMailMessage.Priority = p_sysEmail.Importance == 0 ? MailPriority.Low : (p_sysEmail.Importance == 1 ? MailPriority.Normal : MailPriority.High);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.ReplyTo))
                        {
                            objMailMessage.ReplyToList = new MailAddress(p_sysEmail.ReplyTo);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    try
                    {
                        // Plain and HTML bodies are both set when both are present. IsBodyHtml is
                        // raised only when an HTML body exists.
                        if (!string.IsNullOrEmpty(p_sysEmail.Body))
                        {
                            objMailMessage.Body = p_sysEmail.Body;
                        }
                        if (!string.IsNullOrEmpty(p_sysEmail.HTMLBody))
                        {
                            objMailMessage.HtmlBody = p_sysEmail.HTMLBody;
                            objMailMessage.IsBodyHtml = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    #region AddAttachment
                    // Attachments whose Hidden flag is set are treated as inline. GetCIDString
                    // gathers their content ids into cidNames, and after the loop
                    // AddInlineAttachmentFromCid adds them all in one call. Note that
                    // isAttchmentshow holds the Hidden flag, so true means inline.
                    try
                    {
                        if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                        {
                            string cidNames = "";
                            for (short i = 0; i < p_sysEmail.Attachments.Count; i++)
                            {
                                Aspose.Email.Attachment csAttachment = null;
                                try
                                {
                                    TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_sysEmail.Attachments[i];
                                    isAttchmentshow = attachment.Hidden;
                                    if (attachment != null && isAttchmentshow)
                                    {
                                        GetCIDString(ref objMailMessage, attachment, ref cidNames);
                                    }

                                    // Non-hidden attachments are loaded from Attachment_Path and
                                    // added as regular attachments. After a successful add, the
                                    // local is nulled so the finally block does not dispose an
                                    // attachment the message now holds. The finally block disposes
                                    // only an attachment whose add failed.
                                    if (!isAttchmentshow)
                                    {
                                        if (!string.IsNullOrEmpty(attachment.Attachment_Path))
                                        {
                                            csAttachment = new Aspose.Email.Attachment(attachment.Attachment_Path);
                                        }
                                        objMailMessage.AddAttachment(csAttachment);
                                        csAttachment = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                                }
                                finally
                                {
                                    if (csAttachment != null)
                                    {
                                        csAttachment.Dispose();
                                    }
                                    csAttachment = null;
                                }
                            }
                            AddInlineAttachmentFromCid(ref objMailMessage, cidNames);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    #endregion

                    // Read state and RTF body are applied on the MAPI object after conversion. The
                    // unread case clears only the MSGFLAG_READ bit and keeps all other flag bits.
                    objMapiMessage = MapiMessage.FromMailMessage(objMailMessage, MapiConversionOptions.UnicodeFormat);
                    try
                    {
                        if (p_sysEmail.UnRead)
                        {
                            objMapiMessage.SetMessageFlags(objMapiMessage.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.RTFBody))
                        {
                            objMapiMessage.BodyRtf = p_sysEmail.RTFBody;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, ex);
                    }
                    addByPropertyTag(ref objMapiMessage, p_sysEmail, false);
                    objFolderInfo.AddMessage(objMapiMessage);

                    retVal = true;
                }
                catch (Exception ex)
                {
                    // Failures anywhere in the build or conversion land here, and the subject is
                    // logged to identify the mail. The result is false even if an earlier step had
                    // succeeded.
                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME + "::: Creating Mail Outer->", " Exception :" + ex);
                    retVal = false;
                    m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME + "::: Outer loop ->", " Exception :" + ex);
                retVal = false;
                m_objLogFile.LogError("ASPOSEWriter", FUNCTION_NAME, "SUBJECT FAILED=>" + p_sysEmail.Subject);
            }
            finally
            {
                // Shared cleanup for every exit path. The folder reference is only released, not
                // disposed, while both message objects are disposed when still referenced.
                objFolderInfo = null;
                if (objMapiMessage != null)
                {
                    objMapiMessage.Dispose();
                }
                objMapiMessage = null;
                if (objMailMessage != null)
                {
                    objMailMessage.Dispose();
                }
                objMailMessage = null;
            }
            return retVal;
        }

        /// <summary>
        /// Rebuilds destination_folderPath with its .pst segment replaced by pst_fileName plus
        /// ".pst". It outputs both the rebuilt folder path and the store file path, which ends at
        /// that segment. For example, C:\Out\Box.pst\Inbox with pst_fileName New gives
        /// DestinationFolderPath C:\Out\New.pst\Inbox and DestinationFilePath C:\Out\New.pst. With
        /// no .pst segment, the folder path is the input rejoined and the file path stays empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidatePath(string destination_folderPath, string pst_fileName, out string DestinationFilePath, out string DestinationFolderPath)
        {
            DestinationFolderPath = string.Empty;
            DestinationFilePath = string.Empty;
            string PST_FileName = IdentifyPSTFileName(destination_folderPath);
            // An empty destination path reaches this throw, which is the only exception the method
            // raises itself.
            if (string.IsNullOrEmpty(destination_folderPath))
            {
                throw new Exception("Destination Path is NULL");
            }


            string[] folderPath = destination_folderPath.Split('\\');
            int lastindex = folderPath.Length - 1;
            for (int idx = 0; idx < folderPath.Length; idx++)
            {
                string folderName = folderPath[idx];
                // The last segment is appended without a trailing backslash unless it is the .pst
                // segment itself. For example, C:\Out\Box.pst yields C:\Out\New.pst for both
                // outputs, because the .pst suffix is then added without a separator.
                if (idx == lastindex && (PST_FileName.Length == 0 || !folderName.Equals(PST_FileName)))
                {
                    DestinationFolderPath = DestinationFolderPath + folderName;
                }
                else if (folderName.Equals(PST_FileName))
                {
                    // Every segment equal to the detected .pst name is replaced, and
                    // DestinationFilePath is cut at the most recent one. Trailing backslashes are
                    // trimmed so the file path never ends in a separator.
                    DestinationFolderPath = DestinationFolderPath + pst_fileName + (idx == lastindex ? ".pst" : ".pst\\");
                    DestinationFilePath = DestinationFolderPath.TrimEnd(new char[] { '\\' });
                }
                else
                {
                    DestinationFolderPath = DestinationFolderPath + folderName + "\\";
                }
            }
        }

        /// <summary>
        /// Returns the first backslash-separated segment containing ".pst" as a case-sensitive
        /// substring, or an empty string when there is none. For example, D:\a\Mail.pst\Inbox
        /// returns Mail.pst. The comparison is a substring match, not an extension check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string IdentifyPSTFileName(string destination_folderPath)
        {
            string pstFileName = string.Empty;
            if (destination_folderPath.Contains(".pst"))
            {
                foreach (string sFolder in destination_folderPath.Split('\\'))
                {
                    if (sFolder.Contains(".pst"))
                    {
                        pstFileName = sFolder;
                        break;
                    }
                }
            }
            return pstFileName;
        }

        /// <summary>
        /// Raises the drive-full notification when the drive holding p_path has 100 MB (104,857,600
        /// bytes) or less available. A path whose drive cannot be resolved throws inside the try,
        /// and the check is then silently skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckFreeSpaceIfFull(string p_path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(p_path);
                DriveInfo driveInfo = new DriveInfo(fileInfo.Directory.Root.FullName);
                if (driveInfo.AvailableFreeSpace <= 1024 * 1024 * 100)
                {
                    RaiseOnExportDriveFull();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Overlays fields from p_Mail onto a MailMessage loaded from a file. A section whose
        /// source value is empty leaves the loaded value in place. Most sections have their own
        /// empty catch, so one bad field does not block the others. Only the date and body sections
        /// share the outer catch, which logs the error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setpropertyToMailObject(ref MailMessage p_Objmailmessage, PSTItems.Mail p_Mail)
        {
            try
            {
                Encoding encoding = null;
                string[] tempMail = null;
                string[] ccMail = null;
                string[] bccMail = null;


                try
                {
                    // An unknown or invalid codepage throws and is ignored, which leaves the
                    // loaded encodings unchanged. The subject is always overwritten, including
                    // with an empty or null value.
                    encoding = Encoding.GetEncoding(p_Mail.InternetCodepage);
                    p_Objmailmessage.BodyEncoding = encoding;
                    p_Objmailmessage.SubjectEncoding = encoding;
                }
                catch (Exception) { }
                p_Objmailmessage.Subject = p_Mail.Subject;
                #region TO
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.To))
                    {
                        if (p_Objmailmessage.To != null && p_Objmailmessage.To.Count > 0)
                        {
                            p_Objmailmessage.To.Clear();
                        }

                        if ((p_Mail.To.Contains(";")) || (p_Mail.To.Contains(",")))
                        {
                            if (p_Mail.To.Contains(";"))
                            {
                                tempMail = p_Mail.To.Split(';');
                            }
                            else if (p_Mail.To.Contains(","))
                            {
                                tempMail = p_Mail.To.Split(',');
                            }
                            foreach (string To in tempMail)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(To))
                                    {
                                        p_Objmailmessage.To.Add(new MailAddress(To.TrimStart(' '), true));
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            p_Objmailmessage.To.Add(new MailAddress(p_Mail.To, true));
                        }
                        tempMail = null;
                    }
                    else if (!string.IsNullOrEmpty(p_Mail.ReplyTo))
                    {
                        if ((p_Mail.ReplyTo.Contains(";")) || (p_Mail.ReplyTo.Contains(",")))
                        {
                            if (p_Mail.ReplyTo.Contains(";"))
                            {
                                tempMail = p_Mail.ReplyTo.Split(';');
                            }
                            else if (p_Mail.ReplyTo.Contains(","))
                            {
                                tempMail = p_Mail.ReplyTo.Split(',');
                            }

                            if (!string.IsNullOrEmpty(p_Mail.ReplyTo) && p_Objmailmessage.ReplyToList.Count > 0)
                            {
                                p_Objmailmessage.ReplyToList.Clear();
                            }
                            foreach (string To in tempMail)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(To) && !string.IsNullOrEmpty(To.Replace(" ", string.Empty)))
                                    {
                                        p_Objmailmessage.ReplyToList.Add(new MailAddress(To, true));
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }

                        }
                        else if (p_Mail.ReplyTo.Contains("@"))
                        {
                            p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo);
                        }
                        else
                        {
                            p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo, true);
                        }
                        tempMail = null;
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region FROM
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.SenderEmailAddress))
                    {
                        if (p_Mail.SenderEmailAddress.Contains("@"))
                        {
                            p_Objmailmessage.Sender = new MailAddress(p_Mail.SenderEmailAddress);
                        }
                        else
                        {
                            p_Objmailmessage.Sender = new MailAddress(p_Mail.SenderEmailAddress, true);
                        }
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region FROMNAME 
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.SenderName))
                    {
                        // When a display name exists but no sender address was set, a Sender with
                        // a null address is created so that the name can still be attached.
                        if (p_Objmailmessage.Sender == null)
                        {
                            p_Objmailmessage.Sender = new MailAddress((string)null);
                        }
                        p_Objmailmessage.Sender.DisplayName = p_Mail.SenderName;
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region CC
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.CC))
                    {
                        if (p_Objmailmessage.CC != null && p_Objmailmessage.CC.Count > 0)
                        {
                            p_Objmailmessage.CC.Clear();
                        }

                        try
                        {
                            if ((p_Mail.CC.Contains(";")) || (p_Mail.CC.Contains(",")))
                            {
                                if (p_Mail.CC.Contains(";"))
                                {
                                    ccMail = p_Mail.CC.Split(';');
                                }
                                else if (p_Mail.CC.Contains(","))
                                {
                                    ccMail = p_Mail.CC.Split(',');
                                }

                                foreach (string CC in ccMail)
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(CC))
                                        {
                                            p_Objmailmessage.CC.Add(new MailAddress(CC.TrimStart(' '), true));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                p_Objmailmessage.CC.Add(new MailAddress(p_Mail.CC, true));
                            }

                            ccMail = null;
                        }
                        catch (Exception) { }
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region BCC 
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.BCC))
                    {
                        if (p_Objmailmessage.Bcc != null && p_Objmailmessage.Bcc.Count > 0)
                        {
                            p_Objmailmessage.Bcc.Clear();
                        }

                        // Unlike To and CC, the BCC loop has no per-address try. The first address
                        // that fails to parse ends the loop, and addresses already added stay on
                        // the message.
                        if ((p_Mail.BCC.Contains(";")) || (p_Mail.BCC.Contains(",")))
                        {
                            try
                            {
                                if (p_Mail.BCC.Contains(";"))
                                {
                                    bccMail = p_Mail.BCC.Split(';');
                                }
                                else if (p_Mail.BCC.Contains(","))
                                {
                                    bccMail = p_Mail.BCC.Split(',');
                                }
                                foreach (string BCC in bccMail)
                                {
                                    if (!string.IsNullOrEmpty(BCC))
                                    {
                                        p_Objmailmessage.Bcc.Add(new MailAddress(BCC.TrimStart(' '), true));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            p_Objmailmessage.Bcc.Add(new MailAddress(p_Mail.BCC, true));
                        }
                        bccMail = null;
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region Message importance
                try
                {
                    Int32 tempImportance = p_Mail.Importance;
                    // Only importance values 0, 1 and 2 change the priority. Other values keep the
                    // priority that came from the loaded file.
                    switch (tempImportance)
                    {
                        case 0:
                            p_Objmailmessage.Priority = MailPriority.Low;
                            break;
                        case 1:
                            p_Objmailmessage.Priority = MailPriority.Normal;
                            break;
                        case 2:
                            p_Objmailmessage.Priority = MailPriority.High;
                            break;
                    }
                }
                catch (Exception)
                {
                }
                #endregion
                #region DATE
                // Either sentinel, MinValue or MaxValue, is treated as unset, so the date parsed
                // from the file is kept.
                if (p_Mail.ReceivedDateTime != DateTime.MinValue && p_Mail.ReceivedDateTime != DateTime.MaxValue)
                {
                    p_Objmailmessage.Date = p_Mail.ReceivedDateTime;
                }
                #endregion

                #region HTMLBODY
                #region HotFix 3059 
                if (p_Mail != null)
                {
                    // Body sources are tried in this order: HTML body, then RTF converted to HTML,
                    // then plain body, then BodyPrefix. Only the first non-empty source is used. A
                    // failed RTF conversion is swallowed and leaves the loaded body unchanged.
                    if (!string.IsNullOrEmpty(p_Mail.HTMLBody))
                    {
                        p_Objmailmessage.HtmlBody = p_Mail.HTMLBody;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(p_Mail.RTFBody))
                        {
                            try
                            {
                                MailManipulator mailManager = new MailManipulator();
                                p_Objmailmessage.HtmlBody = mailManager.convertRTF_To_HTML(p_Mail.RTFBody);
                                mailManager = null;
                            }
                            catch
                            {
                            }
                        }
                        else if (!string.IsNullOrEmpty(p_Mail.Body))
                        {
                            p_Objmailmessage.Body = p_Mail.Body;
                        }
                        else if (!String.IsNullOrEmpty(p_Mail.BodyPrefix))
                        {
                            p_Objmailmessage.Body = p_Mail.BodyPrefix;
                        }
                    }
                    #endregion
                }
                #endregion

                #region Content id setter
                if (p_Mail.Attachments != null && p_Mail.Attachments.Count > 0)
                {
                    for (int loopctr = 0; loopctr < p_Mail.Attachments.Count; loopctr++)
                    {
                        try
                        {
                            var attachments = (PSTItems.Attachment)p_Mail.Attachments[loopctr];
                            if (attachments.Hidden)
                            {
                                for (int i = 0; i < p_Objmailmessage.LinkedResources.Count; i++)
                                {
                                    var linkedItem = p_Objmailmessage.LinkedResources[i];
                                    if (attachments.FileName.Equals(linkedItem.ContentType.Name))
                                    {
                                        p_Objmailmessage.LinkedResources[i].ContentId = linkedItem.ContentId;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one attachment is logged and the loop moves to the next
                            // attachment.
                            m_objLogFile.LogError("ASPOSEWriter", "setpropertyToMailObject::: Set content id ->", " Exception :" + ex);
                            continue;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "setpropertyToMailObject", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ValidateEmailAddress(string p_emailAddress)
        {
            string finalResult = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_emailAddress))
                {
                    return null;
                }
                string[] splitMail = null;
                if (p_emailAddress.Contains(";"))
                {
                    splitMail = p_emailAddress.Split(';');
                }
                else if (p_emailAddress.Contains(","))
                {
                    splitMail = p_emailAddress.Split(',');
                }
                else
                {
                    finalResult = p_emailAddress;
                }
                foreach (var email in splitMail ?? new string[0])
                {
                    var validateemail = email;

                    validateemail = validateemail.Replace("\"", "");
                    validateemail = validateemail.Replace("\'", "");
                    validateemail = validateemail.Replace(" ", string.Empty);
                    // Entries that are empty after stripping, or that are only "<" or ">", are
                    // dropped from the result.
                    if (!string.IsNullOrEmpty(validateemail) && validateemail != ">" && validateemail != "<")
                    {
                        if (validateemail.Contains("<") && !validateemail.Contains(">"))
                        {
                            finalResult = finalResult + validateemail + ">; ";
                        }
                        else
                        {
                            finalResult = finalResult + validateemail + "; ";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.Message);
                m_objLogFile.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.StackTrace);
                finalResult = p_emailAddress;
            }
            return finalResult;
        }
        #endregion GenericMethods
        #endregion private methods
    }
}
