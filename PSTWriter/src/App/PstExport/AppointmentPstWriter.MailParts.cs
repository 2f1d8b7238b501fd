/*
 * Copies fields from a source mail object onto an Aspose MAPI message as raw property byte values,
 * and builds folder paths in the PST held in the shared personalStorage field. Most fields are
 * written in small guarded blocks, so a bad value for one field is swallowed or logged while the
 * others are still written; blocks outside those guards drop through to the method's outer catch.
 * Folder paths arrive as backslash-separated strings whose segments may carry escaped slashes and
 * percent signs, which are unescaped before each folder is added. Smaller helpers attach inline
 * images by content id, add plain and HTML views of a body, serialize objects, and detect embedded
 * items that are not mails.
 */
using System;
using System.Linq;
using System.Text;
using TORTEZA.BAEngine.Common;
using System.Web;
using System.Data;
using PSTWriter;
using TORTEZA.BAEngine.DAO;
using System.Security;
using TORTEZA.SysMessagingItems;
using Logger;
using System.Windows.Threading;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Aspose.Email.Mapi;
using Aspose.Email;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysWriterIface;
namespace App.PstExport
{
    internal partial class AppointmentPstWriter : PSTWriter.PSTWriter
    {
        /// <summary>
        /// Writes the mail's fields onto appointmentItem in a fixed order. The subject and reply-id
        /// blocks rely on the encoding chosen in the first block. The final attachment-date pass
        /// pairs the message's attachments with p_objMail.Attachments by position, so it expects
        /// both lists in the same order. fileType true leaves out the deferred delivery and expiry
        /// times. Blocks with their own try/catch fail alone. The unguarded ones (creation time,
        /// account fields, message id, class, modification time, received-by, sensitivity, sender,
        /// header, attachment flag, categories, delivery and submit times) throw into the outer
        /// catch, which logs the error and skips everything after that point.
        /// </summary>
        private void WriteMessageProperties(ref Aspose.Email.Mapi.MapiMessage appointmentItem, TORTEZA.SysMessagingItems.Mail p_objMail, bool fileType)
        {
            string functionName = "addByProperty";
            Aspose.Email.Mapi.MapiProperty objMapiProperty = null;
            Encoding encoding = null;
            try
            {
                try
                {
                    // The encoding comes from the mail's code page. If GetEncoding throws,
                    // encoding stays null, and the later subject and reply-id blocks then fail
                    // inside their own catches and leave those properties unset.
                    encoding = Encoding.GetEncoding(p_objMail.InternetCodepage);

                    if (!string.IsNullOrEmpty(p_objMail.Subject))
                    {

                        // The code page is written as its 4-byte integer form, and only when the
                        // mail has a subject. For example, 1252 (0x04E4) becomes the bytes E4 04
                        // 00 00 on a little-endian machine.
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CODE_PAGE_ID, BitConverter.GetBytes(p_objMail.InternetCodepage));
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    // An existing subject on the message is kept. The mail's subject is written
                    // only when the message has none, and it uses the code-page encoding rather
                    // than the UTF-16 used for most text below.
                    if ((appointmentItem != null) && String.IsNullOrEmpty(appointmentItem.Subject))
                    {
                        if (!string.IsNullOrEmpty(p_objMail.Subject))
                        {
                            objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_SUBJECT, encoding.GetBytes(p_objMail.Subject));//Subject
                            appointmentItem.SetProperty(objMapiProperty);
                            objMapiProperty = null;
                        }
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    // Masking out the read bit leaves every other flag as it was. A mail that is
                    // already read leaves the flags untouched, so the message keeps whatever read
                    // state it had.
                    if (p_objMail.UnRead)

                        appointmentItem.SetMessageFlags(appointmentItem.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                }
                catch (Exception) { }

                try
                {
                    // These entries come from the class field folderNames, not from p_objMail.
                    // Each non-empty entry is set in turn on the same reply-id tag, encoded with
                    // the mail's code page.
                    if (folderNames != null && folderNames.Length != 0)
                    {

                        foreach (string replyRecipients in folderNames)
                        {
                            if (!string.IsNullOrEmpty(replyRecipients))
                            {
                                objMapiProperty = new Aspose.Email.Mapi.MapiProperty(MapiPropertyTag.PR_IN_REPLY_TO_ID, encoding.GetBytes(replyRecipients));
                                appointmentItem.SetProperty(objMapiProperty);
                                objMapiProperty = null;
                            }
                        }
                    }

                }
                catch (System.Exception)
                {
                }
                try
                {
                    if (!string.IsNullOrEmpty(p_objMail.Contacts))
                    {
                        // Text values from here on are mostly encoded with Encoding.Unicode, which
                        // gives UTF-16 little-endian bytes with no terminator added.
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CONTACT_EMAIL_ADDRESSES, Encoding.Unicode.GetBytes(p_objMail.Contacts));//Contacts
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (System.Exception)
                {
                }

                try
                {
                    if (!string.IsNullOrEmpty(p_objMail.Companies))
                    {
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_COMPANY_NAME, Encoding.Unicode.GetBytes(p_objMail.Companies));//Companies
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (System.Exception)
                {
                }
                try
                {
                    if (!string.IsNullOrEmpty(p_objMail.ConversationIndex))
                    {
                        // The numeric tags in this method are passed exactly as given, and each
                        // string property is written only when its source string is non-empty.
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(7405826, Encoding.Unicode.GetBytes(p_objMail.ConversationIndex));
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (System.Exception)
                {
                }
                try
                {
                    if (!string.IsNullOrEmpty(p_objMail.ConversationTopic))
                    {
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(7340063, Encoding.Unicode.GetBytes(p_objMail.ConversationTopic));
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (System.Exception)
                {
                }

                try
                {

                    bool flaginfo = false;
                    DateTime flagdueby = DateTime.MinValue;
                    DateTime flagstartby = DateTime.MinValue;

                    // A flag date counts only when it lies strictly between DateTime.MinValue and
                    // DateTime.MaxValue, and the nullable start date must also have a value.
                    if (p_objMail.FlagStartBy != null && p_objMail.FlagStartBy > DateTime.MinValue && p_objMail.FlagStartBy < DateTime.MaxValue)
                    {
                        flagstartby = p_objMail.FlagStartBy.Value;
                        flaginfo = true;
                    }


                    // FlagDueBy is a plain DateTime, so only the range check applies to it.
                    if (p_objMail.FlagDueBy > DateTime.MinValue && p_objMail.FlagDueBy < DateTime.MaxValue)
                    {
                        flagdueby = p_objMail.FlagDueBy;
                        flaginfo = true;
                    }
                    // If just one of the two dates is valid, the other is passed as
                    // DateTime.MinValue. When neither is valid, no follow-up flag is set. Errors
                    // in this block are the only per-field errors that get logged.
                    if (flaginfo)
                        Aspose.Email.Mapi.FollowUpManager.SetFlag(appointmentItem, "Follow Up", flagstartby, flagdueby);

                }

                catch (System.Exception ex)
                {
                    ErrorLog.LogError("ASPOSEWriter", functionName, ex);
                }


                // Dates equal to DateTime.MinValue or DateTime.MaxValue are treated as unset and
                // skipped, here and for the other times below.
                if (p_objMail.CreationTime != DateTime.MinValue && p_objMail.CreationTime != DateTime.MaxValue)
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, GetFileTimeBytes(p_objMail.CreationTime));
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // fileType true skips the deferred delivery and expiry times. Those two are stored
                // as file times.
                if (!fileType)
                {
                    try
                    {
                        if (p_objMail.DeferredDeliveryTime != DateTime.MinValue && p_objMail.DeferredDeliveryTime != DateTime.MaxValue)
                        {
                            objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_DEFERRED_DELIVERY_TIME, GetFileTimeBytes(p_objMail.DeferredDeliveryTime));//Deferred Delivery Time
                            appointmentItem.SetProperty(objMapiProperty);
                            objMapiProperty = null;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                try
                {
                    // The entry id string is stored as its UTF-16 bytes rather than parsed as a
                    // binary id.
                    if (!string.IsNullOrEmpty(p_objMail.EntryID))
                    {
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_ENTRYID, Encoding.Unicode.GetBytes(p_objMail.EntryID));//Entry ID
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                catch (Exception)
                {
                }

                if (!fileType)
                {
                    try
                    {
                        if (p_objMail.ExpiryTime != DateTime.MinValue && p_objMail.ExpiryTime != DateTime.MaxValue)
                        {
                            objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_EXPIRY_TIME, GetFileTimeBytes(p_objMail.ExpiryTime));//Expiry Time
                            appointmentItem.SetProperty(objMapiProperty);
                            objMapiProperty = null;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                try
                {
                    // Icon and status are always written, even when zero. They share one try, so
                    // if the icon fails the status is skipped as well.
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_FLAG_ICON, BitConverter.GetBytes(p_objMail.FlagIcon));//Flag Icon
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_FLAG_STATUS, BitConverter.GetBytes(p_objMail.FlagStatus));
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                catch (Exception)
                {
                }



                if (!string.IsNullOrEmpty(p_objMail.InetAcctID))
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(2149253151, Encoding.Unicode.GetBytes(p_objMail.InetAcctID));//Internet Account ID
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }


                if (!string.IsNullOrEmpty(p_objMail.InetAcctName))
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(2149187615, Encoding.Unicode.GetBytes(p_objMail.InetAcctName));//Internet Account Name
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_objMail.InternetMessageID))
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(271908895, Encoding.Unicode.GetBytes(p_objMail.InternetMessageID.ToString()));//Internet Message ID
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }


                if (!string.IsNullOrEmpty(p_objMail.IPMClass))
                {
                    // The check is case-insensitive containment, so any class that includes
                    // defaultIpmClass, such as one with a suffix appended, is collapsed to exactly
                    // defaultIpmClass. The change is written back to p_objMail and stays visible
                    // to the caller.
                    if (p_objMail.IPMClass.ToLower().Contains(defaultIpmClass.ToLower()))
                    {
                        p_objMail.IPMClass = defaultIpmClass;

                    }

                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(1703967, Encoding.Unicode.GetBytes(p_objMail.IPMClass));//Message class
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (p_objMail.LastModificationTime != DateTime.MinValue && p_objMail.LastModificationTime != DateTime.MaxValue)
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, GetFileTimeBytes(p_objMail.LastModificationTime));//Last Modification Time
                    // This time is added through the Properties collection keyed by its tag rather
                    // than through SetProperty, and it sits outside any inner try.
                    appointmentItem.Properties.Add(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_objMail.ReceivedByName))
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_RECEIVED_BY_NAME, Encoding.Unicode.GetBytes(p_objMail.ReceivedByName));//Received By Name
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                try
                {
                    // When ReminderSet is false nothing is written here, so the message gets no
                    // reminder properties from this method.
                    if (p_objMail.ReminderSet)
                    {
                        // The reminder flag is written as a 4-byte integer 1, and the reminder
                        // time as a file time.
                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(2149318667, BitConverter.GetBytes(1));
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;

                        objMapiProperty = new Aspose.Email.Mapi.MapiProperty(2149515328, GetFileTimeBytes(p_objMail.ReminderTime));//ReminderTime
                        appointmentItem.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }

                catch (Exception)
                {
                }

                // Sensitivity is written for every mail, including a value of zero, as a 4-byte
                // integer.
                objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_objMail.Sensitivity));//Sensitivity
                appointmentItem.SetProperty(objMapiProperty);
                objMapiProperty = null;

                // Sender details are set through the message's own properties; an empty value
                // leaves any existing one in place.
                if (!string.IsNullOrEmpty(p_objMail.SentOnBehalfOfEmailAddress))
                {
                    appointmentItem.SentRepresentingEmailAddress = p_objMail.SentOnBehalfOfEmailAddress;
                }
                if (!string.IsNullOrEmpty(p_objMail.SentOnBehalfOfName))
                {
                    appointmentItem.SentRepresentingName = p_objMail.SentOnBehalfOfName;

                }
                if (!string.IsNullOrEmpty(p_objMail.TransportMessageHeader))
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(8192031, Encoding.Unicode.GetBytes(p_objMail.TransportMessageHeader));//Tranport message header
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

            
                // The has-attachment flag is written as integer 1 only when the mail lists
                // attachments. Otherwise it is not written at all, and the message keeps whatever
                // value it had.
                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(MapiPropertyTag.PR_HASATTACH, BitConverter.GetBytes(1));
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }


                if (!string.IsNullOrEmpty(p_objMail.Categories))
                {
                    objMapiProperty = new MapiProperty(2148470815, Encoding.Unicode.GetBytes(p_objMail.Categories));
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // Categories are stored in two forms: a named multi-valued "Keywords" property
                // holding the separate parts, and single strings under the category and keyword
                // tags holding the full text.
                if (!string.IsNullOrEmpty(p_objMail.Categories))
                {
                    MapiNamedPropertyMappingStorage namedPropertyMapping = appointmentItem.NamedPropertyMapping;
                    Guid propertySetId = new Guid("00020329-0000-0000-C000-000000000046");
                    // The id is reserved from the message's own named-property mapping before the
                    // property is set. The mapping to the "Keywords" name is added after
                    // SetProperty, so it points at a property that already exists.
                    long propertyId = namedPropertyMapping.GetNextAvailablePropertyId(MapiPropertyType.PT_MV_UNICODE);
                    // The split is on ';' with no trimming or removal of empty parts. "Red;Blue"
                    // gives two values, "Red; Blue" gives "Red" and " Blue", and a trailing ';'
                    // gives an empty last value.
                    string[] val = p_objMail.Categories.Split(';');
                    MapiProperty keywordsProperty = new MapiProperty(propertyId, val);
                    appointmentItem.SetProperty(keywordsProperty);
                    namedPropertyMapping.AddNamedPropertyMapping(keywordsProperty, "Keywords", propertySetId);
                    keywordsProperty = null;
                    namedPropertyMapping = null;

                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(2148470815, Encoding.Unicode.GetBytes(p_objMail.Categories));//Categories
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_objMail.Categories));//Categories
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_objMail.Categories));//Categories
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_KEYWORD_W, Encoding.Unicode.GetBytes(p_objMail.Categories));//Categories
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // The received time maps to the delivery time, and the sent time maps to the
                // submit time.
                if (p_objMail.ReceivedDateTime != DateTime.MinValue && p_objMail.ReceivedDateTime != DateTime.MaxValue)

                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, GetFileTimeBytes(p_objMail.ReceivedDateTime));//Received File time
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                if (p_objMail.SentOn != DateTime.MinValue && p_objMail.SentOn != DateTime.MaxValue)
                {
                    objMapiProperty = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, GetFileTimeBytes(p_objMail.SentOn));//Sent File time
                    appointmentItem.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                try
                {
                    int i = 0;

                    // Attachments are matched by position i, not by search. If the message has
                    // more attachments than the mail, indexing past the mail's list throws, and
                    // the catch below ends the pass.
                    foreach (MapiAttachment item in appointmentItem.Attachments)
                    {
                        if (p_objMail.Attachments.Count < 0)
                        {
                            break;
                        }
                        // Creation, modification and last-access dates come from the source
                        // attachment at the same position; the access date is read through its
                        // file metadata.
                        DateTime attachmentCreationDate = p_objMail.Attachments[i].CreationTime;
                        DateTime attachmentModificationDate = p_objMail.Attachments[i].LastModificationTime;

                        DateTime attachmentAccessDate = p_objMail.Attachments[i].FileMetaDataProperties.LastAccessTimeDate;

                        // The source name is the long file name, falling back to the short file
                        // name; the message side uses its long file name.
                        string attachmentLongFileName = p_objMail.Attachments[i].FileNameLong;
                        if (string.IsNullOrEmpty(attachmentLongFileName)) attachmentLongFileName = p_objMail.Attachments[i].FileName;

                        string appointmentItemLongFileName = item.LongFileName;

                        // If the source has no file name at all, both sides fall back to their
                        // display names.
                        if (string.IsNullOrEmpty(attachmentLongFileName))
                        {
                            attachmentLongFileName = p_objMail.Attachments[i].DisplayName;
                            appointmentItemLongFileName = item.DisplayName;
                        }

                        // Equals is an ordinal, case-sensitive comparison. For example, a source
                        // with empty FileNameLong and FileName "a.txt" matches an attachment whose
                        // LongFileName is "a.txt", but not one named "A.txt".
                        if (!string.IsNullOrEmpty(attachmentLongFileName) && attachmentLongFileName.Equals(appointmentItemLongFileName))
                        {
                            // Each of the three dates is copied only when it is set, so an
                            // attachment can end up with some dates and not others.
                            if (attachmentCreationDate != DateTime.MinValue && attachmentCreationDate != DateTime.MaxValue)
                            {
                                //Add attachment creation date
                                byte[] creationDateInByte = GetFileTimeBytes(attachmentCreationDate);
                                MapiProperty objMapiProperty1 = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, creationDateInByte);
                                item.SetProperty(objMapiProperty1);
                            }






                            //Add attachment modification date
                            if (attachmentModificationDate != DateTime.MinValue && attachmentModificationDate != DateTime.MaxValue)
                            {
                                byte[] modificationDateInByte = GetFileTimeBytes(attachmentModificationDate);
                                MapiProperty objMapiProperty2 = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, modificationDateInByte);
                                item.SetProperty(objMapiProperty2);
                            }


                            //Add attachment access date
                            if (attachmentAccessDate != DateTime.MinValue && attachmentAccessDate != DateTime.MaxValue)
                            {
                                byte[] accessDateInByte = GetFileTimeBytes(attachmentAccessDate);
                                MapiProperty objMapiProperty3 = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_ACCESS_TIME, accessDateInByte);
                                item.SetProperty(objMapiProperty3);
                            }

                        }
                        else
                        {
                            // A mismatch is only logged. i still advances, so the next pair stays
                            // aligned by position.
                            ErrorLog.LogError("ASPOSEWriter", functionName + appointmentItemLongFileName, "Attachment Not MATCHED For mapping dates !!!!!!!!!");
                        }



