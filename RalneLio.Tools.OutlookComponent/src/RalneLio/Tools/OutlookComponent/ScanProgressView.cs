/*
 * Dialog that shows the scan of one file: the constructor keeps the file path, builds the labels
 * and the Stop button, shows the path, then creates a presenter that loads the captions from
 * resources. The internal setters let the presenter write the size, the creation date and the
 * percentage as the scan runs. Stop raises eStopScanBtnClicked with the dialog's own path and then
 * closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Shows the file being scanned, its size, its creation date and the scan's percentage.
    /// </summary>
    public class ScanProgressView : Form
    {
        /// <summary>
        /// Subscribers learn which file's scan to stop, because the dialog passes its own path.
        /// </summary>
        internal delegate void StopScanBtnClicked(string p_FilePath);
        internal event StopScanBtnClicked eStopScanBtnClicked;

        /// <summary>
        /// Kept so that Stop can report which file this dialog belongs to.
        /// </summary>
        private string m_FilePath;
        private ScanProgressPresenter m_ScanPrgPresenterObj;
        private Label m_lblHeader;
        private Label m_lblFileCaption;
        private Label m_lblFile;
        private Label m_lblSizeCaption;
        private Label m_lblSize;
        private Label m_lblCreatedCaption;
        private Label m_lblCreated;
        private Label m_lblPercent;
        private Button m_btnStop;

        internal string LabelHeaderText { set { m_lblHeader.Text = value; } }
        internal string LabelProgressFile { set { m_lblFileCaption.Text = value; } }
        internal string LabelFileSize { set { m_lblSizeCaption.Text = value; } }
        internal string LabelFileCreatedOn { set { m_lblCreatedCaption.Text = value; } }
        internal string BtnStopText { set { m_btnStop.Text = value; } }
        internal string LabelSize { set { m_lblSize.Text = value; } }
        internal string LabelFileCreated { set { m_lblCreated.Text = value; } }
        internal string LabelProgressPercent { set { m_lblPercent.Text = value; } }

        public ScanProgressView(string p_FilePath)
        {
            m_FilePath = p_FilePath;
            // Runs before the path label is set and before the presenter is created, because both
            // write to labels that it creates.
            InitializeComponent();
            m_lblFile.Text = p_FilePath;
            m_ScanPrgPresenterObj = new ScanProgressPresenter(this);
            // Captions come from resources after construction, so the texts set in
            // InitializeComponent, such as "Stop" and "Scan", are only defaults.
            m_ScanPrgPresenterObj.InitializeControlsFromResource();
        }

        private void InitializeComponent()
        {
            m_lblHeader = new Label();
            m_lblFileCaption = new Label();
            m_lblFile = new Label();
            m_lblSizeCaption = new Label();
            m_lblSize = new Label();
            m_lblCreatedCaption = new Label();
            m_lblCreated = new Label();
            m_lblPercent = new Label();
            m_btnStop = new Button();
            SuspendLayout();

            m_lblHeader.Location = new Point(12, 9);
            m_lblHeader.Size = new Size(400, 18);
            m_lblHeader.Font = new Font(Font, FontStyle.Bold);
            m_lblFileCaption.Location = new Point(12, 36);
            m_lblFileCaption.Size = new Size(90, 18);
            m_lblFile.Location = new Point(105, 36);
            m_lblFile.Size = new Size(307, 18);
            m_lblFile.AutoEllipsis = true;
            m_lblSizeCaption.Location = new Point(12, 58);
            m_lblSizeCaption.Size = new Size(90, 18);
            m_lblSize.Location = new Point(105, 58);
            m_lblSize.Size = new Size(307, 18);
            m_lblCreatedCaption.Location = new Point(12, 80);
            m_lblCreatedCaption.Size = new Size(90, 18);
            m_lblCreated.Location = new Point(105, 80);
            m_lblCreated.Size = new Size(307, 18);
            m_lblPercent.Location = new Point(12, 108);
            m_lblPercent.Size = new Size(100, 18);
            m_lblPercent.Text = "0%";
            m_btnStop.Location = new Point(337, 104);
            m_btnStop.Text = "Stop";
            m_btnStop.Click += new EventHandler(m_btnStop_Click);

            ClientSize = new Size(424, 138);
            Controls.AddRange(new Control[] { m_lblHeader, m_lblFileCaption, m_lblFile, m_lblSizeCaption, m_lblSize, m_lblCreatedCaption, m_lblCreated, m_lblPercent, m_btnStop });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Scan";
            ResumeLayout(false);
        }

        /// <summary>
        /// Asks for the scan of this dialog's file to stop, and closes the dialog.
        /// </summary>
        private void m_btnStop_Click(object sender, EventArgs e)
        {
            // With no subscriber nothing is raised, but the dialog still closes.
            if (eStopScanBtnClicked != null)
            {
                eStopScanBtnClicked(m_FilePath);
            }
            Close();
        }
    }
}
