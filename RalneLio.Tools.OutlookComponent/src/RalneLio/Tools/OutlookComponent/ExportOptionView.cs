/*
 * Code-behind for the export-options dialog: it keeps the chosen export format, naming convention,
 * destination path and cancel flag in fields that the presenter built in the constructor reads
 * through the internal properties. Export, Browse and Cancel clicks are passed on to that
 * presenter, and the Export click first stores the destination path it needs. The radio-button and
 * checkbox handlers keep the enabled state of dependent controls in step with the chosen format
 * and hierarchy option. Nearly every handler catches exceptions and logs them through
 * m_objLogFile, so a failing handler leaves the dialog open. The title panel serves as the drag
 * handle for moving the window.
 */
using System;
using System.Collections.Generic;
using Logger;
using System.Windows.Forms;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTreeView;
using System.Runtime.InteropServices;
using GalneVan.Tools.SysCheckBox;

namespace RalneLio.Tools.OutlookComponent
{
    /// <summary>
    /// Denotes the view for showing formats for exporting emails.
    /// </summary>
    public partial class ExportOptionView : SysForm
    {
        #region data Members
        /// <summary>
        /// Passed both to the ExceptionLogger constructor and as the class argument of every
        /// LogError call, so log entries from this form carry this name.
        /// </summary>
        private const string CLASS_NAME = "ExportOptionView";
        /// <summary>
        /// Created in the constructor right after the controls exist; the click handlers depend on
        /// it being non-null.
        /// </summary>
        private ExportOptionPresenter m_ExpOptPresenterObj = null;
        /// <summary>
        /// Filled by the Export click just before ExportClicked runs, either from the application's
        /// startup folder or from the read-only path text box.
        /// </summary>
        private string destPath;
        /// <summary>
        /// Set by InitializeComponent from the product edition, then overwritten by whichever
        /// format radio button becomes checked last.
        /// </summary>
        private Common.ExportAs expAs;
        private Common.ExportType expType;
        /// <summary>
        /// Starts as the enum's zero value and changes only when the combo box selection maps to a
        /// known text.
        /// </summary>
        private Common.NamingConvention nameConv = default(Common.NamingConvention);
        /// <summary>
        /// Changed only through ExportCanceled, whose setter also closes the form.
        /// </summary>
        private bool expCanceled = false;

        //Window Constants & Functions for form moving.
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HTCAPTION = 0x2;
        
        /// <summary>
        /// Releases the mouse capture the title panel took on MouseDown, so the window manager can
        /// take over the drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Set to true by CollectCheckedFolders and never reset in this class, so once any checked
        /// node is found it stays true for this form instance.
        /// </summary>
        bool m_FolderSelected = false;

        /// <summary>
        /// Raised once for each checked node that CollectCheckedFolders visits.
        /// </summary>
        internal delegate void TreeViewAfterChk(TreeNode e);
        internal event TreeViewAfterChk evt_TreeViewAfterChk;

        #endregion       

        #region Properties
        internal string DestPath
        {
            get { return destPath; }
            set { destPath = value; }
        }

        internal Common.ExportAs ExpAs
        {
            get { return expAs; }
            set { expAs = value; }
        }

        internal Common.ExportType ExpType
        {
            get { return expType; }
            set { expType = value; }
        }

        /// <summary>
        /// Assigning any value, true or false, stores it and then closes the form, so the flag is
        /// read after the dialog has ended.
        /// </summary>
        internal bool ExportCanceled
        {
            get { return expCanceled; }
            set
            {
                expCanceled = value;
                this.Close();
            }
        }

        internal Common.NamingConvention NameConv
        {
            get { return nameConv; }
            set { nameConv = value; }
        }

        /// <summary>
        /// Reads the checkbox live, so the value reflects its state at the moment of reading, not
        /// at Export time.
        /// </summary>
        internal bool IsSplitPSTSelected
        {
            get { return sysCheckBoxSplitPST.Checked; }
        }

