/*
 * Shows a borderless, centered splash form that fades in from half opacity to full, fades back
 * out, then closes itself. The constructor sets up the form and starts a 60 ms timer whose Tick
 * handler steps Opacity by 0.02 and tracks the phase in two flags. The background image is picked
 * from the "Product" app setting. Errors in each step are logged, not thrown.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Logger;

namespace RalneLio.Tools.OutlookComponent {
    public class Splash : Form
    {
        internal string CLASS_NAME = "Splash Class";
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        private Timer m_objTimer = new Timer();
        /// <summary>
        /// The two flags drive the phases: fading in, then fading out, then both false, which ends
        /// the splash.
        /// </summary>
        private bool fadeIn = true;
        private bool fadeOut;
        private IContainer components;

        public Splash()
        {
            try
            {
                FormBorderStyle = FormBorderStyle.None;
                // From 0.5 in 0.02 steps every 60 ms, fading in takes about 25 ticks (roughly 1.5
                // s) and fading out about 50 more.
                Opacity = 0.5;
                InitializeComponent();
                SetAndStartTimer();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Splash", ex);
            }
        }

        private void SetAndStartTimer()
        {
            try
            {
                m_objTimer.Interval = 60;
                m_objTimer.Tick += t_Tick;
                m_objTimer.Start();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetAndStartTimer", ex);
            }
        }

        private void t_Tick(object sender, EventArgs e)
        {
            string methodName = "t_Tick";
            try
            {
                if (fadeIn)
                {
                    if (Opacity < 1d)
                    {
                        Opacity += 0.02;
                    }
                    else
                    {
                        fadeIn = false;
                        fadeOut = true;
                    }
                }
                else if (fadeOut)
                {
                    if (Opacity > 0d)
                    {
                        Opacity -= 0.02;
                    }
                    else
                    {
                        fadeOut = false;
                    }
                }

                // The timer is stopped before closing so no further ticks act on the closed form.
                if (!fadeIn && !fadeOut)
                {
                    m_objTimer.Stop();
                    Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The product name is compared ignoring case; a name matching none of the three leaves the
        /// background image unset.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Splash));
            SuspendLayout();

            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string product = config.AppSettings.Settings["Product"].Value;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;

            if (product.Equals("DXL To Outlook Converter", StringComparison.CurrentCultureIgnoreCase))
            {
                BackgroundImage = Properties.Resources.SplashDXLtoOutlook;
            }
            else if (product.Equals("DXL To MSG Converter", StringComparison.CurrentCultureIgnoreCase))
            {
                BackgroundImage = Properties.Resources.DXLTOMSGConverterSplash;
            }
            else if (product.Equals("DXL To PDF Converter", StringComparison.CurrentCultureIgnoreCase))
            {
                BackgroundImage = Properties.Resources.DXLToPDFConverter;
            }

            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(347, 179);
            Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Splash";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Splash";
            ResumeLayout(false);
        }
    }
}
