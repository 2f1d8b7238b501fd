/*
 * Writes calendar items into PST storage through the Aspose.Email library. The main save method
 * first settles which PST file receives the item (a per-source file when IsMultiPartExport is set,
 * otherwise PstFilePath, created if it is missing). It then resolves the target folder and either
 * imports an existing ICS file as-is, or builds an Appointment, converts it to a MapiCalendar and
 * copies attendees, body, categories, busy state, reminder, sensitivity, dates and attachments
 * onto it before adding it. A second overload instead round-trips an Appointment through a
 * temporary ICS file, using AssignRecurrence to apply the recurrence pattern. Both overloads log
 * failures and report them by returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email.Calendar;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using Aspose.Email;
using TORTEZA.MessagingHelper;
namespace App.PstExport
{
    internal partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        /// <summary>
        /// Returns false only when an exception reaches the outer catch. If the item is null or no
        /// folder is resolved, nothing is written and the method still returns true. Separate try
        /// blocks around the organizer, meeting status, attendees, body, categories, busy status,
        /// reminder, each attachment, the UTC conversion and the folder class switches swallow or
        /// log their own errors, so one bad field does not stop the item from being added. The
        /// caller's item may come back with Start, End and SenderEmailAddress rewritten.
        /// </summary>
        private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, string p_FolderPath, FolderType p_FolderType, CreateParams p_objParams = null)
        {
            string location = string.Empty;
            string body = string.Empty;
            // startDate and endDate keep these MinValue/MaxValue defaults when the item's own
            // value is one of those two extremes, and they are then passed unchanged into the
            // Appointment constructor.
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            MapiCalendar mapiCalendar = null;
            Aspose.Email.Storage.Pst.FolderInfo folderInfo = null;
            Appointment appointment = null;
            // This collection is never filled. Attendees reach the item later through a
            // MapiCalendarAttendees object set on mapiCalendar.
            MailAddressCollection to = new MailAddressCollection();
            MailMessage mailMessage = null;
            MapiMessage mapiMessage = null;
            // The folder's original container class is kept here so it can be put back after the
            // calendar item is added under the appointment class.
            string containerClass = null;
            try
            {
                // In multipart mode the target PST is chosen per source item by
                // SaveItemToSeparateFile, which may close the open storage and open or create
                // another file. Otherwise everything goes to PstFilePath.
                if (AppointmentPstWriter.IsMultiPartExport)
                {
                    this.SaveItemToSeparateFile(p_AppointmentObj, p_objParams);
                }
                else
                {
                    // Single-file mode only creates the PST when the file is absent. An existing
                    // file is left as it is.
                    if (!File.Exists(this.PstFilePath))
                    {
                        this.CreatePst(this.PstFilePath, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
                    }
                }
                // The folder lookup runs only after the target file has been chosen or created
                // above. A null folder skips the whole write, and the method still returns true.
                folderInfo = this.createAsposeFolder(p_FolderPath, p_FolderType);
                if (p_AppointmentObj != null && folderInfo != null)
                {
                    containerClass = folderInfo.ContainerClass;
                    // When a readable ICS path is given, that file alone defines the stored item.
                    // It is loaded, wrapped as a meeting-request alternate view and converted to a
                    // MAPI message. None of the item's other fields (attendees, body, categories,
                    // attachments) are applied on this path.
                    if (!string.IsNullOrEmpty(p_AppointmentObj.ICSPath) && File.Exists(p_AppointmentObj.ICSPath))
                    {
                        Appointment icsAppointment = Appointment.Load(p_AppointmentObj.ICSPath);
                        MailMessage icsMailMessage = new MailMessage();
                        icsMailMessage.AddAlternateView(icsAppointment.RequestApointment());
                        MapiMessage icsMapiMessage = MapiMessage.FromMailMessage(icsMailMessage);
                        folderInfo.AddMessage(icsMapiMessage);
                    }
                    else
                    {
                        // For recurring items, Start and End are moved onto the series' first and
                        // last days while keeping their time of day. For example, a Start of
                        // 09:30:15 on any day, with a RecurrenceStartDate some days earlier,
                        // becomes 09:30:15 on the RecurrenceStartDate day. The original values are
                        // copied to startDate and endDate first, and those copies feed the
                        // Appointment constructor.
                        if (p_AppointmentObj.IsRecurring && p_AppointmentObj.RecurrenceObject != null)
                        {
                            if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                            {
                                startDate = p_AppointmentObj.Start;
                                // The rebuilt DateTime takes only year, month, day, hour, minute
                                // and second. Milliseconds are dropped and the Kind becomes
                                // Unspecified. The caller's item is changed in place.
                                p_AppointmentObj.Start = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Year, p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month, p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day, p_AppointmentObj.Start.Hour, p_AppointmentObj.Start.Minute, p_AppointmentObj.Start.Second);
                            }
                            if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                            {
                                endDate = p_AppointmentObj.End;
                                p_AppointmentObj.End = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Year, p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Month, p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Day, p_AppointmentObj.End.Hour, p_AppointmentObj.End.Minute, p_AppointmentObj.End.Second);
                            }
                        }
                        else
                        {
                            // Non-recurring items use Start and End as they are, unless they hold
                            // MinValue or MaxValue.
                            if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                            {
                                startDate = p_AppointmentObj.Start;
                            }
                            if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                            {
                                endDate = p_AppointmentObj.End;
                            }
                        }
                        if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
                        {
                            location = p_AppointmentObj.Location;
                        }
                        // The organizer address is resolved in this order: an Organizer containing
                        // '@' is used as the address, with SenderName as display name. A
                        // non-address Organizer becomes the display name for SenderEmailAddress
                        // when SenderName is empty. With no Organizer, SenderEmailAddress and
                        // SenderName are used. For example, an Organizer of "Sales Team;" with
                        // SenderEmailAddress set and SenderName empty is trimmed to "Sales Team"
                        // and becomes the display name of the sender address.
                        string organizer = string.Empty;
                        MailAddress organizerAddress = null;
                        try
                        {
                            organizer = p_AppointmentObj.Organizer;
                            if (!string.IsNullOrEmpty(organizer))
                            {
                                // TrimEnd removes every trailing semicolon, so "x;;" becomes "x".
                                // Semicolons inside the string are kept.
                                organizer = organizer.TrimEnd(new char[]
                                {
                                    ';'
                                });
                                if (organizer.Contains("@"))
                                {
                                    organizerAddress = new MailAddress(organizer, p_AppointmentObj.SenderName, true);
                                }
                                else
                                {
                                    // Without a sender address, the non-address Organizer text
                                    // itself is passed as the address below.
                                    if (!string.IsNullOrEmpty(p_AppointmentObj.SenderEmailAddress))
                                    {
                                        p_AppointmentObj.SenderEmailAddress = p_AppointmentObj.SenderEmailAddress.TrimEnd(new char[]
                                        {
                                            ';'
                                        });
                                        if (!string.IsNullOrEmpty(p_AppointmentObj.SenderName))
                                        {
                                            organizerAddress = new Aspose.Email.MailAddress(p_AppointmentObj.SenderEmailAddress, p_AppointmentObj.SenderName, true);
                                        }
                                        else
                                        {
                                            organizerAddress = new Aspose.Email.MailAddress(p_AppointmentObj.SenderEmailAddress, organizer, true);
                                        }
                                    }
                                    else
                                    {
                                        organizerAddress = new MailAddress(organizer, p_AppointmentObj.SenderName, true);
                                    }
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(p_AppointmentObj.SenderEmailAddress))
                                {
                                    // This trim writes back into the caller's item, so
                                    // SenderEmailAddress stays trimmed after the call.
                                    p_AppointmentObj.SenderEmailAddress = p_AppointmentObj.SenderEmailAddress.TrimEnd(new char[]
                                    {
                                        ';'
                                    });
                                    organizerAddress = new MailAddress(p_AppointmentObj.SenderEmailAddress, p_AppointmentObj.SenderName, true);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Any exception in the organizer block above is swallowed, so
                        // organizerAddress may still be null here. body is still empty at this
                        // point, and the subject is null. The real body, subject and attendees are
                        // set on mapiCalendar further down.
                        appointment = new Appointment(location, (string)null, body, startDate, endDate, organizerAddress, to);
                        appointment.Flags = AppointmentFlags.None;
                        mailMessage = new MailMessage();
                        // The appointment is carried as a meeting-request alternate view of an
                        // empty MailMessage. FromMailMessage turns that into a MAPI message
                        // holding the calendar data, which ToMapiMessageItem then exposes as a
                        // calendar item.
                        mailMessage.AddAlternateView(appointment.RequestApointment());
                        mapiMessage = MapiMessage.FromMailMessage(mailMessage);
                        // The MAPI message is passed by ref before the cast, so fields set there,
                        // or a replaced message, carry into mapiCalendar. If the converted item is
                        // not a MapiCalendar, the cast throws and the outer catch returns false.
                        this.SetAppointmentCalenderMapiFields(p_AppointmentObj, ref mapiMessage);
                        mapiCalendar = ((MapiCalendar)mapiMessage.ToMapiMessageItem());
                        try
                        {
                            // MeetingStatus is stored as the raw bytes from BitConverter. A
                            // failure here is ignored, and the calendar keeps whatever status the
                            // conversion produced.
                            mapiCalendar.SetProperty(KnownPropertyList.CalendarMeetingStatus, BitConverter.GetBytes(p_AppointmentObj.MeetingStatus));
                        }
                        catch (Exception)
                        {
                        }
                        // Recurrence is applied after the conversion, on the calendar item itself,
                        // by ref.
                        this.AddAppointmentRecurrence(ref mapiCalendar, p_AppointmentObj);
                        mapiCalendar.Subject = p_AppointmentObj.Subject;
                        mapiCalendar.IsAllDay = p_AppointmentObj.AllDayEvent;
                        try
                        {
                            // To and RequiredAttendees both go in as MAPI_TO and share toList. CC
                            // and OptionalAttendees both go in as MAPI_CC and share ccList. The
                            // lists exist only for these calls and are cleared afterwards. Any
                            // failure here is logged, and the item is still saved without
                            // attendees.
                            List<string> ccList = new List<string>();
                            List<string> toList = new List<string>();
                            List<string> bccList = new List<string>();
                            MapiCalendarAttendees mapiCalendarAttendees = new MapiCalendarAttendees();
                            if (!string.IsNullOrEmpty(p_AppointmentObj.To))
                            {
                                this.AddCalendarAttendees(p_AppointmentObj.To, MapiRecipientType.MAPI_TO, ref mapiCalendarAttendees, toList);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
                            {
                                this.AddCalendarAttendees(p_AppointmentObj.CC, MapiRecipientType.MAPI_CC, ref mapiCalendarAttendees, ccList);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
                            {
                                this.AddCalendarAttendees(p_AppointmentObj.BCC, MapiRecipientType.MAPI_BCC, ref mapiCalendarAttendees, bccList);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.RequiredAttendees))
                            {
                                this.AddCalendarAttendees(p_AppointmentObj.RequiredAttendees, MapiRecipientType.MAPI_TO, ref mapiCalendarAttendees, toList);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.OptionalAttendees))
                            {
                                this.AddCalendarAttendees(p_AppointmentObj.OptionalAttendees, MapiRecipientType.MAPI_CC, ref mapiCalendarAttendees, ccList);
                            }
                            if (mapiCalendarAttendees != null)
                            {
                                mapiCalendar.Attendees = mapiCalendarAttendees;
                            }
                            ccList.Clear();
                            ccList = null;
                            toList.Clear();
                            toList = null;
                            bccList.Clear();
                            bccList = null;
                        }
                        catch (Exception ex)
                        {
                            AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST ==> calendar attendees ", ex);
                        }
                        try
                        {
                            // BodyFormat picks the source text: 0 is plain text from Body, 1 is
                            // HTML from HTMLBody, 2 is RTF from RTFBody. Any other value writes
                            // nothing here and leaves body empty, which sends the item to the
                            // fallback below.
                            if (p_AppointmentObj.BodyFormat == 0)
                            {
                                mapiCalendar.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);
                                body = p_AppointmentObj.Body;
                            }
                            if (p_AppointmentObj.BodyFormat == 1)
                            {
                                mapiCalendar.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                                body = p_AppointmentObj.HTMLBody;
                            }
                            if (p_AppointmentObj.BodyFormat == 2)
                            {
                                mapiCalendar.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
                                body = p_AppointmentObj.RTFBody;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        try
                        {
                            // When the chosen body was empty or BodyFormat was unrecognised, the
                            // first non-empty body is used, in the order RTF, then HTML, then
                            // plain text. For example, BodyFormat 1 with an empty HTMLBody but a
                            // filled RTFBody ends up with the RTF body.
                            if (string.IsNullOrEmpty(body))
                            {
                                if (!string.IsNullOrEmpty(p_AppointmentObj.RTFBody))
                                {
                                    mapiCalendar.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
                                    {
                                        mapiCalendar.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(p_AppointmentObj.Body))
                                        {
                                            mapiCalendar.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // location is empty unless the item had one, so an item without a location
                        // gets an empty string rather than null.
                        mapiCalendar.Location = location;
                        try
                        {
                            if (!string.IsNullOrEmpty(p_AppointmentObj.Categories))
                            {
                                // Categories are split on ';' and each entry is trimmed, with
                                // empty entries kept. For example, "Red; Blue ;" becomes the three
                                // entries "Red", "Blue" and "". A value without ';' is stored as a
                                // single untrimmed category.
                                if (p_AppointmentObj.Categories.Contains(";"))
                                {
                                    string[] categories = p_AppointmentObj.Categories.Split(new char[]
                                    {
                                        ';'
                                    });
                                    string[] trimmedCategories = new string[categories.Length];
                                    for (int i = 0; i < categories.Length; i++)
                                    {
                                        try
                                        {
                                            trimmedCategories[i] = categories[i].Trim();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    mapiCalendar.Categories = trimmedCategories;
                                }
                                else
                                {
                                    mapiCalendar.Categories = new string[]
                                    {
                                        p_AppointmentObj.Categories
                                    };
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                        }
                        try
                        {
                            // BusyStatus values 0 to 3 map to Free, Tentative, Busy and
                            // OutOfOffice. Any other value leaves the status produced by the
                            // conversion.
                            if (p_AppointmentObj.BusyStatus == 0)
                            {
                                mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
                            }
                            if (p_AppointmentObj.BusyStatus == 1)
                            {
                                mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
                            }
                            if (p_AppointmentObj.BusyStatus == 2)
                            {
                                mapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
                            }
                            if (p_AppointmentObj.BusyStatus == 3)
                            {
                                mapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                            }
                        }
                        catch (Exception ex)
                        {
                            AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                        }
                        // Reminder fields are copied only when a reminder is set.
                        // ReminderMinutesBeforeStart becomes ReminderDelta, and errors are
                        // ignored. IsAllDay is assigned again here with the same value as above.
                        if (p_AppointmentObj.ReminderSet)
                        {
                            try
                            {
                                mapiCalendar.IsAllDay = p_AppointmentObj.AllDayEvent;
                                mapiCalendar.ReminderSet = p_AppointmentObj.ReminderSet;
                                mapiCalendar.ReminderDelta = p_AppointmentObj.ReminderMinutesBeforeStart;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (p_AppointmentObj.Sensitivity >= 0)
                        {
                            // Sensitivity 0 to 3 maps to None, Personal, Private and Confidential.
                            // Other non-negative values change nothing.
                            switch (p_AppointmentObj.Sensitivity)
                            {
                                case 0:
                                    mapiCalendar.Sensitivity = MapiSensitivity.None;
                                    break;
                                case 1:
                                    mapiCalendar.Sensitivity = MapiSensitivity.Personal;
                                    break;
                                case 2:
                                    mapiCalendar.Sensitivity = MapiSensitivity.Private;
                                    break;
                                case 3:
                                    mapiCalendar.Sensitivity = MapiSensitivity.Confidential;
                                    break;
                            }
                        }
                        // IsPrivate takes precedence over the Sensitivity mapping above: it sets
                        // the Private property and forces the sensitivity to Private.
                        if (p_AppointmentObj.IsPrivate)
                        {
                            mapiCalendar.SetProperty(KnownPropertyList.Private, p_AppointmentObj.IsPrivate);
                            mapiCalendar.Sensitivity = MapiSensitivity.Private;
                        }
                        // Only single occurrences copy Start and End straight onto the calendar
                        // here. Recurring items keep the dates produced by the Appointment
                        // conversion and the recurrence step.
                        if (!p_AppointmentObj.IsRecurring)
                        {
                            if (p_AppointmentObj.Start != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                mapiCalendar.StartDate = p_AppointmentObj.Start;
                            }
                            if (p_AppointmentObj.End != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                mapiCalendar.EndDate = p_AppointmentObj.End;
                            }
                        }
                        if (p_AppointmentObj.Attachments != null)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment attachment in p_AppointmentObj.Attachments)
                            {
                                // The attachment's file times are read before adding it, so they
                                // can be stamped onto the attachment record that MAPI creates.
                                // lastAccessTimeDate stays default(DateTime) when there is no
                                // metadata, which is MinValue and is therefore skipped below.
                                DateTime creationTime = attachment.CreationTime;
                                DateTime lastModificationTime = attachment.LastModificationTime;
                                DateTime lastAccessTimeDate;
                                lastAccessTimeDate = default(DateTime);
                                if (attachment.FileMetaDataProperties != null)
                                {
                                    lastAccessTimeDate = attachment.FileMetaDataProperties.LastAccessTimeDate;
                                }
                                try
                                {
                                    // Only in-memory attachments get their creation, modification
                                    // and last-access times copied. Each time is written only when
                                    // it is neither MinValue nor MaxValue.
                                    if (attachment.AsArray != null)
                                    {
                                        mapiCalendar.Attachments.Add(attachment.FileName, attachment.AsArray);
                                        if (creationTime != DateTime.MinValue && creationTime != DateTime.MaxValue)
                                        {
                                            byte[] creationTimeBytes = this.GetFileTimeBytes(creationTime);
                                            MapiProperty creationProperty = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, creationTimeBytes);
                                            // The attachment just added is the last one in the
                                            // collection, so index Count - 1 addresses it.
                                            mapiCalendar.Attachments[mapiCalendar.Attachments.Count - 1].SetProperty(creationProperty);
                                        }
                                        if (lastModificationTime != DateTime.MinValue && lastModificationTime != DateTime.MaxValue)
                                        {
                                            byte[] modificationTimeBytes = this.GetFileTimeBytes(lastModificationTime);
                                            MapiProperty modificationProperty = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, modificationTimeBytes);
                                            mapiCalendar.Attachments[mapiCalendar.Attachments.Count - 1].SetProperty(modificationProperty);
                                        }
                                        if (lastAccessTimeDate != DateTime.MinValue && lastAccessTimeDate != DateTime.MaxValue)
                                        {
                                            byte[] accessTimeBytes = this.GetFileTimeBytes(lastAccessTimeDate);
                                            MapiProperty accessProperty = new MapiProperty(MapiPropertyTag.PR_LAST_ACCESS_TIME, accessTimeBytes);
                                            mapiCalendar.Attachments[mapiCalendar.Attachments.Count - 1].SetProperty(accessProperty);
                                        }
                                    }
                                    else
                                    {
                                        // Attachments read from disk get no timestamp properties.
                                        // A read failure is logged, and only that attachment is
                                        // skipped.
                                        if (attachment.Attachment_Path != null)
                                        {
                                            byte[] attachmentBytes = File.ReadAllBytes(attachment.Attachment_Path);
                                            mapiCalendar.Attachments.Add(attachment.FileName, attachmentBytes);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                                }
                            }
                        }
                        // Dates of non-recurring items, and of recurring items without a
                        // recurrence object, are converted to UTC. ToUniversalTime treats values
                        // of Kind Unspecified as local time. Recurring items with a recurrence
                        // object skip this step.
                        if (!p_AppointmentObj.IsRecurring || p_AppointmentObj.RecurrenceObject == null)
                        {
                            try
                            {
                                if (mapiCalendar.StartDate != DateTime.MinValue)
                                {
                                    mapiCalendar.StartDate = mapiCalendar.StartDate.ToUniversalTime();
                                }
                                if (mapiCalendar.EndDate != DateTime.MinValue)
                                {
                                    mapiCalendar.EndDate = mapiCalendar.EndDate.ToUniversalTime();
                                }
                            }
                            catch (Exception ex)
                            {
                                AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                            }
                        }
                        try
                        {
                            // The folder is switched to the appointment class just for the add,
                            // and the saved class is restored afterwards. A failure in either
                            // switch is ignored, but a failure of the add itself reaches the outer
                            // catch.
                            folderInfo.ChangeContainerClass("IPF.Appointment");
                        }
                        catch
                        {
                        }
                        folderInfo.AddMapiMessageItem(mapiCalendar);
                        try
                        {
                            folderInfo.ChangeContainerClass(containerClass);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes the inner handlers ends here. The partly built
                // calendar is disposed, the error is logged and the method reports failure.
                if (mapiCalendar != null)
                {
                    mapiCalendar.Dispose();
                }
                mapiCalendar = null;
                GC.Collect();
                AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks or opens the PST file for one item in multipart mode. It builds the file name from
        /// FilePrefix, the source file name and the mailbox reader ID, then lets GetOutputPaths
        /// turn that into a full path and a destination folder. It swaps the open storage when the
        /// target differs from the current one, and records the source-to-file-name pairing in
        /// FileNameMapping.
        /// </summary>
        private void SaveItemToSeparateFile(GenericMessageItem item, CreateParams createParams)
        {
            string pstFilePath = string.Empty;
            string destinationFolderPath = string.Empty;
            string readerId = string.Empty;
            string strPSTFileName = string.Empty;
            string fileName = string.Empty;
            string key;
            // Only appointment and mail items provide a source path and reader ID. For any other
            // class type both stay empty, so the name becomes FilePrefix followed by "_".
            switch (item.m_objIPMClassType)
            {
                case IPMClassType.IPM_Appointment:
                    {
                        AppointmentItem appointmentItem = (AppointmentItem)item;
                        strPSTFileName = appointmentItem.SourceFilePath;
                        readerId = appointmentItem.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        break;
                    }
                case IPMClassType.IPM_Note:
                    {
                        Mail mail = (Mail)item;
                        strPSTFileName = mail.SourceFilePath;
                        readerId = mail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        break;
                    }
            }
            if (!string.IsNullOrEmpty(strPSTFileName))
            {
                // For example, FilePrefix "Export", SourceFilePath "archive.pst" and reader ID
                // "R1" give "Export_archive_R1". Without a source path the same item gives
                // "Export_R1".
                fileName = this.FilePrefix + "_" + Path.GetFileNameWithoutExtension(strPSTFileName) + "_" + readerId;
            }
            else
            {
                fileName = this.FilePrefix + "_" + readerId;
            }
            this.GetOutputPaths(createParams.DestinationFolderPath, fileName, out pstFilePath, out destinationFolderPath);
            // The caller's CreateParams is changed in place, so later steps see the destination
            // folder that GetOutputPaths chose.
            createParams.DestinationFolderPath = destinationFolderPath;
            // OutputDirectory is filled only once, from the first PST path produced, and later
            // calls leave it unchanged.
            if (string.IsNullOrEmpty(this.OutputDirectory) && !string.IsNullOrEmpty(pstFilePath))
            {
                this.OutputDirectory = Path.GetDirectoryName(pstFilePath);
            }
            // A missing file gets a fresh PST, after the currently open storage is disposed. An
            // existing file that differs from PstFilePath is opened in APPEND mode. An existing
            // file equal to PstFilePath keeps the storage that is already open.
            if (!File.Exists(pstFilePath))
            {
                if (this.personalStorage != null)
                {
                    this.personalStorage.Dispose();
                    this.personalStorage = null;
                }
                this.CreatePst(pstFilePath, TORTEZA.Writer.SysWriterCommon.Mode.CREATE);
            }
            else
            {
                if (!this.PstFilePath.Equals(pstFilePath))
                {
                    if (this.personalStorage != null)
                    {
                        this.personalStorage.Dispose();
                        this.personalStorage = null;
                    }
                    this.CreatePst(pstFilePath, TORTEZA.Writer.SysWriterCommon.Mode.APPEND);
                }
            }
            key = string.Empty;
            // The mapping key is the source file path when there is one, otherwise the reader ID.
            // The first file name recorded for a key is kept, and later duplicates are ignored.
            if (!string.IsNullOrEmpty(strPSTFileName))
            {
                key = strPSTFileName;
            }
            else
            {
                key = readerId;
            }
            if (this.FileNameMapping != null && !this.FileNameMapping.ContainsKey(key))
            {
                this.FileNameMapping.Add(key, fileName);
            }
        }

        /// <summary>
        /// Reports whether ICSPath can be loaded as an appointment. The loaded object is only used
        /// for that test and is discarded. Any load error is logged and gives false.
        /// </summary>
        private bool checkForICSFile(AppointmentItem p_AppointmentObj)
        {
            string methodName = "checkForICSFile";
            bool result = false;
            try
            {
                Appointment appointment = Appointment.Load(p_AppointmentObj.ICSPath);
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
                AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", methodName, ex);
            }
            return result;
        }

        /// <summary>
        /// This overload builds an Aspose Appointment from the item's fields, saves it as an ICS
        /// file, loads that file back and stores the reloaded meeting request together with the
        /// in-memory attachments. It returns true when nothing is written because the item or
        /// folder is null or the Subject is null. It returns false when the folder lookup or the
        /// ICS round trip throws.
        /// </summary>
        private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, string p_FolderPath, FolderType p_FolderType, bool p_blNew)
        {
            string location = string.Empty;
            string organizer = string.Empty;
            string body = string.Empty;
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            string icsFileName = null;
            bool roundTripFailed = false;
            MapiCalendar mapiCalendar = null;
            Appointment appointment = null;
            Aspose.Email.Storage.Pst.FolderInfo folderInfo = null;
            // Two recipient collections are filled in parallel: one for the MapiCalendar
            // constructor and one for the Appointment.
            MapiRecipientCollection mapiRecipientCollection = new MapiRecipientCollection();
            MailAddressCollection mailAddressCollection = new MailAddressCollection();
            try
            {
                folderInfo = this.createAsposeFolder(p_FolderPath, p_FolderType);
                if (p_AppointmentObj != null && folderInfo != null)
                {
                    if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                    {
                        startDate = p_AppointmentObj.Start;
                    }
                    if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                    {
                        endDate = p_AppointmentObj.End;
                    }
                    // BodyFormat 0, 1 and 2 select Body, HTMLBody and RTFBody. Any other value
                    // leaves body empty.
                    if (p_AppointmentObj.BodyFormat == 0)
                    {
                        body = p_AppointmentObj.Body;
                    }
                    if (p_AppointmentObj.BodyFormat == 1)
                    {
                        body = p_AppointmentObj.HTMLBody;
                    }
                    if (p_AppointmentObj.BodyFormat == 2)
                    {
                        body = p_AppointmentObj.RTFBody;
                    }
                    // To, CC and BCC are each passed to both collection builders with their
                    // recipient type and an empty second argument.
                    if (!string.IsNullOrEmpty(p_AppointmentObj.To))
                    {
                        this.GetMailAddressCollection(p_AppointmentObj.To, string.Empty, MapiRecipientType.MAPI_TO, ref mailAddressCollection);
                        this.getRecipeintCollection(p_AppointmentObj.To, string.Empty, MapiRecipientType.MAPI_TO, ref mapiRecipientCollection);
                    }
                    if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
                    {
                        this.GetMailAddressCollection(p_AppointmentObj.CC, string.Empty, MapiRecipientType.MAPI_CC, ref mailAddressCollection);
                        this.getRecipeintCollection(p_AppointmentObj.CC, string.Empty, MapiRecipientType.MAPI_CC, ref mapiRecipientCollection);
                    }
                    if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
                    {
                        this.GetMailAddressCollection(p_AppointmentObj.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref mailAddressCollection);
                        this.getRecipeintCollection(p_AppointmentObj.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref mapiRecipientCollection);
                    }
                    if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
                    {
                        location = p_AppointmentObj.Location;
                    }
                    // The Organizer is used only when it contains '@'. Otherwise organizer stays
                    // empty and the Appointment gets no organizer address.
                    if (!string.IsNullOrEmpty(p_AppointmentObj.Organizer))
                    {
                        if (p_AppointmentObj.Organizer.Contains("@"))
                        {
                            organizer = p_AppointmentObj.Organizer;
                        }
                    }
                    // location and organizer start as empty strings and are only replaced with
                    // non-null values, so this test depends on Subject. A null Subject writes
                    // nothing.
                    if (location != null && p_AppointmentObj.Subject != null && organizer != null)
                    {
                        // The item written below is the one produced from the Appointment through
                        // the ICS round trip, not this calendar object.
                        mapiCalendar = new MapiCalendar(location, p_AppointmentObj.Subject, body, startDate, endDate, organizer, mapiRecipientCollection);
                        if (!string.IsNullOrEmpty(organizer))
                        {
                            appointment = new Appointment(location, p_AppointmentObj.Subject, body, startDate, endDate, new MailAddress(organizer), mailAddressCollection);
                        }
                        else
                        {
                            appointment = new Appointment(location, p_AppointmentObj.Subject, body, startDate, endDate, (MailAddress)null, mailAddressCollection);
                        }
                        appointment.Flags = AppointmentFlags.None;
                        mailAddressCollection = null;
                        this.GetMailAddressCollection(p_AppointmentObj.OptionalAttendees, string.Empty, MapiRecipientType.Unknown, ref mailAddressCollection);
                        if (p_AppointmentObj.OptionalAttendees != null)
                        {
                            // Optional attendees are split on ';' and added without trimming,
                            // including empty entries. For example, "a; b;" adds "a", " b" and "".
                            string[] optionalAttendees = p_AppointmentObj.OptionalAttendees.Split(new char[]
                            {
                                ';'
                            });
                            foreach (string attendee in optionalAttendees)
                            {
                                appointment.OptionalAttendees.Add(attendee);
                            }
                        }
                        // The recurrence is applied to the Appointment before it is saved, so it
                        // is carried into the ICS file.
                        if (p_AppointmentObj.RecurrenceObject != null)
                        {
                            AppointmentPstWriter.AssignRecurrence(p_AppointmentObj, ref appointment);
                        }
                        // A set reminder becomes a single Appointment reminder. Its action is
                        // Audio when ReminderPlaySound is set, otherwise Email.
                        if (p_AppointmentObj.ReminderSet)
                        {
                            AppointmentReminder appointmentReminder = new AppointmentReminder();
                            if (p_AppointmentObj.ReminderPlaySound)
                            {
                                appointmentReminder.Action = ReminderAction.Audio;
                            }
                            else
                            {
                                appointmentReminder.Action = ReminderAction.Email;
                            }
                            appointment.Reminders.Add(appointmentReminder);
                        }
                        appointment.StartTimeZone = p_AppointmentObj.StartTimeZone;
                        appointment.Summary = p_AppointmentObj.Subject;
                        try
                        {
                            if (!string.IsNullOrEmpty(p_AppointmentObj.Subject))
                            {
                                // Characters that are invalid in file names act as separators and
                                // are replaced by '_'. For example, on Windows the subject "Q3:
                                // Plan/Review" becomes "Q3_ Plan_Review.ics". The name is
                                // relative, so the file is written to the process's current
                                // directory.
                                icsFileName = string.Join("_", p_AppointmentObj.Subject.Split(Path.GetInvalidFileNameChars())) + ".ics";
                            }
                            else
                            {
                                icsFileName = "No Subject.ics";
                            }
                            // The Appointment is saved to ICS and reloaded, and only the reloaded
                            // copy is wrapped as a meeting request and converted to a MAPI
                            // message.
                            appointment.Save(icsFileName, AppointmentSaveFormat.Ics);
                            Appointment loadedAppointment = Appointment.Load(icsFileName);
                            MailMessage mailMessage = new MailMessage();
                            mailMessage.AddAlternateView(loadedAppointment.RequestApointment());
                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(mailMessage);
                            // Only attachments held in memory are added on this path. Entries
                            // without AsArray are skipped, and any error adding one attachment is
                            // ignored.
                            if (p_AppointmentObj.Attachments != null)
                            {
                                foreach (TORTEZA.SysMessagingItems.Attachment attachment in p_AppointmentObj.Attachments)
                                {
                                    try
                                    {
                                        if (attachment.AsArray == null)
                                        {
                                            continue;
                                        }
                                        mapiMessage.Attachments.Add(attachment.FileName, attachment.AsArray);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            // Any failure in the round trip leaves the item unwritten, and the
                            // method returns false after the temporary file is removed.
                            folderInfo.AddMessage(mapiMessage);
                        }
                        catch (Exception ex)
                        {
                            AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                            roundTripFailed = true;
                        }
                        // The temporary ICS file is removed whether or not the round trip
                        // succeeded, and errors while deleting it are ignored.
                        try
                        {
                            if (File.Exists(icsFileName))
                            {
                                File.Delete(icsFileName);
                            }
                        }
                        catch
                        {
                        }
                        if (roundTripFailed)
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Dispatches on the recurrence pattern to the matching Daily, Weekly, Monthly or Yearly
        /// helper, passing the Appointment by ref. Any other pattern value leaves the appointment
        /// without recurrence. Errors are logged and not rethrown, so the caller goes on and saves
        /// the appointment without a complete recurrence.
        /// </summary>
        private static void AssignRecurrence(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
                {
                    case RecType.Daily:
                        AppointmentPstWriter.AssignDailyRecurrence(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case RecType.Weekly:
                        AppointmentPstWriter.AssignWeeklyRecurrence(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case RecType.Monthly:
                        AppointmentPstWriter.AssignMonthlyRecurrence(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case RecType.Yearly:
                        AppointmentPstWriter.AssignYearlyRecurrence(p_AppointmentObj, ref p_objAppointment);
                        break;
                }
            }
            catch (Exception p)
            {
                AppointmentPstWriter.ErrorLog.LogError("ASPOSEWriter", "AssignRecurrence", p);
            }
        }
    }
}
