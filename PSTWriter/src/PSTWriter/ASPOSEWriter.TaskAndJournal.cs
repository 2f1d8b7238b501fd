/*
 * Converts task and journal items from the program's own messaging model into Aspose MAPI objects
 * and stores them in a folder of the open PST, found or created from a backslash-separated path.
 * Both save methods first resolve the folder through createAsposeFolder and remember its container
 * class. They then fill the MAPI object in small try blocks, so one failing property is logged and
 * the rest are still copied. Finally they switch the folder's container class for the add and put
 * the saved one back. Embedded messages go through a temporary file made by
 * CreateEmbeddedAttachment, and the helpers turn DateTime values into raw 8-byte MAPI properties;
 * all of this shares m_ObjPersonalStorage, m_objLogFile and m_tempStoragePath.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Logger;
using System.Windows.Forms;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace PSTWriter
{
    /// <summary>
    /// This sub class write mail items to pst using apose iteams
    /// </summary>
    partial class ASPOSEWriter : PSTWriter
    {
        #region--------------------Write Task iteam to PST--

        /// <summary>
        /// this function write Tasks  item to PST
        /// </summary>
        private bool saveTaskItemToPST(TORTEZA.SysMessagingItems.TaskItem p_objTaskItem, string p_FolderPath, FolderType p_FolderType)
        {
            // Holds the temporary .msg path of the most recent embedded attachment;
            // CreateEmbeddedAttachment replaces it for each attachment.
            string attachmentFilePath = null;
            // Target PST folder; stays null if the lookup throws or returns nothing, and the later
            // add then fails and the method returns false.
            Aspose.Email.Storage.Pst.FolderInfo curussrFolder = null;
            Aspose.Email.Mapi.MapiTask mapiTask = null;
            // Container class the folder had before this method touched it, restored after the
            // task is added.
            string TempcontClass = null;

            try
            {
                // The folder lookup has its own try block, so a failed lookup is only logged here
                // and the item is still built.
                curussrFolder = createAsposeFolder(p_FolderPath, p_FolderType);

                if (curussrFolder != null)
                    TempcontClass = curussrFolder.ContainerClass;
            }
            catch (Exception exp)
            {
                // No return here: the null folder is caught later, when AddMapiMessageItem is
                // called on it.
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", "Error while getiing Task folder from pst file due to :- " + exp.Message, exp);
            }

            // create task items object

            if (!String.IsNullOrEmpty(p_objTaskItem.Subject) && !String.IsNullOrEmpty(p_objTaskItem.Body))
                mapiTask = new MapiTask(p_objTaskItem.Subject, p_objTaskItem.Body, p_objTaskItem.StartDate, p_objTaskItem.DueDate);
            else
                mapiTask = new MapiTask();

            // Three nested try levels: the innermost blocks guard single property groups, the
            // middle one guards all property copying, and the outer one turns any escaped
            // exception into a false result.
            try
            {
                try
                {
                    try
                    {
                        // Effort, history, mode and reminder values are copied in one block, so a
                        // failing cast skips the rest of this group only.
                        mapiTask.ActualEffort = p_objTaskItem.ActualWork;

                        mapiTask.EstimatedEffort = p_objTaskItem.TotalWork;

                        mapiTask.History = (MapiTaskHistory)p_objTaskItem.TaskHistory;

                        mapiTask.Mode = (MapiTaskMode)p_objTaskItem.TaskMode;

                        mapiTask.ReminderFileParameter = p_objTaskItem.ReminderSoundFile;

                        mapiTask.ReminderSet = p_objTaskItem.ReminderSet;

                        // ReminderTime is copied only when the reminder flag was just set to true;
                        // otherwise the MapiTask keeps its own reminder time.
                        if (mapiTask.ReminderSet)
                            mapiTask.ReminderTime = p_objTaskItem.ReminderTime;

                        // Only source states 0 through 4 are cast to MapiTaskState; any other
                        // value leaves the state the MapiTask already had, so an out-of-range
                        // number is never written.
                        if ((int)p_objTaskItem.TaskState >= 0 && (int)p_objTaskItem.TaskState <= 4)
                            mapiTask.State = (MapiTaskState)p_objTaskItem.TaskState;

                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", exp);
                    }

                    // set recurrence task
                    try
                    {
                        // Stays null for recurrence type 3 and for any value the switch does not
                        // list, so such tasks are stored with a null Recurrence.
                        MapiCalendarRecurrencePattern patern = null;
                        // Source recurrence numbers map as 0 daily, 1 weekly and 2 monthly, each
                        // reading its own sub-object of ObjectRecurrence.
                        switch ((int)p_objTaskItem.RecurrenceType)
                        {
                            case 0:
                                patern = new MapiCalendarDailyRecurrencePattern();

                                patern.CalendarType = MapiCalendarRecurrenceCalendarType.Default;

                                // End type is picked in order: NoEndDate wins and gives NeverEnd;
                                // otherwise EndAfter gives a count-based end; otherwise the
                                // pattern ends on RecurrenceEndDate.
                                patern.EndType = p_objTaskItem.ObjectRecurrence.DailyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                    : p_objTaskItem.ObjectRecurrence.DailyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                                // Pattern type.
                                patern.PatternType = MapiCalendarRecurrencePatternType.Day;
                                // Start date.
                                patern.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                // End date.
                                patern.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;

                                // Occurrence count and period are both written whatever end type
                                // was chosen; for example Interval 2 with Occurrence 10 gives a
                                // period of 2 and a count of 10.
                                patern.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence;

                                patern.Period = (uint)p_objTaskItem.ObjectRecurrence.DailyRecurrence.Interval;

                                break;

                            // Monthly pattern is built the same way as the daily one, reading
                            // MonthlyRecurrence instead.
                            case 2:

                                patern = new MapiCalendarMonthlyRecurrencePattern();

                                patern.CalendarType = MapiCalendarRecurrenceCalendarType.Default;

                                patern.EndType = p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                    : p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                                // Pattern type.
                                patern.PatternType = MapiCalendarRecurrencePatternType.Month;
                                // Start date.
                                patern.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                // End date.
                                patern.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;

                                patern.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence;

                                patern.Period = (uint)p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval;

                                break;

                            // Weekly needs the concrete weekly type, not the base pattern, because
                            // it is passed by ref to AssignWeeklyRec_task before being assigned to
                            // patern.
                            case 1:
                                MapiCalendarWeeklyRecurrencePattern wPaterm = new MapiCalendarWeeklyRecurrencePattern();

                                wPaterm.CalendarType = MapiCalendarRecurrenceCalendarType.Default;

                                wPaterm.EndType = p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                    : p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                                // Pattern type.
                                wPaterm.PatternType = MapiCalendarRecurrencePatternType.Week;
                                // Start date.
                                wPaterm.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                // End date.
                                wPaterm.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;
                                //assign weeklt recurrence
                                AssignWeeklyRec_task(p_objTaskItem, ref wPaterm);
                                // Count and period are set after AssignWeeklyRec_task, so these
                                // two values are the ones the stored pattern ends with.
                                wPaterm.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence;

                                wPaterm.Period = (uint)p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.Interval;
                                patern = wPaterm;

                                break;

                            // Type 3 builds no pattern and falls through with patern still null.
                            case 3:

                                break;
                        }
                        // Assigned for every case, so a null pattern from type 3 or an unknown
                        // type is written as well.
                        mapiTask.Recurrence = patern;
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", "Error While set Recurrence : " + exp);
                    }

                    try
                    {
                        // Importance is written as a raw property whose bytes come from
                        // BitConverter.GetBytes on the source value.
                        MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(p_objTaskItem.Importance));
                        mapiTask.SetProperty(prop);
                        prop = null;
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", exp);
                    }
                    try
                    {
                        // Priority is stored the same way, in its own try block so a failure here
                        // does not undo importance.
                        MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_PRIORITY, BitConverter.GetBytes(p_objTaskItem.Priority));
                        mapiTask.SetProperty(prop);
                        prop = null;
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", exp);
                    }

                    // Owner, assigner address, address type, display name and delegator are copied
                    // only when non-empty; ownership is always cast and written.
                    if (!string.IsNullOrEmpty(p_objTaskItem.Owner))
                        mapiTask.Users.Owner = p_objTaskItem.Owner;
                    mapiTask.Users.Ownership = (MapiTaskOwnership)p_objTaskItem.Ownership;
                    if (!String.IsNullOrEmpty(p_objTaskItem.SenderEmailAddress))
                        mapiTask.Users.Assigner.EmailAddress = p_objTaskItem.SenderEmailAddress;
                    if (!String.IsNullOrEmpty(p_objTaskItem.SenderEmailType))
                        mapiTask.Users.Assigner.AddressType = p_objTaskItem.SenderEmailType;
                    if (!String.IsNullOrEmpty(p_objTaskItem.SenderName))
                        mapiTask.Users.Assigner.DisplayName = mapiTask.Users.Assigner.OriginalDisplayName = p_objTaskItem.SenderName;
                    if (!string.IsNullOrEmpty(p_objTaskItem.Delegator))
                        mapiTask.Users.Delegator = p_objTaskItem.Delegator;

                    // To, CC and BCC each go through AddTaskRecipeints with their recipient type,
                    // only when the source string is non-empty.
                    if (!string.IsNullOrEmpty(p_objTaskItem.To))
                    {
                        AddTaskRecipeints(p_objTaskItem.To, MapiRecipientType.MAPI_TO, ref mapiTask);
                    }

                    if (!string.IsNullOrEmpty(p_objTaskItem.CC))
                    {
                        AddTaskRecipeints(p_objTaskItem.CC, MapiRecipientType.MAPI_CC, ref mapiTask);
                    }

                    if (!string.IsNullOrEmpty(p_objTaskItem.BCC))
                    {
                        AddTaskRecipeints(p_objTaskItem.BCC, MapiRecipientType.MAPI_BCC, ref mapiTask);
                    }

                    // Percentages above 0 up to 100 are copied; 0, negatives and values above 100
                    // leave the MapiTask's own value, e.g. 150 is not written.
                    if (p_objTaskItem.PercentComplete > 0 && p_objTaskItem.PercentComplete <= 100)
                        mapiTask.PercentComplete = p_objTaskItem.PercentComplete;

                    // Subject is set again here because a task built with the empty constructor,
                    // when subject or body was empty, has not received it yet.
                    if (!string.IsNullOrEmpty(p_objTaskItem.Subject))
                        mapiTask.Subject = p_objTaskItem.Subject;

                    try
                    {
                        // A date equal to the parsed date, MinValue or MaxValue is not copied, so
                        // the task keeps the value it already has; the same test is repeated for
                        // the due and completed dates.
                        if (p_objTaskItem.StartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.StartDate != DateTime.MinValue && p_objTaskItem.StartDate != DateTime.MaxValue)
                            mapiTask.StartDate = p_objTaskItem.StartDate;
                    }
                    catch (Exception) { }

                    try
                    {
                        if (p_objTaskItem.DueDate != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.DueDate != DateTime.MaxValue && p_objTaskItem.DueDate != DateTime.MinValue)
                            mapiTask.DueDate = p_objTaskItem.DueDate;
                    }
                    catch (Exception) { }

                    try
                    {
                        if (p_objTaskItem.DateCompleted != DateTime.Parse("1/1/4500 12:00:00 AM") && p_objTaskItem.DateCompleted != DateTime.MinValue && p_objTaskItem.DateCompleted != DateTime.MaxValue)
                            mapiTask.DateCompleted = p_objTaskItem.DateCompleted;
                    }
                    catch (Exception) { }

                    try
                    {
                        // A status of 0 or below is not cast; the Complete flag is checked
                        // afterwards and, when true, forces Complete over any status copied just
                        // before.
                        if ((int)p_objTaskItem.Status > 0)
                            mapiTask.Status = (MapiTaskStatus)p_objTaskItem.Status;
                        if (p_objTaskItem.Complete)
                            mapiTask.Status = MapiTaskStatus.Complete;
                    }
                    catch (Exception) { }

                    try
                    {
                        // Body forms are applied in the order plain, RTF, HTML, each only when its
                        // source string is non-empty.
                        if (!string.IsNullOrEmpty(p_objTaskItem.Body))
                            mapiTask.Body = p_objTaskItem.Body;
                        if (!string.IsNullOrEmpty(p_objTaskItem.RTFBody))
                        {
                            mapiTask.SetBodyContent(p_objTaskItem.RTFBody, BodyContentType.Rtf);
                        }
                        if (!string.IsNullOrEmpty(p_objTaskItem.HTMLBody))
                        {
                            mapiTask.SetBodyContent(p_objTaskItem.HTMLBody, BodyContentType.Html);
                        }
                    }
                    catch (Exception) { }

                    //Add attachments
                    if (p_objTaskItem.Attachments != null)
                    {
                        foreach (Attachment attach in p_objTaskItem.Attachments)
                        {
                            try
                            {
                                // An attachment with a byte array is added directly; one without
                                // bytes but marked embedded is first written to a temporary file;
                                // any other attachment is skipped.
                                if (attach.AsArray != null)
                                    mapiTask.Attachments.Add(attach.FileName, attach.AsArray);
                                else if (attach.AsArray == null && (attach.IsEmbeded == true))
                                {
                                    // The temporary file's name becomes the attachment name, and
                                    // its bytes are read back into the task.
                                    attachmentFilePath = CreateEmbeddedAttachment(attachmentFilePath, attach);

                                    string attName = Path.GetFileName(attachmentFilePath);

                                    mapiTask.Attachments.Add(attName, File.ReadAllBytes(attachmentFilePath));

                                    // Deleted straight after reading, so the temporary folder does
                                    // not keep one file per embedded message; a failure anywhere
                                    // in this attachment is ignored and the loop goes on.
                                    File.Delete(attachmentFilePath);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch (Exception exp)
                {
                    string strErr = "Erroe while assigning Task property due to :- " + exp.Message + Environment.NewLine;
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", strErr);
                }

                try
                {
                    // Categories are split on commas and semicolons with empty entries removed but
                    // spaces kept: "Red;;Blue, Green" gives "Red", "Blue" and " Green".
                    if (!string.IsNullOrEmpty(p_objTaskItem.Categories))
                    {
                        char[] charSeparators = new char[] { ',', ';' };
                        string[] cats = p_objTaskItem.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        mapiTask.Categories = cats;

                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", "Error while adding categories to Task :- " + exp.Message);
                }

                try
                {

                    // These two assignments run after everything copied from the source item and
                    // apply the source History and Ownership values once more.
                    mapiTask.History = (MapiTaskHistory)p_objTaskItem.TaskHistory;
                    mapiTask.Users.Ownership = (MapiTaskOwnership)p_objTaskItem.Ownership;


                    //add info to task pst folder
                    try
                    {
                        // The folder is switched to the task class for the add and set back to the
                        // remembered class afterwards; failures of either switch are ignored.
                        curussrFolder.ChangeContainerClass("IPF.Task");
                    }
                    catch
                    {
                    }
                    // Only failure here reaches the catch that returns false, which includes the
                    // case where no folder was found and curussrFolder is null.
                    curussrFolder.AddMapiMessageItem(mapiTask);
                    try
                    {
                        curussrFolder.ChangeContainerClass(TempcontClass);
                    }
                    catch
                    {
                    }


                }
                catch (Exception exp)
                {
                    // Returning false from either outer catch tells the caller the task was not
                    // stored.
                    string strErr = "Error while adding Task object to task folder due to :- " + exp.Message + Environment.NewLine;
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", strErr);
                    return false;
                }
            }
            catch (Exception exp)
            {
                string strErr = "Erroe while adding task details due to :- " + exp.Message + Environment.NewLine;
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", strErr);
                return false;
            }
            // True is reached only after AddMapiMessageItem returned without an exception, even if
            // some properties or attachments were skipped.
            return true;
        }

        /// <summary>
        /// Writes an embedded mail attachment to a .msg file under m_tempStoragePath and returns
        /// that file's path; the incoming f_msgFilePath value is always replaced.
        /// </summary>
        private string CreateEmbeddedAttachment(string f_msgFilePath, Attachment attach)
        {
            // Cast to Mail throws if the embedded message is another type; both callers catch that
            // per attachment.
            Mail eml = (Mail)attach.EmbeddedMessage;

            // Each character the file system forbids in a file name is replaced by '_' on the
            // attachment object itself, so its FileName stays changed afterwards.
            foreach (char chr in Path.GetInvalidFileNameChars())
            {
                attach.FileName = attach.FileName.Replace(chr, '_');
            }

            // No Extension on the attachment: the cleaned file name is used as it is.
            if (string.IsNullOrEmpty(attach.Extension))
            {
                f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName;
            }
            else
            {
                // With an Extension set, a name without one gets it appended, while a name that
                // already has one gets ".msg" instead: "report" with ".eml" gives "report.eml",
                // but "report.v2" gives "report.v2.msg".
                if (string.IsNullOrEmpty(Path.GetExtension(attach.FileName)))
                {
                    f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName + attach.Extension;
                }
                else
                    f_msgFilePath = m_tempStoragePath + "\\" + attach.FileName + ".msg";
            }

            // MailManipulator receives the mail by ref, the target path and the temporary folder,
            // and produces the file at f_msgFilePath.
            MailManipulator objMailManipulator = new MailManipulator();

            objMailManipulator.convertEmailItemToMsg(ref eml, f_msgFilePath, m_tempStoragePath);

            // Callers read the file at this path and delete it themselves.
            return f_msgFilePath;

        }

        #endregion-------------------Write Task iteam to PST--

        #region---------------Write journal item to pst-----

        /// <summary>
        /// This function write Journal item to pst.
        /// </summary>
        private bool saveJournalItemToPST(TORTEZA.SysMessagingItems.JournalItem JrnlItem, string p_FolderPath, FolderType p_FolderType)
        {
            // Journal object is created before any lookup, so every property below is written to
            // the same instance even if the folder lookup fails.
            Aspose.Email.Mapi.MapiJournal objMapiJournal = new Aspose.Email.Mapi.MapiJournal();
            Aspose.Email.Storage.Pst.FolderInfo curussrFolder = null;
            string TempcontClass = null;
            string attachmentFilePath = null;

            try
            {


                // As for tasks, a failed folder lookup is only logged, and the null folder makes
                // the add fail later.
                try
                {
                    curussrFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                    if (curussrFolder != null)
                        TempcontClass = curussrFolder.ContainerClass;
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", " Error while getting journal folder from PST file due to :- " + exp.Message, exp);
                }

                try
                {
                    // All journal properties and attachments share one try block, so the first
                    // failure skips everything after it, but the item is still added.
                    if (!string.IsNullOrEmpty(JrnlItem.Body))
                        objMapiJournal.Body = JrnlItem.Body;
                    // Only one document status is kept, chosen in the order posted, printed,
                    // routed, saved, and unspecified when none is set.
                    if (JrnlItem.DocPosted)
                        objMapiJournal.DocumentStatus = MapiJournalDocumentStatus.Posted;
                    else if (JrnlItem.DocPrinted)
                        objMapiJournal.DocumentStatus = MapiJournalDocumentStatus.Printed;
                    else if (JrnlItem.DocRouted)
                        objMapiJournal.DocumentStatus = MapiJournalDocumentStatus.Routed;
                    else if (JrnlItem.DocSaved)
                        objMapiJournal.DocumentStatus = MapiJournalDocumentStatus.Saved;
                    else
                        objMapiJournal.DocumentStatus = MapiJournalDocumentStatus.Unspecified;

                    // Description may be set twice: a non-empty Type assigned further down
                    // replaces TypeDescription.
                    if (!string.IsNullOrEmpty(JrnlItem.TypeDescription))
                        objMapiJournal.Description = JrnlItem.TypeDescription;

                    // Attachment flag follows the count, so an empty but non-null list gives no
                    // flag.
                    if (JrnlItem.Attachments != null && JrnlItem.Attachments.Count > 0)
                        objMapiJournal.Flags = MapiJournalFlags.HasAttachment;
                    else
                        objMapiJournal.Flags = MapiJournalFlags.None;

                    // Start is copied unless it equals the parsed date; MinValue and MaxValue are
                    // not filtered here.
                    if (JrnlItem.Start != DateTime.Parse("1/1/4500 12:00:00 AM"))
                        objMapiJournal.StartTime = JrnlItem.Start;

                    // A usable End is copied as it is; otherwise the end is the journal's start
                    // time plus Duration minutes, so 10:00 with 45 gives 10:45.
                    if (JrnlItem.End != DateTime.Parse("1/1/4500 12:00:00 AM") && JrnlItem.End != DateTime.MinValue)
                        objMapiJournal.EndTime = JrnlItem.End;
                    else
                    {
                        objMapiJournal.EndTime = objMapiJournal.StartTime.Add(new TimeSpan(0, JrnlItem.Duration, 0));
                    }
                    if (!string.IsNullOrEmpty(JrnlItem.Subject))
                        objMapiJournal.Subject = JrnlItem.Subject;
                    if (!string.IsNullOrEmpty(JrnlItem.Type))
                        objMapiJournal.Description = JrnlItem.Type;
                    // Companies are split on semicolons only and empty entries are kept, so "A;;B"
                    // gives three entries, one of them empty.
                    if (!string.IsNullOrEmpty(JrnlItem.Companies))
                        objMapiJournal.Companies = JrnlItem.Companies.Split(new Char[] { ';' });
                    if (!string.IsNullOrEmpty(JrnlItem.Categories))
                    {
                        char[] charSeparators = new char[] { ',', ';' };
                        string[] cats = JrnlItem.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        objMapiJournal.Categories = cats;

                    }
                    // An RTF body replaces any plain body set above with the text a RichTextBox
                    // extracts from it, so formatting is dropped.
                    if (!string.IsNullOrEmpty(JrnlItem.RTFBody))
                    {
                        // RichTextBox is disposed right after the text is read.
                        using (RichTextBox r = new RichTextBox())
                        {
                            r.Rtf = JrnlItem.RTFBody;
                            objMapiJournal.Body = r.Text;
                        }

                    }


                    // Attachment handling matches the task method: byte arrays are added directly,
                    // embedded messages go through a temporary .msg file, and each failure is
                    // ignored.
                    if (JrnlItem.Attachments != null)
                    {
                        foreach (Attachment attach in JrnlItem.Attachments)
                        {
                            try
                            {
                                if (attach.AsArray != null)
                                    objMapiJournal.Attachments.Add(attach.FileName, attach.AsArray);
                                else if (attach.AsArray == null && (attach.IsEmbeded == true))
                                {
                                    attachmentFilePath = CreateEmbeddedAttachment(attachmentFilePath, attach);

                                    string attName = Path.GetFileName(attachmentFilePath);

                                    objMapiJournal.Attachments.Add(attName, File.ReadAllBytes(attachmentFilePath));

                                    File.Delete(attachmentFilePath);
                                }
                            }
                            catch
                            {
                            }

                        }
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", "Error while adding categories to journal :- " + exp.Message);
                }
                // Same container class swap as for tasks, using the journal class, with failures
                // of either switch ignored.
                try
                {
                    curussrFolder.ChangeContainerClass("IPF.Journal");
                }
                catch
                {
                }
                // Outside the inner try blocks, so a null folder or a failed add reaches the outer
                // catch and returns false.
                curussrFolder.AddMapiMessageItem(objMapiJournal);
                try
                {
                    curussrFolder.ChangeContainerClass(TempcontClass);
                }
                catch
                {
                }
                return true;
            }
            catch (Exception exp)
            {
                // Logged with the exception message only, and the journal is reported as not
                // stored.
                m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", " Error while adding journals item due to :- " + exp.Message);
                return false;
            }
            finally
            {
            }
        }

        #endregion---------------Write journal item to pst-----

        #region-------------Common Functions----------------

        /// <summary>
        /// this function creates a new folder in pst file
        /// </summary>
        private FolderInfo createAsposeFolder(string p_FolderPath, FolderType p_FolderType)
        {
            // Walks the PST from the root through each backslash-separated segment, opening or
            // creating subfolders, and returns the last folder reached, or null.
            string METHOD_NAME = "createAsposeFolder";
            string[] Folders = null;
            int folderCount = 0;
            FolderInfo curussrFolder = null;
            FolderInfo pFolder = null;
            string containerClass = string.Empty;
            try
            {
                switch (p_FolderType)
                {
                    case FolderType.Appointment:
                        containerClass = "IPF.Note";
                        break;
                    case FolderType.AssociatedContact:
                        containerClass = "IPF.Contact";
                        break;
                    case FolderType.Contact:
                        containerClass = "IPF.Contact";
                        break;
                    case FolderType.Journal:
                        containerClass = "IPF.Journal";
                        break;
                    case FolderType.Mail:
                        containerClass = "IPF.Mail";
                        break;
                    case FolderType.Note:
                        containerClass = "";
                        break;
                    case FolderType.StickyNote:
                        containerClass = "IPF.StickyNote";
                        break;
                    case FolderType.Task:
                        containerClass = "IPF.Task";
                        break;
                    case FolderType.Unknown:
                        containerClass = "";
                        break;
                }

                // Every path starts from the root folder of the shared m_ObjPersonalStorage.
                curussrFolder = m_ObjPersonalStorage.RootFolder;
                if ((!string.IsNullOrEmpty(p_FolderPath)))
                {
                    // Empty segments are dropped, so "Inbox\\\\Work\\" gives two segments, "Inbox"
                    // and "Work".
                    Folders = p_FolderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                }
                folderCount = Folders != null ? Folders.Length : 0;
                // A null or empty path returns the root folder itself.
                if (folderCount == 0)
                {
                    pFolder = curussrFolder;
                }
                else
                {
                    for (int j = 0; j < folderCount; j++)
                    {
                        try
                        {
                            pFolder = null;
                            // A null current folder stops the walk, and the method returns null
                            // because pFolder was just reset.
                            if (curussrFolder != null)
                            {

                                // Each segment is cleaned by RemoveInvalidCharsFromFileName before
                                // the first lookup and is stored back into the array, so the
                                // fallback match below compares against the cleaned name.
                                Folders[j] = RemoveInvalidCharsFromFileName(Folders[j]);

                                pFolder = curussrFolder.GetSubFolder(Folders[j]);

                                if (pFolder == null)
                                {
                                    // Second lookup decodes %2F, %5C and %25; %25 is done last, so
                                    // "A%252FB" becomes "A%2FB" and a literal percent sign is
                                    // kept.
                                    string name = Folders[j].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                                    pFolder = curussrFolder.GetSubFolder(name);

                                    if (pFolder == null)
                                    {
                                        // Created only when neither the cleaned nor the decoded
                                        // name exists; the new folder gets the decoded name.
                                        pFolder = curussrFolder.AddSubFolder(name);
                                    }
                                }
                                // Walk moves one level down, so the next segment is looked up
                                // inside this folder.
                                curussrFolder = pFolder;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {

                            // When a lookup or creation throws, the subfolders are matched by
                            // display name ignoring case; with no match the walk stays at the
                            // current folder and pFolder stays null for this segment.
                            FolderInfoCollection SubFolders = curussrFolder.GetSubFolders();
                            foreach (FolderInfo subFolder in SubFolders)
                            {
                                try
                                {
                                    if (subFolder.DisplayName.ToLower() == Folders[j].ToLower())
                                    {
                                        curussrFolder = subFolder;
                                        pFolder = curussrFolder;
                                        break;
                                    }
                                }
                                catch (Exception saferrException)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", METHOD_NAME, " iterating folders:" + saferrException);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", METHOD_NAME, exp);
            }
            // Result is the folder of the last segment handled, or null when the walk stopped or
            // the last segment could not be resolved.
            return pFolder;
        }

        #endregion-------------Common Functions----------------
        #region---------------------------Create distribution list -------------------
        /// <summary>
        /// Creates two new PST files on its own, without touching m_ObjPersonalStorage, and
        /// swallows any exception without logging it.
        /// </summary>
        public void CreateDistributionList()
        {
            try
            {
                // Dispose object automatically.
                string name1 = "Alex Sample";
                string email1 = "alex.sample@mail.example";

                string name2 = "Jordan Test";
                string email2 = "jordan.test@mail.example";

                String entryId1, entryId2;
                // File name is built from the current date and time down to the second.
                using (Aspose.Email.Storage.Pst.PersonalStorage pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(
                 "C:\\Users\\sampleuser\\Desktop\\EMAIL_11111\\contact_" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString() + "_" + System.DateTime.Now.Second.ToString() + ".pst", FileFormatVersion.Unicode))
                {

                    // Two contacts are stored first because the list members below refer to them
                    // by the entry IDs their adds return.
                    Aspose.Email.Storage.Pst.FolderInfo contacts = pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);

                    // Save first contact to PST and receive ID.
                    entryId1 = contacts.AddMapiMessageItem(new MapiContact(name1, email1));

                    // Save second contact to PST and recieve ID.
                    entryId2 = contacts.AddMapiMessageItem(new MapiContact(name2, email2));

                    // Create a blank contact.
                    MapiContact mapiContact = new MapiContact();

                    // Add first contact to collection.
                    MapiDistributionListMember member1 = new MapiDistributionListMember(name1, email1);
                    member1.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    // AddMapiMessageItem returns the entry ID as a Base64 string; it is decoded
                    // back to bytes and marked as a contact entry, so the member points at the
                    // stored contact.
                    member1.EntryId = Convert.FromBase64String(entryId1);


                    // Add second contact to collection.
                    MapiDistributionListMember member2 = new MapiDistributionListMember(name2, email2);
                    member2.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    member2.EntryId = Convert.FromBase64String(entryId2);

                    // Member order in the collection is the order the list is stored with.
                    MapiDistributionListMemberCollection members = new MapiDistributionListMemberCollection();
                    members.Add(member1);
                    members.Add(member2);

                    // Create distribution list with the members.
                    MapiDistributionList distributionList = new MapiDistributionList("Contact list", members);

                    // Save distribution list to PST.
                    contacts.AddMapiMessageItem(distributionList);
                }
                // Second file holds a list whose members carry only a name and address and are not
                // linked to any stored contact.
                using (Aspose.Email.Storage.Pst.PersonalStorage pst = Aspose.Email.Storage.Pst.PersonalStorage.Create(
                 "C:\\Users\\sampleuser\\Desktop\\EMAIL_11111\\contact_" + System.DateTime.Now.Year.ToString() + "_" + System.DateTime.Now.Month.ToString() + "_" + System.DateTime.Now.Day.ToString() + "_" + System.DateTime.Now.Hour.ToString() + "_" + System.DateTime.Now.Minute.ToString() + "_" + System.DateTime.Now.Second.ToString() + ".pst", FileFormatVersion.Unicode))
                {

                    Aspose.Email.Storage.Pst.FolderInfo contacts = pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    MapiDistributionListMemberCollection members = new MapiDistributionListMemberCollection();
                    members.Add(new MapiDistributionListMember("Chris R. Demo", "chris.demo@mail.example"));
                    members.Add(new MapiDistributionListMember("Pat Example", "pat.example@mail.example"));

                    // Create distribution list with the members.
                    MapiDistributionList distributionList = new MapiDistributionList("Simple list", members);

                    // Each using block disposes its PersonalStorage at its end, closing that file.
                    contacts.AddMapiMessageItem(distributionList);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion-------- ----------------------  Create distribution list ------------
        #region---------Helper Function--------
        /// <summary>
        /// Writes four times and importance of an appointment as raw MAPI properties on the given
        /// message; each time is skipped when it is MinValue or MaxValue.
        /// </summary>
        private static void SetAppointmentCalenderMapiFields(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Mapi.MapiMessage f_objMapiMsg)
        {
            try
            {
                // Times go through convertDateTime, so each property gets the 8-byte FILETIME form
                // of the local DateTime.
                if (p_AppointmentObj.SentOn != DateTime.MinValue && p_AppointmentObj.SentOn != DateTime.MaxValue)
                {
                    MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, convertDateTime(p_AppointmentObj.SentOn));
                    f_objMapiMsg.SetProperty(prop);
                    prop = null;
                }
                if (p_AppointmentObj.ReceivedTime != DateTime.MinValue && p_AppointmentObj.ReceivedTime != DateTime.MaxValue)
                {
                    MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, convertDateTime(p_AppointmentObj.ReceivedTime));
                    f_objMapiMsg.SetProperty(prop);
                    prop = null;
                }
                if (p_AppointmentObj.CreationTime != DateTime.MinValue && p_AppointmentObj.CreationTime != DateTime.MaxValue)
                {
                    MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_AppointmentObj.CreationTime));
                    f_objMapiMsg.SetProperty(prop);
                    prop = null;
                }
                if (p_AppointmentObj.LastModificationTime != DateTime.MinValue && p_AppointmentObj.LastModificationTime != DateTime.MaxValue)
                {
                    MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_AppointmentObj.LastModificationTime));
                    f_objMapiMsg.SetProperty(prop);
                    prop = null;
                }
                // Importance is written only for values 0 to 3, as an 8-byte array whose first
                // byte holds the value and the rest stay zero, e.g. 2 gives 02 00 00 00 00 00 00
                // 00.
                if (p_AppointmentObj.Importance >= 0x0 && p_AppointmentObj.Importance <= 0x3)
                {

                    byte[] bytes = new byte[8];
                    bytes[0] = Convert.ToByte(p_AppointmentObj.Importance);
                    MapiProperty prop = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, bytes);
                    f_objMapiMsg.SetProperty(prop);
                    prop = null;

                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "SetAppointmentCalenderMapiFields", exp);
            }
        }


        /// <summary>
        /// Converts a DateTime to the 8-byte little-endian FILETIME that raw MAPI time properties
        /// use.
        /// </summary>
        private static Byte[] convertDateTime(DateTime t)
        {
            long intermediateDate;
            // ToFileTime converts local time to UTC 100-nanosecond intervals since 1601 and throws
            // for times before that year.
            intermediateDate = t.ToFileTime();
            byte[] byteArr = new byte[8];
            // Each byte is cut out with a mask and shifted down, lowest byte first, so
            // 0x0102030405060708 becomes 08 07 06 05 04 03 02 01.
            byteArr[0] = (byte)(intermediateDate & 0xFF);
            byteArr[1] = (byte)((intermediateDate & 0xFF00) >> 0x8);
            byteArr[2] = (byte)((intermediateDate & 0xFF0000) >> 0x10);
            byteArr[3] = (byte)((intermediateDate & 0xFF000000) >> 0x18);
            byteArr[4] = (byte)((intermediateDate & 0xFF00000000) >> 0x20);
            byteArr[5] = (byte)((intermediateDate & 0xFF0000000000) >> 0x28);
            byteArr[6] = (byte)((intermediateDate & 0xFF000000000000) >> 0x30);
            // Top byte is masked as ulong because the 0xFF00000000000000 literal does not fit in a
            // long, and the unsigned shift keeps the sign bit out of the result.
            byteArr[7] = (byte)(((ulong)intermediateDate & 0xFF00000000000000UL) >> 0x38);
            return byteArr;
        }
        #endregion---------Helper Function--------




    }
}
