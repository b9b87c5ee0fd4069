/*
 * Defines a bar button that can toggle its checked state itself, plus a link view-info and an
 * Office 2003 link painter for such links. When ActAsCheck is on and the style is Check, the
 * button accepts the pressed state and flips its checked state on every click. The painter removes
 * the Checked flag before drawing adornments whenever the link draws a check sign.
 */
using DevExpress.XtraBars;

namespace Galtarix.Eclipse.MainForm
{
	public class BarCheckAndDropDownButton : BarButtonItem
	{
		private bool actAsCheck;
			public bool ActAsCheck
			{
				get { return actAsCheck; }
				set { actAsCheck = value; }
			}

		public BarCheckAndDropDownButton() 
		{
			ActAsCheck = true;
			ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
		}

		public override bool CanDown 
		{
			get 
			{
				// Because && binds tighter than ||, the button can be pressed when the base allows
				// it, or when it acts as a check button with Check style.
				return base.CanDown || ActAsCheck && ButtonStyle == DevExpress.XtraBars.BarButtonStyle.Check;
			}
		}

		protected override void OnClick(BarItemLink link) 
		{
			// Toggling happens before base.OnClick, so click handlers already see the new checked
			// state; DropDown style skips the toggle.
			if (ActAsCheck && ButtonStyle != DevExpress.XtraBars.BarButtonStyle.DropDown)
			{
				Toggle();
			}

			base.OnClick(link);
		}
	}

	public class BarCheckAndDropDownButtonLinkViewInfo : DevExpress.XtraBars.ViewInfo.BarButtonLinkViewInfo
	{
		public BarCheckAndDropDownButtonLinkViewInfo(DevExpress.XtraBars.ViewInfo.BarDrawParameters parameters, DevExpress.XtraBars.BarItemLink link) : base(parameters, link)
		{}

		protected override DevExpress.XtraBars.ViewInfo.BarLinkState CalcLinkState()
		{
			DevExpress.XtraBars.ViewInfo.BarLinkState st = base.CalcLinkState();

			return st;
		}
	}

	public class BarCheckAndDropDownButtonLinkPainter : DevExpress.XtraBars.Painters.BarButtonOffice2003LinkPainter
	{
		public BarCheckAndDropDownButtonLinkPainter(DevExpress.XtraBars.Styles.BarManagerPaintStyle style) : base(style)
		{ }
		
		protected override void DrawLinkAdornments(DevExpress.XtraBars.Painters.BarLinkPaintArgs e, DevExpress.XtraBars.ViewInfo.BarLinkState drawState)
		{
			if (e.LinkInfo.IsDrawPart(DevExpress.XtraBars.ViewInfo.BarLinkParts.CheckSign))
			{
				
				// Clearing only the Checked bit keeps states such as hot or pressed, so adornments
				// are drawn as unchecked while the check sign is drawn.
				drawState &= ~DevExpress.XtraBars.ViewInfo.BarLinkState.Checked;
			}
			base.DrawLinkAdornments(e, drawState);
		}
	}
}
