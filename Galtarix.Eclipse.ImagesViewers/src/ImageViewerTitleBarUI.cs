/*
 * Draws a title bar as a user control: a two-colour linear gradient fills the whole client area
 * and a single-line caption is drawn over it, inset from the left edge. Each appearance property
 * stores its value and calls Invalidate(true), so a change shows on the next paint pass with no
 * other call needed. OnPaint picks the active or inactive colour pair by whether the control's
 * grandparent contains the keyboard focus.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ImagesViewers
{
    /// <summary>
    /// Summary description for ImageViewerTitleBarUI.
    /// </summary>
    public class ImageViewerTitleBarUI : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private LinearGradientMode m_LinearGradientMode = LinearGradientMode.Vertical;
        private Color m_BackColorGradient = Color.FromArgb(254, 242, 228);
        /// <summary>
        /// The active and inactive pairs start with the same colours, so the bar looks the same
        /// with or without focus until one of the pairs is set.
        /// </summary>
        private Color m_ActiveBackColor = Color.FromArgb(248, 176, 80);
        private Color m_ActiveBackColorGradient = Color.FromArgb(254, 242, 228);
        private Color m_InactiveBackColor = Color.FromArgb(248, 176, 80);
        private Color m_InactiveBackColorGradient = Color.FromArgb(254, 242, 228);
        private Color m_CaptionColor = SystemColors.ActiveCaptionText;
        private String m_Caption = String.Empty;

        public LinearGradientMode LinearGradientMode
        {
            get { return m_LinearGradientMode; }
            // Invalidate(true) also invalidates child controls, so anything hosted on the bar
            // repaints with the new background.
            set { m_LinearGradientMode = value; Invalidate(true); }
        }

        public Color BackColorGradient
        {
            get { return m_BackColorGradient; }
            set { m_BackColorGradient = value; Invalidate(true); }
        }

        public Color ActiveBackColor
        {
            get { return m_ActiveBackColor; }
            set { m_ActiveBackColor = value; Invalidate(true); }
        }

        public Color ActiveBackColorGradient
        {
            get { return m_ActiveBackColorGradient; }
            set { m_ActiveBackColorGradient = value; Invalidate(true); }
        }

        public Color InactiveBackColor
        {
            get { return m_InactiveBackColor; }
            set { m_InactiveBackColor = value; Invalidate(true); }
        }

        public Color InactiveBackColorGradient
        {
            get { return m_InactiveBackColorGradient; }
            set { m_InactiveBackColorGradient = value; Invalidate(true); }
        }

        public Color CaptionColor
        {
            get { return m_CaptionColor; }
            set { m_CaptionColor = value; Invalidate(true); }
        }

        public String Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; Invalidate(true); }
        }

        public ImageViewerTitleBarUI()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        
        /// <summary>
        /// Paints the gradient background and the caption.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // A LinearGradientBrush built on a zero-width or zero-height rectangle throws
            // ArgumentException, so a collapsed control paints nothing instead.
            if (Width <= 0 || Height <= 0) return;

            Rectangle rect = new Rectangle();
            rect.Width = Width;
            rect.Height = Height;

            LinearGradientBrush gradientBrush;

            // Reads Parent.Parent, so painting needs the control to sit at least two levels deep
            // in a container chain; focus anywhere inside the grandparent selects the active
            // colours.
            if (Parent.Parent.ContainsFocus)
            {
                gradientBrush = new LinearGradientBrush(rect, m_ActiveBackColor, m_ActiveBackColorGradient, m_LinearGradientMode);
            }
            else
            {
                gradientBrush = new LinearGradientBrush(rect, m_InactiveBackColor, m_InactiveBackColorGradient, m_LinearGradientMode);
            }

            using (gradientBrush)
            {
                g.FillRectangle(gradientBrush, rect);
                // Moving right by 5 while shrinking by 5 keeps the right edge fixed: on a bar 200
                // px wide the caption box spans x 5 to 200, 195 px wide.
                rect.Width -= 5;
                rect.Offset(5, 0);

                TextFormatFlags format = TextFormatFlags.Default;

                if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    // TextFormatFlags.Default is zero, so this assignment only adds right
                    // alignment; the flags below are then OR-ed onto either value.
                    format = TextFormatFlags.Right;
                }

                // With single line and end ellipsis, a caption too long for the box is cut and
                // ends in an ellipsis instead of wrapping; vertical centring uses the full control
                // height.
                format |= TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

                TextRenderer.DrawText(g, m_Caption, Font, rect, m_CaptionColor, format);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, not from the
            // finaliser, and only if it exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageViewerTitleBarUI));
            this.SuspendLayout();
            //
            // ImageViewerTitleBarUI
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "ImageViewerTitleBarUI";
            this.ResumeLayout(false);
        }
		#endregion
    }
}
