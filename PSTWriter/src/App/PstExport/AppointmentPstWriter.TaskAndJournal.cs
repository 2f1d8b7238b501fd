using System;
using Logger;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysMessagingItems;

namespace App.PstExport {
  internal partial class AppointmentPstWriter : PSTWriter.PSTWriter {
    public static Logger.ExceptionLogger ErrorLog;
    private PersonalStorage personalStorage;
    internal string OutputFolder;
    private bool AddTaskItem( TaskItem n, string o, FolderType p) {
      string q = null;
      FolderInfo r = null;
      Aspose.Email.Mapi.MapiTask s = null;
      string t = null;
      try {
        r = createAsposeFolder( o, p);
        if ( r != null) t = r.ContainerClass;
      }
      catch ( System.Exception v) {
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error while getiing Task folder from pst file due to :- " +  v.Message,  v);
      }
      if (  !System.String.IsNullOrEmpty( n.Subject) && !System.String.IsNullOrEmpty( n.Body)) s = new Aspose.Email.Mapi.MapiTask( n.Subject,  n.Body,  n.StartDate,  n.DueDate); else s = new Aspose.Email.Mapi.MapiTask();
      try {
      try {
        try {
          s. ActualEffort =  n. ActualWork;
          s. EstimatedEffort =  n. TotalWork;
          s. History = ( Aspose.Email.Mapi.MapiTaskHistory ) n. TaskHistory;
          s. Mode = ( Aspose.Email.Mapi.MapiTaskMode) n. TaskMode;
          s. ReminderFileParameter =  n. ReminderSoundFile;
          s. ReminderSet =  n. ReminderSet;
          s. ReminderTime =  n. ReminderTime;
          // Only states 0 to 4 are cast; other values leave State at its default.
          if (  n. TaskState >= 0 &&  !( n. TaskState > 4)) s. State = ( Aspose.Email.Mapi.MapiTaskState) n. TaskState;
        }
        catch ( System.Exception y) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  y);
        }
        try {
          Aspose.Email.Mapi.MapiCalendarRecurrencePattern z = null;
          // Type 3 and any value not listed leave the pattern null. The pattern built here is
          // assigned to the task after the switch.
          switch ( n. RecurrenceType) {
            case 0:
              z = new Aspose.Email.Mapi.MapiCalendarDailyRecurrencePattern();
              z.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              // EndType is cast from the recurrence type number, so for example daily (0) gives
              // end type 0.
              z.EndType = ( Aspose.Email.Mapi.MapiCalendarRecurrenceEndType) n. RecurrenceType;
              z.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Day;
              break;
            case 2:
              z = new Aspose.Email.Mapi.MapiCalendarMonthlyRecurrencePattern();
              z.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              z.EndType = ( Aspose.Email.Mapi.MapiCalendarRecurrenceEndType) n. RecurrenceType;
              z.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Month;
              break;
            case 1:
              Aspose.Email.Mapi.MapiCalendarWeeklyRecurrencePattern aa = new Aspose.Email.Mapi.MapiCalendarWeeklyRecurrencePattern();
              aa.CalendarType = Aspose.Email.Mapi.MapiCalendarRecurrenceCalendarType.Default;
              aa.EndType = ( Aspose.Email.Mapi.MapiCalendarRecurrenceEndType) n. RecurrenceType;
              aa.PatternType = Aspose.Email.Mapi.MapiCalendarRecurrencePatternType.Week;
              SetTaskWeeklyRecurrence( n, ref aa);
              z = aa;
              break;
            case 3:
            break;
          }
          s.Recurrence = z;
        }
        catch ( System.Exception ad) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error While set Recurrence : " +  ad);
        }
        try {
          Aspose.Email.Mapi.MapiProperty ae = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_IMPORTANCE, System.BitConverter.GetBytes( n.Importance));
          s.SetProperty( ae);
          ae = null;
        }
        catch ( System.Exception af) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  af);
        }
        try {
          Aspose.Email.Mapi.MapiProperty ag = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_PRIORITY, System.BitConverter.GetBytes( n.Priority));
          s.SetProperty( ag);
          ag = null;
        }
        catch ( System.Exception ah) {
          ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  ah);
        }
        if (  !System.String.IsNullOrEmpty( n.Owner)) s.Users.Owner =  n.Owner;
        s.Users.Ownership = ( Aspose.Email.Mapi.MapiTaskOwnership) n.Ownership;
        if (  !System.String.IsNullOrEmpty( n.SenderEmailAddress)) s.Users.Assigner.EmailAddress =  n.SenderEmailAddress;
        if (  !System.String.IsNullOrEmpty( n.SenderEmailType)) s.Users.Assigner.AddressType =  n.SenderEmailType;
        if (  !System.String.IsNullOrEmpty( n.SenderName)) s.Users.Assigner.DisplayName = s.Users.Assigner.OriginalDisplayName =  n.SenderName;
        if (  !System.String.IsNullOrEmpty( n.Delegator)) s.Users.Delegator =  n.Delegator;
        if (  !System.String.IsNullOrEmpty( n.To)) {
          AddTaskRecipeints( n.To, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref s);
        }
        if (  !System.String.IsNullOrEmpty( n.CC)) {
          AddTaskRecipeints( n.CC, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref s);
        }
        if (  !System.String.IsNullOrEmpty( n.BCC)) {
          AddTaskRecipeints( n.BCC, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref s);
        }
        // Only values 1 to 100 are copied, so zero or out-of-range input keeps the task's default.
        if (  n.PercentComplete > 0 &&  !( n.PercentComplete > 100)) s.PercentComplete =  n.PercentComplete;
        if (  !System.String.IsNullOrEmpty( n.Subject)) s.Subject =  n.Subject;
        try {
          // When the start date is 1/1/4500, MinValue or MaxValue, the start is set to one day
          // before the due date. If the due date is also MinValue, Subtract throws and the empty
          // catch leaves the start date unchanged.
          if (  n.StartDate != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  n.StartDate != System.DateTime.MinValue &&  n.StartDate != System.DateTime.MaxValue) s.StartDate =  n.StartDate; else {
            System.TimeSpan au = new System.TimeSpan( 24, 0, 0);
            s.StartDate = n.DueDate.Subtract( au);
          }
        }
        catch ( System.Exception) {
        }
        try {
          if (  n.DueDate != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  n.DueDate != System.DateTime.MaxValue &&  n.DueDate != System.DateTime.MinValue) s.DueDate =  n.DueDate;
        }
        catch ( System.Exception) {
        }
        try {
          if (  n.DateCompleted != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  n.DateCompleted != System.DateTime.MinValue &&  n.DateCompleted != System.DateTime.MaxValue) s.DateCompleted =  n.DateCompleted;
        }
        catch ( System.Exception) {
        }
        try {
          if (  n.Status > 0) s. Status =  n. Status;
          // Complete takes precedence over any status copied on the line above.
          if ( n. Complete) s. Status = Aspose.Email.Mapi.MapiTaskStatus.Complete;
        }
        catch ( System.Exception) {
        }
        try {
          if (  !System.String.IsNullOrEmpty( n.Body)) s.Body =  n.Body;
          if (  !System.String.IsNullOrEmpty( n.RTFBody)) {
            s.SetBodyContent( n.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
          }
          if (  !System.String.IsNullOrEmpty( n.HTMLBody)) {
            s.SetBodyContent( n.HTMLBody, Aspose.Email.Mapi.BodyContentType.Html);
          }
        }
        catch ( System.Exception) {
        }
        if (  n.Attachments != null) {
          foreach ( Attachment bk in  n.Attachments) {
            try {
              // Byte-array attachments are added directly. Embedded messages are first written to
              // an MSG file under OutputFolder, then read back in and the file is deleted. Any
              // failure skips only that attachment.
              if ( bk.AsArray != null) s.Attachments.Add( bk.FileName,  bk.AsArray); else if ( bk.AsArray == null &&  bk.IsEmbeded) {
                // q holds the last saved path across loop passes, and SaveEmbeddedMessage
                // overwrites it each time.
                q = SaveEmbeddedMessage( q,  bk);
                string bn = System.IO.Path.GetFileName( q);
                s.Attachments.Add( bn, System.IO.File.ReadAllBytes( q));
                System.IO.File.Delete( q);
              }
            }
            catch {
            }
          }
        }
      }
      catch ( System.Exception bp) {
        string bq = "Erroe while assigning Task property due to :- " +  bp.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  bq);
      }
      // Categories may be separated by commas or semicolons, and empty entries are dropped, so
      // "a;;b," gives a and b.
      try {
        if (  !System.String.IsNullOrEmpty( n.Categories)) {
          char[] bs = new char[] {
            ',',
            ';'
          };
          string[] bt = n.Categories.Split( bs, System.StringSplitOptions.RemoveEmptyEntries);
          s.Categories = bt;
        }
      }
      catch ( System.Exception bu) {
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  "Error while adding categories to Task :- " +  bu.Message);
      }
      try {
        // These two assignments keep the history and ownership copied from the source item.
        s.History = ( Aspose.Email.Mapi.MapiTaskHistory ) n. TaskHistory;
        s.Users.Ownership = ( Aspose.Email.Mapi.MapiTaskOwnership) n.Ownership;
        // The folder's class is switched to IPF.Task so the task item can be added, then restored
        // to the class read at the start. If the folder lookup failed, r is null and the outer
        // catch returns false.
        try {
          r.ChangeContainerClass( "IPF.Task");
        }
        catch {
        }
        r.AddMapiMessageItem( s);
        try {
          r.ChangeContainerClass( t);
        }
        catch {
        }
      }
      catch ( System.Exception bv) {
        string bw = "Error while adding Task object to task folder due to :- " +  bv.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  bw);
        return false;
      }
      }
      catch ( System.Exception by) {
        string bz = "Erroe while adding task details due to :- " +  by.Message +  System.Environment.NewLine;
        ErrorLog.LogError( "ASPOSEWriter", "AddTaskItem",  bz);
        return false;
      }
      return true;
    }
    /// <summary>
    /// Builds the MSG path from the attachment name with invalid file-name characters replaced by
    /// '_', then converts the embedded mail to that file. The incoming path argument is ignored and
    /// overwritten. The attachment's FileName itself is changed in place.
    /// </summary>
    private string SaveEmbeddedMessage( string n, Attachment o) {
      Mail p = ( TORTEZA.SysMessagingItems.Mail) o.EmbeddedMessage;
      TORTEZA.MessagingHelper.MailManipulator q;
      foreach ( char t in System.IO.Path.GetInvalidFileNameChars()) {
        o.FileName = o.FileName.Replace( t, '_');
      }
      if ( System.String.IsNullOrEmpty( o.Extension)) {
        n = OutputFolder + "\\" + o.FileName;
      }
      else {
        // With an extension on the attachment: a name that has no extension gets it appended, and
        // a name that already has one gets ".msg" appended, for example "a.txt" becomes
        // "a.txt.msg".
        if ( System.String.IsNullOrEmpty( System.IO.Path.GetExtension( o.FileName))) {
          n = OutputFolder + "\\" + o.FileName + o.Extension;
        }
        else n = OutputFolder + "\\" + o.FileName + ".msg";
      }
      q = new TORTEZA.MessagingHelper.MailManipulator();
      q.convertEmailItemToMsg( ref p, n, OutputFolder);
      return n;
    }
    /// <summary>
    /// Stores one journal entry in the folder at path o. It returns false only when adding the
    /// item, or the folder lookup, fails; errors in individual fields are logged and the item is
    /// still stored.
    /// </summary>
    private bool AddJournalItem( JournalItem n, string o, FolderType p) {
      Aspose.Email.Mapi.MapiJournal q = new Aspose.Email.Mapi.MapiJournal();
      FolderInfo r = null;
      string s = null;
      string t = null;
      try {
        try {
          r = createAsposeFolder( o, p);
          if ( r != null) s = r.ContainerClass;
        }
        catch ( System.Exception v) {
          ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  " Error while getting journal folder from PST file due to :- " +  v.Message,  v);
        }
        try {
          if (  !System.String.IsNullOrEmpty( n.Body)) q.Body =  n.Body;
          // Only the first true document flag is used, checked in the order posted, printed,
          // routed, saved.
          if ( n.DocPosted) q.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Posted; else if ( n.DocPrinted) q.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Printed; else if ( n.DocRouted) q.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Routed; else if ( n.DocSaved) q.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.Saved; else q.DocumentStatus = Aspose.Email.Mapi.MapiJournalDocumentStatus.None;
          if (  !System.String.IsNullOrEmpty( n.TypeDescription)) q.Description =  n.TypeDescription;
          if (  n.Attachments != null &&  n.Attachments.Count > 0) q.Flags = Aspose.Email.Mapi.MapiJournalFlags.HasAttachments; else q.Flags = Aspose.Email.Mapi.MapiJournalFlags.None;
          if (  n.Start != System.DateTime.Parse( "1/1/4500 12:00:00 AM")) q.StartTime =  n.Start;
          // If there is no usable end, the end is the start plus Duration minutes, for example
          // 9:00 plus 30 gives 9:30.
          if (  n.End != System.DateTime.Parse( "1/1/4500 12:00:00 AM") &&  n.End != System.DateTime.MinValue) q.EndTime =  n.End; else {
            q.EndTime = q.StartTime.Add( new System.TimeSpan( 0, n.Duration, 0));
          }
          if (  !System.String.IsNullOrEmpty( n.Subject)) q.Subject =  n.Subject;
          // When set, Type overwrites the TypeDescription written above.
          if (  !System.String.IsNullOrEmpty( n.Type)) q.Description =  n.Type;
          if (  !System.String.IsNullOrEmpty( n.Companies)) q.Companies =  n.Companies.Split( new char[] { ';' });
          if (  !System.String.IsNullOrEmpty( n.Categories)) {
            char[] ak = new char[] {
              ',',
              ';'
            };
            string[] al = n.Categories.Split( ak, System.StringSplitOptions.RemoveEmptyEntries);
            q.Categories = al;
          }
          // The RTF body replaces the plain body with its text, extracted by a RichTextBox, so the
          // formatting is lost.
          if (  !System.String.IsNullOrEmpty( n.RTFBody)) {
            using ( System.Windows.Forms.RichTextBox an = new System.Windows.Forms.RichTextBox()) {
              an.Rtf =  n.RTFBody;
              q.Body = an.Text;
            }
          }
          if (  n.Attachments != null) {
            foreach ( Attachment aq in  n.Attachments) {
              try {
                if ( aq.AsArray != null) q.Attachments.Add( aq.FileName,  aq.AsArray); else if ( aq.AsArray == null &&  aq.IsEmbeded) {
                  t = SaveEmbeddedMessage( t,  aq);
                  string at = System.IO.Path.GetFileName( t);
                  q.Attachments.Add( at, System.IO.File.ReadAllBytes( t));
                  System.IO.File.Delete( t);
                }
              }
              catch {
              }
            }
          }
        }
        catch ( System.Exception av) {
          ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  "Error while adding categories to journal :- " +  av.Message);
        }
        try {
          r.ChangeContainerClass( "IPF.Journal");
        }
        catch {
        }
        r.AddMapiMessageItem( q);
        try {
          r.ChangeContainerClass( s);
        }
        catch {
        }
        return true;
      }
      catch ( System.Exception ax) {
        ErrorLog.LogError( "ASPOSEWriter", "CreateJournals",  " Error while adding journals item due to :- " +  ax.Message);
        return false;
      }
      finally {
      }
    }
    /// <summary>
    /// Walks the backslash-separated path from the root folder, creating each missing level. It
    /// returns the last folder reached; an empty path gives the root, and a failure returns null or
    /// the deepest folder found.
    /// </summary>
    private FolderInfo createAsposeFolder( string p_FolderPath, FolderType p_FolderType) {
      string n = "createAsposeFolder";
      string[] o = null;
      int p = 0;
      FolderInfo q = null;
      FolderInfo r = null;
      string s = string.Empty;
      try {
        switch (  p_FolderType) {
          case  TORTEZA.SysMessagingItems.FolderType.Note:
            s = "IPF.Note";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Contact:
            s = "IPF.Contact";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.GALContact:
            s = "IPF.Contact";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Journals:
            s = "IPF.Journal";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Mails:
            s = "IPF.Mail";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Meetings:
            s = "";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Notes:
            s = "IPF.StickyNote";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Tasks:
            s = "IPF.Task";
            break;
          case  TORTEZA.SysMessagingItems.FolderType.Unknown:
            s = "";
          break;
        }
        q =  personalStorage.RootFolder;
        if (  !System.String.IsNullOrEmpty( p_FolderPath)) {
          // The check ignores case, but the replace is case-sensitive, so only "Calendar" with a
          // capital C is renamed.
          if ( p_FolderPath.ToLower().Contains( "calendar")) {
            p_FolderPath = p_FolderPath.Replace( "Calendar", "Calender");
          }
          o = p_FolderPath.Split( new string[] {
            "\\"
          }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        p =  o != null ? o.Length : 0;
        if ( p == 0) {
          r = q;
        }
        else {
          int y = 0;
          while ( y < p) {
            try {
              r = null;
              if ( q != null) {
                o[ y] = RemoveInvalidCharsFromFileName( o[ y]);
                if ( r == null) {
                  // Folder names carry %2F, %5C and %25 escapes, which are decoded after invalid
                  // characters are stripped. %25 is decoded last, so "%252F" becomes "%2F" and not
                  // "/".
                  string ab = o[ y].Replace( "%2F", "/").Replace( "%5C", "\\").Replace( "%25", "%");
                  r = q.GetSubFolder( ab);
                  if ( r == null) {
                    r = q.AddSubFolder( ab);
                  }
                }
                q = r;
              }
              else {
                break;
              }
            }
            catch ( System.Exception) {
              FolderInfoCollection ae = q.GetSubFolders();
              foreach ( FolderInfo ag in  ae) {
                try {
                  if (  ag.DisplayName.ToLower() ==  o[ y].ToLower()) {
                    q = ag;
                    r = q;
                    break;
                  }
                }
                catch ( System.Exception ai) {
                  ErrorLog.LogError( "ASPOSEWriter", n,  " iterating folders:" +  ai);
                }
              }
            }
            y++;
          }
        }
      }
      catch ( System.Exception ak) {
        ErrorLog.LogError( "ASPOSEWriter", n,  ak);
      }
      return r;
    }
    /// <summary>
    /// Writes two sample contact PST files named after the current time down to the second. If both
    /// are created in the same second they have the same name; any error is swallowed.
    /// </summary>
    public void CreateSampleContactsPst() {
      try {
        // Name and email adres of a person.
        string n = "Alex Sample";
        string o = "alex.sample@mail.example";
        // Name and email adres of a second person.
        string p = "Jordan Placeholder";
        string q = "jordan.placeholder@mail.example";
        // Create a pst file. Export the contacts to a pst file.
        string r, s;
        using ( Aspose.Email.Storage.Pst.PersonalStorage t =  Aspose.Email.Storage.Pst.PersonalStorage.Create(  "C:\\Users\\exampleuser\\Desktop\\EMAIL_11111\\contact_" +  System.DateTime.Now.Year.ToString() + "_" +  System.DateTime.Now.Month.ToString() + "_" +  System.DateTime.Now.Day.ToString() + "_" +  System.DateTime.Now.Hour.ToString() + "_" +  System.DateTime.Now.Minute.ToString() + "_" +  System.DateTime.Now.Second.ToString() + ".pst",  Aspose.Email.Storage.Pst.FileFormatVersion.Unicode)) {
          // Create folder to store the contacts.
          Aspose.Email.Storage.Pst.FolderInfo u = t.CreatePredefinedFolder( "Contacts",  Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
          //Create a MapiContact
          r = u.AddMapiMessageItem( new Aspose.Email.Mapi.MapiContact( n, o));
          //Create a MapiContact
          s = u.AddMapiMessageItem( new Aspose.Email.Mapi.MapiContact( p, q));
          // Create MapiDistributionListMembers of the contact.
          Aspose.Email.Mapi.MapiDistributionListMember w = new Aspose.Email.Mapi.MapiDistributionListMember( n, o);
          w.EntryIdType = Aspose.Email.Mapi.MapiDistributionListEntryIdType.Contact;
          // AddMapiMessageItem returns the new item's entry ID as Base64, and here it is decoded
          // to link the list member to the stored contact.
          w.EntryId = System.Convert.FromBase64String(  r);
          Aspose.Email.Mapi.MapiDistributionListMember x = new Aspose.Email.Mapi.MapiDistributionListMember( p, q);
          x.EntryIdType = Aspose.Email.Mapi.MapiDistributionListEntryIdType.Contact;
          x.EntryId = System.Convert.FromBase64String(  s);
          Aspose.Email.Mapi.MapiDistributionListMemberCollection y = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
          // Add members to the MapiDistributionListMemberCollection.
          y.Add( w);
          y.Add( x);
          // Create a distribution list with name and add members to it.
          Aspose.Email.Mapi.MapiDistributionList z = new Aspose.Email.Mapi.MapiDistributionList( "Contact list", y);
          // Save the list in a pst file
          u.AddMapiMessageItem( z);
        } // Dispose the PersonalStorage object (pst).
        using ( Aspose.Email.Storage.Pst.PersonalStorage aa =  Aspose.Email.Storage.Pst.PersonalStorage.Create(  "C:\\Users\\exampleuser\\Desktop\\EMAIL_11111\\contact_" +  System.DateTime.Now.Year.ToString() + "_" +  System.DateTime.Now.Month.ToString() + "_" +  System.DateTime.Now.Day.ToString() + "_" +  System.DateTime.Now.Hour.ToString() + "_" +  System.DateTime.Now.Minute.ToString() + "_" +  System.DateTime.Now.Second.ToString() + ".pst",  Aspose.Email.Storage.Pst.FileFormatVersion.Unicode)) {
          // Create folder to store the contacts.
          Aspose.Email.Storage.Pst.FolderInfo ab = aa.CreatePredefinedFolder( "Contacts",  Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
          // Create MapiDistributionListMembers of the contact.
          Aspose.Email.Mapi.MapiDistributionListMemberCollection ad = new Aspose.Email.Mapi.MapiDistributionListMemberCollection();
          // Add members to the MapiDistributionListMemberCollection.
          ad.Add( new Aspose.Email.Mapi.MapiDistributionListMember( "Casey Demo", "casey.demo@mail.example"));
          ad.Add( new Aspose.Email.Mapi.MapiDistributionListMember( "Robin Tester", "robin.tester@mail.example"));
          // Create a distribution list with name and add members to it.
          Aspose.Email.Mapi.MapiDistributionList ae = new Aspose.Email.Mapi.MapiDistributionList( "Simple list", ad);
          // Save the list in a pst file
          ab.AddMapiMessageItem( ae);
        } // Dispose the PersonalStorage object (pst).
      }
      catch ( System.Exception) {
        // Ignore
      }
    }
    /// <summary>
    /// Copies sent, received, created and modified times and importance onto the MAPI message. Each
    /// time is skipped when it is MinValue or MaxValue, and the first failure logs and skips the
    /// remaining fields.
    /// </summary>
    private static void SetAppointmentCalenderMapiFields( TORTEZA.SysMessagingItems.AppointmentItem p_AppointmentObj, ref Aspose.Email.Mapi.MapiMessage f_objMapiMsg) {
      try {
        if (  p_AppointmentObj.SentOn != System.DateTime.MinValue &&  p_AppointmentObj.SentOn != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty o = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, GetFileTimeBytes( p_AppointmentObj.SentOn));
          f_objMapiMsg.SetProperty( o);
          o = null;
        }
        if (  p_AppointmentObj.ReceivedTime != System.DateTime.MinValue &&  p_AppointmentObj.ReceivedTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty q = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, GetFileTimeBytes( p_AppointmentObj.ReceivedTime));
          f_objMapiMsg.SetProperty( q);
          q = null;
        }
        if (  p_AppointmentObj.CreationTime != System.DateTime.MinValue &&  p_AppointmentObj.CreationTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty s = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, GetFileTimeBytes( p_AppointmentObj.CreationTime));
          f_objMapiMsg.SetProperty( s);
          s = null;
        }
        if (  p_AppointmentObj.LastModificationTime != System.DateTime.MinValue &&  p_AppointmentObj.LastModificationTime != System.DateTime.MaxValue) {
          Aspose.Email.Mapi.MapiProperty u = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, GetFileTimeBytes( p_AppointmentObj.LastModificationTime));
          f_objMapiMsg.SetProperty( u);
          u = null;
        }
        // Only values 0 to 3 are written; any other value leaves PR_IMPORTANCE unset.
        if (  p_AppointmentObj.Importance >= 0 &&  !( p_AppointmentObj.Importance > 3)) {
          // Importance is written as an 8-byte buffer with the value in the low byte, so 2 becomes
          // 02 00 00 00 00 00 00 00.
          byte[] w = new byte[ 8];
          w[ 0] = System.Convert.ToByte(  p_AppointmentObj.Importance);
          Aspose.Email.Mapi.MapiProperty x = new Aspose.Email.Mapi.MapiProperty( Aspose.Email.Mapi.MapiPropertyTag.PR_IMPORTANCE, w);
          f_objMapiMsg.SetProperty( x);
          x = null;
        }
      }
      catch ( System.Exception y) {
        ErrorLog.LogError( "ASPOSEWriter", "SetAppointmentCalenderMapiFields",  y);
      }
    }
    /// <summary>
    /// Packs a DateTime as a little-endian 8-byte Windows FILETIME, the layout that MAPI time
    /// properties expect. For example, a FILETIME of 0x01D0000000000000 becomes 00 00 00 00 00 00
    /// D0 01.
    /// </summary>
    private static byte[] GetFileTimeBytes( System.DateTime n) {
      // ToFileTime converts local time to UTC and throws for dates before 1601, so callers leave
      // out DateTime.MinValue.
      long o =  n.ToFileTime();
      byte[] p = new byte[ 8];
      p[ 0] = ( byte) ( o & 0xFF);
      p[ 1] = ( byte) ( ( o & 0xFF00) >> 8);
      p[ 2] = ( byte) ( ( o & 0xFF0000) >> 16);
      p[ 3] = ( byte) ( ( o & 0xFF000000) >> 24);
      p[ 4] = ( byte) ( ( o & 0xFF00000000) >> 32);
      p[ 5] = ( byte) ( ( o & 0xFF0000000000) >> 40);
      p[ 6] = ( byte) ( ( o & 0xFF000000000000) >> 48);
      // The top byte is taken after the shift because a mask of 0xFF00000000000000 does not fit in
      // a long literal; masking after the shift also drops any sign-extended bits.
      p[ 7] = ( byte) ( ( o >> 56) & 0xFF);
      return p;
    }
    /// <summary>
    /// Does nothing when there is no recurrence object, or when its pattern is not one of the four
    /// types handled.
    /// </summary>
    private void AddAppointmentRecurrence(ref Aspose.Email.Mapi.MapiCalendar n, AppointmentItem o) {
      if (  o.RecurrenceObject == null) return;
      switch (  o. RecurrenceObject. RecurrencePattern) {
        case TORTEZA.SysMessagingItems.RecType.Daily:
          AddDailyRecurrence( ref  n,  o);
        break;
        case TORTEZA.SysMessagingItems.RecType.Weekly:
          AddWeeklyRecurrence( ref  n,  o);
        break;
        case TORTEZA.SysMessagingItems.RecType.Monthly:
          AddMonthlyRecurrence( ref  n,  o);
        break;
        case TORTEZA.SysMessagingItems.RecType.MonthNth:
          AddMonthNthRecurrence( ref  n,  o);
        break;
      }
    }
  }
}
