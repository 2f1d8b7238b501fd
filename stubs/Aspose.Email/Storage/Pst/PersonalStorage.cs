// Stand-in for Aspose.Email (a commercial library): a store of folders and items saved as plain XML, NOT the Outlook PST format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Inbox,
        Outbox,
        SentItems,
        Drafts,
        Appointments,
        Contacts,
        Tasks,
        Notes,
        Journal
    }

    /// <summary>The store's own settings: its display name and whether a password was set.</summary>
    public class MessageStore
    {
        private readonly PersonalStorage m_storage;

        internal MessageStore(PersonalStorage p_storage)
        {
            m_storage = p_storage;
        }

        internal string DisplayName { get; set; }

        internal bool HasPassword { get; set; }

        public void ChangeDisplayName(string p_displayName)
        {
            DisplayName = p_displayName;
            m_storage.Save();
        }

        /// <summary>Only the fact that a password was set is kept; the file is not encrypted.</summary>
        public void ChangePassword(string p_password)
        {
            HasPassword = !string.IsNullOrEmpty(p_password);
            m_storage.Save();
        }
    }

    public class FolderInfoCollection : IEnumerable<FolderInfo>
    {
        private readonly List<FolderInfo> m_folders;

        internal FolderInfoCollection(List<FolderInfo> p_folders)
        {
            m_folders = p_folders;
        }

        public IEnumerator<FolderInfo> GetEnumerator()
        {
            return m_folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_folders.GetEnumerator();
        }
    }

    /// <summary>A folder of the store: its sub-folders and the items added to it.</summary>
    public class FolderInfo
    {
        private readonly PersonalStorage m_storage;
        private readonly List<FolderInfo> m_subFolders = new List<FolderInfo>();
        private readonly List<KeyValuePair<string, XElement>> m_items = new List<KeyValuePair<string, XElement>>();

        internal FolderInfo(PersonalStorage p_storage, string p_displayName, string p_containerClass)
        {
            m_storage = p_storage;
            DisplayName = p_displayName;
            ContainerClass = p_containerClass;
        }

        public string DisplayName { get; private set; }

        public string ContainerClass { get; private set; }

        public FolderInfo AddSubFolder(string p_name)
        {
            return AddSubFolder(p_name, null);
        }

        /// <summary>Raises InvalidOperationException when a sub-folder of that name exists.</summary>
        public FolderInfo AddSubFolder(string p_name, string p_containerClass)
        {
            if (GetSubFolder(p_name) != null)
                throw new InvalidOperationException("The folder " + DisplayName + " already holds a folder named " + p_name + ".");
            FolderInfo l_folder = new FolderInfo(m_storage, p_name, p_containerClass);
            m_subFolders.Add(l_folder);
            m_storage.Save();
            return l_folder;
        }

        /// <summary>The sub-folder of that name (case is not significant), or null.</summary>
        public FolderInfo GetSubFolder(string p_name)
        {
            return m_subFolders.FirstOrDefault(f => string.Equals(f.DisplayName, p_name, StringComparison.OrdinalIgnoreCase));
        }

        public FolderInfoCollection GetSubFolders()
        {
            return new FolderInfoCollection(m_subFolders);
        }

        public void ChangeContainerClass(string p_containerClass)
        {
            ContainerClass = p_containerClass;
            m_storage.Save();
        }

        /// <summary>Adds the message and returns its entry id (base64).</summary>
        public string AddMessage(MapiMessage p_message)
        {
            return AddItem(p_message);
        }

        /// <summary>Adds the item and returns its entry id (base64).</summary>
        public string AddMapiMessageItem(IMapiMessageItem p_item)
        {
            return AddItem((MapiMessageItemBase)p_item);
        }

        private string AddItem(MapiMessageItemBase p_item)
        {
            if (p_item == null)
                throw new ArgumentNullException("p_item");
            string l_entryId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            m_items.Add(new KeyValuePair<string, XElement>(l_entryId, p_item.ToXml()));
            m_storage.Save();
            return l_entryId;
        }

        internal XElement ToXml()
        {
            XElement l_folder = new XElement("Folder", new XAttribute("name", MapiMessageItemBase.Clean(DisplayName) ?? ""),
                ContainerClass == null ? null : new XAttribute("containerClass", ContainerClass));
            foreach (KeyValuePair<string, XElement> l_item in m_items)
            {
                XElement l_copy = new XElement(l_item.Value);
                l_copy.SetAttributeValue("entryId", l_item.Key);
                l_folder.Add(l_copy);
            }
            foreach (FolderInfo l_subFolder in m_subFolders)
                l_folder.Add(l_subFolder.ToXml());
            return l_folder;
        }

        internal static FolderInfo FromXml(PersonalStorage p_storage, XElement p_folder)
        {
            FolderInfo l_folder = new FolderInfo(p_storage, (string)p_folder.Attribute("name"), (string)p_folder.Attribute("containerClass"));
            foreach (XElement l_item in p_folder.Elements("Item"))
                l_folder.m_items.Add(new KeyValuePair<string, XElement>((string)l_item.Attribute("entryId"), l_item));
            foreach (XElement l_subFolder in p_folder.Elements("Folder"))
                l_folder.m_subFolders.Add(FromXml(p_storage, l_subFolder));
            return l_folder;
        }
    }

    /// <summary>
    /// A store of folders and items kept in one file. The file is plain XML (see the comment at
    /// its top), not the Outlook PST format. Every change is written to the file at once.
    /// </summary>
    public class PersonalStorage : IDisposable
    {
        private const string c_notice = " Written by the project's Aspose.Email stand-in: plain XML listing folders and items. This is NOT the Outlook PST format. ";
        private readonly string m_filePath;
        private readonly MessageStore m_store;
        private FolderInfo m_rootFolder;

        private PersonalStorage(string p_filePath)
        {
            m_filePath = p_filePath;
            m_store = new MessageStore(this);
        }

        public FolderInfo RootFolder
        {
            get { return m_rootFolder; }
        }

        public MessageStore Store
        {
            get { return m_store; }
        }

        /// <summary>Makes a new, empty store file at the path (replacing any file there).</summary>
        public static PersonalStorage Create(string p_filePath, FileFormatVersion p_version)
        {
            // The version argument is ignored here and the file is always the same XML; in
            // Aspose.Email this argument chooses the PST format version the new file is written
            // in.
            PersonalStorage l_storage = new PersonalStorage(p_filePath);
            l_storage.m_rootFolder = new FolderInfo(l_storage, "", null);
            l_storage.Save();
            return l_storage;
        }

        /// <summary>Opens a store file that Create made.</summary>
        public static PersonalStorage FromFile(string p_filePath)
        {
            // A PST file written by Outlook or by Aspose.Email is not XML, so loading it here
            // fails, whereas Aspose.Email's FromFile opens such PST files.
            XElement l_root = XDocument.Load(p_filePath).Root;
            if (l_root.Name != "PersonalStorage")
                throw new InvalidDataException(p_filePath + " is not a store file of the Aspose.Email stand-in.");
            PersonalStorage l_storage = new PersonalStorage(p_filePath);
            l_storage.m_store.DisplayName = (string)l_root.Attribute("displayName");
            l_storage.m_store.HasPassword = (string)l_root.Attribute("passwordSet") == "true";
            l_storage.m_rootFolder = FolderInfo.FromXml(l_storage, l_root.Element("Folder"));
            return l_storage;
        }

        /// <summary>The standard folder of that kind under the root, made when missing.</summary>
        public FolderInfo CreatePredefinedFolder(string p_name, StandardIpmFolder p_kind)
        {
            FolderInfo l_folder = m_rootFolder.GetSubFolder(p_name);
            if (l_folder != null)
                return l_folder;
            string l_containerClass;
            switch (p_kind)
            {
                case StandardIpmFolder.Appointments: l_containerClass = "IPF.Appointment"; break;
                case StandardIpmFolder.Contacts: l_containerClass = "IPF.Contact"; break;
                case StandardIpmFolder.Tasks: l_containerClass = "IPF.Task"; break;
                case StandardIpmFolder.Notes: l_containerClass = "IPF.StickyNote"; break;
                case StandardIpmFolder.Journal: l_containerClass = "IPF.Journal"; break;
                default: l_containerClass = "IPF.Note"; break;
            }
            return m_rootFolder.AddSubFolder(p_name, l_containerClass);
        }

        internal void Save()
        {
            if (m_rootFolder == null)
                return;
            XDocument l_document = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XComment(c_notice),
                new XElement("PersonalStorage",
                    new XAttribute("format", "stand-in XML, not PST"),
                    m_store.DisplayName == null ? null : new XAttribute("displayName", m_store.DisplayName),
                    m_store.HasPassword ? new XAttribute("passwordSet", "true") : null,
                    m_rootFolder.ToXml()));
            using (XmlWriter l_writer = XmlWriter.Create(m_filePath, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                l_document.Save(l_writer);
        }

        public void Dispose()
        {
            // Dispose here only writes the XML file once more, since no file stays open between
            // saves; in Aspose.Email, Dispose releases the open PST file.
            Save();
        }
    }
}