                        i++;
                    }
                }
                catch (Exception eInner)
                {
                    ErrorLog.LogError("ASPOSEWriter", functionName + "::: Creating Mail Outer->", "::Exception =>" + eInner);
                }


            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", functionName + "::: Creating Mail Outer->", " Exception :" + e);

            }

        }

        /// <summary>
        /// Appends an inline image tag for the attachment's content id, followed by two line
        /// breaks, to strcid. It then adds the file at Attachment_Path as a linked resource
        /// carrying the same id, so the tag resolves within f_ObjMailMessage. The tag is appended
        /// before the resource is built, so if loading the file fails, the tag stays in strcid
        /// without a matching resource.
        /// </summary>
        private void GetCIDString(ref Aspose.Email.MailMessage f_ObjMailMessage, TORTEZA.SysMessagingItems.Attachment f_objAttach, ref string strcid)
        {
            string functionName = "GetCIDString";
            Aspose.Email.LinkedResource resourceImage = null;
            try
            {
                strcid = strcid + "<img src=cid:" + f_objAttach.ContentID + ">  <br> <br>";

                resourceImage = new Aspose.Email.LinkedResource(f_objAttach.Attachment_Path);
                resourceImage.ContentId = f_objAttach.ContentID;
                f_ObjMailMessage.LinkedResources.Add(resourceImage);
                resourceImage = null;
            }
            catch (Exception eInner)
            {
                ErrorLog.LogError("ASPOSEWriter", functionName + "::: Outer loop ->", " Exception :" + eInner);
            }
            finally
            {
                // The resource is disposed only when it was not added to the message, which
                // otherwise keeps using it.
                if (resourceImage != null) resourceImage.Dispose();
                resourceImage = null;
            }


        }

        /// <summary>
        /// Adds each non-empty segment of the backslash-separated path directly under the root
        /// folder, not nested, so "A\B" gives two top-level folders; it returns the folder for the
        /// last segment handled. When AddSubFolder throws, the root's subfolders are searched for a
        /// case-insensitive display-name match against the segment as it was before unescaping. A
        /// null or empty path leaves strFoldersNames null, so the loop's Length access throws into
        /// the outer catch and null is returned.
        /// </summary>
        private Aspose.Email.Storage.Pst.FolderInfo CreateFolder(string p_strSourceFolderPath)
        {
            Aspose.Email.Storage.Pst.FolderInfo retVal = null;
            Aspose.Email.Storage.Pst.FolderInfo newFolder = null;
            string[] strFoldersNames = null;
            string newFolderName = null;
            string existingFolderName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    strFoldersNames = p_strSourceFolderPath.Split('\\');
                    retVal = personalStorage.RootFolder;
                }

                if (newFolder == null)
                {
                    for (int i = 0; i < strFoldersNames.Length; i++)
                    {

                        try
                        {
                            if (strFoldersNames[i].Length != 0)
                            {
                                existingFolderName = newFolderName = strFoldersNames[i];
                                // %25 is unescaped last so that an escaped percent is not decoded
                                // twice. For example, "a%252F" contains neither "%2F" nor "%5C",
                                // and only the final step turns it into "a%2F".
                                newFolderName = newFolderName.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");

                                newFolder = personalStorage.RootFolder.AddSubFolder(newFolderName);
                            }
                        }
                        catch (Exception eInnerError)
                        {
                            Aspose.Email.Storage.Pst.FolderInfoCollection subfol = personalStorage.RootFolder.GetSubFolders();
                            foreach (Aspose.Email.Storage.Pst.FolderInfo ssubfol in subfol)
                            {
                                try
                                {
                                    if (ssubfol.DisplayName.ToLower() == existingFolderName.ToLower())
                                    {
                                        retVal = ssubfol;
                                        newFolder = retVal;
                                        break;
                                    }
                                }
                                catch (Exception eInner)
                                {

                                    ErrorLog.LogError("ASPOSEWriter", "CreateFolder", " iterating folders:" + eInner);
                                }

                            }
                        }

                    }

                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "CreateFolder", e);

            }
            return newFolder;


        }
        /// <summary>
        /// Replaces each character that Path.GetInvalidFileNameChars reports for the platform with
        /// '_', except backslash and colon, which are kept; for example, "Q?A" becomes "Q_A". A
        /// null argument makes Replace throw, which is logged, and null is returned.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string folderename)
        {
            string foldername = folderename;
            try
            {
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    if (c == '\\')
                    {
                        continue;
                    }

                    if (c == ':')
                    {
                        continue;
                    }
                    foldername = foldername.Replace(c, '_');
                }

            }
            catch (Exception eInner)
            {
                ErrorLog.LogError("ASPOSEWriter", "RemoveInvalidCharsFromFileName", eInner);
            }
            return foldername;
        }

        /// <summary>
        /// Adds a plain-text view and an HTML view, both built from msgView.Body as it stands at
        /// the call, so Body must already hold the content.
        /// </summary>
        public void AddAlternateViews(ref Aspose.Email.MailMessage msgView, string body)
        {
            Aspose.Email.LinkedResource resourceImage = null;
            AlternateView av1 = null;
            AlternateView av2 = null;
            try
            {
                av1 = AlternateView.CreateAlternateViewFromString(msgView.Body, null, "text/plain");
                av2 = AlternateView.CreateAlternateViewFromString(msgView.Body, null, "text/html");





                msgView.AlternateViews.Add(av1);
                av1 = null;
                msgView.AlternateViews.Add(av2);
                av2 = null;




            }
            catch (Exception eInner)
            {
                ErrorLog.LogError("ASPOSEWriter", "AddEmbededAttachment", eInner);
            }
            finally
            {
                // A view is disposed only when it was not added to the message, as with the
                // linked image above.
                if (av1 != null) av1.Dispose();
                av1 = null;
                if (av2 != null) av2.Dispose();
                av2 = null;
            }




        }

        /// <summary>
        /// Serializes value with BinaryFormatter into an in-memory stream and returns the bytes; a
        /// null value returns null without serializing. There is no catch here, so a type that
        /// BinaryFormatter cannot serialize makes Serialize throw to the caller.
        /// </summary>
        private byte[] SerializeToBytes(object value)
        {
            if (value == null)
                return null;
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            formatter.Serialize(ms, value);
            return ms.ToArray();
        }
        /// <summary>
        /// Returns true as soon as one attachment carries an embedded item whose runtime type name,
        /// compared case-insensitively, is not exactly the Mail type. A null mail, no attachments,
        /// or only mail or null embedded items give false. Because the check compares the exact
        /// type name, a type derived from Mail also counts as another item.
        /// </summary>
        private bool IsOtherEmbeddedItemsPresent(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            bool retVal = false;

            string functionName = "IsOtherEmbeddedItemsPresent";
            try
            {
                if (p_objMail != null && p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                {
                    int attachmentCount = p_objMail.Attachments.Count;
                    for (short i = 0; i < attachmentCount; i++)
                    {
                        try
                        {
                            // A failed cast for one attachment is logged, and the loop moves on to
                            // the next attachment.
                            TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[i];
                            TORTEZA.SysMessagingItems.GenericMessageItem objMailItem = (TORTEZA.SysMessagingItems.GenericMessageItem)objAttachment.EmbeddedMessage;
                            if (objMailItem != null)
                            {
                                if (!objMailItem.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                                {
                                    retVal = true;
                                    break;
                                }
                            }
                        }
                        catch (Exception eInner)
                        {
                            ErrorLog.LogInformation("In loop");
                            ErrorLog.LogError("ASPOSEWriter", functionName, eInner);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.LogError("ASPOSEWriter", functionName, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Builds the folder path as a nested chain. Each non-empty segment is cleaned of invalid
        /// characters, unescaped, and added under the folder made for the previous segment,
        /// starting at the root; the folder for the last segment is returned. When AddSubFolder
        /// throws, the current parent's subfolders are searched for a case-insensitive match on the
        /// cleaned name, and that folder is used instead. A null or empty path returns null without
        /// touching the store.
        /// </summary>
        private Aspose.Email.Storage.Pst.FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            Aspose.Email.Storage.Pst.FolderInfo retVal = null;
            Aspose.Email.Storage.Pst.FolderInfo newFolder = null;
            string[] strFoldersNames = null;
            string newFolderName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    strFoldersNames = p_strSourceFolderPath.Split('\\');
                    retVal = personalStorage.RootFolder;
                }

                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (retVal != null)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");
                        if (newFolder == null)
                        {
                            for (int i = 0; i < strFoldersNames.Length; i++)
                            {
                                try
                                {

                                    if (strFoldersNames[i].Length != 0)
                                    {

                                        newFolderName = strFoldersNames[i];


                                        // Cleaning runs before unescaping, so a '/' produced from
                                        // "%2F" survives. For example, "x%2Fy" passes through
                                        // cleaning unchanged and then becomes "x/y".
                                        newFolderName = RemoveInvalidCharsFromFileName(newFolderName);




                                        newFolderName = newFolderName.Replace("%2F", "/").Replace("%5C", @"\").Replace("%25", "%");

                                        newFolder = retVal.AddSubFolder(newFolderName);
                                    }
                                }
                                catch (Exception eInnerError)
                                {
                                    Aspose.Email.Storage.Pst.FolderInfoCollection subfol = retVal.GetSubFolders();
                                    foreach (Aspose.Email.Storage.Pst.FolderInfo ssubfol in subfol)
                                    {
                                        try
                                        {
                                            if (ssubfol.DisplayName.ToLower() == newFolderName.ToLower())
                                            {
                                                retVal = ssubfol;
                                                newFolder = retVal;
                                                break;

                                            }
                                        }
                                        catch (Exception eInner)
                                        {

                                            ErrorLog.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + eInner);
                                        }

                                    }
                                }
                                // Moving retVal to the new folder is what nests the next segment
                                // under this one. While newFolderName is still null, as when a
                                // leading backslash gives an empty first segment, retVal stays at
                                // the root. If a failed add finds no match, newFolder keeps its
                                // earlier value and the next segment goes under that folder.
                                if (newFolderName != null)
                                    retVal = newFolder;

                            }
                        }
                    }





                }
            }
            catch (Exception e)
            {
                ErrorLog.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", e);

            }
            return newFolder;


        }

    }
}
