/*
 * Copies metadata from a source Mail item onto an Aspose MAPI message, and supplies helpers for
 * building PST folders, inline CID images, alternate views, sanitised names and embedded-item
 * checks. addByPropertyTag writes each property only when the source value is non-empty or a real
 * date, treating DateTime.MinValue and DateTime.MaxValue as "unset", converting times through
 * convertDateTime and strings to bytes. It then pairs the message's attachments with the source
 * attachments by position to copy their timestamps. The folder helpers both work on the shared
 * m_ObjPersonalStorage. Most helpers log through m_objLogFile and return null, false or a partial
 * result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTEZA;
using TORTEZA.SysMessagingItems;
using MessagingHelper;
using System.IO;
using SystemWriterCommon;
using Logger;
using Aspose.Email.Mapi;
using System.Collections;
using System.Runtime.CompilerServices;
namespace PSTWriter
{
    partial class ASPOSEWriter : PSTWriter
    {
        #region Private Methods for Initialization

        /// <summary>
        /// Writes the source item's properties onto p_Messageobj. Because one outer try wraps the
        /// body, an exception midway leaves the earlier properties in place, skips the rest, and is
        /// only logged. When IsLoadEml is true, the deferred delivery and expiry times are left
        /// out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addByPropertyTag(ref MapiMessage p_Messageobj, Mail p_sysEmail, bool IsLoadEml)
        {
            string strMethodName = "addByProperty";
            try
            {
                // GetEncoding throws for an unknown code page, and that reaches the outer catch
                // before any property is written. This encoding is used only for the subject and
                // reply-to bytes; the other strings are written as UTF-16 through
                // Encoding.Unicode.
                System.Text.Encoding encode = System.Text.Encoding.GetEncoding(p_sysEmail.InternetCodepage);

                if (!string.IsNullOrEmpty(p_sysEmail.Subject))
                {
                    // The code page id is written only when there is a subject, so it goes with
                    // the subject bytes encoded in that same page.
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_CODE_PAGE_ID, BitConverter.GetBytes(p_sysEmail.InternetCodepage));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                try
                {
                    // The subject is filled only when the message has none yet. Its own try/catch
                    // keeps a failure here from stopping the properties that follow.
                    if (p_Messageobj != null && string.IsNullOrEmpty(p_Messageobj.Subject))
                    {
                        if (!string.IsNullOrEmpty(p_sysEmail.Subject))
                        {
                            MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_SUBJECT, encode.GetBytes(p_sysEmail.Subject));
                            p_Messageobj.SetProperty(objMapiProperty);
                            objMapiProperty = null;
                        }
                    }
                }
                catch (Exception)
                { }
                // AND with the complement clears only the read bit and keeps the other flags. When
                // UnRead is false the flags are left as they are.
                if (p_sysEmail.UnRead)
                {
                    //Mark this message as UnRead. 
                    p_Messageobj.SetMessageFlags(p_Messageobj.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                }


                #region "replyTo"
                // The reply-to values come from the m_strReplyTo field, not from p_sysEmail, so
                // the caller must set that field first. Each non-empty entry overwrites the same
                // property, so the last one wins: {"a", "", "b"} stores "b".
                if (m_strReplyTo != null)
                {
                    if (m_strReplyTo.Length > 0)
                    {
                        foreach (string strReplyTo in m_strReplyTo)
                        {
                            if (!string.IsNullOrEmpty(strReplyTo))
                            {
                                MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_IN_REPLY_TO_ID, encode.GetBytes(strReplyTo));
                                p_Messageobj.SetProperty(objMapiProperty);
                                objMapiProperty = null;
                            }
                        }
                    }
                }

                #endregion
                if (!string.IsNullOrEmpty(p_sysEmail.Contacts))
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_CONTACT_EMAIL_ADDRESSES, Encoding.Unicode.GetBytes(p_sysEmail.Contacts));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.Companies))
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_COMPANY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.Companies));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.ConversationIndex))
                {
                    // Raw numeric tags are written the same way as named ones: UTF-16 bytes of the
                    // string, and only when the string is non-empty.
                    MapiProperty objMapiProperty = new MapiProperty(7405826, Encoding.Unicode.GetBytes(p_sysEmail.ConversationIndex));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                if (!string.IsNullOrEmpty(p_sysEmail.ConversationTopic))
                {
                    MapiProperty objMapiProperty = new MapiProperty(7340063, Encoding.Unicode.GetBytes(p_sysEmail.ConversationTopic));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                #region "FollowUp"
                try
                {
                    // FlagStartBy is nullable; a null value fails the comparison and is treated as
                    // unset. The flag is set if either date is valid, and the other date is passed
                    // as MinValue. For example, with a null start and a valid due date, SetFlag
                    // gets MinValue as the start. Failures are logged here and processing goes on.
                    bool blnIsFollowUpSet = false;
                    DateTime dtStartBy = DateTime.MinValue;
                    DateTime dtDueBy = DateTime.MinValue;
                    if (p_sysEmail.FlagStartBy>DateTime.MinValue && p_sysEmail.FlagStartBy<DateTime.MaxValue)
                    {
                        dtStartBy = p_sysEmail.FlagStartBy.Value;
                        blnIsFollowUpSet = true;
                    }
                    if (p_sysEmail.FlagDueBy > DateTime.MinValue && p_sysEmail.FlagDueBy < DateTime.MaxValue)
                    {
                        dtDueBy = p_sysEmail.FlagDueBy;
                        blnIsFollowUpSet = true;
                    }
                    if (blnIsFollowUpSet)
                    {
                        FollowUpManager.SetFlag(p_Messageobj, "Follow Up", dtStartBy, dtDueBy);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ASPOSEWriter", strMethodName, ex);
                }
                #endregion
                // Creation time follows the same rule as the other dates below: MinValue and
                // MaxValue mean "no value" and nothing is written.
                if (p_sysEmail.CreationTime != DateTime.MinValue && p_sysEmail.CreationTime != DateTime.MaxValue)
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_sysEmail.CreationTime));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!IsLoadEml)
                {
                    // Skipped for IsLoadEml. The time is stored as a date value.
                    if (p_sysEmail.DeferredDeliveryTime != DateTime.MinValue && p_sysEmail.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_DEFERRED_DELIVERY_TIME, convertDateTime(p_sysEmail.DeferredDeliveryTime));
                        p_Messageobj.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }
                if (!string.IsNullOrEmpty(p_sysEmail.EntryID))
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_ENTRYID, Encoding.Unicode.GetBytes(p_sysEmail.EntryID));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!IsLoadEml)
                {
                    // As with the deferred delivery time, this is skipped for IsLoadEml and stored
                    // as a date value.
                    if (p_sysEmail.ExpiryTime != DateTime.MinValue && p_sysEmail.ExpiryTime != DateTime.MaxValue)
                    {
                        MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_EXPIRY_TIME, convertDateTime(p_sysEmail.ExpiryTime));
                        p_Messageobj.SetProperty(objMapiProperty);
                        objMapiProperty = null;
                    }
                }

                // Flag icon, flag status and sensitivity are written even when they are zero, as
                // the little-endian bytes of their numeric type.
                MapiProperty objMapiP = new MapiProperty(MapiPropertyTag.PR_FLAG_ICON, BitConverter.GetBytes(p_sysEmail.FlagIcon));
                p_Messageobj.SetProperty(objMapiP);
                objMapiP = null;

                objMapiP = new MapiProperty(MapiPropertyTag.PR_FLAG_STATUS, BitConverter.GetBytes(p_sysEmail.FlagStatus));
                p_Messageobj.SetProperty(objMapiP);
                objMapiP = null;

                if (!string.IsNullOrEmpty(p_sysEmail.InetAcctID))
                {
                    MapiProperty objMapiProperty = new MapiProperty(2149253151, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctID));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                if (!string.IsNullOrEmpty(p_sysEmail.InetAcctName))
                {
                    MapiProperty objMapiProperty = new MapiProperty(2149187615, Encoding.Unicode.GetBytes(p_sysEmail.InetAcctName));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                if (!string.IsNullOrEmpty(p_sysEmail.InternetMessageID))
                {
                    MapiProperty objMapiProperty = new MapiProperty(271908895, Encoding.Unicode.GetBytes(p_sysEmail.InternetMessageID.ToString()));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.IPMClass))
                {
                    // A class that contains IPM_CLASS_NOTE in any casing, or with extra text
                    // around it, is replaced by exactly IPM_CLASS_NOTE. The change is also stored
                    // back on p_sysEmail, so the caller sees the normalised value.
                    if (p_sysEmail.IPMClass.ToLower().Contains(IPM_CLASS_NOTE.ToLower()))
                    {
                        p_sysEmail.IPMClass = IPM_CLASS_NOTE;
                    }
                    MapiProperty objMapiProperty = new MapiProperty(1703967, Encoding.Unicode.GetBytes(p_sysEmail.IPMClass));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (p_sysEmail.LastModificationTime != DateTime.MinValue && p_sysEmail.LastModificationTime != DateTime.MaxValue)
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_sysEmail.LastModificationTime));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.ReceivedByName))
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_RECEIVED_BY_NAME, Encoding.Unicode.GetBytes(p_sysEmail.ReceivedByName));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // When ReminderSet is true, a flag of 1 and the reminder time are written
                // together. The time is written even if ReminderTime is MinValue.
                if (p_sysEmail.ReminderSet)
                {
                    MapiProperty objMapiProperty = new MapiProperty(2149318667, BitConverter.GetBytes(1));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;

                    // Written as a time (FILETIME), the property's type.
                    objMapiProperty = new MapiProperty(2149515328, convertDateTime(p_sysEmail.ReminderTime));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                objMapiP = new MapiProperty(MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_sysEmail.Sensitivity));
                p_Messageobj.SetProperty(objMapiP);
                objMapiP = null;

                // The sent-on-behalf address and name go through the message's own properties
                // rather than raw tags. Each is set only when the source is non-empty.
                if (!string.IsNullOrEmpty(p_sysEmail.SentOnBehalfOfEmailAddress))
                {
                    p_Messageobj.SentRepresentingEmailAddress = p_sysEmail.SentOnBehalfOfEmailAddress;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.SentOnBehalfOfName))
                {
                    p_Messageobj.SentRepresentingName = p_sysEmail.SentOnBehalfOfName;
                }

                if (!string.IsNullOrEmpty(p_sysEmail.TransportMessageHeader))
                {
                    MapiProperty objMapiProperty = new MapiProperty(8192031, Encoding.Unicode.GetBytes(p_sysEmail.TransportMessageHeader));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // The has-attachment flag is only ever set to 1 here. It is never cleared when the
                // source has no attachments.
                if (p_sysEmail.Attachments != null && p_sysEmail.Attachments.Count > 0)
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_HASATTACH, BitConverter.GetBytes(1));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                // The whole category string is written once under this tag. The block below writes
                // it again along with the keyword forms.
                if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    MapiProperty objMapiP1 = new MapiProperty(2148470815, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objMapiP1);
                    objMapiP1 = null;
                }
                if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                {
                    // Categories are stored as a named, multi-valued Unicode property called
                    // "Keywords" in the given property set. This needs the message's
                    // named-property mapping.
                    MapiNamedPropertyMappingStorage mappingStorage = ((Aspose.Email.Mapi.MapiMessageItemBase)p_Messageobj).NamedPropertyMapping;
                    Guid propertySetId = new Guid("00020329-0000-0000-C000-000000000046");
                    // An unused id for a multi-valued Unicode property is taken from the mapping.
                    // After the value is set, AddNamedPropertyMapping ties that id to the
                    // "Keywords" name, so SetProperty must come first.
                    long propertyId = mappingStorage.GetNextAvailablePropertyId(Aspose.Email.Mapi.MapiPropertyType.PT_MV_UNICODE);
                    // Splitting on ';' keeps empty entries: "Red;;Blue" gives {"Red", "", "Blue"},
                    // and all three are stored.
                    String[] category = p_sysEmail.Categories.Split(';');
                    Aspose.Email.Mapi.MapiProperty objMapiProperty = new Aspose.Email.Mapi.MapiProperty(propertyId, (IList<object>)category);
                    p_Messageobj.SetProperty(objMapiProperty);
                    mappingStorage.AddNamedPropertyMapping(objMapiProperty, "Keywords", propertySetId);
                    objMapiProperty = null;
                    mappingStorage = null;
                    MapiProperty objMapi = new MapiProperty(2148470815, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objMapi);
                    objMapi = null;
                    // The full unsplit string is also written under PR_KEYWORD and PR_KEYWORD_W as
                    // UTF-16 bytes. Setting the same tag again replaces the earlier value.
                    objMapi = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objMapi);
                    objMapi = null;
                    objMapi = new MapiProperty(MapiPropertyTag.PR_KEYWORD, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objMapi);
                    objMapi = null;
                    objMapi = new MapiProperty(MapiPropertyTag.PR_KEYWORD_W, Encoding.Unicode.GetBytes(p_sysEmail.Categories));
                    p_Messageobj.SetProperty(objMapi);
                    objMapi = null;
                }

                // The received time is written as the delivery time and SentOn as the client
                // submit time. Both use the MinValue/MaxValue check.
                if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_MESSAGE_DELIVERY_TIME, convertDateTime(p_sysEmail.ReceivedDateTime));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }

                if (p_sysEmail.SentOn != DateTime.MinValue && p_sysEmail.SentOn != DateTime.MaxValue)
                {
                    MapiProperty objMapiProperty = new MapiProperty(MapiPropertyTag.PR_CLIENT_SUBMIT_TIME, convertDateTime(p_sysEmail.SentOn));
                    p_Messageobj.SetProperty(objMapiProperty);
                    objMapiProperty = null;
                }
                // Attachments are paired by index: the n-th message attachment with the n-th
                // source attachment. This needs both lists in the same order. If the message has
                // more attachments than the source, the index access throws, the outer catch logs
                // it, and the loop ends.
                int count = 0;
                foreach (MapiAttachment obAttach in p_Messageobj.Attachments)
                {
                    if (p_sysEmail.Attachments.Count < 0)
                    {
                        break;
                    }

                    DateTime attachmentCreationTime = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).CreationTime;
                    DateTime attachmentModificationTime = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).LastModificationTime;
                    DateTime attachmentLastAccessTime = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).FileMetaDataProperties.LastAccessTimeDate;
                    // The source name falls back from FileNameLong to FileName. If both are empty,
                    // display names are compared on both sides. For example, FileNameLong "" and
                    // FileName "a.pdf" match a message attachment whose LongFileName is "a.pdf".
                    string strFileName = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).FileNameLong;
                    if (string.IsNullOrEmpty(strFileName))
                    {
                        strFileName = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).FileName;
                    }
                    string strattachFilename = obAttach.LongFileName;
                    if (string.IsNullOrEmpty(strFileName))
                    {
                        strFileName = ((TORTEZA.SysMessagingItems.Attachment)(p_sysEmail.Attachments[count])).DisplayName;
                        strattachFilename = obAttach.DisplayName;
                    }

                    // Equals compares ordinally and is case-sensitive, so "A.pdf" does not match
                    // "a.pdf". Each of the three dates is copied only if it is a real value.
                    if (!string.IsNullOrEmpty(strFileName) && strFileName.Equals(strattachFilename))
                    {
                        if (attachmentCreationTime != DateTime.MinValue && attachmentCreationTime != DateTime.MaxValue)
                        {
                            byte[] createTime = convertDateTime(attachmentCreationTime);
                            MapiProperty objMapi = new MapiProperty(MapiPropertyTag.PR_CREATION_TIME, createTime);
                            obAttach.SetProperty(objMapi);
                        }

                        if (attachmentModificationTime != DateTime.MinValue && attachmentModificationTime != DateTime.MaxValue)
                        {
                            byte[] modificationTime = convertDateTime(attachmentModificationTime);
                            MapiProperty objMapi = new MapiProperty(MapiPropertyTag.PR_LAST_MODIFICATION_TIME, modificationTime);
                            obAttach.SetProperty(objMapi);
                        }

                        if (attachmentLastAccessTime != DateTime.MinValue && attachmentLastAccessTime != DateTime.MaxValue)
                        {
                            byte[] accessTime = convertDateTime(attachmentLastAccessTime);
                            MapiProperty objMapi = new MapiProperty(MapiPropertyTag.PR_LAST_ACCESS_TIME, accessTime);
                            obAttach.SetProperty(objMapi);
                        }
                    }
                    else
                    {
                        // A mismatch is logged and its dates are skipped, but count still
                        // advances, so the pairing stays positional.
                        m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Creating Mail Outer->", "Attachment Not MATCHED For mapping dates !!!!!!!!!");
                    }
                    // count moves in step with the foreach, so it keeps pointing at the source
                    // attachment that pairs with obAttach.
                    count++;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Creating Mail Outer->", " Exception :" + ex);
            }
        }

        #endregion

        #region Private Methods for Log Boxes

        /// <summary>
        /// Appends an img tag that refers to the attachment's ContentID to strcid, which the caller
        /// builds into HTML. It then adds a LinkedResource loaded from Attachment_Path with the
        /// same content id, so the cid reference resolves inside the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetCIDString(ref Aspose.Email.MailMessage f_ObjMailMessage, TORTEZA.SysMessagingItems.Attachment f_objAttach, ref string strcid)
        {
            string strMethodName = "GetCIDString";
            Aspose.Email.LinkedResource objlinkedResource = null;
            try
            {
                // The tag is appended before the resource is loaded. If loading fails, strcid
                // still holds the tag but the message has no matching resource.
                strcid = strcid + "<img src=cid:" + f_objAttach.ContentID + ">  <br> <br>";
                objlinkedResource = new Aspose.Email.LinkedResource(f_objAttach.Attachment_Path);
                objlinkedResource.ContentId = f_objAttach.ContentID;
                f_ObjMailMessage.LinkedResources.Add(objlinkedResource);
                // Clearing the local after Add stops the finally block from disposing a resource
                // the message now holds. If the constructor succeeds but Add throws, the finally
                // disposes it.
                objlinkedResource = null;
                return;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName + "::: Outer loop ->", " Exception :" + ex);
                return;
            }
            finally
            {
                if (objlinkedResource != null)
                {
                    objlinkedResource.Dispose();
                }
                objlinkedResource = null;
            }
        }

        /// <summary>
        /// Splits the path on backslashes and adds each non-empty segment directly under the root
        /// folder, not nested. It returns the folder for the last segment. For "Inbox\Work", both
        /// "Inbox" and "Work" become children of the root and "Work" is returned. A null or empty
        /// path leaves objStrings null; reading its Length throws, the outer catch logs it, and
        /// null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Aspose.Email.Storage.Pst.FolderInfo CreateFolder(string p_strSourceFolderPath)
        {
            Aspose.Email.Storage.Pst.FolderInfo objFolderInfo = null;
            string[] objStrings = null;
            string strFolder = null;
            string strFolderDisplayName = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    objStrings = p_strSourceFolderPath.Split(new char[] { '\\' });
                    Aspose.Email.Storage.Pst.FolderInfo objRootFolder = m_ObjPersonalStorage.RootFolder;
                }
                if (objFolderInfo == null)
                {
                    for (int j = 0; j < (objStrings.Length); j++)
                    {
                        try
                        {
                            if (objStrings[j].Length == 0)
                                continue;
                            strFolderDisplayName = strFolder = objStrings[j];

                            #region replace "/" if any 
                            // Escape sequences are decoded in order, with "%25" last, so "%252F"
                            // becomes "%2F" rather than "/". A literal "/" or "\" can appear in a
                            // name only through "%2F" or "%5C".
                            strFolder = strFolder.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                            #endregion

                            objFolderInfo = m_ObjPersonalStorage.RootFolder.AddSubFolder(strFolder);
                        }
                        catch (Exception)
                        {
                            // If adding fails, the root's existing children are searched by
                            // case-insensitive display name. The search compares against the
                            // segment as it was before decoding, not the decoded name that was
                            // passed to AddSubFolder.
                            foreach (Aspose.Email.Storage.Pst.FolderInfo objFolder in m_ObjPersonalStorage.RootFolder.GetSubFolders())
                            {
                                try
                                {
                                    if (objFolder.DisplayName.ToLower() == strFolderDisplayName.ToLower())
                                    {
                                        objFolderInfo = objFolder;
                                        break;
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    m_objLogFile.LogError("ASPOSEWriter", "CreateFolder", " iterating folders:" + ex1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolder", ex);
            }
            return objFolderInfo;
        }

        /// <summary>
        /// Replaces every character the platform reports as invalid in file names with '_', except
        /// backslash and colon, which are kept. For example, "a?b:c" becomes "a_b:c". A null input
        /// makes Replace throw; the error is logged and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RemoveInvalidCharsFromFileName(string folderename)
        {
            string strTemp = folderename;
            try
            {
                foreach (char item in System.IO.Path.GetInvalidFileNameChars())
                {
                    if (item != '\\' && item != ':')
                    {
                        strTemp = strTemp.Replace(item, '_');
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "RemoveInvalidCharsFromFileName", ex);
            }
            return strTemp;
        }

        /// <summary>
        /// Adds two alternate views built from the current Body: one as text/plain and one as
        /// text/html, in that order. Each local is cleared after Add so the finally disposes only a
        /// view the message did not take, for example the HTML view if the second Add fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddInlineAttachmentFromCid(ref Aspose.Email.MailMessage p_ObjMailMessage, string strCid)
        {
            Aspose.Email.AlternateView m_EmbImagePlainView = null;
            Aspose.Email.AlternateView m_EmbImageHtmlView = null;
            try
            {
                m_EmbImagePlainView = Aspose.Email.AlternateView.CreateAlternateViewFromString(p_ObjMailMessage.Body, null, "text/plain");
                m_EmbImageHtmlView = Aspose.Email.AlternateView.CreateAlternateViewFromString(p_ObjMailMessage.Body, null, "text/html");
                p_ObjMailMessage.AlternateViews.Add(m_EmbImagePlainView);
                m_EmbImagePlainView = null;
                p_ObjMailMessage.AlternateViews.Add(m_EmbImageHtmlView);
                m_EmbImageHtmlView = null;
                return;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "AddEmbededAttachment", ex);
                return;
            }
            finally
            {
                if (m_EmbImagePlainView != null)
                {
                    m_EmbImagePlainView.Dispose();
                }
                m_EmbImagePlainView = null;
                if (m_EmbImageHtmlView != null)
                {
                    m_EmbImageHtmlView.Dispose();
                }
                m_EmbImageHtmlView = null;
            }
        }

        /// <summary>
        /// Serialises obj with BinaryFormatter into a memory stream and returns the bytes. A null
        /// input returns null. There is no catch, so a type that cannot be serialised throws to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null)
                return null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Returns true as soon as any attachment carries an embedded message whose runtime type,
        /// compared case-insensitively by full name, is not TORTEZA.SysMessagingItems.Mail. It
        /// returns false for a null mail, no attachments, or only Mail items. A cast failure on one
        /// attachment is logged and the loop moves to the next.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsOtherEmbeddedItemsPresent(TORTEZA.SysMessagingItems.Mail p_objMail)
        {
            bool blnRetVal = false;
            string strMethodName = "IsOtherEmbeddedItemsPresent";
            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || p_objMail.Attachments.Count == 0)
                    return blnRetVal;
                int count = p_objMail.Attachments.Count;
                for (short t = 0; t < count; t++)
                {
                    try
                    {
                        GenericMessageItem obj = (GenericMessageItem)(object)((TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[t]).EmbeddedMessage;
                        if (obj != null)
                        {
                            if (!((((object)obj).GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))))
                            {
                                blnRetVal = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError("ASPOSEWriter", strMethodName, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", strMethodName, ex);
            }
            return blnRetVal;
        }

        /// <summary>
        /// Walks the path from the root, creating each segment under the folder reached so far, so
        /// "Inbox\Work" gives root &gt; Inbox &gt; Work, and returns the last one. Empty segments,
        /// such as a leading backslash, are skipped. A null or empty path returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Aspose.Email.Storage.Pst.FolderInfo CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            Aspose.Email.Storage.Pst.FolderInfo objFolderInfo = null;
            Aspose.Email.Storage.Pst.FolderInfo objSubFolderInfo = null;
            string[] objStrings = null;
            string strFolder = null;
            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    objStrings = p_strSourceFolderPath.Split(new char[] { '\\' });
                    objFolderInfo = m_ObjPersonalStorage.RootFolder;
                }
                if (!string.IsNullOrEmpty(p_strSourceFolderPath) && objFolderInfo != null)
                {
                    // The decoded full path is assigned back to the parameter. The loop below uses
                    // the segments split earlier, each decoded on its own.
                    p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                    if (objSubFolderInfo == null)
                    {
                        for (int j = 0; j < (objStrings.Length); j++)
                        {
                            try
                            {
                                if (objStrings[j].Length == 0)
                                    continue;
                                strFolder = objStrings[j];
                                // Sanitising runs before decoding, so "a/b" becomes "a_b", while
                                // "a%2Fb" survives sanitising and then decodes to "a/b".
                                strFolder = RemoveInvalidCharsFromFileName(strFolder);

                                #region Replace "/" if any
                                strFolder = strFolder.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                                #endregion
                                objSubFolderInfo = objFolderInfo.AddSubFolder(strFolder);

                            }
                            catch (Exception)
                            {
                                // If adding fails, the current folder's children are searched by
                                // case-insensitive name and the matching folder is entered. If
                                // none matches, objSubFolderInfo keeps its previous value and
                                // descent continues from there.
                                foreach (Aspose.Email.Storage.Pst.FolderInfo subfolder in objFolderInfo.GetSubFolders())
                                {
                                    try
                                    {
                                        if (subfolder.DisplayName.ToLower() == strFolder.ToLower())
                                        {
                                            objFolderInfo = subfolder;
                                            objSubFolderInfo = objFolderInfo;
                                            break;
                                        }
                                    }
                                    catch (Exception ex1)
                                    {
                                        m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", " iteratung folders:" + ex1);
                                    }
                                }

                            }
                            // Moves down to the folder just created or found, so the next segment
                            // is added beneath it.
                            if (strFolder != null)
                            {
                                objFolderInfo = objSubFolderInfo;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ASPOSEWriter", "CreateFolderIfNotPresent", ex);
            }

            return objSubFolderInfo;
        }

        #endregion
    }
}
