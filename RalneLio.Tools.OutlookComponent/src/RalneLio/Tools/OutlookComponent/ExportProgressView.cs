/*
 * Shows an export progress dialog with a title, the current folder name, an item count and a Stop
 * button. The constructor builds the controls and then hands the form to a new
 * ExportProgressPresenter. Text reaches the labels only through the write-only properties.
 * Pressing Stop sets m_ExportStopped, disables the button and raises eExportStopBtnClicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shows the folder being exported and the count of items exported so far.
    /// </summary>
    public class ExportProgressView : Form
    {
        internal delegate void ExportStopBtnClicked();
        internal event ExportStopBtnClicked eExportStopBtnClicked;

        /// <summary>
        /// Set when the user pressed Stop; the presenter reads it when the export ends.
        /// </summary>
        internal bool m_ExportStopped = false;

        private ExportProgressPresenter m_ExpPrgPresenterObj;
        private Label m_lblTitle;
        private Label m_lblFolderCaption;
        private Label m_lblFolderName;
        private Label m_lblItemCntCaption;
        private Label m_lblItemCount;
        private Button m_btnStop;

        /// <summary>
        /// These setters write straight into the labels, so they only work after
        /// InitializeComponent has created them. Before that the labels are null.
        /// </summary>
        internal string sysLabel_TitleText { set { m_lblTitle.Text = value; } }
        internal string sysLabel_FolderText { set { m_lblFolderCaption.Text = value; } }
        internal string sysLabel_ItemCntText { set { m_lblItemCntCaption.Text = value; } }
        internal string sysButton_StopText { set { m_btnStop.Text = value; } }
        internal string sysLabel_FolderNameText { set { m_lblFolderName.Text = value; } }
        internal string sysLabel_ItemCountText { set { m_lblItemCount.Text = value; } }

        public ExportProgressView()
        {
            InitializeComponent();
            // The presenter is created after InitializeComponent, so the labels already exist if
            // it sets their text.
            m_ExpPrgPresenterObj = new ExportProgressPresenter(this);
        }

        private void InitializeComponent()
        {
            m_lblTitle = new Label();
            m_lblFolderCaption = new Label();
            m_lblFolderName = new Label();
            m_lblItemCntCaption = new Label();
            m_lblItemCount = new Label();
            m_btnStop = new Button();
            SuspendLayout();

            m_lblTitle.Location = new Point(12, 9);
            m_lblTitle.Size = new Size(400, 18);
            m_lblTitle.Font = new Font(Font, FontStyle.Bold);
            m_lblFolderCaption.Location = new Point(12, 36);
            m_lblFolderCaption.Size = new Size(100, 18);
            m_lblFolderName.Location = new Point(115, 36);
            m_lblFolderName.Size = new Size(297, 18);
            m_lblFolderName.AutoEllipsis = true;
            m_lblItemCntCaption.Location = new Point(12, 58);
            m_lblItemCntCaption.Size = new Size(100, 18);
            m_lblItemCount.Location = new Point(115, 58);
            m_lblItemCount.Size = new Size(297, 18);
            m_btnStop.Location = new Point(337, 84);
            m_btnStop.Text = "Stop";
            m_btnStop.Click += new EventHandler(m_btnStop_Click);

            ClientSize = new Size(424, 118);
            Controls.AddRange(new Control[] { m_lblTitle, m_lblFolderCaption, m_lblFolderName, m_lblItemCntCaption, m_lblItemCount, m_btnStop });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export";
            ResumeLayout(false);
        }

        private void m_btnStop_Click(object sender, EventArgs e)
        {
            m_ExportStopped = true;
            // Disabling the button blocks a second click, so the button raises the event at most
            // once per dialog.
            m_btnStop.Enabled = false;
            // When no handler is attached, the event is skipped, but the stop flag stays set.
            if (eExportStopBtnClicked != null)
            {
                eExportStopBtnClicked();
            }
        }
    }
}
