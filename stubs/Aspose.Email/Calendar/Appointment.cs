// Stand-in for Aspose.Email (a commercial library): the appointment and recurrence types that PSTWriter calls; appointments are saved to and read from plain iCalendar text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Calendar.Recurrences;

namespace Aspose.Email.Calendar
{
    public enum AppointmentFlags
    {
        None
    }

    public enum AppointmentSaveFormat
    {
        Ics
    }

    public enum ReminderAction
    {
        Audio,
        Display,
        Email
    }

    public class ReminderDuration
    {
        public ReminderDuration(TimeSpan p_before)
        {
            Before = p_before;
        }

        internal TimeSpan Before { get; private set; }
    }

    public class AppointmentReminder
    {
        public ReminderAction Action { get; set; }

        public ReminderDuration Duration { get; set; }
    }

    public class AppointmentReminderCollection : List<AppointmentReminder>
    {
    }

    /// <summary>A meeting: where, what, when, who organises it and who attends.</summary>
    public class Appointment
    {
        private readonly MailAddressCollection m_optionalAttendees = new MailAddressCollection();
        private readonly AppointmentReminderCollection m_reminders = new AppointmentReminderCollection();

        public Appointment(string p_location, string p_summary, string p_description, DateTime p_startDate, DateTime p_endDate,
            MailAddress p_organizer, MailAddressCollection p_attendees)
        {
            Location = p_location;
            Summary = p_summary;
            Description = p_description;
            StartDate = p_startDate;
            EndDate = p_endDate;
            Organizer = p_organizer;
            Attendees = p_attendees ?? new MailAddressCollection();
        }

        internal string Location { get; private set; }

        internal string Description { get; private set; }

        internal DateTime StartDate { get; private set; }

        internal DateTime EndDate { get; private set; }

        internal MailAddress Organizer { get; private set; }

        internal MailAddressCollection Attendees { get; private set; }

        public string Summary { get; set; }

        public string StartTimeZone { get; set; }

        public AppointmentFlags Flags { get; set; }

        public RecurrencePattern Recurrence { get; set; }

        public MailAddressCollection OptionalAttendees
        {
            get { return m_optionalAttendees; }
        }

        public AppointmentReminderCollection Reminders
        {
            get { return m_reminders; }
        }

        /// <summary>The meeting request as a text/calendar view of a message.</summary>
        public AlternateView RequestApointment()
        {
            AlternateView l_view = AlternateView.CreateAlternateViewFromString(ToIcs("REQUEST"), null, "text/calendar");
            l_view.Appointment = this;
            return l_view;
        }

        /// <summary>
        /// The format argument is ignored, and this stub always writes UTF-8 iCalendar text.
        /// Aspose.Email's AppointmentSaveFormat also offers an Outlook .msg form.
        /// </summary>
        public void Save(string p_filePath, AppointmentSaveFormat p_format)
        {
            File.WriteAllText(p_filePath, ToIcs(null), Encoding.UTF8);
        }

        /// <summary>Reads the first event of an iCalendar file.</summary>
        public static Appointment Load(string p_filePath)
        {
            // This stub keeps only LOCATION, SUMMARY, DESCRIPTION, DTSTART, DTEND, ORGANIZER and
            // ATTENDEE from the first VEVENT, while Aspose.Email also loads recurrence and
            // reminders. Parameters such as TZID are dropped, so "DTSTART;TZID=X:20240101T090000"
            // becomes an unspecified-kind 09:00, not a time in zone X.
            Dictionary<string, string> l_values = new Dictionary<string, string>();
            MailAddressCollection l_required = new MailAddressCollection();
            MailAddressCollection l_optional = new MailAddressCollection();
            bool l_inEvent = false;
            foreach (string l_line in Unfold(File.ReadAllLines(p_filePath)))
            {
                if (l_line == "BEGIN:VEVENT") { l_inEvent = true; continue; }
                if (l_line == "END:VEVENT") break;
                int l_colon = l_line.IndexOf(':');
                if (!l_inEvent || l_colon <= 0)
                    continue;
                string l_head = l_line.Substring(0, l_colon).ToUpperInvariant();
                string l_name = l_head.Split(';')[0];
                string l_value = Unescape(l_line.Substring(l_colon + 1));
                if (l_name == "ATTENDEE")
                    (l_head.Contains("ROLE=OPT-PARTICIPANT") ? l_optional : l_required).Add(new MailAddress(StripMailTo(l_value), true));
                else if (!l_values.ContainsKey(l_name))
                    l_values[l_name] = l_value;
            }
            string l_organizer;
            Appointment l_appointment = new Appointment(Value(l_values, "LOCATION"), Value(l_values, "SUMMARY"), Value(l_values, "DESCRIPTION"),
                ParseTime(Value(l_values, "DTSTART")), ParseTime(Value(l_values, "DTEND")),
                l_values.TryGetValue("ORGANIZER", out l_organizer) ? new MailAddress(StripMailTo(l_organizer), true) : null, l_required);
            l_appointment.m_optionalAttendees.AddRange(l_optional);
            return l_appointment;
        }

