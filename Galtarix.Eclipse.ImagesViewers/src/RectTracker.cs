/*
 * Computes, draws and hit-tests eight square resize handles around a crop rectangle, one at each
 * corner and one at each edge midpoint. Each public method first rebuilds the handles from the
 * rectangle it is given, so the handle fields only hold the result of the latest call and callers
 * need not call InitTrackerRects themselves. DrawSelectionTrackers paints the handles, CursorCheck
 * maps a point to a resize cursor and a handle code, and InNodeRects only reports whether the
 * point lies on a handle.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Galtarix.Eclipse.ImagesViewers
{
    /// <summary>
    /// Represents the class for rectangle selection tracker
    /// </summary>
    public class RectTracker
    {
        #region Member Variables
        /// <summary>
        /// Handle squares, overwritten on every public call from the rectangle passed in, so their
        /// values from an earlier call never affect a later result.
        /// </summary>
        CropRectangle m_TopLeft;
        CropRectangle m_TopCenter;
        CropRectangle m_TopRight;
        CropRectangle m_CenterLeft;
        CropRectangle m_CenterRight;
        CropRectangle m_BottomLeft;
        CropRectangle m_BottomCenter;
        CropRectangle m_BottomRight;
        /// <summary>
        /// Side length in pixels of each handle; half of it, 4, is subtracted from each anchor so
        /// the handle is centred on that point.
        /// </summary>
        int m_nOffset = 8;
        ViewerControl _view;
        #endregion

        #region Constructors and Destructors
        public RectTracker(ViewerControl view)
        {
            _view = view;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Anchors each 8x8 handle on a corner or an edge midpoint. Example: for X=10, Y=20,
        /// Width=100, Height=50, top-left starts at (6,16), top-centre at (56,16), top-right at
        /// (106,16), centre-left at (6,41) and bottom-right at (106,66).
        /// </summary>
        public void InitTrackerRects(CropRectangle rc)
        {
            Size OffSetSize = new Size(m_nOffset, m_nOffset);
            m_TopLeft = new CropRectangle(new Point((rc.X - (m_nOffset / 2)), (rc.Y - (m_nOffset / 2))), OffSetSize);
            // Width / 2 is integer division, so an odd width such as 101 places the midpoint at
            // X+50, half a pixel left of the true centre.
            m_TopCenter = new CropRectangle(new Point((rc.X + (rc.Width / 2 - (m_nOffset / 2))), (rc.Y - (m_nOffset / 2))), OffSetSize);
            m_TopRight = new CropRectangle(new Point((rc.X + rc.Width - (m_nOffset / 2)), (rc.Y - (m_nOffset / 2))), OffSetSize);

            m_CenterLeft = new CropRectangle(new Point((rc.X - (m_nOffset / 2)), (rc.Y + (rc.Height / 2 - (m_nOffset / 2)))), OffSetSize);
            m_CenterRight = new CropRectangle(new Point((rc.X + rc.Width - (m_nOffset / 2)), (rc.Y + (rc.Height / 2 - (m_nOffset / 2)))), OffSetSize);

            m_BottomLeft = new CropRectangle(new Point((rc.X - (m_nOffset / 2)), (rc.Y + rc.Height - (m_nOffset / 2))), OffSetSize);
            m_BottomCenter = new CropRectangle(new Point((rc.X + (rc.Width / 2 - (m_nOffset / 2))), (rc.Y + rc.Height - (m_nOffset / 2))), OffSetSize);
            m_BottomRight = new CropRectangle(new Point((rc.X + rc.Width - (m_nOffset / 2)), (rc.Y + rc.Height - (m_nOffset / 2))), OffSetSize);
        }

        public void DrawSelectionTrackers(Graphics g, CropRectangle rc)
        {
            // Rebuilds the handles from rc first, so the drawn squares always match the rectangle
            // being drawn rather than one from an earlier call.
            InitTrackerRects(rc);
            // All eight fills come before any outline, so on a small rectangle where handles
            // overlap, no fill paints over a neighbour's black border.
            g.FillRectangle(Brushes.Gold, m_TopLeft.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_TopCenter.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_TopRight.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_CenterLeft.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_CenterRight.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_BottomLeft.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_BottomCenter.GetRectangle());
            g.FillRectangle(Brushes.Gold, m_BottomRight.GetRectangle());

            // DrawRectangle covers Width+1 by Height+1 pixels, so each black frame runs one pixel
            // past the right and bottom of the 8x8 gold fill.
            g.DrawRectangle(Pens.Black, m_TopLeft.GetRectangle().X,  m_TopLeft.GetRectangle().Y,  m_TopLeft.GetRectangle().Width,  m_TopLeft.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_TopCenter.GetRectangle().X, m_TopCenter.GetRectangle().Y, m_TopCenter.GetRectangle().Width, m_TopCenter.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_TopRight.GetRectangle().X, m_TopRight.GetRectangle().Y, m_TopRight.GetRectangle().Width, m_TopRight.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_CenterLeft.GetRectangle().X, m_CenterLeft.GetRectangle().Y, m_CenterLeft.GetRectangle().Width, m_CenterLeft.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_CenterRight.GetRectangle().X, m_CenterRight.GetRectangle().Y, m_CenterRight.GetRectangle().Width, m_CenterRight.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_BottomLeft.GetRectangle().X, m_BottomLeft.GetRectangle().Y, m_BottomLeft.GetRectangle().Width, m_BottomLeft.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_BottomCenter.GetRectangle().X, m_BottomCenter.GetRectangle().Y, m_BottomCenter.GetRectangle().Width, m_BottomCenter.GetRectangle().Height);
            g.DrawRectangle(Pens.Black, m_BottomRight.GetRectangle().X, m_BottomRight.GetRectangle().Y, m_BottomRight.GetRectangle().Width, m_BottomRight.GetRectangle().Height);	
        }

        /// <summary>
        /// Sets enResult to 1 top-centre, 2 top-left, 3 top-right, 4 centre-right, 5 bottom-centre,
        /// 6 bottom-left, 7 bottom-right, 8 centre-left, or 0 outside the rectangle; the cursor
        /// returned matches the drag direction of that handle.
        /// </summary>
        public System.Windows.Forms.Cursor CursorCheck(CropRectangle rc, System.Drawing.Point pt, ref int enResult)
        {
            InitTrackerRects(rc);
            // The first handle to match wins, so order matters when handles overlap: with Width 4,
            // top-left spans x from X-4 and top-centre from X-2, and a point at (X, Y) returns
            // code 1. Rectangle.Contains excludes the right and bottom edges, so a handle at x
            // hits only x to x+7.
            if (m_TopCenter.GetRectangle().Contains(pt))
            {
                enResult = 1;
                return System.Windows.Forms.Cursors.SizeNS;
            }
            if (m_TopLeft.GetRectangle().Contains(pt))
            {
                enResult = 2;
                return System.Windows.Forms.Cursors.SizeNWSE;
            }
            if (m_TopRight.GetRectangle().Contains(pt))
            {
                enResult = 3;
                return System.Windows.Forms.Cursors.SizeNESW;
            }
            if (m_CenterRight.GetRectangle().Contains(pt))
            {
                enResult = 4;
                return System.Windows.Forms.Cursors.SizeWE;
            }
            if (m_BottomCenter.GetRectangle().Contains(pt))
            {
                enResult = 5;
                return System.Windows.Forms.Cursors.SizeNS;
            }
            if (m_BottomLeft.GetRectangle().Contains(pt))
            {
                enResult = 6;
                return System.Windows.Forms.Cursors.SizeNESW;
            }
            if (m_BottomRight.GetRectangle().Contains(pt))
            {
                enResult = 7;
                return System.Windows.Forms.Cursors.SizeNWSE;
            }
            if (m_CenterLeft.GetRectangle().Contains(pt))
            {
                enResult = 8;
                return System.Windows.Forms.Cursors.SizeWE;
            }
            // Handles are tested before the body, so a point on a handle's inner half resizes
            // rather than moves. Here enResult is not written and keeps whatever value the caller
            // passed in.
            if (rc.GetRectangle().Contains(pt))
            {
                return System.Windows.Forms.Cursors.SizeAll;
            }
            else
            {
                // Outside both the handles and the rectangle, the code is reset to 0 and the plain
                // crosshair cursor is returned.
                enResult = 0;
                return System.Windows.Forms.Cursors.Cross;
            }
        }

        /// <summary>
        /// Tests the same eight squares as CursorCheck, so it returns true exactly when CursorCheck
        /// would set a non-zero code; a point inside the body but off every handle gives false.
        /// </summary>
        public bool InNodeRects(CropRectangle rc, System.Drawing.Point pt)
        {
            InitTrackerRects(rc);
            if (m_TopCenter.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_TopLeft.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_TopRight.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_CenterRight.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_BottomCenter.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_BottomLeft.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_BottomRight.GetRectangle().Contains(pt))
            {
                return true;
            }
            if (m_CenterLeft.GetRectangle().Contains(pt))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
