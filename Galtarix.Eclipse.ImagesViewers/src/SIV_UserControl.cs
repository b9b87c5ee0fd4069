/*
 * A Windows Forms control that, each time it paints, draws part of its assigned Image stretched
 * over its whole client area. The part is chosen from the scroll offsets and zoom scale of the
 * ViewerControl set through CKViewerControl. Until that property is set, nothing is drawn, and a
 * null Image draws nothing either.
 */
using System.Windows.Forms;


using EclipseLibrary.Storage;
using Galtarix.Eclipse.Storage.ImageStorage;

using Galtarix.Eclipse.EngineAdapter;
using Galtarix.Eclipse.ImagesViewers;
using System.Drawing;
using Galtarix.VRS.UIControls;

namespace Galtarix.Eclipse.ImagesViewers
{
    public class SIV_UserControl : UserControl
    {
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies the offsets and zoom used to pick the source region, and is read on every
        /// paint.
        /// </summary>
        private ViewerControl m_viewerControl;
        private Image m_image;


        /// <summary>
        /// Designer components are released only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        public ViewerControl CKViewerControl 
        {
            get
            {
                return m_viewerControl;
            }

            set
            {
                m_viewerControl = value;
            }

        }

        public System.Drawing.Image Image
        {
            get
            {
                return m_image;
            }

            set
            {
                m_image = value;
            }

        }

        public SIV_UserControl()
        {
            InitializeComponent();
            // Each Paint event redraws the image through UpdateUI_RefreshImage.
            Paint += new PaintEventHandler(SIV_UserControl_Paint);
        }

        private void SIV_UserControl_Paint(object sender, PaintEventArgs e)
        {
            UpdateUI_RefreshImage();
        }


        public void UpdateUI_RefreshImage()
        {
            // With no viewer control there is no zoom or offset, so the method returns without
            // drawing.
            if (CKViewerControl == null)
            {
                return;
            }
            int scrollX = CKViewerControl.HorizontalOffset;
            int scrollY = CKViewerControl.VerticalOffset;
            // The source size is the control size divided by the zoom, truncated to int. For
            // example, a width of 400 at ZoomScale 2 gives 200 image pixels, stretched to 400.
            int wi = (int)(Width / CKViewerControl.ZoomScale);
            int hi = (int)(Height / CKViewerControl.ZoomScale);

            GraphicsUnit gUnit = GraphicsUnit.Pixel;
            Graphics g = CreateGraphics();
            // The client's top-left corner is mapped into image coordinates to give the source
            // rectangle's origin.
            System.Drawing.Point actualTopLeft = SingleImageViewerUI.ViewedPointToActualPoint(System.Drawing.Point.Empty,
                                                                                        CKViewerControl.ZoomScale,
                                                                                        new Point(CKViewerControl.HorizontalOffset, CKViewerControl.VerticalOffset));
            System.Drawing.Rectangle rect = ClientRectangle;
            System.Drawing.Point actualBottomRight = SingleImageViewerUI.ViewedPointToActualPoint(new Point(rect.Bottom, ClientRectangle.Bottom),
                                                                           CKViewerControl.ZoomScale,
                                                                           new Point(CKViewerControl.HorizontalOffset, CKViewerControl.VerticalOffset));

            if (Image != null)
            {
                // Source coordinates are in pixels, and the region is scaled into ClientRectangle.
                g.DrawImage(Image, ClientRectangle, actualTopLeft.X, actualTopLeft.Y, wi, hi, gUnit);
            }
            
            // The Graphics from CreateGraphics belongs to this method and is released here.
            g.Dispose();
        }


    }
}
