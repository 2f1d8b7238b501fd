/*
 * Reads Lotus Notes DXL exports, from one file or from every .dxl file in a folder, and turns each
 * mail document into a Mail object raised through eItemFound. GetFolderItems walks the sorted file
 * list and calls ReadDxlFile for each file. ReadDxlFile loads the XML, hands each document element
 * to GetMail, names an .eml path for the mail from an MD5 of file, position and UNID, and reports
 * progress over all the files. GetMail filters documents by form and reads the Notes items through
 * small null-tolerant helpers; an embedded MIME stream then replaces the bodies and fills the
 * headers left empty. The stop flag and the last reported percentage are reset at the start of
 * each GetFolderItems, and eFolderComplition is raised at its end even when files failed or a stop
 * was requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using MimeKit;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace TORTEZA.DXLReaderEngine
{
    /// <summary>
    /// Reads Lotus Notes DXL files (one &lt;document&gt;, or many under &lt;database&gt;) and raises
    /// one Mail for each mail document they hold, then the folder's completion with the count.
    /// </summary>
    public class DXLManager
    {
        #region Delegates and Events

        public delegate void Item_Found(object p_objItem);
        public delegate void Folder_Completion(string p_strFolderPath, int p_iItemCount);

        /// <summary>
        /// Raised once for each mail document, with the Mail as argument. Its m_strEMLFilePath is
        /// already set, but nothing in this class writes a file at that path.
        /// </summary>
        public event Item_Found eItemFound;
        /// <summary>
        /// Raised at the end of GetFolderItems with the path it was given and the total number of
        /// mails raised through eItemFound across all files.
        /// </summary>
        public event Folder_Completion eFolderComplition;
        // The share of the documents read, as a reader's scan reports it.
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage;

        #endregion

        #region Private Variables

        private const string CLASS_NAME = "DXLManager";
        private const string DXL_EXTENSION = ".dxl";
        // Notes forms that hold a mail message; a document without a form is a mail when it has a
        // sender or recipients.
        private static readonly string[] MAIL_FORMS = { "Memo", "Reply", "Reply With History" };
        // Rich text elements whose content is not body text (icons, pictures, paragraph styles).
        private static readonly string[] NON_TEXT_ELEMENTS = { "attachmentref", "picture", "objectref", "pardef", "imagemap", "fonttable" };
        // yyyyMMdd, then optionally Thhmmss,hh and a zone such as -05, +0530 or Z.
        private static readonly Regex DXL_DATE = new Regex(@"^(\d{8})(?:T(\d{6})(?:,(\d{1,2}))?)?(Z|[+-]\d{2}(?:\d{2})?)?$");
        /// <summary>
        /// Group 1 is the display name without its surrounding quotes and spaces, group 2 is
        /// whatever sits between the angle brackets. Input with no trailing &lt;...&gt; part does
        /// not match.
        /// </summary>
        private static readonly Regex NAME_AND_ADDRESS = new Regex(@"^\s*""?(.*?)""?\s*<([^>]*)>\s*$");

        private Logger.ExceptionLogger m_objLogger;
        // Set by StopProcess from another thread; the running scan stops before its next document.
        private volatile bool m_bStopRequested;
        /// <summary>
        /// The last value passed to eGetPercentage, so the event fires only when the integer
        /// percentage actually changes.
        /// </summary>
        private int m_iPercentage;

        #endregion

        #region Constructor

        public DXLManager()
        {
            m_objLogger = new Logger.ExceptionLogger("DXLReaderEngine");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the .dxl files in p_objParams.ShortFolderPath (or that one file), raises eItemFound
        /// for each mail, then eFolderComplition with the path and the number of mails.
        /// </summary>
        public void GetFolderItems(CreateParams p_objParams)
        {
            // Both fields are reset on every call, so a stop requested during an earlier run does
            // not end this one at once, and progress starts again from zero.
            int iItemCount = 0;
            string strFolderPath = p_objParams.ShortFolderPath;
            m_bStopRequested = false;
            m_iPercentage = 0;

            try
            {
                // The temp folder is created only when one is given; without it, Path.Combine("",
                // name) leaves each .eml path as a bare file name.
                if (!string.IsNullOrEmpty(p_objParams.TempStorageFolderPath))
                {
                    Directory.CreateDirectory(p_objParams.TempStorageFolderPath);
                }

                // A missing path, or a single file that is not .dxl, gives an empty list;
                // completion is then raised with a count of 0.
                List<string> lstFiles = GetDxlFiles(strFolderPath);
                foreach (string strFile in lstFiles)
                {
                    if (m_bStopRequested) break;
                    try
                    {
                        // The file's position and the file count feed the overall percentage.
                        // Paths from the list are distinct, so IndexOf returns the loop position.
                        iItemCount += ReadDxlFile(strFile, p_objParams.TempStorageFolderPath, lstFiles.IndexOf(strFile), lstFiles.Count);
                    }
                    catch (Exception ex)
                    {
                        // A file that is not well-formed DXL is passed over; the others still come.
                        m_objLogger.LogError(CLASS_NAME, "GetFolderItems", strFile, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-file try, such as creating the temp folder or
                // listing the files; completion is still raised with the count reached so far.
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", ex);
            }

            if (eFolderComplition != null)
            {
                eFolderComplition(strFolderPath, iItemCount);
            }
        }

        /// <summary>
        /// Ends the running GetFolderItems before its next document: the mails raised so far stay,
        /// and eFolderComplition still comes with their count.
        /// </summary>
        public void StopProcess()
        {
            // The flag is volatile, so the scanning thread sees the write; it is checked before
            // each file and before each document.
            m_bStopRequested = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A file path yields itself when its extension is .dxl in any letter case. A folder yields
        /// its top-level .dxl files only, sorted case-insensitively so that repeated runs read them
        /// in the same order. Any other path yields an empty list.
        /// </summary>
        private static List<string> GetDxlFiles(string p_strPath)
        {
            List<string> lstFiles = new List<string>();

            if (File.Exists(p_strPath))
            {
                if (string.Equals(Path.GetExtension(p_strPath), DXL_EXTENSION, StringComparison.OrdinalIgnoreCase))
                {
                    lstFiles.Add(p_strPath);
                }
            }
            else if (Directory.Exists(p_strPath))
            {
                foreach (string strFile in Directory.GetFiles(p_strPath))
                {
                    if (string.Equals(Path.GetExtension(strFile), DXL_EXTENSION, StringComparison.OrdinalIgnoreCase))
                    {
                        lstFiles.Add(strFile);
                    }
                }
                lstFiles.Sort(StringComparer.OrdinalIgnoreCase);
            }
            return lstFiles;
        }

        /// <summary>
        /// Loads one DXL file and raises eItemFound for each of its mail documents.
        /// </summary>
        private int ReadDxlFile(string p_strFilePath, string p_strTempFolder, int p_iFileIndex, int p_iFileCount)
        {
            XmlDocument objXml = new XmlDocument();
            // Spaces between runs of a paragraph are body text.
            objXml.PreserveWhitespace = true;
            // With DTD processing ignored and no resolver, Load does not try to fetch the
            // referenced DTD.
            XmlReaderSettings objSettings = new XmlReaderSettings();
            // DXL names the Domino DTD by a relative path that is not shipped with the files.
            objSettings.DtdProcessing = DtdProcessing.Ignore;
            objSettings.XmlResolver = null;
            using (XmlReader objReader = XmlReader.Create(p_strFilePath, objSettings))
            {
                objXml.Load(objReader);
            }

            int iDocIndex = 0;
            int iMailCount = 0;
            // Full path plus last write time in ticks: reading the same unchanged file again gives
            // the same key, and so the same .eml names; after the file is rewritten the names
            // change.
            string strFileKey = Path.GetFullPath(p_strFilePath) + "|" + File.GetLastWriteTimeUtc(p_strFilePath).Ticks;

            // Matching on local-name() finds document elements at any depth and under any
            // namespace, so a file rooted at document works the same as one rooted at database.
            XmlNodeList lstDocuments = objXml.SelectNodes("//*[local-name()='document']");
            foreach (XmlElement objDocument in lstDocuments)
            {
                if (m_bStopRequested) break;
                Mail objMail = null;
                try
                {
                    objMail = GetMail(objDocument);
                    if (objMail != null)
                    {
                        XmlElement objNoteInfo = GetChildElement(objDocument, "noteinfo");
                        // The document's index is part of the hashed string, so documents without
                        // a unid, or sharing one, still get distinct .eml names.
                        string strUnid = objNoteInfo == null ? "" : objNoteInfo.GetAttribute("unid");
                        objMail.m_strEMLFilePath = Path.Combine(p_strTempFolder ?? "",
                            GetMD5Hex(strFileKey + "|" + iDocIndex + "|" + strUnid) + ".eml");
                    }
                }
                catch (Exception ex)
                {
                    // A document that fails is logged and passed over. It still counts toward
                    // progress, but not toward the mail count.
                    m_objLogger.LogError(CLASS_NAME, "ReadDxlFile", p_strFilePath + " document " + iDocIndex, ex);
                    objMail = null;
                }
                iDocIndex++;
                // Integer arithmetic over all files. For example, with 4 files, the 3rd of 10
                // documents in the file at index 1 gives (100 + 300/10) / 4 = 32. The last
                // document of the last file gives exactly 100. The loop only runs when there are
                // documents, so Count is never 0 here.
                int iPercentage = (p_iFileIndex * 100 + iDocIndex * 100 / lstDocuments.Count) / p_iFileCount;
                if (iPercentage != m_iPercentage && eGetPercentage != null)
                {
                    m_iPercentage = iPercentage;
                    eGetPercentage(iPercentage);
                }

                if (objMail != null)
                {
                    // Only documents that produced a Mail are counted, and this count becomes the
                    // file's contribution to the folder total.
                    iMailCount++;
                    if (eItemFound != null)
                    {
                        eItemFound(objMail);
                    }
                }
            }
            return iMailCount;
        }

        /// <summary>
        /// Builds a Mail from a mail document's items; null for documents that are not mails.
        /// </summary>
        private Mail GetMail(XmlElement p_objDocument)
        {
            // Only direct item children of the document are read; items nested deeper are ignored.
            List<XmlElement> lstItems = new List<XmlElement>();
            foreach (XmlNode objNode in p_objDocument.ChildNodes)
            {
                if (objNode is XmlElement && objNode.LocalName == "item")
                {
                    lstItems.Add((XmlElement)objNode);
                }
            }

            // The Form item wins over the document's form attribute. A named form must be one of
            // MAIL_FORMS, compared trimmed and case-insensitively. A document with no form at all
            // qualifies only if it has a From or a SendTo item.
            string strForm = GetItemText(lstItems, "Form");
            if (string.IsNullOrEmpty(strForm))
            {
                strForm = p_objDocument.GetAttribute("form");
            }
            if (!string.IsNullOrEmpty(strForm))
            {
                if (Array.FindIndex(MAIL_FORMS, f => string.Equals(f, strForm.Trim(), StringComparison.OrdinalIgnoreCase)) < 0)
                {
                    return null;
                }
            }
            else if (FindItem(lstItems, "From") == null && FindItem(lstItems, "SendTo") == null)
            {
                return null;
            }

            Mail objMail = new Mail();
            objMail.m_objIPMClassType = IPMClassType.IPM_Note;
            objMail.Attachments = new ArrayList();

            // INetFrom is preferred when it has a value; otherwise the From item is split by
            // SplitNameAndAddress.
            string strFrom = GetItemText(lstItems, "INetFrom");
            if (string.IsNullOrEmpty(strFrom))
            {
                strFrom = GetItemText(lstItems, "From");
            }
            string strName, strAddress;
            SplitNameAndAddress(strFrom, out strName, out strAddress);
            objMail.SenderName = strName;
            objMail.SenderEmailAddress = strAddress;

            objMail.To = GetRecipients(lstItems, "SendTo");
            objMail.CC = GetRecipients(lstItems, "CopyTo");
            objMail.BCC = GetRecipients(lstItems, "BlindCopyTo");
            objMail.Subject = GetItemText(lstItems, "Subject");

            // GetChildElement and GetElementText pass null through, so a missing noteinfo or
            // created element simply gives a null date.
            DateTime? dtCreated = ParseDxlDate(GetElementText(GetChildElement(GetChildElement(p_objDocument, "noteinfo"), "created")));
            DateTime? dtPosted = ParseDxlDate(GetItemText(lstItems, "PostedDate"));
            DateTime? dtDelivered = ParseDxlDate(GetItemText(lstItems, "DeliveredDate"));
            // Fallback chain: CreationTime is created, else PostedDate, else MinValue. SentOn is
            // PostedDate, else CreationTime. ReceivedDateTime is DeliveredDate, else SentOn. With
            // only DeliveredDate present, CreationTime and SentOn stay MinValue and
            // ReceivedDateTime is the delivered date, until SetFromMime may replace both SentOn
            // and ReceivedDateTime.
            objMail.CreationTime = dtCreated ?? dtPosted ?? DateTime.MinValue;
            objMail.SentOn = dtPosted ?? objMail.CreationTime;
            objMail.ReceivedDateTime = dtDelivered ?? objMail.SentOn;

            XmlElement objBody = FindItem(lstItems, "Body");
            if (objBody != null)
            {
                XmlElement objRichText = GetChildElement(objBody, "richtext");
                // Rich text is flattened by GetRichText and trailing line breaks are trimmed. A
                // plain Body item gives its values joined with ", ".
                objMail.Body = objRichText != null ? GetRichText(objRichText).TrimEnd() : GetItemText(lstItems, "Body");
            }

            foreach (XmlElement objItem in lstItems)
            {
                // Each $FILE item holds one attached file, base64-encoded in filedata. Missing
                // filedata decodes from "" to an empty byte array.
                if (string.Equals(objItem.GetAttribute("name"), "$FILE", StringComparison.OrdinalIgnoreCase))
                {
                    XmlElement objFile = GetChildElement(GetChildElement(objItem, "object"), "file");
                    if (objFile != null)
                    {
                        string strData = GetElementText(GetChildElement(objFile, "filedata"));
                        AddAttachment(objMail, objFile.GetAttribute("name"), Convert.FromBase64String(strData ?? ""));
                    }
                }
            }

            // The MIME element is searched anywhere below the document, not only among its items.
            XmlNode objMime = p_objDocument.SelectSingleNode(".//*[local-name()='mime']");
            if (objMime != null)
            {
                // SetFromMime overwrites Body and HTMLBody, and appends its attachments after
                // those taken from $FILE items.
                SetFromMime(objMail, objMime.InnerText);
            }

            // Size is the UTF-8 byte count of both bodies plus every attachment's byte length. For
            // example, a 6-byte body with no HTML and one 100-byte attachment gives 106.
            int iSize = Encoding.UTF8.GetByteCount(objMail.Body ?? "") + Encoding.UTF8.GetByteCount(objMail.HTMLBody ?? "");
            foreach (Attachment objAttachment in objMail.Attachments)
            {
                iSize += objAttachment.FileSize;
            }
            objMail.Size = iSize;
            objMail.AttachmentCount = objMail.Attachments.Count;
            return objMail;
        }

        /// <summary>
        /// Takes the body, HTML body and attachments from the document's MIME stream, and the
        /// headers that the items left empty.
        /// </summary>
        private static void SetFromMime(Mail p_objMail, string p_strMime)
        {
            // Leading whitespace from the XML layout is removed, so the stream starts with the
            // header block.
            MimeMessage objMessage = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(p_strMime.TrimStart())));

            // The sender is taken from the MIME From header only when the items gave neither a
            // name nor an address, and only its first mailbox is used.
            if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress) && string.IsNullOrEmpty(p_objMail.SenderName))
            {
                foreach (MailboxAddress objFrom in objMessage.From.Mailboxes)
                {
                    p_objMail.SenderName = objFrom.Name;
                    p_objMail.SenderEmailAddress = objFrom.Address;
                    break;
                }
            }
            if (string.IsNullOrEmpty(p_objMail.To)) p_objMail.To = JoinAddresses(objMessage.To);
            if (string.IsNullOrEmpty(p_objMail.CC)) p_objMail.CC = JoinAddresses(objMessage.Cc);
            if (string.IsNullOrEmpty(p_objMail.BCC)) p_objMail.BCC = JoinAddresses(objMessage.Bcc);
            if (string.IsNullOrEmpty(p_objMail.Subject)) p_objMail.Subject = objMessage.Subject;
            // The MIME Date is used only when no Notes date set SentOn. It then also replaces
            // ReceivedDateTime, including a DeliveredDate value.
            if (p_objMail.SentOn == DateTime.MinValue && objMessage.Date != DateTimeOffset.MinValue)
            {
                p_objMail.SentOn = objMessage.Date.LocalDateTime;
                p_objMail.ReceivedDateTime = p_objMail.SentOn;
            }

            // These replace the item values unconditionally; MimeKit returns null when the message
            // has no matching text or HTML part.
            p_objMail.Body = objMessage.TextBody;
            p_objMail.HTMLBody = objMessage.HtmlBody;

            foreach (MimeEntity objEntity in objMessage.Attachments)
            {
                using (MemoryStream objStream = new MemoryStream())
                {
                    // A MimePart is stored as its decoded content. An attached message
                    // (MessagePart) is stored as the whole serialized message, named from its
                    // disposition or "message.eml".
                    if (objEntity is MimePart)
                    {
                        ((MimePart)objEntity).Content.DecodeTo(objStream);
                        AddAttachment(p_objMail, ((MimePart)objEntity).FileName, objStream.ToArray());
                    }
                    else if (objEntity is MessagePart)
                    {
                        ((MessagePart)objEntity).Message.WriteTo(objStream);
                        string strName = objEntity.ContentDisposition != null ? objEntity.ContentDisposition.FileName : null;
                        AddAttachment(p_objMail, strName ?? "message.eml", objStream.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// The same name fills all three name fields, and a null name gives an empty extension.
        /// FileSize comes from the data length, so the data must not be null.
        /// </summary>
        private static void AddAttachment(Mail p_objMail, string p_strFileName, byte[] p_arrData)
        {
            Attachment objAttachment = new Attachment();
            objAttachment.FileName = p_strFileName;
            objAttachment.DisplayName = p_strFileName;
            objAttachment.FileNameLong = p_strFileName;
            objAttachment.Extension = Path.GetExtension(p_strFileName ?? "");
            objAttachment.AsArray = p_arrData;
            objAttachment.FileSize = p_arrData.Length;
            p_objMail.Attachments.Add(objAttachment);
        }

        /// <summary>
        /// Each address is rendered by MimeKit's ToString and the results are joined with "; "; an
        /// empty list gives "".
        /// </summary>
        private static string JoinAddresses(InternetAddressList p_objList)
        {
            List<string> lstAddresses = new List<string>();
            foreach (InternetAddress objAddress in p_objList)
            {
                lstAddresses.Add(objAddress.ToString());
            }
            return string.Join("; ", lstAddresses.ToArray());
        }

        /// <summary>
        /// The item's recipients joined with "; ", Notes names in their abbreviated form.
        /// </summary>
        private static string GetRecipients(List<XmlElement> p_lstItems, string p_strItemName)
        {
            // Empty entries are skipped. Values containing '<' are kept as they are; all others
            // are abbreviated. A missing item gives "".
            List<string> lstRecipients = new List<string>();
            foreach (string strValue in GetItemValues(FindItem(p_lstItems, p_strItemName)))
            {
                string strRecipient = strValue.Trim();
                if (strRecipient.Length == 0)
                {
                    continue;
                }
                lstRecipients.Add(strRecipient.IndexOf('<') < 0 ? AbbreviateNotesName(strRecipient) : strRecipient);
            }
            return string.Join("; ", lstRecipients.ToArray());
        }

        /// <summary>
        /// "Name &lt;address&gt;", a plain address, or a Notes name (CN=Name/O=Org).
        /// </summary>
        private static void SplitNameAndAddress(string p_strValue, out string p_strName, out string p_strAddress)
        {
            p_strName = "";
            p_strAddress = "";
            if (string.IsNullOrEmpty(p_strValue))
            {
                return;
            }

            // Three forms are tried in order: "Name <address>", then a plain address, then a Notes
            // name. For example, CN=Sales Desk/O=Org becomes the address Sales Desk/Org with the
            // name Sales Desk.
            Match objMatch = NAME_AND_ADDRESS.Match(p_strValue);
            if (objMatch.Success)
            {
                p_strName = objMatch.Groups[1].Value.Trim();
                p_strAddress = objMatch.Groups[2].Value.Trim();
            }
            else if (p_strValue.IndexOf('@') > 0 && p_strValue.IndexOf('/') < 0 && p_strValue.IndexOf('=') < 0)
            {
                p_strAddress = p_strValue.Trim();
            }
            else
            {
                // A Notes name has no Internet address: it stands as the address, its common
                // name as the display name.
                p_strAddress = AbbreviateNotesName(p_strValue.Trim());
                // The display name is the text before the first '/', and before any '@' within
                // that part.
                p_strName = p_strAddress.Split('/')[0].Split('@')[0].Trim();
            }
        }

        /// <summary>
        /// CN=Jane Roe/OU=Sales/O=Acme becomes Jane Roe/Sales/Acme; other values are kept.
        /// </summary>
        private static string AbbreviateNotesName(string p_strName)
        {
            // Only prefixes whose '=' is at position 1 or 2 are removed, such as O=, OU= or CN=.
            // For example, OU=Sales becomes Sales, while a part like abc=x stays as it is.
            string[] arrParts = p_strName.Split('/');
            for (int i = 0; i < arrParts.Length; i++)
            {
                int iEquals = arrParts[i].IndexOf('=');
                if (iEquals > 0 && iEquals <= 2)
                {
                    arrParts[i] = arrParts[i].Substring(iEquals + 1);
                }
            }
            return string.Join("/", arrParts);
        }

        private static XmlElement FindItem(List<XmlElement> p_lstItems, string p_strName)
        {
            // Returns the first item whose name matches case-insensitively, or null, which the
            // other helpers accept.
            return p_lstItems.Find(i => string.Equals(i.GetAttribute("name"), p_strName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The text, number or date values of an item (a textlist gives one value per entry).
        /// </summary>
        private static List<string> GetItemValues(XmlElement p_objItem)
        {
            // Values come in document order from text, datetime and number elements at any depth;
            // a null item gives an empty list.
            List<string> lstValues = new List<string>();
            if (p_objItem == null)
            {
                return lstValues;
            }
            foreach (XmlNode objNode in p_objItem.SelectNodes(".//*[local-name()='text' or local-name()='datetime' or local-name()='number']"))
            {
                lstValues.Add(objNode.InnerText);
            }
            return lstValues;
        }

        private static string GetItemText(List<XmlElement> p_lstItems, string p_strName)
        {
            // Multiple values are joined with ", "; a missing item gives "".
            return string.Join(", ", GetItemValues(FindItem(p_lstItems, p_strName)).ToArray());
        }

        /// <summary>
        /// The text of a rich text item: one line per paragraph, breaks kept, pictures and
        /// attachment icons left out.
        /// </summary>
        private static string GetRichText(XmlNode p_objNode)
        {
            StringBuilder objText = new StringBuilder();
            AppendRichText(p_objNode, objText, false);
            return objText.ToString();
        }

        /// <summary>
        /// Text and CDATA are always kept. Whitespace-only nodes are kept only inside a par, which
        /// is why the document is loaded with PreserveWhitespace. Non-text elements are dropped
        /// together with their content, break adds CRLF, and each par adds CRLF after its content.
        /// For example, &lt;par&gt;a&lt;break/&gt;b&lt;/par&gt;&lt;par&gt;c&lt;/par&gt; gives
        /// "a\r\nb\r\nc\r\n".
        /// </summary>
        private static void AppendRichText(XmlNode p_objNode, StringBuilder p_objText, bool p_bInParagraph)
        {
            foreach (XmlNode objChild in p_objNode.ChildNodes)
            {
                // Line breaks between the elements of the file are layout, not text.
                if (objChild.NodeType == XmlNodeType.Text || objChild.NodeType == XmlNodeType.CDATA
                    || (p_bInParagraph && (objChild.NodeType == XmlNodeType.Whitespace || objChild.NodeType == XmlNodeType.SignificantWhitespace)))
                {
                    p_objText.Append(objChild.Value);
                }
                else if (objChild.NodeType == XmlNodeType.Element)
                {
                    if (Array.IndexOf(NON_TEXT_ELEMENTS, objChild.LocalName) >= 0)
                    {
                        continue;
                    }
                    if (objChild.LocalName == "break")
                    {
                        p_objText.Append("\r\n");
                        continue;
                    }
                    // The in-paragraph flag is passed down, so runs and other elements nested
                    // inside a par keep their whitespace.
                    AppendRichText(objChild, p_objText, p_bInParagraph || objChild.LocalName == "par");
                    if (objChild.LocalName == "par")
                    {
                        p_objText.Append("\r\n");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first direct child with that local name, or null; a null parent gives null,
        /// which lets calls be chained.
        /// </summary>
        private static XmlElement GetChildElement(XmlNode p_objParent, string p_strLocalName)
        {
            if (p_objParent == null)
            {
                return null;
            }
            foreach (XmlNode objNode in p_objParent.ChildNodes)
            {
                if (objNode is XmlElement && objNode.LocalName == p_strLocalName)
                {
                    return (XmlElement)objNode;
                }
            }
            return null;
        }

        private static string GetElementText(XmlNode p_objNode)
        {
            return p_objNode == null ? null : p_objNode.InnerText;
        }

        /// <summary>
        /// A DXL date such as 20240305T143000,00-05 in local time; null when absent or not a date.
        /// </summary>
        private static DateTime? ParseDxlDate(string p_strValue)
        {
            // Examples of the parts: a missing time gives midnight; a fraction ",5" is padded to
            // "50" hundredths, which is 500 ms; "+0530" is an offset of 5 h 30 min and "-05" is -5
            // h; Z is UTC. With no zone, the value is taken as already local.
            if (string.IsNullOrEmpty(p_strValue))
            {
                return null;
            }
            Match objMatch = DXL_DATE.Match(p_strValue.Trim());
            if (!objMatch.Success)
            {
                return null;
            }

            // A string that matches the pattern but is no real date (month 13, for example) makes
            // ParseExact throw. ReadDxlFile then logs the document and skips it.
            DateTime dtValue = DateTime.ParseExact(objMatch.Groups[1].Value + (objMatch.Groups[2].Success ? objMatch.Groups[2].Value : "000000"),
                "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            if (objMatch.Groups[3].Success)
            {
                dtValue = dtValue.AddMilliseconds(int.Parse(objMatch.Groups[3].Value.PadRight(2, '0'), CultureInfo.InvariantCulture) * 10);
            }
            if (!objMatch.Groups[4].Success)
            {
                return DateTime.SpecifyKind(dtValue, DateTimeKind.Local);
            }

            string strZone = objMatch.Groups[4].Value;
            TimeSpan tsOffset = TimeSpan.Zero;
            if (strZone != "Z")
            {
                tsOffset = new TimeSpan(int.Parse(strZone.Substring(1, 2), CultureInfo.InvariantCulture),
                    strZone.Length > 3 ? int.Parse(strZone.Substring(3, 2), CultureInfo.InvariantCulture) : 0, 0);
                if (strZone[0] == '-')
                {
                    tsOffset = tsOffset.Negate();
                }
            }
            // An offset given in the value is converted to the machine's local time.
            return new DateTimeOffset(dtValue, tsOffset).LocalDateTime;
        }

        private static string GetMD5Hex(string p_strValue)
        {
            using (MD5 objMD5 = MD5.Create())
            {
                // Gives 32 lower-case hex characters with the dashes from BitConverter removed.
                return BitConverter.ToString(objMD5.ComputeHash(Encoding.UTF8.GetBytes(p_strValue))).Replace("-", "").ToLowerInvariant();
            }
        }

        #endregion
    }
}
