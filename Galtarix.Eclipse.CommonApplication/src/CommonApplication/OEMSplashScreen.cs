using System;
using System.Drawing;
using System.Windows.Forms;

using Galtarix.VRS.UI.Common.OEMBase;

namespace Galtarix.Eclipse.CommonApplication
{
    /// <summary>
    /// The splash screen shown while the main window initializes: the branding's splash image with the
    /// product version and a status line; the branding places and colours both texts (InitSplashScreen).
    /// </summary>
    class OEMSplashScreen : Form, ISplashForm
    {
        private Label m_labelVersion;
        private Label m_labelStatus;

        public OEMSplashScreen()
        {
            OEMResourceManager resourceManager = OEMResourceManager.GetInstance();

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(480, 300);
            // Behind the splash image: the branding's about colour, opaque (a form has no transparent background).
            this.BackColor = Color.FromArgb(255, resourceManager.AboutBackColor);
            this.BackgroundImage = resourceManager.SplashScreenImage;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Text = resourceManager.ApplicationName;

            m_labelVersion = new Label();
            m_labelVersion.AutoSize = false;
            m_labelVersion.BackColor = Color.Transparent;
            m_labelVersion.Size = new Size(260, 20);
            m_labelVersion.Text = resourceManager.ApplicationName + " " + resourceManager.ProductVersion;

            m_labelStatus = new Label();
            m_labelStatus.AutoSize = false;
            m_labelStatus.BackColor = Color.Transparent;
            m_labelStatus.Dock = DockStyle.Bottom;
            m_labelStatus.Height = 24;
            m_labelStatus.TextAlign = ContentAlignment.MiddleLeft;

            this.Controls.Add(m_labelVersion);
            this.Controls.Add(m_labelStatus);

            resourceManager.InitSplashScreen(this);
        }

        protected override void OnLoad(EventArgs e)
        {
            // The application context asks for a manual start position: the splash centres itself.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Left + (area.Width - this.Width) / 2, area.Top + (area.Height - this.Height) / 2);
            base.OnLoad(e);
        }

        public void SetVersionParams(Color foreColor, Point location, ContentAlignment textAlign)
        {
            // Windows draws label text through GDI, which ignores the colour's alpha; Mono honours it.
            m_labelVersion.ForeColor = Color.FromArgb(255, foreColor);
            m_labelVersion.Location = location;
            m_labelVersion.TextAlign = textAlign;
        }

        public void SetStatusParams(Color foreColor)
        {
            m_labelStatus.ForeColor = Color.FromArgb(255, foreColor);
        }

        public void SetStatusText(string statusText)
        {
            m_labelStatus.Text = statusText;
            m_labelStatus.Refresh();
        }
    }
}
