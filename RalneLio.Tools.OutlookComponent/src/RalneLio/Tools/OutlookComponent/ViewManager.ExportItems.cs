/*
 * Runs an export request: Export copies the request into static fields that the per-item methods
 * read, dispatches on the export type, and releases the shared writer at the end. For a single
 * item, the item's folder is resolved from the folder tree. That folder is then either registered
 * with the writer or created as directories on disk, and the item goes to the export method for
 * its folder type. Each such method fetches the full item from the reader that owns it. Mails
 * bound for EML are copied as .eml files straight to disk. Every other item is wrapped in a
 * CreateParams and handed to the writer's AddItem, and each successful item raises ExpItmCnt and
 * refreshes the progress count. getSubstring and CreateDestinationFolders are path helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader.Reader2;
using TORTEZA.MessagingHelper;
using TORTEZA.HashCodeCalculator;

namespace RalneLio.Tools.OutlookComponent
{
    internal static partial class ViewManager
    {
        #region Common Methods
        /// <summary>
        /// This Function will remove the unwanted Char from the Start of string and will give feasability to remove multiple chars as per the inout integer
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string getSubstring(string SourceStr, char CharToConsiderForSubstr, int numOfOccOfCharToConsiderForSubstr)
        {
            // Strips leading CharToConsiderForSubstr, then each loop pass drops one leading
            // segment up to and including the next run of that char, so the count is the number of
            // segments removed. Example: source "\a\b\c" with '\' and count 1: TrimStart gives
            // "a\b\c", the pass cuts to "\b\c" and trims it to "b\c". With count 5 the loop stops
            // once "c" holds no separator, giving "c".
            string strRetVal = null;
            try
            {
                strRetVal = SourceStr.TrimStart(CharToConsiderForSubstr);
                for (int index = 0; index < numOfOccOfCharToConsiderForSubstr; index++)
                {
                    // Stops early when no separator is left, so a count larger than the number of
                    // segments yields the last segment rather than an empty string.
                    if (!strRetVal.Contains(CharToConsiderForSubstr.ToString()))
                        break;
                    strRetVal = strRetVal.Substring(strRetVal.IndexOf(CharToConsiderForSubstr));
                    strRetVal = strRetVal.TrimStart(CharToConsiderForSubstr);
                }
                // Trailing backslashes are removed whatever char was passed in. A source made only
                // of the char, such as "\\", trims to empty, and the edge case below then returns
                // two backslashes.
                strRetVal = strRetVal.TrimEnd('\\');
                // edge Case
                if (strRetVal == string.Empty)
                    strRetVal = "\\\\";              
            }
            catch (Exception ex)
            {
                // On any exception, such as a null source, the input is returned unchanged. The
                // value is read here, before the finally block clears the parameter, and that
                // clearing touches only this method's local copy.
                strRetVal = SourceStr;
                LogObj.LogError(CLASS_NAME,"GetSubstring", ex);
            }
            finally
            {
                SourceStr = null;
            }
            return strRetVal;
        }
        #endregion

        #region Export Process Methods
        /// <summary>
        /// This Function Identifies the ExportType
        ///     If Export Type : SingleItem
        ///         Invoke ExportSingleItem. 
        ///     If Export Type : AllSelectedItems 
        ///         Invoke ExportAllSelectedItems. 
        ///     If Export Type : Folders
        ///         Invoke ExportFolders
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Export(RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                // Each call restarts the progress count and stores the request in static fields
                // (m_ExportType, m_DestFileName, m_NamingConv and the rest). The per-item methods
                // and MirrorsSourceFolder read those fields, so they work only after Export has
                // set them.
                ExpItmCnt = 0;
                m_ExportType = p_ExpInfoObj.ExpAs;
                m_DestFileName = p_ExpInfoObj.DestFileNameWithOutExt;
                m_DestFolderPath = p_ExpInfoObj.DestFolderPath;
                m_NamingConv = p_ExpInfoObj.NameConv;
                m_ExpInfoObj = p_ExpInfoObj;

                // At most one branch runs; an ExportType matching none of the three does nothing
                // apart from the writer release below.
                if (p_ExpInfoObj.ExportType == RalneLio.Tools.OutlookComponent.Common.ExportType.ExpCurrentItem) // to export an item
                    ExportSingleItem(p_ExpInfoObj);

                else if (p_ExpInfoObj.ExportType == RalneLio.Tools.OutlookComponent.Common.ExportType.ExpAllSelectedItem) // to export all selected items
                    ExportAllSelectedItems(p_ExpInfoObj);

                else if (p_ExpInfoObj.ExportType == RalneLio.Tools.OutlookComponent.Common.ExportType.ExpFolders) // to export folders
                    ExportFolders(p_ExpInfoObj);

                if (m_ExpStopFlag == true)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "Export", ex);
            }
            finally
            {
                // The shared writer is released whether the export finished or threw; a null
                // writer is skipped.
                if (m_IWriterObj != null)
                    m_IWriterObj.Release();
            }
        }

        /// <summary>
        /// PST and folder exports mirror the source folder under the destination. A single PST
        /// item's destination already holds its folder (ExportSingleItem joins it in).
        /// </summary>
        static bool MirrorsSourceFolder(RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            // True for PST exports of selected items or folders, and for folder exports in any
            // format; false otherwise. Example: EML with ExpAllSelectedItem gives false, so items
            // go straight into DestFolderPath. PST with ExpCurrentItem also gives false, because
            // ExportSingleItem has already appended the folder to DestFolderPath. Reads
            // m_ExportType, so Export must have set it.
            return (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST && p_ExpInfo.ExportType != RalneLio.Tools.OutlookComponent.Common.ExportType.ExpCurrentItem) || p_ExpInfo.ExportType == RalneLio.Tools.OutlookComponent.Common.ExportType.ExpFolders;
        }

        /// <summary>
        /// Exports one mail. For the EML format the method copies the mail's .eml file and finishes
        /// inside that branch; for every other format it hands a CreateParams to the shared writer.
        /// Only a mail that reaches the copy or AddItem raises ExpItmCnt and updates the progress
        /// count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportMail(TORTEZA.SysMessagingItems.MailID p_MailIDObj, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                GenericMessageItem f_GenMailObj = null;
                TORTEZA.Writer.CreateParams p_MailExportParams = new TORTEZA.Writer.CreateParams();
                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                // Full mode with no attachment exclusion asks the reader for the complete mail,
                // attachments included.
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                string exportfileduplicationcheck = null;

                // The owning reader is found through the reader ID carried by item, folder and
                // mailbox. m_ReaderId_ReaderObj needs an entry for every reader whose items can be
                // exported; a failed lookup lands in the outer catch.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_MailIDObj).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];


                TORTEZA.SysMessagingItems.Mail f_MailObj = null;
                f_MailObj = f_readerObj.GetMail(p_objGetParams, p_MailIDObj);
                // A mail the reader cannot return is logged and skipped without being counted.
                if (f_MailObj == null)
                {
                    LogObj.LogError(CLASS_NAME, "ExportMail", "f_MailObj is null");
                    return;
                }
                // When no file exists yet at the mail's .eml path, the mail is converted to .eml
                // at that path, using the user's temp folder; the EML branch below copies that
                // file.
                if (!System.IO.File.Exists(f_MailObj.m_strEMLFilePath))
                {
                    TORTEZA.MessagingHelper.MailManipulator objMM = new TORTEZA.MessagingHelper.MailManipulator();
                    objMM.convertEmailItemToEml(ref f_MailObj, f_MailObj.m_strEMLFilePath, UserInput.TempFolderPath);
                }


                if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.EML)
                {
                    try
                    {



                        // The name has no extension yet; it comes from the naming convention, has
                        // invalid filename characters removed, and gets a fixed prefix when
                        // IsDemoVersion is set.
                        string f_strEMLFileName = GetFileNameFromNamingConvention(m_NamingConv, f_MailObj);
                        f_strEMLFileName = RemoveInvalidCharsFromFileName(f_strEMLFileName);
                        if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                            f_strEMLFileName = "PrinoVex_" + f_strEMLFileName;
                        string f_strEMLFilePath;
                        // Folder exports place each file under the source folder's path beneath
                        // the destination. Other exports use the destination as is, which for a
                        // single item already includes the folder set in ExportSingleItem.
                        if (p_ExpInfo.ExportType == RalneLio.Tools.OutlookComponent.Common.ExportType.ExpFolders)
                            f_strEMLFilePath = p_ExpInfo.DestFolderPath.TrimEnd('\\') + "\\" + p_FoldObj.m_folderPath.Trim('\\') + "\\" + f_strEMLFileName;
                        else
                            f_strEMLFilePath = p_ExpInfo.DestFolderPath.TrimEnd('\\') + "\\" + f_strEMLFileName; ;
                        
                        #region code for .EML longer file name
                        f_strEMLFilePath = f_strEMLFilePath + ".eml";
                        // Paths over 250 characters, extension included, move to ShortFolderPath
                        // with a fixed subfolder appended. The subfolder is appended to p_ExpInfo
                        // itself, and the EndsWith check keeps later long items from appending it
                        // again.
                        if (f_strEMLFilePath.Length > 250)
                        {
                            if (!p_ExpInfo.ShortFolderPath.EndsWith("CDTPL"))
                            {
                                p_ExpInfo.ShortFolderPath = p_ExpInfo.ShortFolderPath.TrimEnd('\\') + "\\CDTPL";
                                f_strEMLFilePath = p_ExpInfo.ShortFolderPath;
                            }
                            else
                            {
                                f_strEMLFilePath = p_ExpInfo.ShortFolderPath;
                            }
                            // The short folder is created on first use; later long items reuse it.
                            if (!Directory.Exists(f_strEMLFilePath))
                            { 
                                Directory.CreateDirectory(f_strEMLFilePath);

                            }
                            f_strEMLFilePath = f_strEMLFilePath.TrimEnd('\\') + "\\" + f_strEMLFileName + ".eml";
                            string f_strEMLFilePathTemp = f_strEMLFilePath;
                            // Cuts from the first ".eml" in the path onward, leaving a path
                            // without extension for the length check below.
                            f_strEMLFilePathTemp = f_strEMLFilePathTemp.Remove(f_strEMLFilePathTemp.IndexOf(".eml"));
                            int i = 0;
                            i = f_strEMLFileName.Length;
                            // When the file name alone exceeds 230 characters, it is shortened one
                            // character per pass and rebuilt under ShortFolderPath until the whole
                            // path is at most 230 characters or the name is down to one character.
                            // Example: with ShortFolderPath plus separator at 11 characters and a
                            // 240-character name, the loop ends at a 219-character name and a
                            // 230-character path, which is 234 with ".eml".
                            if (i > 230)
                            {
                                while (f_strEMLFilePathTemp.Length > 230)
                                {
                                    if (i == 1)
                                        break;
                                    f_strEMLFilePathTemp = p_ExpInfo.ShortFolderPath.TrimEnd('\\') + "\\" + f_strEMLFileName.Substring(0, i - 1);
                                    i--;
                                }
                                f_strEMLFilePathTemp = f_strEMLFilePathTemp + ".eml";
                            }
                            else
                                f_strEMLFilePathTemp = f_strEMLFilePathTemp + ".eml";
                            // Names of 230 characters or less keep their full name under the short
                            // folder, whatever the resulting path length.
                            f_strEMLFilePath = f_strEMLFilePathTemp;
                        }
                        #endregion

                        #region Code to check current file name
                        // While the target exists, a bracketed counter is put before ".eml" in the
                        // same directory, starting at 1: with "Report.eml" taken the next try is
                        // "Report(1).eml", then "Report(2).eml". The bracketed name is built from
                        // the naming-convention name, not from a shortened one.
                        int duplicate = 1;
                        while (File.Exists(f_strEMLFilePath))
                        {
                            string newStringname = f_strEMLFileName + "("+Convert.ToString(duplicate++) + ").eml";
                            string newStringnamePath = f_strEMLFilePath.Remove(f_strEMLFilePath.LastIndexOf("\\"));
                            f_strEMLFilePath = newStringnamePath + "\\" +newStringname;
                        }
                        #endregion
                        // File.Copy without overwrite; the loop above only checks that the target
                        // was free at the moment of the check.
                        File.Copy(f_MailObj.m_strEMLFilePath, f_strEMLFilePath);
                        ExpItmCnt++;
                        OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                        // The EML export ends here, so the writer code below never runs for EML.
                        return;

                    }
                    catch (Exception ex)
                    {
                        // A failed path step or copy is logged and the mail is not counted.
                        LogObj.LogError(CLASS_NAME,"ExportMail", ex);
                        return;
                    }

                }
                #region code to export msg file

                if (m_ExportType != RalneLio.Tools.OutlookComponent.Common.ExportAs.EML)
                {
                    // A PST export sends every item into the one file named in the request. Other
                    // formats name each item from the naming convention, cleaned of invalid
                    // characters and prefixed when IsDemoVersion is set.
                    if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                        p_MailExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                    else
                    {
                        p_MailExportParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(GetFileNameFromNamingConvention(m_NamingConv, f_MailObj));
                        if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                            p_MailExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_MailExportParams.DestinationFileNameWithoutExtension;
                    }
                }
                f_GenMailObj = f_MailObj as GenericMessageItem;
                p_MailExportParams.objGenericMsgItem = f_GenMailObj;
                // When MirrorsSourceFolder holds, the item goes under destination plus source
                // folder path, each trimmed at the join so one separator sits between them;
                // otherwise it goes under the destination itself.
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_MailExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath.TrimEnd('\\') + "\\" + p_FoldObj.m_folderPath.TrimStart('\\');
                else
                    p_MailExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                
                    
                // Hands the writer the same short-path fallback and temp location as the rest of
                // the export.
                p_MailExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_MailExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                // m_IWriterObj is used here without a null check, so every non-EML export depends
                // on the writer having been set up. For a single item, ExportSingleItem has
                // already passed this folder to AddFolder.
                m_IWriterObj.AddItem(p_FoldObj, p_MailExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
                #endregion
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportMail", ex);
            }
        }

        /// <summary>
        /// Fetches one appointment from its owning reader, names it, fills a CreateParams and hands
        /// it to the writer; contacts, lists, notes, tasks and journals follow the same flow. The
        /// object parameter is cast to GenericItemID and AppointmentID, so an ID of another type
        /// throws and is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportCalender(object p_obj, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                AppointmentItem f_AppObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();
                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                // A null p_obj skips the reader lookup, leaving f_AppObj null. That null item is
                // still handed to AddItem below and counted.
                if (p_obj != null)
                {
                    string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_obj).m_objFolderID.m_objMailboxId.m_strReaderID;
                    f_AppObj = m_ReaderId_ReaderObj[f_strReaderID].GetCalendar(p_objGetParams, (AppointmentID)p_obj);
                }

                if (p_obj != null && f_AppObj != null)
                {
                    // Non-PST exports name the file after the subject, with a fixed name when it
                    // is null or empty, and add the fixed prefix when IsDemoVersion is set.
                    if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                        p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                    else
                    {
                        if (string.IsNullOrEmpty(f_AppObj.Subject))
                            p_ExportParams.DestinationFileNameWithoutExtension = "no_Subject_Calendar";
                        else
                            p_ExportParams.DestinationFileNameWithoutExtension = f_AppObj.Subject;
                        if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                            p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                    }
                }
                p_ExportParams.objGenericMsgItem = f_AppObj;
                // Plain concatenation adds no separator, so the separator between destination and
                // folder path has to come from the two values themselves. ExportMail trims both
                // sides and inserts one instead.
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);
                ExpItmCnt++;
                // Counted even when no appointment was fetched.
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportCalender", ex);
            }
        }

        /// <summary>
        /// Exports one contact. The file is named after FileAs with invalid filename characters
        /// removed, or "Contact" when FileAs is empty; the rest of the flow matches ExportCalender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportContact(TORTEZA.SysMessagingItems.ContactID p_ContactID, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.ContactItem p_ContactObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();

                // The reader lookup reads the ID's folder chain before the null check below, so a
                // null ID fails here and is logged instead of reaching AddItem.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_ContactID).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];

                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                if (p_ContactID != null)
                {
                    p_ContactObj = f_readerObj.GetContact(p_objGetParams, p_ContactID);
                    // If the reader returns no contact, no name is set, yet a null item still goes
                    // to AddItem and is counted.
                    if (p_ContactObj != null )
                    {
                        if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                            p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(p_ContactObj.FileAs))
                                p_ExportParams.DestinationFileNameWithoutExtension = "Contact";
                            else
                                p_ExportParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_ContactObj.FileAs);
                            if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                                p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }
                p_ExportParams.objGenericMsgItem = p_ContactObj;
                // Same plain-concatenation join as the other non-mail item types.
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportContact", ex);
            }
        }

        /// <summary>
        /// Exports one distribution list. The file is named after DLName with invalid filename
        /// characters removed, or a fixed name when DLName is empty; otherwise it follows the
        /// contact flow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportDistList(TORTEZA.SysMessagingItems.DistributionListID p_DistListID, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.DistListItem p_DistListObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();

                // As with contacts, a null ID fails at this lookup and is caught below.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_DistListID).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];

                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                if (p_DistListID != null)
                {
                    p_DistListObj = f_readerObj.GetDistributionList(p_objGetParams, p_DistListID);
                    // A list the reader cannot return leaves the name unset, and a null item is
                    // still added and counted.
                    if (p_DistListObj != null )
                    {
                        if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                            p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(p_DistListObj.DLName))
                                p_ExportParams.DestinationFileNameWithoutExtension = "no_Name_DistributionList";
                            else
                                p_ExportParams.DestinationFileNameWithoutExtension = RemoveInvalidCharsFromFileName(p_DistListObj.DLName);
                            if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                                p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }
                p_ExportParams.objGenericMsgItem = p_DistListObj;
                // The folder path is joined without a separator check, as for calendar items.
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;

                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportContact", ex);
            }
        }

        /// <summary>
        /// Exports one note, named after its subject or a fixed name when the subject is empty; the
        /// flow matches the other non-mail item types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportNote(TORTEZA.SysMessagingItems.NoteID p_NoteID, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.NoteItem p_NoteObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();

                // A null ID fails at this lookup and is only logged.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_NoteID).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];

                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                if (p_NoteID != null)
                {
                    p_NoteObj = f_readerObj.GetNote(p_objGetParams, p_NoteID);
                    // When the reader returns no note, the name stays unset and the null item is
                    // still added and counted.
                    if (p_NoteObj != null )
                    {
                        if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                            p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(p_NoteObj.Subject))
                                p_ExportParams.DestinationFileNameWithoutExtension = "no_Subject_Note";
                            else
                                p_ExportParams.DestinationFileNameWithoutExtension = p_NoteObj.Subject;
                            if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                                p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }
                p_ExportParams.objGenericMsgItem = p_NoteObj;
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                // Each note is added under the folder passed in, which ExportSingleItem registered
                // with the writer beforehand.
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportNote", ex);
            }
        }

        /// <summary>
        /// Exports one task, named after its subject or a fixed name when the subject is empty;
        /// otherwise it follows the same flow as notes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportTask(TORTEZA.SysMessagingItems.TaskID p_TaskID, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.TaskItem p_TaskObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();

                // A null ID fails at this lookup and is only logged.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_TaskID).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];

                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                if (p_TaskID != null)
                {
                    p_TaskObj = f_readerObj.GetTask(p_objGetParams, p_TaskID);
                    // When the reader returns no task, a null item is still added and counted.
                    if (p_TaskObj != null )
                    {
                        if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                            p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(p_TaskObj.Subject))
                                p_ExportParams.DestinationFileNameWithoutExtension = "no_Subject_Task";
                            else
                                p_ExportParams.DestinationFileNameWithoutExtension = p_TaskObj.Subject;
                            if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                                p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }
                p_ExportParams.objGenericMsgItem = p_TaskObj;
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                // The writer receives the task with the same short-path and temp settings as every
                // other item.
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }

        /// <summary>
        /// Exports one journal entry, named after its subject or a fixed name when the subject is
        /// empty, through the same writer flow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportJournal(TORTEZA.SysMessagingItems.JournalID p_JournalID, Folder p_FoldObj, RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfo)
        {
            try
            {
                TORTEZA.SysMessagingItems.JournalItem p_JournalObj = null;
                TORTEZA.Writer.CreateParams p_ExportParams = new TORTEZA.Writer.CreateParams();

                // A null ID fails at this lookup and is only logged.
                string f_strReaderID = ((TORTEZA.SysMessagingItems.GenericItemID)p_JournalID).m_objFolderID.m_objMailboxId.m_strReaderID;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];

                TORTEZA.MailExaminerCommon.GetParams p_objGetParams = new TORTEZA.MailExaminerCommon.GetParams();
                p_objGetParams.EnumMode = TORTEZA.MailExaminerCommon.Mode.Full;
                p_objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                p_objGetParams.AttachFilter.ExcludeAll = false;
                if (p_JournalID != null)
                {
                    p_JournalObj = f_readerObj.GetJournal(p_objGetParams, p_JournalID);
                    // When the reader returns no entry, a null item is still added and counted.
                    if (p_JournalObj != null)
                    {
                        if (m_ExportType == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                            p_ExportParams.DestinationFileNameWithoutExtension = m_DestFileName;
                        else
                        {
                            if (string.IsNullOrEmpty(p_JournalObj.Subject))
                                p_ExportParams.DestinationFileNameWithoutExtension = "no_Subject_Journal";
                            else
                                p_ExportParams.DestinationFileNameWithoutExtension = p_JournalObj.Subject;
                            if (RalneLio.Tools.OutlookComponent.Common.IsDemoVersion)
                                p_ExportParams.DestinationFileNameWithoutExtension = "PrinoVex_" + p_ExportParams.DestinationFileNameWithoutExtension;
                        }
                    }
                }
                p_ExportParams.objGenericMsgItem = p_JournalObj;
                if (MirrorsSourceFolder(p_ExpInfo))
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath + p_FoldObj.m_folderPath;
                else
                    p_ExportParams.DestinationFolderPath = p_ExpInfo.DestFolderPath;
                p_ExportParams.ShortFolderPath = p_ExpInfo.ShortFolderPath;
                p_ExportParams.TempStorageFolderPath = UserInput.TempFolderPath;
                // The writer receives the journal entry like every other non-mail item.
                m_IWriterObj.AddItem(p_FoldObj, p_ExportParams);

                ExpItmCnt++;
                OutlookStyleUIObj.UpdateItmCntInExpPrg(Convert.ToString(ExpItmCnt));
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME, "ExportNote", ex);
            }
        }

        /// <summary>
        /// Exports the one item in ExportItem. It finds the item's folder in the folder tree,
        /// registers that folder with the writer or creates it on disk, points DestFolderPath at
        /// it, then picks the export method from the folder type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExportSingleItem(RalneLio.Tools.OutlookComponent.Common.ExportInfo p_ExpInfoObj)
        {
            try
            {
                // A DXL row carries its .eml path, not a reader's item id: it goes out as the row
                // of the mail list with that path (IsItemsSelected reads the list into m_MailsDT).
                if (p_ExpInfoObj.ExportItem is string)
                {
                    IsItemsSelected();
                    ExportAllSelectedItems(p_ExpInfoObj);
                    return;
                }
                string strFolderID = string.Empty;
                Folder f_ExpFolder = null;
                string f_strReaderID = string.Empty;
                TORTEZA.Reader.Reader2.IReader2 f_readerObj = null;
                // Any ExportItem other than a string must be a GenericItemID; another type makes
                // this cast throw, and the export is only logged.
                TORTEZA.SysMessagingItems.GenericItemID f_ExportItm = (TORTEZA.SysMessagingItems.GenericItemID)(p_ExpInfoObj.ExportItem);
                strFolderID = f_ExportItm.m_objFolderID.GetUniqueFolderID();
                // Example: "F123_7" becomes "F123". An ID with no underscore makes LastIndexOf
                // return -1, Remove throws, and the item is not exported.
                strFolderID = strFolderID.Remove(strFolderID.LastIndexOf('_')); // to remove current Thread ID
                f_strReaderID = f_ExportItm.m_objFolderID.m_objMailboxId.m_strReaderID;
                f_readerObj = m_ReaderId_ReaderObj[f_strReaderID];
                string f_ExpFolderPath = string.Empty;
                // The folder is looked up by the trimmed ID and the reader's source file path; the
                // tree also returns the folder's path through f_ExpFolderPath.
                f_ExpFolder = (Folder)OutlookStyleUIObj.GetFolderFromFolderListTreeView(strFolderID, ((TORTEZA.Reader.IReader)f_readerObj).m_strSrcFilePath, out f_ExpFolderPath);

                #region Code for getting Valid.ext Foldername in case of PST when appending in existing pst

                if (p_ExpInfoObj.ExpAs == RalneLio.Tools.OutlookComponent.Common.ExportAs.PST)
                {
                    // For PST, the folder's m_folderPath is set by getValidFolderPath from the
                    // tree path, the source file's extension and the writer's type; other formats
                    // keep the tree path unchanged.
                    f_ExpFolder.m_folderPath = getValidFolderPath(f_ExpFolderPath, Path.GetExtension(((TORTEZA.Reader.IReader)f_readerObj).m_strSrcFilePath), m_IWriterObj.GetType());
                }
                else
                {
                    f_ExpFolder.m_folderPath = f_ExpFolderPath;
                }

                #endregion


                // With a writer, the folder is registered before its item is added; without one,
                // its directories are created under the destination, segment by segment.
                if (m_IWriterObj != null)
                {
                    m_IWriterObj.AddFolder(f_ExpFolder);
                }
                else
                {
                    CreateDestinationFolders(m_DestFolderPath, f_ExpFolderPath);
                }
                // DestFolderPath now includes the tree path (not the PST-adjusted m_folderPath),
                // which is why MirrorsSourceFolder returns false for a PST single item. Example:
                // destination "D:\Out\" and folder "\Inbox" give "D:\Out\Inbox". The request
                // object itself is changed.
                p_ExpInfoObj.DestFolderPath = m_DestFolderPath.TrimEnd('\\') + "\\" + f_ExpFolderPath.TrimStart('\\');
                // The folder type decides the cast; an ID whose type doesn't match its folder's
                // type throws and is only logged. Folder types outside these cases export nothing.
                switch (f_ExpFolder.m_FolderType)
                {
                    case TORTEZA.SysMessagingItems.FolderType.Mail:
                        TORTEZA.SysMessagingItems.MailID f_MailIDObj = (TORTEZA.SysMessagingItems.MailID)f_ExportItm;
                        ExportMail(f_MailIDObj, f_ExpFolder, p_ExpInfoObj);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Calendar:
                        TORTEZA.SysMessagingItems.AppointmentID p_AppointMentIDObj = (TORTEZA.SysMessagingItems.AppointmentID)f_ExportItm;
                        ExportCalender(p_AppointMentIDObj, f_ExpFolder, p_ExpInfoObj);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Contacts:
                        // A contacts folder can hold contacts and distribution lists, so the ID's
                        // runtime type picks the method; any other ID type is skipped silently.
                        if (f_ExportItm is TORTEZA.SysMessagingItems.ContactID)
                        {
                            TORTEZA.SysMessagingItems.ContactID f_ContactIDObj = (TORTEZA.SysMessagingItems.ContactID)f_ExportItm;
                            ExportContact(f_ContactIDObj, f_ExpFolder, p_ExpInfoObj);
                        }
                        else if (f_ExportItm is TORTEZA.SysMessagingItems.DistributionListID)
                        {
                            TORTEZA.SysMessagingItems.DistributionListID f_DistListIDObj = (TORTEZA.SysMessagingItems.DistributionListID)f_ExportItm;
                            ExportDistList(f_DistListIDObj, f_ExpFolder, p_ExpInfoObj);
                        }
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Notes:
                        TORTEZA.SysMessagingItems.NoteID f_NoteIDObj = (TORTEZA.SysMessagingItems.NoteID)f_ExportItm;
                        ExportNote(f_NoteIDObj, f_ExpFolder, p_ExpInfoObj);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Tasks:
                        TORTEZA.SysMessagingItems.TaskID f_TaskIDObj = (TORTEZA.SysMessagingItems.TaskID)f_ExportItm;
                        ExportTask(f_TaskIDObj, f_ExpFolder, p_ExpInfoObj);
                        break;
                    case TORTEZA.SysMessagingItems.FolderType.Journal:
                        TORTEZA.SysMessagingItems.JournalID f_JournalIDObj = (TORTEZA.SysMessagingItems.JournalID)f_ExportItm;
                        ExportJournal(f_JournalIDObj, f_ExpFolder, p_ExpInfoObj);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError(CLASS_NAME,"ExportSingleItem", ex);
            }
        }

        /// <summary>
        /// This function will get the Destination Folder OR either create a new folder for Exporting ExpItems.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string CreateDestinationFolders(string p_strRootPath, string p_FolderPath)
        {
            // Builds the folder chain under the root one segment at a time, creating each missing
            // directory, and returns the deepest path. Example: root "D:\Out\" and folder
            // "\Inbox\Work\" create "D:\Out\Inbox" and then "D:\Out\Inbox\Work", returning the
            // latter.
            try
            {
                p_strRootPath = p_strRootPath.TrimEnd('\\');
                p_FolderPath = p_FolderPath.Trim('\\');
                // An empty folder path splits into one empty segment, so the result is the root
                // with a single trailing backslash.
                string[] f_strFolderNameArr = p_FolderPath.Split('\\');
                string f_strFolderName;
                foreach (string strFolderName in f_strFolderNameArr)
                {
                    // Each segment is cleaned of invalid filename characters, so a directory name
                    // on disk can differ from the source folder's name.
                    f_strFolderName = RemoveInvalidCharsFromFileName(strFolderName);
                    p_strRootPath = p_strRootPath + "\\" + f_strFolderName;
                    if (!Directory.Exists(p_strRootPath))
                    {
                        Directory.CreateDirectory(p_strRootPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and the path built so far is returned, which may
                // stop short of the full chain.
                LogObj.LogError(CLASS_NAME,"CreateDestinationFolders", ex);
            }
            return p_strRootPath;
        }

        #endregion
    }
}
