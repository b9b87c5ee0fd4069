/*
 * Draws a preview title bar: the same focus-dependent gradient and inset caption as the plain
 * title bar, with four DevExpress labels hosted on top as child controls. The labels are public
 * fields, so outside code sets their text directly; their positions and sizes come from the
 * resource file through ApplyResources, and each uses white Tahoma text with an ellipsis when cut.
 * Each property setter invalidates the control together with its children, so the labels repaint
 * along with the background.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Galtarix.Eclipse.ImagesViewers
{
    /// <summary>
    /// Summary description for PreviewImageViewerTitleBarUI.
    /// </summary>
    public class PreviewImageViewerTitleBarUI : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private LinearGradientMode m_LinearGradientMode = LinearGradientMode.Vertical;
        private Color m_BackColorGradient = Color.FromArgb(254, 242, 228);
        /// <summary>
        /// The active and inactive pairs start with the same colours, so focus changes show no
        /// difference until one of the pairs is set.
        /// </summary>
        private Color m_ActiveBackColor = Color.FromArgb(248, 176, 80);
        private Color m_ActiveBackColorGradient = Color.FromArgb(254, 242, 228);
        private Color m_InactiveBackColor = Color.FromArgb(248, 176, 80);
        private Color m_InactiveBackColorGradient = Color.FromArgb(254, 242, 228);
        private Color m_CaptionColor = SystemColors.ActiveCaptionText;
        private String m_Caption = String.Empty;
        /// <summary>
        /// These fields are assigned only in InitializeComponent, which the constructor calls, so
        /// they are set once construction finishes.
        /// </summary>
        public LabelControl lblDescription;
        public LabelControl lblDocumentPageNumber;
        public LabelControl lblPreviewText;
        public LabelControl lblFileSize;

        public LinearGradientMode LinearGradientMode
        {
            get { return m_LinearGradientMode; }
            // Passing true matters here: the four labels are child controls and have to repaint
            // over the new gradient.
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

        public PreviewImageViewerTitleBarUI()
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

            // A LinearGradientBrush on a zero-width or zero-height rectangle throws
            // ArgumentException, so a collapsed control skips painting.
            if (Width <= 0 || Height <= 0) return;

            Rectangle rect = new Rectangle();
            rect.Width = Width;
            rect.Height = Height;

            LinearGradientBrush gradientBrush;

            // Reads Parent.Parent, so the control has to sit at least two levels deep in a
            // container chain; focus anywhere inside the grandparent selects the active colours.
            if (Parent.Parent.ContainsFocus)
            {
                gradientBrush = new LinearGradientBrush(rect, m_ActiveBackColor, m_ActiveBackColorGradient, m_LinearGradientMode);
            }
            else
            {
                gradientBrush = new LinearGradientBrush(rect, m_InactiveBackColor, m_InactiveBackColorGradient, m_LinearGradientMode);
            }

            // The using block disposes whichever brush was created, after both the fill and the
            // caption are drawn.
            using (gradientBrush)
            {
                g.FillRectangle(gradientBrush, rect);
                // The caption box keeps its right edge and starts 5 px in: on a 300 px bar it
                // spans x 5 to 300. The labels are child controls and are drawn in their own paint
                // passes after this one.
                rect.Width -= 5;
                rect.Offset(5, 0);

                TextFormatFlags format = TextFormatFlags.Default;

                if (RightToLeft == System.Windows.Forms.RightToLeft.Yes)
                {
                    // Default is zero, so this only adds right alignment; the flags on the next
                    // line are OR-ed onto either value.
                    format = TextFormatFlags.Right;
                }

                format |= TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;

                TextRenderer.DrawText(g, m_Caption, Font, rect, m_CaptionColor, format);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call and only when it
            // exists; the labels are released as children by the base call.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewImageViewerTitleBarUI));
            lblPreviewText = new DevExpress.XtraEditors.LabelControl();
            lblDescription = new DevExpress.XtraEditors.LabelControl();
            lblDocumentPageNumber = new DevExpress.XtraEditors.LabelControl();
            lblFileSize = new DevExpress.XtraEditors.LabelControl();
            SuspendLayout();
            // 
            // lblPreviewText
            // 
            lblPreviewText.AccessibleDescription = null;
            lblPreviewText.AccessibleName = null;
            resources.ApplyResources(lblPreviewText, "lblPreviewText");
            lblPreviewText.Appearance.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            lblPreviewText.Appearance.ForeColor = Color.White;
            lblPreviewText.Appearance.Options.UseFont = true;
            lblPreviewText.Appearance.Options.UseForeColor = true;
            lblPreviewText.AutoEllipsis = true;
            lblPreviewText.Name = "lblPreviewText";
            // 
            // lblDescription
            // 
            lblDescription.AccessibleDescription = null;
            lblDescription.AccessibleName = null;
            resources.ApplyResources(lblDescription, "lblDescription");
            lblDescription.Appearance.Font = new Font("Tahoma", 12F);
            lblDescription.Appearance.ForeColor = Color.White;
            lblDescription.Appearance.Options.UseFont = true;
            lblDescription.Appearance.Options.UseForeColor = true;
            lblDescription.AutoEllipsis = true;
            lblDescription.Name = "lblDescription";
            // 
            // lblDocumentPageNumber
            // 
            lblDocumentPageNumber.AccessibleDescription = null;
            lblDocumentPageNumber.AccessibleName = null;
            resources.ApplyResources(lblDocumentPageNumber, "lblDocumentPageNumber");
            lblDocumentPageNumber.Appearance.Font = new Font("Tahoma", 12F);
            lblDocumentPageNumber.Appearance.ForeColor = Color.White;
            lblDocumentPageNumber.Appearance.Options.UseFont = true;
            lblDocumentPageNumber.Appearance.Options.UseForeColor = true;
            lblDocumentPageNumber.AutoEllipsis = true;
            lblDocumentPageNumber.Name = "lblDocumentPageNumber";
            // 
            // lblFileSize
            // 
            lblFileSize.AccessibleDescription = null;
            lblFileSize.AccessibleName = null;
            resources.ApplyResources(lblFileSize, "lblFileSize");
            lblFileSize.Appearance.Font = new Font("Tahoma", 12F);
            lblFileSize.Appearance.ForeColor = Color.White;
            lblFileSize.Appearance.Options.UseFont = true;
            lblFileSize.Appearance.Options.UseForeColor = true;
            lblFileSize.AutoEllipsis = true;
            lblFileSize.Name = "lblFileSize";
            // 
            // PreviewImageViewerTitleBarUI
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = null;
            Controls.Add(lblFileSize);
            Controls.Add(lblDocumentPageNumber);
            Controls.Add(lblDescription);
            Controls.Add(lblPreviewText);
            Font = null;
            Name = "PreviewImageViewerTitleBarUI";
            Tag = " ";
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
