namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Sent by a reader when it has read all the items of a folder: the folder's ID and how many
    /// items it holds.
    /// </summary>
    public class ClsFolderCompletion
    {
        public object m_objFolderID;
        public uint m_uiFolderItemsCnt;
    }
}
