/*
 * Writes calendar appointments into a PST store through Aspose.Email, in two ways. The first
 * saveAppoinmentToPST overload settles the target PST first (per item through MultiExportProcess
 * in multipart mode). It then either imports a ready ICS file as it stands, or builds an
 * Appointment, converts it through a MailMessage into a MapiCalendar, fills subject, attendees,
 * body, categories, busy state, reminder, sensitivity, dates and attachments, and adds it to the
 * folder. The second overload builds the Appointment with recipients and recurrence (through
 * AssignRecurrence and its per-pattern helpers), round-trips it through a temporary ICS file and
 * adds the resulting message. Both log failures through m_objLogFile and report the outcome as a
 * bool.
 */
using System;
using System.Linq;
using System.IO;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

 
// For APOSE.EMAIL
using Aspose.Email.Calendar;
using Aspose.Email.Calendar.Recurrences;
using static TORTEZA.SysMessagingItems.RecurringAppointment;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using Appointment = Aspose.Email.Calendar.Appointment;



namespace PSTWriter
{
    partial class ASPOSEWriter : PSTWriter
    {
        #region APPOINTMENT IMPORTANT METHODS


        /// <summary>
        /// This Method write Appointment to PST
        /// </summary>
        /// <param name="p_JournalObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <returns></returns>
        private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, string p_FolderPath,
            FolderType p_FolderType, CreateParams p_objParams = null)
        {
            System.String l_strLocation = string.Empty;
            System.String l_strSubject = string.Empty;
            System.String l_strBody = string.Empty;
            System.String l_organizerMail = string.Empty;

            // Start and end default to MinValue and MaxValue. Across this class these two values
            // mean "not set", and a date holding either one is not copied.
            DateTime l_DtStartDateTime = DateTime.MinValue;
            DateTime l_DtEndDateTime = DateTime.MaxValue;

            // Declared outside the try so the outer catch can dispose the calendar when a later
            // step fails.
            MapiCalendar l_clAppointment = null;
            FolderInfo l_objFolderInfo = null;
            Appointment l_objAppointment = null;
            MapiRecipientCollection l_mpRecipientCollection = new MapiRecipientCollection();
            MailAddressCollection l_mpMailAddressCollection = new MailAddressCollection();
            
            MailMessage message2 = null;
            MapiMessage mapiMessage2 = null;

            MailAddressCollection l_objMailAdressCollection = null;
            MapiCalendarAttendees attendees = null;
            MailManipulator l_objMailManipulator = null;
            string origMessageClass = null;

            try
            {
                // In multipart mode each item may go to its own PST, chosen from its evidence
                // source and mailbox. Otherwise all items share m_pstFileName, which is created on
                // first use. The PST is settled before createAsposeFolder runs.
                if (m_isMultipartExport)
                {
                    MultiExportProcess(p_AppointmentObj, p_objParams);
                }
                else
                {
                    if (!File.Exists(m_pstFileName))
                    {
                        CreatePST(m_pstFileName, Mode.Create);
                    }

                }
                l_objFolderInfo = createAsposeFolder(p_FolderPath, p_FolderType);

                if (p_AppointmentObj != null && l_objFolderInfo != null)
                {
                    // The folder's current container class is kept so it can be restored after the
                    // item has been added under IPF.Appointment.
                    origMessageClass = l_objFolderInfo.ContainerClass;
                    // When the item carries an ICS file that exists, that file is imported as it
                    // stands and every other field of the item is ignored. The method then returns
                    // true.
                    if (!string.IsNullOrEmpty(p_AppointmentObj.ICSPath) && File.Exists(p_AppointmentObj.ICSPath))
                    {
                        Appointment apt = Appointment.Load(p_AppointmentObj.ICSPath);
                        MailMessage msg = new MailMessage();
                        msg.AddAlternateView(apt.RequestApointment());
                        MapiMessage mapiMsg = MapiMessage.FromMailMessage(msg);
                        l_objFolderInfo.AddMessage(mapiMsg);
                    }
                    else
                    {
                        
                        if (p_AppointmentObj.IsRecurring && p_AppointmentObj.RecurrenceObject != null)
                        {

                            // For a recurring item, start and end keep their time of day but take
                            // the date of the recurrence start and end. For example, a start at
                            // 09:30 with a recurrence start on day 5 of month 3 becomes 09:30 on
                            // day 5 of month 3. This writes back into p_AppointmentObj, so the
                            // caller's item and later calls that receive it, such as
                            // SetReccurance, see the changed values. l_DtStartDateTime and
                            // l_DtEndDateTime keep the originals.
                            if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                            {
                                l_DtStartDateTime = p_AppointmentObj.Start;
                                p_AppointmentObj.Start = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Year
                                    , p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month,
                                    p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day
                                    , p_AppointmentObj.Start.Hour, p_AppointmentObj.Start.Minute,
                                    p_AppointmentObj.Start.Second);
                            }
                            if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                            {
                                l_DtEndDateTime = p_AppointmentObj.End;
                                p_AppointmentObj.End = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Year
                                    , p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Month,
                                    p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Day
                                    , p_AppointmentObj.End.Hour, p_AppointmentObj.End.Minute,
                                    p_AppointmentObj.End.Second);
                            }
                            
                        }
                        else
                        {
                            // A non-recurring item keeps its own start and end; unset ones stay at
                            // the MinValue/MaxValue defaults.
                            if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                            {
                                l_DtStartDateTime = p_AppointmentObj.Start;

                            }
                            if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                            {
                                l_DtEndDateTime = p_AppointmentObj.End;

                            }
                        }
                        if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer))
                        {
                            // Only an organizer string containing '@' is kept in l_organizerMail.
                            if (p_AppointmentObj.Organizer.Contains("@"))
                                l_organizerMail = p_AppointmentObj.Organizer;

                        }
                        if (!String.IsNullOrEmpty(p_AppointmentObj.Location))
                        {
                            l_strLocation = p_AppointmentObj.Location;
                        }


