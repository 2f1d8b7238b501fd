using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A folder ID that also carries the path of the folder on disk, for the readers that read a
    /// folder of files.
    /// </summary>
    [Serializable]
    public class MessageId : FolderID
    {
        public string m_strFolderPath;
    }
}
