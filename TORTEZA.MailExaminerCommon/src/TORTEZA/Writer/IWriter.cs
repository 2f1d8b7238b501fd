using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    public delegate void ExportSuccess(ItemInfo p_objItemInfo);
    public delegate void ExportFailure(ItemInfo p_objItemInfo);
    public delegate void ExportDriveFull();
    public delegate void ExportFileNameChanged(ExportFileInfo p_objExportFileInfo);

    /// <summary>
    /// A writer of one output format: folders and items go in, one success or failure event
    /// comes out per item.
    /// </summary>
    public interface IWriter
    {
        event ExportSuccess OnExportSuccess;
        event ExportFailure OnExportFailure;
        event ExportDriveFull OnExportDriveFull;
        event ExportFileNameChanged onExportFileNameChanged;

        /// <summary>Whether to go on when the destination drive is full.</summary>
        bool DiskFullContinue { get; set; }

        bool AddFolder(Folder p_objFolder);

        bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        Guid GetWriterID();

        /// <summary>Closes the output; the writer is not used after this.</summary>
        void Release();
    }
}