        /// <summary>
        /// The cast from decimal truncates toward zero; with no Minimum, Maximum or DecimalPlaces
        /// set in the designer, the control's defaults apply (whole numbers 0 to 100), read against
        /// the GB label, e.g. 5 gives 5.
        /// </summary>
        internal long SplitCount
        {
            get { return (long)numericUpDownSplitLimit.Value; }
        }

        #region Resource String Properties

        /// <summary>
        /// Write-only text setters that let code outside the form relabel controls, such as with
        /// localized resource strings, without reaching the controls directly.
        /// </summary>
        internal string sysTextBoxText
        {
            set { this.sysTextBox_DestPath.Text = value; }
        }

        internal string sysLabel_TitleText
        {
            set { this.sysLabel_Title.Text = value; }
        }

        internal string sysgroupBox_ExportAsText
        {
            set { this.sysgroupBox_ExportAs.Text = value; }
        }

        internal string sysRadioBtn_PSTText
        {
            set { this.sysRadioBtn_PST.Text = value; }
        }

        internal string sysRadioBtn_MSGText
        {
            set { this.sysRadioBtn_MSG.Text = value; }
        }

        internal string sysRadioBtn_EMLText
        {
            set { this.sysRadioBtn_EML.Text = value; }
        }

        internal string sysRadioBtn_PDFText
        {
            set { this.sysRadioBtnPDF.Text = value; }
        }

        internal string sysGrpBox_NamConvText
        {
            set { this.sysGrpBox_NamConv.Text = value; }
        }

        internal string sysGroupBox_DestText
        {
            set { this.sysGroupBox_Dest.Text = value; }
        }

        internal string sysButton_BrowseText
        {
            set { this.sysButton_Browse.Text = value; }
        }

        internal string sysButton_ExportText
        {
            set { this.sysButton_Export.Text = value; }
        }

        internal string sysButton_CancelText
        {
            set { this.sysButton_Cancel.Text = value; }
        }

        internal string sysGrpBox_FolderTreeText
        {
            set { this.sysGrpBox_FolderTree.Text = value; }
        }

        internal string sysLbl_SelectDestMsgText
        {
            set { this.sysLbl_SelectDestMsg.Text = value; }
        }
        #endregion Resource String Properties

        #endregion Properties      
         
        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        public ExportOptionView()

        {
            // Must run first, because the presenter and Init touch controls; it also sets ExpAs
            // and the checked format for the recognised editions.
            InitializeComponent();
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            m_ExpOptPresenterObj = new ExportOptionPresenter(this);
            // Narrows the form to the options panel (368 of the designer's 491 pixels), cutting
            // off the folder-tree column on the right until ShowFolderSelTreeView widens it.
            Width = sysPanel_Body.Width;
            // Runs after the presenter exists, since Init calls into it.
            Init();
        }

        /// <summary>
        /// Initializes the form members.
        /// </summary>
        private void Init()
        {
            try
            {
                // A failure here is only logged, leaving the designer's default texts on the
                // controls.
                m_ExpOptPresenterObj.InitializeControlTextFromResource();
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "Init", exep);
            }
        }

