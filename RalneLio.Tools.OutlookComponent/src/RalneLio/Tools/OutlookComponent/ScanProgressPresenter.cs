/*
 * Sets the scan progress view's header, file, file size, creation date and stop button texts from
 * localized resources. Construction only stores the view and the logger; the texts are loaded when
 * a caller invokes InitializeControlsFromResource, so until then the view keeps its own texts. The
 * shared resource manager on ClassObjects is made on first need by whichever presenter gets there
 * first. Errors are logged and not rethrown, and texts assigned before a failure stay set.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using static RalneLio.Tools.OutlookComponent.Common;
namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Sets all properties and methods for MVP of Progress View.
    /// </summary>
    class ScanProgressPresenter
    {
        #region " Constants "

        private const string CLASS_NAME = "ScanProgressPresenter";

        #endregion

        #region " Class Variables "

        /// <summary>
        /// Static: each constructor call swaps the logger for all instances.
        /// </summary>
        private static Logger.ExceptionLogger m_LogObj;
        private ScanProgressView m_ScanPrgViewObj;

        #endregion

        #region " Class Constructor "

        public ScanProgressPresenter(ScanProgressView p_ScanPrgViewObj)
        {
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
            m_ScanPrgViewObj = p_ScanPrgViewObj;
            Init();
        }

        #endregion

        #region " Class Methods "

        private void Init()
        {
        }

        internal void InitializeControlsFromResource()
        {
            try
            {
                if (ClassObjects.ResourceStrManager == null)
                {
                    // Same base name and assembly as in the export presenter, so whichever runs
                    // first creates it for both.
                    ClassObjects.ResourceStrManager
                        = new SYSLocalLibrary.ClassResourceManager(GetType().Namespace + ".OutlookComponent", typeof(OutlookStyleUIView).Assembly);
                }
                m_ScanPrgViewObj.LabelHeaderText = ClassObjects.ResourceStrManager.GetString("SCANPROGRESS_LABEL_HEADER", Strings.AppLanguage);
                m_ScanPrgViewObj.LabelProgressFile = ClassObjects.ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILE", Strings.AppLanguage);
                m_ScanPrgViewObj.BtnStopText = ClassObjects.ResourceStrManager.GetString("SCANPROGRESS_BUTTON_STOP", Strings.AppLanguage);
                m_ScanPrgViewObj.LabelFileSize = ClassObjects.ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILESIZE", Strings.AppLanguage);
                m_ScanPrgViewObj.LabelFileCreatedOn = ClassObjects.ResourceStrManager.GetString("SCANPROGRESS_LABEL_FILECREATEDON", Strings.AppLanguage);
            }
            catch (Exception ex)
            {
                m_LogObj.LogError(CLASS_NAME, "InitializeControlsFromResource", ex);
            }
        }

        #endregion
    }
}
