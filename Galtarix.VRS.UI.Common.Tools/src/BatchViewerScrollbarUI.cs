using System.Drawing;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// The vertical bar beside a batch viewer: top, previous document and previous page buttons,
	/// a scroll bar over the pages of the batch, and go to, next page, next document and bottom
	/// buttons. BatchViewerScrollbarManager turns its clicks into navigation events.
	/// </summary>
	public class BatchViewerScrollbarUI : UserControl
	{
		internal readonly Button buttonTop;
		internal readonly Button buttonPrevDoc;
		internal readonly Button buttonUp;
		internal readonly VScrollBar scrollBar;
		internal readonly Button buttonGoto;
		internal readonly Button buttonDown;
		internal readonly Button buttonNextDoc;
		internal readonly Button buttonBottom;
		private readonly ToolTip toolTip = new ToolTip();

		public BatchViewerScrollbarUI()
		{
			// Docked controls are laid out from the last added: the fill comes first, the buttons
			// nearest the ends last.
			scrollBar = new VScrollBar();
			scrollBar.Dock = DockStyle.Fill;
			Controls.Add(scrollBar);
			buttonUp = AddButton(DockStyle.Top, Resources.up_button, Resources.Tooltip_BatchViewerScrollbar_Previous);
			buttonPrevDoc = AddButton(DockStyle.Top, Resources.up_button, Resources.Tooltip_BatchViewerScrollbar_PreviousDocument);
			buttonTop = AddButton(DockStyle.Top, Resources.up_button, Resources.Tooltip_BatchViewerScrollbar_Top);
			buttonGoto = AddButton(DockStyle.Bottom, null, Resources.Tooltip_BatchViewerScrollbar_Goto);
			buttonGoto.Text = "...";
			buttonDown = AddButton(DockStyle.Bottom, Resources.down_button, Resources.Tooltip_BatchViewerScrollbar_Next);
			buttonNextDoc = AddButton(DockStyle.Bottom, Resources.down_button, Resources.Tooltip_BatchViewerScrollbar_NextDocument);
			buttonBottom = AddButton(DockStyle.Bottom, Resources.down_button, Resources.Tooltip_BatchViewerScrollbar_Bottom);
			Size = new Size(20, 300);
		}

		private Button AddButton(DockStyle dock, Image image, string toolTipText)
		{
			Button button = new Button();
			button.Dock = dock;
			button.Height = 20;
			button.FlatStyle = FlatStyle.Flat;
			button.Image = image;
			toolTip.SetToolTip(button, toolTipText);
			Controls.Add(button);
			return button;
		}
	}
}
