namespace TORTEZA.Writer
{
    /// <summary>The kind of item that an ItemInfo reports.</summary>
    public enum ItemType
    {
        EMAIL,
        CONTACT,
        DISTLIST,
        APPOINTMENT,
        TASK,
        NOTES,
        JOURNAL
    }

    /// <summary>What a writer reports of one item it wrote or failed to write.</summary>
    public class ItemInfo
    {
        public ItemType Type;
        public string Subject;
        public string FolderPath;
        public string ReaderID;
        public string EmlPath;
        public string SavedFilePath;
        public string ExportedEntryID;
        public string MD5;
        public string SHA1;
        public string ErrorMsg;
    }

    /// <summary>A writer went on in a new file.</summary>
    public class ExportFileInfo
    {
    }
}
