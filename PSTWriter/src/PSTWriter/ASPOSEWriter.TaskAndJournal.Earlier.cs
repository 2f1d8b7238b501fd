/*
 * Writes journal and task items from the application's messaging model into a PST store through
 * Aspose.Email. It also has a helper that stamps appointment dates and importance onto a
 * MapiMessage, a helper that turns embedded mail attachments into temporary .msg files, and a
 * method that builds sample distribution lists in new PST files. Both save methods first get the
 * destination folder from createAsposeFolder, which walks a backslash-separated path down from the
 * root of the shared m_ObjPersonalStorage. They then map fields onto an Aspose object, switch the
 * folder's container class to the item kind, add the message and put the previous class back.
 * Errors go to m_objLogFile; the save methods return false when adding the message to the folder
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email;
using Logger;
using TORTEZA.MessagingHelper;

namespace PSTWriter
{
	partial class ASPOSEWriter : IWriter.PSTWriter
    {
        #region This Class used for writing PST using Aspose Library

        #region Add Journal Item to Journals

        /// <summary>
        /// Builds a MapiJournal from JrnlItem and adds it to the folder at p_FolderPath. Field
        /// mapping sits in its own try block, so a failure there is logged and the journal is still
        /// added with whatever fields were set before the failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveJournalItemToPST(TORTEZA.SysMessagingItems.JournalItem JrnlItem, string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            MapiJournal objJournal = new Aspose.Email.Mapi.MapiJournal();
            FolderInfo objJournalFolder = null;
            string strContainerClass = null;
            string strAttachment = null;

            try
            {
                try
                {
                    // A failed folder lookup is only logged here. A null folder is not caught
                    // until AddMapiMessageItem below throws, which makes the method return false.
                    objJournalFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                    if (objJournalFolder != null)
                    {
                        // The current container class is kept so it can be restored after the
                        // folder is temporarily switched to the journal class for the add.
                        strContainerClass = objJournalFolder.ContainerClass;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", " Error while getting journal folder from PST file due to :- " + ex.Message, ex);
                }
                try
                {
                    if (!(string.IsNullOrEmpty(JrnlItem.Body)))
                    {
                        objJournal.Body = JrnlItem.Body;
                    }

                    // The first true flag wins, checked in the order posted, printed, routed,
                    // saved. For example, an item that is both printed and saved gets Printed, and
                    // an item with none of the flags gets None.
                    if (JrnlItem.DocPosted)
                    {
                        objJournal.DocumentStatus = MapiJournalDocumentStatus.Posted;
                    }
                    else if (JrnlItem.DocPrinted)
                    {
                        objJournal.DocumentStatus = MapiJournalDocumentStatus.Printed;
                    }
                    else if (JrnlItem.DocRouted)
                    {
                        objJournal.DocumentStatus = MapiJournalDocumentStatus.Routed;
                    }
                    else if (JrnlItem.DocSaved)
                    {
                        objJournal.DocumentStatus = MapiJournalDocumentStatus.Saved;
                    }
                    else
                    {
                        objJournal.DocumentStatus = MapiJournalDocumentStatus.None;
                    }

                    // Description is set from TypeDescription here, but a non-empty Type below
                    // replaces it, so Type takes precedence when both are present.
                    if (!(string.IsNullOrEmpty(JrnlItem.TypeDescription)))
                    {
                        objJournal.Description = JrnlItem.TypeDescription;
                    }

                    // HasAttachment follows only the list count, not whether each attachment is
                    // later added successfully.
                    if ((JrnlItem.Attachments != null) && (JrnlItem.Attachments.Count > 0))
                    {
                        objJournal.Flags = MapiJournalFlags.HasAttachment;
                    }
                    else
                    {
                        objJournal.Flags = MapiJournalFlags.None;
                    }

                    // Start is copied unless it equals the fixed sentinel date parsed here, in
                    // which case StartTime keeps the MapiJournal default.
                    if (!(JrnlItem.Start == System.DateTime.Parse("1/1/4500 12:00:00 AM") ))
                    {
                        objJournal.StartTime = JrnlItem.Start;
                    }

                    // When End is the sentinel date or MinValue, the end is derived from StartTime
                    // plus Duration taken as minutes. For example, a start of 10:00 with Duration
                    // 45 gives an end of 10:45. Because StartTime may not have been set above, the
                    // derived end can be based on the default start.
                    if ( !(JrnlItem.End == System.DateTime.Parse("1/1/4500 12:00:00 AM") || JrnlItem.End == DateTime.MinValue))
                    {
                        objJournal.EndTime = JrnlItem.End;
                    }
                    else
                    {
                        objJournal.EndTime = objJournal.StartTime.Add(new TimeSpan(0, JrnlItem.Duration, 0));
                    }


                    if (!(String.IsNullOrEmpty(JrnlItem.Subject)))
                    {
                        objJournal.Subject = JrnlItem.Subject;
                    }

                    if (!(String.IsNullOrEmpty(JrnlItem.Type)))
                    {
                        objJournal.Description = JrnlItem.Type;
                    }

                    if (!(string.IsNullOrEmpty(JrnlItem.Companies)))
                    {
                        // Companies is split on ';' without dropping empty entries, so "A;;B"
                        // yields three entries with an empty string in the middle.
                        objJournal.Companies = JrnlItem.Companies.Split(';');

                    }
                    if (! string.IsNullOrEmpty(JrnlItem.Categories))
                    {
                        char[] delimiters = { ',', ';' };
                        // Categories are split on both ',' and ';' with empty entries removed but
                        // no trimming. For example, "Work, Home;;" becomes "Work" and " Home",
                        // with the leading space kept.
                        string[] m_categoryAs = JrnlItem.Categories.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                        objJournal.Categories  = m_categoryAs;
                    }

                    if (!(String.IsNullOrEmpty(JrnlItem.RTFBody)))
                    {
                        // A RichTextBox is used only to turn the RTF into plain text. Its Text
                        // replaces any Body assigned earlier, so the RTF-derived text wins when
                        // both bodies exist; the using block disposes the control.
                        using (RichTextBox rtBodyTemp = new RichTextBox())
                        {
                            rtBodyTemp.Rtf = JrnlItem.RTFBody;
                            objJournal.Body = rtBodyTemp.Text;
                        }
                    }

                    if (JrnlItem.Attachments != null)
                    {
                        // Attachments with bytes are added directly, and byte-less attachments
                        // flagged as embedded are first written to a temporary .msg file. Any
                        // other attachment is skipped, and the empty catch lets one failing
                        // attachment leave the rest unaffected.
                        foreach (TORTEZA.SysMessagingItems.Attachment m_AttachDet in JrnlItem.Attachments)
                        {
                            try
                            {
                                if (m_AttachDet.AsArray != null)
                                {
                                    objJournal.Attachments.Add(m_AttachDet.FileName, m_AttachDet.AsArray);
                                }
                                else if(m_AttachDet.AsArray == null && m_AttachDet.IsEmbeded)
                                {                                    
                                    // The value passed in is replaced by the helper, which returns
                                    // the path of the temporary file it wrote for this attachment.
                                    strAttachment = CreateEmbeddedAttachment(strAttachment, m_AttachDet);
                                    string strAttachmentName = Path.GetFileName(strAttachment);
                                    objJournal.Attachments.Add(strAttachmentName, File.ReadAllBytes(strAttachment));                                    
                                    // The temporary file is deleted once its bytes are held in
                                    // memory by the attachment collection.
                                    File.Delete(strAttachment);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                }
                catch (Exception exCat)
                {
                    // Although the message mentions categories, this catch covers every mapping
                    // step in the block above.
                    m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", "Error while adding categories to journal :- " + exCat.Message);
                }

                try
                {
                    // The folder is switched to the journal container class before the add; if the
                    // switch fails, the add is still attempted.
                    objJournalFolder.ChangeContainerClass("IPF.Journal");
                }
                catch
                {

                }

                // This call has no inner handler, so a failure here reaches the outer catch and
                // the method returns false.
                objJournalFolder.AddMapiMessageItem(objJournal);
                try
                {
                    // Restores the class read before the add. When the folder lookup failed,
                    // strContainerClass is still null.
                    objJournalFolder.ChangeContainerClass(strContainerClass);
                }
                catch
                {

                }

                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateJournals", " Error while adding journals item due to :- " + ex.Message);
                return false;
            }
        }

        #endregion

        #region Create folder

        /// <summary>
        /// Walks p_FolderPath one backslash-separated segment at a time from the storage root,
        /// reusing existing subfolders and creating missing ones, and returns the deepest folder
        /// reached. p_FolderType is not read. A null or empty path returns the root itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FolderInfo createAsposeFolder(string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            string strLocation = "createAsposeFolder";
            string[] m_SubFolders=null;
            int m_SubFoldersCnt = 0;
            FolderInfo objFolder = null;
            FolderInfo objSubFolder = null;
            try
            {
                objFolder = m_ObjPersonalStorage.RootFolder;
                if (!string.IsNullOrEmpty(p_FolderPath))
                {
                    // Empty entries are removed, so a path like "\Inbox\\Work\" yields just
                    // "Inbox" and "Work".
                    m_SubFolders = p_FolderPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                }
                m_SubFoldersCnt = (m_SubFolders != null) ? m_SubFolders.Length : 0;


                // With no segments, the root folder is the result.
                if (m_SubFoldersCnt == 0)
                {
                    objSubFolder = objFolder;
                }
                else
                {
                    for (int p = 0; p < m_SubFoldersCnt; p++)
                    {
                        try
                        {
                            objSubFolder = null;
                            if (objFolder != null)
                            {

                                // The segment is passed through RemoveInvalidCharsFromFileName and
                                // written back into the array, so the fallback comparison below
                                // uses this processed name too.
                                m_SubFolders[p] = RemoveInvalidCharsFromFileName(m_SubFolders[p]);
                                objSubFolder = objFolder.GetSubFolder(m_SubFolders[p]);
                                if (objSubFolder == null)
                                {
                                    // The second lookup decodes %2F, %5C and %25 into '/', '\' and
                                    // '%'. %25 is replaced last, so "%252F" becomes "%2F" rather
                                    // than "/".
                                    string tmpFolderName = m_SubFolders[p].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                                    objSubFolder = objFolder.GetSubFolder(tmpFolderName);
                                    if (objSubFolder == null)
                                    {
                                        // A missing folder is created under the decoded name, so
                                        // later runs find it on the second lookup.
                                        objSubFolder = objFolder.AddSubFolder(tmpFolderName);
                                    }
                                }
                                // Descends one level so the next segment is looked up under the
                                // folder just resolved.
                                objFolder = objSubFolder;
                            }
                            else
                            {
                                // objFolder is null here only when the root was null; the walk
                                // stops and null is returned.
                                break;
                            }
                        }catch(Exception)
                        {
                            // When the lookup or creation throws, the direct children of the
                            // current folder are scanned, comparing display names
                            // case-insensitively with the processed segment. A match becomes both
                            // the next parent and the current result.
                            List<FolderInfo> lstFolder = objFolder.GetSubFolders();
                            foreach(FolderInfo objSubfolder  in lstFolder)
                            {
                                try
                                {
                                if (objSubfolder.DisplayName.ToLower() == m_SubFolders[p].ToLower())
                                {
                                    objFolder = objSubfolder;                                        
                                    objSubFolder = objFolder;
                                    break;
                                }
                                }
                                catch(Exception exSubFolders)
                                {
                                    // A failure on one child is logged and the scan moves on to
                                    // the next child.
                                    m_objLogFile.LogError("ASPOSEWriter", strLocation, " iterating folders:" + exSubFolders);
                                }
                            }                            

                        }
                    }
                }
              
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", strLocation, ex);
            }
            // Returns null when the root is missing or the last segment could not be resolved.
            return objSubFolder;
        }
        #endregion


        #region Testing methods
        /// <summary>
        /// Creates two new Unicode PST files, each named with the current time down to the second.
        /// The first holds two contacts plus a distribution list whose members point at those
        /// contacts by entry ID. The second holds a list whose members carry only a name and an
        /// address. Every exception is swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateDistributionList()
        {
            try
            {


                string firstEmail_name = "Sample Contact One";
                string firstEmail_emailaddress = "contact.one@mail.example";
                string secondEmail_name = "Sample Contact Two";
                string secondEmail_emailaddress = "contact.two@mail.example";

                string firstEntryId, secondEntryId;

                #region Save contacts
                // Disposing the PersonalStorage at the end of the using block closes the file.
                using (PersonalStorage outputPst = PersonalStorage.Create(@"C:\Users\sampleuser\Desktop\EMAIL_11111\contact_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.Second.ToString() + ".pst", FileFormatVersion.Unicode))
                {
                    FolderInfo contactsFolder = outputPst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    // AddMapiMessageItem returns the stored contact's entry ID as a Base64 string,
                    // which is decoded below to link each list member to its contact.
                    firstEntryId = contactsFolder.AddMapiMessageItem(new MapiContact(firstEmail_name, firstEmail_emailaddress));
                    secondEntryId = contactsFolder.AddMapiMessageItem(new MapiContact(secondEmail_name, secondEmail_emailaddress));

                    MapiContact distributionListHolder = new MapiContact();

                    //Create DL members
                    MapiDistributionListMember firstEmailAddress = new MapiDistributionListMember(firstEmail_name, firstEmail_emailaddress);
                    // Marking the member as a Contact entry, together with the decoded EntryId,
                    // ties it to the stored contact rather than to a bare address.
                    firstEmailAddress.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    firstEmailAddress.EntryId = Convert.FromBase64String(firstEntryId);

                    //Create another DL member
                    MapiDistributionListMember secondEmailAddress = new MapiDistributionListMember(secondEmail_name, secondEmail_emailaddress);
                    secondEmailAddress.EntryIdType = MapiDistributionListEntryIdType.Contact;
                    secondEmailAddress.EntryId = Convert.FromBase64String(secondEntryId);

                    //Create DL member collection
                    MapiDistributionListMemberCollection dlMemberCollection = new MapiDistributionListMemberCollection();
                    dlMemberCollection.Add(firstEmailAddress);
                    dlMemberCollection.Add(secondEmailAddress);

                    //Create DL
                    MapiDistributionList asposeDistributionList = new MapiDistributionList("Contact list", dlMemberCollection);

                    //Add the DL to the Contacts folder.
                    contactsFolder.AddMapiMessageItem(asposeDistributionList);

                }
                #endregion





                // Because the file name only resolves to the second, this file and the one above
                // get the same name when both are created within the same second.
                using (PersonalStorage outputPst = PersonalStorage.Create(@"C:\Users\sampleuser\Desktop\EMAIL_11111\contact_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + "_" + DateTime.Now.Minute.ToString() + "_" + DateTime.Now.Second.ToString() + ".pst", FileFormatVersion.Unicode))
                {
                    FolderInfo contactsFolder = outputPst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);

                    // Create a distribution list
                    MapiDistributionListMemberCollection dlMembers = new MapiDistributionListMemberCollection();
                    // These members get no EntryId, so they are stored with just their display
                    // name and address.
                    dlMembers.Add(new MapiDistributionListMember("Sample Member One", "member.one@mail.example"));
                    dlMembers.Add(new MapiDistributionListMember("Sample Member Two", "member.two@mail.example"));

                    MapiDistributionList asposeDistributionList = new MapiDistributionList("Simple list", dlMembers);
                    // Add the distribution list to the Contacts folder
                    contactsFolder.AddMapiMessageItem(asposeDistributionList);
                }
                

                
            }
            catch(Exception)
            {

            }
            }
        #endregion

        #region Add tasks to task folders

        /// <summary>
        /// Builds a MapiTask from p_objTaskItem and adds it to the folder at p_FolderPath, using
        /// the same folder lookup and container class switch as the journal path. Most property
        /// groups sit in separate try blocks, so one failing group leaves the others set. The
        /// method returns false only when one of the two outer catches runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool saveTaskItemToPST(TORTEZA.SysMessagingItems.TaskItem p_objTaskItem, 
            string p_FolderPath, TORTEZA.SysMessagingItems.FolderType p_FolderType)
        {
            string strAttachment = null;
            FolderInfo objTaskFolder = null;
            MapiTask objMapiTask = null;
            string strContainerClass = null;
            try
            {
                // A lookup failure is logged. A null folder then makes the add below throw, which
                // returns false.
                objTaskFolder = createAsposeFolder(p_FolderPath, p_FolderType);
                if (objTaskFolder != null)
                {
                    strContainerClass = objTaskFolder.ContainerClass;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", "Error while getiing Task folder from pst file due to :- " + ex.Message, ex);
            }

            // The four-argument constructor is used only when both subject and body are non-empty.
            // Otherwise an empty task is created and the same fields are filled in individually
            // further down.
            if (!(string.IsNullOrEmpty(p_objTaskItem.Subject)) && !(string.IsNullOrEmpty(p_objTaskItem.Body)))
            {
                objMapiTask = new MapiTask(p_objTaskItem.Subject, p_objTaskItem.Body, p_objTaskItem.StartDate, p_objTaskItem.DueDate);
            }
            else
            {
                objMapiTask = new MapiTask();
            }


            try
            {
            try
            {
                try
                {
                    objMapiTask.ActualEffort = p_objTaskItem.ActualWork;

                    objMapiTask.EstimatedEffort = p_objTaskItem.TotalWork;

                    // History and Mode are plain integer casts, so the item's numbering must match
                    // the Aspose enums.
                    objMapiTask.History = (MapiTaskHistory)p_objTaskItem.TaskHistory;

                    objMapiTask.Mode = (MapiTaskMode)p_objTaskItem.TaskMode;

                    objMapiTask.ReminderFileParameter = p_objTaskItem.ReminderSoundFile;

                    objMapiTask.ReminderSet = p_objTaskItem.ReminderSet;

                    // ReminderTime is copied only when the reminder is enabled, so a reminder time
                    // on a disabled reminder is dropped.
                    if (objMapiTask.ReminderSet)
                    {
                        objMapiTask.ReminderTime = p_objTaskItem.ReminderTime;
                    }

                    // Only TaskState values 0 through 4 are cast to MapiTaskState; anything else
                    // leaves the default state.
                    if (p_objTaskItem.TaskState >= 0 && p_objTaskItem.TaskState <= 4)
                    {
                        objMapiTask.State = (MapiTaskState)p_objTaskItem.TaskState;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", ex);
                }

                try
                {
                    MapiCalendarRecurrencePattern objRecurrence = null;
                    // RecurrenceType 0 is daily, 1 weekly and 2 monthly. Value 3 and every other
                    // value leave objRecurrence null, which is still assigned below.
                    switch (p_objTaskItem.RecurrenceType)
                    {
                        case 0:
                            MapiCalendarDailyRecurrencePattern mDaily = new MapiCalendarDailyRecurrencePattern();
                            mDaily.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                            // NoEndDate takes priority, then EndAfter gives an occurrence-count
                            // end; otherwise the pattern ends after a date. For example, NoEndDate
                            // false with EndAfter true gives EndAfterNOccurrences.
                            mDaily.EndType = p_objTaskItem.ObjectRecurrence.DailyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                : p_objTaskItem.ObjectRecurrence.DailyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                            mDaily.PatternType = MapiCalendarRecurrencePatternType.Day;
                            mDaily.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            mDaily.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            // The occurrence count and interval are cast to uint for the Aspose
                            // pattern.
                            mDaily.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence;
                            mDaily.Period = (uint)p_objTaskItem.ObjectRecurrence.DailyRecurrence.Interval;
                            objRecurrence = mDaily;
                            break;
                        case 2:
                            MapiCalendarMonthlyRecurrencePattern mMonthly = new MapiCalendarMonthlyRecurrencePattern();
                            mMonthly.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                            mMonthly.EndType = p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                : p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                            mMonthly.PatternType = MapiCalendarRecurrencePatternType.Month;
                            mMonthly.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            mMonthly.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            mMonthly.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence;
                            mMonthly.Period = (uint)p_objTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval;
                            objRecurrence = mMonthly;
                            break;
                        case 1:
                            MapiCalendarWeeklyRecurrencePattern mWeekly = new MapiCalendarWeeklyRecurrencePattern();
                            mWeekly.CalendarType = MapiCalendarRecurrenceCalendarType.Default;
                            mWeekly.EndType = p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.NoEndDate ? MapiCalendarRecurrenceEndType.NeverEnd
                                : p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.EndAfter ? MapiCalendarRecurrenceEndType.EndAfterNOccurrences : MapiCalendarRecurrenceEndType.EndAfterDate;
                            mWeekly.PatternType = MapiCalendarRecurrencePatternType.Week;
                            mWeekly.StartDate = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            mWeekly.EndDate = p_objTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            // The weekly pattern is passed by ref to AssignWeeklyRec_task after
                            // the dates are set and before the count and period are filled.
                            AssignWeeklyRec_task(p_objTaskItem, ref mWeekly);

                            mWeekly.OccurrenceCount = (uint)p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence;
                            mWeekly.Period = (uint)p_objTaskItem.ObjectRecurrence.WeeklyRecurrence.Interval;
                            objRecurrence = mWeekly;
                            break;
                        case 3:
                            break;
                        default:
                            break;
                    }
                    // Assigned even when null, so a task with no supported recurrence type gets no
                    // pattern.
                    objMapiTask.Recurrence = objRecurrence;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", "Error While set Recurrence : " + ex);
                }

                try
                {
                    // The importance bytes come from BitConverter.GetBytes, so the width follows
                    // the declared type of Importance, for example 4 bytes for an int.
                    MapiProperty importanceProperty = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, BitConverter.GetBytes(p_objTaskItem.Importance));
                    objMapiTask.SetProperty(importanceProperty);
                    importanceProperty = null;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", ex);
                }

                try
                {
                    // Priority is written the same way as importance: the raw bytes of the item's
                    // value go into PR_PRIORITY.
                    MapiProperty propPriority = new MapiProperty(MapiPropertyTag.PR_PRIORITY, BitConverter.GetBytes(p_objTaskItem.Priority));
                    objMapiTask.SetProperty(propPriority);
                    propPriority = null;
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", ex);
                }

                if (!(string.IsNullOrEmpty(p_objTaskItem.Owner)))
                {
                    objMapiTask.Users.Owner = p_objTaskItem.Owner;
                }

                // Ownership is always cast and assigned, even when the item value is zero.
                objMapiTask.Users.Ownership = (MapiTaskOwnership)(p_objTaskItem.Ownership);

                if (!(string.IsNullOrEmpty(p_objTaskItem.SenderEmailAddress)))
                {
                    objMapiTask.Users.Assigner.EmailAddress = p_objTaskItem.SenderEmailAddress;
                }
                if (!(string.IsNullOrEmpty(p_objTaskItem.SenderEmailType)))
                {
                    objMapiTask.Users.Assigner.AddressType = p_objTaskItem.SenderEmailType;
                }
                if (!(string.IsNullOrEmpty(p_objTaskItem.SenderName)))
                {
                    // The chained assignment gives the assigner the same display name and original
                    // display name.
                    objMapiTask.Users.Assigner.DisplayName = objMapiTask.Users.Assigner.OriginalDisplayName = p_objTaskItem.SenderName;
                }

                if (!(string.IsNullOrEmpty(p_objTaskItem.Delegator)))
                {
                    objMapiTask.Users.Delegator = p_objTaskItem.Delegator;
                }

                if (!(string.IsNullOrEmpty(p_objTaskItem.To)))
                {
                    // Recipient strings for To, CC and BCC are handed to AddTaskRecipeints with
                    // their recipient type, and the task is passed by ref.
                    AddTaskRecipeints(p_objTaskItem.To, MapiRecipientType.MAPI_TO, ref objMapiTask);
                }
                if (!(string.IsNullOrEmpty(p_objTaskItem.CC)))
                {
                    AddTaskRecipeints(p_objTaskItem.CC, MapiRecipientType.MAPI_CC, ref objMapiTask);
                }
                if (!(string.IsNullOrEmpty(p_objTaskItem.BCC)))
                {
                    AddTaskRecipeints(p_objTaskItem.BCC, MapiRecipientType.MAPI_BCC, ref objMapiTask);
                }
                

                // Only values above 0 and up to 100 are copied. For example, 50 is set, while 0 or
                // 150 leaves the task's default.
                if (p_objTaskItem.PercentComplete > 0 && p_objTaskItem.PercentComplete <= 100)
                {
                    objMapiTask.PercentComplete = p_objTaskItem.PercentComplete;
                }


                // Subject is assigned again here so that tasks built with the empty constructor
                // also get it.
                if (!(string.IsNullOrEmpty(p_objTaskItem.Subject)))
                {
                    objMapiTask.Subject = p_objTaskItem.Subject;
                }
                                   

                

                try
                {
                    // Start, due and completion dates are each copied only when they are neither
                    // the sentinel date, MinValue nor MaxValue. When copied, they overwrite any
                    // dates given to the constructor.
                    if ((p_objTaskItem.StartDate != System.DateTime.Parse("1/1/4500 12:00:00 AM")) && p_objTaskItem.StartDate != System.DateTime.MinValue && p_objTaskItem.StartDate != System.DateTime.MaxValue)
                    {
                        objMapiTask.StartDate = p_objTaskItem.StartDate;
                    }
                }
                catch (Exception)
                {

                }

                try
                {
                    if ((p_objTaskItem.DueDate != System.DateTime.Parse("1/1/4500 12:00:00 AM")) && (p_objTaskItem.DueDate != System.DateTime.MaxValue && p_objTaskItem.DueDate != System.DateTime.MinValue))
                    {
                        objMapiTask.DueDate = p_objTaskItem.DueDate;
                    }
                }
                catch(Exception)
                {

                }

                try
                {
                    if ((p_objTaskItem.DateCompleted != System.DateTime.Parse("1/1/4500 12:00:00 AM")) && p_objTaskItem.DateCompleted != System.DateTime.MinValue && p_objTaskItem.DateCompleted != System.DateTime.MaxValue)
                    {
                        objMapiTask.DateCompleted = p_objTaskItem.DateCompleted;
                    }
                }
                catch (Exception)
                {

                }

                try
                {
                    // A positive status is copied first. The Complete flag then forces Complete
                    // whatever status the item carried.
                    if ((int)p_objTaskItem.Status > 0)
                    {
                        objMapiTask.Status = p_objTaskItem.Status;
                    }

                    if (p_objTaskItem.Complete)
                    {
                        objMapiTask.Status = MapiTaskStatus.Complete;
                    }
                }
                catch (Exception)
                {

                }

                try
                {
                    // Plain, RTF and HTML bodies are applied in that order, so when several are
                    // present the HTML content is the last one set.
                    if (!(string.IsNullOrEmpty(p_objTaskItem.Body)))
                    {
                        objMapiTask.Body = p_objTaskItem.Body;
                    }
                    if (!(string.IsNullOrEmpty(p_objTaskItem.RTFBody)))
                    {
                        objMapiTask.SetBodyContent(p_objTaskItem.RTFBody, BodyContentType.Rtf);
                    }
                    if (!(string.IsNullOrEmpty(p_objTaskItem.HTMLBody)))
                    {
                        objMapiTask.SetBodyContent(p_objTaskItem.HTMLBody, BodyContentType.Html);
                    }

                }
                catch (Exception)
                {

                }

                // Attachments follow the same rules as the journal path: bytes are added directly,
                // embedded mail goes through a temporary file, and anything else is skipped.
                if (p_objTaskItem.Attachments != null)
                {
                    foreach (TORTEZA.SysMessagingItems.Attachment m_AttachDet in p_objTaskItem.Attachments)
                    {
                        try
                        {
                            if (m_AttachDet.AsArray != null)
                            {
                                objMapiTask.Attachments.Add(m_AttachDet.FileName, m_AttachDet.AsArray);
                            }
                            else if (m_AttachDet.AsArray == null && m_AttachDet.IsEmbeded)
                            {
                                strAttachment = CreateEmbeddedAttachment(strAttachment, m_AttachDet);
                                string strAttachmentName = Path.GetFileName(strAttachment);
                                objMapiTask.Attachments.Add(strAttachmentName, File.ReadAllBytes(strAttachment));                                
                                File.Delete(strAttachment);
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                

               

            }
            catch (Exception ex)
            {
                // Failures in the mapping block are logged here, but the method still goes on to
                // set categories and add the task.
                string log = "Erroe while assigning Task property due to :- " + ex.Message + Environment.NewLine;
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", log);
            }

            try
            {
                // Categories sit outside the main mapping block, so they are still applied when an
                // earlier mapping step threw.
                if (!string.IsNullOrEmpty(p_objTaskItem.Categories))
                {
                    
                    char[] delimiters = { ',', ';' };
                    string[] m_categoryAs = p_objTaskItem.Categories.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

                    objMapiTask.Categories = m_categoryAs;
                }
            }
            catch (Exception ex)
            {
                string log = "Error while adding categories to Task :- " + ex.Message;
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", log);
            }

            try
            {
                // Applies the History and Ownership copied from the item earlier once more.
                objMapiTask.History = (MapiTaskHistory)p_objTaskItem.TaskHistory;
                // Ownership is reassigned just before the add, after all other user fields have
                // been set.
                objMapiTask.Users.Ownership = (MapiTaskOwnership)p_objTaskItem.Ownership;
                try
                {
                    // The folder is switched to the task container class for the add, and a failed
                    // switch is ignored.
                    objTaskFolder.ChangeContainerClass("IPF.Task");
                }
                catch
                {

                }
                // A failure here is caught just below, logged, and makes the method return false.
                objTaskFolder.AddMapiMessageItem(objMapiTask);
                try
                {
                    // Restores the container class captured after the folder lookup.
                    objTaskFolder.ChangeContainerClass(strContainerClass);
                }
                catch
                {

                }
            }
            catch(Exception ex)
            {
                string log = "Error while adding Task object to task folder due to :- " + ex.Message + Environment.NewLine;
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", log);
                return false;
            }            
            }
            catch (Exception ex)
            {
                string log = "Erroe while adding task details due to :- " + ex.Message + Environment.NewLine;
                m_objLogFile.LogError("ASPOSEWriter", "AddTaskItem", log);
                return false;
            }

            // Reached only when neither outer catch ran, even if individual property groups failed
            // and were logged.
            return true;
        }


        #endregion

        #region set the Calender Mapi fields

        /// <summary>
        /// Copies sent, received, creation and modification times plus importance from the
        /// appointment onto f_objMapiMsg. Each date is skipped when it is MinValue or MaxValue.
        /// Everything shares one try block, so the first failure skips the remaining properties.
        /// The method is static, so m_objLogFile must be a static member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetAppointmentCalenderMapiFields(TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref MapiMessage f_objMapiMsg)
        {
            try
            {
                if (p_AppointmentObj.SentOn != DateTime.MinValue && p_AppointmentObj.SentOn != DateTime.MaxValue)
                {
                    // convertDateTime supplies the property value for each timestamp before it is
                    // set on the message.
                    MapiProperty propOrigDate = new MapiProperty(MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, convertDateTime(p_AppointmentObj.SentOn));
                    f_objMapiMsg.SetProperty(propOrigDate);
                    propOrigDate = null;
                }

                if (p_AppointmentObj.ReceivedTime != DateTime.MinValue && p_AppointmentObj.ReceivedTime != DateTime.MaxValue)
                {
                    MapiProperty propInternalDate = new MapiProperty(MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, convertDateTime(p_AppointmentObj.ReceivedTime));
                    f_objMapiMsg.SetProperty(propInternalDate);
                    propInternalDate = null;
                }

                if (p_AppointmentObj.CreationTime != DateTime.MinValue && p_AppointmentObj.CreationTime != DateTime.MaxValue)
                {
                    MapiProperty propCreateDate = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_AppointmentObj.CreationTime));
                    f_objMapiMsg.SetProperty(propCreateDate);
                    propCreateDate = null;
                }

                if (p_AppointmentObj.LastModificationTime != DateTime.MinValue && p_AppointmentObj.LastModificationTime != DateTime.MaxValue)
                {
                    MapiProperty propModDate = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_AppointmentObj.LastModificationTime));
                    f_objMapiMsg.SetProperty(propModDate);
                    propModDate = null;
                }

                // Importance values 0 to 3 are written into an 8-byte buffer with only the first
                // byte set. For example, 2 gives 02 followed by seven zero bytes. Values outside
                // that range leave PR_IMPORTANCE untouched.
                if (p_AppointmentObj.Importance >= 0 && p_AppointmentObj.Importance <= 3)
                {
                    byte[] b = new byte[8];
                    b[0] = Convert.ToByte(p_AppointmentObj.Importance);
                    MapiProperty mImportance = new MapiProperty(MapiPropertyTag.PR_IMPORTANCE, b);
                    f_objMapiMsg.SetProperty(mImportance);
                    mImportance = null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "SetAppointmentCalenderMapiFields", ex);
            }
        }
        #endregion


        /// <summary>
        /// Writes the attachment's embedded mail to a file under m_tempStoragePath and returns that
        /// path. Callers read the file and then delete it. The incoming f_msgFilePath value is
        /// always replaced. EmbeddedMessage is cast to Mail, so any other kind throws, which the
        /// callers' per-attachment catch absorbs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateEmbeddedAttachment(string f_msgFilePath, TORTEZA.SysMessagingItems.Attachment attach)
        {
            TORTEZA.SysMessagingItems.Mail objEmbeddedMail = (TORTEZA.SysMessagingItems.Mail)attach.EmbeddedMessage;
            // Each invalid file name character is replaced with '_', and the cleaned name is
            // written back onto the attachment object itself.
            char[] invalidCharsList = Path.GetInvalidFileNameChars();
            foreach (char item in invalidCharsList)
            {
                attach.FileName = attach.FileName.Replace(item, '_');
            }

            // Without an Extension the cleaned name is used as is. When the name itself has no
            // extension, Extension is appended; otherwise ".msg" is appended. For example,
            // "Report" with ".msg" gives "Report.msg", and "Report.txt" gives "Report.txt.msg".
            if (string.IsNullOrEmpty(attach.Extension))
            {
                f_msgFilePath = m_tempStoragePath + @"\" + attach.FileName;
            }
            else if (string.IsNullOrEmpty(Path.GetExtension(attach.FileName)))
            {
                f_msgFilePath = m_tempStoragePath + @"\" + attach.FileName + attach.Extension;
            }
            else
            {
                f_msgFilePath = m_tempStoragePath + @"\" + attach.FileName + ".msg";
            }
            MailManipulator objMM = new MailManipulator();
            // The embedded mail goes by ref to convertEmailItemToMsg along with the target path
            // and the temporary storage folder.
            objMM.convertEmailItemToMsg(ref objEmbeddedMail, f_msgFilePath, m_tempStoragePath);

            return f_msgFilePath;
        }
        #endregion
    }
}
