namespace RalneLio.Tools.OutlookComponent
{
    public partial class ExportOptionView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls of the form. The layout and the default export format
        /// depend on the product edition; unknown editions get no controls.
        /// </summary>
        private void InitializeComponent()
        {
            bool pdfOrMsgProduct = Common.Strings.Product.Equals("DXL To PDF Converter", System.StringComparison.CurrentCultureIgnoreCase)
                || Common.Strings.Product.Equals("DXL To MSG Converter", System.StringComparison.CurrentCultureIgnoreCase);
            if (!pdfOrMsgProduct && !Common.Strings.Product.Equals("DXL To Outlook Converter", System.StringComparison.CurrentCultureIgnoreCase))
            {
                return;
            }
            bool outlookLayout = !pdfOrMsgProduct;

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptionView));
            this.sysTableLayoutPanel_Main = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Export = new GalneVan.Tools.SysButton.SysButton();
            this.sysPnlMainBody = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysPnl_FolderTree = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBox_FolderTree = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysTreeView_FolderList = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysPanel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysTblLayOutPnl_ExpOptions = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPnl_ExpAs = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysgroupBox_ExportAs = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysLabelGB = new System.Windows.Forms.Label();
            this.numericUpDownSplitLimit = new System.Windows.Forms.NumericUpDown();
            this.sysCheckBoxSplitPST = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.lblSteps = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.sysRadioBtnPDF = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_EML = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_MSG = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_PST = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysPnl_NamingConv = new GalneVan.Tools.SysPanel.SysPanel();
            this.GroupBoxHierarchy = new System.Windows.Forms.GroupBox();
            this.rdbSameSource = new System.Windows.Forms.RadioButton();
            this.rdbNoHierarchy = new System.Windows.Forms.RadioButton();
            this.rdbHierarchy = new System.Windows.Forms.RadioButton();
            this.sysGrpBox_NamConv = new GalneVan.Tools.SysButton.SysGroupBox();
            this.comboBox_NamConv = new System.Windows.Forms.ComboBox();
            this.sysPnl_Dest = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBox_Dest = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysLbl_SelectDestMsg = new GalneVan.Tools.SysButton.SysLabel();
            this.sysTextBox_DestPath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysTableLayoutPanel_Main.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.sysPnlMainBody.SuspendLayout();
            this.sysPnl_FolderTree.SuspendLayout();
            this.sysGrpBox_FolderTree.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysTblLayOutPnl_ExpOptions.SuspendLayout();
            this.sysPnl_ExpAs.SuspendLayout();
            this.sysgroupBox_ExportAs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSplitLimit)).BeginInit();
            this.sysPnl_NamingConv.SuspendLayout();
            this.GroupBoxHierarchy.SuspendLayout();
            this.sysGrpBox_NamConv.SuspendLayout();
            this.sysPnl_Dest.SuspendLayout();
            this.sysGroupBox_Dest.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanel_Main
            // 
            this.sysTableLayoutPanel_Main.ColumnCount = 1;
            this.sysTableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Bottom, 0, 2);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPnlMainBody, 0, 1);
            this.sysTableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Main.Name = "sysTableLayoutPanel_Main";
            this.sysTableLayoutPanel_Main.RowCount = 3;
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.sysTableLayoutPanel_Main.Size = new System.Drawing.Size(491, outlookLayout ? 413 : 291);
            this.sysTableLayoutPanel_Main.TabIndex = 0;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.sysPanel_Title.BackgroundImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.TitleBack;
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Title.Size = new System.Drawing.Size(491, 25);
            this.sysPanel_Title.TabIndex = 0;
            this.sysPanel_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sysPanel_Title_MouseDown);
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(90, 15);
            this.sysLabel_Title.TabIndex = 0;
            this.sysLabel_Title.Text = "Export Options";
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackgroundImage = global::RalneLio.Tools.OutlookComponent.Properties.Resources.back3;
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Export);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(0, outlookLayout ? 381 : 259);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(491, 32);
            this.sysPanel_Bottom.TabIndex = 1;
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(413, 5);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Text = "Cancel";
            this.sysButton_Cancel.UseVisualStyleBackColor = true;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // sysButton_Export
            // 
            this.sysButton_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Export.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Export.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Export.Location = new System.Drawing.Point(332, 5);
            this.sysButton_Export.Name = "sysButton_Export";
            this.sysButton_Export.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Export.TabIndex = 0;
            this.sysButton_Export.Text = "Export";
            this.sysButton_Export.UseVisualStyleBackColor = true;
            this.sysButton_Export.Click += new System.EventHandler(this.sysButton_Export_Click);
            // 
            // sysPnlMainBody
            // 
            this.sysPnlMainBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnlMainBody.Controls.Add(this.sysPnl_FolderTree);
            this.sysPnlMainBody.Controls.Add(this.sysPanel_Body);
            this.sysPnlMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlMainBody.DoubleBuffer = false;
            this.sysPnlMainBody.IsCurledEdge = false;
            this.sysPnlMainBody.Location = new System.Drawing.Point(0, 25);
            this.sysPnlMainBody.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlMainBody.Name = "sysPnlMainBody";
            this.sysPnlMainBody.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnlMainBody.Size = new System.Drawing.Size(491, outlookLayout ? 356 : 234);
            this.sysPnlMainBody.TabIndex = 2;
            // 
            // sysPnl_FolderTree
            // 
            this.sysPnl_FolderTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnl_FolderTree.Controls.Add(this.sysGrpBox_FolderTree);
            this.sysPnl_FolderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_FolderTree.DoubleBuffer = false;
            this.sysPnl_FolderTree.IsCurledEdge = false;
            this.sysPnl_FolderTree.Location = new System.Drawing.Point(368, 0);
            this.sysPnl_FolderTree.Name = "sysPnl_FolderTree";
            this.sysPnl_FolderTree.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_FolderTree.Size = new System.Drawing.Size(123, outlookLayout ? 356 : 234);
            this.sysPnl_FolderTree.TabIndex = 3;
            this.sysPnl_FolderTree.Visible = false;
            // 
            // sysGrpBox_FolderTree
            // 
            this.sysGrpBox_FolderTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysGrpBox_FolderTree.Controls.Add(this.sysTreeView_FolderList);
            this.sysGrpBox_FolderTree.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_FolderTree.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_FolderTree.Location = new System.Drawing.Point(0, 0);
            this.sysGrpBox_FolderTree.Name = "sysGrpBox_FolderTree";
            this.sysGrpBox_FolderTree.Size = new System.Drawing.Size(120, outlookLayout ? 352 : 230);
            this.sysGrpBox_FolderTree.TabIndex = 0;
            this.sysGrpBox_FolderTree.TabStop = false;
            this.sysGrpBox_FolderTree.Text = "Select folders";
            // 
            // sysTreeView_FolderList
            // 
            this.sysTreeView_FolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysTreeView_FolderList.CheckBoxes = true;
            this.sysTreeView_FolderList.FullRowSelect = true;
            this.sysTreeView_FolderList.Location = new System.Drawing.Point(6, 18);
            this.sysTreeView_FolderList.Name = "sysTreeView_FolderList";
            this.sysTreeView_FolderList.ShowLines = false;
            this.sysTreeView_FolderList.Size = new System.Drawing.Size(108, outlookLayout ? 326 : 204);
            this.sysTreeView_FolderList.TabIndex = 0;
            this.sysTreeView_FolderList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeView_FolderList_AfterCheck);
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPanel_Body.Controls.Add(this.sysTblLayOutPnl_ExpOptions);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Left;
            this.sysPanel_Body.DoubleBuffer = false;
            this.sysPanel_Body.IsCurledEdge = false;
            this.sysPanel_Body.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Body.Size = new System.Drawing.Size(368, outlookLayout ? 356 : 234);
            this.sysPanel_Body.TabIndex = 2;
            // 
            // sysTblLayOutPnl_ExpOptions
            // 
            this.sysTblLayOutPnl_ExpOptions.ColumnCount = 1;
            this.sysTblLayOutPnl_ExpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_ExpAs, 0, 0);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_NamingConv, 0, 1);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_Dest, 0, 2);
            this.sysTblLayOutPnl_ExpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblLayOutPnl_ExpOptions.Location = new System.Drawing.Point(0, 0);
            this.sysTblLayOutPnl_ExpOptions.Margin = new System.Windows.Forms.Padding(0);
            this.sysTblLayOutPnl_ExpOptions.Name = "sysTblLayOutPnl_ExpOptions";
            this.sysTblLayOutPnl_ExpOptions.RowCount = 3;
            if (outlookLayout)
            {
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.10191F));
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.37694F));
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 18.52114F));
            }
            else
            {
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70.55373F));
                this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 29.44627F));
            }
            this.sysTblLayOutPnl_ExpOptions.Size = new System.Drawing.Size(368, outlookLayout ? 356 : 234);
            this.sysTblLayOutPnl_ExpOptions.TabIndex = 5;
            // 
            // sysPnl_ExpAs
            // 
            this.sysPnl_ExpAs.Controls.Add(this.sysgroupBox_ExportAs);
            this.sysPnl_ExpAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_ExpAs.DoubleBuffer = false;
            this.sysPnl_ExpAs.IsCurledEdge = false;
            this.sysPnl_ExpAs.Location = new System.Drawing.Point(0, 0);
            this.sysPnl_ExpAs.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_ExpAs.Name = "sysPnl_ExpAs";
            this.sysPnl_ExpAs.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_ExpAs.Size = new System.Drawing.Size(368, outlookLayout ? 132 : 1);
            this.sysPnl_ExpAs.TabIndex = 0;
            // 
            // sysgroupBox_ExportAs
            // 
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelGB);
            this.sysgroupBox_ExportAs.Controls.Add(this.numericUpDownSplitLimit);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysCheckBoxSplitPST);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblSteps);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblStep3);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblStep2);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblStep1);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtnPDF);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_EML);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_MSG);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_PST);
            this.sysgroupBox_ExportAs.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysgroupBox_ExportAs.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysgroupBox_ExportAs.Location = new System.Drawing.Point(3, 0);
            this.sysgroupBox_ExportAs.Margin = new System.Windows.Forms.Padding(0);
            this.sysgroupBox_ExportAs.Name = "sysgroupBox_ExportAs";
            this.sysgroupBox_ExportAs.Padding = new System.Windows.Forms.Padding(0);
            this.sysgroupBox_ExportAs.Size = new System.Drawing.Size(362, 137);
            this.sysgroupBox_ExportAs.TabIndex = 0;
            this.sysgroupBox_ExportAs.TabStop = false;
            this.sysgroupBox_ExportAs.Text = "Export As";
            // 
            // sysLabelGB
            // 
            this.sysLabelGB.AutoSize = true;
            this.sysLabelGB.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelGB.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelGB.Location = new System.Drawing.Point(172, 56);
            this.sysLabelGB.Name = "sysLabelGB";
            this.sysLabelGB.Size = new System.Drawing.Size(22, 13);
            this.sysLabelGB.TabIndex = 18;
            this.sysLabelGB.Text = "GB";
            // 
            // numericUpDownSplitLimit
            // 
            this.numericUpDownSplitLimit.Location = new System.Drawing.Point(100, 52);
            this.numericUpDownSplitLimit.Name = "numericUpDownSplitLimit";
            this.numericUpDownSplitLimit.Size = new System.Drawing.Size(65, 22);
            this.numericUpDownSplitLimit.TabIndex = 17;
            // 
            // sysCheckBoxSplitPST
            // 
            this.sysCheckBoxSplitPST.AutoSize = true;
            this.sysCheckBoxSplitPST.Location = new System.Drawing.Point(26, 53);
            this.sysCheckBoxSplitPST.Name = "sysCheckBoxSplitPST";
            this.sysCheckBoxSplitPST.Size = new System.Drawing.Size(71, 17);
            this.sysCheckBoxSplitPST.TabIndex = 16;
            this.sysCheckBoxSplitPST.Text = "Split PST";
            this.sysCheckBoxSplitPST.UseVisualStyleBackColor = true;
            this.sysCheckBoxSplitPST.CheckedChanged += new System.EventHandler(this.sysCheckBox1_CheckedChanged);
            // 
            // lblSteps
            // 
            this.lblSteps.AutoSize = true;
            this.lblSteps.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSteps.ForeColor = System.Drawing.Color.Blue;
            this.lblSteps.Location = new System.Drawing.Point(50, 28);
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.Size = new System.Drawing.Size(199, 13);
            this.lblSteps.TabIndex = 15;
            this.lblSteps.Text = "(exports as Microsoft Outllook (.pst) files.)";
            // 
            // lblStep3
            // 
            this.lblStep3.AutoSize = true;
            this.lblStep3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep3.ForeColor = System.Drawing.Color.Blue;
            this.lblStep3.Location = new System.Drawing.Point(249, 195);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(109, 13);
            this.lblStep3.TabIndex = 14;
            this.lblStep3.Text = "(exports as (.pdf) files.)";
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep2.ForeColor = System.Drawing.Color.Blue;
            this.lblStep2.Location = new System.Drawing.Point(59, 82);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(179, 13);
            this.lblStep2.TabIndex = 13;
            this.lblStep2.Text = "(exports as Mail message (.msg) files.)";
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep1.ForeColor = System.Drawing.Color.Blue;
            this.lblStep1.Location = new System.Drawing.Point(53, 114);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(103, 13);
            this.lblStep1.TabIndex = 12;
            this.lblStep1.Text = " (RFC 822(.eml) files.)";
            // 
            // sysRadioBtnPDF
            // 
            this.sysRadioBtnPDF.AutoSize = true;
            this.sysRadioBtnPDF.Checked = true;
            this.sysRadioBtnPDF.Location = new System.Drawing.Point(203, 194);
            this.sysRadioBtnPDF.Name = "sysRadioBtnPDF";
            this.sysRadioBtnPDF.Size = new System.Drawing.Size(46, 17);
            this.sysRadioBtnPDF.TabIndex = 6;
            this.sysRadioBtnPDF.TabStop = true;
            this.sysRadioBtnPDF.Text = "PDF";
            this.sysRadioBtnPDF.UseVisualStyleBackColor = true;
            this.sysRadioBtnPDF.Visible = false;
            this.sysRadioBtnPDF.CheckedChanged += new System.EventHandler(this.sysRadioBtnPDF_CheckedChanged);
            // 
            // sysRadioBtn_EML
            // 
            this.sysRadioBtn_EML.AutoSize = true;
            this.sysRadioBtn_EML.Location = new System.Drawing.Point(11, 112);
            this.sysRadioBtn_EML.Name = "sysRadioBtn_EML";
            this.sysRadioBtn_EML.Size = new System.Drawing.Size(48, 17);
            this.sysRadioBtn_EML.TabIndex = 2;
            this.sysRadioBtn_EML.Text = "EML";
            this.sysRadioBtn_EML.UseVisualStyleBackColor = true;
            this.sysRadioBtn_EML.CheckedChanged += new System.EventHandler(this.sysRadioBtn_EML_CheckedChanged);
            // 
            // sysRadioBtn_MSG
            // 
            this.sysRadioBtn_MSG.AutoSize = true;
            this.sysRadioBtn_MSG.Location = new System.Drawing.Point(11, 81);
            this.sysRadioBtn_MSG.Name = "sysRadioBtn_MSG";
            this.sysRadioBtn_MSG.Size = new System.Drawing.Size(50, 17);
            this.sysRadioBtn_MSG.TabIndex = 1;
            this.sysRadioBtn_MSG.Text = "MSG";
            this.sysRadioBtn_MSG.UseVisualStyleBackColor = true;
            this.sysRadioBtn_MSG.CheckedChanged += new System.EventHandler(this.sysRadioBtn_MSG_CheckedChanged);
            // 
            // sysRadioBtn_PST
            // 
            this.sysRadioBtn_PST.AutoSize = true;
            this.sysRadioBtn_PST.Location = new System.Drawing.Point(9, 27);
            this.sysRadioBtn_PST.Name = "sysRadioBtn_PST";
            this.sysRadioBtn_PST.Size = new System.Drawing.Size(44, 17);
            this.sysRadioBtn_PST.TabIndex = 0;
            this.sysRadioBtn_PST.Text = "PST";
            this.sysRadioBtn_PST.UseVisualStyleBackColor = true;
            this.sysRadioBtn_PST.CheckedChanged += new System.EventHandler(this.sysRadioBtn_PST_CheckedChanged);
            // 
            // sysPnl_NamingConv
            // 
            this.sysPnl_NamingConv.Controls.Add(this.GroupBoxHierarchy);
            this.sysPnl_NamingConv.Controls.Add(this.sysGrpBox_NamConv);
            this.sysPnl_NamingConv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_NamingConv.DoubleBuffer = false;
            this.sysPnl_NamingConv.IsCurledEdge = false;
            this.sysPnl_NamingConv.Location = new System.Drawing.Point(3, outlookLayout ? 135 : 3);
            this.sysPnl_NamingConv.Name = "sysPnl_NamingConv";
            this.sysPnl_NamingConv.Padding = new System.Windows.Forms.Padding(3);
            this.sysPnl_NamingConv.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_NamingConv.Size = new System.Drawing.Size(362, outlookLayout ? 151 : 159);
            this.sysPnl_NamingConv.TabIndex = 1;
            this.sysPnl_NamingConv.Paint += new System.Windows.Forms.PaintEventHandler(this.sysPnl_NamingConv_Paint);
            // 
            // GroupBoxHierarchy
            // 
            this.GroupBoxHierarchy.Controls.Add(this.rdbSameSource);
            this.GroupBoxHierarchy.Controls.Add(this.rdbNoHierarchy);
            this.GroupBoxHierarchy.Controls.Add(this.rdbHierarchy);
            this.GroupBoxHierarchy.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GroupBoxHierarchy.ForeColor = System.Drawing.Color.MidnightBlue;
            this.GroupBoxHierarchy.Location = new System.Drawing.Point(0, outlookLayout ? 5 : 6);
            this.GroupBoxHierarchy.Name = "GroupBoxHierarchy";
            this.GroupBoxHierarchy.Size = new System.Drawing.Size(362, 96);
            this.GroupBoxHierarchy.TabIndex = 4;
            this.GroupBoxHierarchy.TabStop = false;
            this.GroupBoxHierarchy.Text = "Hierarchy Options";
            // 
            // rdbSameSource
            // 
            this.rdbSameSource.AutoSize = true;
            this.rdbSameSource.Location = new System.Drawing.Point(10, 68);
            this.rdbSameSource.Margin = new System.Windows.Forms.Padding(0);
            this.rdbSameSource.Name = "rdbSameSource";
            this.rdbSameSource.Size = new System.Drawing.Size(153, 17);
            this.rdbSameSource.TabIndex = 5;
            this.rdbSameSource.Text = "Store At Source Location";
            this.rdbSameSource.UseVisualStyleBackColor = true;
            this.rdbSameSource.CheckedChanged += new System.EventHandler(this.rdbSameSource_CheckedChanged_1);
            // 
            // rdbNoHierarchy
            // 
            this.rdbNoHierarchy.AutoSize = true;
            this.rdbNoHierarchy.Location = new System.Drawing.Point(10, 46);
            this.rdbNoHierarchy.Name = "rdbNoHierarchy";
            this.rdbNoHierarchy.Size = new System.Drawing.Size(96, 17);
            this.rdbNoHierarchy.TabIndex = 3;
            this.rdbNoHierarchy.Text = "Flat Hierarchy";
            this.rdbNoHierarchy.UseVisualStyleBackColor = true;
            this.rdbNoHierarchy.CheckedChanged += new System.EventHandler(this.rdbNoHierarchy_CheckedChanged);
            // 
            // rdbHierarchy
            // 
            this.rdbHierarchy.AutoSize = true;
            this.rdbHierarchy.Checked = true;
            this.rdbHierarchy.Location = new System.Drawing.Point(10, 24);
            this.rdbHierarchy.Name = "rdbHierarchy";
            this.rdbHierarchy.Size = new System.Drawing.Size(124, 17);
            this.rdbHierarchy.TabIndex = 4;
            this.rdbHierarchy.TabStop = true;
            this.rdbHierarchy.Text = "Maintain Hierarchy";
            this.rdbHierarchy.UseVisualStyleBackColor = true;
            this.rdbHierarchy.CheckedChanged += new System.EventHandler(this.rdbHierarchy_CheckedChanged);
            // 
            // sysGrpBox_NamConv
            // 
            this.sysGrpBox_NamConv.Controls.Add(this.comboBox_NamConv);
            this.sysGrpBox_NamConv.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_NamConv.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_NamConv.Location = new System.Drawing.Point(0, outlookLayout ? 111 : 114);
            this.sysGrpBox_NamConv.Name = "sysGrpBox_NamConv";
            this.sysGrpBox_NamConv.Size = new System.Drawing.Size(362, outlookLayout ? 46 : 57);
            this.sysGrpBox_NamConv.TabIndex = 3;
            this.sysGrpBox_NamConv.TabStop = false;
            this.sysGrpBox_NamConv.Text = "Naming Convention(applicable only for mails)";
            // 
            // comboBox_NamConv
            // 
            this.comboBox_NamConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NamConv.FormattingEnabled = true;
            this.comboBox_NamConv.Location = new System.Drawing.Point(9, 19);
            this.comboBox_NamConv.Name = "comboBox_NamConv";
            this.comboBox_NamConv.Size = new System.Drawing.Size(345, 21);
            this.comboBox_NamConv.TabIndex = 0;
            this.comboBox_NamConv.SelectedIndexChanged += new System.EventHandler(this.comboBox_NamConv_SelectedIndexChanged);
            // 
            // sysPnl_Dest
            // 
            this.sysPnl_Dest.Controls.Add(this.sysGroupBox_Dest);
            this.sysPnl_Dest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_Dest.DoubleBuffer = false;
            this.sysPnl_Dest.IsCurledEdge = false;
            this.sysPnl_Dest.Location = new System.Drawing.Point(0, outlookLayout ? 289 : 165);
            this.sysPnl_Dest.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_Dest.Name = "sysPnl_Dest";
            this.sysPnl_Dest.Padding = new System.Windows.Forms.Padding(3);
            this.sysPnl_Dest.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPnl_Dest.Size = new System.Drawing.Size(368, outlookLayout ? 67 : 69);
            this.sysPnl_Dest.TabIndex = 2;
            // 
            // sysGroupBox_Dest
            // 
            this.sysGroupBox_Dest.Controls.Add(this.sysLbl_SelectDestMsg);
            this.sysGroupBox_Dest.Controls.Add(this.sysTextBox_DestPath);
            this.sysGroupBox_Dest.Controls.Add(this.sysButton_Browse);
            this.sysGroupBox_Dest.Dock = System.Windows.Forms.DockStyle.Top;
            this.sysGroupBox_Dest.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBox_Dest.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_Dest.Location = new System.Drawing.Point(3, 3);
            this.sysGroupBox_Dest.Margin = new System.Windows.Forms.Padding(0, 3, 3, outlookLayout ? 3 : 0);
            this.sysGroupBox_Dest.Name = "sysGroupBox_Dest";
            this.sysGroupBox_Dest.Size = new System.Drawing.Size(362, 60);
            this.sysGroupBox_Dest.TabIndex = 4;
            this.sysGroupBox_Dest.TabStop = false;
            this.sysGroupBox_Dest.Text = "Destination";
            // 
            // sysLbl_SelectDestMsg
            // 
            this.sysLbl_SelectDestMsg.AutoSize = true;
            this.sysLbl_SelectDestMsg.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLbl_SelectDestMsg.ForeColor = System.Drawing.Color.Blue;
            this.sysLbl_SelectDestMsg.Location = new System.Drawing.Point(9, 43);
            this.sysLbl_SelectDestMsg.Name = "sysLbl_SelectDestMsg";
            this.sysLbl_SelectDestMsg.Size = new System.Drawing.Size(162, 13);
            this.sysLbl_SelectDestMsg.TabIndex = 1;
            this.sysLbl_SelectDestMsg.Text = "Please provide destination folder.";
            // 
            // sysTextBox_DestPath
            // 
            this.sysTextBox_DestPath.Location = new System.Drawing.Point(9, 21);
            this.sysTextBox_DestPath.Name = "sysTextBox_DestPath";
            this.sysTextBox_DestPath.ReadOnly = true;
            this.sysTextBox_DestPath.Size = new System.Drawing.Size(264, 22);
            this.sysTextBox_DestPath.TabIndex = 1;
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Browse.Location = new System.Drawing.Point(281, 21);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Browse.TabIndex = 2;
            this.sysButton_Browse.Text = "Browse";
            this.sysButton_Browse.UseVisualStyleBackColor = true;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // ExportOptionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(491, outlookLayout ? 413 : 291);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportOptionView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.sysTableLayoutPanel_Main.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.sysPnlMainBody.ResumeLayout(false);
            this.sysPnl_FolderTree.ResumeLayout(false);
            this.sysGrpBox_FolderTree.ResumeLayout(false);
            this.sysPanel_Body.ResumeLayout(false);
            this.sysTblLayOutPnl_ExpOptions.ResumeLayout(false);
            this.sysPnl_ExpAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSplitLimit)).EndInit();
            this.sysPnl_NamingConv.ResumeLayout(false);
            this.GroupBoxHierarchy.ResumeLayout(false);
            this.GroupBoxHierarchy.PerformLayout();
            this.sysGrpBox_NamConv.ResumeLayout(false);
            this.sysPnl_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.PerformLayout();
            this.ResumeLayout(false);

            if (outlookLayout)
            {
                this.sysRadioBtn_PST.Checked = true;
                ExpAs = Common.ExportAs.PST;
            }
            else if (Common.Strings.Product.Equals("DXL To PDF Converter", System.StringComparison.CurrentCultureIgnoreCase))
            {
                this.sysRadioBtnPDF.Checked = true;
                ExpAs = Common.ExportAs.PDF;
            }
            else if (Common.Strings.Product.Equals("DXL To MSG Converter", System.StringComparison.CurrentCultureIgnoreCase))
            {
                this.sysRadioBtn_MSG.Checked = true;
                ExpAs = Common.ExportAs.MSG;
            }
        }

        #endregion

        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel_Main;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Title;
        private GalneVan.Tools.SysButton.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Bottom;
        private GalneVan.Tools.SysButton.SysButton sysButton_Cancel;
        private GalneVan.Tools.SysButton.SysButton sysButton_Export;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Body;
        private GalneVan.Tools.SysButton.SysButton sysButton_Browse;
        private GalneVan.Tools.SysTableLayout.SysTextBox sysTextBox_DestPath;
        private GalneVan.Tools.SysButton.SysGroupBox sysGrpBox_NamConv;
        private System.Windows.Forms.ComboBox comboBox_NamConv;
        private GalneVan.Tools.SysButton.SysGroupBox sysGroupBox_Dest;
        private GalneVan.Tools.SysPanel.SysPanel sysPnlMainBody;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_FolderTree;
        private GalneVan.Tools.SysButton.SysGroupBox sysGrpBox_FolderTree;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_FolderList;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblLayOutPnl_ExpOptions;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_ExpAs;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_NamingConv;
        private GalneVan.Tools.SysPanel.SysPanel sysPnl_Dest;
        private GalneVan.Tools.SysButton.SysLabel sysLbl_SelectDestMsg;
        private GalneVan.Tools.SysButton.SysGroupBox sysgroupBox_ExportAs;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtnPDF;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_EML;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_MSG;
        private GalneVan.Tools.SysRadioButton.SysRadioButton sysRadioBtn_PST;
        private System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.Label lblStep1;
        private System.Windows.Forms.GroupBox GroupBoxHierarchy;
        internal System.Windows.Forms.RadioButton rdbSameSource;
        internal System.Windows.Forms.RadioButton rdbNoHierarchy;
        internal System.Windows.Forms.RadioButton rdbHierarchy;
        private System.Windows.Forms.Label lblSteps;
        private System.Windows.Forms.Label sysLabelGB;
        private System.Windows.Forms.NumericUpDown numericUpDownSplitLimit;
        private GalneVan.Tools.SysCheckBox.SysCheckBox sysCheckBoxSplitPST;
    }
}
