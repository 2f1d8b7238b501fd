/*
 * Part of ViewManager that handles views and their data. DisplayView creates views and caches them
 * in ViewDict, and when called from another thread it re-runs itself on the window's thread
 * through Invoke with m_DisplayViewDel. IsItemsSelected, GetAllFolderItemCount and StopExport work
 * on the shared ViewDict, m_FoldId_Dt_Dict and m_ReaderId_ReaderObj state. DeleteTempFiles empties
 * a directory tree. Errors in these methods are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using static RalneLio.Tools.OutlookComponent.Common;
using Logger;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Widgets.SysMessagingPreviewList;
using PrinoVex;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    static partial class ViewManager
    {
        delegate void LoadView(ViewAttributes p_ViewAttr, IView p_IView);
        delegate void SetFolderItemCount(FolderID f_FoldID, string p_filePath, uint f_ItemCnt);
        delegate void SetObjectToView(object p_Mail);
        delegate void SetStatus(string p_Status);
        delegate void m_AddNodeDel(NodeInfo p_NodeInfoObj);
        delegate object m_GetFolderFromTreeView(FolderID p_FolderIDObj, string p_FilePath);
       delegate void m_RefreshUsrCtrl();
        delegate void m_SetProgressDel(int p_Percent);
        delegate IView[] m_DisplayViewDel(string[] p_ViewNames, bool p_LoadInWindow);

        /// <summary>
        /// Returns the named views in the order asked, creating and registering each one that
        /// ViewDict does not hold yet. With p_LoadInWindow a new view is placed by the window in the
        /// container its NavigationInfoAttribute names. Runs on the window's thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static IView[] DisplayView(string[] p_ViewNames, bool p_LoadInWindow)
        {
            // Invoke runs DisplayView again on the window's thread and blocks the calling thread
            // until it returns. While OutlookStyleUIObj is set, this method therefore changes
            // ViewDict only on that thread.
            if (OutlookStyleUIObj != null && OutlookStyleUIObj.InvokeRequired)
            {
                return (IView[])OutlookStyleUIObj.Invoke(new m_DisplayViewDel(DisplayView), new object[] { p_ViewNames, p_LoadInWindow });
            }
            IView[] l_arrViews = new IView[p_ViewNames.Length];
            for (int i = 0; i < p_ViewNames.Length; i++)
            {
                // A name already in ViewDict reuses the stored view and is not placed again; only
                // a new view is created, added and placed. If the same name appears twice in
                // p_ViewNames, one view is created, because the second lookup finds the first.
                if (!ViewDict.TryGetValue(p_ViewNames[i], out l_arrViews[i]))
                {
                    l_arrViews[i] = GetViewObject(p_ViewNames[i]);
                    ViewDict.Add(p_ViewNames[i], l_arrViews[i]);
                    if (p_LoadInWindow && OutlookStyleUIObj != null)
                    {
                        // Skipped when no window exists yet, but the view is still cached. A later
                        // call with p_LoadInWindow will therefore find it in ViewDict and not
                        // place it.
                        new LoadView(OutlookStyleUIObj.LoadView)(AttrManagerObj.GetViewAttributes(l_arrViews[i]), l_arrViews[i]);
                    }
                }
            }
            return l_arrViews;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsItemsSelected()
        {
            bool m_return = false;

            try
            {
                MailsViewUserControl MailsVw;
                // Throws when no mail view has been displayed yet or the stored view is not a
                // MailsViewUserControl; the catch then logs the error and false is returned.
                MailsVw = (MailsViewUserControl)ViewDict["MailsViewUserControl"];
                // Stores the mail table in the shared m_MailsDT field as a side effect of this
                // check.
                m_MailsDT = MailsVw.GetCurrentDataTable();
                // Brackets are needed because the column name Select All contains a space. One
                // ticked row is enough to make the result true.
                if (m_MailsDT.Select("[Select All] = true").Length > 0)
                {
                    m_return = true;
                    return m_return;
                }
                
            }
            catch (Exception e_exception)
            { LogObj.LogError(CLASS_NAME, "IsItemsSelected", e_exception); }

            return m_return;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StopExport()
        {
            try
            {
                // Each reader is asked to stop in turn. If one throws, the loop ends and the
                // readers after it are not asked; the error is only logged.
                foreach (TORTEZA.Reader.Reader2.IReader2 Rdr in m_ReaderId_ReaderObj.Values)
                    Rdr.StopProcess();
            }
            catch (Exception e_exception)
            {
                LogObj.LogError(CLASS_NAME, "StopExport", e_exception);
            }
        }

        /// <summary>
        /// Return count of items in the selected folder
        /// By including all the items irrespective of selected/ unselected
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetAllFolderItemCount(FolderID p_FoldId, string p_ItemType)
        {
                   
            int l_Return = 0;
            try
            {
                string l_Readrid = p_FoldId.m_objMailboxId.m_strReaderID;
                string l_UniquefolID = p_FoldId.GetUniqueFolderID();
                // Example: a unique ID of A_7_Mail becomes A_7, and a request for Calendar then
                // looks up A_7_Calendar. An ID with no underscore makes LastIndexOf return -1,
                // Remove throws, and 0 is returned.
                l_UniquefolID = l_UniquefolID.Remove(l_UniquefolID.LastIndexOf('_'));
                DataTable CurrDt = null;

                // Rows are counted by their Type value, ticked or not. An unknown item type, or a
                // key not in m_FoldId_Dt_Dict, gives 0.
                switch (p_ItemType)
                {
                    case "Mail":
                        l_UniquefolID = l_UniquefolID + "_Mail";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            l_Return = CurrDt.Select("Type='Mail'").Length;
                        }
                        break;
                    case "Calendar":
                        l_UniquefolID = l_UniquefolID + "_Calendar";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            l_Return = CurrDt.Select("Type='Calendar'").Length;
                        }
                        break;
                    case "Contact":
                        l_UniquefolID = l_UniquefolID + "_Contact";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            // Distribution lists count as contacts here.
                            l_Return = CurrDt.Select("Type='Contact' OR Type='DistList'").Length;
                        }
                        break;

                    case "Journal":
                        l_UniquefolID = l_UniquefolID + "_Journal";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            l_Return = CurrDt.Select("Type='Journal'").Length;
                        }
                        break;

                    case "Note":
                        l_UniquefolID = l_UniquefolID + "_Note";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            l_Return = CurrDt.Select("Type='Note'").Length;
                        }
                        break;

                    case "Task":
                        l_UniquefolID = l_UniquefolID + "_Task";
                        if (m_FoldId_Dt_Dict.ContainsKey(l_UniquefolID))
                        {
                            CurrDt = m_FoldId_Dt_Dict[l_UniquefolID];
                            l_Return = CurrDt.Select("Type='Task'").Length;
                        }
                        break;
                }               
            }
            catch (Exception e_exception)
            { LogObj.LogError(CLASS_NAME, "AllFolderItemCount", e_exception); }
            return l_Return;
        }


       [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteTempFiles(string p_strDirctoryName)
        {
            string[] l_strDirectoryArr = null;
            string[] l_strFilesArr = null;

            string l_StrMethodName = "DeleteTempFiles";
            try
            {
                   // A missing directory does nothing. Subdirectories are emptied first,
                   // depth-first, and only files are deleted, so the directory tree itself stays.
                   if (Directory.Exists(p_strDirctoryName))
                    {
                        l_strDirectoryArr = Directory.GetDirectories(p_strDirctoryName);  //Get subdirectories
                        if (l_strDirectoryArr.Length > 0)
                        {
                            // Each recursive call has its own try, so a failure inside one
                            // subdirectory is logged there and the other subdirectories are still
                            // processed.
                            foreach (string l_Subdirectory in l_strDirectoryArr)
                                DeleteTempFiles(l_Subdirectory);
                        }

                        // A failure deleting one file here is logged and ends this directory's
                        // pass, leaving its remaining files in place.
                        l_strFilesArr = Directory.GetFiles(p_strDirctoryName);
                        foreach (string l_fileName in l_strFilesArr)
                        {
                            if (File.Exists(l_fileName))
                                File.Delete(l_fileName);
                        }
                    }
                
            }
            catch(Exception e_Exception)
            {
                LogObj.LogError(CLASS_NAME, l_StrMethodName, e_Exception);               
            }
        }
    }
}
