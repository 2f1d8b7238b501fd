// Stand-in for Aspose.Email (a commercial library): the calendar, contact, task, journal, note and list items that PSTWriter calls; each keeps what is set on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Calendar.Recurrences;

namespace Aspose.Email.Mapi
{
    public enum MapiCalendarBusyStatus
    {
        Free,
        Tentative,
        Busy,
        OutOfOffice
    }

    [Flags]
    public enum MapiCalendarDayOfWeek
    {
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40
    }

    public enum MapiCalendarRecurrenceEndType
    {
        EndAfterDate,
        EndAfterNOccurrences,
        NeverEnd
    }

    public enum MapiCalendarRecurrencePatternType
    {
        Day,
        Week,
        Month,
        MonthNth
    }

    public enum MapiCalendarRecurrenceCalendarType
    {
        Default
    }

    public enum MapiContactPhotoImageFormat
    {
        Jpeg,
        Bmp,
        Gif,
        Tiff,
        Wmf
    }

    /// <summary>Save formats. This stand-in writes its own plain XML item form for each.</summary>
    public enum ContactSaveFormat
    {
        Msg
    }

    public enum NoteSaveFormat
    {
        Msg
    }

    public enum MapiDistributionListEntryIdType
    {
        Contact
    }

    public enum MapiJournalDocumentStatus
    {
        Unspecified,
        Posted,
        Printed,
        Routed,
        Saved
    }

    public enum MapiJournalFlags
    {
        None,
        HasAttachment
    }

    public enum MapiTaskHistory
    {
        Assigned = 1
    }

    public enum MapiTaskOwnership
    {
        DelegatedTask = 1
    }

    /// <summary>
    /// Only Complete is named here, while Aspose.Email also names the other task states; another
    /// number cast to this type has no name, so its ToString, which MapiTask.WriteDetails writes,
    /// is just the digits.
    /// </summary>
    public enum MapiTaskStatus
    {
        Complete = 2
    }

    /// <summary>The callers only cast numbers to these.</summary>
    public enum MapiContactGender
    {
    }

    public enum MapiTaskMode
    {
    }

    public enum MapiTaskState
    {
    }

    public enum NoteColor
    {
    }

    #region Calendar

    public class MapiCalendarAttendees
    {
        private readonly MapiRecipientCollection m_recipients = new MapiRecipientCollection();

        public MapiRecipientCollection AppointmentRecipients
        {
            get { return m_recipients; }
        }
    }

    public abstract class MapiCalendarRecurrencePattern
    {
        public MapiCalendarRecurrenceCalendarType CalendarType { get; set; }

        public MapiCalendarRecurrencePatternType PatternType { get; set; }

        public MapiCalendarRecurrenceEndType EndType { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public uint OccurrenceCount { get; set; }

        public uint Period { get; set; }
    }

    public class MapiCalendarDailyRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public MapiCalendarDayOfWeek DayOfWeek { get; set; }
    }

    public class MapiCalendarWeeklyRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public MapiCalendarDayOfWeek DayOfWeek { get; set; }

