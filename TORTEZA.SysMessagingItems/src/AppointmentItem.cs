/*
 * Holds one calendar appointment, as a reader raises it through eventCalendarFound or returns it
 * from IReader2.GetCalendar. As a GenericMessageItem it can go to a writer in CreateParams. The
 * body may sit in the plain, HTML and RTF fields at once, with BodyFormat naming the one in use.
 */
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        public AppointmentID Appointment_ID;
        public string SourceFilePath;
        /// <summary>The appointment as an iCalendar file, when the reader saved one.</summary>
        public string ICSPath;

        public string Subject;
        public string Location;
        public string Body;
        public string HTMLBody;
        public string RTFBody;
        /// <summary>0 plain text, 1 HTML, 2 RTF (see BodyFormat).</summary>
        public int BodyFormat;
        public string Categories;

        public string Organizer;
        public string To;
        public string CC;
        public string BCC;
        public string OptionalAttendees;
        public string SenderEmailAddress;

        /// <summary>
        /// DateTime fields cannot be null, so one that a reader leaves unset holds
        /// DateTime.MinValue, the value the mail code treats as no date.
        /// </summary>
        public DateTime Start;
        public DateTime End;
        public string StartTimeZone;
        public bool AllDayEvent;
        public DateTime SentOn;
        public DateTime ReceivedTime;
        public DateTime CreationTime;
        public DateTime LastModificationTime;

        /// <summary>
        /// These are plain ints, with no enum here to bound their values.
        /// </summary>
        public int BusyStatus;
        public int Sensitivity;
        public int Importance;
        public int Size;

        public bool ReminderSet;
        public int ReminderMinutesBeforeStart;
        public DateTime ReminderTime;
        public bool ReminderPlaySound;

        public bool IsRecurring;
        public RecurringAppointment RecurrenceObject;

        public string MD5;
        public string SHA1;

        /// <summary>The appointment's attachments, each an Attachment.</summary>
        public ArrayList Attachments;
    }
}
