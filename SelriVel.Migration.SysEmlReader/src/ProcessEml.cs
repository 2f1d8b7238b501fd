/*
 * Reads one EML file through a Chilkat.Email object and copies its headers, bodies, recipients and
 * attachments into a Mail object. LoadEml must be called first, because it creates the Chilkat
 * object and records the temp store path that every later step reads. GetMime and ReadEmlProperty
 * work only on that loaded message. ReadEmlProperty fills the simple fields, then calls private
 * helpers in a fixed order: they save regular attachments into the temp store, save inline related
 * items into its Temp subfolder while pointing cid references in the plain text body at those
 * files, and join the Bcc, To and Cc addresses. The loading and reading methods catch and log
 * their own exceptions, so callers see failure only as false, null or a partly filled Mail.
 */
using System;
using System.Collections;
using System.IO;
using TORTEZA.SysMessagingItems;
using log4net;
namespace SelriVel.Migration.SysEmlReader
{
    public class ProcessEml
    {
        string m_strEmlPath;
        string m_strFolderPath;
        /// <summary>
        /// One logger shared by every instance, created once in the static constructor.
        /// </summary>
        public static ILog m_objLogFile;
        /// <summary>
        /// Holds the message parsed by the latest LoadEml call. Every reading method returns early
        /// or does nothing while it is null.
        /// </summary>
        private Chilkat.Email m_objChilkat;
        /// <summary>
        /// Set by LoadEml. Regular attachments are written straight into this folder and inline
        /// related items into its Temp subfolder.
        /// </summary>
        public string m_TempStorePath;

        static ProcessEml()
        {
            m_objLogFile = LogManager.GetLogger("ProcessEml class");
        }

