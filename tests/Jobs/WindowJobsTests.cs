using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalneVan.Widgets.SysMessagingPreviewList;
using GalneVan.Widgets.SysMessagingPreviewList.TabControls;
using RalneLio.Tools.OutlookComponent;
using Tests.App;
using Xunit;

namespace Tests.Jobs
{
    /// <summary>
    /// The window's Add file, Stop and Close, clicked on its toolbar as a user does: the Add File
    /// dialog gets a path and OK, the scan dialog runs to its end or is stopped.
    /// </summary>
    [Collection(MainWindowFixture.COLLECTION)]
    public class WindowJobsTests
    {
        private readonly MainWindowFixture m_Fixture;

        public WindowJobsTests(MainWindowFixture p_Fixture)
        {
            m_Fixture = p_Fixture;
        }

        /// <summary>
        /// Posts to the window's own thread, as the program's one UI thread does.
        /// </summary>
        private sealed class WindowContext : SynchronizationContext
        {
            private readonly Control m_Window;

            public WindowContext(Control p_Window)
            {
                m_Window = p_Window;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_Window.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                m_Window.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return new WindowContext(m_Window);
            }
        }

        private ToolStripItem ToolbarItem(string p_strName)
        {
            return m_Fixture.View.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip)).Items[p_strName];
        }

        private DataTable Mails()
        {
            return MainWindowFixture.Find<MailsViewUserControl>(m_Fixture.View).GetCurrentDataTable();
        }

        /// <summary>
        /// Clicks Add File, enters p_strFile in its dialog and returns when the scan dialog has
        /// closed (after 30 s a scan dialog still open is closed and the test fails).
        /// </summary>
        private void AddFile(string p_strFile)
        {
            SynchronizationContext l_OldContext = SynchronizationContext.Current;
            bool l_bOldAutoInstall = WindowsFormsSynchronizationContext.AutoInstall;
            // The program's UI thread runs a Windows Forms context; the scan worker reports to it.
            // Mono's WindowsFormsSynchronizationContext posts through one control made on the
            // thread that first built a control, here maybe another test collection's thread that
            // pumps no messages, and each new control (the dialogs) installs it: the window's
            // thread gets a context of its own, kept while the dialogs are built.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            SynchronizationContext.SetSynchronizationContext(new WindowContext(m_Fixture.View));
            DateTime l_Until = DateTime.Now.AddSeconds(30);
            bool l_ScanDialogLeftOpen = false;
            System.Windows.Forms.Timer l_Timer = new System.Windows.Forms.Timer { Interval = 50 };
            l_Timer.Tick += delegate
            {
                AddFileView l_AddFile = Application.OpenForms.OfType<AddFileView>().FirstOrDefault(f => f.Visible);
                if (l_AddFile != null)
                {
                    l_AddFile.Controls.OfType<TextBox>().Single().Text = p_strFile;
                    l_AddFile.AcceptButton.PerformClick();
                }
                else if (DateTime.Now > l_Until)
                {
                    foreach (ScanProgressView l_Scan in Application.OpenForms.OfType<ScanProgressView>().Where(f => f.Visible).ToList())
                    {
                        l_ScanDialogLeftOpen = true;
                        l_Scan.Close();
                    }
                }
            };
            try
            {
                l_Timer.Start();
                ToolbarItem("toolStripBtn_AddFile").PerformClick();
            }
            finally
            {
                l_Timer.Dispose();
                WindowsFormsSynchronizationContext.AutoInstall = l_bOldAutoInstall;
                SynchronizationContext.SetSynchronizationContext(l_OldContext);
            }
            Assert.False(l_ScanDialogLeftOpen);
        }

        [Fact]
        public void AddedFileIsScannedAndItsMailsListed()
        {
            AddFile(Path.Combine(m_Fixture.Root, "B", "memo_attachments.dxl"));
            Assert.Equal("Q1 report", Assert.Single(Mails().Rows.Cast<DataRow>())["Subject"]);
            Assert.True(ToolbarItem("toolStrpBtn_Close").Enabled);
        }

        [Fact]
        public void CloseRemovesTheFilesMailsAndEmptiesThePreview()
        {
            AddFile(Path.Combine(m_Fixture.Root, "A", "memo_recipients.dxl"));
            DataGridView l_Grid = MainWindowFixture.Find<DataGridView>(MainWindowFixture.Find<MailsViewUserControl>(m_Fixture.View));
            l_Grid.ClearSelection();
            l_Grid.Rows[0].Selected = true;
            Application.DoEvents();
            Label l_Subject = (Label)typeof(SysMailPreviewTabControl).GetField("m_lblSubject", BindingFlags.Instance | BindingFlags.NonPublic)
                                     .GetValue(MainWindowFixture.Find<SysMailPreviewTabControl>(m_Fixture.View));
            Assert.NotEqual("", l_Subject.Text);

            ToolbarItem("toolStrpBtn_Close").PerformClick();
            Assert.Equal(0, Mails().Rows.Count);
            Assert.Equal("", l_Subject.Text);
        }

        [Fact]
        public void StopEndsTheScanAndKeepsTheMailsReadSoFar()
        {
            // At the first mail the user clicks Stop on the scan dialog.
            TORTEZA.DXLReaderEngine.DXLManager.Item_Found l_ClickStop = delegate
            {
                m_Fixture.View.Invoke((MethodInvoker)delegate
                {
                    foreach (ScanProgressView l_Scan in Application.OpenForms.OfType<ScanProgressView>().Where(f => f.Visible).ToList())
                        l_Scan.Controls.OfType<Button>().Single().PerformClick();
                });
            };
            ViewManager.m_objDXLManager.eItemFound += l_ClickStop;
            try
            {
                // mailbox.dxl holds two mails.
                AddFile(Path.Combine(m_Fixture.Root, "A", "mailbox.dxl"));
                DateTime l_Until = DateTime.Now.AddSeconds(2);
                while (DateTime.Now < l_Until)
                    Application.DoEvents();
                Assert.Equal("Re: Q1 report", Assert.Single(Mails().Rows.Cast<DataRow>())["Subject"]);
            }
            finally
            {
                ViewManager.m_objDXLManager.eItemFound -= l_ClickStop;
                ToolbarItem("toolStrpBtn_Close").PerformClick();
            }
        }
    }
}
