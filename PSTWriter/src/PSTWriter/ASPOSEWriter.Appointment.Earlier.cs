/*
 * Writes calendar items into a PST store through Aspose.Email. The first saveAppoinmentToPST
 * overload either imports an ICS file as is or builds a MapiCalendar field by field from the
 * AppointmentItem. The second overload builds an Appointment, saves it to a temporary ICS file,
 * reloads it and adds the resulting MapiMessage. In multipart mode, MultiExportProcess runs before
 * the folder is created and can dispose and replace m_ObjPersonalStorage so the item lands in a
 * per-source PST. Most failures are written to the shared m_objLogFile and reported as a false
 * return rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using MessagingHelper;

using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

using MailMessage = Aspose.Email.MailMessage;
using MailAddress = Aspose.Email.MailAddress;
using MailAddressCollection = Aspose.Email.MailAddressCollection;

namespace PSTWriter
{
	// Executes calls to PST
	internal partial class ASPOSEWriter : PSTWriter
	{
		/// <summary>
		/// Returns true when the item is written, and also when the item or the target folder is
		/// null, in which case nothing is written. Failures in single sub-steps (attendees, body,
		/// categories, busy status, reminder, one attachment) are logged or ignored and the save
		/// goes on. Any other exception disposes the calendar and returns false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, string p_FolderPath, FolderType p_FolderType, CreateParams p_objParams = null)
		{			
			String p_strLocation = String.Empty;
			String p_strOrganizer = String.Empty;
			String p_strbody = String.Empty;
			String p_strbodyFormat = String.Empty;
			// These defaults are kept when the item's own start or end is a MinValue/MaxValue
			// sentinel, so the Appointment below always gets a definite range.
			DateTime p_sd, p_ed;
			p_sd = DateTime.MinValue;
			p_ed = DateTime.MaxValue;
			MapiCalendar objMapiCalendar = null;
			FolderInfo comb_folder = null;
			Appointment objAppointment = null;

			MapiRecipientCollection objMapiReCollection = new MapiRecipientCollection();
			MailAddressCollection objMapiMailAddressCollection = new MailAddressCollection();

			MapiMessage tempMessage = null;
			String comboption = null;
			try
			{
				// The PST must exist before createAsposeFolder runs. In multipart mode
				// MultiExportProcess picks or opens the per-source file. Otherwise the single file
				// at m_pstFileName is created only when it is missing.
				if (m_isMultipartExport)
				{
					MultiExportProcess(p_AppointmentObj, p_objParams);
				}
				else
				{
				    if (!File.Exists(m_pstFileName))
				    {
				        CreatePST(m_pstFileName, Mode.Create);
				    }
				}

				// A null folder skips every write below, yet the method still returns true.
				comb_folder = createAsposeFolder(p_FolderPath, p_FolderType);

				if (p_AppointmentObj != null && comb_folder != null)
				{
					// The folder's original container class is saved here so it can be restored
					// after the item is added.
					comboption = comb_folder.ContainerClass;

					// When a readable ICS path is given, its content becomes the stored message
					// unchanged. Every field mapping below is skipped, and so are the item's
					// attachments.
					if (!string.IsNullOrEmpty(p_AppointmentObj.ICSPath) && File.Exists(p_AppointmentObj.ICSPath))
					{
						Appointment objAppoint = Appointment.Load(p_AppointmentObj.ICSPath);
						MailMessage objMailMessage = new MailMessage();
						objMailMessage.AddAlternateView(objAppoint.RequestApointment());
						MapiMessage objMapiMessage = MapiMessage.FromMailMessage(objMailMessage);
						comb_folder.AddMessage(objMapiMessage);
						return true;
					}

					// For recurring items the caller's Start and End are rewritten in place: the
					// date comes from the recurrence start (or end) and the time of day from the
					// original value. The DateTime constructor drops milliseconds and the Kind.
					// The original values are kept in p_sd and p_ed for the Appointment
					// constructor.
					if (p_AppointmentObj.IsRecurring && p_AppointmentObj.RecurrenceObject != null)
					{
						if ((p_AppointmentObj.Start != DateTime.MaxValue) && (p_AppointmentObj.Start != DateTime.MinValue))
						{
							p_sd = p_AppointmentObj.Start;
							p_AppointmentObj.Start = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Year, p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Month, 
								p_AppointmentObj.RecurrenceObject.RecurrenceStartDate.Day, p_AppointmentObj.Start.Hour, p_AppointmentObj.Start.Minute, p_AppointmentObj.Start.Second);	
							
							
						}

						if ((p_AppointmentObj.End != DateTime.MaxValue) && (p_AppointmentObj.End != DateTime.MinValue))
						{
							p_ed = p_AppointmentObj.End;
							p_AppointmentObj.End = new DateTime(p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Year, p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Month, 
								p_AppointmentObj.RecurrenceObject.RecurrenceEndDate.Day, p_AppointmentObj.End.Hour, p_AppointmentObj.End.Minute, p_AppointmentObj.End.Second);		
						}
					}
					else
					{
						if ((p_AppointmentObj.Start != DateTime.MaxValue) && (p_AppointmentObj.Start != DateTime.MinValue))
						{
							p_sd = p_AppointmentObj.Start;
						}
						if ((p_AppointmentObj.End != DateTime.MaxValue) && (p_AppointmentObj.End != DateTime.MinValue))
						{
							p_ed = p_AppointmentObj.End;
						}
					}

					if (!string.IsNullOrEmpty(p_AppointmentObj.Organizer) && p_AppointmentObj.Organizer.Contains("@"))
					{
						p_strOrganizer = p_AppointmentObj.Organizer;
					}

					if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
					{
						p_strLocation = p_AppointmentObj.Location;
					}

					
					// At this point the Appointment holds only location, start and end, because
					// p_strbody is still empty. It exists so that RequestApointment can produce a
					// calendar request. Subject, body and attendees are set later on the
					// MapiCalendar.
					objAppointment = new Appointment(p_strLocation, (string)null, p_strbody, p_sd, p_ed, (MailAddress)null, objMapiMailAddressCollection);
					objAppointment.Flags = AppointmentFlags.None;
					objMapiMailAddressCollection = null;					

					if (p_AppointmentObj.OptionalAttendees != null)
					{
						getMailAddressCollection(p_AppointmentObj.OptionalAttendees, String.Empty, unchecked((MapiRecipientType)(-1)), ref objMapiMailAddressCollection);
					}
					

					// The optional attendee string is split on ';' and each part is added
					// separately. A bad address is logged without stopping the others. The whole
					// step is skipped when the string contains the word "optional".
					if (p_AppointmentObj.OptionalAttendees != null && !p_AppointmentObj.OptionalAttendees.Contains("optional"))
					{
						string[] attendeeslist = p_AppointmentObj.OptionalAttendees.Split(';');

						foreach (string attendee in attendeeslist)
						{
							try
							{
								objAppointment.OptionalAttendees.Add(attendee);															
							}
							catch (Exception ex)
							{
								m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
							}
						}
					}

					// The request is turned into a MailMessage and then a MapiMessage.
					// SetAppointmentCalenderMapiFields sets extra MAPI properties on that message
					// before it is converted to a calendar item. If the conversion does not yield
					// a MapiCalendar, the cast throws and the method returns false.
					MailMessage objMailMessage1 = new MailMessage();
					objMailMessage1.AddAlternateView(objAppointment.RequestApointment());
					tempMessage = MapiMessage.FromMailMessage(objMailMessage1);

					
                    SetAppointmentCalenderMapiFields(p_AppointmentObj, ref tempMessage);									

					objMapiCalendar = (MapiCalendar)tempMessage.ToMapiMessageItem();
					SetReccurance(ref objMapiCalendar, p_AppointmentObj);
					
					objMapiCalendar.Subject = p_AppointmentObj.Subject;
					objMapiCalendar.IsAllDay = p_AppointmentObj.AllDayEvent;

					// One MapiCalendarAttendees instance is built up through successive ref calls.
					// The organizer, or the sender when there is no organizer, goes in as
					// originator; then To, CC and BCC are added, with optional attendees also as
					// CC. Attendees is assigned only after all calls succeed, so any failure
					// leaves it unset.
					try
					{
						MapiCalendarAttendees obj_calmacal = null;
						if (!String.IsNullOrEmpty(p_AppointmentObj.Organizer))
						{
							getCalendarAttendees(p_AppointmentObj.Organizer, MapiRecipientType.MAPI_ORIG, ref obj_calmacal);
						}
						else if (!String.IsNullOrEmpty(p_AppointmentObj.SenderEmailAddress))
						{
							getCalendarAttendees(p_AppointmentObj.SenderEmailAddress, MapiRecipientType.MAPI_ORIG, ref obj_calmacal);
						}
						if (!String.IsNullOrEmpty(p_AppointmentObj.To))
						{
							getCalendarAttendees(p_AppointmentObj.To, MapiRecipientType.MAPI_TO, ref obj_calmacal);
						}
						if (!String.IsNullOrEmpty(p_AppointmentObj.CC))
						{
							getCalendarAttendees(p_AppointmentObj.CC, MapiRecipientType.MAPI_CC, ref obj_calmacal);
						}
						if (!String.IsNullOrEmpty(p_AppointmentObj.BCC))
						{
							getCalendarAttendees(p_AppointmentObj.BCC, MapiRecipientType.MAPI_BCC, ref obj_calmacal);
						}
						if (!String.IsNullOrEmpty(p_AppointmentObj.OptionalAttendees))
						{
							getCalendarAttendees(p_AppointmentObj.OptionalAttendees, MapiRecipientType.MAPI_CC, ref obj_calmacal);
						}
						objMapiCalendar.Attendees = obj_calmacal;
					}
					catch (Exception ex)
					{
						m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST ==> calendar attendees ", ex);
					}

					try
					{
						// The body is chosen by BodyFormat, and p_strbody records what was written
						// so the fallback below can tell whether anything was set. Exceptions here
						// are ignored.
						if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatPlain)
						{
							objMapiCalendar.SetBodyContent(p_AppointmentObj.Body, BodyContentType.Text);
							p_strbody = p_AppointmentObj.Body;
						}
						if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatHTML)
						{
							objMapiCalendar.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
							p_strbody = p_AppointmentObj.HTMLBody;
						}
						if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatRichText)
						{
							objMapiCalendar.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
							p_strbody = p_AppointmentObj.RTFBody;
						}
					}
					//Catch block capturing the exception occurs while reading the body from Appointment object.
					catch (Exception)
					{
					}

					// When the chosen format gave no body (an empty field or an unmatched format),
					// the first non-empty body is used, trying RTF, then HTML, then plain text.
					try
					{
						if (String.IsNullOrEmpty(p_strbody))
						{
							if (!String.IsNullOrEmpty(p_AppointmentObj.RTFBody))
							{
								objMapiCalendar.SetBodyContent(p_AppointmentObj.RTFBody, BodyContentType.Rtf);
							}
							else if (!String.IsNullOrEmpty(p_AppointmentObj.HTMLBody))
							{
								objMapiCalendar.SetBodyContent(p_AppointmentObj.HTMLBody, BodyContentType.Html);
							}
							else if (!String.IsNullOrEmpty(p_AppointmentObj.Body))
							{
								objMapiCalendar.SetBodyContent(p_AppointmentObj.Body, BodyContentType.Text);
							}
						}
					}
					// Catch block for handling the excption.
					catch (Exception)
					{
					}

					// When the item had no location, this writes an empty string.
					objMapiCalendar.Location = p_strLocation;
					try
					{
						// With a ';' present, each part is trimmed but empty parts are kept; for
						// example "Red; Blue;" gives {"Red", "Blue", ""}. A single category
						// without ';' is stored untrimmed.
						if (!string.IsNullOrEmpty(p_AppointmentObj.Categories))
						{
							if (p_AppointmentObj.Categories.Contains(";"))
							{
								string[] catlist = p_AppointmentObj.Categories.Split(';');
								string[] catarray = new string[catlist.Length];
								for (int i = 0; i < catlist.Length; i++)
								{
									try
									{
										catarray[i] = catlist[i].Trim();
									}
									catch (Exception)
									{
									}
								}
								objMapiCalendar.Categories = catarray;
							}
							else
							{
								objMapiCalendar.Categories = new String[] { p_AppointmentObj.Categories };
							}
						}
					}
					catch (Exception ex)
					{
						m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
					}

					#region BusyStatus
					try
					{
						// Only the codes 0 to 3 are mapped. Any other value leaves the calendar's
						// busy status as the conversion set it.
						switch (p_AppointmentObj.BusyStatus)
						{
							case 0:
								objMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Free;
								break;
							case 1:
								objMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Tentative;
								break;
							case 2:
								objMapiCalendar.BusyStatus = MapiCalendarBusyStatus.Busy;
								break;
							case 3:
								objMapiCalendar.BusyStatus = MapiCalendarBusyStatus.OutOfOffice;
								break;
						}
					}
					catch (Exception ex)
					{
						m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
					}
					#endregion
					// The reminder fields are copied only when a reminder is set. ReminderDelta
					// takes the item's minutes before start.
					if (p_AppointmentObj.ReminderSet)
					{
						try
						{
							objMapiCalendar.IsAllDay = p_AppointmentObj.AllDayEvent;
							objMapiCalendar.ReminderSet = p_AppointmentObj.ReminderSet;
							objMapiCalendar.ReminderDelta = p_AppointmentObj.ReminderMinutesBeforeStart;
						}
						catch (Exception)
						{
						}

					}
					// Only the values 0 to 3 map to a sensitivity. Other non-negative values leave
					// it unchanged.
					if (p_AppointmentObj.Sensitivity >= 0)
					{
						switch (p_AppointmentObj.Sensitivity)
						{
							case 0:
								objMapiCalendar.Sensitivity = MapiSensitivity.None;
								break;
							case 1:
								objMapiCalendar.Sensitivity = MapiSensitivity.Personal;
								break;
							case 2:
								objMapiCalendar.Sensitivity = MapiSensitivity.Private;
								break;
							case 3:
								objMapiCalendar.Sensitivity = MapiSensitivity.CompanyConfidential;
								break;
						}
					}

					// Only non-recurring items get their start and end written straight onto the
					// calendar. Recurring items keep the dates that came through the Appointment
					// and SetReccurance.
					if (!p_AppointmentObj.IsRecurring)
					{
						if (p_AppointmentObj.Start != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
						{
							objMapiCalendar.StartDate = p_AppointmentObj.Start;
						}

						if (p_AppointmentObj.End != DateTime.MinValue && p_AppointmentObj.End != DateTime.MaxValue)
						{
							objMapiCalendar.EndDate = p_AppointmentObj.End;
						}
					}

					// Byte-backed attachments are added with their file name. Then each valid
					// creation, modification and last-access time is set on the newest attachment
					// (index Count - 1), so each property must be set right after its Add.
					// Path-backed attachments are read from disk and get no timestamps. A failure
					// in one attachment is logged and the loop moves to the next.
					if (p_AppointmentObj.Attachments != null)
					{

						foreach (Attachment attachment in p_AppointmentObj.Attachments)
						{
							DateTime attachment_creationDateTime = attachment.CreationTime;
							DateTime attachment_lastModificationDateTime = attachment.LastModificationTime;
							// default(DateTime) equals DateTime.MinValue, so without metadata the
							// last-access property is skipped by the sentinel check below.
							DateTime attachment_lastAccessDateTime = default(DateTime);
							if (attachment.FileMetaDataProperties != null)
							{
								attachment_lastAccessDateTime = attachment.FileMetaDataProperties.LastAccessTimeDate;
							}
							try
							{
								if (attachment.AsArray != null)
								{
									objMapiCalendar.Attachments.Add(attachment.FileName, attachment.AsArray);

									if (attachment_creationDateTime != DateTime.MinValue && attachment_creationDateTime != DateTime.MaxValue)
									{
										byte[] dateTimeBytes = convertDateTime(attachment_creationDateTime);
										MapiProperty lobjCreationDataTimeProperty = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, dateTimeBytes);
										objMapiCalendar.Attachments[objMapiCalendar.Attachments.Count - 1].SetProperty(lobjCreationDataTimeProperty);
									}

									if (attachment_lastModificationDateTime != DateTime.MinValue && attachment_lastModificationDateTime != DateTime.MaxValue)
									{
										byte[] dateTimeBytes = convertDateTime(attachment_lastModificationDateTime);
										MapiProperty lobjCreationDataTimeProperty = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, dateTimeBytes);
										objMapiCalendar.Attachments[objMapiCalendar.Attachments.Count - 1].SetProperty(lobjCreationDataTimeProperty);
									}

									if (attachment_lastAccessDateTime != DateTime.MinValue && attachment_lastAccessDateTime != DateTime.MaxValue)
									{
										byte[] dateTimeBytes = convertDateTime(attachment_lastAccessDateTime);
										MapiProperty lobjCreationDataTimeProperty = new MapiProperty(MapiPropertyTag.PR_LAST_ACCESS_TIME, dateTimeBytes);
										objMapiCalendar.Attachments[objMapiCalendar.Attachments.Count - 1].SetProperty(lobjCreationDataTimeProperty);
									}
								}
								else if (attachment.Attachment_Path != null)
								{									
									Byte[] byteData3 = File.ReadAllBytes(attachment.Attachment_Path);
									objMapiCalendar.Attachments.Add(attachment.FileName, byteData3);									
								}
							}
							catch (Exception ex)
							{
								m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
							}
						}
					}
                    // The folder is switched to IPF.Appointment only for the add and then set back
                    // to comboption. A failure in either switch is ignored and does not stop the
                    // add.
                    try
                    {
                        comb_folder.ChangeContainerClass("IPF.Appointment");
                    }
                    catch
                    {

                    }
					comb_folder.AddMapiMessageItem(objMapiCalendar);

                    try
                    {
                        comb_folder.ChangeContainerClass(comboption);
                    }
                    catch
                    {

                    }
				}
			}
			catch (Exception ex)
			{
				// Only this outer failure path disposes the calendar and forces a collection
				// before the error is logged and false is returned.
				if (objMapiCalendar != null)
				{
					objMapiCalendar.Dispose();
				}
				objMapiCalendar = null;
                GC.Collect();
				m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);				
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sets the output PST for one item in multipart export. The file name is built as "&lt;job
		/// title&gt;_&lt;source file name without extension&gt;_&lt;reader ID&gt;"; for example,
		/// job "Export", source "in/box.pst" and reader "u1" give "Export_box_u1". Only
		/// appointments and mails provide a source path and reader ID. Every other type ends up as
		/// "Export_".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void MultiExportProcess(GenericMessageItem p_item, CreateParams p_objParams)
		{
			string destinationFilePath = string.Empty;
			string destinationFolderPath = string.Empty;
		    var userAlias = string.Empty;
		    var sourceFilePath = string.Empty;
		    var fileName = string.Empty;

			switch (p_item.m_objIPMClassType)
			{
				case IPMClassType.Appointment:
					var objAppintmenet = (AppointmentItem) p_item;
					sourceFilePath = objAppintmenet.SourceFilePath;
					userAlias = objAppintmenet.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
					break;
				case IPMClassType.Mail:
					var objMail = (Mail) p_item;
					sourceFilePath = objMail.SourceFilePath;
					userAlias = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
					break;
				case IPMClassType.DistributionList:
					break;
				case IPMClassType.Contact:
					break;
				case IPMClassType.Note:
					break;
				case IPMClassType.Press:
					break;
				case IPMClassType.Request:
					break;
				case IPMClassType.PCFolder:
					break;
					
			}

			if (!String.IsNullOrEmpty(sourceFilePath))
			{
				fileName = m_ExportJobTitle + "_" + Path.GetFileNameWithoutExtension(sourceFilePath) + "_" + userAlias;
			}
			else
			{
				fileName = m_ExportJobTitle + "_" + userAlias;
			}
			// ValidatePath returns the final file path and folder. The updated folder is written
			// back into p_objParams for later calls. The CSV directory is taken only from the
			// first non-empty destination.
			ValidatePath(p_objParams.DestinationFolderPath, fileName, out destinationFilePath, out destinationFolderPath);
			p_objParams.DestinationFolderPath = destinationFolderPath;
			if (string.IsNullOrEmpty(m_DestinationMutliPartExportCSV) && !string.IsNullOrEmpty(destinationFilePath))
			{
				m_DestinationMutliPartExportCSV = Path.GetDirectoryName(destinationFilePath);
			}

		    // A new file is created after disposing the current storage. An existing file that
		    // differs from m_pstFileName is opened in Append mode. When the file equals
		    // m_pstFileName, the storage already open is kept.
		    if (!File.Exists(destinationFilePath))
		    {
                if (m_ObjPersonalStorage != null)
                {
                    m_ObjPersonalStorage.Dispose();
                    m_ObjPersonalStorage = null;
                }
                CreatePST(destinationFilePath, Mode.Create);
		    }
            else if (!m_pstFileName.Equals(destinationFilePath))
            {
                if (m_ObjPersonalStorage != null)
                {
                    m_ObjPersonalStorage.Dispose();
                    m_ObjPersonalStorage = null;
                }
                CreatePST(destinationFilePath, Mode.Append);
            }

		    // The source path (or the reader ID when there is no path) is mapped to the generated
		    // file name. The first mapping for a key wins.
		    var sourcefilename = string.Empty;
		    if (!string.IsNullOrEmpty(sourceFilePath))
		    {
		        sourcefilename = sourceFilePath;
		    }
		    else
		    {
		        sourcefilename = userAlias;
		    }
		    if (m_mappingPoolForMultiExprt != null && !m_mappingPoolForMultiExprt.ContainsKey(sourcefilename))
		    {
		        m_mappingPoolForMultiExprt.Add(sourcefilename, fileName);
		    }
		}

		/// <summary>
		/// Returns true only when Appointment.Load on the item's ICS path does not throw. Load
		/// errors are logged and give false.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkForICSFile(AppointmentItem p_AppointmentObj)
		{
			string methodName = "checkForICSFile";
			bool icsFlag = false;
			try
			{
				Appointment.Load(p_AppointmentObj.ICSPath);
				icsFlag = true;
			}
			catch (Exception ex)
			{
				icsFlag = false;
				m_objLogFile.LogError("ASPOSEWriter", methodName, ex);
			}
			return icsFlag;
		}

		/// <summary>
		/// Returns false when the outer steps fail or when the ICS round trip fails, and true
		/// otherwise. Location and organizer are never null here, so only a null Subject skips
		/// writing. In that case the method still returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool saveAppoinmentToPST(AppointmentItem p_AppointmentObj, string p_FolderPath, FolderType p_FolderType, bool p_blNew)
		{
			String p_strLocation = String.Empty;
			String p_strOrganizer = String.Empty;
			String p_strbody = String.Empty;
			String p_strbodyFormat = String.Empty;
			DateTime p_sd, p_ed;
			p_sd = DateTime.MinValue;
			p_ed = DateTime.MaxValue;
			String msg_file = null;
			bool blSaved = true;
			Appointment objAppointment = null;
			FolderInfo comb_folder = null;
			MapiRecipientCollection objMapiReCollection = new MapiRecipientCollection();
			MailAddressCollection objMapiMailAddressCollection = new MailAddressCollection();

			try
			{
				comb_folder = createAsposeFolder(p_FolderPath, p_FolderType);

				if (p_AppointmentObj != null && comb_folder != null)
				{
					if ((p_AppointmentObj.Start != DateTime.MaxValue) && (p_AppointmentObj.Start != DateTime.MinValue))
					{
						p_sd = p_AppointmentObj.Start;
					}
					if ((p_AppointmentObj.End != DateTime.MaxValue) && (p_AppointmentObj.End != DateTime.MinValue))
					{
						p_ed = p_AppointmentObj.End;
					}

					if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatPlain)
					{
						p_strbody = p_AppointmentObj.Body;
					}
					if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatHTML)
					{
						p_strbody = p_AppointmentObj.HTMLBody;
					}
					if (p_AppointmentObj.BodyFormat == BodyFormat.olFormatRichText)
					{
						p_strbody = p_AppointmentObj.RTFBody;
					}
					// Each address list feeds two collections: a MailAddressCollection for the
					// Appointment and a MapiRecipientCollection for the MapiCalendar constructor.
					if (!string.IsNullOrEmpty(p_AppointmentObj.To))
					{
						getMailAddressCollection(p_AppointmentObj.To, String.Empty, MapiRecipientType.MAPI_TO, ref objMapiMailAddressCollection);
						getRecipeintCollection(p_AppointmentObj.To, String.Empty, MapiRecipientType.MAPI_TO, ref objMapiReCollection);
					}
					if (!string.IsNullOrEmpty(p_AppointmentObj.CC))
					{
						getMailAddressCollection(p_AppointmentObj.CC, String.Empty, MapiRecipientType.MAPI_CC, ref objMapiMailAddressCollection);
						getRecipeintCollection(p_AppointmentObj.CC, String.Empty, MapiRecipientType.MAPI_CC, ref objMapiReCollection);
					}
					if (!string.IsNullOrEmpty(p_AppointmentObj.BCC))
					{
						getMailAddressCollection(p_AppointmentObj.BCC, String.Empty, MapiRecipientType.MAPI_BCC, ref objMapiMailAddressCollection);
						getRecipeintCollection(p_AppointmentObj.BCC, String.Empty, MapiRecipientType.MAPI_BCC, ref objMapiReCollection);

					}
					if (!string.IsNullOrEmpty(p_AppointmentObj.Location))
					{
						p_strLocation = p_AppointmentObj.Location;
					}
					if (!string.IsNullOrEmpty(p_AppointmentObj.Organizer) && p_AppointmentObj.Organizer.Contains("@"))
					{
						p_strOrganizer = p_AppointmentObj.Organizer;
					}

					if (p_strLocation != null && p_AppointmentObj.Subject != null && p_strOrganizer != null)
					{
						MapiCalendar objMapiCalendar = new MapiCalendar(p_strLocation, p_AppointmentObj.Subject, p_strbody, p_sd, p_ed, p_strOrganizer, objMapiReCollection);

						// The organizer becomes a MailAddress only when it passed the '@' check
						// above. Otherwise the Appointment has no organizer.
						if (!string.IsNullOrEmpty(p_strOrganizer))
						{
							objAppointment = new Appointment(p_strLocation, p_AppointmentObj.Subject, p_strbody, p_sd, p_ed, new MailAddress(p_strOrganizer), objMapiMailAddressCollection);

						}
						else
						{
							objAppointment = new Appointment(p_strLocation, p_AppointmentObj.Subject, p_strbody, p_sd, p_ed, (MailAddress)null, objMapiMailAddressCollection);
						}
						objAppointment.Flags = AppointmentFlags.None;						
						objMapiMailAddressCollection = null;
						getMailAddressCollection(p_AppointmentObj.OptionalAttendees, String.Empty, unchecked((MapiRecipientType)(-1)), ref objMapiMailAddressCollection);
						if (p_AppointmentObj.OptionalAttendees != null)
						{
							string[] attendeeslist = p_AppointmentObj.OptionalAttendees.Split(';');

							// These adds are not guarded one by one. A bad address goes to the
							// outer catch, which logs it and returns false before any temporary
							// file is written.
							foreach (string attendee in attendeeslist)
							{
								objAppointment.OptionalAttendees.Add(attendee);
							}
						}

						if (p_AppointmentObj.RecurrenceObject != null)
						{
							AssignRecurrence(p_AppointmentObj, ref objAppointment);
						}

						// Only the reminder action is chosen here: Audio when a sound is
						// requested, otherwise Display.
						if (p_AppointmentObj.ReminderSet)
						{
							AppointmentReminder objAppReminder = new AppointmentReminder();
							if (p_AppointmentObj.ReminderPlaySound)
							{
								objAppReminder.Action = ReminderAction.Audio;
							}
							else
							{
								objAppReminder.Action = ReminderAction.Display;
							}
							objAppointment.Reminders.Add(objAppReminder);
						}
						objAppointment.StartTimeZone = p_AppointmentObj.StartTimeZone;
						objAppointment.Summary = p_AppointmentObj.Subject;
						try
						{
							// The temporary ICS file is created in the current working directory.
							// Its name is the sanitised subject plus a 32-digit GUID so repeated
							// subjects do not collide. An empty subject always uses "No
							// Subject.ics".
							if (string.IsNullOrEmpty(p_AppointmentObj.Subject))
							{
								msg_file = "No Subject" + ".ics";
							}
							else
							{
								msg_file = GetLocalFileName(p_AppointmentObj.Subject) + "_" + Guid.NewGuid().ToString("N") + ".ics";
							}
							// Any failure in this block is logged, the item is not added and the
							// method returns false.
							objAppointment.Save(msg_file, AppointmentSaveFormat.Ics);
							// The message is built from the reloaded ICS, so the stored item
							// reflects what the ICS serialisation kept. Byte-backed attachments
							// are then added to that message.
							Appointment objAppoint = Appointment.Load(msg_file);
							MailMessage objMailMessage = new MailMessage();
							objMailMessage.AddAlternateView(objAppoint.RequestApointment());
							MapiMessage objMapiMessage = MapiMessage.FromMailMessage(objMailMessage);
							if (p_AppointmentObj.Attachments != null)
							{
								foreach (Attachment attachment in p_AppointmentObj.Attachments)
								{
									try
									{
										if ((attachment.AsArray != null))
										{
											objMapiMessage.Attachments.Add(attachment.FileName, attachment.AsArray);
										}
									}
									catch (Exception)
									{
									}
								}
							}
							comb_folder.AddMessage(objMapiMessage);
						}
						//catch block for capturing exception.
						catch (Exception ex)
						{
							m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
							blSaved = false;

						}
						// The temporary file is removed whether or not the round trip succeeded.
						// Errors while deleting are ignored.
						try
						{							
							if (File.Exists(msg_file))
							{
								File.Delete(msg_file);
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
				m_objLogFile.LogError("ASPOSEWriter", "saveAppoinmentToPST", ex);
				return false;
			}
			return blSaved;
		}

		/// <summary>
		/// Replaces each character that is invalid in a file name with '_'. When the result holds
		/// only dots and spaces, it is replaced by the same number of underscores; for example ".."
		/// becomes "__". An empty input stays empty.
		/// </summary>
		private static string GetLocalFileName(string p_strName)
		{
			char[] invalidChars = Path.GetInvalidFileNameChars();
			string fileName = new string(p_strName.Select(c => invalidChars.Contains(c) ? '_' : c).ToArray());
			if (fileName.Trim('.', ' ').Length == 0)
			{
				fileName = new string('_', fileName.Length);
			}
			return fileName;
		}

		/// <summary>
		/// Dispatches on the recurrence pattern, and unmatched patterns leave the appointment
		/// unchanged. Being static, it can only use static members, so m_objLogFile is static.
		/// Exceptions are logged, so the appointment is still saved without a recurrence.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AssignRecurrence(
			AppointmentItem p_AppointmentObj
			, ref Appointment p_objAppointment)
		{
			try
			{
				switch (p_AppointmentObj.RecurrenceObject.RecurrencePattern)
				{
					case RecType.RecDaily:
						AssignDailyRec(p_AppointmentObj, ref p_objAppointment);
						break;
					case RecType.RecWeekly:
						AssignWeeklyRec(p_AppointmentObj, ref p_objAppointment);
						break;
					case RecType.RecMonthly:
						AssignMonthlyRec(p_AppointmentObj, ref p_objAppointment);
						break;
					case RecType.RecYearly:
						AssignYearlyRec(p_AppointmentObj, ref p_objAppointment);
						break;
				}
			}
			catch (Exception ex)
			{
				m_objLogFile.LogError("ASPOSEWriter", "AssignRecurrence", ex);
			}
		}
	}
}
