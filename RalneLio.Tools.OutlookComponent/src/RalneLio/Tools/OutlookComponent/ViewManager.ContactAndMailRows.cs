/*
 * Turns parsed message items into grid rows and handles reader events for the Outlook-style
 * window. The two row builders take one item, test its runtime type, and append a row to a table
 * obtained from GetAppropriateDataTable, which looks up a per-view table by folder type. The
 * reader handlers receive progress, mailbox, folder and folder-completion events, wrap the data,
 * and pass it to OutlookStyleUIObj, marshalling through Invoke or BeginInvoke when called off the
 * UI thread. They share static state: OutlookStyleUIObj, m_SelectedFilePath, m_ReaderId_FilePath,
 * ExportFlag and LogObj. Every method except the file-name helper catches exceptions, logs them
 * and returns normally, so a failing item simply produces no row or update.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using System.Drawing;

namespace RalneLio.Tools.OutlookComponent
{
	internal static partial class ViewManager
	{
        /// <summary>
        /// Appends one contact-view row for the item with Rows.Add and a 14-value array, which
        /// DataTable maps by position, so the order must match the table's columns: select flag,
        /// type icon, attachment icon, seven text cells, a boolean, categories, item ID, type name.
        /// Each type test is a separate if, and an item of none of the listed types adds no row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AssignRowToContactDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
		{
			try
			{
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;

                    Bitmap objAttachmentBitImg = null;
                    Bitmap objMailBitmap = null;


                    // A null or empty attachment list leaves the attachment cell null; any
                    // attachment sets the shared attachment image.
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    // The mail icon reflects read state: unread and read mails get different
                    // shared bitmaps.
                    if (objMail.UnRead)
                    {
                        objMailBitmap = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        objMailBitmap = Common.BitMapReadMailImg;
                    }

                    // Mail fills none of the seven text cells and puts false in the boolean cell;
                    // only categories, the mail ID and the type name carry data.
                    p_DataTable.Rows.Add(new object[] { false, objMailBitmap, objAttachmentBitImg,string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, objMail.Categories, objMail.m_objMail_ID, "Mail" });
                }
                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;
                    

                    if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapCalendatImg, objAttachmentBitImg, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, objAppt.Categories, objAppt.Appointment_ID, "Calendar" });
                }
                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    // Only contacts fill the text cells: full name, company, file-as, business
                    // phone, business fax, home phone and mobile; the Journal value goes into the
                    // boolean cell that other types set to false.
                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapContactImg, objAttachmentBitImg, objContact.FullName, objContact.CompanyName, objContact.FileAs, objContact.BusinessTelephoneNumber, objContact.BusinessFaxNumber, objContact.HomeTelephoneNumber, objContact.MobileTelephoneNumber, objContact.Journal, objContact.Categories, objContact.Contact_ID, "Contact" });
                }
                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;

                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    // A distribution list puts its DLName in the first text cell and leaves the
                    // other six empty.
                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapDistListImg, objAttachmentBitImg, objDistList.DLName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, objDistList.Categories, objDistList.DistList_ID, "DistList" });
                }
                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapNoteImg, objAttachmentBitImg, string.Empty, string.Empty, string.Empty,string.Empty,string.Empty,string.Empty, string.Empty, false, objNote.Categories, objNote.Note_ID, "Note" });
                }
                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapTaskImg, objAttachmentBitImg,string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,false, objTask.Categories, objTask.Task_ID, "Task" });
                }
                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapJournalImg, objAttachmentBitImg, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,false, objJournal.Categories, objJournal.Journal_ID, "Journal" });
                }
				
			}
			catch (Exception ex)
			{
                // Logs under the method name given in the string, and no row is added for this
                // item.
                LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", ex);
			}
		}
		
		/// <summary>
		/// Appends one mail-view row. Mail items are written by column name, so the table must have
		/// the columns named below; setting a missing column throws, and the catch logs it and
		/// skips the row. Other item types are added positionally with 11 values: select flag, type
		/// icon, attachment icon, sender, subject, to, sent, null for received, size, item ID, type
		/// name.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void AssignRowToMailDT(DataTable p_DataTable, GenericMessageItem p_GenItem)
		{
			try
			{
                if (p_GenItem is Mail)
                {
                    Mail objMail = (Mail)p_GenItem;
                    int iSize = 0;

                    // Size is converted to kilobytes by integer division, which truncates: 1536
                    // gives 1, 1023 gives 0, and zero or negative sizes give 0.
                    if (objMail != null && objMail.Size > 0)
                    {
                        iSize= objMail.Size/1024;
                    }
                    else
                    {
                        iSize= 0;
                    }


                    // NewRow creates a row with the table's schema but does not attach it; it
                    // joins the table only at Rows.Add below.
                    DataRow newRow = p_DataTable.NewRow();
                    if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                    {
                        newRow["Image"]= Common.BitMapAttachImg;
                    }
                    else
                    {
                        newRow["Image"] = null;
                    }

                    if (objMail.UnRead)
                    {
                        newRow["Icon"] = Common.BitMapUnReadMailImg;
                    }
                    else
                    {
                        newRow["Icon"] = Common.BitMapReadMailImg;
                    }


                    newRow["Select All"] = false;

                    // The From cell shows the sender address, falling back to the sender name when
                    // the address is null or empty.
                    if (!string.IsNullOrEmpty(objMail.SenderEmailAddress))
                    {
                        newRow["From"] = objMail.SenderEmailAddress;
                    }
                    else
                    {
                        newRow["From"] = objMail.SenderName;
                    }

                    newRow["Subject"] = objMail.Subject;
                    newRow["To"] = objMail.To;
                    // Dates and size are stored as strings formatted with the current culture.
                    newRow["Sent"] = Convert.ToString (objMail.SentOn);
                    newRow["Received"] = Convert.ToString(objMail.ReceivedDateTime);
                    newRow["Size(KB)"] = Convert.ToString(iSize);
                    newRow["Tag"] = objMail.m_objMail_ID;
                    newRow["Type"] = "Mail";

                    p_DataTable.Rows.Add(newRow);
                }

                if (p_GenItem is AppointmentItem)
                {
                    AppointmentItem objAppt = (AppointmentItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objAppt.Attachments != null && objAppt.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    // Non-mail rows pass the raw Size without the kilobyte division used for mail,
                    // and null in the received position.
                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapCalendatImg, objAttachmentBitImg, objAppt.SenderEmailAddress, objAppt.Subject, objAppt.To, Convert.ToString(objAppt.SentOn), null, Convert.ToString(objAppt.Size), objAppt.Appointment_ID, "Calendar" });
                }

                if (p_GenItem is ContactItem)
                {
                    ContactItem objContact = (ContactItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapContactImg, objAttachmentBitImg, objContact.SenderEmailAddress, objContact.Subject, objContact.To, Convert.ToString(objContact.SentOn), null, Convert.ToString(objContact.Size), objContact.Contact_ID, "Contact" });
                }

                if (p_GenItem is DistListItem)
                {
                    DistListItem objDistList = (DistListItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;

                    if (objDistList.Attachments != null && objDistList.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapDistListImg,objAttachmentBitImg, objDistList.SenderEmailAddress, objDistList.Subject, objDistList.To, Convert.ToString(objDistList.SentOn), null, Convert.ToString(objDistList.Size), objDistList.DistList_ID, "DistList" });
                }

                if (p_GenItem is NoteItem)
                {
                    NoteItem objNote = (NoteItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objNote.Attachments != null && objNote.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapNoteImg, objAttachmentBitImg, objNote.SenderEmailAddress, objNote.Subject, objNote.To, Convert.ToString(objNote.SentOn), null, Convert.ToString(objNote.Size), objNote.Note_ID, "Note" });
                }

                if (p_GenItem is TaskItem)
                {
                    TaskItem objTask = (TaskItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objTask.Attachments != null && objTask.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapTaskImg, objAttachmentBitImg, objTask.SenderEmailAddress, objTask.Subject, objTask.To, Convert.ToString(objTask.SentOn), null, Convert.ToString(objTask.Size), objTask.Task_ID, "Task" });
                }

                if (p_GenItem is JournalItem)
                {
                    JournalItem objJournal = (JournalItem)p_GenItem;

                    Bitmap objAttachmentBitImg = null;


                    if (objJournal.Attachments != null && objJournal.Attachments.Count > 0)
                    {
                        objAttachmentBitImg = Common.BitMapAttachImg;
                    }
                    else
                    {
                        objAttachmentBitImg = null;
                    }

                    p_DataTable.Rows.Add(new object[] { false, Common.BitMapJournalImg, objAttachmentBitImg, objJournal.SenderEmailAddress, objJournal.Subject, objJournal.To, Convert.ToString(objJournal.SentOn), null, Convert.ToString(objJournal.Size), objJournal.Journal_ID, "Journal" });
                }
            }
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "AssignRowToMailDT", ex);
			}
		}
		
		/// <summary>
		/// Picks the view table for a folder type through UserInput.GetDataTable. Inbox and OutBox
		/// share the mail view, and AddressBook and Contacts share the contacts view. Any other
		/// folder type, or an exception, returns null, so callers must check for null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static DataTable GetAppropriateDataTable(FolderType p_FoldType)
		{
			DataTable objAppropriateTable = null;
			try
			{
			FolderType objFolderType = p_FoldType;

			switch (objFolderType)
			{
			case FolderType.Inbox:
			case FolderType.OutBox:
				objAppropriateTable = UserInput.GetDataTable("MailsViewUserControl");
				break;
			case FolderType.Calendar:
				objAppropriateTable = UserInput.GetDataTable("CalendarsViewUserControl");
				break;
			case FolderType.AddressBook:
				objAppropriateTable = UserInput.GetDataTable("ContactsViewUserControl");
				break;
			case FolderType.Contacts:
				objAppropriateTable = UserInput.GetDataTable("ContactsViewUserControl");
				break;
			case FolderType.Notes:
				objAppropriateTable = UserInput.GetDataTable("NotesViewUserControl");
				break;
			case FolderType.Tasks:
				objAppropriateTable = UserInput.GetDataTable("TasksViewUserControl");
				break;
			case FolderType.Journal:
				objAppropriateTable = UserInput.GetDataTable("JournalsViewUserControl");
				break;
			}
			}
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "GetAppropriateDataTable", ex);
			}
			return objAppropriateTable;
		}
		
		/// <summary>
		/// Replaces every character that Path.GetInvalidFileNameChars reports for the current
		/// platform with an underscore, then truncates to 250 characters. On Windows, "Re: Q1/Q2"
		/// becomes "Re_ Q1_Q2", and a 300-character name keeps its first 250. There is no
		/// try/catch, so a null name throws to the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string RemoveInvalidCharsFromFileName(string filename)
		{
			string strInvalidCharRev = filename;
			foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
			{
				strInvalidCharRev = strInvalidCharRev.Replace(invalidFileNameChar, '_');
			}
			if (strInvalidCharRev.Length > 250)
			{
				strInvalidCharRev = strInvalidCharRev.Substring(0, 250);
			}
			return strInvalidCharRev;
		}
		
		/// <summary>
		/// Progress handler: values above 100 are clamped to 100, while values of 100 or below,
		/// negatives included, pass through unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetPercentage(int p_iPercentatge)
		{
			try
			{
				if (p_iPercentatge > 100)
				{
					p_iPercentatge = 100;
				}
				// Off the UI thread the update is queued with BeginInvoke, so the reader does not
				// wait for the progress bar to repaint.
				if (OutlookStyleUIObj.InvokeRequired)
				{
					OutlookStyleUIObj.BeginInvoke(new m_SetProgressDel(OutlookStyleUIObj.SetScanProgress), new object[] { p_iPercentatge });
				}
				else
				{
					OutlookStyleUIObj.SetScanProgress(p_iPercentatge);
				}
			}
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetPercentage", ex);
			}
		}
		
		/// <summary>
		/// Serializes an image to bytes in its own RawFormat, checking eight formats in turn. If
		/// none matches, nothing is written and an empty array is returned. A null image or an
		/// exception returns null.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte[] imageToByteArray(Image imageIn)
		{
			try
			{
				if (imageIn != null)
				{
					MemoryStream ms = new MemoryStream();

					if (imageIn.RawFormat.Equals(ImageFormat.Bmp))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Emf))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Emf);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Exif))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Exif);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Gif))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Icon))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Icon);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Jpeg))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Png))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					}
					else if (imageIn.RawFormat.Equals(ImageFormat.Tiff))
					{
						imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Tiff);
					}

					// ToArray copies the whole stream content regardless of the current position.
					return ms.ToArray();
				}
				return null;
			}
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "imageToByteArray", ex);
			}
			return null;
		}
		
		/// <summary>
		/// Wraps a reported mailbox in a NodeInfo tagged with the currently selected file path and
		/// the Mailbox node type, then adds it to the tree view.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetMailbox(object p_obj)
		{
			try
			{
				Mailbox objMailBox = (Mailbox)p_obj;
                Common.NodeInfo objNodeInfo = new Common.NodeInfo();
				objNodeInfo.FilePath = m_SelectedFilePath;
				objNodeInfo.Nodetype = Common.NodeType.Mailbox;
				objNodeInfo.Fldr = objMailBox;

				// Uses synchronous Invoke, so the reader thread blocks until the tree node is
				// added; when already on the UI thread, no add call is made.
				if (OutlookStyleUIObj.InvokeRequired)
				{
					OutlookStyleUIObj.Invoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { objNodeInfo });
				}
				objNodeInfo = null;
			}
			catch (Exception ex)
			{
				LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetMailbox", ex);
			}
		}
		
		/// <summary>
		/// Same wrapping as the mailbox handler, with the Folder node type.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eGetFolder(object p_obj)
		{
			try
			{
				Folder objFolder = (Folder)p_obj;
                Common.NodeInfo objNodeInfo = new Common.NodeInfo();
				objNodeInfo.Fldr = objFolder;
				objNodeInfo.Nodetype = Common.NodeType.Folder;
				objNodeInfo.FilePath = m_SelectedFilePath;
				// BeginInvoke queues the add and returns at once, so folder nodes may be added
				// after the reader has moved on. No add call is made when already on the UI
				// thread.
				if (OutlookStyleUIObj.InvokeRequired)
				{
					OutlookStyleUIObj.BeginInvoke(new m_AddNodeDel(OutlookStyleUIObj.AddFolderToTreeView), new object[] { objNodeInfo });
				}
				objNodeInfo = null;
			}
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eGetFolder", ex);
			}
		}
		
		/// <summary>
		/// When a folder finishes reading and no export is running, sends the UI the folder ID, the
		/// file path for that folder's reader, and the folder's item count.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void p_IReaderObj_eFolderItemsCompletion(ClsFolderCompletion p_ClsFolderCompletion)
		{
			try
			{
				// The completion payload is cast to FolderID; a different type throws
				// InvalidCastException, which the catch logs.
				FolderID objFolder = (FolderID)p_ClsFolderCompletion.m_objFolderID;
				if (!ExportFlag)
				{
					if (OutlookStyleUIObj.InvokeRequired)
					{
						// The file path is looked up in m_ReaderId_FilePath by the reader ID of
						// the folder's mailbox; Invoke waits until the UI has applied the count.
						OutlookStyleUIObj.Invoke(new SetFolderItemCount(OutlookStyleUIObj.SetFolderItemCount), new object[] { objFolder, m_ReaderId_FilePath[objFolder.m_objMailboxId.m_strReaderID], p_ClsFolderCompletion.m_uiFolderItemsCnt });
					}
					else
					{
						OutlookStyleUIObj.SetFolderItemCount(objFolder, m_ReaderId_FilePath[objFolder.m_objMailboxId.m_strReaderID], p_ClsFolderCompletion.m_uiFolderItemsCnt);
					}
				}
			}
			catch (Exception ex)
			{
                LogObj.LogError(CLASS_NAME, "p_IReaderObj_eFolderItemsCompletion", ex);
			}
		}
	}
}
