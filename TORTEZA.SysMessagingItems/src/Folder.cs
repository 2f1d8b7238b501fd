/*
 * Serializable data holder for a mailbox folder's name, parent reference, path, identifier and
 * type, filled through either constructor.
 */
using System;

namespace TORTEZA.SysMessagingItems
{
	[Serializable]
	public class Folder
	{
		public string m_strMailboxName;
		public string m_strFolderName;
		public string m_parentFolderID;
		public string m_folderPath;
		public FolderID m_objFolderID;
		public FolderType m_FolderType;

		/// <summary>
		/// Only the three string names become empty; the path and identifier stay null, and the
		/// type keeps its default.
		/// </summary>
		public Folder()
		{
			m_strMailboxName = string.Empty;
			m_strFolderName = string.Empty;
			m_parentFolderID = string.Empty;
		}

		/// <summary>
		/// The path and type are not set here.
		/// </summary>
		public Folder(FolderID p_objFolderID, string p_strMailboxName,
		              string p_parentFolderID, string p_strFolderName)
		{
			m_objFolderID = p_objFolderID;
			m_strMailboxName = p_strMailboxName;
			m_parentFolderID = p_parentFolderID;
			m_strFolderName = p_strFolderName;
		}
	}
}
