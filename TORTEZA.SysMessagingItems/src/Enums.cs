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
        EMAIL = Mail,
        FOLDER_MAIL = Mail,
        MailType = Mail,
        Inbox = Mail,

        Calendar = 1,
        CALENDAR = Calendar,
        FOLDER_CALENDAR = Calendar,
        Appointment = Calendar,

        Contact = 2,
        Contacts = Contact,
        CONTACT = Contact,
        FOLDER_CONTACTS = Contact,

        Task = 3,
        Tasks = Task,
        TASKS = Task,
        FOLDER_TASKS = Task,

        StickyNote = 4,
        Notes = StickyNote,
        NOTE = StickyNote,
        FOLDER_NOTES = StickyNote,

        Journal = 5,
        JOURNAL = Journal,
        FOLDER_JOURNAL = Journal,

        Unknown = 6,
        FOLDER_UNKNOWN = Unknown,
        NA = Unknown,

        Other = 7,
        OutBox = 8,
        FOLDER_SENT_ITEMS = 9,
        AddressBook = 10,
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
        Note = Mail,

        Appointment = 1,
        IPM_Appointment = Appointment,

        Contact = 2,
        IPM_Contact = Contact,

        DistList = 3,

        Task = 4,

        IPM_Sticky_Note = 5,

        Journal = 6,
        IPM_Activity = Journal,

        IPM_Post = 7,
        IPM_Schedule_Meeting_Request = 8,
        IPM_Task_Request = 9,
        IPM_Document = 10,
        IPM_StickyNote_Voice = 11
    }

    /// <summary>How often a recurring item repeats.</summary>
    public enum RecType
    {
        Daily = 0,
        Day = Daily,

        Weekly = 1,
        Week = Weekly,

        Monthly = 2,
        Month = Monthly,

        Yearly = 3,
        Year = Yearly
    }

    /// <summary>Whether a monthly or yearly pattern falls on a date or on the nth weekday.</summary>
    public enum RecSubType
    {
        Day = 0,
        Week = 1
    }

    /// <summary>Which week of the month a pattern falls in.</summary>
    public enum Weeks
    {
        First = 1,
        FIRST = First,

        Second = 2,
        SCOND = Second,

        Third = 3,
        THIRD = Third,

        Fourth = 4,
        FOURTH = Fourth,

        Last = 5,
        LAST = Last
    }

    /// <summary>Which day a monthly or yearly pattern falls on.</summary>
    public enum WeekDays
    {
        AnyDay = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 3,
        Wednesday = 4,
        Thursday = 5,
        Friday = 6,
        Saturday = 7,
        DayofWeek = 8,
        weekend_day = 9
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
    }
}
