namespace RalneLio.Tools.OutlookComponent
{
    partial class OutlookStyleUIView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookStyleUIView));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrpMnuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrpMnuItem_Buy = new System.Windows.Forms.ToolStripMenuItem();
            this.horizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripBtn_AddFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Export = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Activate = new System.Windows.Forms.ToolStripButton();
            this.toolStrpBtn_Close = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_Exit = new System.Windows.Forms.ToolStripButton();
            this.toolStrpBtn_Buy = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.contextMenuStrip_Item = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportItemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer_Main = new System.Windows.Forms.SplitContainer();
            this.tabControl_Navigation = new System.Windows.Forms.TabControl();
            this.exNavigationPanel_Mail = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_Calendar = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_Contacts = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_Tasks = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_Notes = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_Journal = new System.Windows.Forms.TabPage();
            this.exNavigationPanel_FolderList = new System.Windows.Forms.TabPage();
            this.splitContainer_Mail = new System.Windows.Forms.SplitContainer();
            this.folderView = new LogicNP.FolderViewControl.FolderView();
            this.sysTreeView_Mails = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_Calendar = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_Contacts = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_Tasks = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_Notes = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_Journal = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysTreeView_FolderList = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.splitContainer_View = new System.Windows.Forms.SplitContainer();
            this.ListPanel = new GalneVan.Tools.SysPanel.SysPanel();
            this.PreviewPanel = new GalneVan.Tools.SysPanel.SysPanel();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Main)).BeginInit();
            this.splitContainer_Main.Panel1.SuspendLayout();
            this.splitContainer_Main.Panel2.SuspendLayout();
            this.splitContainer_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Mail)).BeginInit();
            this.splitContainer_Mail.Panel1.SuspendLayout();
            this.splitContainer_Mail.Panel2.SuspendLayout();
            this.splitContainer_Mail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_View)).BeginInit();
            this.splitContainer_View.Panel1.SuspendLayout();
            this.splitContainer_View.Panel2.SuspendLayout();
            this.splitContainer_View.SuspendLayout();
            this.tabControl_Navigation.SuspendLayout();
            this.exNavigationPanel_Mail.SuspendLayout();
            this.exNavigationPanel_Calendar.SuspendLayout();
            this.exNavigationPanel_Contacts.SuspendLayout();
            this.exNavigationPanel_Tasks.SuspendLayout();
            this.exNavigationPanel_Notes.SuspendLayout();
            this.exNavigationPanel_Journal.SuspendLayout();
            this.exNavigationPanel_FolderList.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(984, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFileToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStrpMnuItem_Close,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "fileToolStripMenuItem";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.aboutUsToolStripMenuItem,
            this.activateToolStripMenuItem,
            this.toolStrpMnuItem_Buy});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "helpToolStripMenuItem";
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Text = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFile_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Text = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStrpMnuItem_Close
            // 
            this.toolStrpMnuItem_Close.Name = "toolStrpMnuItem_Close";
            this.toolStrpMnuItem_Close.Text = "toolStrpMnuItem_Close";
            this.toolStrpMnuItem_Close.Click += new System.EventHandler(this.closeFile_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exit_Click);
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Text = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Text = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Text = "activateToolStripMenuItem";
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activate_Click);
            // 
            // toolStrpMnuItem_Buy
            // 
            this.toolStrpMnuItem_Buy.Name = "toolStrpMnuItem_Buy";
            this.toolStrpMnuItem_Buy.Text = "toolStrpMnuItem_Buy";
            this.toolStrpMnuItem_Buy.Click += new System.EventHandler(this.buy_Click);
            // 
            // horizontalToolStripMenuItem
            // 
            this.horizontalToolStripMenuItem.Name = "horizontalToolStripMenuItem";
            this.horizontalToolStripMenuItem.Text = "horizontalToolStripMenuItem";
            this.horizontalToolStripMenuItem.Click += new System.EventHandler(this.horizontalToolStripMenuItem_Click);
            // 
            // verticalToolStripMenuItem
            // 
            this.verticalToolStripMenuItem.Name = "verticalToolStripMenuItem";
            this.verticalToolStripMenuItem.Text = "verticalToolStripMenuItem";
            this.verticalToolStripMenuItem.Click += new System.EventHandler(this.verticalToolStripMenuItem_Click);
            this.toolStrpMnuItem_Close.Enabled = false;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtn_AddFile,
            this.toolStripBtn_Export,
            this.toolStripBtn_Activate,
            this.toolStrpBtn_Close,
            this.toolStripBtn_Exit,
            this.toolStrpBtn_Buy,
            this.toolStripDropDownButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(984, 25);
            this.toolStrip.TabIndex = 1;
            // 
            // toolStripBtn_AddFile
            // 
            this.toolStripBtn_AddFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_AddFile.Name = "toolStripBtn_AddFile";
            this.toolStripBtn_AddFile.Text = "toolStripBtn_AddFile";
            this.toolStripBtn_AddFile.Click += new System.EventHandler(this.addFile_Click);
            // 
            // toolStripBtn_Export
            // 
            this.toolStripBtn_Export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Export.Name = "toolStripBtn_Export";
            this.toolStripBtn_Export.Text = "toolStripBtn_Export";
            this.toolStripBtn_Export.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripBtn_Activate
            // 
            this.toolStripBtn_Activate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Activate.Name = "toolStripBtn_Activate";
            this.toolStripBtn_Activate.Text = "toolStripBtn_Activate";
            this.toolStripBtn_Activate.Click += new System.EventHandler(this.activate_Click);
            // 
            // toolStrpBtn_Close
            // 
            this.toolStrpBtn_Close.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStrpBtn_Close.Name = "toolStrpBtn_Close";
            this.toolStrpBtn_Close.Text = "toolStrpBtn_Close";
            this.toolStrpBtn_Close.Click += new System.EventHandler(this.closeFile_Click);
            // 
            // toolStripBtn_Exit
            // 
            this.toolStripBtn_Exit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripBtn_Exit.Name = "toolStripBtn_Exit";
            this.toolStripBtn_Exit.Text = "toolStripBtn_Exit";
            this.toolStripBtn_Exit.Click += new System.EventHandler(this.exit_Click);
            // 
            // toolStrpBtn_Buy
            // 
            this.toolStrpBtn_Buy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStrpBtn_Buy.Name = "toolStrpBtn_Buy";
            this.toolStrpBtn_Buy.Text = "toolStrpBtn_Buy";
            this.toolStrpBtn_Buy.Click += new System.EventHandler(this.buy_Click);
            this.toolStrpBtn_Close.Enabled = false;
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.horizontalToolStripMenuItem,
            this.verticalToolStripMenuItem});
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            this.toolStripDropDownButton.Text = "toolStripDropDownButton";
            // 
            // contextMenuStrip_Item
            // 
            this.contextMenuStrip_Item.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportItemToolStripMenuItem});
            this.contextMenuStrip_Item.Name = "contextMenuStrip_Item";
            this.contextMenuStrip_Item.Size = new System.Drawing.Size(108, 26);
            // 
            // exportItemToolStripMenuItem
            // 
            this.exportItemToolStripMenuItem.Name = "exportItemToolStripMenuItem";
            this.exportItemToolStripMenuItem.Text = "Export";
            this.exportItemToolStripMenuItem.Click += new System.EventHandler(this.exportItemToolStripMenuItem_Click);
            // 
            // splitContainer_Main
            // 
            this.splitContainer_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Main.Location = new System.Drawing.Point(0, 49);
            this.splitContainer_Main.Name = "splitContainer_Main";
            this.splitContainer_Main.Panel1.Controls.Add(this.tabControl_Navigation);
            this.splitContainer_Main.Panel2.Controls.Add(this.splitContainer_View);
            this.splitContainer_Main.Size = new System.Drawing.Size(984, 612);
            this.splitContainer_Main.SplitterDistance = 260;
            this.splitContainer_Main.TabIndex = 2;
            // 
            // tabControl_Navigation
            // 
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Mail);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Calendar);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Contacts);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Tasks);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Notes);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_Journal);
            this.tabControl_Navigation.Controls.Add(this.exNavigationPanel_FolderList);
            this.tabControl_Navigation.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl_Navigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_Navigation.Multiline = true;
            this.tabControl_Navigation.Name = "tabControl_Navigation";
            this.tabControl_Navigation.SelectedIndex = 0;
            this.tabControl_Navigation.TabIndex = 0;
            this.tabControl_Navigation.SelectedIndexChanged += new System.EventHandler(this.tabControl_Navigation_SelectedIndexChanged);
            // 
            // exNavigationPanel_Mail
            // 
            this.exNavigationPanel_Mail.Controls.Add(this.splitContainer_Mail);
            this.exNavigationPanel_Mail.Name = "exNavigationPanel_Mail";
            this.exNavigationPanel_Mail.Text = "exNavigationPanel_Mail";
            this.exNavigationPanel_Mail.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_Calendar
            // 
            this.exNavigationPanel_Calendar.Controls.Add(this.sysTreeView_Calendar);
            this.exNavigationPanel_Calendar.Name = "exNavigationPanel_Calendar";
            this.exNavigationPanel_Calendar.Text = "exNavigationPanel_Calendar";
            this.exNavigationPanel_Calendar.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_Contacts
            // 
            this.exNavigationPanel_Contacts.Controls.Add(this.sysTreeView_Contacts);
            this.exNavigationPanel_Contacts.Name = "exNavigationPanel_Contacts";
            this.exNavigationPanel_Contacts.Text = "exNavigationPanel_Contacts";
            this.exNavigationPanel_Contacts.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_Tasks
            // 
            this.exNavigationPanel_Tasks.Controls.Add(this.sysTreeView_Tasks);
            this.exNavigationPanel_Tasks.Name = "exNavigationPanel_Tasks";
            this.exNavigationPanel_Tasks.Text = "exNavigationPanel_Tasks";
            this.exNavigationPanel_Tasks.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_Notes
            // 
            this.exNavigationPanel_Notes.Controls.Add(this.sysTreeView_Notes);
            this.exNavigationPanel_Notes.Name = "exNavigationPanel_Notes";
            this.exNavigationPanel_Notes.Text = "exNavigationPanel_Notes";
            this.exNavigationPanel_Notes.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_Journal
            // 
            this.exNavigationPanel_Journal.Controls.Add(this.sysTreeView_Journal);
            this.exNavigationPanel_Journal.Name = "exNavigationPanel_Journal";
            this.exNavigationPanel_Journal.Text = "exNavigationPanel_Journal";
            this.exNavigationPanel_Journal.UseVisualStyleBackColor = true;
            // 
            // exNavigationPanel_FolderList
            // 
            this.exNavigationPanel_FolderList.Controls.Add(this.sysTreeView_FolderList);
            this.exNavigationPanel_FolderList.Name = "exNavigationPanel_FolderList";
            this.exNavigationPanel_FolderList.Text = "exNavigationPanel_FolderList";
            this.exNavigationPanel_FolderList.UseVisualStyleBackColor = true;
            // 
            // splitContainer_Mail
            // 
            this.splitContainer_Mail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Mail.Name = "splitContainer_Mail";
            this.splitContainer_Mail.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer_Mail.Panel1.Controls.Add(this.folderView);
            this.splitContainer_Mail.Panel2.Controls.Add(this.sysTreeView_Mails);
            this.splitContainer_Mail.Size = new System.Drawing.Size(252, 540);
            this.splitContainer_Mail.SplitterDistance = 380;
            this.splitContainer_Mail.TabIndex = 0;
            // 
            // folderView
            // 
            this.folderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderView.Name = "folderView";
            this.folderView.TabIndex = 0;
            this.folderView.FolderClick += new LogicNP.FolderViewControl.FOVTreeNodeEventHandler(this.folderView_FolderClick);
            this.folderView.FolderCheck += new LogicNP.FolderViewControl.FOVTreeNodeEventHandler(this.folderView_FolderCheck);
            // 
            // sysTreeView_Mails
            // 
            this.sysTreeView_Mails.CheckBoxes = true;
            this.sysTreeView_Mails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Mails.HideSelection = false;
            this.sysTreeView_Mails.Name = "sysTreeView_Mails";
            this.sysTreeView_Mails.TabIndex = 0;
            // 
            // sysTreeView_Calendar
            // 
            this.sysTreeView_Calendar.CheckBoxes = true;
            this.sysTreeView_Calendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Calendar.HideSelection = false;
            this.sysTreeView_Calendar.Name = "sysTreeView_Calendar";
            this.sysTreeView_Calendar.TabIndex = 0;
            // 
            // sysTreeView_Contacts
            // 
            this.sysTreeView_Contacts.CheckBoxes = true;
            this.sysTreeView_Contacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Contacts.HideSelection = false;
            this.sysTreeView_Contacts.Name = "sysTreeView_Contacts";
            this.sysTreeView_Contacts.TabIndex = 0;
            // 
            // sysTreeView_Tasks
            // 
            this.sysTreeView_Tasks.CheckBoxes = true;
            this.sysTreeView_Tasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Tasks.HideSelection = false;
            this.sysTreeView_Tasks.Name = "sysTreeView_Tasks";
            this.sysTreeView_Tasks.TabIndex = 0;
            // 
            // sysTreeView_Notes
            // 
            this.sysTreeView_Notes.CheckBoxes = true;
            this.sysTreeView_Notes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Notes.HideSelection = false;
            this.sysTreeView_Notes.Name = "sysTreeView_Notes";
            this.sysTreeView_Notes.TabIndex = 0;
            // 
            // sysTreeView_Journal
            // 
            this.sysTreeView_Journal.CheckBoxes = true;
            this.sysTreeView_Journal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_Journal.HideSelection = false;
            this.sysTreeView_Journal.Name = "sysTreeView_Journal";
            this.sysTreeView_Journal.TabIndex = 0;
            // 
            // sysTreeView_FolderList
            // 
            this.sysTreeView_FolderList.CheckBoxes = true;
            this.sysTreeView_FolderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTreeView_FolderList.HideSelection = false;
            this.sysTreeView_FolderList.Name = "sysTreeView_FolderList";
            this.sysTreeView_FolderList.TabIndex = 0;
            // 
            // splitContainer_View
            // 
            this.splitContainer_View.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_View.Name = "splitContainer_View";
            this.splitContainer_View.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer_View.Panel1.Controls.Add(this.ListPanel);
            this.splitContainer_View.Panel2.Controls.Add(this.PreviewPanel);
            this.splitContainer_View.Size = new System.Drawing.Size(720, 612);
            this.splitContainer_View.SplitterDistance = 260;
            this.splitContainer_View.TabIndex = 0;
            // 
            // ListPanel
            // 
            this.ListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListPanel.Name = "ListPanel";
            this.ListPanel.TabIndex = 0;
            // 
            // PreviewPanel
            // 
            this.PreviewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PreviewPanel.Name = "PreviewPanel";
            this.PreviewPanel.TabIndex = 0;
            // 
            // OutlookStyleUIView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 661);
            this.Controls.Add(this.splitContainer_Main);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "OutlookStyleUIView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DXL To Outlook Converter";
            this.Load += new System.EventHandler(this.OutlookStyleUIView_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.exNavigationPanel_Mail.ResumeLayout(false);
            this.exNavigationPanel_Calendar.ResumeLayout(false);
            this.exNavigationPanel_Contacts.ResumeLayout(false);
            this.exNavigationPanel_Tasks.ResumeLayout(false);
            this.exNavigationPanel_Notes.ResumeLayout(false);
            this.exNavigationPanel_Journal.ResumeLayout(false);
            this.exNavigationPanel_FolderList.ResumeLayout(false);
            this.tabControl_Navigation.ResumeLayout(false);
            this.splitContainer_View.Panel1.ResumeLayout(false);
            this.splitContainer_View.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_View)).EndInit();
            this.splitContainer_View.ResumeLayout(false);
            this.splitContainer_Mail.Panel1.ResumeLayout(false);
            this.splitContainer_Mail.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Mail)).EndInit();
            this.splitContainer_Mail.ResumeLayout(false);
            this.splitContainer_Main.Panel1.ResumeLayout(false);
            this.splitContainer_Main.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Main)).EndInit();
            this.splitContainer_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStrpMnuItem_Close;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutUsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStrpMnuItem_Buy;
        private System.Windows.Forms.ToolStripMenuItem horizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verticalToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripBtn_AddFile;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Export;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Activate;
        private System.Windows.Forms.ToolStripButton toolStrpBtn_Close;
        private System.Windows.Forms.ToolStripButton toolStripBtn_Exit;
        private System.Windows.Forms.ToolStripButton toolStrpBtn_Buy;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Item;
        private System.Windows.Forms.ToolStripMenuItem exportItemToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer_Main;
        private System.Windows.Forms.TabControl tabControl_Navigation;
        private System.Windows.Forms.TabPage exNavigationPanel_Mail;
        private System.Windows.Forms.TabPage exNavigationPanel_Calendar;
        private System.Windows.Forms.TabPage exNavigationPanel_Contacts;
        private System.Windows.Forms.TabPage exNavigationPanel_Tasks;
        private System.Windows.Forms.TabPage exNavigationPanel_Notes;
        private System.Windows.Forms.TabPage exNavigationPanel_Journal;
        private System.Windows.Forms.TabPage exNavigationPanel_FolderList;
        private System.Windows.Forms.SplitContainer splitContainer_Mail;
        internal LogicNP.FolderViewControl.FolderView folderView;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Mails;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Calendar;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Contacts;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Tasks;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Notes;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_Journal;
        private GalneVan.Tools.SysTreeView.SysTreeView sysTreeView_FolderList;
        private System.Windows.Forms.SplitContainer splitContainer_View;
        private GalneVan.Tools.SysPanel.SysPanel ListPanel;
        private GalneVan.Tools.SysPanel.SysPanel PreviewPanel;
    }
}
