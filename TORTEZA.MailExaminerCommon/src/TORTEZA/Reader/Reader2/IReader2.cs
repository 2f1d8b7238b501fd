using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Reader.Reader2
{
    public delegate void CalendarFound(AppointmentItem p_objAppointment);
    public delegate void ContactFound(ContactItem p_objContact);
    public delegate void TaskFound(TaskItem p_objTask);
    public delegate void NoteFound(NoteItem p_objNote);
    public delegate void JournalFound(JournalItem p_objJournal);
    public delegate void DistributionListFound(DistListItem p_objDistList);

    /// <summary>
    /// A reader that also reads the items other than mail, and is driven by scan and get
    /// parameters.
    /// </summary>
    public interface IReader2 : IReader
    {
        event CalendarFound eventCalendarFound;
        event ContactFound eventContactFound;
        event TaskFound eventTaskFound;
        event NoteFound eventNoteFound;
        event JournalFound eventJournalFound;
        event DistributionListFound eventDistListFound;

        /// <summary>Reads the whole source, raising the events as it goes.</summary>
        bool Scan(ScanParams p_objScanParams);

        /// <summary>Reads the items of one folder, raising an event for each; returns their count.</summary>
        uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderId);

        Mail GetMail(GetParams p_objGetParams, MailID p_objMailId);
        ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID);
        AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID);
        DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID);
        NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID);
        TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID);
        JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID);
    }
}