                        // This Appointment only carries data into the conversion below. Subject
                        // and organizer are null and the body is still empty at this point, so
                        // those fields are set later on the MapiCalendar. It receives the original
                        // start and end kept above.
                        l_objAppointment = new Appointment(l_strLocation, null, l_strBody, l_DtStartDateTime, l_DtEndDateTime, null, l_mpMailAddressCollection);
                        l_objAppointment.Flags = AppointmentFlags.None;
                        l_mpMailAddressCollection = null;
                        if (p_AppointmentObj.OptionalAttendees != null)
                        {

                            getMailAddressCollection(p_AppointmentObj.OptionalAttendees, string.Empty, (MapiRecipientType)(-1), ref l_mpMailAddressCollection);
                        }
                        // The optional-attendee string is split on ';' and each part is added. A
                        // part that Add rejects is logged and skipped without stopping the rest.
                        // The split is skipped entirely when the string contains the lowercase
                        // word "optional".
                        if (p_AppointmentObj.OptionalAttendees != null && !p_AppointmentObj.OptionalAttendees.Contains("optional"))
                        {
                            string[] OptionalAttendees = p_AppointmentObj.OptionalAttendees.Split(';');
                            foreach (string each in OptionalAttendees)
                            {
                                try
                                {
                                    l_objAppointment.OptionalAttendees.Add(each);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                                }
                            }
                        }

                        // The Appointment becomes a meeting-request alternate view, which is
                        // wrapped in a MailMessage, converted to a MapiMessage and then to a
                        // MapiCalendar. SetAppointmentCalenderMapiFields adjusts the intermediate
                        // MapiMessage before ToMapiMessageItem, so the calendar is built from the
                        // adjusted message. If the converted item is not a MapiCalendar, the cast
                        // throws and the outer catch returns false.
                        message2 = new MailMessage();

                        message2.AddAlternateView(l_objAppointment.RequestApointment());

                        mapiMessage2 = MapiMessage.FromMailMessage(message2);
                        
                        SetAppointmentCalenderMapiFields(p_AppointmentObj, ref mapiMessage2);
                        
                        l_clAppointment = (MapiCalendar)mapiMessage2.ToMapiMessageItem();

                        // SetReccurance receives the calendar by reference after conversion. For
                        // recurring items it also receives p_AppointmentObj with the date-shifted
                        // start and end.
                        SetReccurance(ref l_clAppointment, p_AppointmentObj);

                        l_clAppointment.Subject = p_AppointmentObj.Subject;
                        l_clAppointment.IsAllDay = p_AppointmentObj.AllDayEvent;