        public ProcessEml()
        {
            m_strEmlPath = null;
            m_strFolderPath = null;
            m_objChilkat = null;            
            m_TempStorePath = null;
            // This message is written before XmlConfigurator.Configure runs on the next line, so
            // it goes out under whatever log4net configuration was already in place.
            m_objLogFile.Info("ProcessEml");
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// To Read the Eml File
        /// </summary>
        /// <param name="p_strEmlPath">Path of the EML File</param>       
        /// <param name="p_tempStorePath">Temp Preference Path</param>
        /// <returns>True - Eml File is Loaded Successfully
        ///          False - While Loading Eml File Error Occured
        /// </returns>
        public bool LoadEml(string p_strEmlPath, string p_tempStorePath)
        {
            // Stays false unless the path is non-empty, the file exists and Chilkat reports a
            // successful load.
            bool blnVal = false;
            try
            {
                m_TempStorePath = p_tempStorePath;
                // The Chilkat object is replaced before the path is checked. After a call with an
                // empty or missing path, the reader holds a new empty email rather than the
                // previously loaded one.
                m_objChilkat = new Chilkat.Email();
                if (!string.IsNullOrEmpty(p_strEmlPath))
                {
                    m_strFolderPath = Path.GetDirectoryName(p_strEmlPath);
                    m_strEmlPath = p_strEmlPath;
                    if (File.Exists(p_strEmlPath))
                    {
                        // True means the file existed and LoadEml reported success.
                        blnVal = m_objChilkat.LoadEml(p_strEmlPath);

                    }
                    else
                    {
                        // A missing file is logged at Info level only, and the method returns
                        // false.
                        m_objLogFile.Info("FileNotFound");

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is logged together with the path, and the method
                // returns false.
                m_objLogFile.Info("-------------Error in Load Eml  ---------------");
                m_objLogFile.Error("Emlreader dll ->ProcessEml class -> LoadEml() : " + ex.Message);
                m_objLogFile.Info("EML PATH" + p_strEmlPath);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
            return blnVal;

        }

        public string GetMime()
        {
            string strMimeContent = null;
            try
            {
                // Before any LoadEml call the Chilkat object is null and the method returns null.
                if (m_objChilkat != null)
                    strMimeContent = m_objChilkat.GetMime();

            }
            catch (Exception ex)
            {

                m_objLogFile.Error("ProcessEml class -> GetMime() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
            return strMimeContent;
        }

        /// <summary>
        /// To Read Eml File Property
        /// </summary>
        /// <returns>Mail Object</returns>
        public Mail ReadEmlProperty()
        {
            // A new Mail is always returned, even when nothing could be read.
            Mail objMail = null;
            objMail = new Mail();
            try
            {

                // Without a prior LoadEml the returned Mail has no fields set and its Attachments
                // list is never created.
                if (m_objChilkat != null && objMail != null)
                {
                    // This inner try keeps a failure on any header field from stopping the
                    // attachment and recipient steps that follow.
                    try
                    {
                        objMail.Subject = m_objChilkat.Subject;
                        // Body is filled only when the message has a plain text part.
                        // ShowInlineImages later rewrites this same Body.
                        bool isPlaintext = Convert.ToBoolean(m_objChilkat.HasPlainTextBody());
                        if (isPlaintext)
                            objMail.Body = m_objChilkat.Body;
                        objMail.SenderName = m_objChilkat.FromName;
                        objMail.SenderEmailAddress = m_objChilkat.FromAddress;

                        bool isHtml = Convert.ToBoolean(m_objChilkat.HasHtmlBody());
                        if (isHtml)
                            objMail.HTMLBody = m_objChilkat.GetHtmlBody();
                        objMail.Size = m_objChilkat.Size;
                        // getAttachmentItems assigns the same count again.
                        objMail.AttachmentCount = m_objChilkat.NumAttachments;
                        // Both SentOn and ReceivedDateTime take the one LocalDate value, and Sent
                        // is always set true.
                        objMail.SentOn = m_objChilkat.LocalDate;
                        objMail.ReceivedDateTime = m_objChilkat.LocalDate;
                        objMail.Sent = true;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error("ProcessEml class -> ReadEMLProperty() : " + ex.Message);
                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                    }

                    // The list must exist before the helpers run, since both attachment helpers
                    // add to it.
                    objMail.Attachments = new ArrayList();
                    // Regular attachments are added to the list first and inline related items
                    // after them, so inline entries always follow the regular ones.
                    getAttachmentItems(ref objMail);
                    getInlineAttachmentItems(ref objMail);
                    getBCCDetails(ref objMail);
                    getToDetails(ref objMail);
                    getCCDetails(ref objMail);


                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ProcessEml class -> ReadEMLProperty() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);


            }
            return objMail;
        }

        /// <summary>
        /// To Read the Inline Attachments in Eml File
        /// </summary>
        /// <param name="objMail">Mail Object</param>
        private void getInlineAttachmentItems(ref Mail f_objMail)
        {
            int intNumRelatedItems;
            string strContentID, strImgFileName, strAttachName;
            string strDestPath;
            try
            {
                // Related items are the parts Chilkat groups with the HTML body, typically inline
                // images, and are handled separately from NumAttachments.
                intNumRelatedItems = m_objChilkat.NumRelatedItems;
                strContentID = string.Empty;
                strImgFileName = string.Empty;
                strAttachName = string.Empty;
                strDestPath = m_TempStorePath;
                // The trailing separator lets ShowInlineImages join the folder and file name by
                // plain concatenation. For example, a store "S" gives "S\Temp\".
                strDestPath += "\\Temp\\";

                if (intNumRelatedItems > 0)
                {

                    for (int intCount = 0; intCount <= intNumRelatedItems - 1; intCount++)
                    {
                        try
                        {
                            // Folder and drive parts are stripped before saving so the item is
                            // written directly inside strDestPath under its leaf name.
                            string strRelatedName = m_objChilkat.GetRelatedFilename(intCount);
                            string strRelatedLeaf = GetLeafName(strRelatedName);
                            if (strRelatedLeaf != strRelatedName)
                                m_objChilkat.SetRelatedFilename(intCount, strRelatedLeaf);
                            m_objChilkat.SaveRelatedItem(intCount, strDestPath);
                            // The name is read back after saving, so it matches the file actually
                            // written.
                            strAttachName = m_objChilkat.GetRelatedFilename(intCount);
                            strContentID = m_objChilkat.GetRelatedContentID(intCount);


                            if (strContentID != null)
                            {
                                ShowInlineImages(strContentID, strAttachName, ref f_objMail, strDestPath);
                            }

                            //attachment add
                            string strAttchFileName = string.Empty;
                            strAttchFileName = m_objChilkat.GetRelatedFilename(intCount);
                            byte[] bytData = m_objChilkat.GetRelatedData(intCount);
                            string strContentId = m_objChilkat.GetRelatedContentID(intCount);
                            // Combine adds no extra separator here, because strDestPath already
                            // ends with one.
                            string strSaveAttachment = Path.Combine(strDestPath, m_objChilkat.GetRelatedFilename(intCount));
                            Attachment objAttachment = new Attachment();
                            if (!string.IsNullOrEmpty(strAttchFileName))
                                objAttachment.FileName = strAttchFileName;
                            if (!string.IsNullOrEmpty(strContentId))
                            {
                                objAttachment.ContentID = strContentId;
                            }
                            if (bytData != null && bytData.Length > 0)
                                objAttachment.AsArray = bytData;
                            if (!string.IsNullOrEmpty(strSaveAttachment))
                                objAttachment.Attachment_Path = strSaveAttachment;
                            // FileSize is left unset for an empty data array.
                            if (bytData.Length > 0)
                                objAttachment.FileSize = bytData.Length;
                            // Only the saved file path is passed to AttachmentID, and the four
                            // other parts are empty strings.
                            objAttachment.Attachment_ID = new AttachmentID(string.Empty, string.Empty, string.Empty, string.Empty, strSaveAttachment);
                            objAttachment.Extension = Path.GetExtension(strSaveAttachment);
                            // Every related item is marked hidden whether or not it has a content
                            // ID, unlike getAttachmentItems, which hides only items that carry
                            // one.
                            objAttachment.Hidden = true;
                            f_objMail.Attachments.Add(objAttachment);





                        }
                        catch (Exception ex)
                        {
                            // A failure on one related item is logged and the loop moves on to the
                            // next index.
                            m_objLogFile.Error("ProcessEml class -> getInlineAttachmentItems() : " + ex.Message);

                        }


                    }

                }






            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ProcessEml class -> getInlineAttachmentItems() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }


        /// <summary>
        /// To Add file to attachment
        /// </summary>
        /// <param name="p_strContentID">Eml File's Content ID</param>
        /// <param name="p_strAttchName">Attachment Filename</param>
        /// <param name="p_MailObj">MailObject</param>
        /// <param name="p_DestPath">File's Save Path</param>
        private void ShowInlineImages(string p_strContentID, string p_strAttchName, ref Mail p_MailObj, string p_DestPath)
        {
            try
            {
                // No separator is inserted, so p_DestPath must end with one. For example,
                // "S\Temp\" plus "img.png" gives "S\Temp\img.png".
                string strSrcPath = p_DestPath + p_strAttchName;
                // Every "cid:" reference to this content ID in the plain text body is replaced
                // with the saved file path. If Body is null, the exception is caught and logged
                // below.
                if (p_MailObj.Body.Contains("cid:" + p_strContentID))
                    p_MailObj.Body = p_MailObj.Body.Replace("cid:" + p_strContentID, strSrcPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ProcessEml class -> ShowInlineImages() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// To Get CC Details from to the Eml File
        /// </summary>
        /// <param name="objMail">Mail Object</param>
        private void getCCDetails(ref Mail f_objMail)
        {
            int intNumCC = 0;
            string strCC = null;
            // Without a loaded message or a Mail object, CC is left untouched.
            if (f_objMail != null && m_objChilkat != null)
            {
                intNumCC = m_objChilkat.NumCC;
                try
                {
                    for (int intIndex = 0; intIndex < intNumCC; intIndex++)
                    {
                        try
                        {
                            // Concatenating onto the initial null yields just the address text, so
                            // two addresses A and B give "A;B;" with a trailing semicolon.
                            strCC += m_objChilkat.GetCcAddr(intIndex) + ";";
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("ProcessEml class -> getCCDetails() cc address array : " + ex.Message);
                            m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

                        }

                    }
                    // With zero Cc addresses, strCC stays null and CC is set to null rather than
                    // an empty string.
                    f_objMail.CC = strCC;
                }
                catch (Exception ex)
                {


                    m_objLogFile.Error("ProcessEml class -> getCCDetails() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }

            }
        }

        /// <summary>
        /// To Get To Details from the Eml File
        /// </summary>
        /// <param name="objMail">Mail Object</param>
        private void getToDetails(ref Mail f_objMail)
        {
            string strToAddress = null;
            int intNumTo = 0;
            if (f_objMail != null && m_objChilkat != null)
            {
                try
                {
                    intNumTo = m_objChilkat.NumTo;

                    for (int intIndex = 0; intIndex < intNumTo; intIndex++)
                    {
                        try
                        {
                            // A failing index is logged and skipped, so the joined string holds
                            // only the addresses that could be read, for example "A;C;" if index 1
                            // fails.
                            strToAddress += m_objChilkat.GetToAddr(intIndex) + ";";

                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("ProcessEml class ->  getToDetails()for loop : " + ex.Message);
                            m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

                        }
                    }
                    // To is null when the message has no To addresses.
                    f_objMail.To = strToAddress;
                }
                catch (Exception ex)
                {


                    m_objLogFile.Error("ProcessEml class ->  getToDetails() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

                }
            }
        }

        /// <summary>
        /// To Get BCC Details from the Eml File
        /// </summary>
        /// <param name="objMail">Mail Object</param>
        private void getBCCDetails(ref Mail f_objMail)
        {
            int intNumBcc = 0;
            string strBCC = null;
            try
            {
                if (f_objMail != null && m_objChilkat != null)
                {
                    intNumBcc = m_objChilkat.NumBcc;
                    for (int intIndex = 0; intIndex < intNumBcc; intIndex++)
                    {
                        try
                        {
                            try
                            {
                                // Addresses are joined the same way as To and Cc, each followed by
                                // ";".
                                strBCC += m_objChilkat.GetBccAddr(intIndex) + ";";

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error("ProcessEml class -> getBCCDetails() bcc addr array " + ex.Message);
                                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                            }

                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error("ProcessEml class -> ReadEMLProperty()  : " + ex.Message);
                            m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);


                        }
                    }
                    // BCC is null when the message has no Bcc addresses.
                    f_objMail.BCC = strBCC;
                }

            }
            catch (Exception ex)
            {

                m_objLogFile.Error("ProcessEml class -> ReadEMLProperty() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);

            }
        }

        /// <summary>
        /// To Get Attchment Details from Eml File
        /// </summary>
        /// <param name="objMail">Mail Object</param>
        private void getAttachmentItems(ref Mail f_objMail)
        {
            int intNumAttachments = 0;

            try
            {
                if (f_objMail != null && m_objChilkat != null)
                {
                    intNumAttachments = m_objChilkat.NumAttachments;
                    // This overwrites the AttachmentCount set in ReadEmlProperty with the same
                    // Chilkat value.
                    f_objMail.AttachmentCount = intNumAttachments;
                    // All names are reduced to leaf names before SaveAllAttachments, so every file
                    // lands directly in m_TempStorePath. For example, "C:a.txt" is saved as
                    // "a.txt".
                    for (int intIndex = 0; intIndex < intNumAttachments; intIndex++)
                    {
                        string strName = m_objChilkat.GetAttachmentFilename(intIndex);
                        string strLeaf = GetLeafName(strName);
                        if (strLeaf != strName)
                            m_objChilkat.SetAttachmentFilename(intIndex, strLeaf);
                    }
                    // Files are saved before the list is built, so each Attachment_Path below
                    // points to a file already on disk.
                    m_objChilkat.SaveAllAttachments(m_TempStorePath);
                    // This loop has no per-item try, so an exception stops it at that item.
                    // Attachments already added stay in the list, and the outer catch logs the
                    // error.
                    for (int intCount = 0; intCount < intNumAttachments; intCount++)
                    {

                        string strAttchFileName = string.Empty;
                        // This reads the leaf name set by the rename loop above.
                        strAttchFileName = m_objChilkat.GetAttachmentFilename(intCount);
                        byte[] bytData = m_objChilkat.GetAttachmentData(intCount);
                        string strContentId = m_objChilkat.GetAttachmentContentID(intCount);
                        string strSaveAttachment = Path.Combine(m_TempStorePath, m_objChilkat.GetAttachmentFilename(intCount));
                        Attachment objAttachment = new Attachment();
                        if (!string.IsNullOrEmpty(strAttchFileName))
                            objAttachment.FileName = strAttchFileName;
                        if (!string.IsNullOrEmpty(strContentId))
                            objAttachment.ContentID = strContentId;
                        if (bytData != null && bytData.Length > 0)
                            objAttachment.AsArray = bytData;
                        if (!string.IsNullOrEmpty(strSaveAttachment))
                            objAttachment.Attachment_Path = strSaveAttachment;
                        // An attachment with a content ID is treated as referenced from the body
                        // and hidden, and one without is shown.
                        if (string.IsNullOrEmpty(strContentId))
                            objAttachment.Hidden = false;
                        else
                            objAttachment.Hidden = true;
                        if (bytData != null && bytData.Length > 0)
                            objAttachment.FileSize = bytData.Length;
                        // As with the inline items, only the saved path is passed to AttachmentID.
                        objAttachment.Attachment_ID = new AttachmentID(string.Empty, string.Empty, string.Empty, string.Empty, strSaveAttachment);
                        objAttachment.Extension = Path.GetExtension(strSaveAttachment);
                        f_objMail.Attachments.Add(objAttachment);

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ProcessEml class -> getAttachmentItems() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the file name part of a name, without any folder or drive part
        /// </summary>
        private static string GetLeafName(string p_strName)
        {
            // Null and empty names are returned unchanged, so SetAttachmentFilename is never
            // called for them, because they compare equal to themselves.
            if (string.IsNullOrEmpty(p_strName))
                return p_strName;
            // Treating ':' as a separator also strips drive prefixes. For example, "C:\dir\a.txt"
            // gives "a.txt" and "C:a.txt" gives "a.txt".
            int intPos = p_strName.LastIndexOfAny(new char[] { '\\', '/', ':' });
            string strLeaf = intPos >= 0 ? p_strName.Substring(intPos + 1) : p_strName;
            // A leaf of "." or "..", as in "a/..", becomes "_" so the saved name never refers to
            // the folder itself or its parent.
            if (strLeaf == "." || strLeaf == "..")
                strLeaf = "_";
            return strLeaf;
        }
    }
}
