using System;
using System.Windows.Forms;
using Logger;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Presenter of the export options dialog: its captions, Browse, Export and Cancel.
    /// </summary>
    class ExportOptionPresenter
    {
        private const string CLASS_NAME = "ExportOptionPresenter";
        private static ExceptionLogger m_LogObj;
        private ExportOptionView m_ExpOptViewObj;

        public ExportOptionPresenter(ExportOptionView p_ExpOptViewObj)
        {
            m_LogObj = new ExceptionLogger(CLASS_NAME);
            m_ExpOptViewObj = p_ExpOptViewObj;
        }

        internal void InitializeControlTextFromResource()
        {
            try
            {
                if (Common.ClassObjects.ResourceStrManager == null)
                {
                    Common.ClassObjects.ResourceStrManager
                        = new SYSLocalLibrary.ClassResourceManager(GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
                }
                m_ExpOptViewObj.sysLabel_TitleText = GetString("EXPORTOPTION_TITLE");
                m_ExpOptViewObj.sysgroupBox_ExportAsText = GetString("EXPORTOPTION_EXPORT_AS");
                m_ExpOptViewObj.sysRadioBtn_PSTText = GetString("EXPORTOPTION_PST");
                m_ExpOptViewObj.sysRadioBtn_MSGText = GetString("EXPORTOPTION_MSG");
                m_ExpOptViewObj.sysRadioBtn_EMLText = GetString("EXPORTOPTION_EML");
                m_ExpOptViewObj.sysRadioBtn_PDFText = GetString("EXPORTOPTION_PDF");
                m_ExpOptViewObj.sysGrpBox_NamConvText = GetString("EXPORTOPTION_NAMING_CONVENTION");
                m_ExpOptViewObj.sysGroupBox_DestText = GetString("EXPORTOPTION_DESTINATION");
                m_ExpOptViewObj.sysButton_BrowseText = GetString("EXPORTOPTION_BROWSE");
                m_ExpOptViewObj.sysButton_ExportText = GetString("EXPORTOPTION_EXPORT");
                m_ExpOptViewObj.sysButton_CancelText = GetString("EXPORTOPTION_CANCEL");
                m_ExpOptViewObj.sysGrpBox_FolderTreeText = GetString("EXPORTOPTION_FOLDER_TREE");
                m_ExpOptViewObj.sysLbl_SelectDestMsgText = GetString("EXPORTOPTION_SELECT_DEST_FOLDER_MSG");
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlTextFromResource", ex);
            }
        }

        /// <summary>
        /// Closes the dialog for the export once a destination is given and, for a folder export,
        /// a folder is checked.
        /// </summary>
        internal void ExportClicked()
        {
            try
            {
                if (string.IsNullOrEmpty(m_ExpOptViewObj.DestPath))
                {
                    PrinoVex.Gadgets.Util.ShowAlert(Common.Strings.Product, GetString("EXPORTOPTION_NO_DEST_MSG"), PrinoVex.Gadgets.Choice.OK);
                    return;
                }
                if (m_ExpOptViewObj.ExpType == Common.ExportType.ExpFolders && !m_ExpOptViewObj.CheckIfMailsSelectedForExport())
                {
                    PrinoVex.Gadgets.Util.ShowAlert(Common.Strings.Product, GetString("EXPORTOPTION_NO_FOLDER_MSG"), PrinoVex.Gadgets.Choice.OK);
                    return;
                }
                m_ExpOptViewObj.ExportCanceled = false;
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "ExportClicked", ex);
            }
        }

        /// <summary>
        /// Asks for the PST file to write, or for the folder that the other formats write into.
        /// </summary>
        internal void BrowseClicked()
        {
            try
            {
                if (m_ExpOptViewObj.ExpAs == Common.ExportAs.PST)
                {
                    using (SaveFileDialog l_objDialog = new SaveFileDialog())
                    {
                        l_objDialog.Filter = "PST files (*.pst)|*.pst";
                        if (l_objDialog.ShowDialog(m_ExpOptViewObj) == DialogResult.OK)
                        {
                            m_ExpOptViewObj.sysTextBoxText = l_objDialog.FileName;
                        }
                    }
                }
                else
                {
                    using (FolderBrowserDialog l_objDialog = new FolderBrowserDialog())
                    {
                        if (l_objDialog.ShowDialog(m_ExpOptViewObj) == DialogResult.OK)
                        {
                            m_ExpOptViewObj.sysTextBoxText = l_objDialog.SelectedPath;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "BrowseClicked", ex);
            }
        }

        internal void CancelClicked()
        {
            m_ExpOptViewObj.ExportCanceled = true;
        }

        private string GetString(string p_strKey)
        {
            return Common.ClassObjects.ResourceStrManager.GetString(p_strKey, Common.Strings.AppLanguage);
        }
    }
}
