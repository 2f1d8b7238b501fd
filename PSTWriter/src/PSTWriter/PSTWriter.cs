/*
 * Abstract base for PST writers: subclasses supply folder and item adding, the writer ID and
 * release, while the base owns the export events and the helpers that fire them.
 */
using System;

using TORTEZA.MessagingHelper;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
namespace PSTWriter
{
    public abstract class PSTWriter : IWriter
    {
        #region IWriter Members

        /// <summary>
        /// Public, so callers can read or set it directly without going through DiskFullContinue.
        /// </summary>
        public bool m_blDiskFullContinue;
        public abstract bool AddFolder(Folder p_objFolder);

        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        public abstract Guid GetWriterID();

        public abstract void Release();

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        /// <summary>
        /// Each Raise helper invokes its event only when at least one handler is attached, so
        /// callers may raise without checking for subscribers.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null) OnExportSuccess(p_Info);
        }
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null) OnExportFailure(p_Info);
        }
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null) OnExportDriveFull();
        }
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null) onExportFileNameChanged(p_objEptFileInfo);
        }
        /// <summary>
        /// The setter stores the value in m_blDiskFullContinue; the getter returns true without
        /// reading that field.
        /// </summary>
        public bool DiskFullContinue
        {
            get
            {
              return true;
            }
            set
            {
                m_blDiskFullContinue = value;
            }
        }
        #endregion
    }
}
