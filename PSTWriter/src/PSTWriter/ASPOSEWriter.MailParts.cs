/*
 * Copies the fields of a source Mail object onto an Aspose MapiMessage, builds inline images for
 * MailMessage bodies, and creates folder paths inside a PST. addByPropertyTag writes MAPI
 * properties one at a time. It then maps attachment dates by walking the message's attachments in
 * step with the source list. GetCIDString and AddInlineAttachmentFromCid work as a pair: the first
 * appends img tags to a caller-held string and collects LinkedResources on the message, and the
 * second builds plain and HTML alternate views that carry those resources. CreateFolder walks a
 * backslash-separated path under the root of m_ObjPersonalStorage, reusing folders that already
 * exist, and most methods log failures through m_objLogFile instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using TORTEZA.SysMessagingItems;
using Logger;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace PSTWriter
{
    internal partial class ASPOSEWriter : PSTWriter
    {
        /// <summary>
        /// Sets MAPI properties on p_Messageobj from p_sysEmail. A property is written only when
        /// its source value is present: a non-empty string, or a date other than DateTime.MinValue
        /// and DateTime.MaxValue. Flag icon, flag status and sensitivity are the exception and are
        /// written every time. When IsLoadEml is true, the deferred delivery and expiry times are
        /// left out. The subject and follow-up steps have their own catch blocks, so a failure
        /// there does not stop the later properties. Any other exception ends the method and is
        /// logged once by the outer catch.
        /// </summary>
        private void addByPropertyTag(ref MapiMessage p_Messageobj, Mail p_sysEmail, bool IsLoadEml)
        {
            string strMethodName = "addByProperty";
            MapiProperty objProperty = null;
            Encoding objEncoding = null;
            try
            {
                // Only the subject and reply-to bytes use this code-page encoding; the other
                // string properties are written as UTF-16 through Encoding.Unicode. If the code
                // page is unsupported, GetEncoding throws and the outer catch skips every
                // property.
                objEncoding = Encoding.GetEncoding(p_sysEmail.InternetCodepage);
                if (!String.IsNullOrEmpty(p_sysEmail.Subject))
                {
                    // The code page is stored as the 4-byte integer from BitConverter, in the
                    // machine's byte order. It is written ahead of the subject bytes that are
                    // encoded with it.
                    objProperty = new MapiProperty(MapiPropertyTag.PR_CODE_PAGE_ID, BitConverter.GetBytes(p_sysEmail.InternetCodepage));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                try
                {
                    // A subject already on the MapiMessage is kept; only an empty one is filled.
                    // Errors in this block are ignored, so the remaining properties are still
                    // written.
                    if (p_Messageobj != null && String.IsNullOrEmpty(p_Messageobj.Subject))
                    {
                        if (!String.IsNullOrEmpty(p_sysEmail.Subject))
                        {
                            objProperty = new MapiProperty(MapiPropertyTag.PR_SUBJECT, objEncoding.GetBytes(p_sysEmail.Subject));

                            p_Messageobj.SetProperty(objProperty);

                            objProperty = null;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Only the read bit is cleared for unread mail. A read mail keeps whatever flags
                // the message already has.
                if (p_sysEmail.UnRead)
                    p_Messageobj.SetMessageFlags(p_Messageobj.Flags & ~MapiMessageFlags.MSGFLAG_READ);

                // The reply-to values come from the m_strReplyTo field, not from p_sysEmail. Every
                // non-empty entry is written under the same tag, in array order.
                if (m_strReplyTo != null && m_strReplyTo.Length > 0)
                {
                    foreach (String strReplyTo in m_strReplyTo)
                    {
                        if (!String.IsNullOrEmpty(strReplyTo))
                        {
                            objProperty = new MapiProperty(MapiPropertyTag.PR_IN_REPLY_TO_ID, objEncoding.GetBytes(strReplyTo));
                            p_Messageobj.SetProperty(objProperty);
                            objProperty = null;
                        }
                    }
                }
                if (!String.IsNullOrEmpty(p_sysEmail.Contacts))
                {
                    objProperty = new MapiProperty(MapiPropertyTag.PR_CONTACT_EMAIL_ADDRESSES, Encoding.Unicode.GetBytes(p_sysEmail.Contacts));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.Companies))
                {
                    objProperty = new MapiProperty(MapiPropertyTag.PR_COMPANY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.Companies));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.ConversationIndex))
                {
                    objProperty = new MapiProperty(0x00710102L, Encoding.Unicode.GetBytes(p_sysEmail.ConversationIndex));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.ConversationTopic))
                {
                    objProperty = new MapiProperty(0x0070001FL, Encoding.Unicode.GetBytes(p_sysEmail.ConversationTopic));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                try
                {
                    // The follow-up flag is set when either date is within range, and the missing
                    // one stays DateTime.MinValue. Example: FlagStartBy is null and FlagDueBy
                    // holds a real date, so SetFlag receives MinValue as the start and that date
                    // as the due date. FlagStartBy is nullable, which is why it is null-checked
                    // before the cast.
                    bool isFlagRequired = false;
                    DateTime startDate = DateTime.MinValue;
                    DateTime dueDate = DateTime.MinValue;

                    // Follow up flag
                    if (p_sysEmail.FlagStartBy != null && p_sysEmail.FlagStartBy > DateTime.MinValue && p_sysEmail.FlagStartBy < DateTime.MaxValue)
                    {
                        startDate = (DateTime)p_sysEmail.FlagStartBy;
                        isFlagRequired = true;
                    }
                    if (p_sysEmail.FlagDueBy > DateTime.MinValue && p_sysEmail.FlagDueBy < DateTime.MaxValue)
                    {
                        dueDate = p_sysEmail.FlagDueBy;
                        isFlagRequired = true;
                    }
                    if (isFlagRequired)
                        FollowUpManager.SetFlag(p_Messageobj, "Follow Up", startDate, dueDate);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, ex);
                }

                // convertDateTime supplies the byte array that each time property in this file is
                // built from.
                if (p_sysEmail.CreationTime != DateTime.MinValue && p_sysEmail.CreationTime != DateTime.MaxValue)
                {
                    MapiProperty pp = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_sysEmail.CreationTime));
                    p_Messageobj.SetProperty(pp);
                    pp = null;
                }
                // For an EML load, the deferred delivery time is not written.
                if (!IsLoadEml)
                {
                    if (p_sysEmail.DeferredDeliveryTime != DateTime.MinValue && p_sysEmail.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        objProperty = new MapiProperty(MapiPropertyTag.PR_DEFERRED_DELIVERY_TIME, convertDateTime(p_sysEmail.DeferredDeliveryTime));
                        p_Messageobj.SetProperty(objProperty);
                        objProperty = null;
                    }
                }
                if (!String.IsNullOrEmpty(p_sysEmail.EntryID))
                {
                    objProperty = new MapiProperty(MapiPropertyTag.PR_ENTRYID, Encoding.Unicode.GetBytes(p_sysEmail.EntryID));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                // For an EML load, the expiry time is not written either.
                if (!IsLoadEml)
                {
                    if (p_sysEmail.ExpiryTime != DateTime.MinValue && p_sysEmail.ExpiryTime != DateTime.MaxValue)
                    {
                        objProperty = new MapiProperty(MapiPropertyTag.PR_EXPIRY_TIME, convertDateTime(p_sysEmail.ExpiryTime));
                        p_Messageobj.SetProperty(objProperty);
                        objProperty = null;
                    }
                }
                // Because these are written unconditionally, a source value of 0 also replaces
                // whatever icon and status the message held.
                objProperty = new MapiProperty(MapiPropertyTag.PR_FLAG_ICON, BitConverter.GetBytes(p_sysEmail.FlagIcon));
                p_Messageobj.SetProperty(objProperty);
                objProperty = null;
                objProperty = new MapiProperty(MapiPropertyTag.PR_FLAG_STATUS, BitConverter.GetBytes(p_sysEmail.FlagStatus));
                p_Messageobj.SetProperty(objProperty);
                objProperty = null;

                if (!String.IsNullOrEmpty(p_sysEmail.InetAcctID))
                {
                    objProperty = new MapiProperty(0x801B001FL, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctID));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }

                if (!String.IsNullOrEmpty(p_sysEmail.InetAcctName))
                {
                    objProperty = new MapiProperty(0x801A001FL, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctName));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }

                if (!String.IsNullOrEmpty(p_sysEmail.InternetMessageID))
                {
                    objProperty = new MapiProperty(0x1035001FL, Encoding.Unicode.GetBytes(p_sysEmail.InternetMessageID.ToString()));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.IPMClass))
                {

                    // Any class whose lowercase text contains IPM_CLASS_NOTE, for example
                    // IPM_CLASS_NOTE with an added suffix, is replaced by IPM_CLASS_NOTE exactly.
                    // The change is made on p_sysEmail itself, so the caller sees it too.
                    if (p_sysEmail.IPMClass.ToLower().Contains(IPM_CLASS_NOTE.ToLower()))
                    {
                        p_sysEmail.IPMClass = IPM_CLASS_NOTE;
                    }
                    objProperty = new MapiProperty(0x001A001FL, Encoding.Unicode.GetBytes(p_sysEmail.IPMClass));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (p_sysEmail.LastModificationTime != DateTime.MinValue && p_sysEmail.LastModificationTime != DateTime.MaxValue)
                {
                    MapiProperty pp = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_sysEmail.LastModificationTime));
                    p_Messageobj.SetProperty(pp);
                    pp = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.ReceivedByName))
                {
                    objProperty = new MapiProperty(MapiPropertyTag.PR_RECEIVED_BY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.ReceivedByName));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                // The reminder is written as the integer 1 plus the reminder time. ReminderTime is
                // not range-checked the way the other dates are.
                if (p_sysEmail.ReminderSet)
                {
                    objProperty = new MapiProperty(0x801C000BL, BitConverter.GetBytes(1));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                    objProperty = new MapiProperty(0x801F0040L, convertDateTime(p_sysEmail.ReminderTime));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                // Sensitivity is always written, even when the source value is 0.
                objProperty = new MapiProperty(MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_sysEmail.Sensitivity));
                p_Messageobj.SetProperty(objProperty);
                objProperty = null;

                if (!String.IsNullOrEmpty(p_sysEmail.SentOnBehalfOfEmailAddress))
                {
                    p_Messageobj.SentRepresentingEmailAddress = p_sysEmail.SentOnBehalfOfEmailAddress;
                }

                if (!String.IsNullOrEmpty(p_sysEmail.SentOnBehalfOfName))
                {
                    p_Messageobj.SentRepresentingName = p_sysEmail.SentOnBehalfOfName;
                }

                if (!String.IsNullOrEmpty(p_sysEmail.TransportMessageHeader))
                {
                    objProperty = new MapiProperty(0x007D001FL, Encoding.Unicode.GetBytes(p_sysEmail.TransportMessageHeader));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }

                // The has-attachments property is only set here, never cleared, when the source
                // has no attachments.
                if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                {
                    objProperty = new MapiProperty(MapiPropertyTag.PR_HASATTACH, BitConverter.GetBytes(1));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                if (!String.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    objProperty = new MapiProperty(0x800F101FL, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                // Categories are stored in several forms. One is a named, multi-valued "Keywords"
                // property holding the list split on ';'. The others hold UTF-16 copies of the
                // whole string. Example: "Red;Blue" gives the named property the values "Red" and
                // "Blue", while the other tags hold "Red;Blue" as one string.
                if (!String.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    MapiNamedPropertyMappingStorage storage = p_Messageobj.NamedPropertyMapping;
                    Guid guid = new Guid("00020329-0000-0000-C000-000000000046");
                    // The id is the next free one of multi-valued Unicode type in this message's
                    // mapping. After SetProperty, AddNamedPropertyMapping ties that id to the name
                    // "Keywords" under the GUID above.
                    long propertyId = storage.GetNextAvailablePropertyId(MapiPropertyType.PT_MV_UNICODE);
                    string[] s = p_sysEmail.Categories.Split(';');
                    // A string[] converts to IList<object> through array covariance. Split keeps
                    // empty items, so "Red;;Blue" yields three values, one of them empty.
                    MapiProperty prop = new MapiProperty(propertyId, (System.Collections.Generic.IList<object>)s);
                    p_Messageobj.SetProperty(prop);
                    storage.AddNamedPropertyMapping(prop, "Keywords", guid);
                    prop = null;
                    storage = null;

                    objProperty = new MapiProperty(0x800F101FL, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;

                    objProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;

                    objProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;

                    objProperty = new MapiProperty(MapiPropertyTag.PR_KEYWORD_W, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objProperty);
                    objProperty = null;
                }
                // The received time becomes the delivery time, and SentOn below becomes the client
                // submit time.
                if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                {
                    MapiProperty pp = new MapiProperty(MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, convertDateTime(p_sysEmail.ReceivedDateTime));
                    p_Messageobj.SetProperty(pp);
                    pp = null;
                }
                if (p_sysEmail.SentOn != DateTime.MinValue && p_sysEmail.SentOn != DateTime.MaxValue)
                {
                    MapiProperty pp = new MapiProperty(MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, convertDateTime(p_sysEmail.SentOn));
                    p_Messageobj.SetProperty(pp);
                    pp = null;
                }
                // nCount pairs each MAPI attachment with the source attachment at the same
                // position. It is advanced on success, on a name mismatch and in the catch, so one
                // failed pair does not shift the pairs after it.
                int nCount = 0;
                foreach (MapiAttachment p_objMapiAttachment in p_Messageobj.Attachments)
                {
                    if (p_sysEmail.Attachments.Count < 0)
                        break;
                    try
                    {
                        DateTime p_dtCreation = ((Attachment)p_sysEmail.Attachments[nCount]).CreationTime;
                        DateTime p_dtLastModified = ((Attachment)p_sysEmail.Attachments[nCount]).LastModificationTime;
                        DateTime p_dtLastAccess = ((Attachment)p_sysEmail.Attachments[nCount]).FileMetaDataProperties != null ? ((Attachment)p_sysEmail.Attachments[nCount]).FileMetaDataProperties.LastAccessTimeDate : DateTime.MinValue;
                        // The source name is FileNameLong, or FileName when that is empty, and it
                        // is compared with the MAPI LongFileName. If both source names are empty,
                        // DisplayName is compared on both sides instead. Example: FileNameLong is
                        // empty, FileName is "a.pdf" and LongFileName is "a.pdf", so the pair
                        // matches. The comparison is case-sensitive.
                        String p_strAttachmentLongName = ((Attachment)p_sysEmail.Attachments[nCount]).FileNameLong;
                        if (String.IsNullOrEmpty(p_strAttachmentLongName))
                        {
                            p_strAttachmentLongName = ((Attachment)p_sysEmail.Attachments[nCount]).FileName;
                        }
                        String p_strAsposeMapiAttachmentLongName = p_objMapiAttachment.LongFileName;
                        if (String.IsNullOrEmpty(p_strAttachmentLongName))
                        {
                            p_strAttachmentLongName = ((Attachment)p_sysEmail.Attachments[nCount]).DisplayName;
                            p_strAsposeMapiAttachmentLongName = p_objMapiAttachment.DisplayName;
                        }
                        // On a match, each of the three dates is copied only when it is in range.
                        // Last access is MinValue when the source has no FileMetaDataProperties,
                        // so it is skipped in that case.
                        if (!String.IsNullOrEmpty(p_strAttachmentLongName) && p_strAttachmentLongName.Equals(p_strAsposeMapiAttachmentLongName))
                        {
                            if (p_dtCreation != DateTime.MinValue && p_dtCreation != DateTime.MaxValue)
                            {
                                byte[] createdDate = convertDateTime(p_dtCreation);
                                MapiProperty dateProp = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, createdDate);
                                p_objMapiAttachment.SetProperty(dateProp);
                            }

                            if (p_dtLastModified != DateTime.MinValue && p_dtLastModified != DateTime.MaxValue)
                            {
                                byte[] createdDate = convertDateTime(p_dtLastModified);
                                MapiProperty dateProp = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, createdDate);
                                p_objMapiAttachment.SetProperty(dateProp);
                            }

                            if (p_dtLastAccess != DateTime.MinValue && p_dtLastAccess != DateTime.MaxValue)
                            {
                                byte[] createdDate = convertDateTime(p_dtLastAccess);
                                MapiProperty dateProp = new MapiProperty(MapiPropertyTag.PR_LAST_ACCESS_TIME, createdDate);
                                p_objMapiAttachment.SetProperty(dateProp);
                            }
                        }
                        else
                        {
                            // On a mismatch the attachment keeps its existing dates, and only a
                            // log entry is written.
                            m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Creating Mail Outer->", "Attachment Not MATCHED For mapping dates !!!!!!!!!");
                        }
                        nCount++;
                    }
                    catch (Exception)
                    {
                        nCount++;
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Creating Mail Outer->", " Exception :" + exp);
            }
        }
        /// <summary>
        /// Given an attachment with a content ID, this appends an img tag for that ID to strcid and
        /// adds a LinkedResource carrying the ID to f_ObjMailMessage. strcid accumulates across
        /// calls, producing the string and resources that AddInlineAttachmentFromCid takes. An
        /// attachment with no content ID changes nothing.
        /// </summary>
        private void GetCIDString(ref MailMessage f_ObjMailMessage, Attachment f_objAttach, ref string strcid)
        {
            string p_strMethodName = "GetCIDString";
            LinkedResource LinkResource = null;
            try
            {
                if (f_objAttach == null)
                    return;
                string strAttachmentCid = f_objAttach.ContentID;
                if (!String.IsNullOrEmpty(strAttachmentCid))
                {
                    // Angle brackets are stripped: "<img1@host>" becomes "img1@host".
                    strAttachmentCid = strAttachmentCid.Trim('<', '>');
                }

                string strBodyHtml = f_ObjMailMessage.HtmlBody;
                if (String.IsNullOrEmpty(strBodyHtml))
                    strBodyHtml = f_ObjMailMessage.Body;

                if (!String.IsNullOrEmpty(strAttachmentCid) && !String.IsNullOrEmpty(strBodyHtml))
                {
                    // If the body refers only to the part before '@', the CID is shortened to
                    // match it. Example: with CID "img1@host", a body holding "cid:img1" but not
                    // "cid:img1@host" makes the CID "img1". Because idx must be above 0, a CID
                    // that starts with '@' is left whole.
                    string strLocalPart = strAttachmentCid;
                    int idx = strLocalPart.IndexOf('@');
                    if (idx > 0)
                        strLocalPart = strLocalPart.Substring(0, idx);

                    if (!String.IsNullOrEmpty(strLocalPart)
                        && strBodyHtml.Contains("cid:" + strLocalPart)
                        && !strBodyHtml.Contains("cid:" + strAttachmentCid))
                    {
                        // Body uses local part, keep CID that matches
                        strAttachmentCid = strLocalPart;
                    }
                }

                if (String.IsNullOrEmpty(strAttachmentCid))
                    return;

                // The src value is unquoted and is followed by two line breaks.
                strcid = strcid + "<img src=cid:" + strAttachmentCid + ">  <br> <br>";

                // An existing file at Attachment_Path takes precedence over the AsArray bytes. If
                // neither is available, the tag is still appended but no resource is added.
                if (!String.IsNullOrEmpty(f_objAttach.Attachment_Path) && File.Exists(f_objAttach.Attachment_Path))
                {
                    LinkResource = new LinkedResource(f_objAttach.Attachment_Path);
                }
                else if (f_objAttach.AsArray != null)
                {
                    MemoryStream BodyContentMemory = new MemoryStream(f_objAttach.AsArray);
                    LinkResource = new LinkedResource(BodyContentMemory);
                }
                if (LinkResource != null)
                {
                    LinkResource.ContentId = strAttachmentCid;
                    f_ObjMailMessage.LinkedResources.Add(LinkResource);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", p_strMethodName + "::: Outer loop ->", " Exception :" + exp);
            }
            finally
            {
                LinkResource = null;
            }
        }
        /// <summary>
        /// Splits the path on '\\' and adds each segment under the folder made for the previous
        /// one, starting at the PST root. It returns the folder for the last non-empty segment, or
        /// null if none was made. Example: "Inbox\\Projects" adds Inbox under the root and Projects
        /// under Inbox, then returns Projects. A leading '\\' gives an empty first segment, which
        /// is skipped.
        /// </summary>
        FolderInfo CreateFolder(string p_strSourceFolderPath)
        {
            FolderInfo received = null;
            FolderInfo objFolderInfo = null;
            string[] arrFolders = null;
            string strFolderName = null;
            string subfolderName2 = null;
            try
            {
                if (!String.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    arrFolders = p_strSourceFolderPath.Split(new char[] { '\\' });
                    received = m_ObjPersonalStorage.RootFolder;
                }
                if (objFolderInfo == null)
                {
                    for (int index = 0; index < arrFolders.Length; index++)
                    {
                        try
                        {
                            if (arrFolders[index].Length == 0)
                                continue;
                            subfolderName2 = strFolderName = arrFolders[index];
                            // Escapes are decoded with "%25" last, so a literal "%252F" becomes
                            // "%2F" and not "/".
                            subfolderName2 = subfolderName2.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                            // Each segment is added under the folder of the previous segment. The
                            // folder returned is the one made for the last non-empty segment.
                            objFolderInfo = received.AddSubFolder(subfolderName2);
                            received = objFolderInfo;
                        }
                        catch (Exception)
                        {
                            // Adding a folder that already exists throws. In that case an existing
                            // subfolder of the current parent is looked up by the raw segment name,
                            // ignoring case, and reused.
                            FolderInfoCollection subFolders = received.GetSubFolders();
                            foreach (FolderInfo folderInfo in subFolders)
                            {
                                try
                                {
                                    if (folderInfo.DisplayName.ToLower() == strFolderName.ToLower())
                                    {
                                        received = folderInfo;
                                        objFolderInfo = received;
                                        break;
                                    }
                                }
                                catch (Exception ex2)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", "CreateFolder", " iterating folders:" + ex2);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex_outer)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolder", ex_outer);
            }
            return objFolderInfo;
        }
        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars reports with '_', except '\\'
        /// and ':', so separators and a drive colon survive. Example: "Inbox\\Re: a?b" becomes
        /// "Inbox\\Re: a_b". The set of invalid characters depends on the platform. On error the
        /// string is returned with the replacements made so far.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string folderename)
        {
            string FinalString = folderename;
            try
            {
                foreach (char invalidFileNameChar in Path.GetInvalidFileNameChars())
                {
                    if (invalidFileNameChar == '\\')
                        continue;
                    if (invalidFileNameChar == ':')
                        continue;
                    FinalString = FinalString.Replace(invalidFileNameChar, '_');
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("ASPOSEWriter", "RemoveInvalidCharsFromFileName", exp);
            }
            return FinalString;
        }
        /// <summary>
        /// Builds a plain view from Body and an HTML view from HtmlBody, or from Body when HtmlBody
        /// is empty. strCid is appended only when that body contains no "cid:" reference at all.
        /// Example: HtmlBody "&lt;p&gt;Hi&lt;/p&gt;" with strCid "&lt;img src=cid:img1&gt;
        /// &lt;br&gt; &lt;br&gt;" gives the HTML view both joined. If the body already had some
        /// "cid:" text, strCid is dropped.
        /// </summary>
        public void AddInlineAttachmentFromCid(ref MailMessage p_ObjMailMessage, string strCid)
        {
            LinkedResource objAttach = null;
            AlternateView plainView = null;
            AlternateView htmlView = null;
            string StrBody = null;
            try
            {
                plainView = AlternateView.CreateAlternateViewFromString(p_ObjMailMessage.Body, null, "text/plain");

                StrBody = p_ObjMailMessage.HtmlBody;
                if (String.IsNullOrEmpty(StrBody))
                    StrBody = p_ObjMailMessage.Body;
                if (!String.IsNullOrEmpty(strCid) && (String.IsNullOrEmpty(StrBody) || !StrBody.Contains("cid:")))
                {
                    StrBody = StrBody + strCid;
                }
                htmlView = AlternateView.CreateAlternateViewFromString(StrBody, null, "text/html");
                // Every resource collected on the message, for example by GetCIDString, is also
                // added to the HTML view so the cid references in it can resolve.
                if (p_ObjMailMessage.LinkedResources != null && p_ObjMailMessage.LinkedResources.Count > 0)
                {
                    for (int nResourseCount = 0; nResourseCount < p_ObjMailMessage.LinkedResources.Count; nResourseCount++)
                    {
                        htmlView.LinkedResources.Add(p_ObjMailMessage.LinkedResources[nResourseCount]);
                    }
                }
                // The plain view is added before the HTML view, which fits multipart/alternative's
                // simplest-to-richest order. Each variable is nulled right after its view is
                // added, so the finally block does not dispose a view the message now holds.
                p_ObjMailMessage.AlternateViews.Add(plainView);
                plainView = null;
                p_ObjMailMessage.AlternateViews.Add(htmlView);
                htmlView = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddEmbededAttachment", ex);
            }
            finally
            {
                // Only a view that was not added to the message is disposed here.
                if (plainView != null) plainView.Dispose();
                plainView = null;
                if (htmlView != null) htmlView.Dispose();
                htmlView = null;
            }
        }
        /// <summary>
        /// Serializes obj with BinaryFormatter into a memory buffer and returns its bytes. A null
        /// object gives null. Errors during serialization, such as a type that is not serializable,
        /// are not caught here and reach the caller.
        /// </summary>
        byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null)
                return null;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }
        /// <summary>
        /// Returns true as soon as one attachment carries an embedded message whose type is
        /// something other than Mail. Attachments without an embedded message, or with a Mail, are
        /// passed over. A failure on one attachment, such as an embedded item that is not a
        /// GenericMessageItem, is logged and the loop moves to the next.
        /// </summary>
        private bool IsOtherEmbeddedItemsPresent(Mail p_objMail)
        {
            bool bReturn = false;
            string methodName = "IsOtherEmbeddedItemsPresent";
            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || p_objMail.Attachments.Count <= 0)
                    return bReturn;
                int num = p_objMail.Attachments.Count;
                for (short i = 0; i < num; i++)
                {
                    try
                    {
                        Attachment attachment = (Attachment)p_objMail.Attachments[i];
                        GenericMessageItem emgItem = (GenericMessageItem)(object)attachment.EmbeddedMessage;
                        if (emgItem != null)
                        {
                            // The test compares the lowercase full name of the runtime type, so an
                            // instance of a class derived from Mail also counts as another kind of
                            // item.
                            if (!emgItem.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                            {
                                bReturn = true;
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("ASPOSEWriter", methodName, e);
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogFile.LogError("ASPOSEWriter", methodName, e);
            }
            return bReturn;
        }
    }
}