                        // Attendees are collected into one MapiCalendarAttendees that is built up
                        // by reference across the To, CC, BCC and optional strings; optional
                        // attendees are added with the CC type. When all four strings are empty,
                        // Attendees ends up null. A failure here is logged and saving continues.
                        try
                        {
                            MapiCalendarAttendees l_objCal = null;


                            // The organizer falls back to the sender address only when no
                            // organizer string is given. Unlike l_organizerMail, the value is
                            // copied whether or not it contains '@'.
                            if (!string.IsNullOrEmpty(p_AppointmentObj.Organizer))
                            {
                                l_clAppointment.Organizer = p_AppointmentObj.Organizer;
                            }
                            else if (!String.IsNullOrEmpty(p_AppointmentObj.SenderEmailAddress))
                            {
                                l_clAppointment.Organizer = p_AppointmentObj.SenderEmailAddress;
                            }

                            if (!string.IsNullOrEmpty(p_AppointmentObj.To))
                            {
                                getCalendarAttendees(p_AppointmentObj.To, MapiRecipientType.MAPI_TO, ref l_objCal);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
                            {
                                getCalendarAttendees(p_AppointmentObj.CC, MapiRecipientType.MAPI_CC, ref l_objCal);
                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
                            {
                                getCalendarAttendees(p_AppointmentObj.BCC, MapiRecipientType.MAPI_BCC, ref l_objCal);



                            }
                            if (!string.IsNullOrEmpty(p_AppointmentObj.OptionalAttendees))
                            {
                                getCalendarAttendees(p_AppointmentObj.OptionalAttendees, MapiRecipientType.MAPI_CC, ref l_objCal);
                            }
                            l_clAppointment.Attendees = l_objCal;
                        }
                        catch (Exception e)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST ==> calendar attendees ", e);
                        }

                        try
                        {

                            // BodyFormat 0, 1 and 2 select plain, HTML and RTF text; any other
                            // value sets no body here. Errors in this block are dropped without
                            // logging.
                            if (p_AppointmentObj.BodyFormat == 0)
                            {
                                l_clAppointment.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);
                                l_strBody = p_AppointmentObj.Body;
                            }
                            if (p_AppointmentObj.BodyFormat == 1)
                            {
                                l_clAppointment.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);

                                l_strBody = p_AppointmentObj.HTMLBody;


                            }
                            if (p_AppointmentObj.BodyFormat == 2)
                            {
                                l_clAppointment.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);

