/*
 * A fixed-size dialog filled by one clickable picture. A click opens the address in the picture
 * box's Tag in Internet Explorer and then disposes the form; closing the form disposes it as well.
 * The title is built on load from the shared company and product strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using static RalneLio.Tools.OutlookComponent.Common;
using GalneVan.Tools.SysPictureBox;
using RalneLio.Tools.OutlookComponent.Properties;
namespace RalneLio.Tools.OutlookComponent.View
{
    public class ViewerProView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysPictureBoxPro;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on the disposing path; the finalizer path goes straight
            // to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewerProView));
            this.sysPictureBoxPro = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxPro)).BeginInit();
            this.SuspendLayout();
            // 
            // sysPictureBoxPro
            // 
            this.sysPictureBoxPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPictureBoxPro.Image = global::RalneLio.Tools.OutlookComponent.Properties.Resources.UpgrateToProDXL;
            this.sysPictureBoxPro.Location = new System.Drawing.Point(0, 0);
            this.sysPictureBoxPro.Margin = new System.Windows.Forms.Padding(0);
            this.sysPictureBoxPro.Name = "sysPictureBoxPro";
            this.sysPictureBoxPro.Size = new System.Drawing.Size(499, 257);
            this.sysPictureBoxPro.TabIndex = 0;
            this.sysPictureBoxPro.TabStop = false;
            this.sysPictureBoxPro.Tag = " http://www.vendor.example/lotus-dxl-viewer-pro.html";
            this.sysPictureBoxPro.Click += new System.EventHandler(this.sysPictureBoxPro_Click);
            // 
            // ViewerProView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 257);
            this.Controls.Add(this.sysPictureBoxPro);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewerProView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "http://www.vendor.example/outlook-ost-viewer-pro.html";
            this.Load += new System.EventHandler(this.ViewerProView_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewerProView_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.sysPictureBoxPro)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        public ViewerProView()
        {
            InitializeComponent();
            // Set on the form; the docked picture box inherits it since it sets no cursor of its
            // own.
            this.Cursor = Cursors.Hand;
        }

        private void sysPictureBoxPro_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the picture box Tag, not the form's; a null Tag throws here and is logged.
                Process.Start("IEXPLORE.EXE", sysPictureBoxPro.Tag.ToString());
            }
            catch (Exception ex)
            {
                // No such browser on this machine: logged, and the program goes on.
                new Logger.ExceptionLogger("ViewerProView").LogError("ViewerProView", "sysPictureBoxPro_Click", ex);
            }
            // Runs whether or not the browser started, so any click closes the dialog.
            this.Dispose();
        }

        private void ViewerProView_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Closing a form shown with ShowDialog only hides it, so disposing here frees it in
            // either case.
            this.Dispose();
        }

        private void ViewerProView_Load(object sender, EventArgs e)
        {
            // Header of Form
            this.Text = Strings.Company + " " + Strings.Product;
        }
    }
}
