using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// What every item ID holds: the folder of the item and the item's own identifier.
    /// </summary>
    [Serializable]
    public class GenericItemID
    {
        public FolderID m_objFolderID;
        public string m_strGenericID;

        /// <summary>
        /// The folder's unique ID joined to the item's identifier with an underscore.
        /// </summary>
        public string GetUniqueID()
        {
            return m_objFolderID.GetUniqueFolderID() + "_" + m_strGenericID;
        }
    }
}
