/*
 * Writes exported mailbox content into a PST store through Aspose.Email. AddFolderItems is the
 * batch entry point: it makes sure the PST file exists, runs the size-split check, hands each item
 * to Add and raises a success or failure event for every entry. The note and appointment savers
 * get their target folder from createAsposeFolder and build a MAPI item. They switch the folder's
 * container class to the item's own class while adding it, then restore the class read beforehand.
 * CreateFolderIfNotPresent walks a backslash-separated path under the root of
 * m_ObjPersonalStorage, creating or reusing each level, and stores the normalised folder type in
 * the shared field m_pstCurrentFolderType.
 */
using System;
using System.IO;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using System.Runtime.CompilerServices;
using Aspose.Email;
using System.Windows.Forms;

namespace PSTWriter
{
    partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Get FolderInfo by providing folder path
        /// The method searchs for folder into outlook folder structure and returns the folder info
        /// </summary>
        /// <param name="p_strSourceFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Aspose.Email.Storage.Pst.FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath, string p_strFolderType)
        {
            // objOwner is the folder the next path segment is created under. objOutFol is the
            // latest folder created or matched and is what the method returns, so it stays null
            // for an empty path.
            Aspose.Email.Storage.Pst.FolderInfo objOwner = null;
            Aspose.Email.Storage.Pst.FolderInfo objOutFol = null;
            string[] strrdFiles = null;
            string strEachFolderPath = null;
            try
            {
                // Splitting on '\' gives an empty first element for a leading backslash:
                // "\Inbox\Projects" becomes "", "Inbox" and "Projects", and the loop below skips
                // the empty entry.
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    //split source folder to create hierarchy of outlook folders
                    strrdFiles = p_strSourceFolderPath.Split('\\');
                    //get root folder
                    objOwner = m_ObjPersonalStorage.RootFolder;
                    //check if FolderType is In defined format 
                }
                // The folder type is normalised to the IPF form: "Note" becomes "IPF.Note".
                // "IPF.Appointment" or "ipf.task" is kept as given, because the prefix test
                // ignores case. A null or empty type is left unchanged.
                if (!String.IsNullOrEmpty(p_strFolderType))
                {
                    if (!p_strFolderType.StartsWith("IPF", StringComparison.OrdinalIgnoreCase))
                        p_strFolderType = "IPF." + p_strFolderType;
                }
                // The normalised type is stored on the instance even when the path is empty and no
                // folder is created.
                m_pstCurrentFolderType = p_strFolderType;
                if (!String.IsNullOrEmpty(p_strSourceFolderPath) && objOwner != null)
                {
                    //start traversing for subfolders from root folder
                        //Replace the encoded values into original.
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                    if (objOutFol == null)
                    {
                        // Each pass goes one level deeper. The segment is added under objOwner,
                        // and at the end of the pass objOwner moves to that folder so the next
                        // segment nests inside it.
                        for (int FoldInd = 0; FoldInd < strrdFiles.Length; FoldInd++)
                        {
                            try
                            {
                                // Empty segments come from leading, trailing or doubled
                                // backslashes. The continue also skips the owner update at the end
                                // of the pass, so the depth does not change.
                                if (strrdFiles[FoldInd].Length == 0)
                                    continue;
                                // Each segment is decoded after splitting, so an encoded backslash
                                // "%5C" inside a name stays part of that name instead of adding a
                                // level. "%25" is decoded last, so "%252F" becomes "%2F" rather
                                // than "/".
                                strEachFolderPath = strrdFiles[FoldInd].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                                // The decoded name goes through RemoveInvalidCharsFromFileName
                                // before it is used as the folder's display name.
                                strEachFolderPath = RemoveInvalidCharsFromFileName(strEachFolderPath);
                                //If if a key is found in StrFolPath, then object is cleared. For example if StrFolPath is
                                //e.g.\Sent\People\Saved, then object is cleared for Sent and then retrived for People and then
                                //cleared  again and set for Saved. Clearing is required because in Outlook folders can be there
                                //with same name but under different subfolders.
                                if (string.Join(string.Empty, strrdFiles, FoldInd + 1, strrdFiles.Length - FoldInd - 1).Length == 0)
                                {
                                    //search for the folder filty is it reaches end of root-subfolder hierarchy
                                    objOutFol = objOwner.AddSubFolder(strEachFolderPath, p_strFolderType);
                                }
                                else
                                {
                                    // Intermediate levels are added without a container class, and
                                    // only the last non-empty segment gets p_strFolderType. The
                                    // test joins the remaining segments, so for "\Inbox\Projects\"
                                    // the trailing "" counts as nothing left and Projects becomes
                                    // the typed folder.
                                    objOutFol = objOwner.AddSubFolder(strEachFolderPath);
                                }
                            }
                            catch (Exception exFolder)
                            {
                                //Check if folder entery path is not found, entery into exceotion bloc and chek
                                //for outlook folder name irrespecther to subfolders
                                foreach (Aspose.Email.Storage.Pst.FolderInfo objEachSubFolder in objOwner.GetSubFolders())
                                {
                                    try
                                    {
                                        // When AddSubFolder throws, the owner's existing
                                        // subfolders are compared by lower-cased display name. The
                                        // first match becomes both the new owner and the result,
                                        // so an existing folder of that name is reused instead of
                                        // created.
                                        if (objEachSubFolder.DisplayName.ToLower() == strEachFolderPath.ToLower())
                                        {
                                            objOwner = objEachSubFolder;
                                            objOutFol = objOwner;
                                            break;
                                        }
                                    }
                                    catch (Exception exGetSubFolders)
                                    {
                                        // A failure while reading one subfolder's name is logged,
                                        // and the scan goes on with the next subfolder.
                                        m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + exGetSubFolders);
                                    }
                                }
                            }
                            // If the scan found no match, objOutFol still holds the previous
                            // level's folder (null at the first level), and objOwner is set to
                            // that.
                            if(strEachFolderPath != null)
                                objOwner = objOutFol;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors that escape the per-segment handling are logged, and the method returns
                // whatever folder was reached so far, or null.
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", ex);
            }
            finally
            {
                objOwner = null;
            }
            return objOutFol;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_objParams)
        {
            string strMethodName = "AddFolderItems";
            Boolean saved = false;
            string strItemType = String.Empty;
            string strReaderID = String.Empty;
            // success starts true and is cleared by any failed entry or by an error outside the
            // loop. A null or empty params array therefore returns true without writing anything.
            bool success = true;
            try
            {
                // The PST file is created on first use. The size-split check then runs once per
                // call, before the batch, not between items.
                if (!System.IO.File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, Mode.CreateAlways);                       
                }

                SplitPSTIfMaxSizeExceeded();

                // FolderPath is passed to Add by reference. If Add changes it, later entries in
                // this batch record and pass on the changed path.
                string FolderPath = p_objFolder.m_folderPath.ToString();
                if (p_objParams != null && p_objParams.Length > 0)
                {
                    for (int iIterator = 0; iIterator < p_objParams.Length; iIterator++)
                    {
                        // A fresh ItemInfo per entry carries the folder path and reader ID into
                        // the success or failure event, so handlers can tell which source the item
                        // came from.
                        TORTEZA.Writer.ItemInfo ItemInfo = new ItemInfo();
                        saved = false;
                        strReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        // strReaderID and FolderPath added in success handler so that it can be captured in onsuccess call back
                        ItemInfo.FolderPath = FolderPath;
                        ItemInfo.ReaderID = strReaderID;
                        try
                        {
                            // An entry whose objGenericMsgItem is null is never passed to Add. It
                            // leaves saved false and is reported as a failed export.
                            if (p_objParams[iIterator].objGenericMsgItem != null)
                                Add(ref saved, ref FolderPath, p_objParams[iIterator].objGenericMsgItem, ref ItemInfo, null);
                        }                        
                        catch (Exception exAdd)
                        {
                            // An exception from Add is only logged here. The finally block still
                            // raises the failure event for that entry, and the loop continues with
                            // the next one.
                            m_objLogFile.LogError("ASPOSEWriter", strMethodName + " Outer", " Exception :"+ exAdd);
                        }
                        finally
                        {
                            // Exactly one event is raised per entry: success when Add set saved,
                            // otherwise failure with the "Fail To Export" message, which also
                            // makes the method return false.
                            if (saved)
                            {
                                RaiseOnExportSuccess(ItemInfo);
                            }
                            else
                            {
                                success = false;
                                ItemInfo.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(ItemInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception exAddFolderItems)
            {
                success = false;
                // Errors outside the per-entry handling, such as a null p_objFolder or a failure
                // creating the PST, end the batch early, and unprocessed entries raise no event.
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + " Inner", " Exception :" + exAddFolderItems);
            }
            finally
            {
                p_objFolder = null;
            }
            return success;
        }


        #region Per Item Save Method
        /// <summary>
        /// Saves the Note Item to PST file
        /// </summary>
        /// <param name="noteItem"></param>
        /// <param name="FolderPath"></param>
        /// <param name="folderType"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveNoteItemToPST(TORTEZA.SysMessagingItems.NoteItem noteItem, string FolderPath, TORTEZA.SysMessagingItems.FolderType folderType)
        {
            // strContainerClass keeps the folder's class from before the note is added, so it can
            // be put back afterwards.
            string strContainerClass = null;
            try
            {
                Aspose.Email.Storage.Pst.FolderInfo noteOutlookFolder = null;
                try
                {
                    // A failure getting the folder is logged but does not stop the method. With a
                    // null folder, the later AddMapiMessageItem call throws and the method returns
                    // false.
                    noteOutlookFolder = createAsposeFolder(FolderPath, folderType);
                    if (noteOutlookFolder != null)
                        strContainerClass = noteOutlookFolder.ContainerClass;
                }
                catch (System.Exception e)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveNoteItemToPST", " Error while getting Note folder from PST file due to :- " + e.Message, e);
                }
                Aspose.Email.Mapi.MapiNote objMapiNote = new Aspose.Email.Mapi.MapiNote();
                try
                {
                    // The plain-text body takes priority, and the RTF body is used only when the
                    // plain body is null or empty.
                    if (!String.IsNullOrEmpty(noteItem.Body))
                        objMapiNote.Body = noteItem.Body;
                    else if (!String.IsNullOrEmpty(noteItem.RTFBody))
                        objMapiNote.BodyRtf = noteItem.RTFBody;
                    objMapiNote.CreationDate = noteItem.CreationTime;
                    objMapiNote.Height = noteItem.Height;
                    objMapiNote.Subject = noteItem.Subject;
                    objMapiNote.Width = noteItem.Width;

                    // Only colours 0 to 4 pass through. Any other value, such as -1 or 7, is
                    // replaced by 3 before the cast to NoteColor, and the replacement is written
                    // back to noteItem.
                    if (noteItem.Color > 4 || noteItem.Color < 0)
                        noteItem.Color = 3;
                    objMapiNote.Color = (Aspose.Email.Mapi.NoteColor)noteItem.Color;
                    objMapiNote.Height = noteItem.Height;
                    objMapiNote.Width = noteItem.Width;
                }
                catch (Exception) 
                {
                    // If any assignment above throws, the note is refilled with the basic fields
                    // only, leaving the RTF body and creation date unset. The colour is cast as it
                    // currently stands in noteItem.
                    objMapiNote.Subject = noteItem.Subject;
                    objMapiNote.Body = noteItem.Body;
                    objMapiNote.Color = (Aspose.Email.Mapi.NoteColor)noteItem.Color;
                    objMapiNote.Height = noteItem.Height;
                    objMapiNote.Width = noteItem.Width;
                }
                try
                {
                    // Categories are split on commas and semicolons with empty entries dropped but
                    // not trimmed: "Work;;Home, Blue" gives "Work", "Home" and " Blue".
                    if (!String.IsNullOrEmpty(noteItem.Categories))
                    {
                        char[] charSeparators = new char[] { ',', ';' };
                        string[] strCategory = noteItem.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        objMapiNote.Categories = strCategory;
                    }
                }
                catch (System.Exception exCategory)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveNoteItemToPST", "Error while adding categories to Note :- " + exCategory.Message);
                }

                System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                objMapiNote.Save(memStream, Aspose.Email.Mapi.NoteSaveFormat.Msg);
                
                try
                {
                    // The folder is IPF.StickyNote only while the note is added, then it gets back
                    // the class read earlier. Errors from either switch are ignored, but an error
                    // from adding the note makes the method return false.
                    noteOutlookFolder.ChangeContainerClass("IPF.StickyNote");
                }
                catch
                {
                }
                noteOutlookFolder.AddMapiMessageItem(objMapiNote);
                //changing container class might be redundant
                try
                {
                    noteOutlookFolder.ChangeContainerClass(strContainerClass);
                }
                catch
                {
                }
            }
            catch (Exception)
            {
                // Any other failure, including the Msg save, returns false without logging.
                return false;
            }
            return true;
        }

        ///Save Appointment item along with addtional parameters. As of now only specific error addtional parameter is there.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveAppoinmentToPST_createparams(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType, CreateParams p_objParams = null)
        {
            string strLocaiton = string.Empty;
            string strSubject = string.Empty;
            string strBody = string.Empty;
            string strOrganizer = string.Empty;

            // Start defaults to DateTime.MinValue and end to DateTime.MaxValue. The source dates
            // replace them only when they are not one of those two sentinel values.
            DateTime dtStart = DateTime.MinValue;
            DateTime dtEnd = DateTime.MaxValue;
            string strImagePath = null;

            Aspose.Email.Mapi.MapiCalendar objMapiCalendar = null;
            Aspose.Email.Storage.Pst.FolderInfo objCalendarFolderInfo = null;
            Aspose.Email.Calendar.Appointment appointment = null;
            Aspose.Email.Mapi.MapiRecipientCollection objMapiRepCollection = new Aspose.Email.Mapi.MapiRecipientCollection();
            Aspose.Email.MailAddressCollection objOptionalAttendeesColl = new Aspose.Email.MailAddressCollection();
            Aspose.Email.MailMessage objMailMessage = null;
            Aspose.Email.Mapi.MapiMessage objMapiMessage = null;
            string strContainerClass = null;

            try {
                // In multipart export mode, MultiExportProcess runs first with the item and its
                // parameters; otherwise the PST file is created if it does not exist yet. In both
                // cases the item is then written to the folder from createAsposeFolder.
                if (m_isMultipartExport)
                {
                    MultiExportProcess(p_AppointmentObj, p_objParams);
                }
                else if (!System.IO.File.Exists(m_pstFileName))
                {
                    CreatePST(m_pstFileName, Mode.CreateAlways);                       
                }

                objCalendarFolderInfo = createAsposeFolder(p_FolderPath, p_FolderType);

                // A null appointment or a null folder skips writing but still returns true.
                if (p_AppointmentObj != null && objCalendarFolderInfo != null)
                {
                    strContainerClass = objCalendarFolderInfo.ContainerClass;
                    // When checkForICSFile accepts the item, the appointment is loaded from its
                    // ICS file, wrapped as a request view in a mail message and converted to a
                    // MAPI message. None of the field mapping below is applied, and the container
                    // class is not switched.
                    if (checkForICSFile(p_AppointmentObj))
                    {
                        Aspose.Email.Calendar.Appointment apt = Aspose.Email.Calendar.Appointment.Load(p_AppointmentObj.ICSPath);
                        Aspose.Email.MailMessage objMail = new Aspose.Email.MailMessage();
                        objMail.AddAlternateView(apt.RequestApointment());
                        Aspose.Email.Mapi.MapiMessage obj = Aspose.Email.Mapi.MapiMessage.FromMailMessage(objMail);  
                        objCalendarFolderInfo.AddMessage(obj);
                    }
                    else
                    {
                        if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                            dtStart = p_AppointmentObj.Start;
                        if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                            dtEnd = p_AppointmentObj.End;
                        // BodyFormat picks the body text: 0 plain, 1 HTML, 2 RTF. Any other value
                        // leaves strBody empty, so the fallback further down chooses a body
                        // instead.
                        if (p_AppointmentObj.BodyFormat == 0)
                            strBody = p_AppointmentObj.Body;
                        if (p_AppointmentObj.BodyFormat == 1)
                            strBody = p_AppointmentObj.HTMLBody;
                        if (p_AppointmentObj.BodyFormat == 2)
                            strBody = p_AppointmentObj.RTFBody;

                        // Each of To, CC and BCC feeds two collections: the attendee list passed
                        // to the Appointment constructor, and objMapiRepCollection, tagged with
                        // the matching MAPI recipient type.
                        if (!String.IsNullOrEmpty(p_AppointmentObj.To))
                        {
                            getMailAddressCollection(p_AppointmentObj.To, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref objOptionalAttendeesColl);
                            getRecipeintCollection(p_AppointmentObj.To, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref objMapiRepCollection);
                        }
                        if (!String.IsNullOrEmpty(p_AppointmentObj.CC))
                        {
                            getMailAddressCollection(p_AppointmentObj.CC, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref objOptionalAttendeesColl);
                            getRecipeintCollection(p_AppointmentObj.CC, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref objMapiRepCollection);
                        }

                        if (!String.IsNullOrEmpty(p_AppointmentObj.BCC))
                        {
                            getMailAddressCollection(p_AppointmentObj.BCC, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref objOptionalAttendeesColl);
                            getRecipeintCollection(p_AppointmentObj.BCC, String.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref objMapiRepCollection);
                        }

                        if (!String.IsNullOrEmpty(p_AppointmentObj.Location))
                            strLocaiton = p_AppointmentObj.Location;

                        // The organizer is used only if it contains "@"; otherwise the appointment
                        // is built with a null organizer address.
                        if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer) && p_AppointmentObj.Organizer.Contains("@"))
                            strOrganizer = p_AppointmentObj.Organizer;
                        if (!String.IsNullOrEmpty(strOrganizer))
                        {
                            appointment = new Aspose.Email.Calendar.Appointment(strLocaiton, p_AppointmentObj.Subject, strBody, dtStart, dtEnd, new Aspose.Email.MailAddress(strOrganizer), objOptionalAttendeesColl);
                        }
                        else
                        {
                            appointment = new Aspose.Email.Calendar.Appointment(strLocaiton, p_AppointmentObj.Subject, strBody, dtStart, dtEnd, (Aspose.Email.MailAddress)null, objOptionalAttendeesColl);
                        }
                        appointment.Flags = Aspose.Email.Calendar.AppointmentFlags.SingleInstanceMessage;

                        objOptionalAttendeesColl = null;
                        if (p_AppointmentObj.OptionalAttendees != null)
                            getMailAddressCollection(p_AppointmentObj.OptionalAttendees, String.Empty, (Aspose.Email.Mapi.MapiRecipientType)(-1), ref objOptionalAttendeesColl);
                        //adding optional attendees to message
                        if (p_AppointmentObj.OptionalAttendees != null && !p_AppointmentObj.OptionalAttendees.Contains("optional"))
                        {
                            // The optional attendee string is split only on ';' and each entry is
                            // added on its own, skipping entries the collection rejects. When the
                            // string contains "optional", none are added here.
                            string[] entries = p_AppointmentObj.OptionalAttendees.Split(new char[] { ';' });
                            foreach (string entry in entries)
                            {
                                try
                                {
                                    appointment.OptionalAttendees.Add(entry);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // A reminder is added only when ReminderSet is true. Its action is Audio
                        // if a sound should play and Email otherwise, and its lead time comes from
                        // ReminderMinutesBeforeStart, so 15 gives a 15-minute duration.
                        if (p_AppointmentObj.ReminderSet)
                        {
                            Aspose.Email.Calendar.AppointmentReminder objReminderSeting = new Aspose.Email.Calendar.AppointmentReminder();
                            Aspose.Email.Calendar.ReminderDuration objReminderTime = new Aspose.Email.Calendar.ReminderDuration(new TimeSpan(p_AppointmentObj.ReminderTime.Ticks));
                            if (p_AppointmentObj.ReminderPlaySound == true)
                            {
                                objReminderSeting.Action = Aspose.Email.Calendar.ReminderAction.Audio;
                            }
                            else
                            {
                                objReminderSeting.Action = Aspose.Email.Calendar.ReminderAction.Email;
                            }
                            objReminderSeting.Duration = new Aspose.Email.Calendar.ReminderDuration(new TimeSpan(0, p_AppointmentObj.ReminderMinutesBeforeStart, 0));
                            appointment.Reminders.Add(objReminderSeting);
                        }

                        objMailMessage = new Aspose.Email.MailMessage();
                        try
                        {
                            // If RequestApointment throws, the exception is swallowed and the
                            // message is converted without the calendar view.
                            objMailMessage.AddAlternateView(appointment.RequestApointment());
                        }
                        catch (Exception)
                        { }
                        objMapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(objMailMessage);
                        //adding other categories
                        SetAppointmentCalenderMapiFields(p_AppointmentObj, ref objMapiMessage);
                        // The message class is forced to a meeting request after
                        // SetAppointmentCalenderMapiFields, so that call's own class setting, if
                        // any, does not remain.
                        objMapiMessage.MessageClass = "IPM.Schedule.Meeting.Request";
                        objMapiMessage.Subject = p_AppointmentObj.Subject;
                        // ToMapiMessageItem must yield a MapiCalendar; otherwise the cast throws
                        // and the method logs the error and returns false.
                        objMapiCalendar = (Aspose.Email.Mapi.MapiCalendar)objMapiMessage.ToMapiMessageItem();
                        //as of now, recurrance type is specific becuase appointment class doesnt expose any property to getting recurrance type.
                        SetReccurance(ref objMapiCalendar, p_AppointmentObj);
                        objMapiCalendar.Location = strLocaiton;

                        if (!String.IsNullOrEmpty(p_AppointmentObj.Categories))
                        {
                            char[] charSeparators = new char[] { ',', ';' };
                            string[] strCategory = p_AppointmentObj.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            objMapiCalendar.Categories = strCategory;
                        }

                        try
                        {
                            // Busy status values other than the four mapped ones leave the
                            // calendar's status as the conversion produced it.
                            switch (p_AppointmentObj.BusyStatus)
                            {
                                case (int)TORTEZA.SysMessagingItems.OlBusyStatus.olBusy:
                                    objMapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Busy;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlBusyStatus.olFree:
                                    objMapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Free;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlBusyStatus.olOutOfOffice:
                                    objMapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.OutOfOffice;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlBusyStatus.olTentative:
                                    objMapiCalendar.BusyStatus = Aspose.Email.Mapi.MapiCalendarBusyStatus.Tentative;
                                    break;
                            }
                        }
                        catch (Exception) { }

                        objMapiCalendar.IsAllDay = p_AppointmentObj.AllDayEvent;

                        objMapiCalendar.ReminderSet = p_AppointmentObj.ReminderSet;
                        // Negative sensitivity values are skipped, and values outside the four
                        // mapped ones also leave the sensitivity unchanged.
                        if (p_AppointmentObj.Sensitivity >= 0)
                        {
                            switch (p_AppointmentObj.Sensitivity)
                            {
                                case (int)TORTEZA.SysMessagingItems.OlSensitivity.olConfidential:
                                    objMapiCalendar.Sensitivity = Aspose.Email.Storage.Pst.MapiSensitivity.SensitivityCompanyConfidential;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlSensitivity.olNormal:
                                    objMapiCalendar.Sensitivity = Aspose.Email.Storage.Pst.MapiSensitivity.SensitivityNone;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlSensitivity.olPersonal:
                                    objMapiCalendar.Sensitivity = Aspose.Email.Storage.Pst.MapiSensitivity.SensitivityPersonal;
                                    break;
                                case (int)TORTEZA.SysMessagingItems.OlSensitivity.olPrivate:
                                    objMapiCalendar.Sensitivity = Aspose.Email.Storage.Pst.MapiSensitivity.SensitivityPrivate;
                                    break;
                            }
                        }
                        // Start and end are written directly only for non-recurring items; for
                        // recurring ones they are not set here.
                        if (!p_AppointmentObj.IsRecurring)
                        {
                            // Start is written only when Start is not MinValue and End is not
                            // MaxValue. End is written only when End is neither sentinel.
                            if (p_AppointmentObj.Start != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                objMapiCalendar.StartDate = p_AppointmentObj.Start;
                            }
                            if (p_AppointmentObj.End != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                objMapiCalendar.EndDate = p_AppointmentObj.End;
                            }
                        }
                        //Adding attachments
                        if (p_AppointmentObj.Attachments != null)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in p_AppointmentObj.Attachments)
                            {
                                try
                                {
                                    // Attachments with content bytes are added directly. An
                                    // embedded attachment without bytes is written to a file by
                                    // CreateEmbeddedAttachment, read back, added under that file's
                                    // name, and the file is deleted. A failure on one attachment
                                    // is ignored, and the rest are still added.
                                    if (objAttachment.AsArray != null)
                                    {
                                        objMapiCalendar.Attachments.Add(objAttachment.FileName, objAttachment.AsArray);
                                    }
                                    else if (objAttachment.AsArray == null && objAttachment.IsEmbeded)
                                    {
                                        strImagePath = CreateEmbeddedAttachment(strImagePath, objAttachment);
                                        string strEmbededAttachmentName = System.IO.Path.GetFileName(strImagePath);
                                        objMapiCalendar.Attachments.Add(strEmbededAttachmentName, System.IO.File.ReadAllBytes(strImagePath));
                                        System.IO.File.Delete(strImagePath);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        // When BodyFormat chose nothing, the body comes from the first non-empty
                        // of HTML, plain text and RTF, in that order. For example, BodyFormat 3
                        // with only Body filled uses the plain text.
                        if (String.IsNullOrEmpty(strBody) == true)
                        {
                            if (!String.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
                            {
                                objMapiCalendar.SetBodyContent(p_AppointmentObj.HTMLBody, Aspose.Email.Mapi.BodyContentType.Html);
                            }
                            else if (!String.IsNullOrEmpty(p_AppointmentObj.Body))
                            {
                                objMapiCalendar.SetBodyContent(p_AppointmentObj.Body, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }
                            else if (!String.IsNullOrEmpty(p_AppointmentObj.RTFBody))
                                objMapiCalendar.SetBodyContent(p_AppointmentObj.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
                        }

                        //change the contaier class so that it can identify.
                        try
                        {
                            // The container-class swap works as for notes: IPF.Appointment while
                            // adding, then the earlier class. Only the add itself can make the
                            // method fail.
                            objCalendarFolderInfo.ChangeContainerClass("IPF.Appointment");
                        }
                        catch
                        {
                        }
                        objCalendarFolderInfo.AddMapiMessageItem(objMapiCalendar);
                        //changing container class might be redundant
                        try
                        {
                            objCalendarFolderInfo.ChangeContainerClass(strContainerClass);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception exSaveAppointment)
            {
                // Errors are logged under the name saveAppoinmentToPST and reported as false.
                m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", exSaveAppointment);
                return false;
            }
            return true;
        }
        #endregion Per Item Save Method
    }
}
