/*
 * Fills the export progress view's title, folder, item count and stop button texts from localized
 * resources as soon as the presenter is built. The constructor stores the view and calls Init,
 * which loads the strings, so the view must accept text by then. The resource manager lives on
 * ClassObjects and is shared, and is created here only if no presenter has made it yet. Failures
 * are logged and swallowed: construction goes on, and texts after the failing lookup keep their
 * old value.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using static RalneLio.Tools.OutlookComponent.Common;

namespace RalneLio.Tools.OutlookComponent
{
    class ExportProgressPresenter
    {
        #region " Constants "

        private const string CLASS_NAME = "ExportProgressPresenter";

        #endregion

        #region " Class Variables "

        /// <summary>
        /// Static, so each new presenter replaces the logger seen by every instance.
        /// </summary>
        private static Logger.ExceptionLogger m_LogObj;
        private ExportProgressView m_ExpPrgViewObj;

        #endregion

        #region " Class Constructor "

        public ExportProgressPresenter(ExportProgressView p_ExpPrgViewObj)
        {
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            m_ExpPrgViewObj = p_ExpPrgViewObj;
            Init();
        }

        #endregion

        #region " Class Methods "

        private void Init()
        {
            try
            {
                InitialiseControlLabelsFromResource();
               
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "Init", ex);
            }
        }

        //Initializes the Control Labels with the appropriate texts from the Resource File
        private void InitialiseControlLabelsFromResource()
        {
            try
            {
                if (ClassObjects.ResourceStrManager == null)
                {
                    // Base name is this namespace plus ".OutlookComponent", looked up in the
                    // assembly holding OutlookStyleUIView.
                    ClassObjects.ResourceStrManager
                        = new SYSLocalLibrary.ClassResourceManager(GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
                }
                // Every lookup passes Strings.AppLanguage, so the texts follow the language set
                // before construction.
                m_ExpPrgViewObj.sysLabel_TitleText = ClassObjects.ResourceStrManager.GetString("EXPORTPROGRESS_LABEL_HEADER", Strings.AppLanguage);
                m_ExpPrgViewObj.sysLabel_FolderText = ClassObjects.ResourceStrManager.GetString("EXPORTPROGRESS_LABEL_HEADER", Strings.AppLanguage);
                m_ExpPrgViewObj.sysLabel_ItemCntText = ClassObjects.ResourceStrManager.GetString("EXPORTPROGRESS_LABEL_ITMCNT", Strings.AppLanguage);
                m_ExpPrgViewObj.sysButton_StopText = ClassObjects.ResourceStrManager.GetString("EXPORTPROGRESS_LABEL_STOP", Strings.AppLanguage);
            }
            catch (Exception ex)
            {
                    m_LogObj.LogError(CLASS_NAME, "InitialiseControlLabelsFromResource", ex);
            }
        }
        
        #endregion
    }
}
