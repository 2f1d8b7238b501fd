/*
 * Writes calendar appointments and sticky notes from the messaging item model into a PST file,
 * creating folder paths inside the store as needed. AddFolderItems is the batch entry point: it
 * makes sure the PST exists, lets the base class split it when it is too large, exports each item
 * through ExportItem, and raises a success or failure event for every entry. SaveAppointmentToPst
 * and saveNoteItemToPST each build one Aspose MAPI item and add it to a folder from
 * createAsposeFolder. Around each add they switch the folder's container class to the item's own
 * class and then restore the folder's previous class. CreateFolderIfNotPresent walks a
 * backslash-separated path from the PST root and adds or reuses one subfolder per segment.
 */
using System;
using System.IO;

using TORTEZA.MessagingHelper;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Tools;
using Logger;
using TORTEZA.Writer;
using System.Linq;
using System.Globalization;

namespace App.PstExport
{
    internal partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        /// <summary>
        /// Returns the folder for the last segment of the path, or null when the path is empty or
        /// an error escapes the loop. For example, "Inbox\Meetings" with type "Appointment" adds
        /// "Inbox" as a plain subfolder of the root and "Meetings" with class "IPF.Appointment"
        /// beneath it.
        /// </summary>
        FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath, string p_strFolderType)
        {
            FolderInfo objChildFolder = null;
            FolderInfo objFolder = null;
            string[] strFolders = null;
            string strFolderName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    strFolders = p_strSourceFolderPath.Split('\\');
                    // The walk always starts at the PST root. objChildFolder is the cursor that
                    // each segment is added under.
                    objChildFolder = personalStorage.RootFolder;
                }
                // Bare type names get the IPF prefix: "Appointment" becomes "IPF.Appointment". The
                // check is case-insensitive, so a value such as "ipf.note" is kept as it is.
                if (!string.IsNullOrEmpty(p_strFolderType) && !p_strFolderType.StartsWith("IPF", StringComparison.OrdinalIgnoreCase))
                    p_strFolderType = "IPF." + p_strFolderType;
                TempFilePath = p_strFolderType;
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (objChildFolder != null)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        if (objFolder == null)
                        {
                            for (int i = 0; i < strFolders.Length; i++)
                            {
                                try
                                {
                                    // Empty segments come from leading, doubled or trailing
                                    // backslashes and are skipped. If the path ends in a
                                    // backslash, the last index is empty, so no segment receives
                                    // the container class.
                                    if (strFolders[i].Length == 0)
                                        continue;
                                    strFolderName = strFolders[i];
                                    strFolderName = RemoveInvalidCharsFromFileName(strFolderName);
                                    if (strFolderName.ToLower().Contains("calendar"))
                                    {
                                        strFolderName = strFolderName.Replace("Calendar", "Calender");
                                    }
                                    // Only the final segment is created with the requested
                                    // container class; intermediate folders get the default one.
                                    if (i + 1 == strFolders.Length)
                                        objFolder = objChildFolder.AddSubFolder(strFolderName, p_strFolderType);
                                    else
                                        objFolder = objChildFolder.AddSubFolder(strFolderName);

                                }
                                catch (Exception)
                                {
                                    // When adding the subfolder throws, the code looks for an
                                    // existing child whose display name matches case-insensitively
                                    // and descends into it, so repeated exports of the same path
                                    // reuse folders.
                                    FolderInfoCollection objSubFolders = objChildFolder.GetSubFolders();
                                    foreach (FolderInfo objSubFolder in objSubFolders)
                                    {
                                        try
                                        {
                                            if (objSubFolder.DisplayName.ToLower() == strFolderName.ToLower())
                                            {
                                                objChildFolder = objSubFolder;
                                                objFolder = objChildFolder;
                                                break;
                                            }
                                        }
                                        catch (Exception ex1)
                                        {
                                            ErrorLog.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + ex1);
                                        }
                                    }
                                }
                                // Once any non-empty segment has been processed, the cursor moves
                                // to the folder just added or found, so the next segment nests
                                // beneath it.
                                if (strFolderName != null)
                                    objChildFolder = objFolder;
                            }
                        }
                    }
                }
                // The value returned here is captured before the finally block runs, so clearing
                // the locals there does not change what the caller receives.
                return objFolder;
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", ex);
            }
            finally
            {
                objChildFolder = null;
                objFolder = null;
            }
            return objFolder;
        }

        /// <summary>
        /// Method to add items in the folder, using Aspose
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            // m_IsSuccess starts true and only becomes false when an item fails. A null or empty
            // parameter array therefore returns true without exporting anything.
            string strMethodName = "AddFolderItems";
            bool blnExportSuccess = false;
            string strItemPath = string.Empty;
            string strReaderId = string.Empty;
            bool m_IsSuccess = true;
            try
            {
                // Applied file exist check before adding item to Folder
                if (!File.Exists(PstFilePath))
                {
                    // The PST is created before any folder work, because the steps below depend on
                    // an open store.
                    CreatePst(PstFilePath, Mode.Write);
                }

                // Runs once per batch, before any item is added, so a whole batch lands in the
                // same PST file.
                SplitPSTIfMaxSizeExceeded();

                string strFolderPath = p_objFolder.m_folderPath.ToString();

                if (p_objParams != null && p_objParams.Length > 0)
                {
                    for (int index = 0; index < p_objParams.Length; index++)
                    {
                        // Reset for every item. A failure that leaves the flag untouched, or an
                        // entry without a message item, is reported as a failure.
                        blnExportSuccess = false;
                        ItemInfo oInfo = new ItemInfo();
                        // Every ItemInfo carries the same folder path and reader id, which the
                        // success and failure events pass back to subscribers.
                        strReaderId = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        oInfo.FolderPath = strFolderPath;
                        oInfo.ReaderID = strReaderId;
                        try
                        {
                            try
                            {
                                if (p_objParams[index].objGenericMsgItem != null)
                                {
                                    // ExportItem reports through the ref flag and may update
                                    // strFolderPath and oInfo. Any change to the path carries over
                                    // to later items in the loop.
                                    ExportItem(ref blnExportSuccess, ref strFolderPath, p_objParams[index].objGenericMsgItem, ref oInfo, null);
                                }
                            }
                            catch (Exception exp)
                            {
                                ErrorLog.LogError("ASPOSEWriter", strMethodName + " Outer", " Exception :" + exp);
                            }
                        }
                        finally
                        {
                            // Running in finally guarantees that exactly one success or failure
                            // event is raised for each entry, even when the export threw.
                            if (blnExportSuccess)
                            {
                                RaiseOnExportSuccess(oInfo);
                            }
                            else
                            {
                                // A single failed item makes the whole call return false, but the
                                // remaining items are still exported.
                                m_IsSuccess = false;
                                oInfo.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(oInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ErrorLog.LogError("ASPOSEWriter", strMethodName + " Inner", " Exception :" + exp);
            }
            finally
            {
                p_objFolder = null;
            }
            return m_IsSuccess;
        }

        /// <summary>
        /// Method to save Note Item to the PST File
        /// </summary>
        /// <param name="noteItem"></param>
        /// <param name="FolderPath"></param>
        /// <returns></returns>
        private bool saveNoteItemToPST(NoteItem noteItem, string FolderPath, FolderType folderType)
        {
            // Holds the folder's original container class so that it can be restored after the
            // note is added.
            string containerclass = null;
            try
            {
                FolderInfo objFolder = null;
                try
                {
                    // If the folder lookup fails, the error is only logged. Execution continues
                    // with objFolder null, and the outer catch then turns the resulting exception
                    // into a false return.
                    objFolder = createAsposeFolder(FolderPath, folderType);
                    if (objFolder != null)
                        containerclass = objFolder.ContainerClass;
                }
                catch (Exception ex)
                {
                    ErrorLog.LogError("ASPOSEWriter", "saveNoteItemToPST", " Error while getting Note folder from PST file due to :- "
                       + ex.Message, ex);
                }
                MapiNote mapiNote = new MapiNote();
                try
                {
                    // A plain body takes priority; the RTF body is used only when the plain body
                    // is null or empty.
                    if (!string.IsNullOrEmpty(noteItem.Body))
                    {
                        mapiNote.Body = noteItem.Body;
                    }
                    else if (!string.IsNullOrEmpty(noteItem.RTFBody))
                    {
                        mapiNote.BodyRtf = noteItem.RTFBody;
                    }

                    mapiNote.CreationDate = noteItem.CreationTime;
                    mapiNote.Height = noteItem.Height;
                    mapiNote.Subject = noteItem.Subject;
                    mapiNote.Width = noteItem.Width;
                    mapiNote.Color = (NoteColor)noteItem.Color;
                    mapiNote.Height = noteItem.Height;
                    mapiNote.Width = noteItem.Width;
                }
                catch (Exception)
                {
                    // Sometimes noteItem gives exception while getting value, so fetching subject and body again
                    // This makes sure we don't lose this doc due to exception
                    mapiNote.Subject = noteItem.Subject;
                    // The fallback copies only subject, body, colour and size and skips creation
                    // time and RTF, so that a failing property getter cannot lose the whole note.
                    mapiNote.Body = noteItem.Body;
                    mapiNote.Color = (NoteColor)noteItem.Color;
                    mapiNote.Height = noteItem.Height;
                    mapiNote.Width = noteItem.Width;
                }
                try
                {
                    if (!string.IsNullOrEmpty(noteItem.Categories))
                    {
                        char[] delimiters = new char[] { ',', ';' };
                        // Categories may be separated by commas or semicolons, and empty entries
                        // are dropped. "Work; Home,,Urgent" becomes "Work", " Home" and "Urgent";
                        // note that the leading space on " Home" is kept.
                        string[] category = noteItem.Categories.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                        mapiNote.Categories = category;
                    }
                }
                catch (Exception ex)
                {
                    ErrorLog.LogError("ASPOSEWriter", "saveNoteItemToPST", "Error while adding categories to Note :- "
                       + ex.Message);
                }
                MemoryStream ms = new MemoryStream();
                mapiNote.Save(ms, NoteSaveFormat.Msg);
                try
                {
                    // The folder is temporarily switched to the sticky-note class for the add.
                    // Failures to switch or to restore are ignored, so the add is attempted either
                    // way.
                    objFolder.ChangeContainerClass("IPF.StickyNote");
                }
                catch { }
                objFolder.AddMapiMessageItem(mapiNote);
                try
                {
                    // Restores the class read at the start, so the folder keeps its original type
                    // after the note has been stored.
                    objFolder.ChangeContainerClass(containerclass);
                }
                catch { }
            }
            catch (Exception)
            {
                // Any failure outside the inner guards, including a null folder, is reported only
                // as false, without logging.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Method to save Appointment Item to the PST File
        /// </summary>
        /// <param name="appointmentItem">GenericMessage Item</param>
        /// <param name="folderPath">Folder Path where Appointment Item to be saved</param>
        /// <param name="folderType">Folder type ex: PublicCalenderFolder or PrivateCalenderFolder</param>
        /// <param name="createParams">Export parameters of the item</param>
        /// <returns></returns>
        private bool SaveAppointmentToPst(AppointmentItem appointmentItem, string folderPath, FolderType folderType, CreateParams createParams = null)
        {
            string v2LocationInfo = string.Empty;
            string strBody = string.Empty;
            string strOrganiztionAddress = string.Empty;
            string strOrganiztionName = string.Empty;
            // MinValue and MaxValue serve as "not set" markers. They remain the start and end
            // times unless the item provides real values.
            DateTime dtStarTime = DateTime.MinValue;
            DateTime dtEndTime = DateTime.MaxValue;
            string strFilePath = null;
            MapiCalendar aMapiCalendar = null;
            FolderInfo objFolder = null;
            Appointment v2app = null;
            MapiRecipientCollection mapiRcpts = new MapiRecipientCollection();
            MailAddressCollection mailAddrs = new MailAddressCollection();
            MailMessage v2MailMessage = null;
            MapiMessage v2MapiMessage = null;
            MailAddressCollection v2ListMailAddress = null;
            MailManipulator v2MailManipulator = null;
            string v2MailFolderClass = null;
            bool v2UsingIcs = false;

            try
            {
                // In multi-part mode the item is first written to its own file. In both modes
                // execution then continues below and adds it to the PST folder.
                if (IsMultiPartExport)
                    SaveItemToSeparateFile(appointmentItem, createParams);
                else
                {
                    // Applied file exist check before adding item to Folder
                    if (!File.Exists(PstFilePath))
                    {
                        CreatePst(PstFilePath, Mode.Write);
                    }
                }
                objFolder = createAsposeFolder(folderPath, folderType);
                if (appointmentItem != null && objFolder != null)
                {
                    v2MailFolderClass = objFolder.ContainerClass;
                    // When the item has a usable ICS file, that file becomes the only source of
                    // the stored appointment, and all of the field mapping in the else branch is
                    // skipped.
                    v2UsingIcs = checkForICSFile(appointmentItem);
                    if (v2UsingIcs)
                    {
                        Appointment ap = Appointment.Load(appointmentItem.ICSPath);
                        MailMessage mm = new MailMessage();
                        // The loaded appointment is wrapped as a request view inside an empty mail
                        // message, so that MapiMessage.FromMailMessage can convert it into a
                        // folder item.
                        mm.AddAlternateView(ap.RequestApointment());
                        MapiMessage mapimessage = MapiMessage.FromMailMessage(mm);
                        objFolder.AddMessage(mapimessage);
                    }
                    else
                    {
                        if (appointmentItem.Start != DateTime.MaxValue && appointmentItem.Start != DateTime.MinValue)
                        {
                            dtStarTime = appointmentItem.Start;
                        }
                        if (appointmentItem.End != DateTime.MaxValue && appointmentItem.End != DateTime.MinValue)
                        {
                            dtEndTime = appointmentItem.End;
                        }
                        // The body is chosen by the declared format. A format other than these
                        // three leaves strBody empty, which triggers the fallback further below.
                        if (appointmentItem.BodyFormat == OLBodyFormat.OLFormatPlain)
                        {
                            strBody = appointmentItem.Body;
                        }
                        if (appointmentItem.BodyFormat == OLBodyFormat.OLFormatHTML)
                        {
                            strBody = appointmentItem.HTMLBody;
                        }
                        if (appointmentItem.BodyFormat == OLBodyFormat.OLFormatRichText)
                        {
                            strBody = appointmentItem.RTFBody;
                        }

                        if (!string.IsNullOrEmpty(appointmentItem.To))
                        {
                            // Each recipient list fills two collections: mailAddrs becomes the
                            // attendee list of the Appointment, and mapiRcpts collects MAPI
                            // recipients of the matching type.
                            AddMailAddressRecipients(appointmentItem.To, string.Empty, MapiRecipientType.MAPI_TO, ref mailAddrs);
                            getRecipeintCollection(appointmentItem.To, string.Empty, MapiRecipientType.MAPI_TO, ref mapiRcpts);
                        }
                        if (!string.IsNullOrEmpty(appointmentItem.CC))
                        {
                            AddMailAddressRecipients(appointmentItem.CC, string.Empty, MapiRecipientType.MAPI_CC, ref mailAddrs);
                            getRecipeintCollection(appointmentItem.CC, string.Empty, MapiRecipientType.MAPI_CC, ref mapiRcpts);
                        }
                        if (!string.IsNullOrEmpty(appointmentItem.BCC))
                        {
                            AddMailAddressRecipients(appointmentItem.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref mailAddrs);
                            getRecipeintCollection(appointmentItem.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref mapiRcpts);
                        }
                        if (!string.IsNullOrEmpty(appointmentItem.Location))
                        {
                            v2LocationInfo = appointmentItem.Location;
                        }
                        if (!string.IsNullOrEmpty(appointmentItem.Organizer))
                        {
                            // The organizer is used only when it looks like an address, meaning it
                            // contains "@". Otherwise the appointment is built with a null
                            // organizer.
                            if (appointmentItem.Organizer.Contains("@"))
                                strOrganiztionAddress = appointmentItem.Organizer;
                        }
                        if (!string.IsNullOrEmpty(strOrganiztionAddress))
                            v2app = new Appointment(v2LocationInfo, appointmentItem.Subject, strBody, dtStarTime, dtEndTime, new MailAddress(strOrganiztionAddress), mailAddrs);
                        else
                            v2app = new Appointment(v2LocationInfo, appointmentItem.Subject, strBody, dtStarTime, dtEndTime, (MailAddress)null, mailAddrs);
                        v2app.Flags = AppointmentFlags.Default;
                        mailAddrs = null;
                        if (appointmentItem.OptionalAttendees != null)
                        {
                            AddMailAddressRecipients(appointmentItem.OptionalAttendees, string.Empty, unchecked((MapiRecipientType)(-1)), ref mailAddrs);
                        }
                        if (appointmentItem.OptionalAttendees != null && !appointmentItem.OptionalAttendees.Contains("optional"))
                        {
                            String[] Attendees = appointmentItem.OptionalAttendees.Split(';');
                            foreach (string attendee in Attendees)
                            {
                                try
                                {
                                    v2app.OptionalAttendees.Add(attendee);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        if (appointmentItem.ReminderSet)
                        {
                            AppointmentReminder reminder = new AppointmentReminder();
                            ReminderDuration reminderTime = new ReminderDuration(TimeSpan.FromTicks(appointmentItem.ReminderTime.Ticks));
                            // Audio is used when the item plays a sound, otherwise Email. The
                            // duration comes from ReminderMinutesBeforeStart, so a value of 15
                            // gives a 15-minute reminder.
                            if (appointmentItem.ReminderPlaySound)
                                reminder.Action = ReminderAction.Audio; else reminder.Action = ReminderAction.Email;
                            reminder.Duration = new ReminderDuration(TimeSpan.FromMinutes(appointmentItem.ReminderMinutesBeforeStart));
                            v2app.Reminders.Add(reminder);
                        }
                        v2MailMessage = new MailMessage();
                        try
                        {
                            // If the request view cannot be built, the failure is ignored. The
                            // message is then converted without a calendar view, and the explicit
                            // fields set below still apply.
                            v2MailMessage.AddAlternateView(v2app.RequestApointment());
                        }
                        catch (Exception)
                        {
                        }
                        v2MapiMessage = MapiMessage.FromMailMessage(v2MailMessage);
                        SetAppointmentCalenderMapiFields(appointmentItem, ref v2MapiMessage);
                        // Forcing the meeting-request class before ToMapiMessageItem makes the
                        // conversion produce a calendar item. The explicit cast below throws if it
                        // does not, and that ends in the outer catch with false.
                        v2MapiMessage.MessageClass = "IPM.Schedule.Meeting.Request";
                        v2MapiMessage.Subject = appointmentItem.Subject;
                        aMapiCalendar = (MapiCalendar)v2MapiMessage.ToMapiMessageItem();
                        // Recurrence is applied to the calendar item before location, categories,
                        // status and dates are set on it.
                        AddAppointmentRecurrence(ref aMapiCalendar, appointmentItem);
                        aMapiCalendar.Location = v2LocationInfo;
                        if (!string.IsNullOrEmpty(appointmentItem.Categories))
                        {
                            char[] delimiters = new char[] { ',', ';' };
                            string[] category = appointmentItem.Categories.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                            aMapiCalendar.Categories = category;
                        }
                        try
                        {
                            // Busy status codes 0 to 3 map to Free, Tentative, Busy and
                            // OutOfOffice. Any other value keeps whatever status the conversion
                            // produced.
                            switch (appointmentItem.BusyStatus)
                            {
                                case 0:
                                    aMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                                    break;
                                case 1:
                                    aMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                    break;
                                case 2:
                                    aMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                                    break;
                                case 3:
                                    aMapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        aMapiCalendar.IsAllDay = appointmentItem.AllDayEvent;
                        aMapiCalendar.ReminderSet = appointmentItem.ReminderSet;
                        if (appointmentItem.Sensitivity >= 0)
                        {
                            // Sensitivity codes 0 to 3 map to None, Personal, Private and
                            // CompanyConfidential. Negative and larger values are ignored.
                            switch (appointmentItem.Sensitivity)
                            {
                                case 0:
                                    aMapiCalendar.Sensitivity = MapiSensitivity.None;
                                    break;
                                case 1:
                                    aMapiCalendar.Sensitivity = MapiSensitivity.Personal;
                                    break;
                                case 2:
                                    aMapiCalendar.Sensitivity = MapiSensitivity.Private;
                                    break;
                                case 3:
                                    aMapiCalendar.Sensitivity = MapiSensitivity.CompanyConfidential;
                                    break;
                            }
                        }

                        // Explicit start and end dates are set only for single occurrences and
                        // only when they are not the sentinel values. Recurring items keep the
                        // dates that came from the recurrence step.
                        if (!appointmentItem.IsRecurring)
                        {
                            if (appointmentItem.Start != DateTime.MinValue && appointmentItem.End != DateTime.MaxValue)
                            {
                                aMapiCalendar.StartDate = appointmentItem.Start;
                            }
                            if (appointmentItem.End != DateTime.MinValue && appointmentItem.End != DateTime.MaxValue)
                            {
                                aMapiCalendar.EndDate = appointmentItem.End;
                            }
                        }
                        if (appointmentItem.Attachments != null)
                            foreach (TORTEZA.SysMessagingItems.Attachment attach in appointmentItem.Attachments)
                            {
                                try
                                {
                                    // Attachments that have bytes are added directly. An embedded
                                    // message without bytes is first saved to a file, read back
                                    // and deleted. Any attachment that fails is skipped silently.
                                    if (attach.AsArray != null)
                                        aMapiCalendar.Attachments.Add(attach.FileName, attach.AsArray);
                                    else if (attach.AsArray == null && attach.IsEmbeded == true)
                                    {
                                        strFilePath = SaveEmbeddedMessage(strFilePath, attach);
                                        string fileName = Path.GetFileName(strFilePath);
                                        aMapiCalendar.Attachments.Add(fileName, File.ReadAllBytes(strFilePath));
                                        File.Delete(strFilePath);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        // When the format-selected body was empty, the first non-empty body in the
                        // order HTML, plain text, RTF is set with its matching content type.
                        if (string.IsNullOrEmpty(strBody))
                        {
                            if (!string.IsNullOrEmpty(appointmentItem.HTMLBody))
                            {
                                aMapiCalendar.SetBodyContent(appointmentItem.HTMLBody, BodyContentType.Html);
                            }
                            else if (!string.IsNullOrEmpty(appointmentItem.Body))
                            {
                                aMapiCalendar.SetBodyContent(appointmentItem.Body, BodyContentType.PlainText);
                            }
                            else if (!string.IsNullOrEmpty(appointmentItem.RTFBody))
                            {
                                aMapiCalendar.SetBodyContent(appointmentItem.RTFBody, BodyContentType.Rtf);
                            }
                        }
                        try
                        {
                            // The same class swap as for notes is used here. The folder is
                            // switched to the appointment class for the add, then set back to the
                            // class read before any changes.
                            objFolder.ChangeContainerClass("IPF.Appointment");
                        }
                        catch { }
                        objFolder.AddMapiMessageItem(aMapiCalendar);
                        try
                        {
                            objFolder.ChangeContainerClass(v2MailFolderClass);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any unhandled failure in building or adding the appointment is logged and
                // reported as false, so the caller can treat the item as not exported.
                ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", exp);
                return false;
            }
            return true;
        }
    }
}