        public DayOfWeek WeekStartDay { get; set; }
    }

    public class MapiCalendarMonthlyRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public uint Day { get; set; }
    }

    public class MapiCalendarMonthlyNthRecurrencePattern : MapiCalendarRecurrencePattern
    {
        public MapiCalendarDayOfWeek DayOfWeek { get; set; }

        public DayPosition Position { get; set; }
    }

    public class MapiCalendarEventRecurrence
    {
        public MapiCalendarRecurrencePattern RecurrencePattern { get; set; }

        public DateTime ClipStart { get; set; }

        public DateTime ClipEnd { get; set; }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        private readonly MapiRecipientCollection m_attendees;

        public MapiCalendar(string p_location, string p_summary, string p_description, DateTime p_startDate, DateTime p_endDate,
            string p_organizer, MapiRecipientCollection p_attendees) : base("IPM.Appointment")
        {
            Location = p_location;
            Subject = p_summary;
            Body = p_description;
            StartDate = p_startDate;
            EndDate = p_endDate;
            Organizer = p_organizer;
            m_attendees = p_attendees ?? new MapiRecipientCollection();
        }

        public string Location { get; set; }

        public string Organizer { get; set; }

        public DateTime StartDate
        {
            get { return GetDate("Start"); }
            set { SetDate("Start", value); }
        }

        public DateTime EndDate
        {
            get { return GetDate("End"); }
            set { SetDate("End", value); }
        }

        public bool IsAllDay { get; set; }

        public bool ReminderSet { get; set; }

        public int ReminderDelta { get; set; }

        public MapiCalendarBusyStatus BusyStatus { get; set; }

        public MapiSensitivity Sensitivity { get; set; }

        public MapiCalendarAttendees Attendees { get; set; }

        public MapiCalendarEventRecurrence Recurrence { get; set; }

        internal override KeyValuePair<string, string> StoredSender
        {
            get { return new KeyValuePair<string, string>(null, Organizer); }
        }

        internal override IEnumerable<MapiRecipient> StoredRecipients
        {
            get { return Attendees == null ? m_attendees : m_attendees.Concat(Attendees.AppointmentRecipients); }
        }

        /// <summary>
        /// Only the location and the recurrence pattern type are added here. IsAllDay, ReminderSet,
        /// ReminderDelta, BusyStatus and Sensitivity are kept on the object but never written, so
        /// they are lost when the store writes the item, unlike Aspose.Email, which stores them as
        /// properties of the appointment.
        /// </summary>
        internal override void WriteDetails(XElement p_item)
        {
            p_item.Add(new XElement("Location", Clean(Location)));
            if (Recurrence != null && Recurrence.RecurrencePattern != null)
                p_item.Add(new XElement("Recurrence", Recurrence.RecurrencePattern.PatternType.ToString()));
        }
    }

    #endregion

    #region Contact

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
        public string DisplayNamePrefix { get; set; }
        public string FileUnder { get; set; }
        public uint FileUnderID { get; set; }
        public string Generation { get; set; }
        public string GivenName { get; set; }
        public string Initials { get; set; }
        public string MiddleName { get; set; }
        public string Nickname { get; set; }
        public string Surname { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public string AddressType { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string OriginalDisplayName { get; set; }
        public string FaxNumber { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        private readonly MapiContactElectronicAddress m_default = new MapiContactElectronicAddress();
        private readonly MapiContactElectronicAddress m_email1 = new MapiContactElectronicAddress();
        private readonly MapiContactElectronicAddress m_email2 = new MapiContactElectronicAddress();
        private readonly MapiContactElectronicAddress m_email3 = new MapiContactElectronicAddress();
        private readonly MapiContactElectronicAddress m_businessFax = new MapiContactElectronicAddress();
        private readonly MapiContactElectronicAddress m_homeFax = new MapiContactElectronicAddress();

        public MapiContactElectronicAddress DefaultEmailAddress { get { return m_default; } }
        public MapiContactElectronicAddress Email1 { get { return m_email1; } }
        public MapiContactElectronicAddress Email2 { get { return m_email2; } }
        public MapiContactElectronicAddress Email3 { get { return m_email3; } }
        public MapiContactElectronicAddress BusinessFax { get { return m_businessFax; } }
        public MapiContactElectronicAddress HomeFax { get { return m_homeFax; } }
    }

    public class MapiContactEventPropertySet
    {
        public DateTime Birthday { get; set; }
        public DateTime WeddingAnniversary { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public string Account { get; set; }
        public string BusinessHomePage { get; set; }
        public string ComputerNetworkName { get; set; }
        public string CustomerId { get; set; }
        public string FreeBusyLocation { get; set; }
        public string FtpSite { get; set; }
        public MapiContactGender Gender { get; set; }
        public string GovernmentIdNumber { get; set; }
        public string Hobbies { get; set; }
        public string Html { get; set; }
        public string InstantMessagingAddress { get; set; }
        public string Language { get; set; }
        public string Location { get; set; }
        public string Notes { get; set; }
        public string OrganizationalIdNumber { get; set; }
        public string PersonalHomePage { get; set; }
        public string ReferredByName { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostOfficeBox { get; set; }
        public string PostalCode { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        private readonly MapiContactPhysicalAddress m_home = new MapiContactPhysicalAddress();
        private readonly MapiContactPhysicalAddress m_other = new MapiContactPhysicalAddress();
        private readonly MapiContactPhysicalAddress m_work = new MapiContactPhysicalAddress();

        public MapiContactPhysicalAddress HomeAddress { get { return m_home; } }
        public MapiContactPhysicalAddress OtherAddress { get { return m_other; } }
        public MapiContactPhysicalAddress WorkAddress { get { return m_work; } }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string Assistant { get; set; }
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactPhoto
    {
        public MapiContactPhoto(byte[] p_data, MapiContactPhotoImageFormat p_format)
        {
            Data = p_data;
            Format = p_format;
        }

        internal byte[] Data { get; private set; }

        internal MapiContactPhotoImageFormat Format { get; private set; }
    }

    public class MapiContact : MapiMessageItemBase
    {
        private readonly MapiContactElectronicAddressPropertySet m_electronicAddresses = new MapiContactElectronicAddressPropertySet();
        private readonly MapiContactEventPropertySet m_events = new MapiContactEventPropertySet();
        private readonly MapiContactPersonalInfoPropertySet m_personalInfo = new MapiContactPersonalInfoPropertySet();
        private readonly MapiContactPhysicalAddressPropertySet m_physicalAddresses = new MapiContactPhysicalAddressPropertySet();
        private readonly MapiContactProfessionalPropertySet m_professionalInfo = new MapiContactProfessionalPropertySet();
        private readonly MapiContactTelephonePropertySet m_telephones = new MapiContactTelephonePropertySet();

        public MapiContact() : base("IPM.Contact")
        {
            NameInfo = new MapiContactNamePropertySet();
        }

        public MapiContact(string p_displayName, string p_email) : this()
        {
            NameInfo.DisplayName = p_displayName;
            m_electronicAddresses.Email1.DisplayName = p_displayName;
            m_electronicAddresses.Email1.EmailAddress = p_email;
        }

        public MapiContactNamePropertySet NameInfo { get; set; }

        public MapiContactPhoto Photo { get; set; }

        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get { return m_electronicAddresses; } }

        public MapiContactEventPropertySet Events { get { return m_events; } }

        public MapiContactPersonalInfoPropertySet PersonalInfo { get { return m_personalInfo; } }

        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get { return m_physicalAddresses; } }

        public MapiContactProfessionalPropertySet ProfessionalInfo { get { return m_professionalInfo; } }

        public MapiContactTelephonePropertySet Telephones { get { return m_telephones; } }

        /// <summary>Reads the name, e-mail addresses, phones, company, title and note of a vCard file.</summary>
        public static MapiContact FromVCard(string p_filePath)
        {
            MapiContact l_contact = new MapiContact();
            List<string> l_lines = new List<string>();
            foreach (string l_line in File.ReadAllLines(p_filePath))
            {
                // A line that starts with a space or tab continues the previous one.
                if ((l_line.StartsWith(" ") || l_line.StartsWith("\t")) && l_lines.Count > 0)
                    l_lines[l_lines.Count - 1] += l_line.Substring(1);
                else
                    l_lines.Add(l_line);
            }
            int l_emails = 0;
            foreach (string l_line in l_lines)
            {
                int l_colon = l_line.IndexOf(':');
                if (l_colon <= 0)
                    continue;
                string[] l_head = l_line.Substring(0, l_colon).ToUpperInvariant().Split(';');
                string l_value = l_line.Substring(l_colon + 1).Replace("\\n", "\n").Replace("\\,", ",").Replace("\\;", ";");
                switch (l_head[0])
                {
                    case "FN":
                        l_contact.NameInfo.DisplayName = l_value;
                        break;
                    case "N":
                        string[] l_parts = l_line.Substring(l_colon + 1).Split(';');
                        l_contact.NameInfo.Surname = l_parts[0];
                        if (l_parts.Length > 1) l_contact.NameInfo.GivenName = l_parts[1];
                        if (l_parts.Length > 2) l_contact.NameInfo.MiddleName = l_parts[2];
                        break;
                    case "EMAIL":
                        MapiContactElectronicAddress l_email = l_emails == 0 ? l_contact.ElectronicAddresses.Email1
                            : l_emails == 1 ? l_contact.ElectronicAddresses.Email2 : l_contact.ElectronicAddresses.Email3;
                        if (l_emails++ < 3)
                            l_email.EmailAddress = l_value;
                        break;
                    case "TEL":
                        string l_types = string.Join(";", l_head);
                        if (l_types.Contains("CELL"))
                            l_contact.Telephones.MobileTelephoneNumber = l_value;
                        else if (l_types.Contains("HOME"))
                            l_contact.Telephones.HomeTelephoneNumber = l_value;
                        else
                            l_contact.Telephones.BusinessTelephoneNumber = l_value;
                        break;
                    case "ORG":
                        l_contact.ProfessionalInfo.CompanyName = l_value.Split(';')[0];
                        break;
                    case "TITLE":
                        l_contact.ProfessionalInfo.Title = l_value;
                        break;
                    case "NOTE":
                        l_contact.Body = l_value;
                        break;
                }
            }
            return l_contact;
        }

        /// <summary>Writes the contact in the store's plain XML item form (not MSG).</summary>
        public void Save(Stream p_stream, ContactSaveFormat p_format)
        {
            WriteTo(p_stream);
        }

        internal override KeyValuePair<string, string> StoredSender
        {
            get { return new KeyValuePair<string, string>(NameInfo == null ? null : NameInfo.DisplayName, m_electronicAddresses.Email1.EmailAddress); }
        }

        /// <summary>
        /// Beyond what the base writes, only the second and third e-mail addresses, the company and
        /// the birthday reach the XML. Name parts, telephones, physical addresses, personal info,
        /// the anniversary and the photo are kept on the object but dropped when it is saved,
        /// whereas an Aspose.Email contact written as MSG holds them as properties.
        /// </summary>
        internal override void WriteDetails(XElement p_item)
        {
            if (string.IsNullOrEmpty(Subject) && NameInfo != null)
                p_item.Element("Subject").Value = Clean(NameInfo.DisplayName) ?? "";
            foreach (MapiContactElectronicAddress l_email in new[] { m_electronicAddresses.Email2, m_electronicAddresses.Email3 })
                if (!string.IsNullOrEmpty(l_email.EmailAddress))
                    p_item.Add(Address("Email", null, l_email.DisplayName, l_email.EmailAddress));
            if (!string.IsNullOrEmpty(m_professionalInfo.CompanyName))
                p_item.Add(new XElement("Company", Clean(m_professionalInfo.CompanyName)));
            if (m_events.Birthday != DateTime.MinValue)
                p_item.Add(new XElement("Date", new XAttribute("kind", "Birthday"), m_events.Birthday.ToUniversalTime()));
        }
    }

    #endregion

    #region Distribution list

    public class MapiDistributionListMember
    {
        public MapiDistributionListMember(string p_displayName, string p_email)
        {
            DisplayName = p_displayName;
            EmailAddress = p_email;
        }

        internal string DisplayName { get; private set; }

        internal string EmailAddress { get; private set; }

        public string AddressType { get; set; }

        public byte[] EntryId { get; set; }

        public MapiDistributionListEntryIdType EntryIdType { get; set; }
    }

    public class MapiDistributionListMemberCollection : List<MapiDistributionListMember>
    {
    }

    public class MapiDistributionList : MapiMessageItemBase
    {
        private readonly MapiDistributionListMemberCollection m_members;

        public MapiDistributionList(string p_displayName, MapiDistributionListMemberCollection p_members) : base("IPM.DistList")
        {
            Subject = p_displayName;
            m_members = p_members ?? new MapiDistributionListMemberCollection();
        }

        internal override IEnumerable<MapiRecipient> StoredRecipients
        {
            get { return m_members.Select(m => new MapiRecipient(m.EmailAddress, m.DisplayName, MapiRecipientType.MAPI_TO)); }
        }
    }

    #endregion

    #region Journal, note, task

    public class MapiJournal : MapiMessageItemBase
    {
        public MapiJournal() : base("IPM.Activity")
        {
        }

        public string Description { get; set; }

        public string[] Companies { get; set; }

        public DateTime StartTime
        {
            get { return GetDate("Start"); }
            set { SetDate("Start", value); }
        }

        public DateTime EndTime
        {
            get { return GetDate("End"); }
            set { SetDate("End", value); }
        }

        public MapiJournalDocumentStatus DocumentStatus { get; set; }

        public MapiJournalFlags Flags { get; set; }

        /// <summary>
        /// Only the description is added; the companies, document status and flags stay on the
        /// object and are not written, unlike Aspose.Email, which stores them with the journal
        /// item.
        /// </summary>
        internal override void WriteDetails(XElement p_item)
        {
            if (Description != null)
                p_item.Add(new XElement("Description", Clean(Description)));
        }
    }

    /// <summary>
    /// No WriteDetails override here, so Color, Height and Width are kept but never written; a
    /// saved note carries only the base fields, unlike an Aspose.Email MSG note, which stores them.
    /// </summary>
    public class MapiNote : MapiMessageItemBase
    {
        public MapiNote() : base("IPM.StickyNote")
        {
        }

        public NoteColor Color { get; set; }

        public DateTime CreationDate
        {
            get { return GetDate("Created"); }
            set { SetDate("Created", value); }
        }

        public int Height { get; set; }

        public int Width { get; set; }

        /// <summary>Writes the note in the store's plain XML item form (not MSG).</summary>
        public void Save(Stream p_stream, NoteSaveFormat p_format)
        {
            WriteTo(p_stream);
        }
    }

    public class MapiTaskUsers
    {
        private readonly MapiContactElectronicAddress m_assigner = new MapiContactElectronicAddress();
        private readonly MapiRecipientCollection m_attendees = new MapiRecipientCollection();

        public string Owner { get; set; }

        public string Delegator { get; set; }

        public MapiTaskOwnership Ownership { get; set; }

        public MapiContactElectronicAddress Assigner { get { return m_assigner; } }

        public MapiRecipientCollection Attendees { get { return m_attendees; } }
    }

    public class MapiTask : MapiMessageItemBase
    {
        private readonly MapiTaskUsers m_users = new MapiTaskUsers();

        public MapiTask() : base("IPM.Task")
        {
        }

        public MapiTask(string p_subject, string p_body, DateTime p_startDate, DateTime p_dueDate) : this()
        {
            Subject = p_subject;
            Body = p_body;
            StartDate = p_startDate;
            DueDate = p_dueDate;
        }

        public DateTime StartDate
        {
            get { return GetDate("Start"); }
            set { SetDate("Start", value); }
        }

        public DateTime DueDate
        {
            get { return GetDate("Due"); }
            set { SetDate("Due", value); }
        }

        public DateTime DateCompleted
        {
            get { return GetDate("Completed"); }
            set { SetDate("Completed", value); }
        }

        public DateTime ReminderTime
        {
            get { return GetDate("Reminder"); }
            set { SetDate("Reminder", value); }
        }

        public bool ReminderSet { get; set; }

        public double PercentComplete { get; set; }

        public int ActualEffort { get; set; }

        public int EstimatedEffort { get; set; }

        public string ReminderFileParameter { get; set; }

        public MapiTaskHistory History { get; set; }

        public MapiTaskMode Mode { get; set; }

        public MapiTaskState State { get; set; }

        public MapiTaskStatus Status { get; set; }

        public MapiCalendarRecurrencePattern Recurrence { get; set; }

        public MapiTaskUsers Users { get { return m_users; } }

        internal override KeyValuePair<string, string> StoredSender
        {
            get { return new KeyValuePair<string, string>(m_users.Assigner.DisplayName ?? m_users.Owner, m_users.Assigner.EmailAddress); }
        }

        internal override IEnumerable<MapiRecipient> StoredRecipients
        {
            get { return m_users.Attendees; }
        }

        /// <summary>
        /// Only the status and the percentage are added; the dates reach the item through the
        /// base's date table. Reminder flag, effort, history, ownership, users other than attendees
        /// and the recurrence are kept but never written, unlike Aspose.Email, which stores them as
        /// task properties.
        /// </summary>
        internal override void WriteDetails(XElement p_item)
        {
            p_item.Add(new XElement("Status", Status.ToString()), new XElement("PercentComplete", PercentComplete));
        }
    }

    #endregion
}
