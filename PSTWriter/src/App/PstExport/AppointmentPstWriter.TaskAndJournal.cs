/*
 * Converts task and journal items from the TORTEZA.SysMessagingItems model into Aspose MAPI
 * objects and adds them to folders of the open PersonalStorage, with helpers for appointment
 * timestamps, importance and recurrence. AddTaskItem and AddJournalItem both first resolve or
 * create their target folder through createAsposeFolder, which walks a backslash-separated path
 * down from the store's root. They then copy fields in guarded blocks, so a failure in one block
 * is logged through ErrorLog or ignored and the later steps still run. Embedded message
 * attachments go through SaveEmbeddedMessage, which writes a temporary .msg file under
 * OutputFolder that the caller reads into the attachment and then deletes. CreateSampleContactsPst
 * stands apart and writes two new PST files with sample contacts and distribution lists.
 */
using System;
using Logger;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysMessagingItems;

namespace App.PstExport {
  internal partial class AppointmentPstWriter : PSTWriter.PSTWriter {
    /// <summary>
    /// Every logging call in this file goes through this static field, so all instances share one
    /// logger and it has to be assigned before any error path runs; otherwise the LogError call
    /// inside a catch throws, and that exception is not logged.
    /// </summary>
    public static Logger.ExceptionLogger ErrorLog;
    /// <summary>
    /// Root for every folder path resolved by createAsposeFolder; if it is null there, that method
    /// logs the error and returns null, and the later add then fails.
    /// </summary>
    private PersonalStorage personalStorage;
    /// <summary>
    /// Directory where SaveEmbeddedMessage writes the temporary .msg file for each embedded
    /// attachment; it is joined to the file name with a single backslash.
    /// </summary>
    internal string OutputFolder;
    /// <summary>
    /// Builds a MapiTask from taskItem and adds it to the folder at folderPath. It returns false
    /// only when storing the task, or a step outside the inner property blocks, throws; a task can
    /// therefore be stored with some fields missing.
    /// </summary>
    private bool AddTaskItem( TaskItem taskItem, string folderPath, FolderType folderType) {
      string embeddedMsgPath = null;
      FolderInfo taskFolder = null;
      Aspose.Email.Mapi.MapiTask mapiTask = null;
      string containerClass = null;
      try {
        // A failed lookup is only logged here; taskFolder stays null, the task is still built, and
        // the add near the end throws, so the method returns false.
        taskFolder = createAsposeFolder( folderPath, folderType);
        if ( taskFolder != null) containerClass = taskFolder.ContainerClass;
      }
      catch ( System.Exception ex) {
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error while getiing Task folder from pst file due to :- " +  ex.Message,  ex);
      }
      // The four-argument constructor is used only when subject and body are both non-empty;
      // otherwise the parameterless one is used, and subject, dates and body are filled in further
      // down from the same item.
      if (  !System.String.IsNullOrEmpty( taskItem.Subject) && !System.String.IsNullOrEmpty( taskItem.Body)) mapiTask = new Aspose.Email.Mapi.MapiTask( taskItem.Subject,  taskItem.Body,  taskItem.StartDate,  taskItem.DueDate); else mapiTask = new Aspose.Email.Mapi.MapiTask();
      try {
      try {
        try {
          // These eight assignments share one try, so the first one that throws skips the rest; a
          // failed History cast, for example, leaves Mode, the reminder fields and State unset.
          mapiTask. ActualEffort =  taskItem. ActualWork;
          mapiTask. EstimatedEffort =  taskItem. TotalWork;
          mapiTask. History = ( Aspose.Email.Mapi.MapiTaskHistory ) taskItem. TaskHistory;
          mapiTask. Mode = ( Aspose.Email.Mapi.MapiTaskMode) taskItem. TaskMode;
          mapiTask. ReminderFileParameter =  taskItem. ReminderSoundFile;
          mapiTask. ReminderSet =  taskItem. ReminderSet;
          mapiTask. ReminderTime =  taskItem. ReminderTime;
          // Only states 0 through 4 are cast; -1 or 5 leaves State as the constructor set it.
          if (  taskItem. TaskState >= 0 &&  !( taskItem. TaskState > 4)) mapiTask. State = ( Aspose.Email.Mapi.MapiTaskState) taskItem. TaskState;
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  ex);
        }
        try {
          Aspose.Email.Mapi.MapiCalendarRecurrencePattern recurrencePattern = null;
          // Type 3 and any value not listed leave the pattern null. The pattern built here is
          // assigned to the task after the switch.
          switch ( taskItem. RecurrenceType) {
            case 0:
              recurrencePattern = new Aspose.Email.Mapi.MapiCalendarDailyRecurrencePattern();
              recurrencePattern.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              // EndType comes from the pattern's own end flags: no end date, an end after its
              // occurrences, else its end date.
              recurrencePattern.EndType = taskItem. ObjectRecurrence. DailyRecurrence. NoEndDate ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.NeverEnd
                : taskItem. ObjectRecurrence. DailyRecurrence. EndAfter ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterNOccurrences : Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterDate;
              recurrencePattern.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Day;
              break;
            case 2:
              recurrencePattern = new Aspose.Email.Mapi.MapiCalendarMonthlyRecurrencePattern();
              recurrencePattern.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              recurrencePattern.EndType = taskItem. ObjectRecurrence. MonthlyRecurrence. NoEndDate ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.NeverEnd
                : taskItem. ObjectRecurrence. MonthlyRecurrence. EndAfter ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterNOccurrences : Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterDate;
              recurrencePattern.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Month;
              break;
            case 1:
              Aspose.Email.Mapi.MapiCalendarWeeklyRecurrencePattern weeklyPattern = new Aspose.Email.Mapi.MapiCalendarWeeklyRecurrencePattern();
              weeklyPattern.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              weeklyPattern.EndType = taskItem. ObjectRecurrence. WeeklyRecurrence. NoEndDate ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.NeverEnd
                : taskItem. ObjectRecurrence. WeeklyRecurrence. EndAfter ? Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterNOccurrences : Aspose.Email.Mapi.MapiCalendarRecurrenceEndType.EndAfterDate;
              weeklyPattern.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Week;
              // The pattern is passed by ref and copied into recurrencePattern only afterwards, so
              // whatever this call leaves in weeklyPattern, even a replacement object, is what the
              // task receives.
              SetTaskWeeklyRecurrence( taskItem, ref weeklyPattern);
              recurrencePattern = weeklyPattern;
              break;
            case 3:
            break;
          }
          // If building the pattern throws, for example because the matching sub-recurrence on
          // ObjectRecurrence is null, this assignment is skipped and the task gets no recurrence
          // from this step.
          mapiTask.Recurrence = recurrencePattern;
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error While set Recurrence : " +  ex);
        }
        try {
          // Importance and priority are written as raw MAPI properties from the BitConverter bytes
          // of the source values, each in its own try so that one failing does not stop the other.
          Aspose.Email.Mapi.MapiProperty importanceProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_IMPORTANCE, System.BitConverter.GetBytes( taskItem.Importance));
          mapiTask.SetProperty( importanceProperty);
          importanceProperty = null;
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  ex);
        }
        try {
          Aspose.Email.Mapi.MapiProperty priorityProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_PRIORITY, System.BitConverter.GetBytes( taskItem.Priority));
          mapiTask.SetProperty( priorityProperty);
          priorityProperty = null;
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  ex);
        }
        // Owner and the assigner fields are overwritten only by non-empty source values, while
        // Ownership on the next line is always copied; DisplayName and OriginalDisplayName both
        // get the sender name.
        if (  !System.String.IsNullOrEmpty( taskItem.Owner)) mapiTask.Users.Owner =  taskItem.Owner;
        mapiTask.Users.Ownership = ( Aspose.Email.Mapi.MapiTaskOwnership) taskItem.Ownership;
        if (  !System.String.IsNullOrEmpty( taskItem.SenderEmailAddress)) mapiTask.Users.Assigner.EmailAddress =  taskItem.SenderEmailAddress;
        if (  !System.String.IsNullOrEmpty( taskItem.SenderEmailType)) mapiTask.Users.Assigner.AddressType =  taskItem.SenderEmailType;
        if (  !System.String.IsNullOrEmpty( taskItem.SenderName)) mapiTask.Users.Assigner.DisplayName = mapiTask.Users.Assigner.OriginalDisplayName =  taskItem.SenderName;
        if (  !System.String.IsNullOrEmpty( taskItem.Delegator)) mapiTask.Users.Delegator =  taskItem.Delegator;
        if (  !System.String.IsNullOrEmpty( taskItem.To)) {
          // To, CC and BCC are passed only when non-empty, each with its own recipient type; the
          // task goes by ref, so the helper works on this same object.
          AddTaskRecipeints( taskItem.To, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref mapiTask);
        }
        if (  !System.String.IsNullOrEmpty( taskItem.CC)) {
          AddTaskRecipeints( taskItem.CC, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref mapiTask);
        }
        if (  !System.String.IsNullOrEmpty( taskItem.BCC)) {
          AddTaskRecipeints( taskItem.BCC, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref mapiTask);
        }
        // Only values from 1 to 100 are copied: 0 keeps the default, and 150 or a negative value
        // is dropped rather than clamped.
        if (  taskItem.PercentComplete > 0 &&  !( taskItem.PercentComplete > 100)) mapiTask.PercentComplete =  taskItem.PercentComplete;
        // This covers the parameterless-constructor case, where a subject with an empty body would
        // otherwise never reach the task.
        if (  !System.String.IsNullOrEmpty( taskItem.Subject)) mapiTask.Subject =  taskItem.Subject;
        try {
          // The start date is copied unless it equals one of three excluded values: the parsed
          // 1/1/4500 date, MinValue or MaxValue. In those cases it becomes 24 hours before the due
          // date, so a due time of 09:00 on the 10th gives a start of 09:00 on the 9th. If DueDate
          // is MinValue, Subtract throws and the empty catch leaves the start unchanged.
          if (  taskItem.StartDate != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  taskItem.StartDate != System.DateTime.MinValue &&  taskItem.StartDate != System.DateTime.MaxValue) mapiTask.StartDate =  taskItem.StartDate; else {
            System.TimeSpan oneDay = new System.TimeSpan( 24, 0, 0);
            mapiTask.StartDate = taskItem.DueDate.Subtract( oneDay);
          }
        }
        catch ( System.Exception) {
        }
        try {
          // The due date and the completion date below are each copied only when they match none
          // of the same three excluded values.
          if (  taskItem.DueDate != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  taskItem.DueDate != System.DateTime.MaxValue &&  taskItem.DueDate != System.DateTime.MinValue) mapiTask.DueDate =  taskItem.DueDate;
        }
        catch ( System.Exception) {
        }
        try {
          if (  taskItem.DateCompleted != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  taskItem.DateCompleted != System.DateTime.MinValue &&  taskItem.DateCompleted != System.DateTime.MaxValue) mapiTask.DateCompleted =  taskItem.DateCompleted;
        }
        catch ( System.Exception) {
        }
        try {
          // A positive Status is copied first, and a true Complete flag then overrides it, so
          // Complete wins over any Status value.
          if (  taskItem.Status > 0) mapiTask. Status =  taskItem. Status;
          if ( taskItem. Complete) mapiTask. Status = Aspose.Email.Mapi.MapiTaskStatus.Complete;
        }
        catch ( System.Exception) {
        }
        try {
          // The plain, RTF and HTML bodies are applied in this order, so when several are present
          // the HTML call is the last to set body content; one failure here silently skips the
          // remaining forms.
          if (  !System.String.IsNullOrEmpty( taskItem.Body)) mapiTask.Body =  taskItem.Body;
          if (  !System.String.IsNullOrEmpty( taskItem.RTFBody)) {
            mapiTask.SetBodyContent( taskItem.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
          }
          if (  !System.String.IsNullOrEmpty( taskItem.HTMLBody)) {
            mapiTask.SetBodyContent( taskItem.HTMLBody, Aspose.Email.Mapi.BodyContentType.Html);
          }
        }
        catch ( System.Exception) {
        }
        if (  taskItem.Attachments != null) {
          // Each attachment has its own empty catch, so a failing attachment is dropped without
          // logging and the loop moves on. Attachments with bytes are added directly, while an
          // embedded message without bytes is converted to a file, read back and then deleted.
          foreach ( Attachment attachment in  taskItem.Attachments) {
            try {
              if ( attachment.AsArray != null) mapiTask.Attachments.Add( attachment.FileName,  attachment.AsArray); else if ( attachment.AsArray == null &&  attachment.IsEmbeded) {
                // embeddedMsgPath holds the last saved path across loop passes, and SaveEmbeddedMessage
                // overwrites it each time.
                embeddedMsgPath = SaveEmbeddedMessage( embeddedMsgPath,  attachment);
                string attachmentName = System.IO.Path.GetFileName( embeddedMsgPath);
                mapiTask.Attachments.Add( attachmentName, System.IO.File.ReadAllBytes( embeddedMsgPath));
                System.IO.File.Delete( embeddedMsgPath);
              }
            }
            catch {
            }
          }
        }
      }
      catch ( System.Exception ex) {
        // Errors that escape the inner blocks, such as from recipients or owner fields, are logged
        // here, and the method still goes on to categories and storing the task.
        string errorMessage = "Erroe while assigning Task property due to :- " +  ex.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  errorMessage);
      }
      try {
        if (  !System.String.IsNullOrEmpty( taskItem.Categories)) {
          char[] separators = new char[] {
            ',',
            ';'
          };
          // Splitting on ',' and ';' with empty entries removed turns "Red; Blue,,Green" into
          // "Red", " Blue" and "Green"; spaces are not trimmed.
          string[] categories = taskItem.Categories.Split( separators, System.StringSplitOptions.RemoveEmptyEntries);
          mapiTask.Categories = categories;
        }
      }
      catch ( System.Exception ex) {
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error while adding categories to Task :- " +  ex.Message);
      }
      try {
        // These two assignments keep the history and ownership copied from the source item.
        mapiTask.History = ( Aspose.Email.Mapi.MapiTaskHistory ) taskItem. TaskHistory;
        mapiTask.Users.Ownership = ( Aspose.Email.Mapi.MapiTaskOwnership) taskItem.Ownership;
        // The folder's class is switched to IPF.Task so the task item can be added, then restored
        // to the class read at the start. If the folder lookup failed, taskFolder is null and the outer
        // catch returns false.
        try {
          taskFolder.ChangeContainerClass( "IPF.Task");
        }
        catch {
        }
        // A throw here, including the null-folder case, is caught below and makes the method
        // return false.
        taskFolder.AddMapiMessageItem( mapiTask);
        try {
          taskFolder.ChangeContainerClass( containerClass);
        }
        catch {
        }
      }
      catch ( System.Exception ex) {
        string errorMessage = "Error while adding Task object to task folder due to :- " +  ex.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  errorMessage);
        return false;
      }
      }
      catch ( System.Exception ex) {
        // This handler catches anything the inner handlers let through, including an exception
        // thrown by a logging call inside one of them, and reports failure.
        string errorMessage = "Erroe while adding task details due to :- " +  ex.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  errorMessage);
        return false;
      }
      return true;
    }
    /// <summary>
    /// Picks a path under OutputFolder for an embedded message, has MailManipulator convert the
    /// message at that path, and returns the path for the caller to read and delete. Invalid
    /// file-name characters in the attachment's FileName are replaced with '_' on the attachment
    /// object itself.
    /// </summary>
    private string SaveEmbeddedMessage( string msgFilePath, Attachment attachment) {
      Mail embeddedMail = ( TORTEZA.SysMessagingItems.Mail) attachment.EmbeddedMessage;
      TORTEZA.MessagingHelper.MailManipulator mailManipulator;
      foreach ( char invalidChar in System.IO.Path.GetInvalidFileNameChars()) {
        attachment.FileName = attachment.FileName.Replace( invalidChar, '_');
      }
      // With an empty Extension, FileName "a:b" becomes OutputFolder\a_b; with Extension ".eml",
      // "notes" becomes OutputFolder\notes.eml, while "notes.txt" already has an extension and
      // becomes OutputFolder\notes.txt.msg.
      if ( System.String.IsNullOrEmpty( attachment.Extension)) {
        msgFilePath = OutputFolder + "\\" + attachment.FileName;
      }
      else {
        if ( System.String.IsNullOrEmpty( System.IO.Path.GetExtension( attachment.FileName))) {
          msgFilePath = OutputFolder + "\\" + attachment.FileName + attachment.Extension;
        }
        else msgFilePath = OutputFolder + "\\" + attachment.FileName + ".msg";
      }
      mailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
      // Both callers read the file at the returned path straight after this call, so they rely on
      // the conversion having written it there.
      mailManipulator.convertEmailItemToMsg( ref embeddedMail, msgFilePath, OutputFolder);
      return msgFilePath;
    }
    /// <summary>
    /// Stores one journal entry in the folder at folderPath. It returns false only when adding the
    /// item, or the folder lookup, fails; errors in individual fields are logged and the item is
    /// still stored.
    /// </summary>
    private bool AddJournalItem( JournalItem journalItem, string folderPath, FolderType folderType) {
      Aspose.Email.Mapi.MapiJournal mapiJournal = new Aspose.Email.Mapi.MapiJournal();
      FolderInfo journalFolder = null;
      string containerClass = null;
      string embeddedMsgPath = null;
      try {
        try {
          journalFolder = createAsposeFolder( folderPath, folderType);
          if ( journalFolder != null) containerClass = journalFolder.ContainerClass;
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  " Error while getting journal folder from PST file due to :- " +  ex.Message,  ex);
        }
        // All journal fields share this one try, so the first field that throws skips every field
        // after it, attachments included, while the entry is still stored below.
        try {
          if (  !System.String.IsNullOrEmpty( journalItem.Body)) mapiJournal.Body =  journalItem.Body;
          // When several document flags are set, the first in the order Posted, Printed, Routed,
          // Saved wins; with none set the status is None.
          if ( journalItem.DocPosted) mapiJournal.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Posted; else if ( journalItem.DocPrinted) mapiJournal.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Printed; else if ( journalItem.DocRouted) mapiJournal.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Routed; else if ( journalItem.DocSaved) mapiJournal.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Saved; else mapiJournal.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.None;
          if (  !System.String.IsNullOrEmpty( journalItem.TypeDescription)) mapiJournal.Description =  journalItem.TypeDescription;
          // HasAttachments reflects only whether the source list is non-empty, not how many of its
          // attachments are actually added below.
          if (  journalItem.Attachments != null &&  journalItem.Attachments.Count > 0) mapiJournal.Flags = Aspose.Email.Mapi.MapiJournalFlags.HasAttachments; else mapiJournal.Flags = Aspose.Email.Mapi.MapiJournalFlags.None;
          if (  journalItem.Start != System.DateTime.Parse( "1/1/4500 12:00:00 AM")) mapiJournal.StartTime =  journalItem.Start;
          // The end time is copied unless it is the 1/1/4500 value or MinValue; otherwise it is
          // the start plus Duration minutes, so a start of 14:00 with Duration 45 ends at 14:45.
          if (  journalItem.End != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  journalItem.End != System.DateTime.MinValue) mapiJournal.EndTime =  journalItem.End; else {
            mapiJournal.EndTime = mapiJournal.StartTime.Add( new System.TimeSpan( 0, journalItem.Duration, 0));
          }
          if (  !System.String.IsNullOrEmpty( journalItem.Subject)) mapiJournal.Subject =  journalItem.Subject;
          // Description was set from TypeDescription above, and a non-empty Type replaces it here,
          // so Type takes precedence.
          if (  !System.String.IsNullOrEmpty( journalItem.Type)) mapiJournal.Description =  journalItem.Type;
          // Companies are split only on ';', and empty entries are kept, so "A;;B" gives "A", ""
          // and "B".
          if (  !System.String.IsNullOrEmpty( journalItem.Companies)) mapiJournal.Companies =  journalItem.Companies.Split( new char[] { ';' });
          if (  !System.String.IsNullOrEmpty( journalItem.Categories)) {
            char[] separators = new char[] {
              ',',
              ';'
            };
            string[] categories = journalItem.Categories.Split( separators, System.StringSplitOptions.RemoveEmptyEntries);
            mapiJournal.Categories = categories;
          }
          if (  !System.String.IsNullOrEmpty( journalItem.RTFBody)) {
            // The RTF is loaded into a Windows Forms RichTextBox only to extract its plain text,
            // which replaces any Body set earlier; the formatting is lost.
            using ( System.Windows.Forms.RichTextBox richTextBox = new System.Windows.Forms.RichTextBox()) {
              richTextBox.Rtf =  journalItem.RTFBody;
              mapiJournal.Body = richTextBox.Text;
            }
          }
          if (  journalItem.Attachments != null) {
            foreach ( Attachment attachment in  journalItem.Attachments) {
              try {
                if ( attachment.AsArray != null) mapiJournal.Attachments.Add( attachment.FileName,  attachment.AsArray); else if ( attachment.AsArray == null &&  attachment.IsEmbeded) {
                  embeddedMsgPath = SaveEmbeddedMessage( embeddedMsgPath,  attachment);
                  string attachmentName = System.IO.Path.GetFileName( embeddedMsgPath);
                  mapiJournal.Attachments.Add( attachmentName, System.IO.File.ReadAllBytes( embeddedMsgPath));
                  System.IO.File.Delete( embeddedMsgPath);
                }
              }
              catch {
              }
            }
          }
        }
        catch ( System.Exception ex) {
          ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  "Error while adding categories to journal :- " +  ex.Message);
        }
        try {
          // The class is switched to IPF.Journal for the add and then set back to the class read
          // at lookup, each change in its own empty catch, so only the add itself can make the
          // method fail.
          journalFolder.ChangeContainerClass( "IPF.Journal");
        }
        catch {
        }
        journalFolder.AddMapiMessageItem( mapiJournal);
        try {
          journalFolder.ChangeContainerClass( containerClass);
        }
        catch {
        }
        return true;
      }
      catch ( System.Exception ex) {
        ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  " Error while adding journals item due to :- " +  ex.Message);
        return false;
      }
      finally {
      }
    }
    /// <summary>
    /// Resolves a backslash-separated path below personalStorage.RootFolder, creating each missing
    /// level, and returns the last folder reached. A null or empty path, or one that splits into
    /// nothing, returns the root itself.
    /// </summary>
    private FolderInfo createAsposeFolder( string p_FolderPath, FolderType p_FolderType) {
      string methodName = "createAsposeFolder";
      string[] folderNames = null;
      int folderCount = 0;
      FolderInfo parentFolder = null;
      FolderInfo folder = null;
      string containerClass = string.Empty;
      try {
        switch (  p_FolderType) {
          case  TORTEZA.SysMessagingItems.FolderType.Note:
            containerClass = "IPF.Note";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Contact:
            containerClass = "IPF.Contact";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.GALContact:
            containerClass = "IPF.Contact";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Journals:
            containerClass = "IPF.Journal";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Mails:
            containerClass = "IPF.Mail";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Meetings:
            containerClass = "";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Notes:
            containerClass = "IPF.StickyNote";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Tasks:
            containerClass = "IPF.Task";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Unknown:
            containerClass = "";
          break;
        }
        parentFolder =  personalStorage.RootFolder;
        if (  !System.String.IsNullOrEmpty( p_FolderPath)) {
          // The check ignores case, but the replacement matches only "Calendar" as written, so
          // "Inbox\Calendar" is looked up as "Inbox\Calender".
          if ( p_FolderPath.ToLower().Contains( "calendar")) {
            p_FolderPath = p_FolderPath.Replace( "Calendar", "Calender");
          }
          // Empty entries are dropped, so "\Inbox\\Sub\" yields two levels, Inbox and Sub.
          folderNames = p_FolderPath.Split( new string[] {
            "\\"
          }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        folderCount =  folderNames != null ? folderNames.Length : 0;
        if ( folderCount == 0) {
          folder = parentFolder;
        }
        else {
          int index = 0;
          while ( index < folderCount) {
            try {
              // folder is cleared for each level, so a null parent ends the walk and returns null.
              // A level that fails in the catch without a name match is skipped, and the next name
              // is looked up under the same parent.
              folder = null;
              if ( parentFolder != null) {
                folderNames[ index] = RemoveInvalidCharsFromFileName( folderNames[ index]);
                if ( folder == null) {
                  // Decoding runs after the invalid-character cleanup, so a segment that arrives
                  // here as "Projects%2FQ1" is looked up as "Projects/Q1". %25 is decoded last, so
                  // "%252F" becomes "%2F", not "/".
                  string folderName = folderNames[ index].Replace( "%2F", "/").Replace( "%5C", "\\").Replace( "%25", "%");
                  // An existing subfolder is reused and only a missing one is added, so repeated
                  // calls with the same path create each level once.
                  folder = parentFolder.GetSubFolder( folderName);
                  if ( folder == null) {
                    folder = parentFolder.AddSubFolder( folderName);
                  }
                }
                parentFolder = folder;
              }
              else {
                break;
              }
            }
            catch ( System.Exception) {
              // When lookup or creation throws, this fallback searches the parent's subfolders for
              // a display name equal, ignoring case, to the cleaned but undecoded segment, and
              // descends into the first match.
              FolderInfoCollection subFolders = parentFolder.GetSubFolders();
              foreach ( FolderInfo subFolder in  subFolders) {
                try {
                  if (  subFolder.DisplayName.ToLower() ==  folderNames[ index].ToLower()) {
                    parentFolder = subFolder;
                    folder = parentFolder;
                    break;
                  }
                }
                catch ( System.Exception ex) {
                  ErrorLog.LogError( "ASPOSEWriter", methodName,  " iterating folders:" +  ex);
                }
              }
            }
            index++;
          }
        }
      }
      catch ( System.Exception ex) {
        // An error outside the loop, such as a null personalStorage, is logged, and whatever
        // folder holds is returned: null if no level was reached.
        ErrorLog.LogError( "ASPOSEWriter", methodName,  ex);
      }
      return folder;
    }
    /// <summary>
    /// Writes two new Unicode PST files under a fixed folder, each named from the current time to
    /// the second, and swallows every exception. The first file holds two contacts and a list whose
    /// members point at them by entry ID; the second holds a list of two members given only by name
    /// and address.
    /// </summary>
    public void CreateSampleContactsPst() {
      try {
        // Name and email adres of a person.
        string firstContactName = "Alex Sample";
        string firstContactEmail = "alex.sample@mail.example";
        // Name and email adres of a second person.
        string secondContactName = "Jordan Placeholder";
        string secondContactEmail = "jordan.placeholder@mail.example";
        // Create a pst file. Export the contacts to a pst file.
        string firstContactEntryId, secondContactEntryId;
        using ( Aspose.Email.Storage.Pst.PersonalStorage contactsPst =  Aspose.Email.Storage.Pst.PersonalStorage.Create(  "C:\\Users\\exampleuser\\Desktop\\EMAIL_11111\\contact_" +  System.DateTime.Now.Year.ToString() + "_" +  System.DateTime.Now.Month.ToString() + "_" +  System.DateTime.Now.Day.ToString() + "_" +  System.DateTime.Now.Hour.ToString() + "_" +  System.DateTime.Now.Minute.ToString() + "_" +  System.DateTime.Now.Second.ToString() + ".pst",  Aspose.Email.Storage.Pst.FileFormatVersion.Unicode)) {
          // Create folder to store the contacts.
          Aspose.Email.Storage.Pst.FolderInfo contactsFolder = contactsPst.CreatePredefinedFolder( "Contacts",  Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
          //Create a MapiContact
          firstContactEntryId = contactsFolder.AddMapiMessageItem( new Aspose.Email.Mapi.MapiContact( firstContactName, firstContactEmail));
          //Create a MapiContact
          secondContactEntryId = contactsFolder.AddMapiMessageItem( new Aspose.Email.Mapi.MapiContact( secondContactName, secondContactEmail));
          // Create MapiDistributionListMembers of the contact.
          Aspose.Email.Mapi.MapiDistributionListMember firstMember = new Aspose.Email.Mapi.MapiDistributionListMember( firstContactName, firstContactEmail);
          firstMember.EntryIdType = Aspose.Email.Mapi.MapiDistributionListEntryIdType.Contact;
          // The entry ID string returned when the contact was stored is decoded from Base64 here,
          // which links this list member to that stored contact.
          firstMember.EntryId = System.Convert.FromBase64String(  firstContactEntryId);
          Aspose.Email.Mapi.MapiDistributionListMember secondMember = new Aspose.Email.Mapi.MapiDistributionListMember( secondContactName, secondContactEmail);
          secondMember.EntryIdType = Aspose.Email.Mapi.MapiDistributionListEntryIdType.Contact;
          secondMember.EntryId = System.Convert.FromBase64String(  secondContactEntryId);
          Aspose.Email.Mapi.MapiDistributionListMemberCollection members = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
          // Add members to the MapiDistributionListMemberCollection.
          members.Add( firstMember);
          members.Add( secondMember);
          // Create a distribution list with name and add members to it.
          Aspose.Email.Mapi.MapiDistributionList contactList = new Aspose.Email.Mapi.MapiDistributionList( "Contact list", members);
          // Save the list in a pst file
          contactsFolder.AddMapiMessageItem( contactList);
        } // Dispose the PersonalStorage object (pst).
        using ( Aspose.Email.Storage.Pst.PersonalStorage listPst =  Aspose.Email.Storage.Pst.PersonalStorage.Create(  "C:\\Users\\exampleuser\\Desktop\\EMAIL_11111\\contact_" +  System.DateTime.Now.Year.ToString() + "_" +  System.DateTime.Now.Month.ToString() + "_" +  System.DateTime.Now.Day.ToString() + "_" +  System.DateTime.Now.Hour.ToString() + "_" +  System.DateTime.Now.Minute.ToString() + "_" +  System.DateTime.Now.Second.ToString() + ".pst",  Aspose.Email.Storage.Pst.FileFormatVersion.Unicode)) {
          // Create folder to store the contacts.
          Aspose.Email.Storage.Pst.FolderInfo listFolder = listPst.CreatePredefinedFolder( "Contacts",  Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
          // Create MapiDistributionListMembers of the contact.
          Aspose.Email.Mapi.MapiDistributionListMemberCollection listMembers = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
          // Add members to the MapiDistributionListMemberCollection.
          listMembers.Add( new Aspose.Email.Mapi.MapiDistributionListMember( "Casey Demo", "casey.demo@mail.example"));
          listMembers.Add( new Aspose.Email.Mapi.MapiDistributionListMember( "Robin Tester", "robin.tester@mail.example"));
          // Create a distribution list with name and add members to it.
          Aspose.Email.Mapi.MapiDistributionList simpleList = new Aspose.Email.Mapi.MapiDistributionList( "Simple list", listMembers);
          // Save the list in a pst file
          listFolder.AddMapiMessageItem( simpleList);
        } // Dispose the PersonalStorage object (pst).
      }
      catch ( System.Exception) {
        // Ignore
      }
    }
    /// <summary>
    /// Copies the sent, received, creation and modification times and the importance onto the
    /// message as raw MAPI properties. A time is written only when it is neither MinValue nor
    /// MaxValue, encoded by GetFileTimeBytes; all steps share one try, so the first failing one is
    /// logged and stops the rest.
    /// </summary>
    private static void SetAppointmentCalenderMapiFields( TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Mapi.MapiMessage f_objMapiMsg) {
      try {
        if (  p_AppointmentObj.SentOn != System.DateTime.MinValue &&  p_AppointmentObj.SentOn != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty sentTimeProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, GetFileTimeBytes( p_AppointmentObj.SentOn));
          f_objMapiMsg.SetProperty( sentTimeProperty);
          sentTimeProperty = null;
        }
        if (  p_AppointmentObj.ReceivedTime != System.DateTime.MinValue &&  p_AppointmentObj.ReceivedTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty receivedTimeProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, GetFileTimeBytes( p_AppointmentObj.ReceivedTime));
          f_objMapiMsg.SetProperty( receivedTimeProperty);
          receivedTimeProperty = null;
        }
        if (  p_AppointmentObj.CreationTime != System.DateTime.MinValue &&  p_AppointmentObj.CreationTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty creationTimeProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, GetFileTimeBytes( p_AppointmentObj.CreationTime));
          f_objMapiMsg.SetProperty( creationTimeProperty);
          creationTimeProperty = null;
        }
        if (  p_AppointmentObj.LastModificationTime != System.DateTime.MinValue &&  p_AppointmentObj.LastModificationTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty modificationTimeProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, GetFileTimeBytes( p_AppointmentObj.LastModificationTime));
          f_objMapiMsg.SetProperty( modificationTimeProperty);
          modificationTimeProperty = null;
        }
        // Importance 0 to 3 is written as an 8-byte value with only the low byte set, so 2 becomes
        // 02 00 00 00 00 00 00 00; values outside that range are skipped.
        if (  p_AppointmentObj.Importance >= 0 &&  !( p_AppointmentObj.Importance > 3)) {
          byte[] importanceBytes = new byte[ 8];
          importanceBytes[ 0] = System.Convert.ToByte(  p_AppointmentObj.Importance);
          Aspose.Email.Mapi.MapiProperty importanceProperty = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_IMPORTANCE, importanceBytes);
          f_objMapiMsg.SetProperty( importanceProperty);
          importanceProperty = null;
        }
      }
      catch ( System.Exception ex) {
        ErrorLog.LogError( "ASPOSEWriter", "SetAppointmentCalenderMapiFields",  ex);
      }
    }
    /// <summary>
    /// Encodes the value as a Windows FILETIME from ToFileTime (UTC, in 100-nanosecond ticks) in
    /// little-endian order, lowest byte first; 0x0102030405060708 gives 08 07 06 05 04 03 02 01.
    /// </summary>
    private static byte[] GetFileTimeBytes( System.DateTime dateTime) {
      long fileTime =  dateTime.ToFileTime();
      byte[] fileTimeBytes = new byte[ 8];
      fileTimeBytes[ 0] = ( byte) ( fileTime & 0xFF);
      fileTimeBytes[ 1] = ( byte) ( ( fileTime & 0xFF00) >> 8);
      fileTimeBytes[ 2] = ( byte) ( ( fileTime & 0xFF0000) >> 16);
      fileTimeBytes[ 3] = ( byte) ( ( fileTime & 0xFF000000) >> 24);
      fileTimeBytes[ 4] = ( byte) ( ( fileTime & 0xFF00000000) >> 32);
      fileTimeBytes[ 5] = ( byte) ( ( fileTime & 0xFF0000000000) >> 40);
      fileTimeBytes[ 6] = ( byte) ( ( fileTime & 0xFF000000000000) >> 48);
      // The top byte is shifted down before masking, because a 0xFF00000000000000 mask is not a
      // long constant and cannot be combined with the signed value; masking after the shift also
      // strips the sign bits.
      fileTimeBytes[ 7] = ( byte) ( ( fileTime >> 56) & 0xFF);
      return fileTimeBytes;
    }
    /// <summary>
    /// Dispatches on the recurrence pattern to the helper for daily, weekly, monthly or month-nth
    /// recurrence, passing the calendar by ref. With no recurrence object, or with any other
    /// pattern value, the calendar is left unchanged.
    /// </summary>
    private void AddAppointmentRecurrence(ref Aspose.Email.Mapi.MapiCalendar mapiCalendar, AppointmentItem appointmentItem) {
      if (  appointmentItem.RecurrenceObject == null) return;
      switch (  appointmentItem. RecurrenceObject. RecurrencePattern) {
        case TORTEZA.SysMessagingItems.RecType.Daily:
          AddDailyRecurrence( ref  mapiCalendar,  appointmentItem);
        break;
        case TORTEZA.SysMessagingItems.RecType.Weekly:
          AddWeeklyRecurrence( ref  mapiCalendar,  appointmentItem);
        break;
        case TORTEZA.SysMessagingItems.RecType.Monthly:
          AddMonthlyRecurrence( ref  mapiCalendar,  appointmentItem);
        break;
        case TORTEZA.SysMessagingItems.RecType.MonthNth:
          AddMonthNthRecurrence( ref  mapiCalendar,  appointmentItem);
        break;
      }
    }
  }
}