        /// <summary>
        /// Only the fields passed to the constructor plus Summary and the optional attendees are
        /// written, with times in UTC. Unlike Aspose.Email, which writes Recurrence as an RRULE and
        /// Reminders as VALARM blocks, this stub leaves out Recurrence, Reminders and
        /// StartTimeZone.
        /// </summary>
        private string ToIcs(string p_method)
        {
            StringBuilder l_ics = new StringBuilder();
            l_ics.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Aspose.Email stand-in//EN\r\n");
            if (p_method != null)
                l_ics.Append("METHOD:" + p_method + "\r\n");
            l_ics.Append("BEGIN:VEVENT\r\n");
            l_ics.Append("SUMMARY:" + Escape(Summary) + "\r\n");
            l_ics.Append("LOCATION:" + Escape(Location) + "\r\n");
            l_ics.Append("DESCRIPTION:" + Escape(Description) + "\r\n");
            l_ics.Append("DTSTART:" + FormatTime(StartDate) + "\r\n");
            l_ics.Append("DTEND:" + FormatTime(EndDate) + "\r\n");
            if (Organizer != null && !string.IsNullOrEmpty(Organizer.Address))
                l_ics.Append("ORGANIZER:mailto:" + Organizer.Address + "\r\n");
            foreach (MailAddress l_attendee in Attendees.Where(a => a != null))
                l_ics.Append("ATTENDEE;ROLE=REQ-PARTICIPANT:mailto:" + l_attendee.Address + "\r\n");
            foreach (MailAddress l_attendee in m_optionalAttendees.Where(a => a != null))
                l_ics.Append("ATTENDEE;ROLE=OPT-PARTICIPANT:mailto:" + l_attendee.Address + "\r\n");
            l_ics.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return l_ics.ToString();
        }

        private static IEnumerable<string> Unfold(string[] p_lines)
        {
            List<string> l_lines = new List<string>();
            foreach (string l_line in p_lines)
            {
                if ((l_line.StartsWith(" ") || l_line.StartsWith("\t")) && l_lines.Count > 0)
                    l_lines[l_lines.Count - 1] += l_line.Substring(1);
                else
                    l_lines.Add(l_line);
            }
            return l_lines;
        }

        private static string Value(Dictionary<string, string> p_values, string p_name)
        {
            string l_value;
            return p_values.TryGetValue(p_name, out l_value) ? l_value : null;
        }

        private static string StripMailTo(string p_value)
        {
            return p_value.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? p_value.Substring(7) : p_value;
        }

        private static string Escape(string p_text)
        {
            return (p_text ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        private static string Unescape(string p_text)
        {
            return p_text.Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\;", ";").Replace("\\,", ",").Replace("\\\\", "\\");
        }

        private static string FormatTime(DateTime p_time)
        {
            return p_time.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        private static DateTime ParseTime(string p_text)
        {
            DateTime l_time;
            if (p_text == null)
                return DateTime.MinValue;
            if (p_text.EndsWith("Z") && DateTime.TryParseExact(p_text, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out l_time))
                return l_time;
            if (DateTime.TryParseExact(p_text, new[] { "yyyyMMdd'T'HHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out l_time))
                return l_time;
            return DateTime.MinValue;
        }
    }
}

namespace Aspose.Email.Calendar.Recurrences
{
    public enum CalendarDay
    {
        None,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }

    /// <summary>The callers only cast month numbers to it.</summary>
    public enum CalendarMonth
    {
    }

    public enum DayPosition
    {
        None,
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    public abstract class RecurrencePattern
    {
        public DateTime EndDate { get; set; }

        public int Interval { get; set; }

        public int Occurs { get; set; }
    }

    public class DailyRecurrencePattern : RecurrencePattern
    {
        public DailyRecurrencePattern(DateTime p_endDate, int p_interval)
        {
            EndDate = p_endDate;
            Interval = p_interval;
        }

        public CalendarDay WeekStart { get; set; }
    }

    public class WeeklyRecurrencePattern : RecurrencePattern
    {
        public WeeklyRecurrencePattern(DateTime p_endDate, int p_interval)
        {
            EndDate = p_endDate;
            Interval = p_interval;
        }

        public CalendarDay[] StartDays { get; set; }

        public CalendarDay WeekStart { get; set; }
    }

    public class MonthlyRecurrencePattern : RecurrencePattern
    {
        public CalendarDay StartDay { get; set; }

        public int StartOffset { get; set; }

        public DayPosition StartPosition { get; set; }

        public CalendarDay WeekStart { get; set; }
    }

    public class YearlyRecurrencePattern : RecurrencePattern
    {
        public CalendarDay StartDay { get; set; }

        public CalendarMonth StartMonth { get; set; }

        public int StartOffset { get; set; }

        public DayPosition StartPosition { get; set; }

        public DayOfWeek WeekStart { get; set; }
    }
}
