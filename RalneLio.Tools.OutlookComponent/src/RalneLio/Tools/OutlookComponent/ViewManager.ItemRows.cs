/*
 * Appends one DataTable row for a GenericMessageItem, in one of four column layouts, each written
 * by its own private static helper of ViewManager. Each helper tests the item against the concrete
 * types Mail, AppointmentItem, ContactItem, DistListItem, NoteItem, TaskItem and JournalItem. It
 * picks a type image, an attachment image and the text columns, then calls Rows.Add with values in
 * column order, so the target table's columns must already match that order and count. The
 * calendar, journal and task layouts pass eleven values and the note layout passes seven. A null
 * item or an unlisted type adds nothing, and any exception is logged through LogObj rather than
 * passed to the caller.
 */
#region Namespace Section

using System;

using System.Data;
using System.Windows.Forms;

using TORTEZA.SysMessagingItems;

using RalneLio.Tools.OutlookComponent;
using Logger;

using System.Drawing;

#endregion

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Class containing logic for assigning rows to prepare a DataTable, 
    /// consumed by appropriate grid for rendering rows
    /// </summary>
    /// <remarks>None</remarks>
    static partial class ViewManager
    {
        /// <summary>
        /// Method to add a row to DataTable
        /// </summary>
        /// <param name="p_DataTable">DataTable p_DataTable</param>
        /// <param name="p_GenItem">GenericMessageItem p_GenItem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignRowToCalendarDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // Any exception thrown inside, such as a null p_DataTable or a value count or type
            // that does not fit the table's columns, is caught and logged, so the caller gets no
            // signal and no row is added for that item.
            try
            {
                // The type checks are separate if statements, not else-if, so an object that
                // passed two checks would get a row from each; a null p_GenItem fails every is
                // test and adds no row.
                if (p_GenItem is Mail)
                {
                    Mail l_objMail = (Mail)p_GenItem;
                    // Mail is the only type with two computed images: a read-state image in
                    // position 1 and an attachment image in position 2 that stays null when there
                    // are no attachments.
                    Bitmap l_BitMapIcon = null;
                    Bitmap l_BitMapSeen = null;
                    // The null check on Attachments comes first so an item without a collection is
                    // treated the same as one with zero attachments, and no exception reaches the
                    // catch block.
                    if (l_objMail.Attachments != null && l_objMail.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // UnRead chooses between the two mail images, so the read-state value is never
                    // null, unlike the attachment image.
                    if (l_objMail.UnRead)
                    {
                        l_BitMapSeen = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        l_BitMapSeen = Common.BitMapReadMailImg;
                    }
                    // Calendar layout by position: 0 the leading false, 1 type or read-state
                    // image, 2 attachment image, 3 subject, 4 to 7 text, 8 categories, 9 ID, 10 a
                    // type tag string; a mail row fills only the subject among the text positions.
                    p_DataTable.Rows.Add(false, l_BitMapSeen, l_BitMapIcon, l_objMail.Subject, "", "", "", "", l_objMail.Categories, l_objMail.m_objMail_ID, "Mail");
                }
                // Appointments are the only rows in this layout that fill positions 4 to 6, with
                // location, start and end.
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_objAppt = (AppointmentItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objAppt.Attachments != null && l_objAppt.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    // Convert.ToString turns Start and End into text, so these columns hold
                    // formatted strings rather than date values, and any sort on them orders text,
                    // not time.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, l_BitMapIcon, l_objAppt.Subject, l_objAppt.Location, Convert.ToString(l_objAppt.Start), Convert.ToString(l_objAppt.End), "", l_objAppt.Categories, l_objAppt.Appointment_ID, "Calendar");
                }
                // Contacts copy their Location into position 4, while the two time positions stay
                // empty.
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_objContact = (ContactItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objContact.Attachments != null && l_objContact.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    // Position 5 is written as "" and position 6 as String.Empty; both are the
                    // same empty string, so a contact row has no start or end text.
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, l_BitMapIcon, l_objContact.Subject, l_objContact.Location, "", String.Empty, "", l_objContact.Categories, l_objContact.Contact_ID, "Contact");
                }
                // Distribution lists follow the contact pattern: subject and location with blank
                // time positions.
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_objDistList = (DistListItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objDistList.Attachments != null && l_objDistList.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, l_BitMapIcon, l_objDistList.Subject, l_objDistList.Location, "", String.Empty, "", l_objDistList.Categories, l_objDistList.DistList_ID, "DistList");
                }
                // Notes, tasks and journals fill only the subject among the text positions in this
                // layout.
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_objNote = (NoteItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objNote.Attachments != null && l_objNote.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, l_BitMapIcon, l_objNote.Subject, String.Empty, "", String.Empty, "", l_objNote.Categories, l_objNote.Note_ID, "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_objTask = (TaskItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objTask.Attachments != null && l_objTask.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, l_BitMapIcon, l_objTask.Subject, String.Empty, "", String.Empty, "", l_objTask.Categories, l_objTask.Task_ID, "Task");
                }
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_objJournal = (JournalItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objJournal.Attachments != null && l_objJournal.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    else
                    {
                        l_BitMapIcon = null;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, l_BitMapIcon, l_objJournal.Subject, String.Empty, "", String.Empty, "", l_objJournal.Categories, l_objJournal.Journal_ID, "Journal");
                }
            }
            catch (Exception e)
            {
                // The method name is passed as a string literal, so renaming the method needs this
                // literal changed too to keep log entries matching.
                LogObj.LogError(CLASS_NAME, "AssignRowToCalendarDT", e);
            }
        }

        /// <summary>
        /// Method to add a row to DataTable
        /// </summary>
        /// <param name="p_DataTable">DataTable p_DataTable</param>
        /// <param name="p_GenItem">GenericMessageItem p_GenItem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignRowToJournalDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // The journal layout has the same eleven positions as the calendar layout, but only a
            // JournalItem fills any text position; every other type gets images, categories, ID
            // and tag only.
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail l_objMail = (Mail)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    Bitmap l_BitMapSeen = null;
                    // The attachment image has no else branch here; it simply keeps its null start
                    // value when Attachments is null or empty.
                    if (l_objMail.Attachments != null && l_objMail.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    if (l_objMail.UnRead)
                    {
                        l_BitMapSeen = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        l_BitMapSeen = Common.BitMapReadMailImg;
                    }
                    // The mail row leaves all four text positions and the subject position empty,
                    // so in this layout a mail is told apart only by its images, categories and
                    // ID.
                    p_DataTable.Rows.Add(false, l_BitMapSeen, l_BitMapIcon, "", String.Empty, String.Empty, String.Empty, "", l_objMail.Categories, l_objMail.m_objMail_ID, "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_objAppt = (AppointmentItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objAppt.Attachments != null && l_objAppt.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // The appointment's subject, location and times are not copied; the row holds
                    // only its type image, attachment image, categories, ID and the "Calendar"
                    // tag.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, l_BitMapIcon, "", String.Empty, String.Empty, String.Empty, "", l_objAppt.Categories, l_objAppt.Appointment_ID, "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_objContact = (ContactItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objContact.Attachments != null && l_objContact.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, l_BitMapIcon, "", String.Empty, String.Empty, String.Empty, "", l_objContact.Categories, l_objContact.Contact_ID, "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_objDistList = (DistListItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objDistList.Attachments != null && l_objDistList.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, l_BitMapIcon, "", String.Empty, String.Empty, String.Empty, "", l_objDistList.Categories, l_objDistList.DistList_ID, "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_objNote = (NoteItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objNote.Attachments != null && l_objNote.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, l_BitMapIcon, "", String.Empty, String.Empty, String.Empty, "", l_objNote.Categories, l_objNote.Note_ID, "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_objTask = (TaskItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objTask.Attachments != null && l_objTask.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, l_BitMapIcon, String.Empty, String.Empty, String.Empty, String.Empty, "", l_objTask.Categories, l_objTask.Task_ID, "Task");
                }
                // The journal branch is the one that fills the text columns of this layout.
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_objJournal = (JournalItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objJournal.Attachments != null && l_objJournal.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // Subject goes to position 4, not 3, leaving position 3 empty; Start and
                    // Duration are converted to text for positions 5 and 6, so they sort as
                    // strings.
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, l_BitMapIcon, String.Empty, l_objJournal.Subject, Convert.ToString(l_objJournal.Start), Convert.ToString(l_objJournal.Duration), "", l_objJournal.Categories, l_objJournal.Journal_ID, "Journal");
                }
            }
            catch (Exception e)
            {
                // Logged under this method's own name, so errors from the four helpers can be told
                // apart in the log.
                LogObj.LogError(CLASS_NAME, "AssignRowToJournalDT", e);
            }
        }

        /// <summary>
        /// Method to add a row to DataTable
        /// </summary>
        /// <param name="p_DataTable">DataTable p_DataTable</param>
        /// <param name="p_GenItem">GenericMessageItem p_GenItem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignRowToTaskDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // The task layout also passes eleven values, but categories move to position 7 and
            // position 8 is left empty; a table shared with the calendar or journal layout would
            // show categories in a different column.
            try
            {
                if (p_GenItem is Mail)
                {
                    Mail l_objMail = (Mail)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    Bitmap l_BitMapSeen = null;
                    if (l_objMail.Attachments != null && l_objMail.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    if (l_objMail.UnRead)
                    {
                        l_BitMapSeen = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        l_BitMapSeen = Common.BitMapReadMailImg;
                    }
                    // For mail, only the subject among the text positions is filled; positions 4
                    // to 6 are blank and categories sit at index 7.
                    p_DataTable.Rows.Add(false, l_BitMapSeen, l_BitMapIcon, l_objMail.Subject, String.Empty, String.Empty, "", l_objMail.Categories, "", l_objMail.m_objMail_ID, "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_objAppt = (AppointmentItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objAppt.Attachments != null && l_objAppt.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // Appointments carry only the subject here; location and times are dropped in
                    // this layout.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, l_BitMapIcon, l_objAppt.Subject, String.Empty, String.Empty, "", l_objAppt.Categories, "", l_objAppt.Appointment_ID, "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_objContact = (ContactItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objContact.Attachments != null && l_objContact.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, l_BitMapIcon, l_objContact.Subject, String.Empty, String.Empty, "", l_objContact.Categories, "", l_objContact.Contact_ID, "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_objDistList = (DistListItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objDistList.Attachments != null && l_objDistList.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, l_BitMapIcon, l_objDistList.Subject, String.Empty, String.Empty, "", l_objDistList.Categories, "", l_objDistList.DistList_ID, "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_objNote = (NoteItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objNote.Attachments != null && l_objNote.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, l_BitMapIcon, l_objNote.Subject, String.Empty, String.Empty, "", l_objNote.Categories, "", l_objNote.Note_ID, "Note");
                }
                // Tasks are the only rows that fill positions 4 and 5 in this layout.
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_objTask = (TaskItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objTask.Attachments != null && l_objTask.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // Status is passed as it is, while DueDate is converted to text, so the
                    // due-date column holds strings that sort as text, not by date.
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, l_BitMapIcon, l_objTask.Subject, l_objTask.Status, Convert.ToString(l_objTask.DueDate), "", l_objTask.Categories, "", l_objTask.Task_ID, "Task");
                }
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_objJournal = (JournalItem)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    if (l_objJournal.Attachments != null && l_objJournal.Attachments.Count > 0)
                    {
                        l_BitMapIcon = Common.BitMapAttachImg;
                    }
                    // Journal rows, like the other non-task types, get only the subject plus
                    // categories at index 7.
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, l_BitMapIcon, l_objJournal.Subject, String.Empty, String.Empty, "", l_objJournal.Categories, "", l_objJournal.Journal_ID, "Journal");
                }
            }
            catch (Exception e)
            {
                LogObj.LogError(CLASS_NAME, "AssignRowToTaskDT", e);
            }
        }

        /// <summary>
        /// Method to add a row to DataTable
        /// </summary>
        /// <param name="p_DataTable">DataTable p_DataTable</param>
        /// <param name="p_GenItem">GenericMessageItem p_GenItem</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignRowToNoteDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
        {
            // The note layout has seven positions: 0 the leading false, 1 one image, 2 subject, 3
            // creation time as text, 4 categories, 5 ID, 6 type tag; there is no attachment image
            // position.
            try
            {
                // Because there is no attachment position, the mail's single image is its
                // read-state image, held in l_BitMapIcon here.
                if (p_GenItem is Mail)
                {
                    Mail l_objMail = (Mail)p_GenItem;
                    Bitmap l_BitMapIcon = null;
                    // UnRead picks the unread or the read image, so the mail row's image is never
                    // null.
                    if (l_objMail.UnRead)
                    {
                        l_BitMapIcon = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        l_BitMapIcon = Common.BitMapReadMailImg;
                    }
                    // CreationTime is converted to text for position 3, and the ID position gets
                    // String.Empty instead of the mail's ID.
                    p_DataTable.Rows.Add(false, l_BitMapIcon, l_objMail.Subject, Convert.ToString(l_objMail.CreationTime), l_objMail.Categories, String.Empty, "Mail");
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem l_objAppt = (AppointmentItem)p_GenItem;
                    // The appointment's ID is not stored; the row keeps only its type image,
                    // subject, creation time, categories and tag.
                    p_DataTable.Rows.Add(false, Common.BitMapCalendatImg, l_objAppt.Subject, Convert.ToString(l_objAppt.CreationTime), l_objAppt.Categories, String.Empty, "Calendar");
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem l_objContact = (ContactItem)p_GenItem;
                    p_DataTable.Rows.Add(false, Common.BitMapContactImg, l_objContact.Subject, Convert.ToString(l_objContact.CreationTime), l_objContact.Categories, String.Empty, "Contact");
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem l_objDistList = (DistListItem)p_GenItem;
                    p_DataTable.Rows.Add(false, Common.BitMapDistListImg, l_objDistList.Subject, Convert.ToString(l_objDistList.CreationTime), l_objDistList.Categories, String.Empty, "DistList");
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem l_objNote = (NoteItem)p_GenItem;
                    // NoteItem is the only type whose ID is written in this layout; any lookup by
                    // ID on this table can only find note rows.
                    p_DataTable.Rows.Add(false, Common.BitMapNoteImg, l_objNote.Subject, Convert.ToString(l_objNote.CreationTime), l_objNote.Categories, l_objNote.Note_ID, "Note");
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem l_objTask = (TaskItem)p_GenItem;
                    // Tasks, like every non-note type here, get an empty ID and are identified
                    // only by the "Task" tag.
                    p_DataTable.Rows.Add(false, Common.BitMapTaskImg, l_objTask.Subject, Convert.ToString(l_objTask.CreationTime), l_objTask.Categories, String.Empty, "Task");
                }
                if (p_GenItem is JournalItem)
                {
                    JournalItem l_objJournal = (JournalItem)p_GenItem;
                    // The journal row follows the same pattern: creation time as text and an empty
                    // ID position.
                    p_DataTable.Rows.Add(false, Common.BitMapJournalImg, l_objJournal.Subject, Convert.ToString(l_objJournal.CreationTime), l_objJournal.Categories, String.Empty, "Journal");
                }
            }
            catch (Exception e)
            {
                // Errors here are logged with this method's name and the row is skipped, as in the
                // other three helpers.
                LogObj.LogError(CLASS_NAME, "AssignRowToNoteDT", e);
            }
        }
    }
}
