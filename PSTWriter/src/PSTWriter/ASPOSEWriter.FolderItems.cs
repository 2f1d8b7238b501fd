/*
 * Writes items into a PST store through Aspose.Email: it resolves or creates a chain of folders
 * under the root from a backslash-separated path, exports batches of generic message items, and
 * turns note and appointment items into MAPI objects before adding them to a folder. Folder
 * resolution goes one path segment at a time. It first calls AddSubFolder, and if that throws it
 * falls back to a case-insensitive display-name search among the existing subfolders. The methods
 * share m_ObjPersonalStorage, m_pstFileName, m_objLogFile, m_isMultipartExport and
 * m_pstCurrentFolderType. Note and appointment saves switch the target folder's container class
 * for the add and then restore the saved value.
 */
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using System;
using System.IO;
using SYSMSGITEM = TORTEZA.SysMessagingItems;
using Logger;
using System.Runtime;
namespace PSTWriter
{
    partial class ASPOSEWriter
    {        
        /// <summary>
        /// Resolves a backslash path to a folder, creating missing levels, and returns the deepest
        /// folder reached. Each non-empty segment is passed through RemoveInvalidCharsFromFileName
        /// and then decoded (%2F, %5C, %25) before use. For example, "Inbox\\Projects" first gets
        /// or creates "Inbox" under the root, then "Projects" under Inbox. A null or empty path
        /// returns null. If an exception escapes, it is logged and the folder reached so far is
        /// returned.
        /// </summary>
        private FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            FolderInfo foldeInfo = null;
            FolderInfo l_objInnerFolder = null;
            string[] l_arr = null;
            string l_strFolderName = null;
            string folderName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    // The split happens before any decoding, so an encoded backslash (%5C) stays
                    // inside its segment and becomes a literal backslash in the folder name
                    // instead of acting as a separator.
                    l_arr = p_strSourceFolderPath.Split('\\');
                    foldeInfo = m_ObjPersonalStorage.RootFolder;
                }

                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                
                    if (foldeInfo != null)
                    {
                        
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                        if (l_objInnerFolder == null)
                        {
                            for (int i = 0; i < l_arr.Length; i++)
                            {
                                try
                                {
                                    // Empty segments from leading, trailing or doubled backslashes
                                    // are skipped, so "\\Inbox\\\\Sub\\" resolves the same as
                                    // "Inbox\\Sub".
                                    if (l_arr[i].Length == 0)
                                        continue;
                                    l_strFolderName = l_arr[i];
                                    l_strFolderName = RemoveInvalidCharsFromFileName(l_strFolderName);
                                    // %25 is decoded last so an escaped escape survives. "%252F"
                                    // contains no "%2F" or "%5C", and only the final replace turns
                                    // it into the literal text "%2F" rather than "/".
                                    l_strFolderName = l_strFolderName.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                                    l_objInnerFolder = foldeInfo.AddSubFolder(l_strFolderName);

                                }
                                catch (Exception ex1)
                                {
                                    // This runs whenever AddSubFolder throws. It scans the current
                                    // folder's children and descends into the first
                                    // case-insensitive name match. If nothing matches,
                                    // l_objInnerFolder keeps the folder from the previous segment,
                                    // or null on the first segment.
                                    FolderInfoCollection subFolderList = foldeInfo.GetSubFolders();
                                    foreach (FolderInfo f in subFolderList)
                                    {
                                        try
                                        {
                                            // Lower-casing both names makes "inbox" match an
                                            // existing "Inbox". An exception while reading one
                                            // subfolder is logged and the scan moves on to the
                                            // next.
                                            if (f.DisplayName.ToLower() == l_strFolderName.ToLower())
                                            {
                                                foldeInfo = f;
                                                l_objInnerFolder = foldeInfo;
                                                break;
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + ex2.ToString());
                                        }

                                    }
                                }
                                //row for noting the folder 
                                //created or present so we move
                                //to the targer folder 
                                if (l_strFolderName != null)
                                    foldeInfo = l_objInnerFolder;
                            }
                        }
                    }
                }
           
            }
            catch (Exception ex)
            {
                // Any exception escaping the walk ends here. The method then returns whatever
                // partial-depth folder had been reached, not null.
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", ex);
            }
            return l_objInnerFolder;
        }

        /// <summary>
        /// Creates a folder in the PST file if not already created.For the last folder, we mark the 
        /// folder taking into account the type in p_strFolderType
        /// </summary>
        private FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath, string p_strFolderType)
        {
            // Follows the same walk as the single-argument overload, but the folder type is
            // applied only when the final folder is created. An existing folder that is reused
            // keeps its current type.
            FolderInfo foldeInfo = null;
            FolderInfo l_objInnerFolder = null;
            string[] l_arr = null;
            string folderName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    l_arr = p_strSourceFolderPath.Split('\\');
                    foldeInfo = m_ObjPersonalStorage.RootFolder;
                }

                // Normalizes the type to the IPF form. "Appointment" becomes "IPF.Appointment",
                // while "ipf.Note" is left unchanged because the prefix check ignores case. A null
                // or empty type is passed through as is.
                if (!string.IsNullOrEmpty(p_strFolderType) && !p_strFolderType.StartsWith("IPF", StringComparison.OrdinalIgnoreCase))
                    p_strFolderType = "IPF." + p_strFolderType;

                // The normalized type is stored on the writer before any folder work, even when
                // the path is empty and no folder is resolved.
                m_pstCurrentFolderType = p_strFolderType;
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (foldeInfo != null)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                        if (l_objInnerFolder == null)
                        {
                            for (int i = 0; i < l_arr.Length; i++)
                            {
                                try
                                {
                                    if (l_arr[i].Length == 0)
                                        continue;
                                    folderName = l_arr[i];
                                    folderName = RemoveInvalidCharsFromFileName(folderName);
                                    folderName = folderName.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                                    // Treats the segment as the last one when every later segment
                                    // is empty. With "Calendar\\Work", "Calendar" gets a plain
                                    // AddSubFolder and "Work" gets the type. With
                                    // "Calendar\\Work\\", the trailing empty segment still lets
                                    // "Work" receive the type.
                                    if (string.Join(string.Empty, l_arr, i + 1, l_arr.Length - i - 1).Length == 0)
                                        l_objInnerFolder = foldeInfo.AddSubFolder(folderName, p_strFolderType);
                                    else
                                        l_objInnerFolder = foldeInfo.AddSubFolder(folderName);
                                }
                                catch (Exception ex1)
                                {
                                    FolderInfoCollection subFolderList = foldeInfo.GetSubFolders();
                                    foreach (FolderInfo f in subFolderList)
                                    {
                                        try
                                        {
                                            if (f.DisplayName.ToLower() == folderName.ToLower())
                                            {
                                                foldeInfo = f;
                                                l_objInnerFolder = foldeInfo;
                                                break;
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            // A failure on one subfolder during the fallback
                                            // search is logged, and the search continues with the
                                            // remaining children.
                                            m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + ex2.ToString());
                                        }

                                    }
                                }
                                //row for noting the folder 
                                //created or present so we move
                                //to the targer folder 
                                if (folderName != null)
                                    foldeInfo = l_objInnerFolder;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", ex);
            }
            finally { foldeInfo = null; }
            return l_objInnerFolder;
        }

        // Add items to folder for generic Message Item
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)

        {
            // Exports each CreateParams entry into the folder's path through Add. Exactly one
            // success or failure event is raised per entry, and false is returned if any entry
            // failed.
            const string FUNC_NAME = "AddFolderItems";
            Boolean p_blnStatus = false;
            string l_sPathWithinVault = string.Empty;
            string l_strReaderID = string.Empty;
            bool status = true;
            try
            {
                // A missing PST file is created in Unicode mode before anything else.
                // SplitPSTIfMaxSizeExceeded is called once per batch, not once per item.
                if (!File.Exists(m_pstFileName))
                {
                  CreatePST(m_pstFileName, Mode.Unicode);
                }
                SplitPSTIfMaxSizeExceeded();

                // The path is passed to Add by ref, so if Add reassigns it, the new value carries
                // into the remaining items of the same batch.
                string pstFolderPath = p_objFolder.m_folderPath.ToString();
                if (p_objParams != null && p_objParams.Length > 0)
                {
                    for (int i = 0; i < p_objParams.Length; i++)
                    {
                        // Each entry gets a fresh ItemInfo carrying the folder path and reader ID,
                        // and that object is handed to the raised event.
                        ItemInfo objItemInfo = new ItemInfo();
                        // Resetting the flag per entry stops a previous item's success from being
                        // reported for this one.
                        p_blnStatus = false;
                        l_strReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        objItemInfo.FolderPath = pstFolderPath;
                        objItemInfo.ReaderID = l_strReaderID;
                        try
                        {

                            // An entry whose objGenericMsgItem is null does not call Add and is
                            // reported as a failure.
                            if (p_objParams[i].objGenericMsgItem != null)
                            {
                                Add(ref p_blnStatus, ref pstFolderPath, p_objParams[i].objGenericMsgItem, ref objItemInfo, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception from Add is logged here. The finally block still raises
                            // an event based on whatever value p_blnStatus holds at that point.
                            m_objLogFile.LogError("ASPOSEWriter", FUNC_NAME + " Outer", " Exception :" + ex);
                        }
                        finally
                        {
                            //if Export is success then onsuccess event will be raised,
                            //else onfailure event will be raised.

                            if (p_blnStatus == true)
                            {
                                RaiseOnExportSuccess(objItemInfo);
                            }
                            else
                            {
                                // One failed entry makes the whole call return false, but the loop
                                // keeps exporting the remaining entries.
                                status = false;
                                objItemInfo.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(objItemInfo);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-item try, such as PST creation or reading the folder
                // path, are logged here and make the call return false.
                m_objLogFile.LogError("ASPOSEWriter", FUNC_NAME + " Inner", " Exception :" + ex);
                status = false;
            }
            finally
            {
                p_objFolder = null;
            }
            // The result is true when every item succeeded or the batch was empty or null. A
            // failure outside the loop is logged and returns false.
            return status;
        }

        /// <summary>
        /// Builds a MapiNote from the note item and adds it to the folder returned by
        /// createAsposeFolder. It returns false only when an exception escapes, and that case is
        /// not logged.
        /// </summary>
        private bool saveNoteItemToPST(NoteItem noteItem, string FolderPath, FolderType folderType)
        {
            string containerClass = null;
            try
            {
                FolderInfo AsposeFolder = null;
                try
                {
                    // A failure here is logged and leaves AsposeFolder null. The later
                    // AddMapiMessageItem call then throws, and the method returns false.
                    AsposeFolder = createAsposeFolder(FolderPath, folderType);
                    if (AsposeFolder != null)
                    {
                        // The folder's current container class is saved so it can be restored
                        // after the sticky-note switch below.
                        containerClass = AsposeFolder.ContainerClass; 
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveNoteItemToPST", " Error while getting Note folder from PST file due to :- " + ex.Message, ex);                    
                }

                MapiNote ObjMapiNote = new MapiNote();
                try
                {
                    
                    // The plain-text body wins. The RTF body is used only when Body is null or
                    // empty, and the note never gets both.
                    if (!string.IsNullOrEmpty(noteItem.Body))
                    {
                        ObjMapiNote.Body = noteItem.Body;
                    }
                    else if (!string.IsNullOrEmpty(noteItem.RTFBody))
                    {
                        ObjMapiNote.BodyRtf = noteItem.RTFBody;
                    }

                   
                    ObjMapiNote.CreationDate = noteItem.CreationTime;
                    ObjMapiNote.Height = noteItem.Height;
                    ObjMapiNote.Subject = noteItem.Subject;
                    ObjMapiNote.Width = noteItem.Width;
                    
                    // Colors outside 0 to 4 are replaced with 3 before the enum cast, and the
                    // replaced value is written back into noteItem.Color. For example, 7 becomes
                    // 3, while 2 is kept.
                    if (noteItem.Color > 4 || noteItem.Color < 0)
                    {
                        noteItem.Color = 3;
                    }

                    ObjMapiNote.Color = (NoteColor)noteItem.Color;
                    ObjMapiNote.Height = noteItem.Height;
                    ObjMapiNote.Width = noteItem.Width;                   
                   
                }
                catch (Exception ex )
                {
                    // setting fewer parameters if earlier steps do not succeed
                    ObjMapiNote.Subject = noteItem.Subject;
                    // If any assignment above throws, this reapplies only the subject, plain body,
                    // color and size. An exception here escapes to the outer catch, and the method
                    // returns false.
                    ObjMapiNote.Body = noteItem.Body;
                    
                    ObjMapiNote.Color = (NoteColor)noteItem.Color;
                    ObjMapiNote.Height = noteItem.Height;
                    ObjMapiNote.Width = noteItem.Width;
                  
                   
                }
                

                try
                {
                    if (!string.IsNullOrEmpty(noteItem.Categories))
                    {
                        char[] deliminators = { ',', ';' };
                        // Categories are split on commas and semicolons with empty entries dropped
                        // but without trimming. "Work;;Home, Misc" gives "Work", "Home" and "
                        // Misc".
                        string[] categoriesArray = noteItem.Categories.Split(deliminators, StringSplitOptions.RemoveEmptyEntries);
                        ObjMapiNote.Categories = categoriesArray;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", "saveNoteItemToPST", "Error while adding categories to Note :- " + ex.Message);                    
                }

                var backupStream = new MemoryStream();
                ObjMapiNote.Save(backupStream, NoteSaveFormat.Msg);
                try
                {
                    // The folder is switched to IPF.StickyNote only around the add and restored
                    // right after. A failure of either switch is ignored, but a failure of the add
                    // itself returns false.
                    AsposeFolder.ChangeContainerClass("IPF.StickyNote");
                }
                catch { }
                AsposeFolder.AddMapiMessageItem(ObjMapiNote);
                try
                {
                    AsposeFolder.ChangeContainerClass(containerClass);
                }
                catch { }
            }

            catch(Exception ex)
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Builds a calendar item either by loading an ICS file or by mapping the appointment's
        /// fields, and adds it to the folder from createAsposeFolder. When the appointment or
        /// folder is null, nothing is added and true is still returned. Exceptions are logged under
        /// "saveAppoinmentToPST" and return false.
        /// </summary>
        private bool saveAppoinmentToPST_createparams(AppointmentItem p_AppointmentObj, string p_FolderPath, FolderType p_FolderType, CreateParams p_objParams = null)
        {
            string location = string.Empty;
            string containerClass = string.Empty;
            string body = string.Empty;
            string sMeetinghOrganizer = string.Empty;
            // These defaults stand when the source start or end is a MinValue or MaxValue
            // sentinel. The Appointment below then gets MinValue as its start or MaxValue as its
            // end.
            DateTime AppointStartDateTime = DateTime.MinValue;
            DateTime AppointEndDateTime = DateTime.MaxValue;
            string attachmentFilePath = null;

            MapiCalendar oMp = null;
            FolderInfo folder = null;
            Appointment apt = null;
            MapiRecipientCollection mapRecipientCollection = new MapiRecipientCollection();
            MailAddressCollection mapAddressCollection = new MailAddressCollection();
            MailMessage mapMessage = null;
            MapiMessage mapiMsg = null;
            MailAddressCollection mailAddCollection = null;

                try
                {
                    // In multipart mode the item and params go to MultiExportProcess first.
                    // Otherwise the PST file is created only if it is missing, and the folder is
                    // resolved in both cases.
                    if (m_isMultipartExport)
                    {
                        MultiExportProcess(p_AppointmentObj, p_objParams);
                    }
                    else
                    {
                        if (!File.Exists(m_pstFileName))
                        {
                            CreatePST(m_pstFileName, Mode.Unicode);
                        }
                    }
                    folder = createAsposeFolder(p_FolderPath, p_FolderType);
                
                // Add the message here.
                if (p_AppointmentObj != null && folder != null)
                {
                    // Get the existing container class and store it.
                    containerClass = folder.ContainerClass;

                    //for ICS file handling
                    bool isIcsFile = checkForICSFile(p_AppointmentObj);

                    // The ICS branch adds the loaded request as a converted message through
                    // AddMessage. It maps no fields of its own and leaves the container class
                    // untouched.
                    if (isIcsFile)
                    {
                        // ICS file support            
                        Appointment appointment = Appointment.Load(p_AppointmentObj.ICSPath);
                        MailMessage icsMessage = new MailMessage();
                        icsMessage.AddAlternateView(appointment.RequestApointment());
                        MapiMessage icsMapiMsg = MapiMessage.FromMailMessage(icsMessage);
                        folder.AddMessage(icsMapiMsg);

                    }
                    else
                    {
                        // Verify if proper start/end dates are provided.                        
                        if (p_AppointmentObj.Start != DateTime.MaxValue && p_AppointmentObj.Start != DateTime.MinValue)
                        {
                            // A start is taken only when it is neither DateTime.MinValue nor
                            // DateTime.MaxValue, and the end check below follows the same rule.
                            AppointStartDateTime = p_AppointmentObj.Start;
                        }

                        if (p_AppointmentObj.End != DateTime.MaxValue && p_AppointmentObj.End != DateTime.MinValue)
                        {
                            AppointEndDateTime = p_AppointmentObj.End;
                        }

                        // Check body
                        if (p_AppointmentObj.BodyFormat == TORTEZA.SysMessagingItems.BodyFormat.Text)
                        {
                            // The body is picked by BodyFormat. Any other format leaves body
                            // empty, and then the HTML, plain and RTF fallback near the end fills
                            // it in.
                            body = p_AppointmentObj.Body;
                        }
                        if (p_AppointmentObj.BodyFormat == TORTEZA.SysMessagingItems.BodyFormat.Html)
                        {
                            body = p_AppointmentObj.HTMLBody;
                        }
                        if (p_AppointmentObj.BodyFormat == TORTEZA.SysMessagingItems.BodyFormat.Rtf)
                        {
                            body = p_AppointmentObj.RTFBody;
                        }

                        // Check to
                        if (!string.IsNullOrEmpty(p_AppointmentObj.To))
                        {
                            // The attendees go into mapAddressCollection, which the Appointment
                            // below is built with.
                            getMailAddressCollection(p_AppointmentObj.To, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref mapAddressCollection);
                            getRecipeintCollection(p_AppointmentObj.To, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_TO, ref mapRecipientCollection);
                        }

                        // Check cc
                        if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
                        {
                            getMailAddressCollection(p_AppointmentObj.CC, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref mapAddressCollection);
                            getRecipeintCollection(p_AppointmentObj.CC, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_CC, ref mapRecipientCollection);
                        }

                        // Check bcc
                        if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
                        {
                            getMailAddressCollection(p_AppointmentObj.BCC, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref mapAddressCollection);
                            getRecipeintCollection(p_AppointmentObj.BCC, string.Empty, Aspose.Email.Mapi.MapiRecipientType.MAPI_BCC, ref mapRecipientCollection);
                        }

                        // Check location
                        if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
                        {
                            location = p_AppointmentObj.Location;
                        }

                        // Check Organizer
                        if (!string.IsNullOrEmpty(p_AppointmentObj.Organizer))
                        {
                            // An organizer without "@" is ignored, and the Appointment is then
                            // built with a null organizer.
                            if (p_AppointmentObj.Organizer.Contains("@"))
                                sMeetinghOrganizer = p_AppointmentObj.Organizer;
                        }


                        if (!string.IsNullOrEmpty(sMeetinghOrganizer))
                            apt = new Appointment(location, p_AppointmentObj.Subject, body, AppointStartDateTime, AppointEndDateTime, new MailAddress(sMeetinghOrganizer), mapAddressCollection);
                        else
                            apt = new Appointment(location, p_AppointmentObj.Subject, body, AppointStartDateTime, AppointEndDateTime, null, mapAddressCollection);


                        apt.Flags = AppointmentFlags.None;
                        mapAddressCollection = null;
                        // Check OptionalAttendees
                        if (p_AppointmentObj.OptionalAttendees != null)
                        {
                            getMailAddressCollection(p_AppointmentObj.OptionalAttendees, string.Empty, unchecked((Aspose.Email.Mapi.MapiRecipientType)(-1)), ref mapAddressCollection);
                        }

                        if (p_AppointmentObj.OptionalAttendees != null &&
                            !p_AppointmentObj.OptionalAttendees.Contains("optional"))
                        {
                            string[] toAddresses = p_AppointmentObj.OptionalAttendees.Split(';');
                            foreach (string address in toAddresses)
                            {
                                try
                                {
                                    apt.OptionalAttendees.Add(address);
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                        }


                        // The reminder action is Audio when a sound should play and Email
                        // otherwise. Its duration comes from ReminderMinutesBeforeStart, so 15
                        // gives a 15-minute reminder.
                        if (p_AppointmentObj.ReminderSet)
                        {
                            AppointmentReminder objAppRemder = new AppointmentReminder();
                            ReminderDuration ReminderDur = new ReminderDuration(TimeSpan.FromTicks(p_AppointmentObj.ReminderTime.Ticks));
                            if (p_AppointmentObj.ReminderPlaySound)
                                objAppRemder.Action = ReminderAction.Audio;
                            else
                                objAppRemder.Action = ReminderAction.Email;

                            objAppRemder.Duration = new ReminderDuration(TimeSpan.FromMinutes(p_AppointmentObj.ReminderMinutesBeforeStart));
                            apt.Reminders.Add(objAppRemder);
                        }

                        mapMessage = new MailMessage();
                        try
                        {
                            // If building the request view throws, the MailMessage is converted
                            // without an alternate view.
                            mapMessage.AddAlternateView(apt.RequestApointment());
                        }
                        catch (Exception) { }

                        mapiMsg = MapiMessage.FromMailMessage(mapMessage);
                        
                        // The message class and subject are set after
                        // SetAppointmentCalenderMapiFields, so these two values are the ones that
                        // end up on the item.
                        SetAppointmentCalenderMapiFields(p_AppointmentObj, ref mapiMsg);
                        mapiMsg.MessageClass = "IPM.Schedule.Meeting.Request";

                        mapiMsg.Subject = p_AppointmentObj.Subject;

                        // The converted item is cast to MapiCalendar. If the conversion yields any
                        // other type, the cast throws and the method returns false.
                        MapiCalendar apptItem = (MapiCalendar)mapiMsg.ToMapiMessageItem();
                        SetReccurance(ref apptItem, p_AppointmentObj);
                        apptItem.Location = location;

                        // Categories use the same comma and semicolon split as notes, with empty
                        // entries dropped and no trimming.
                        if (!string.IsNullOrEmpty(p_AppointmentObj.Categories))
                        {
                           
                            char[] deliminators = { ',', ';' };
                            string[] categoriesArray = p_AppointmentObj.Categories.Split(deliminators, StringSplitOptions.RemoveEmptyEntries);
                            apptItem.Categories = categoriesArray;
                        }
                        try
                        {
                            //0 - Free
                            //1 - Tentative
                            //2 - Busy
                            //3 - OutofOffice                    
                            switch (p_AppointmentObj.BusyStatus)
                            {
                                // Busy status values outside 0 to 3 leave the calendar item's
                                // default status unchanged.
                                case 0:
                                    apptItem.BusyStatus = MapiCalendarBusyStatus.Free;
                                    break;
                                case 1:
                                    apptItem.BusyStatus = MapiCalendarBusyStatus.Tentative;
                                    break;
                                case 2:
                                    apptItem.BusyStatus = MapiCalendarBusyStatus.Busy;
                                    break;
                                case 3:
                                    apptItem.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        apptItem.IsAllDay = p_AppointmentObj.AllDayEvent;
                        apptItem.ReminderSet = p_AppointmentObj.ReminderSet;
                        if (p_AppointmentObj.Sensitivity >= 0)
                        {
                            //Sensitivity values
                            //0 - normal
                            //1 - Personal
                            //2 - Private
                            //3 - Company Confidential
                            switch (p_AppointmentObj.Sensitivity)
                            {
                                // Sensitivity values above 3 match no case, so the item's default
                                // sensitivity stays in place.
                                case 0:
                                    apptItem.Sensitivity = MapiSensitivity.None;
                                    break;
                                case 1:
                                    apptItem.Sensitivity = MapiSensitivity.Personal;
                                    break;
                                case 2:
                                    apptItem.Sensitivity = MapiSensitivity.Private;
                                    break;
                                case 3:
                                    apptItem.Sensitivity = MapiSensitivity.CompanyConfidential;
                                    break;
                            }
                        }
                        //Check for Recurrence Type, if its not recurrence then only add below fields as they are not required in recurrence.
                        if (!p_AppointmentObj.IsRecurring)
                        {
                            if (p_AppointmentObj.Start != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                apptItem.StartDate = p_AppointmentObj.Start;
                            }
                            // Only non-recurring items get an explicit end date, and only when End
                            // is neither sentinel value. For recurring items the dates come from
                            // SetReccurance.
                            if (p_AppointmentObj.End != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
                            {
                                apptItem.EndDate = p_AppointmentObj.End;
                            }
                        }

                        // Add support for attachments.
                        if (p_AppointmentObj.Attachments != null)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment attachment in p_AppointmentObj.Attachments)
                            {
                                try
                                {
                                    // In-memory attachments are added directly. Embedded ones
                                    // without bytes are written to a file by
                                    // CreateEmbeddedAttachment, read back under that file's name
                                    // and then deleted. Any attachment that throws is dropped, and
                                    // the rest are still added.
                                    if (attachment.AsArray != null)
                                        apptItem.Attachments.Add(attachment.FileName, attachment.AsArray);
                                    else if (attachment.AsArray == null && attachment.IsEmbeded)
                                    {
                                        attachmentFilePath = CreateEmbeddedAttachment(attachmentFilePath, attachment);
                                        string tempFileName = Path.GetFileName(attachmentFilePath);
                                        apptItem.Attachments.Add(tempFileName, File.ReadAllBytes(attachmentFilePath));
                                        File.Delete(attachmentFilePath);
                                    }
                                }
                                catch { }
                            }
                        }                        

                        // Update HTML body later on because of other body types scenario.
                        if (string.IsNullOrEmpty(body))
                        {
                            // This fallback runs only when the BodyFormat choice left the body
                            // empty. It tries HTML, then plain text, then RTF, taking the first
                            // one that is non-empty.
                            if (!string.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
                            {
                                apptItem.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
                            }
                            else if (!string.IsNullOrEmpty(p_AppointmentObj.Body))
                            {
                                apptItem.SetBodyContent(p_AppointmentObj.Body, BodyContentType.PlainText);
                            }
                            else if (!string.IsNullOrEmpty(p_AppointmentObj.RTFBody))
                            {
                                apptItem.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
                            }
                        }

                        try
                        {
                            // The folder is switched to IPF.Appointment only around the add and
                            // then restored to the saved class. A failure of either switch is
                            // ignored.
                            folder.ChangeContainerClass("IPF.Appointment");
                        }
                        catch { }

                        folder.AddMapiMessageItem(apptItem);

                        try
                        {
                            folder.ChangeContainerClass(containerClass);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure outside the inner swallowed blocks ends here and is logged.
                // Nothing is rolled back, so an earlier container-class switch is not restored.
                m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
                return false;
            }                
            return true;
        }
     }
    
}
