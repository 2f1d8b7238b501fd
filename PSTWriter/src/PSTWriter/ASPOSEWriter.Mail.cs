/*
 * Stores one mail item in a PST folder through Aspose.Email. saveSysEmailToPST first makes sure a
 * target PST exists, or hands the item to the multipart export path, and asks for a split when the
 * size limit is exceeded. It then resolves the destination folder and builds the message in one of
 * two ways. Either it loads a stored .eml, .emlx or .msg file and overlays the Mail fields on it
 * with setpropertyToMailObject, or it assembles a MailMessage field by field. Both paths convert
 * to a Unicode MapiMessage, apply extra property tags and add the result to the folder.
 * ValidatePath and IdentifyPSTFileName rewrite backslash folder paths around a .pst segment,
 * CheckFreeSpaceIfFull raises the drive-full event, and ValidateEmailAddress normalises address
 * lists.
 */
using System;
using System.IO;
using TORTEZA.SysMessagingItems;
using Logger;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using System.Text;
using Aspose.Email;
using Aspose.Email.Mime;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;


namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Returns true only when AddMessage was reached on one of its paths; every failure is
        /// logged and yields false instead of throwing. p_pstFileName is used only for the
        /// disk-space check, while the existence check and PST creation use the m_pstFileName
        /// field. p_objParams reaches only the multipart export call.
        /// </summary>
        private bool saveSysEmailToPST(Mail p_sysEmail, string p_tmpEmlPath, string p_folderPath, string p_pstFileName, out string p_NewPstFileName, FolderType p_FolderType, CreateParams p_objParams = null)
        {
            string s_method = "saveSysEmailToPST";
            // The out value simply echoes the input; nothing in this method assigns a different
            // name.
            p_NewPstFileName = p_pstFileName;
            bool s_wasSaveSuccessful = false;
            // Per attachment, true means it is hidden or carries a Content-ID, so it is treated as
            // inline rather than as a regular file attachment.
            bool AttchmentStatus = false;

            // These three are declared outside the try so the finally block can dispose whatever
            // is still alive, whichever branch failed.
            MailMessage asposeMailMessage = null;
            MapiMessage asposeMailMapi = null;
            FolderInfo asposeFolderInfo = null;
            try
            {

                #region if file else make
                // In multipart mode the export routine takes over file handling; otherwise an
                // existing PST is appended to and only a missing one is created.
                if (m_isMultipartExport)
                {
                    MultiExportProcess(p_sysEmail, p_objParams);
                }
                else
                {
                    if (!File.Exists(m_pstFileName))
                    {
                        CreatePST(m_pstFileName, Mode.CreateNewPST);
                    }
                }

                #endregion

                // The split check runs before the folder is resolved, so createAsposeFolder works
                // against whatever PST is current after any split.
                SplitPSTIfMaxSizeExceeded();
                try
                {
                    string tmpEmlPath = p_tmpEmlPath;
                    // Stored-file branch below runs only when both a folder and a file path are
                    // present; any other case falls to the field-by-field branch.
                    asposeFolderInfo = createAsposeFolder(p_folderPath, p_FolderType);
                    try
                    {
                        // Integer division converts bytes to whole megabytes, e.g. 600,000,000
                        // bytes gives 572, which is above 500 and forces a full collection;
                        // 500,000,000 gives 476 and does not.
                        if (((GC.GetTotalMemory(false) / 1024) / 1024) > 500)
                        {
                            GC.Collect();
                        }
                    }
                    catch (Exception excp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", s_method, "Error while Calculating Memory  " + excp.Message);
                        m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                    }
                    // Stored-file branch: the message is loaded from disk and then corrected from
                    // the Mail object.
                    if (asposeFolderInfo != null && !string.IsNullOrEmpty(tmpEmlPath))
                    {
                        try
                        {
                            // The extension is lower-cased, so ".EML" and ".eml" both match; the
                            // three extension checks are independent ifs, but a path matches at
                            // most one of them.
                            if (Path.GetExtension(tmpEmlPath).ToLower() == ".eml")
                            {
                                try
                                {
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new EmlLoadOptions());
                                    // Reply-To addresses found in the file are copied into
                                    // m_strReplyTo and then cleared from the message, so the
                                    // reply-to handling in setpropertyToMailObject starts from an
                                    // empty list.
                                    if (asposeMailMessage.ReplyToList.Count > 0)
                                    {
                                        int i = 0;
                                        // The array is sized to the current list and replaced for
                                        // every message, so it never holds addresses from an
                                        // earlier item.
                                        m_strReplyTo = new string[asposeMailMessage.ReplyToList.Count];
                                        foreach (MailAddress mailAddress in asposeMailMessage.ReplyToList)
                                        {
                                            m_strReplyTo[i] = mailAddress.Address.ToString();
                                            i++;
                                        }
                                        asposeMailMessage.ReplyToList.Clear();
                                    }
                                }
                                catch (System.OutOfMemoryException)
                                {
                                    // One retry after a forced collection; if the second load also
                                    // runs out of memory, the exception reaches the generic catch
                                    // further down.
                                    GC.Collect();
                                    m_objLogFile.LogError("ASPOSEWriter", s_method, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    m_objLogFile.LogError("ASPOSEWriter", s_method, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new EmlLoadOptions());
                                }
                            }
                            if (Path.GetExtension(tmpEmlPath).ToLower() == ".emlx")
                            {
                                try
                                {
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new EmlxLoadOptions());
                                }
                                catch (System.OutOfMemoryException)
                                {
                                    // Same single retry after a collection as for .eml files.
                                    m_objLogFile.LogError("ASPOSEWriter", s_method, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    GC.Collect();
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new EmlLoadOptions());
                                }
                            }
                            if ((Path.GetExtension(tmpEmlPath).ToLower() == ".msg"))
                            {
                                try
                                {
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new MsgLoadOptions());
                                }
                                catch (System.OutOfMemoryException)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", s_method, "Error while loading file in mapimessage due to outOfMemoryException.");
                                    GC.Collect();
                                    asposeMailMessage = MailMessage.Load(tmpEmlPath, new MsgLoadOptions());
                                }
                            }
                            // Fields are overlaid before conversion so the corrected recipients,
                            // dates and bodies are carried into the MAPI message.
                            setpropertyToMailObject(ref asposeMailMessage, p_sysEmail);
                            asposeMailMapi = MapiMessage.FromMailMessage(asposeMailMessage, MapiConversionOptions.UnicodeFormat);
                            try
                            {
                                // Property-tag failures are swallowed on purpose so the message is
                                // still stored without those properties.
                                addByPropertyTag(ref asposeMailMapi, p_sysEmail, true);
                            }
                            catch (Exception exp)
                            {
                            }
                            // Checked immediately before the add so the drive-full event can fire
                            // before writing to a nearly full disk.
                            CheckFreeSpaceIfFull(p_pstFileName);

                            // When the DiskFullContinue flag is false the message is not stored,
                            // is disposed below, and the method returns false.
                            if (DiskFullContinue)
                            {
                                asposeFolderInfo.AddMessage(asposeMailMapi);
                                s_wasSaveSuccessful = true;
                            }
                            // Disposed and nulled here so the finally block does not dispose the
                            // same object a second time.
                            asposeMailMapi.Dispose();
                            asposeMailMapi = null;
                        }
                        catch (IOException ioExcpt)
                        {
                            // A disk-full IOException raises the drive-full event instead of being
                            // logged; any other IO error is logged and the result stays false.
                            if (ioExcpt.Message.Contains("There is not enough space on the disk"))
                            {
                                RaiseOnExportDriveFull();
                            }
                            else
                            {
                                m_objLogFile.LogError("ASPOSEWriter", s_method, "Error while loading file in mapimessage due to " + ioExcpt.Message);
                                m_objLogFile.LogError("ASPOSEWriter", s_method, ioExcpt);
                            }
                        }
                        catch (Exception excp)
                        {
                            // Any other failure retries the conversion from the already loaded
                            // MailMessage, which includes the overlay if setpropertyToMailObject
                            // had finished; the retry skips both the disk-space check and the
                            // DiskFullContinue gate.
                            m_objLogFile.LogError("ASPOSEWriter", s_method, "SUBJECT FAILED=>" + p_sysEmail.Subject + "GOING FOR DISPOSE MEMORY AND TRYING AGAIN");
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                            try
                            {
                                GC.Collect();
                                // If loading itself failed the message is still null, nothing is
                                // retried and the result stays false.
                                if (asposeMailMessage != null)
                                {
                                    asposeMailMapi = MapiMessage.FromMailMessage(asposeMailMessage, MapiConversionOptions.UnicodeFormat);
                                    try
                                    {
                                        addByPropertyTag(ref asposeMailMapi, p_sysEmail, true);
                                    }
                                    catch (Exception exp)
                                    {
                                    }
                                    asposeFolderInfo.AddMessage(asposeMailMapi);
                                    s_wasSaveSuccessful = true;
                                }
                                if (asposeMailMapi != null)
                                    asposeMailMapi.Dispose();
                                asposeMailMapi = null;
                            }
                            catch (Exception _ex)
                            {
                                m_objLogFile.LogError("ASPOSEWriter", s_method, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                                m_objLogFile.LogError("ASPOSEWriter", s_method, "MAIL FAILED");
                                m_objLogFile.LogError("ASPOSEWriter", s_method, _ex);
                            }
                        }
                    }
                    else
                    {
                        // Field-by-field branch: each field is set in its own try so one
                        // unparsable value is logged without stopping the others.
                        asposeMailMessage = new MailMessage();
                        try
                        {
                            // The boolean overload is used for raw values taken from the Mail
                            // object, here and for the sender, Bcc and Cc below.
                            if (!string.IsNullOrEmpty(p_sysEmail.To))
                                asposeMailMessage.To = new MailAddress(p_sysEmail.To, true);
                            else asposeMailMessage.To.Add(" ");
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_sysEmail.Subject))
                                asposeMailMessage.Subject = p_sysEmail.Subject;
                            else asposeMailMessage.Subject = "";
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                                asposeMailMessage.From = new MailAddress(p_sysEmail.SenderEmailAddress, true);
                            else asposeMailMessage.From = new MailAddress(" ");
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_sysEmail.BCC))
                                asposeMailMessage.Bcc = new MailAddress(p_sysEmail.BCC, true);
                            else asposeMailMessage.Bcc = new MailAddress(string.Empty);
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(p_sysEmail.CC))
                                asposeMailMessage.CC = new MailAddress(p_sysEmail.CC, true);
                            else asposeMailMessage.CC = new MailAddress(" ");
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            DateTime date = p_sysEmail.SentOn;
                            // DateTime.MinValue is treated as "no date" and replaced with the
                            // Windows file-time epoch (FromFileTimeUtc(0)), so the message still
                            // carries a fixed date.
                            if (p_sysEmail.SentOn != DateTime.MinValue)
                                asposeMailMessage.Date = p_sysEmail.SentOn;
                            else asposeMailMessage.Date = System.DateTime.FromFileTimeUtc(0);

                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            // Mapping: 0 gives Low, 1 Normal, 2 High; any other value, such as 5
                            // or -1, leaves the new message's default priority untouched.
                            if (p_sysEmail.Importance >= 0 && p_sysEmail.Importance <= 2)
                                asposeMailMessage.Priority = p_sysEmail.Importance == 0 ? MailPriority.Low : (p_sysEmail.Importance == 1 ? MailPriority.Normal : MailPriority.High);
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }

                        try
                        {
                            // Only a single Reply-To value is set here; the list splitting on ';'
                            // and ',' exists only in setpropertyToMailObject.
                            if (!string.IsNullOrEmpty(p_sysEmail.ReplyTo))
                                asposeMailMessage.ReplyToList = new MailAddress(p_sysEmail.ReplyTo);
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            // Both bodies can be set; when an HTML body exists the message is
                            // flagged as HTML.
                            if (!string.IsNullOrEmpty(p_sysEmail.Body))
                                asposeMailMessage.Body = p_sysEmail.Body;
                            if (!string.IsNullOrEmpty(p_sysEmail.HTMLBody))
                            {
                                asposeMailMessage.HtmlBody = p_sysEmail.HTMLBody;
                                asposeMailMessage.IsBodyHtml = true;
                            }

                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                            {
                                string strCIDList = "";
                                // Content-IDs of inline attachments are collected in strCIDList
                                // during the loop and turned into inline attachments in one call
                                // after it.
                                for (Int16 i = 0; i < p_sysEmail.Attachments.Count; i++)
                                {
                                    Aspose.Email.Attachment asposeAttachment = null;
                                    try
                                    {
                                        TORTEZA.SysMessagingItems.Attachment _attachment = (TORTEZA.SysMessagingItems.Attachment)p_sysEmail.Attachments[i];
                                        // Hidden attachments and those with a Content-ID go
                                        // through GetCIDString; all others are attached from their
                                        // file path.
                                        if (_attachment.Hidden || !string.IsNullOrEmpty(_attachment.ContentID))
                                            AttchmentStatus = true;
                                        else
                                            AttchmentStatus = false;
                                        if (_attachment != null && AttchmentStatus)
                                        {
                                            GetCIDString(ref asposeMailMessage, _attachment, ref strCIDList);
                                        }
                                        if (!AttchmentStatus)
                                        {
                                            // The attachment is created from the file on disk
                                            // named by Attachment_Path.
                                            if (!string.IsNullOrEmpty(_attachment.Attachment_Path))
                                                asposeAttachment = new Aspose.Email.Attachment(_attachment.Attachment_Path);
                                            asposeMailMessage.AddAttachment(asposeAttachment);
                                            // Nulled right after the add so the finally block
                                            // leaves the message's attachment alone.
                                            asposeAttachment = null;
                                        }
                                    }
                                    catch (Exception exp)
                                    {
                                        m_objLogFile.LogError("ASPOSEWriter", s_method, exp);
                                    }
                                    finally
                                    {
                                        // An attachment that was not added is disposed here; added
                                        // ones are released with the message.
                                        if (asposeAttachment != null) asposeAttachment.Dispose();
                                        asposeAttachment = null;
                                    }
                                }
                                // Runs once after all attachments, with the accumulated Content-ID
                                // list.
                                AddInlineAttachmentFromCid(ref asposeMailMessage, strCIDList);
                            }
                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        // Conversion happens only after every MailMessage field and attachment is
                        // in place; later changes are made on the MAPI object.
                        asposeMailMapi = MapiMessage.FromMailMessage(asposeMailMessage, MapiConversionOptions.UnicodeFormat);
                        try
                        {
                            // AND with the complement clears only the read bit and keeps the other
                            // flags; e.g. flags READ|HASATTACH become HASATTACH.
                            if (p_sysEmail.UnRead)
                                asposeMailMapi.SetMessageFlags(asposeMailMapi.Flags & ~MapiMessageFlags.MSGFLAG_READ);

                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            // The RTF body is applied to the MAPI message after conversion, on top
                            // of the bodies carried over from the MailMessage.
                            if (!string.IsNullOrEmpty(p_sysEmail.RTFBody))
                                asposeMailMapi.BodyRtf = p_sysEmail.RTFBody;

                        }
                        catch (Exception excp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", s_method, excp);
                        }
                        try
                        {
                            // Same tag step as the stored-file branch, but with false as the last
                            // argument; errors are swallowed.
                            addByPropertyTag(ref asposeMailMapi, p_sysEmail, false);
                        }
                        catch (Exception exp)
                        {
                        }
                        // This branch adds without the disk-space check or the DiskFullContinue
                        // gate used in the stored-file branch.
                        asposeFolderInfo.AddMessage(asposeMailMapi);
                        s_wasSaveSuccessful = true;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from folder creation onward; the outer catch below covers
                    // PST creation, multipart export and splitting.
                    m_objLogFile.LogError("ASPOSEWriter", s_method + "::: Creating Mail Outer->", " Exception :" + ex?.ToString());
                    s_wasSaveSuccessful = false;
                    m_objLogFile.LogError("ASPOSEWriter", s_method, "SUBJECT FAILED=>" + p_sysEmail.Subject);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", s_method + "::: Outer loop ->", " Exception :" + ex?.ToString());
                s_wasSaveSuccessful = false;
                m_objLogFile.LogError("ASPOSEWriter", s_method, "SUBJECT FAILED=>" + p_sysEmail.Subject);
            }
            finally
            {
                // Cleanup runs on every path; the null checks skip objects already disposed and
                // cleared above.
                asposeFolderInfo = null;
                if (asposeMailMapi != null)
                    asposeMailMapi.Dispose();
                asposeMailMapi = null;
                if (asposeMailMessage != null)
                    asposeMailMessage.Dispose();
                asposeMailMessage = null;
            }
            return s_wasSaveSuccessful;
        }

        /// <summary>
        /// Splits the destination on backslashes and rebuilds it, replacing the segment that names
        /// a .pst file with pst_fileName plus ".pst". Example: "C:\out\old.pst\Inbox" with
        /// pst_fileName "new" gives folder path "C:\out\new.pst\Inbox" and file path
        /// "C:\out\new.pst". Without a .pst segment the folder path is the input rebuilt and the
        /// file path stays empty.
        /// </summary>
        private void ValidatePath(string destination_folderPath, string pst_fileName, out string DestinationFilePath, out string DestinationFolderPath)
        {
            DestinationFolderPath = string.Empty;
            DestinationFilePath = string.Empty;
            string pstfile_ToIdentify = IdentifyPSTFileName(destination_folderPath);
            // An empty destination reaches this throw.
            if (String.IsNullOrEmpty(destination_folderPath))
            {
                throw (new Exception("Destination Path is NULL"));
            }
            string[] sArray = destination_folderPath.Split('\\');
            int lastparse = sArray.Length - 1;
            for (int idx = 0; idx < sArray.Length; idx++)
            {
                string i = sArray[idx];
                // The last segment is appended without a trailing backslash unless it is the .pst
                // segment itself.
                if (idx == lastparse && (pstfile_ToIdentify.Length == 0 || !i.Equals(pstfile_ToIdentify)))
                {
                    DestinationFolderPath = DestinationFolderPath + i;
                }
                else
                {
                    if (i.Equals(pstfile_ToIdentify))
                    {
                        // The PST segment ends with "\" only when more segments follow, e.g.
                        // "new.pst\" in the middle but "new.pst" at the end.
                        DestinationFolderPath = DestinationFolderPath + pst_fileName + (idx == lastparse ? ".pst" : ".pst\\");
                        // The file path is the folder path built so far, minus its trailing
                        // backslash, e.g. "C:\out\new.pst\" becomes "C:\out\new.pst".
                        DestinationFilePath = DestinationFolderPath.TrimEnd('\\');
                    }
                    else
                    {
                        DestinationFolderPath = DestinationFolderPath + i + "\\";
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first backslash-separated segment containing ".pst", or an empty string if
        /// none does. The match is an ordinal, case-sensitive substring test, so "old.pst" matches
        /// and "OLD.PST" does not.
        /// </summary>
        private string IdentifyPSTFileName(string destination_folderPath)
        {
            string psFileName = string.Empty;
            if (destination_folderPath.Contains(".pst"))
            {
                string[] sArray = destination_folderPath.Split('\\');
                foreach (string i in sArray)
                {
                    if (i.Contains(".pst"))
                    {
                        psFileName = i;
                        break;
                    }
                }
            }
            return psFileName;
        }

        /// <summary>
        /// Looks up the drive holding p_path and raises the drive-full event when free space is at
        /// or below the threshold. Any exception, including a root that DriveInfo rejects, is
        /// swallowed, and then no event is raised.
        /// </summary>
        private void CheckFreeSpaceIfFull(string p_path)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(p_path);
                DriveInfo driveInfo = new DriveInfo(fileInfo.Directory.Root.FullName);
                long freeSpace = 0;
                freeSpace = driveInfo.AvailableFreeSpace;
                // The threshold is 100 * 1024 * 1024 = 104,857,600 bytes; the negated comparison
                // means exactly that amount also raises the event.
                if (!(freeSpace > (100 * 1024 * 1024)))
                {
                    RaiseOnExportDriveFull();
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Overlays fields from the Mail object onto a message loaded from a stored file. Each
        /// section has its own try so one bad field leaves the rest applied. The message is passed
        /// by ref and changed in place.
        /// </summary>
        private void setpropertyToMailObject(ref MailMessage p_Objmailmessage, Mail p_Mail)
        {
            string[] To_array = null;
            string[] Cc_array = null;
            string[] Bcc_array = null;

            System.Text.Encoding CodePageToUse = null;
            try
            {
                #region setting codePage

                try
                {
                    // If the code page is unknown GetEncoding throws, and the message keeps the
                    // encodings it was loaded with.
                    CodePageToUse = System.Text.Encoding.GetEncoding(p_Mail.InternetCodepage);
                    p_Objmailmessage.BodyEncoding = CodePageToUse;
                    p_Objmailmessage.SubjectEncoding = CodePageToUse;
                }
                catch (Exception exp)
                {
                }

                #endregion
                // Assigned unconditionally, so a null or empty subject on the Mail object replaces
                // the loaded one.
                p_Objmailmessage.Subject = p_Mail.Subject;

                #region setting to address
                try
                {
                    // Loaded To recipients are cleared and rebuilt. ';' takes precedence over ',',
                    // so "Doe, John <j@x>; k@y" splits only at ';' and the comma inside the
                    // display name survives.
                    if (!string.IsNullOrEmpty(p_Mail.To))
                    {
                        if (p_Objmailmessage.To != null && p_Objmailmessage.To.Count > 0)
                            p_Objmailmessage.To.Clear();
                        if (p_Mail.To.Contains(";") || p_Mail.To.Contains(","))
                        {
                            if (p_Mail.To.Contains(";"))
                                To_array = p_Mail.To.Split(';');
                            else if (p_Mail.To.Contains(","))
                                To_array = p_Mail.To.Split(',');
                            foreach (string to_add in To_array)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(to_add))
                                    {
                                        // Each entry has its own try, so one unparsable address is
                                        // skipped and the others are still added.
                                        p_Objmailmessage.To.Add(new MailAddress(to_add.TrimStart(' '), true));
                                    }
                                }
                                catch (Exception exTo) { }
                            }
                        }
                        else
                        {
                            p_Objmailmessage.To.Add(new MailAddress(p_Mail.To, true));
                        }
                        To_array = null;
                    }
                    else if (!string.IsNullOrEmpty(p_Mail.ReplyTo))
                    {
                        if (p_Mail.ReplyTo.Contains(";") || p_Mail.ReplyTo.Contains(","))
                        {
                            if (p_Mail.ReplyTo.Contains(";"))
                                To_array = p_Mail.ReplyTo.Split(';');
                            else if (p_Mail.ReplyTo.Contains(","))
                                To_array = p_Mail.ReplyTo.Split(',');
                            if (!string.IsNullOrEmpty(p_Mail.ReplyTo))
                            {
                                if (p_Objmailmessage.ReplyToList.Count > 0)
                                {
                                    p_Objmailmessage.ReplyToList.Clear();
                                }
                            }
                            foreach (string to_add in To_array)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(to_add))
                                    {
                                        // Entries made only of spaces are dropped before
                                        // constructing an address.
                                        string strTest = to_add.Replace(" ", string.Empty);
                                        if (!string.IsNullOrEmpty(strTest))
                                        {
                                            p_Objmailmessage.ReplyToList.Add(new MailAddress(to_add, true));
                                        }
                                    }
                                }
                                catch (Exception exTo) { }
                            }
                        }
                        else
                        {
                            // Values containing '@' use the single-argument constructor; others
                            // use the boolean overload.
                            if (p_Mail.ReplyTo.Contains("@"))
                            {
                                p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo);
                            }
                            else
                            {
                                p_Objmailmessage.ReplyToList = new MailAddress(p_Mail.ReplyTo, true);
                            }
                        }
                        To_array = null;
                    }
                }
                catch (Exception exp)
                {
                }

                #endregion

                #region seeting sender info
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
                    try
                    {
                    }
                    catch (Exception exp)
                    {
                    }
                }

                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.SenderName))
                    {
                        // With no sender yet, one is created from a null address so the display
                        // name has an object to attach to; any exception leaves the sender
                        // unchanged.
                        if (p_Objmailmessage.Sender == null)
                            p_Objmailmessage.Sender = new MailAddress((string)null);
                        p_Objmailmessage.Sender.DisplayName = p_Mail.SenderName;
                    }
                }
                catch (Exception ex)
                {
                }

                #endregion

                #region setting cc address
                // Same clear, split and add rules as for To, again with a try around each entry.
                try
                {
                    if (!string.IsNullOrEmpty(p_Mail.CC))
                    {
                        if (p_Objmailmessage.CC != null && p_Objmailmessage.CC.Count > 0)
                            p_Objmailmessage.CC.Clear();
                        try
                        {
                            if (p_Mail.CC.Contains(";") || p_Mail.CC.Contains(","))
                            {
                            if (p_Mail.CC.Contains(";"))
                                Cc_array = p_Mail.CC.Split(';');
                                else if (p_Mail.CC.Contains(","))
                                    Cc_array = p_Mail.CC.Split(',');
                                foreach (string Cc in Cc_array)
                                {
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(Cc))
                                        {
                                            p_Objmailmessage.CC.Add(new MailAddress(Cc.TrimStart(' '), true));
                                        }
                                    }
                                    catch (Exception exTo) { }
                                }
                            }
                            else
                            {
                                p_Objmailmessage.CC.Add(new MailAddress(p_Mail.CC, true));
                            }
                            Cc_array = null;
                        }
                        catch (Exception Excp)
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                #endregion

                #region setting bcc
                try
                {
                    if (!String.IsNullOrEmpty(p_Mail.BCC))
                    {
                        if (p_Objmailmessage.Bcc != null && p_Objmailmessage.Bcc.Count > 0)
                            p_Objmailmessage.Bcc.Clear();
                        // Unlike To and CC, a single try covers the whole Bcc loop, so the first
                        // bad entry stops the remaining ones from being added.
                        if (p_Mail.BCC.Contains(";") || p_Mail.BCC.Contains(","))
                        {
                            try
                            {
                                if (p_Mail.BCC.Contains(";"))
                                    Bcc_array = p_Mail.BCC.Split(';');
                                else if (p_Mail.BCC.Contains(","))
                                    Bcc_array = p_Mail.BCC.Split(',');
                                foreach (string Bcc in Bcc_array)
                                {
                                    if (!string.IsNullOrEmpty(Bcc))
                                    {
                                        p_Objmailmessage.Bcc.Add(new MailAddress(Bcc.TrimStart(' '), true));
                                    }
                                }
                            }
                            catch (Exception Excp)
                            {
                            }
                        }
                        else
                        {
                            p_Objmailmessage.Bcc.Add(new MailAddress(p_Mail.BCC, true));
                        }
                        Bcc_array = null;
                    }
                }
                catch (Exception ex)
                {
                }

                #endregion

                #region setting priority

                try
                {
                    // Importance 0, 1 and 2 map to Low, Normal and High; any other value keeps the
                    // loaded priority.
                    switch (p_Mail.Importance)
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
                catch (Exception ex)
                {
                }

                #endregion

                #region setting receive time and body

                // The received time, not SentOn, becomes the message date here, and only when it
                // is neither DateTime.MinValue nor DateTime.MaxValue.
                if (p_Mail.ReceivedDateTime != DateTime.MinValue && p_Mail.ReceivedDateTime != DateTime.MaxValue)
                {
                    p_Objmailmessage.Date = p_Mail.ReceivedDateTime;
                }

                if (p_Mail != null)
                {
                    // Only one body source is applied, in order: HTML, then RTF converted to HTML,
                    // then plain Body, then BodyPrefix. With none present the loaded body stays.
                    if (!string.IsNullOrEmpty(p_Mail.HTMLBody))
                    {
                        p_Objmailmessage.HtmlBody = p_Mail.HTMLBody;
                    }
                    else if (!string.IsNullOrEmpty(p_Mail.RTFBody))
                    {
                        try
                        {
                            TORTEZA.MessagingHelper.MailManipulator objMM = new TORTEZA.MessagingHelper.MailManipulator();
                            // A failed RTF conversion is ignored and the body loaded from the file
                            // is kept.
                            p_Objmailmessage.HtmlBody = objMM.convertRTF_To_HTML(p_Mail.RTFBody);
                            objMM = null;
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
                #endregion

                #region setcontent id of inline linked resource
                // Aligns the Content-IDs of linked resources with the cid: references in the HTML
                // body, matching each resource to an attachment by file name.
                if (p_Mail.Attachments != null && p_Mail.Attachments.Count > 0
                     && p_Objmailmessage.LinkedResources != null && p_Objmailmessage.LinkedResources.Count > 0)
                {
                    for (int i = 0; i < p_Mail.Attachments.Count; i++)
                    {
                        try
                        {
                            TORTEZA.SysMessagingItems.Attachment _attachment = (TORTEZA.SysMessagingItems.Attachment)p_Mail.Attachments[i];
                            if (_attachment.Hidden || !string.IsNullOrEmpty(_attachment.ContentID))
                            {
                                string strContentId = _attachment.ContentID;
                                if (!string.IsNullOrEmpty(strContentId))
                                {
                                    // Example: "<logo@host>" becomes "logo@host", and the short
                                    // form is "logo". If the body contains "cid:logo" but not
                                    // "cid:logo@host", the short form is used.
                                    strContentId = strContentId.Trim('<', '>');
                                    if (!string.IsNullOrEmpty(p_Objmailmessage.HtmlBody))
                                    {
                                        string test_cid = strContentId;
                                        int indexAT = test_cid.IndexOf('@');
                                        // Only an '@' after the first character shortens the ID;
                                        // one at position 0 leaves the ID whole.
                                        if (indexAT > 0)
                                            test_cid = test_cid.Substring(0, indexAT);
                                        if (!string.IsNullOrEmpty(test_cid))
                                        {
                                            //check for Content id present in body
                                            if (p_Objmailmessage.HtmlBody.Contains("cid:" + test_cid) && !p_Objmailmessage.HtmlBody.Contains("cid:" + strContentId))
                                            {
                                                strContentId = test_cid;
                                            }
                                        }
                                    }
                                }
                                // The first linked resource whose ContentType.Name equals the
                                // attachment file name (case-sensitive) gets the ID. A hidden
                                // attachment without a Content-ID matches but changes nothing.
                                for (int j = 0; j < p_Objmailmessage.LinkedResources.Count; j++)
                                {
                                    LinkedResource linkedRes = p_Objmailmessage.LinkedResources[j];
                                    if (_attachment.FileName.Equals(linkedRes.ContentType.Name))
                                    {
                                        if (!string.IsNullOrEmpty(strContentId))
                                            p_Objmailmessage.LinkedResources[j].ContentId = strContentId;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "setpropertyToMailObject::: Set content id ->", " Exception :" + exp?.ToString());

                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Reached mainly from the sections without their own try: subject, date, body and
                // the linked-resource loop setup.
                m_objLogFile.LogError("ASPOSEWriter", "setpropertyToMailObject", ex);
            }
            finally
            {
            }
        }

        private string ValidateEmailAddress(string p_emailAddress)
        {
            string str = string.Empty;
            string[] strFrom = null;
            try
            {
                if (string.IsNullOrEmpty(p_emailAddress))
                {
                    return null;
                }
                if (p_emailAddress.Contains(";"))
                {
                    strFrom = p_emailAddress.Split(';');
                }
                else if (p_emailAddress.Contains(","))
                {
                    strFrom = p_emailAddress.Split(',');
                }
                else str = p_emailAddress;
                if (strFrom != null)
                {
                    foreach (var item in strFrom)
                    {
                        string strEmail = item;
                        strEmail = strEmail.Replace("\"", "");
                        strEmail = strEmail.Replace("'", "");
                        strEmail = strEmail.Replace(" ", string.Empty);
                        // Entries left empty or reduced to a lone angle bracket after stripping
                        // are dropped.
                        if (!string.IsNullOrEmpty(strEmail) && strEmail != ">" && strEmail != "<")
                        {
                            // Example: "<a@b;c" gives "<a@b>; c; ".
                            if (strEmail.Contains("<") && !strEmail.Contains(">"))
                            {
                                str = str + strEmail + ">; ";
                            }
                            else
                            {
                                str = str + strEmail + "; ";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.Message);
                m_objLogFile.LogError("ASPOSEWriter", "ValidateEmailAddress", ex.StackTrace);
                // On any exception the original input is returned unchanged instead of a partial
                // result.
                str = p_emailAddress;
            }
            return str;
        }
    }
}
