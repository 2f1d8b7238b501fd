/*
 * Drives the program's main window through its controls. MainWindowFixture copies three .dxl files
 * from the test output's Data/Dxl folder into two temporary folders, opens one OutlookStyleUIView
 * and pumps messages so that it finishes showing. Every test class in the MainWindow collection
 * shares that fixture, so the tests run against the same window and each one first clicks the
 * folder it needs. ClickFolder calls the presenter's folder click handler, waits until the folder
 * tree is enabled again and returns the mail list's table. The preview test then selects a grid
 * row and reads private members of the preview tab by reflection.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using RalneLio.Tools.OutlookComponent;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The main window as the program opens it, with a folder of two .dxl files (A) and a folder
    /// of one .dxl file with attachments (B).
    /// </summary>
    public class MainWindowFixture : IDisposable
    {
        // One window for all window tests: ViewManager keeps the views of the first one.
        public const string COLLECTION = "MainWindow";
        /// <summary>
        /// The GUID makes the root unique per run; Dispose deletes it along with both folders and
        /// any file the tests save there.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "apptest_" + Guid.NewGuid().ToString("N"));
        public readonly OutlookStyleUIView View;

        public MainWindowFixture()
        {
            string l_strData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Dxl");
            Directory.CreateDirectory(Path.Combine(Root, "A"));
            Directory.CreateDirectory(Path.Combine(Root, "B"));
            // Folder A gets two files and folder B one. The row counts and cell values asserted
            // below depend on what these files hold, for example three rows for A.
            File.Copy(Path.Combine(l_strData, "mailbox.dxl"), Path.Combine(Root, "A", "mailbox.dxl"));
            File.Copy(Path.Combine(l_strData, "memo_recipients.dxl"), Path.Combine(Root, "A", "memo_recipients.dxl"));
            File.Copy(Path.Combine(l_strData, "memo_attachments.dxl"), Path.Combine(Root, "B", "memo_attachments.dxl"));
            View = new OutlookStyleUIView();
            View.Show();
            // Lets the window handle its pending show and layout messages before any test touches
            // it.
            Application.DoEvents();
        }

        /// <summary>
        /// Clicks a folder in the explorer, as the window does, and waits for its scan to end.
        /// </summary>
        public DataTable ClickFolder(string p_strName)
        {
            View.m_objPresenter.folderItems_Click(Path.Combine(Root, p_strName));
            // Allows the scan 30 seconds. DoEvents keeps the UI thread processing messages
            // meanwhile, which the window needs in order to enable the tree again. The assert
            // after the loop fails a scan that has not ended in time.
            DateTime l_Until = DateTime.Now.AddSeconds(30);
            while (!View.folderView.Enabled && DateTime.Now < l_Until)
            {
                Application.DoEvents();
            }
            Assert.True(View.folderView.Enabled);
            // Returns the table of the first MailsViewUserControl that Find reaches.
            return Find<MailsViewUserControl>(View).GetCurrentDataTable();
        }

        public static T Find<T>(Control p_Parent) where T : Control
        {
            foreach (Control l_Child in p_Parent.Controls)
            {
                // Depth-first: each child is tested before its own children, so the first match in
                // control order wins. Returns null when no control of type T exists anywhere below
                // the parent.
                T l_Found = l_Child as T ?? Find<T>(l_Child);
                if (l_Found != null)
                    return l_Found;
            }
            return null;
        }

        public void Dispose()
        {
            View.Close();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The collection name ties MainWindowTests to this definition, so xUnit creates the fixture
    /// once for the collection and does not run its tests in parallel with each other.
    /// </summary>
    [CollectionDefinition(MainWindowFixture.COLLECTION)]
    public class MainWindowCollection : ICollectionFixture<MainWindowFixture>
    {
    }

    [Collection(MainWindowFixture.COLLECTION)]
    public class MainWindowTests
    {
        private readonly MainWindowFixture m_Fixture;

        public MainWindowTests(MainWindowFixture p_Fixture)
        {
            m_Fixture = p_Fixture;
        }

        [Fact]
        public void OpenedWindowShowsItsCaptionsFromTheResources()
        {
            OutlookStyleUIView l_View = m_Fixture.View;
            // Compares the texts in order, so a menu item that is added, removed or moved also
            // fails the test.
            Assert.Equal(new[] { "&File", "&Help" }, l_View.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // MenuStrip derives from ToolStrip, so it is excluded here; Single then fails unless
            // exactly one other tool strip sits directly on the window.
            ToolStrip l_ToolStrip = l_View.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
            Assert.Equal(new[] { "Add File", "Export", "Activate", "Close", "Exit", "Buy", "Switch View" },
                         l_ToolStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal("Mail", l_View.Controls.Find("exNavigationPanel_Mail", true).Single().Text);
            Assert.Equal("Folder List", l_View.Controls.Find("exNavigationPanel_FolderList", true).Single().Text);
        }

        [Fact]
        public void ClickedFolderListsItsMailsOnly()
        {
            DataTable l_TableA = m_Fixture.ClickFolder("A");
            Assert.Equal(3, l_TableA.Rows.Count);

            DataTable l_TableB = m_Fixture.ClickFolder("B");
            // Folder B's single file gives one row, whose cells are compared with that memo's
            // fields; only the date part of Sent is compared.
            DataRow l_Row = Assert.Single(l_TableB.Rows.Cast<DataRow>());
            Assert.Equal("anna.berg@acme.example", l_Row["From"]);
            Assert.Equal("Q1 report", l_Row["Subject"]);
            Assert.Equal("bob@example.com", l_Row["To"]);
            Assert.Equal(new DateTime(2024, 3, 5), ((DateTime)l_Row["Sent"]).Date);
            Assert.NotEqual(DBNull.Value, l_Row["Image"]);

            // Back to the first folder: its mails again, not both folders'.
            Assert.Equal(3, m_Fixture.ClickFolder("A").Rows.Count);
        }

        [Fact]
        public void ClickedRowIsPreviewedAndItsAttachmentSaved()
        {
            m_Fixture.ClickFolder("B");
            DataGridView l_Grid = MainWindowFixture.Find<DataGridView>(MainWindowFixture.Find<MailsViewUserControl>(m_Fixture.View));
            // Clearing the selection first makes row 0 the only selected row. DoEvents lets the
            // selection change reach the preview before it is read.
            l_Grid.ClearSelection();
            l_Grid.Rows[0].Selected = true;
            Application.DoEvents();

            SysMailPreviewTabControl l_Preview = MainWindowFixture.Find<SysMailPreviewTabControl>(m_Fixture.View);
            BindingFlags l_Flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // m_lblSubject, m_Attachments and SaveAttachment are private, so they are reached by
            // reflection with the instance and non-public flags. Renaming any of them breaks this
            // test at run time, not at build time.
            Assert.Equal("Q1 report", ((Label)typeof(SysMailPreviewTabControl).GetField("m_lblSubject", l_Flags).GetValue(l_Preview)).Text);
            Assert.Contains("the figures are attached", MainWindowFixture.Find<TextBox>(l_Preview).Text);
            ListBox l_List = MainWindowFixture.Find<ListBox>(l_Preview);
            Assert.Equal(new[] { "figures.txt", "chart.bin" }, l_List.Items.Cast<string>());

            Attachment l_Attachment = ((System.Collections.IList)typeof(SysMailPreviewTabControl).GetField("m_Attachments", l_Flags).GetValue(l_Preview))[0] as Attachment;
            string l_strSaved = Path.Combine(m_Fixture.Root, "saved.txt");
            // Saves the first attachment under the fixture root, so Dispose removes the file. The
            // read text is trimmed because the stored content ends in a newline.
            Assert.True((bool)typeof(SysMailPreviewTabControl).GetMethod("SaveAttachment", l_Flags).Invoke(l_Preview, new object[] { l_Attachment, l_strSaved }));
            Assert.Equal("Quarterly figures: 42", File.ReadAllText(l_strSaved).Trim());
        }
    }
}
