using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using Logger;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;

namespace GalneVan.Widgets.SysMessagingPreviewList.TabControls
{
    /// <summary>
    /// Preview of one mail: sender, recipients, subject, date, the body as text and the list of
    /// attachments. Double-clicking an attachment asks OnRequestItem for it and saves its bytes
    /// where the user chooses.
    /// </summary>
    [NavigationInfo("MailViewUserControl", "PreviewPanel")]
    public class SysMailPreviewTabControl : SysPreviewTabControl
    {
        private const string CLASS_NAME = "SysMailPreviewTabControl";
        private const string ITEM_TYPE = "Mail";

        public static string AttachmentIconPathXML;

        /// <summary>
        /// Asks for an attachment by its AttachmentID; the answer is an Attachment with its bytes.
        /// </summary>
        public event RequestItem OnRequestItem;
        public event ShowProcessing OnShowProcessing;
        public event HideProcessing OnHideProcessing;

        private readonly ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        private readonly Label m_lblFrom = new Label();
        private readonly Label m_lblTo = new Label();
        private readonly Label m_lblCC = new Label();
        private readonly Label m_lblBCC = new Label();
        private readonly Label m_lblSubject = new Label();
        private readonly Label m_lblDate = new Label();
        private readonly ListBox m_lstAttachments = new ListBox();
        private readonly TextBox m_txtBody = new TextBox();
        private readonly List<Attachment> m_Attachments = new List<Attachment>();

        public SysMailPreviewTabControl()
        {
            TabPage l_Page = new TabPage("Message");

            m_txtBody.Multiline = true;
            m_txtBody.ReadOnly = true;
            m_txtBody.ScrollBars = ScrollBars.Both;
            m_txtBody.BackColor = SystemColors.Window;
            m_txtBody.Dock = DockStyle.Fill;

            m_lstAttachments.Dock = DockStyle.Top;
            m_lstAttachments.Height = 60;
            m_lstAttachments.Visible = false;
            m_lstAttachments.DoubleClick += new EventHandler(m_lstAttachments_DoubleClick);

            TableLayoutPanel l_Header = new TableLayoutPanel();
            l_Header.Dock = DockStyle.Top;
            l_Header.AutoSize = true;
            l_Header.ColumnCount = 2;
            l_Header.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            l_Header.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddHeaderRow(l_Header, "From:", m_lblFrom);
            AddHeaderRow(l_Header, "To:", m_lblTo);
            AddHeaderRow(l_Header, "Cc:", m_lblCC);
            AddHeaderRow(l_Header, "Bcc:", m_lblBCC);
            AddHeaderRow(l_Header, "Subject:", m_lblSubject);
            AddHeaderRow(l_Header, "Date:", m_lblDate);

            // The last control added docks first: header on top, attachments under it, body below.
            l_Page.Controls.Add(m_txtBody);
            l_Page.Controls.Add(m_lstAttachments);
            l_Page.Controls.Add(l_Header);
            TabPages.Add(l_Page);
        }

        /// <summary>
        /// Shows a mail; null, or anything that is not a Mail, empties the preview.
        /// </summary>
        public void SetObjectToView(object p_Item)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object>(SetObjectToView), p_Item);
                return;
            }
            if (OnShowProcessing != null)
                OnShowProcessing(ITEM_TYPE);
            try
            {
                Mail l_Mail = p_Item as Mail;
                m_Attachments.Clear();
                m_lstAttachments.Items.Clear();
                if (l_Mail == null)
                {
                    m_lblFrom.Text = m_lblTo.Text = m_lblCC.Text = m_lblBCC.Text = m_lblSubject.Text = m_lblDate.Text = "";
                    m_txtBody.Text = "";
                }
                else
                {
                    m_lblFrom.Text = string.IsNullOrEmpty(l_Mail.SenderEmailAddress) ? l_Mail.SenderName
                        : string.IsNullOrEmpty(l_Mail.SenderName) ? l_Mail.SenderEmailAddress
                        : l_Mail.SenderName + " <" + l_Mail.SenderEmailAddress + ">";
                    m_lblTo.Text = l_Mail.To;
                    m_lblCC.Text = l_Mail.CC;
                    m_lblBCC.Text = l_Mail.BCC;
                    m_lblSubject.Text = l_Mail.Subject;
                    m_lblDate.Text = l_Mail.SentOn == DateTime.MinValue ? "" : l_Mail.SentOn.ToString();
                    string l_strBody = string.IsNullOrEmpty(l_Mail.Body) ? MailManipulator.convertHTML_To_Text(l_Mail.HTMLBody ?? "").Trim() : l_Mail.Body;
                    m_txtBody.Text = Regex.Replace(l_strBody ?? "", "\r?\n", "\r\n");
                    if (l_Mail.Attachments != null)
                    {
                        foreach (Attachment l_Attachment in l_Mail.Attachments)
                        {
                            if (l_Attachment == null || l_Attachment.Hidden)
                                continue;
                            m_Attachments.Add(l_Attachment);
                            m_lstAttachments.Items.Add(GetAttachmentName(l_Attachment));
                        }
                    }
                }
                m_lstAttachments.Visible = m_Attachments.Count > 0;
            }
            finally
            {
                if (OnHideProcessing != null)
                    OnHideProcessing(ITEM_TYPE);
            }
        }

        /// <summary>
        /// Asks OnRequestItem for the attachment and writes the bytes it hands back to the file.
        /// Returns false when no bytes come back.
        /// </summary>
        private bool SaveAttachment(Attachment p_Attachment, string p_strFilePath)
        {
            Attachment l_Item = OnRequestItem == null ? null : OnRequestItem(p_Attachment.Attachment_ID) as Attachment;
            if (l_Item == null || l_Item.AsArray == null)
                return false;
            File.WriteAllBytes(p_strFilePath, l_Item.AsArray);
            return true;
        }

        private void m_lstAttachments_DoubleClick(object sender, EventArgs e)
        {
            int l_Index = m_lstAttachments.SelectedIndex;
            if (l_Index < 0)
                return;
            try
            {
                using (SaveFileDialog l_Dialog = new SaveFileDialog())
                {
                    l_Dialog.FileName = GetAttachmentName(m_Attachments[l_Index]);
                    if (l_Dialog.ShowDialog(this) == DialogResult.OK)
                        SaveAttachment(m_Attachments[l_Index], l_Dialog.FileName);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_lstAttachments_DoubleClick", ex);
            }
        }

        private static string GetAttachmentName(Attachment p_Attachment)
        {
            if (!string.IsNullOrEmpty(p_Attachment.DisplayName))
                return p_Attachment.DisplayName;
            if (!string.IsNullOrEmpty(p_Attachment.FileName))
                return p_Attachment.FileName;
            return Path.GetFileName(p_Attachment.Attachment_Path ?? "");
        }

        private static void AddHeaderRow(TableLayoutPanel p_Panel, string p_strCaption, Label p_Value)
        {
            Label l_Caption = new Label();
            l_Caption.Text = p_strCaption;
            l_Caption.AutoSize = true;
            l_Caption.Font = new Font(l_Caption.Font, FontStyle.Bold);
            p_Value.AutoSize = true;
            p_Value.AutoEllipsis = true;
            p_Panel.RowCount += 1;
            p_Panel.Controls.Add(l_Caption, 0, p_Panel.RowCount - 1);
            p_Panel.Controls.Add(p_Value, 1, p_Panel.RowCount - 1);
        }
    }
}
