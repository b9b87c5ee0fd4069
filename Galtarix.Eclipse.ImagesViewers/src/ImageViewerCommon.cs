/*
 * Holds a zone rectangle in image coordinates and derives its on-screen rectangle by scaling and
 * offsetting it, alongside enums for the mouse mode, the resize handles and viewer update
 * requests. A ZoneInfo's screen rectangle equals its image rectangle until UpdateScreenZone is
 * called.
 */
using System.Drawing;

namespace Galtarix.Eclipse.ImagesViewers
{
	internal class ZoneInfo
	{
		private Rectangle m_Zone;
		private Rectangle m_ScreenZone;
		private bool m_UserDefined;
		private bool m_Visible;
		private bool m_greenBorderColor = true;

		public Rectangle Zone { get { return m_Zone; } set { m_Zone = value; } }
		public Rectangle ScreenZone { get { return m_ScreenZone; } }
		public bool UserDefined { get { return m_UserDefined; } set { m_UserDefined = value; } }
		public bool Visible { get { return m_Visible; } set { m_Visible = value; } }
		public bool GreenBorderColor { get { return m_greenBorderColor; } set { m_greenBorderColor = value; } }

		public ZoneInfo(Rectangle zone, bool userDefined, bool visible, bool bPassedConfidence)
		{
			m_Zone = zone; m_ScreenZone = m_Zone; ; m_UserDefined = userDefined; m_Visible = visible;
			m_greenBorderColor = bPassedConfidence;
		}

		/// <summary>
		/// Multiplies position and size by the scales, truncating toward zero, then subtracts the
		/// offsets from the position only; for example, X=100 with widthScale 0.5 and hOffset 10
		/// gives left 40. A zero scale keeps the previous screen zone. Returns true in every path.
		/// </summary>
		public bool UpdateScreenZone(double widthScale, double heightScale, int hOffset, int vOffset)
		{
			if (widthScale == 0 || heightScale == 0)
				return true;
			Rectangle prevScreenZone = m_ScreenZone;
			// An empty zone stays empty on screen instead of being shifted by the offsets.
			if (m_Zone == Rectangle.Empty)
				m_ScreenZone = Rectangle.Empty;
			else
			{
				int left = ((int)(m_Zone.X * widthScale)) - hOffset;
				int top = ((int)(m_Zone.Y * heightScale)) - vOffset;
				int width = ((int)(m_Zone.Width * widthScale));
				int height = ((int)(m_Zone.Height * heightScale));
				m_ScreenZone = new Rectangle(left, top, width, height);
			}
			return true;
		}
	}

	public enum MOUSE_MODE
	{
		MM_NONE = 0,
		MM_DRAWING, MM_OBJ_SELECTED
	}

	public enum RESIZE_BORDER
	{
		RB_NONE = 0,
		RB_TOPCENTER, RB_TOPLEFT, RB_TOPRIGHT, RB_RIGHT, RB_BOTTOMCENTER, RB_BOTTOMLEFT, RB_BOTTOMRIGHT, RB_LEFT
	};

	/// <summary>
	/// Every member except None is a single bit, so requests can be combined with bitwise OR.
	/// </summary>
	public enum UpdateUIRequest
	{
		None = 0,

		RefreshImage = 0x01,

		UpdateUI_Layout = 0x02,
		LoadImageFile = 0x04,
		ShowView = 0x08,

		RefreshView = 0x10,

		// Names the viewer's callers use: offsets are recalibrated by the layout, and a new view
		// mode refreshes the view.
		UpdateUI_OffsetCalibrate = UpdateUI_Layout,
		UpdateViewMode = RefreshView
	}
}
