namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The kind of items a folder holds. The parts of the program spell the same kind in several
    /// ways; each spelling is declared here as a name of the one value. Names that appear side by
    /// side as separate cases of one switch keep separate values.
    /// </summary>
    public enum FolderType
    {
        Mail = 0,
        MAIL = Mail,
        Mails = Mail,
        EMAIL = Mail,
        FOLDER_MAIL = Mail,
        MailType = Mail,
        IPM_NOTE = Mail,
        Inbox = Mail,

        Calendar = 1,
        CALENDAR = Calendar,
        FOLDER_CALENDAR = Calendar,
        Appointment = Calendar,
        Appoinment = Calendar,
        IPM_APPOINTMENT = Calendar,
        Meetings = Calendar,

        Contact = 2,
        Contacts = Contact,
        CONTACT = Contact,
        FOLDER_CONTACTS = Contact,
        IPM_CONTACT = Contact,

        Task = 3,
        Tasks = Task,
        TASKS = Task,
        FOLDER_TASKS = Task,
        IPM_TASK = Task,

        StickyNote = 4,
        Notes = StickyNote,
        NOTE = StickyNote,
        FOLDER_NOTES = StickyNote,
        IPM_STICKYNOTE = StickyNote,

        Journal = 5,
        Journals = Journal,
        JOURNAL = Journal,
        FOLDER_JOURNAL = Journal,
        IPM_ACTIVITY = Journal,

        Unknown = 6,
        FOLDER_UNKNOWN = Unknown,
        NA = Unknown,

        Other = 7,
        OutBox = 8,
        FOLDER_SENT_ITEMS = 9,
        AddressBook = 10,
        GALContact = AddressBook,
        AssociatedContact = 11,
        Note = 12
    }

    /// <summary>
    /// The folder type that an ID marks on its folder, under the name the journal IDs use.
    /// </summary>
    public static class iFolderType
    {
        public const FolderType Journals = FolderType.Journal;
    }

    /// <summary>
    /// The class of a message item (IPM.Note, IPM.Appointment ...), spelt in several ways by the
    /// parts of the program; each spelling is a name of the one value.
    /// </summary>
    public enum IPMClassType
    {
        Mail = 0,
        IPM_Note = Mail,
        IPM_NOTE = Mail,
        Note = Mail,

        Appointment = 1,
        Appoinment = Appointment,
        IPM_Appointment = Appointment,
        IPM_APPOINTMENT = Appointment,

        Contact = 2,
        IPM_Contact = Contact,
        IPM_CONTACT = Contact,

        DistList = 3,
        DistributionList = DistList,
        IPM_DISTLIST = DistList,

        Task = 4,
        IPM_TASK = Task,

        IPM_Sticky_Note = 5,
        IPM_STICKYNOTE = IPM_Sticky_Note,

        Journal = 6,
        IPM_Activity = Journal,
        IPM_ACTIVITY = Journal,

        IPM_Post = 7,
        IPM_Schedule_Meeting_Request = 8,
        IPM_Task_Request = 9,
        IPM_Document = 10,
        IPM_StickyNote_Voice = 11,
        Press = 12,
        Request = 13,
        PCFolder = 14
    }

    /// <summary>How often a recurring item repeats.</summary>
    public enum RecType
    {
        Daily = 0,
        RecDaily = Daily,
        Day = Daily,

        Weekly = 1,
        RecWeekly = Weekly,
        Week = Weekly,

        Monthly = 2,
        RecMonthly = Monthly,
        Month = Monthly,

        Yearly = 3,
        RecYearly = Yearly,
        Year = Yearly,

        MonthNth = 4
    }

    /// <summary>Whether a monthly or yearly pattern falls on a date or on the nth weekday.</summary>
    public enum RecSubType
    {
        rsDayOfMonth = 0,
        YearlyDate = rsDayOfMonth,
        MonthlyDate = rsDayOfMonth,
        Day = rsDayOfMonth,

        rsNthOfEachMonth = 1,
        YearlyDay = rsNthOfEachMonth,
        MonthlyDay = rsNthOfEachMonth,
        Week = rsNthOfEachMonth
    }

    /// <summary>Which week of the month a pattern falls in.</summary>
    public enum Weeks
    {
        First = 1,
        FIRST = First,
        wFirst = First,

        Second = 2,
        SCOND = Second,
        wSecond = Second,

        Third = 3,
        THIRD = Third,
        wThird = Third,

        Fourth = 4,
        FOURTH = Fourth,
        wFourth = Fourth,

        Last = 5,
        LAST = Last,
        wLast = Last
    }

    /// <summary>Which day a monthly or yearly pattern falls on.</summary>
    public enum WeekDays
    {
        AnyDay = 0,
        wdAnyDay = AnyDay,
        Day = AnyDay,

        Sunday = 1,
        wdSunday = Sunday,
        SundayFirst = Sunday,

        Monday = 2,
        wdMonday = Monday,
        MondayFirst = Monday,

        Tuesday = 3,
        wdTuesday = Tuesday,
        TuesdayFirst = Tuesday,

        Wednesday = 4,
        wdWednesday = Wednesday,
        WednesdayFirst = Wednesday,

        Thursday = 5,
        wdThursday = Thursday,
        ThursdayFirst = Thursday,

        Friday = 6,
        wdFriday = Friday,
        FridayFirst = Friday,

        Saturday = 7,
        wdSaturday = Saturday,
        SaturdayFirst = Saturday,

        Weekday = 8,
        wdWeekDay = Weekday,
        DayofWeek = Weekday,

        Weekend = 9,
        wdWeekEnd = Weekend,
        weekend_day = Weekend
    }

    /// <summary>The sensitivity of an item, as the int it is stored in.</summary>
    public enum OlSensitivity
    {
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2,
        olConfidential = 3
    }

    /// <summary>How an appointment shows the owner's time, as the int it is stored in.</summary>
    public enum OlBusyStatus
    {
        olFree = 0,
        olTentative = 1,
        olBusy = 2,
        olOutOfOffice = 3
    }

    /// <summary>
    /// The body formats an item's int BodyFormat holds (0 plain text, 1 HTML, 2 RTF). Constants
    /// rather than an enum, because the same field is also compared with the plain numbers.
    /// </summary>
    public static class BodyFormat
    {
        public const int Text = 0;
        public const int Html = 1;
        public const int Rtf = 2;
        public const int olFormatPlain = Text;
        public const int olFormatHTML = Html;
        public const int olFormatRichText = Rtf;
    }

    /// <summary>The same body formats under the names one writer uses.</summary>
    public static class OLBodyFormat
    {
        public const int OLFormatPlain = BodyFormat.Text;
        public const int OLFormatHTML = BodyFormat.Html;
        public const int OLFormatRichText = BodyFormat.Rtf;
    }
}