                                l_strBody = p_AppointmentObj.RTFBody;


                            }
                        }
                        catch (Exception)
                        {

                        }
                        try
                        {
                            // If the chosen body was empty, or BodyFormat had another value, the
                            // first non-empty of RTF, HTML and plain text is used instead. For
                            // example, BodyFormat 1 with an empty HTMLBody and a filled Body
                            // writes the plain text, unless RTFBody is also filled, in which case
                            // RTF wins.
                            if (string.IsNullOrEmpty(l_strBody))
                            {
                                if (!string.IsNullOrEmpty(p_AppointmentObj.RTFBody))
                                {
                                    l_clAppointment.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
                                }
                                else if (!string.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
                                    l_clAppointment.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                                else if (!string.IsNullOrEmpty(p_AppointmentObj.Body))
                                    l_clAppointment.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);

                            }
                        }
                        catch (Exception)
                        {

                        }


                        // Location comes from the item, or is an empty string when the item has
                        // none.
                        l_clAppointment.Location = l_strLocation;

                        try
                        {
                            // Categories are split on ';' and each part is trimmed. Empty parts
                            // stay as empty strings, so "Work; Home;" gives "Work", "Home" and "".
                            // A value with no ';' is stored as one untrimmed category.
                            if (!string.IsNullOrEmpty(p_AppointmentObj.Categories))
                            {
                                if (p_AppointmentObj.Categories.Contains(";"))
                                {
                                    string[] categories = p_AppointmentObj.Categories.Split(';');
                                    string[] categ = new string[categories.Length];
                                    for (int cats = 0; cats < categories.Length; cats++)
                                    {
                                        try
                                        {
                                            categ[cats] = categories[cats].Trim();
                                        }
                                        catch (Exception)
                                        {

                                        }

                                    }
                                    l_clAppointment.Categories = categ;
                                }
                                else
                                    l_clAppointment.Categories = new string[] { p_AppointmentObj.Categories };
                            }

                        }
                        catch (Exception e)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                        }

                        try
                        {

                            // Busy codes 0 to 3 map to Free, Tentative, Busy and OutOfOffice. Any
                            // other code leaves the status the conversion produced.
                            switch (p_AppointmentObj.BusyStatus)
                            {
                                case 0:
                                    l_clAppointment.BusyStatus = MapiCalendarBusyStatus.Free;
                                    break;
                                case 1:
                                    l_clAppointment.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                    break;
                                case 2:
                                    l_clAppointment.BusyStatus = MapiCalendarBusyStatus.Busy;
                                    break;
                                case 3:
                                    l_clAppointment.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                    break;

                            }


                        }
                        catch (Exception e)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                        }

                        // Reminder fields are copied only when ReminderSet is true, with
                        // ReminderMinutesBeforeStart becoming ReminderDelta. IsAllDay is assigned
                        // again here with the same value as before. Errors in this block are
                        // dropped.
                        if (p_AppointmentObj.ReminderSet == true)
                        {

                            try
                            {
                                l_clAppointment.IsAllDay = p_AppointmentObj.AllDayEvent;
                                l_clAppointment.ReminderSet = p_AppointmentObj.ReminderSet;
                                l_clAppointment.ReminderDelta = p_AppointmentObj.ReminderMinutesBeforeStart;
                            }
                            catch (Exception)
                            {

                            }
                        }
                        // Sensitivity codes 0 to 3 map to None, Personal, Private and
                        // Confidential. Negative or larger codes leave the converted value.
                        if (p_AppointmentObj.Sensitivity >= 0)
                        {

                            switch (p_AppointmentObj.Sensitivity)
                            {
                                case 0:
                                    l_clAppointment.Sensitivity = MapiSensitivity.None;
                                    break;
                                case 1:
                                    l_clAppointment.Sensitivity = MapiSensitivity.Personal;
                                    break;
                                case 2:
                                    l_clAppointment.Sensitivity = MapiSensitivity.Private;
                                    break;
                                case 3:
                                    l_clAppointment.Sensitivity = MapiSensitivity.Confidential;
                                    break;
                            }
                        }
                        // Only non-recurring items get StartDate and EndDate set directly here.
                        // Recurring items keep what the conversion and SetReccurance produced.
                        if (!p_AppointmentObj.IsRecurring)
                        {

                            if (p_AppointmentObj.Start != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                l_clAppointment.StartDate = p_AppointmentObj.Start;

                            }
                            if (p_AppointmentObj.End != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                l_clAppointment.EndDate = p_AppointmentObj.End;

                            }
                        }

                        // An attachment with a byte array is added from memory, one without it is
                        // read from Attachment_Path, and one with neither is skipped. A failure on
                        // one attachment is logged and the loop moves on to the next.
                        if (p_AppointmentObj.Attachments != null)
                        {
                            foreach (Attachment Attach in p_AppointmentObj.Attachments)
                            {
                                DateTime dt_creationTime = Attach.CreationTime;
                                DateTime dt_lastModified = Attach.LastModificationTime;
                                DateTime dt_LastAccessTime;
                                // Without file metadata, the last-access time stays at new
                                // DateTime(), which equals DateTime.MinValue, so no access-time
                                // property is written.
                                dt_LastAccessTime = new DateTime();
                                if (Attach.FileMetaDataProperties != null)
                                    dt_LastAccessTime = Attach.FileMetaDataProperties.LastAccessTimeDate;
                                try
                                {
                                    if (Attach.AsArray != null)
                                    {
                                        l_clAppointment.Attachments.Add(Attach.FileName, Attach.AsArray);

                                        // Creation, modification and access times are written as
                                        // MAPI properties on the attachment just added, taken as
                                        // the last one in the collection. Each is written only
                                        // when its time is neither MinValue nor MaxValue.
                                        // Attachments read from a path get none of these
                                        // properties.
                                        if (dt_creationTime != DateTime.MinValue && dt_creationTime != DateTime.MaxValue)
                                        {
                                            byte[] updatedPropValueBytes = convertDateTime(dt_creationTime);
                                            MapiProperty prop1 = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, updatedPropValueBytes);
                                            l_clAppointment.Attachments[l_clAppointment.Attachments.Count - 1].SetProperty(prop1);

                                        }
                                        if (dt_lastModified != DateTime.MinValue && dt_lastModified != DateTime.MaxValue)
                                        {
                                            byte[] updatedPropValueBytes = convertDateTime(dt_lastModified);
                                            MapiProperty prop2 = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, updatedPropValueBytes);
                                            l_clAppointment.Attachments[l_clAppointment.Attachments.Count - 1].SetProperty(prop2);

                                        }
                                        if (dt_LastAccessTime != DateTime.MinValue && dt_LastAccessTime != DateTime.MaxValue)
                                        {
                                            byte[] updatedPropValueBytes = convertDateTime(dt_LastAccessTime);
                                            MapiProperty prop3 = new MapiProperty(MapiPropertyTag.PR_LAST_ACCESS_TIME, updatedPropValueBytes);
                                            l_clAppointment.Attachments[l_clAppointment.Attachments.Count - 1].SetProperty(prop3);
                                        }



                                    }
                                    else
                                    {
                                        if (Attach.Attachment_Path != null)
                                        {
                                            byte[] abc = File.ReadAllBytes(Attach.Attachment_Path);
                                            l_clAppointment.Attachments.Add(Attach.FileName, abc);
                                        }
                                    }


                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                                }

                            }
                        }

                        // The folder is switched to IPF.Appointment only for the add and then
                        // restored to the class kept earlier. A failure of either switch is
                        // ignored, so the item is still added.
                        try
                        {
                            l_objFolderInfo.ChangeContainerClass("IPF.Appointment");
                        }
                        catch
                        {
                            // Handle condition where Folder Container class cannot be changed to "IPF.Appointment"
                        }
                        l_objFolderInfo.AddMapiMessageItem(l_clAppointment);
                        try
                        {
                            l_objFolderInfo.ChangeContainerClass(origMessageClass);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure the calendar is disposed and a garbage collection forced, then
                // the error is logged and false returned.
                l_clAppointment?.Dispose();
                l_clAppointment = null;
                GC.Collect();
                m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                return false;
            }
            // True is also returned when the item or the folder is null and nothing was written.
            return true;
        }

        /// <summary>
        /// Chooses the PST for one item in a multipart export and makes it the open store. The PST
        /// and folder name come from the export job title, the item's evidence source file and its
        /// mailbox reader ID. p_objParams.DestinationFolderPath is overwritten with the case data
        /// path that ValidatePath returns.
        /// </summary>
        private void MultiExportProcess(GenericMessageItem p_item, CreateParams p_objParams)
        {
            System.String l_strPSTFilepath = string.Empty;
            System.String l_strCaseData_Path = string.Empty;
            System.String l_strMailBoxId = string.Empty;
            System.String l_evidenceSourceFilePath = string.Empty;
            System.String l_strFolderPath = string.Empty;

            // Only appointments and mail items supply a source path and a mailbox ID. Every other
            // class type leaves both empty, so its name is the job title followed by an
            // underscore.
            switch (p_item.m_objIPMClassType)
            {
                case IPMClassType.IPM_Appointment:

                    AppointmentItem apptItem = (AppointmentItem)p_item;
                    l_evidenceSourceFilePath = apptItem.SourceFilePath;
                    l_strMailBoxId = apptItem.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case IPMClassType.IPM_Contact:
                case IPMClassType.IPM_Post:
                case IPMClassType.IPM_Schedule_Meeting_Request:
                case IPMClassType.IPM_Task_Request:
                case IPMClassType.IPM_Sticky_Note:
                    break;
                case IPMClassType.IPM_Note:

                    Mail mailItem = (Mail)p_item;
                    l_evidenceSourceFilePath = mailItem.SourceFilePath;
                    l_strMailBoxId = mailItem.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                    break;
                case IPMClassType.IPM_Document:
                case IPMClassType.IPM_Activity:
                case IPMClassType.IPM_StickyNote_Voice:
                    break;


            }
            // Fetch the evidence name of the message item
            if (!string.IsNullOrEmpty(l_evidenceSourceFilePath))
            {
                // For example, job title "Case1", source file "box.pst" and mailbox ID "M7" give
                // "Case1_box_M7"; with no source file the name is "Case1_M7".
                l_strFolderPath = m_ExportJobTitle + "_" + Path.GetFileNameWithoutExtension(l_evidenceSourceFilePath) + "_" + l_strMailBoxId;
            }
            else
            {
                l_strFolderPath = m_ExportJobTitle + "_" + l_strMailBoxId;
            }
            ValidatePath(p_objParams.DestinationFolderPath, l_strFolderPath, out l_strPSTFilepath, out l_strCaseData_Path);
            p_objParams.DestinationFolderPath = l_strCaseData_Path;
            // The multipart CSV directory is taken from the first PST path produced and is not
            // changed afterward.
            if (string.IsNullOrEmpty(m_DestinationMutliPartExportCSV) && !string.IsNullOrEmpty(l_strPSTFilepath))
            {
                m_DestinationMutliPartExportCSV = Path.GetDirectoryName(l_strPSTFilepath);
            }
            // A new PST is created when the file does not exist. An existing file is opened only
            // when it differs from m_pstFileName; when it matches, nothing is reopened.
            if (!File.Exists(l_strPSTFilepath))
            {
                // check for the existance of pst manager object
                // which is used across the export process if the object
                // is not disposed then we would encounter the error
                // "PST file is already in use" on subsequent commands
                if (m_ObjPersonalStorage != null)
                {
                    m_ObjPersonalStorage.Dispose();
                    m_ObjPersonalStorage = null;
                }
                CreatePST(l_strPSTFilepath, Mode.Create);
            }
            else
            {
                if(!m_pstFileName.Equals(l_strPSTFilepath))
                {
                    // check for the existance of pst manager object
                    // which is used across the export process if the object
                    // is not disposed then we would encounter the error
                    // "PST file is already in use" on subsequent commands
                    if (m_ObjPersonalStorage != null)
                    {
                        m_ObjPersonalStorage.Dispose();
                        m_ObjPersonalStorage = null;
                    }
                    CreatePST(l_strPSTFilepath, Mode.Open);
                }
            }
            // The mapping key is the full evidence source path, or the mailbox ID when there is
            // none, and the value is the folder name built above. Only the first mapping for a key
            // is kept, and nothing is recorded when the pool is null.
            var l_strFolderName = string.Empty;
            if (!string.IsNullOrEmpty(l_evidenceSourceFilePath))
                l_strFolderName = l_evidenceSourceFilePath;
            else
                l_strFolderName = l_strMailBoxId;

            if (m_mappingPoolForMultiExprt != null && !m_mappingPoolForMultiExprt.ContainsKey(l_strFolderName))
            {
                m_mappingPoolForMultiExprt.Add(l_strFolderName, l_strFolderPath);
            }
        }

        /// <summary>
        /// Reports whether the item's ICSPath loads as an Aspose Appointment: true when Load
        /// succeeds; otherwise the error is logged and false is returned. The loaded appointment is
        /// discarded.
        /// </summary>
        private bool checkForICSFile(AppointmentItem p_AppointmentObj)
        {
            string funcName = "checkForICSFile";
            bool flag = false;
            try
            {
                Appointment l_mAppointment = Appointment.Load(p_AppointmentObj.ICSPath);
                flag = true;
            }
            catch (Exception e)
            {
                flag = false;
                m_objLogFile.LogError("ASPOSEWriter", funcName, e);
            }
            return flag;
        }
        /// <summary>
        /// This Method write Appointment to PST
        /// </summary>
        /// <param name="p_JournalObj"></param>
        /// <param name="p_FolderPath"></param>
        /// <returns></returns>
        private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, String p_FolderPath,
            FolderType p_FolderType, Boolean p_blNew)
        {
            // This overload builds the Aspose Appointment itself, with subject, body, recipients,
            // recurrence and reminder, and writes it through a temporary ICS file rather than
            // through a MapiCalendar. Unlike the first overload, it neither selects nor creates
            // the PST and does not change the folder's container class.
            System.String l_strLocation = string.Empty;
            System.String l_strSubject = string.Empty;
            System.String l_strBody = string.Empty;
            System.String l_organizerMail = string.Empty;
            System.String fileName = null;
            System.String filePath = null;

            DateTime l_DtStartDateTime = DateTime.MinValue;
            DateTime l_DtEndDateTime = DateTime.MaxValue;

            MapiCalendar l_clAppointment = null;
            Appointment l_objAppointment = null;
            FolderInfo l_objFolderInfo = null;
            MapiRecipientCollection l_mpRecipientCollection = new MapiRecipientCollection();
            MailAddressCollection l_mpMailAddressCollection = new MailAddressCollection();

            try
            {
                l_objFolderInfo = createAsposeFolder(p_FolderPath, p_FolderType);

                if (p_AppointmentObj != null && l_objFolderInfo != null)
                {
                    // Start and end are copied only when set; recurrence dates are not applied to
                    // them here.
                    if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                    {
                        l_DtStartDateTime = p_AppointmentObj.Start;
                    }

                    if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                    {
                        l_DtEndDateTime = p_AppointmentObj.End;
                    }

                    // The body is chosen by BodyFormat 0, 1 or 2 as plain, HTML or RTF. Other
                    // values leave it empty, with no fallback to another format.
                    if (p_AppointmentObj.BodyFormat == 0)
                    {
                        l_strBody = p_AppointmentObj.Body;
                    }

                    if (p_AppointmentObj.BodyFormat == 1)
                    {
                        l_strBody = p_AppointmentObj.HTMLBody;
                    }

                    if (p_AppointmentObj.BodyFormat == 2)
                    {
                        l_strBody = p_AppointmentObj.RTFBody;
                    }

                    // Each of To, CC and BCC goes both into the MailAddressCollection for the
                    // Appointment and into the MapiRecipientCollection for the MapiCalendar,
                    // tagged with its recipient type.
                    if (!string.IsNullOrEmpty(p_AppointmentObj.To))
                    {
                        getMailAddressCollection(p_AppointmentObj.To, string.Empty, MapiRecipientType.MAPI_TO, ref l_mpMailAddressCollection);
                        getRecipeintCollection(p_AppointmentObj.To, string.Empty, MapiRecipientType.MAPI_TO, ref l_mpRecipientCollection);

                    }
                    if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
                    {
                        getMailAddressCollection(p_AppointmentObj.CC, string.Empty, MapiRecipientType.MAPI_CC, ref l_mpMailAddressCollection);
                        getRecipeintCollection(p_AppointmentObj.CC, string.Empty, MapiRecipientType.MAPI_CC, ref l_mpRecipientCollection);
                    }

                    if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
                    {
                        getMailAddressCollection(p_AppointmentObj.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref l_mpMailAddressCollection);
                        getRecipeintCollection(p_AppointmentObj.BCC, string.Empty, MapiRecipientType.MAPI_BCC, ref l_mpRecipientCollection);
                    }

                    if (!String.IsNullOrEmpty(p_AppointmentObj.Location))
                    {
                        l_strLocation = p_AppointmentObj.Location;
                    }

                    // The organizer is kept only when it contains '@', since it must form a
                    // MailAddress below.
                    if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer))
                    {
                        if (p_AppointmentObj.Organizer.Contains("@"))
                            l_organizerMail = p_AppointmentObj.Organizer;
                    }

                    // Location and organizer start as empty strings and are only replaced by
                    // non-empty values, so only a null Subject skips building the item. In that
                    // case the method still returns true without writing anything.
                    if (l_strLocation != null && p_AppointmentObj.Subject != null && l_organizerMail != null)
                    {
                        l_clAppointment = new MapiCalendar(l_strLocation, p_AppointmentObj.Subject, l_strBody, l_DtStartDateTime, l_DtEndDateTime, l_organizerMail, l_mpRecipientCollection);

                        if (!String.IsNullOrEmpty(l_organizerMail))
                            l_objAppointment = new Appointment(l_strLocation, p_AppointmentObj.Subject, l_strBody, l_DtStartDateTime, l_DtEndDateTime, new MailAddress(l_organizerMail), l_mpMailAddressCollection);
                        else
                            l_objAppointment = new Appointment(l_strLocation, p_AppointmentObj.Subject, l_strBody, l_DtStartDateTime, l_DtEndDateTime, null, l_mpMailAddressCollection);
                        l_objAppointment.Flags = AppointmentFlags.None;
                        l_mpMailAddressCollection = null;


                        getMailAddressCollection(p_AppointmentObj.OptionalAttendees, string.Empty, (MapiRecipientType)(-1), ref l_mpMailAddressCollection);
                        if (p_AppointmentObj.OptionalAttendees != null)
                        {
                            // Optional attendees are split on ';' and each part is added. Unlike
                            // the first overload, there is no per-entry catch and no check for the
                            // word "optional", so a rejected entry sends control to the outer
                            // catch and the method returns false.
                            string[] OptionalAttendees = p_AppointmentObj.OptionalAttendees.Split(';');
                            foreach (string each in OptionalAttendees)
                                l_objAppointment.OptionalAttendees.Add(each);

                        }

                        // Recurrence is assigned whenever a RecurrenceObject exists, without
                        // checking IsRecurring.
                        if (p_AppointmentObj.RecurrenceObject != null)
                        {
                            AssignRecurrence(p_AppointmentObj, ref l_objAppointment);
                        }

                        // A reminder is added only when ReminderSet is true. It plays a sound when
                        // ReminderPlaySound is true and otherwise displays; only its action is set
                        // here.
                        if (p_AppointmentObj.ReminderSet)
                        {
                            AppointmentReminder l_ObjReminder = new AppointmentReminder();
                            if (p_AppointmentObj.ReminderPlaySound)
                                l_ObjReminder.Action = ReminderAction.Audio;
                            else
                                l_ObjReminder.Action = ReminderAction.Display;
                            l_objAppointment.Reminders.Add(l_ObjReminder);
                        }

                        // The time zone is copied as given, and Summary repeats the subject.
                        l_objAppointment.StartTimeZone = p_AppointmentObj.StartTimeZone;
                        l_objAppointment.Summary = p_AppointmentObj.Subject;
                        bool l_blAddFailed = false;
                        try
                        {
                            // The Appointment is saved as ICS to a uniquely named file in the temp
                            // folder (a GUID in "N" format, 32 hex digits), loaded back and
                            // wrapped as a meeting-request view. The stored message is therefore
                            // built from the ICS form.
                            fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ics");

                            l_objAppointment.Save(fileName,Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                            Appointment mApp = Appointment.Load(fileName);

                            MailMessage message = new MailMessage();

                            message.AddAlternateView(mApp.RequestApointment());

                            MapiMessage mapiMessage = MapiMessage.FromMailMessage(message);

                            if (p_AppointmentObj.Attachments != null)
                            {


                                // Only attachments with a byte array are added; path-only ones are
                                // skipped. An attachment that fails is dropped silently while the
                                // rest continue.
                                foreach (Attachment Attach in p_AppointmentObj.Attachments)
                                {
                                    try
                                    {
                                        if (Attach.AsArray == null)
                                        {
                                            continue;
                                        }
                                        mapiMessage.Attachments.Add(Attach.FileName, Attach.AsArray);
                                    }
                                    catch (Exception e1)
                                    {
                                    }
                                }


                            }
                            // Errors anywhere in this round trip are logged. The item is then
                            // missing from the folder, and the method returns false.
                            l_objFolderInfo.AddMessage(mapiMessage);
                        }
                        catch (Exception e)
                        {
                            m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                            l_blAddFailed = true;
                        }
                        // The temp file is deleted before the failure flag is acted on, so it is
                        // removed whether or not the add succeeded. If the file name was never
                        // set, File.Exists(null) is false and nothing is deleted.
                        try
                        {
                            if (File.Exists(fileName)) File.Delete(fileName);
                        }
                        catch { }
                        if (l_blAddFailed)
                        {
                            return false;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Dispatches on the recurrence pattern to the daily, weekly, monthly or yearly helper that
        /// matches it. A pattern outside these four assigns no recurrence here. Errors are logged
        /// to the shared log.
        /// </summary>
        private static void AssignRecurrence(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
                {
                    case RecType.Day:

                        AssignDailyRec(p_AppointmentObj, ref p_objAppointment);

                        break;
                    case RecType.Week:

                        AssignWeeklyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case RecType.Month:

                        AssignMonthlyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                    case RecType.Year:

                        AssignYearlyRec(p_AppointmentObj, ref p_objAppointment);
                        break;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AssignRecurrence", e);
            }

        }

        /// <summary>
        /// Builds a yearly pattern from the item's Yearly settings and its recurrence start date,
        /// then assigns it as the appointment's recurrence as the last step. A failure anywhere
        /// before that leaves the recurrence untouched, and such errors are dropped without
        /// logging.
        /// </summary>
        private static void AssignYearlyRec(AppointmentItem p_AppointmentObj, ref Appointment p_objAppointment)
        {
            try
            {
                Yearly l_objYear = p_AppointmentObj.RecurrenceObject.YearlyRecurrence;

                YearlyRecurrencePattern l_objYearRecurr = new YearlyRecurrencePattern();
                l_objYearRecurr.EndDate = p_AppointmentObj.RecurrenceObject.RecurrenceEndDate;
                l_objYearRecurr.Interval = l_objYear.Interval;
                l_objYearRecurr.Occurs = l_objYear.Occurrence;
                // The start's weekday gives StartDay, and its month number is cast to StartMonth.
                // For example, a start on Tuesday the 14th of month 3 gives Tuesday and 3.
                l_objYearRecurr.StartDay = (CalendarDay)Enum.Parse(typeof(CalendarDay), p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek.ToString());
                l_objYearRecurr.StartMonth = (CalendarMonth)(p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month);
                // WeekDaysInNumber becomes the start offset unchanged.
                l_objYearRecurr.StartOffset = l_objYear.WeekDaysInNumber;
                // Weeks values First to Fourth and Last map to the matching DayPosition; any other
                // value gives DayPosition.None.
                switch (l_objYear.WeekEnum)
                {
                    case Weeks.First:
                        l_objYearRecurr.StartPosition = DayPosition.First;
                        break;
                    case Weeks.Second:
                        l_objYearRecurr.StartPosition = DayPosition.Second;
                        break;
                    case Weeks.Third:
                        l_objYearRecurr.StartPosition = DayPosition.Third;
                        break;
                    case Weeks.Fourth:
                        l_objYearRecurr.StartPosition = DayPosition.Fourth;
                        break;
                    case Weeks.Last:
                        l_objYearRecurr.StartPosition = DayPosition.Last;
                        break;
                    default:
                        l_objYearRecurr.StartPosition = DayPosition.None;
                        break;
                }
                // The week start is the weekday of the recurrence start date, not a fixed day.
                l_objYearRecurr.WeekStart = p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.DayOfWeek;

                p_objAppointment.Recurrence = l_objYearRecurr;
            }
            catch (Exception e)
            {

            }
        }
        #endregion

    }
}
