using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GalneVan.Widgets.SysMessagingPreviewList;
using LogicNP.FolderViewControl;
using Logger;
using MimeKit;
using OpenMcdf;
using RalneLio.Tools.OutlookComponent;
using Tests.App;
using Xunit;

namespace Tests.Export
{
    /// <summary>
    /// Plays the user at the dialogs an export opens, from a timer on the window's thread: the
    /// export options get the test's settings and Export (and Cancel when they stay open), message
    /// boxes are read and closed. While it lives it is also the thread's SynchronizationContext,
    /// as Application.Run's is in the program: the export worker's end comes back to this thread.
    /// </summary>
    public sealed class ExportUser : SynchronizationContext, IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Set to the presenter: the progress dialog's Stop is clicked when it shows its first count.
        /// </summary>
        public object StopPresenter;
        public string LastCount;
        private readonly Action<ExportOptionView> m_Options;
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 20 };
        private readonly HashSet<Form> m_Seen = new HashSet<Form>();
        private readonly Control m_Marshal;
        private readonly SynchronizationContext m_Previous = Current;

        public ExportUser(Action<ExportOptionView> p_Options)
        {
            m_Options = p_Options;
            // Controls made from here on (the export's too) would put their own context in its place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            m_Marshal = new Control();
            m_Marshal.CreateControl();
            m_Timer.Tick += delegate { Answer(); };
            m_Timer.Start();
            SetSynchronizationContext(this);
        }

        /// <summary>
        /// Runs p_Callback from the thread's message loop; the count that the progress dialog
        /// shows when the export ends is noted first.
        /// </summary>
        public override void Post(SendOrPostCallback p_Callback, object p_State)
        {
            m_Marshal.BeginInvoke((MethodInvoker)delegate
            {
                foreach (ExportProgressView l_Progress in Application.OpenForms.OfType<ExportProgressView>())
                    LastCount = Field<Label>(l_Progress, "m_lblItemCount").Text;
                p_Callback(p_State);
            });
        }

        /// <summary>
        /// The export worker is about to start, its progress dialog made: with StopPresenter, the
        /// dialog's Stop is clicked as its count first changes, on the thread that changes it.
        /// </summary>
        public override void OperationStarted()
        {
            if (StopPresenter == null)
                return;
            ExportProgressView l_Progress = Field<ExportProgressView>(StopPresenter, "m_ExpProgressObj");
            Label l_Count = Field<Label>(l_Progress, "m_lblItemCount");
            l_Count.TextChanged += delegate
            {
                if (l_Count.Text == "1")
                    typeof(ExportProgressView).GetMethod("m_btnStop_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(l_Progress, new object[] { null, EventArgs.Empty });
            };
        }

        public static T Field<T>(object p_Obj, string p_strName)
        {
            return (T)p_Obj.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_Obj);
        }

        /// <summary>
        /// Acts on each dialog once. What may open another dialog runs outside the timer's tick,
        /// which does not come again while one runs.
        /// </summary>
        private void Answer()
        {
            foreach (Form l_Form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!l_Form.Visible || !m_Seen.Add(l_Form))
                    continue;
                ExportOptionView l_Options = l_Form as ExportOptionView;
                if (l_Options != null)
                {
                    l_Options.BeginInvoke((MethodInvoker)delegate
                    {
                        m_Options(l_Options);
                        Field<Button>(l_Options, "sysButton_Export").PerformClick();
                        if (!l_Options.IsDisposed && l_Options.Visible)
                            Field<Button>(l_Options, "sysButton_Cancel").PerformClick();
                    });
                }
                else if (l_Form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Field<string>(l_Form, "msgbox_text"));
                    l_Form.Close();
                }
            }
        }

        public void Dispose()
        {
            m_Timer.Dispose();
            m_Marshal.Dispose();
            SetSynchronizationContext(m_Previous);
            WindowsFormsSynchronizationContext.AutoInstall = true;
        }
    }

    /// <summary>
    /// The export jobs as the window runs them: its Export button and the list's context menu,
    /// through the presenter and ViewManager, with the writers of XML\Writer.xml; in the demo
    /// limits (Util.IsFullVersion() is false). Beside the window's folders A and B, a folder C holds
    /// mailbox.dxl's two mails and a memo whose subject has a '/', which no file name can hold.
    /// </summary>
    [Collection(MainWindowFixture.COLLECTION)]
    public class ExportTests : IDisposable
    {
        private readonly MainWindowFixture m_Fixture;
        private readonly string m_strDest = Path.Combine(Path.GetTempPath(), "exporttest_" + Guid.NewGuid().ToString("N"));
        private readonly string m_strProduct = Common.Strings.Product;

        public ExportTests(MainWindowFixture p_Fixture)
        {
            m_Fixture = p_Fixture;
            Directory.CreateDirectory(m_strDest);
            // The program's App.config names the edition; the export options are laid out by it.
            Common.Strings.Product = "DXL To Outlook Converter";
            string l_strC = Path.Combine(m_Fixture.Root, "C");
            if (Directory.Exists(l_strC))
                return;
            string l_strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Dxl");
            Directory.CreateDirectory(l_strC);
            File.Copy(Path.Combine(l_strData, "mailbox.dxl"), Path.Combine(l_strC, "mailbox.dxl"));
            File.WriteAllText(Path.Combine(l_strC, "memo.dxl"), File.ReadAllText(Path.Combine(l_strData, "memo_recipients.dxl"))
                .Replace("Team lunch &amp; plans", "Lunch 12/1 &amp; plans").Replace("20231130T180000,00-05", "20231130T120000,00Z"));
        }

        public void Dispose()
        {
            ViewManager.m_objCheckedFolderListForExport.Clear();
            Common.Strings.Product = m_strProduct;
            Directory.Delete(m_strDest, true);
        }

        /// <summary>Sets a radio button, check box, combo box or text box of the export options.</summary>
        private static void Set(ExportOptionView p_View, string p_strControl, object p_Value)
        {
            Control l_Control = ExportUser.Field<Control>(p_View, p_strControl);
            if (l_Control is RadioButton) ((RadioButton)l_Control).Checked = (bool)p_Value;
            else if (l_Control is ComboBox) ((ComboBox)l_Control).SelectedItem = p_Value;
            else l_Control.Text = (string)p_Value;
        }

        /// <summary>
        /// Clicks the window's Export button, or p_Item, and answers the dialogs as ExportUser does.
        /// </summary>
        private ExportUser Export(Action<ExportOptionView> p_Options, bool p_blnStop = false, ToolStripItem p_Item = null)
        {
            ToolStrip l_ToolStrip = m_Fixture.View.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
            using (ExportUser l_User = new ExportUser(p_Options) { StopPresenter = p_blnStop ? m_Fixture.View.m_objPresenter : null })
            {
                (p_Item ?? l_ToolStrip.Items["toolStripBtn_Export"]).PerformClick();
                return l_User;
            }
        }

        /// <summary>
        /// Checks the folder in the folder explorer, expanded, so its folders follow its check.
        /// </summary>
        private void CheckFolder(string p_strPath)
        {
            FOVTreeNode l_Node = new FOVTreeNode(p_strPath, Path.GetFileName(p_strPath)) { Checked = true };
            l_Node.GetChildNodes(false);
            m_Fixture.View.m_objPresenter.AfterExplorerTreeViewCheck(l_Node);
        }

        private static string[] Files(string p_strDir)
        {
            return Directory.GetFiles(p_strDir, "*", SearchOption.AllDirectories).Select(f => f.Substring(p_strDir.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private static string MsgProperty(string p_strMsg, string p_strTag)
        {
            using (RootStorage l_Msg = RootStorage.OpenRead(p_strMsg))
            using (CfbStream l_Stream = l_Msg.OpenStream("__substg1.0_" + p_strTag))
            {
                byte[] l_arrBytes = new byte[l_Stream.Length];
                l_Stream.Read(l_arrBytes, 0, l_arrBytes.Length);
                return p_strTag.EndsWith("001F") ? Encoding.Unicode.GetString(l_arrBytes) : Encoding.UTF8.GetString(l_arrBytes);
            }
        }

        [Fact]
        public void CheckedMailsExportInEachFormatWithTheChosenNaming()
        {
            DataTable l_Table = m_Fixture.ClickFolder("C");
            foreach (DataRow l_Row in l_Table.Rows)
                l_Row["Select All"] = true;
            string[] l_arrSubjects = { "Re: Q1 report", "Minutes", "Lunch 12/1 & plans" };
            string[] l_arrSenders = { "Jane Doe/Acme", "kim@example.com", "carol@example.org" };

            // EML, flat, named by subject.
            string l_strEml = Directory.CreateDirectory(Path.Combine(m_strDest, "EML")).FullName;
            ExportUser l_User = Export(v => { Set(v, "sysRadioBtn_EML", true); Set(v, "rdbNoHierarchy", true); Set(v, "comboBox_NamConv", "Subject"); Set(v, "sysTextBox_DestPath", l_strEml); });
            Assert.Equal(new[] { Common.Message.DEMO_VERSION, Common.Message.EXPORT_COMPLETE }, l_User.Messages);
            Assert.Equal("3", l_User.LastCount);
            Assert.Equal(new[] { "Lunch 12_1 & plans.eml", "Minutes.eml", "Re: Q1 report.eml" }, Files(l_strEml));
            MimeMessage l_Mail = MimeMessage.Load(Path.Combine(l_strEml, "Minutes.eml"));
            Assert.Equal("kim@example.com", l_Mail.From.Mailboxes.Single().Address);

            // MSG, flat, named From+Subject+Date.
            string l_strMsg = Directory.CreateDirectory(Path.Combine(m_strDest, "MSG")).FullName;
            Export(v => { Set(v, "sysRadioBtn_MSG", true); Set(v, "rdbNoHierarchy", true); Set(v, "comboBox_NamConv", "From+Subject+Date(YYYY-MM-DD)"); Set(v, "sysTextBox_DestPath", l_strMsg); });
            Assert.Equal(new[] { "\"Jane Doe_Acme\"_Re: Q1 report_2024_3_6.msg", "carol@example.org_Lunch 12_1 & plans_2023_11_30.msg", "kim@example.com_Minutes_2024_3_7.msg" }, Files(l_strMsg));
            string l_strLunch = Path.Combine(l_strMsg, Files(l_strMsg)[1]);
            Assert.Equal("Lunch 12/1 & plans", MsgProperty(l_strLunch, "0037001F"));
            Assert.Equal("carol@example.org", MsgProperty(l_strLunch, "0C1F001F"));
            // The demo marks its MSG output with an HTML notice.
            Assert.Contains("DEMO License", MsgProperty(l_strLunch, "10130102"));

            // PDF (the PDF edition's layout), in the list's folder (the hierarchy kept), named
            // AutoIncrement.
            string l_strPdf = Directory.CreateDirectory(Path.Combine(m_strDest, "PDF")).FullName;
            Common.Strings.Product = "DXL To PDF Converter";
            try
            {
                Export(v => { Set(v, "comboBox_NamConv", "AutoIncrement"); Set(v, "sysTextBox_DestPath", l_strPdf); });
            }
            finally
            {
                Common.Strings.Product = "DXL To Outlook Converter";
            }
            Assert.Equal(new[] { "C/1.pdf", "C/2.pdf", "C/3.pdf" }, Files(l_strPdf));
            for (int i = 0; i < 3; i++)
            {
                using (UglyToad.PdfPig.PdfDocument l_Pdf = UglyToad.PdfPig.PdfDocument.Open(Path.Combine(l_strPdf, "C", (i + 1) + ".pdf")))
                {
                    string l_strText = string.Join("\n", l_Pdf.GetPages().Select(p => p.Text));
                    Assert.Contains(l_arrSubjects[i], l_strText);
                    Assert.Contains(l_arrSenders[i], l_strText);
                    // The demo's watermark image.
                    Assert.NotEmpty(l_Pdf.GetPage(1).GetImages());
                }
            }

            // PST: one file, the mails in the list's folder; Split PST at 2 GB reaches the writer.
            string l_strPst = Path.Combine(m_strDest, "Mails.pst");
            long l_lLogLength = File.Exists(ExceptionLogger.LogFilePath) ? new FileInfo(ExceptionLogger.LogFilePath).Length : 0;
            Export(v => { Set(v, "sysRadioBtn_PST", true); ExportUser.Field<CheckBox>(v, "sysCheckBoxSplitPST").Checked = true; ExportUser.Field<NumericUpDown>(v, "numericUpDownSplitLimit").Value = 2; Set(v, "sysTextBox_DestPath", l_strPst); });
            Assert.Contains(" Size limit :- 2" + Environment.NewLine, Encoding.UTF8.GetString(File.ReadAllBytes(ExceptionLogger.LogFilePath).Skip((int)l_lLogLength).ToArray()));
            // The stand-in's store is plain XML: a Folder element per folder, an Item per mail.
            XElement[] l_Mails = XDocument.Load(l_strPst).Descendants("Folder").Single(f => (string)f.Attribute("name") == "C").Elements("Item").ToArray();
            Assert.Equal(l_arrSubjects, l_Mails.Select(m => (string)m.Element("Subject")));
            Assert.Equal(l_arrSenders, l_Mails.Select(m => ((string)m.Element("Sender").Attribute("address")).Trim('"')));
        }

        [Fact]
        public void CheckedFoldersExportWithTheirHierarchyOrFlat()
        {
            m_Fixture.ClickFolder("B");
            CheckFolder(m_Fixture.Root);
            string l_strRoot = Path.GetFileName(m_Fixture.Root);

            string l_strTree = Directory.CreateDirectory(Path.Combine(m_strDest, "Tree")).FullName;
            ExportUser l_User = Export(v => { Set(v, "sysRadioBtn_EML", true); Set(v, "comboBox_NamConv", "Subject"); Set(v, "sysTextBox_DestPath", l_strTree); });
            Assert.Equal(new[] { Common.Message.DEMO_VERSION, Common.Message.EXPORT_COMPLETE }, l_User.Messages);
            string[] l_arrA = { "Minutes.eml", "Re: Q1 report.eml", "Team lunch & plans.eml" };
            Assert.Equal(l_arrA.Select(f => l_strRoot + "/A/" + f)
                .Concat(new[] { l_strRoot + "/B/Q1 report.eml" })
                .Concat(new[] { "Lunch 12_1 & plans.eml", "Minutes.eml", "Re: Q1 report.eml" }.Select(f => l_strRoot + "/C/" + f)), Files(l_strTree));
            Assert.Equal("7", l_User.LastCount);
            MimeMessage l_Mail = MimeMessage.Load(Path.Combine(l_strTree, l_strRoot, "B", "Q1 report.eml"));
            Assert.Equal("Q1 report", l_Mail.Subject);
            Assert.Equal("anna.berg@acme.example", l_Mail.From.Mailboxes.Single().Address);

            string l_strFlat = Directory.CreateDirectory(Path.Combine(m_strDest, "Flat")).FullName;
            Export(v => { Set(v, "sysRadioBtn_MSG", true); Set(v, "rdbNoHierarchy", true); Set(v, "comboBox_NamConv", "Subject"); Set(v, "sysTextBox_DestPath", l_strFlat); });
            Assert.Equal(new[] { "Lunch 12_1 & plans.msg", "Minutes(1).msg", "Minutes.msg", "Q1 report.msg", "Re: Q1 report(1).msg", "Re: Q1 report.msg", "Team lunch & plans.msg" }, Files(l_strFlat));
            Assert.Equal("Q1 report", MsgProperty(Path.Combine(l_strFlat, "Q1 report.msg"), "0037001F"));
            Assert.Equal("anna.berg@acme.example", MsgProperty(Path.Combine(l_strFlat, "Q1 report.msg"), "0C1F001F"));
        }

        [Fact]
        public void RightClickedMailAloneIsExported()
        {
            DataTable l_Table = m_Fixture.ClickFolder("C");
            int l_iRow = l_Table.Rows.IndexOf(l_Table.Select("Subject = 'Minutes'").Single());
            DataGridView l_Grid = MainWindowFixture.Find<DataGridView>(MainWindowFixture.Find<MailsViewUserControl>(m_Fixture.View));
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(l_Grid, new object[] { new DataGridViewCellMouseEventArgs(4, l_iRow, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
            ContextMenuStrip l_Menu = ExportUser.Field<ContextMenuStrip>(m_Fixture.View, "contextMenuStrip_Item");
            Assert.True(l_Menu.Visible);
            l_Menu.Close();

            ExportUser l_User = Export(v => { Set(v, "sysRadioBtn_MSG", true); Set(v, "rdbNoHierarchy", true); Set(v, "comboBox_NamConv", "Subject"); Set(v, "sysTextBox_DestPath", m_strDest); },
                                       p_Item: l_Menu.Items["exportItemToolStripMenuItem"]);
            Assert.Equal(new[] { Common.Message.DEMO_VERSION, Common.Message.EXPORT_COMPLETE }, l_User.Messages);
            Assert.Equal(new[] { "Minutes.msg" }, Files(m_strDest));
            Assert.Equal("Minutes", MsgProperty(Path.Combine(m_strDest, "Minutes.msg"), "0037001F"));
            Assert.Equal("kim@example.com", MsgProperty(Path.Combine(m_strDest, "Minutes.msg"), "0C1F001F"));
        }

        [Fact]
        public void StopEndsTheExportAfterTheCurrentItemWithoutTheCompletionMessage()
        {
            m_Fixture.ClickFolder("B");
            CheckFolder(m_Fixture.Root);
            ExportUser l_User = Export(v => { Set(v, "sysRadioBtn_MSG", true); Set(v, "rdbNoHierarchy", true); Set(v, "comboBox_NamConv", "AutoIncrement"); Set(v, "sysTextBox_DestPath", m_strDest); }, true);
            Assert.Equal(new[] { Common.Message.DEMO_VERSION }, l_User.Messages);
            Assert.Equal(new[] { "1.msg" }, Files(m_strDest));
            Assert.Equal("1", l_User.LastCount);
        }

        [Fact]
        public void ExportWithNothingCheckedOrNoDestinationSaysSoAndWritesNothing()
        {
            DataTable l_Table = m_Fixture.ClickFolder("C");
            ExportUser l_User = Export(v => { Set(v, "sysRadioBtn_EML", true); Set(v, "sysTextBox_DestPath", m_strDest); });
            Assert.Equal(new[] { Common.Message.DEMO_VERSION, "Please check mails in the list or a folder in the folder explorer." }, l_User.Messages);

            l_Table.Rows[0]["Select All"] = true;
            l_User = Export(v => Set(v, "sysRadioBtn_EML", true));
            Assert.Equal(new[] { Common.Message.DEMO_VERSION, "Please select a destination." }, l_User.Messages);
            Assert.Empty(Files(m_strDest));
        }
    }
}