        /// <summary>
        /// Export button click of the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // With "Store At Source Location" checked, the text box is ignored and the
                // application's startup folder is used; DestPath is set here so it is current when
                // ExportClicked runs.
                if (rdbSameSource.Checked)
                {
                    DestPath = Application.StartupPath;
                }
                else
                {
                    DestPath = sysTextBox_DestPath.Text;
                }
                m_ExpOptPresenterObj.ExportClicked();
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Export_Click", exep);
            }
        }

        /// <summary>
        /// To browse for a folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.BrowseClicked();
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", exep);
            }
        }

        /// <summary>
        /// Export as PST radio button is checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_PST_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Radio buttons raise CheckedChanged both when gaining and when losing the check,
                // so this handler also does the disabling for the other formats in its else
                // branch.
                if (sysRadioBtn_PST.Checked)
                {
                    ExpAs = Common.ExportAs.PST;
                    comboBox_NamConv.Enabled = false;
                    sysGrpBox_NamConv.Enabled = false;
                    // The destination hint is fetched by resource key in the current application
                    // language whenever PST is chosen.
                    sysLbl_SelectDestMsgText = Common.ClassObjects.ResourceStrManager.GetString("EXPORTOPTION_SELECT_DEST_FOLDER_MSG", Common.Strings.AppLanguage);
                    sysCheckBoxSplitPST.Enabled = true;
                    // The split-size box and its GB label follow the split checkbox, matching
                    // sysCheckBox1_CheckedChanged, e.g. split unchecked leaves both disabled.
                    if (sysCheckBoxSplitPST.Checked)
                    {
                        numericUpDownSplitLimit.Enabled = true;
                        sysLabelGB.Enabled = true;
                    }
                    else
                    {
                        numericUpDownSplitLimit.Enabled = false;
                        sysLabelGB.Enabled = false;
                    }
                }
                else
                {
                    sysCheckBoxSplitPST.Enabled = false;
                    numericUpDownSplitLimit.Enabled = false;
                    sysLabelGB.Enabled = false;
                }
                // Disabling the flat and same-source options does not uncheck them, so a choice of
                // either made earlier stays checked.
                if (sysRadioBtn_PST.Checked)
                {
                    rdbNoHierarchy.Enabled = false;
                    rdbSameSource.Enabled = false;
                    ExpAs = Common.ExportAs.PST;
                    comboBox_NamConv.Enabled = false;
                    sysGrpBox_NamConv.Enabled = false;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_PST_CheckedChanged", exep);
            }
        }

        /// <summary>
        /// Export as MSG radio button is checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_MSG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only when gaining the check; the disabling of split controls on leaving PST
                // is done by the PST handler's else branch.
                if (sysRadioBtn_MSG.Checked)
                {
                    rdbNoHierarchy.Enabled = true;
                    rdbSameSource.Enabled = true;
                    ExpAs = Common.ExportAs.MSG;
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_MSG_CheckedChanged", exep);
            }
        }

        /// <summary>
        /// Export as EML radio button is checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtn_EML_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same enabling steps as MSG and PDF, differing only in the ExpAs value stored.
                if (sysRadioBtn_EML.Checked)
                {
                    rdbNoHierarchy.Enabled = true;
                    rdbSameSource.Enabled = true;
                    ExpAs = Common.ExportAs.EML;
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_EML_CheckedChanged", exep);
            }
        }

        /// <summary>
        /// Cancel Button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.CancelClicked();
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", exep);
            }
        }

        /// <summary>
        /// To check if there are some mails selected.
        /// </summary>
        /// <returns></returns>
        internal bool CheckIfMailsSelectedForExport()
        {
            bool retVal = false;
            
            try
            {
                // True only when the shared checked-folder list in ViewManager holds at least one
                // entry; any exception is logged and false is returned.
                if (ViewManager.m_objCheckedFolderListForExport.Count > 0)
                {
                    retVal = true;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfMailsSelectedForExport", exep);
            }

            return retVal;
        }

        /// <summary>
        /// To add naming convention to combobox,
        /// </summary>
        /// <param name="p_NameConvLst"></param>
        internal void AddNamingConvToComboBox(List<string> p_NameConvLst)
        {
            try
            {
                // Items are appended in list order, so a second call adds them again after the
                // first set.
                for (int iNamConvCount = 0; iNamConvCount < p_NameConvLst.Count; iNamConvCount++)
                {
                    comboBox_NamConv.Items.Add(p_NameConvLst[iNamConvCount]);
                }
                // Selecting the first entry raises SelectedIndexChanged, which sets NameConv from
                // its text; an empty list throws here on Items[0], which is caught and logged,
                // leaving no selection and NameConv at its default.
                comboBox_NamConv.SelectedItem = Convert.ToString(comboBox_NamConv.Items[0]);
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddNamingConvToComboBox", exep);
            }
        }

        /// <summary>
        /// To show folder tree and select the folders for export.
        /// </summary>
        /// <param name="p_FolderTree"></param>
        /// <param name="p_ImgLst"></param>
        internal void ShowFolderSelTreeView(TreeNodeCollection p_FolderTree, ImageList p_ImgLst)
        {
            try
            {
                // A null collection does nothing; otherwise each top-level node is cloned with its
                // subtree and added, so the source tree is not changed.
                if (p_FolderTree != null)
                {
                    sysTreeView_FolderList.ImageList = p_ImgLst;
                    sysPanel_Body.Dock = DockStyle.Left;
                    // Widens the form to both panels, e.g. 368 + 123 = 491 with the designer's
                    // sizes.
                    Width = sysPanel_Body.Width + sysPnl_FolderTree.Width;
                    // The tree panel stays hidden even though the form has been widened to make
                    // room for it.
                    sysPnl_FolderTree.Visible = false;
                    foreach (TreeNode tna_LoopVar1 in p_FolderTree)
                    {
                        sysTreeView_FolderList.Nodes.Add((TreeNode)tna_LoopVar1.Clone());
                        sysTreeView_FolderList.ExpandAll();
                    }
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowFolderSelTreeView", exep);
            }
        }

        /// <summary>
        /// To check which nodes are checked for export.
        /// </summary>
        /// <param name="p_TreeNode"></param>
        private bool CollectCheckedFolders(TreeNode p_TreeNode)
        {
            // Walks the subtree depth-first, visiting each node before its children, and raises
            // evt_TreeViewAfterChk for every checked node; errors are logged under the method name
            // "CheckIfNodeChecked".
            try
            {
                if (p_TreeNode != null)
                {
                    if (p_TreeNode.Checked == true)
                    {
                        m_FolderSelected = true;
                        if (evt_TreeViewAfterChk != null)
                        {
                            evt_TreeViewAfterChk.Invoke(p_TreeNode);
                        }
                    }
                    if (p_TreeNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode tnaLoopVar in p_TreeNode.Nodes)
                        {
                            // The recursive return value is not needed, because the shared
                            // m_FolderSelected field carries the result.
                            CollectCheckedFolders(tnaLoopVar);
                        }
                    }
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfNodeChecked", exep);
            }
            // Reflects every call made so far on this form, not only this subtree.
            return m_FolderSelected;
        }

        private void comboBox_NamConv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Maps the exact display text, case-sensitively, to a naming-convention value; a
                // text not listed leaves NameConv unchanged, and a null SelectedItem throws and is
                // logged.
                switch (comboBox_NamConv.SelectedItem.ToString())
                {
                    case "Subject":
                        NameConv = Common.NamingConvention.Subject;
                        break;
                    case "Subject+Date(DD-MM-YYYY)":
                        NameConv = Common.NamingConvention.Subject_Date_DD_MM_YYYY;
                        break;
                    case "From+Subject+Date(YYYY-MM-DD)":
                        NameConv = Common.NamingConvention.From_Subject_Date_YYYY_MM_DD;
                        break;
                    case "Date(DD-MM-YYYY)+From+Subject":
                        NameConv = Common.NamingConvention.Date_DD_MM_YYYY_From_Subject;
                        break;
                    case "Date(YYYY-MM-DD)+From+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_From_Subject;
                        break;
                    case "Date(MM-DD-YYYY)+Subject+From":
                        NameConv = Common.NamingConvention.Date_MM_DD_YYYY_Subject_From;
                        break;
                    case "Date(YYYY-MM-DD)+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_Subject;
                        break;
                    case "AutoIncrement":
                        NameConv = Common.NamingConvention.AutoIncrement;
                        break;
                    case "With MD5":
                        NameConv = Common.NamingConvention.With_MD5;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "comboBox_NamConv_SelectedIndexChanged", exep);
            }
        }

        /// <summary>
        /// Radio button of the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysRadioBtnPDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Same enabling steps as MSG and EML, storing PDF as the format.
                if (sysRadioBtnPDF.Checked)
                {
                    rdbNoHierarchy.Enabled = true;
                    rdbSameSource.Enabled = true;
                    ExpAs = Common.ExportAs.PDF;
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtnPDF_CheckedChanged", exep);
            }
        }

        #region Folder Tree
        /// <summary>
        /// The sysTreeView_FolderList_AfterCheck event.
        /// </summary>
        /// <param name="sender">The sender <see cref="object"/></param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/></param>
        private void sysTreeView_FolderList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Setting a child's Checked in CheckChildNodes raises AfterCheck again for that
                // child, so the value cascades down the whole subtree, e.g. checking a root sets
                // child A, and A's event then sets grandchild B.
                CheckChildNodes(e.Node, e.Node.Checked);
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysTreeView_FolderList_AfterCheck", exep);
            }
        }

        private void CheckChildNodes(TreeNode p_TreeNodeObj, bool p_ChkValue)
        {
            try
            {
                // Logs a null node instead of throwing, then leaves the tree untouched.
                if (p_TreeNodeObj == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", "TreeNode is null");
                    return;
                }
                // Only direct children are set here; deeper levels are reached through the
                // AfterCheck events this raises.
                foreach (TreeNode tnaLoopVar in p_TreeNodeObj.Nodes)
                {
                    tnaLoopVar.Checked = p_ChkValue;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", exep);
            }
        }

        private void AfterChk(object e)
        {
            try
            {
                if (evt_TreeViewAfterChk != null)
                {
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, "AfterChk", exep);
            }
        }
        #endregion
        private void rdbSameSource_CheckedChanged(object sender, EventArgs e)
        {
            const string METHOD_NAME = "rdbSameSource_CheckedChanged";
            try
            {
                if (rdbSameSource.Checked)
                {
                    sysTextBox_DestPath.Enabled = false;
                    sysButton_Browse.Enabled = false;
                }
                else
                {
                    sysTextBox_DestPath.Enabled = true;
                    sysButton_Browse.Enabled = true;
                }
            }
            catch (Exception exep)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exep);
            }
        }
        /// <summary>
        /// Wired to "Store At Source Location", and it runs on both check and uncheck, disabling
        /// the path box and Browse every time; they are enabled again only by the other two
        /// hierarchy handlers.
        /// </summary>
        private void rdbSameSource_CheckedChanged_1(object sender, EventArgs e)
        {
            try
            {
                sysTextBox_DestPath.Enabled = false;
                sysButton_Browse.Enabled = false;
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// Runs on both check and uncheck and always enables the destination controls, so a
        /// destination can be entered when flat hierarchy is chosen.
        /// </summary>
        private void rdbNoHierarchy_CheckedChanged(object sender, EventArgs e)
        {
            sysTextBox_DestPath.Enabled = true;
            sysButton_Browse.Enabled = true;
        }

        /// <summary>
        /// Same as the flat-hierarchy handler, enabling the destination controls whenever this
        /// button's state changes.
        /// </summary>
        private void rdbHierarchy_CheckedChanged(object sender, EventArgs e)
        {
            sysTextBox_DestPath.Enabled = true;
            sysButton_Browse.Enabled = true;
        }

        /// <summary>
        /// The split-size box and GB label follow the checkbox directly, in the same way the PST
        /// handler sets them when PST is chosen.
        /// </summary>
        private void sysCheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (sysCheckBoxSplitPST.Checked)
            {
                numericUpDownSplitLimit.Enabled = true;
                sysLabelGB.Enabled = true;
            }
            else
            {
                numericUpDownSplitLimit.Enabled = false;
                sysLabelGB.Enabled = false;
            }
        }

        private void sysPnl_NamingConv_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Acts on the left button only; capture is released before the message is sent so Windows
        /// can drive the move.
        /// </summary>
        private void sysPanel_Title_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }
        #endregion Methods
    }
}
