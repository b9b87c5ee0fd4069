/*
 * Connects a panel of navigation buttons and a scroll bar to the viewer that holds the manager.
 * Each button click becomes one of seven events that carry no data. A user scroll that changes the
 * position becomes ScrollPropertiesChanged, which carries the bar's full range along with the new
 * value. The viewer sends range and position back through SetScrollProperties, which clamps them
 * so the bar never gets a maximum below its minimum or a value outside the range. The viewer
 * switches buttons on and off through SetEnableScrollBarButtons and SetScrollbar, and the manager
 * keeps no state of its own beyond the UI it was given.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// What a viewer asks of the scroll bar beside it.
	/// </summary>
	public abstract class BatchViewerScrollbarManagerBase
	{
		public abstract void Enable();

		public abstract void Disable();

		public abstract SimpleScrollProperties GetScrollProperties();

		public abstract void SetScrollProperties(SimpleScrollProperties scrollProperties);
	}

	/// <summary>
	/// Drives a BatchViewerScrollbarUI: its buttons raise the GoTo events, moving the scroll bar
	/// raises ScrollPropertiesChanged, and the viewer sets the range and the buttons' state.
	/// </summary>
	public class BatchViewerScrollbarManager : BatchViewerScrollbarManagerBase
	{
		public class ScrollPropertiesChangedEventArgs : EventArgs
		{
			public ScrollPropertiesChangedEventArgs(SimpleScrollProperties scrollProperties)
			{
				ScrollProperties = scrollProperties;
			}

			public SimpleScrollProperties ScrollProperties { get; private set; }
		}

		private readonly BatchViewerScrollbarUI m_UI;

		public event EventHandler GoToTop;
		public event EventHandler GoToPrevDoc;
		public event EventHandler GoToPrevPage;
		public event EventHandler GoToFormShown;
		public event EventHandler GoToNextPage;
		public event EventHandler GoToNextDoc;
		public event EventHandler GoToBottom;
		public event EventHandler<ScrollPropertiesChangedEventArgs> ScrollPropertiesChanged;

		/// <summary>
		/// Each lambda reads its event field when the button is clicked, not when it is subscribed,
		/// so handlers attached after construction are still raised.
		/// </summary>
		public BatchViewerScrollbarManager(BatchViewerScrollbarUI scrollbarUI)
		{
			m_UI = scrollbarUI;
			m_UI.buttonTop.Click += (s, e) => Raise(GoToTop);
			m_UI.buttonPrevDoc.Click += (s, e) => Raise(GoToPrevDoc);
			m_UI.buttonUp.Click += (s, e) => Raise(GoToPrevPage);
			m_UI.buttonGoto.Click += (s, e) => Raise(GoToFormShown);
			m_UI.buttonDown.Click += (s, e) => Raise(GoToNextPage);
			m_UI.buttonNextDoc.Click += (s, e) => Raise(GoToNextDoc);
			m_UI.buttonBottom.Click += (s, e) => Raise(GoToBottom);
			// Scroll comes only from the user; SetScrollProperties moves the bar without it.
			m_UI.scrollBar.Scroll += scrollBar_Scroll;
		}

		/// <summary>
		/// These getters read the buttons themselves, so they show the effect of SetScrollbar and
		/// SetEnableScrollBarButtons. After Disable they also report false, because a WinForms
		/// control's Enabled is false while its parent is disabled.
		/// </summary>
		public bool TopButtonEnabled
		{
			get { return m_UI.buttonTop.Enabled; }
		}

		public bool PrevDocButtonEnabled
		{
			get { return m_UI.buttonPrevDoc.Enabled; }
		}

		public bool UpButtonEnabled
		{
			get { return m_UI.buttonUp.Enabled; }
		}

		public bool JumpToDocButtonEnabled
		{
			get { return m_UI.buttonGoto.Enabled; }
		}

		public bool DownButtonEnabled
		{
			get { return m_UI.buttonDown.Enabled; }
		}

		public bool NextDocButtonEnabled
		{
			get { return m_UI.buttonNextDoc.Enabled; }
		}

		public bool BottomButtonEnabled
		{
			get { return m_UI.buttonBottom.Enabled; }
		}

		public override void Enable()
		{
			m_UI.Enabled = true;
		}

		public override void Disable()
		{
			m_UI.Enabled = false;
		}

		public override SimpleScrollProperties GetScrollProperties()
		{
			ScrollBar bar = m_UI.scrollBar;
			return new SimpleScrollProperties
			{
				Minimum = bar.Minimum,
				Maximum = bar.Maximum,
				Value = bar.Value,
				SmallChange = bar.SmallChange,
				LargeChange = bar.LargeChange
			};
		}

		public override void SetScrollProperties(SimpleScrollProperties scrollProperties)
		{
			ScrollBar bar = m_UI.scrollBar;
			bar.Minimum = scrollProperties.Minimum;
			// Minimum is set first, and Maximum is raised to it when smaller: Minimum 10 with
			// Maximum 4 gives the range 10..10.
			bar.Maximum = Math.Max(scrollProperties.Minimum, scrollProperties.Maximum);
			bar.SmallChange = scrollProperties.SmallChange;
			bar.LargeChange = scrollProperties.LargeChange;
			// ScrollBar throws ArgumentOutOfRangeException for a Value outside its range, so Value
			// is clamped to the bar's range as just set. Value 50 with range 0..20 becomes 20, and
			// -3 becomes 0.
			bar.Value = Math.Min(Math.Max(scrollProperties.Value, bar.Minimum), bar.Maximum);
		}

		public void SetEnableScrollBarButtons(bool enable)
		{
			// Only the UI's direct child controls are visited, so a button nested inside another
			// container keeps its state.
			foreach (Control control in m_UI.Controls)
			{
				if (control is Button)
					control.Enabled = enable;
			}
		}

		/// <summary>
		/// Turns button groups off: the document buttons (previous, next, go to), the page buttons
		/// within the document (previous, next page) and the ends of the batch (top, bottom).
		/// </summary>
		public void SetScrollbar(bool disableDocumentButtons, bool disablePageButtons, bool disableEndButtons)
		{
			// A false flag leaves that group as it was rather than enabling it;
			// SetEnableScrollBarButtons(true) is what turns the buttons back on.
			if (disableDocumentButtons)
			{
				m_UI.buttonPrevDoc.Enabled = false;
				m_UI.buttonNextDoc.Enabled = false;
				m_UI.buttonGoto.Enabled = false;
			}
			if (disablePageButtons)
			{
				m_UI.buttonUp.Enabled = false;
				m_UI.buttonDown.Enabled = false;
			}
			if (disableEndButtons)
			{
				m_UI.buttonTop.Enabled = false;
				m_UI.buttonBottom.Enabled = false;
			}
		}

		private void scrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// A scroll event that leaves the position unchanged raises nothing, and nothing is
			// built when no handler is attached.
			if (e.NewValue == e.OldValue || ScrollPropertiesChanged == null)
				return;
			SimpleScrollProperties scrollProperties = GetScrollProperties();
			// The value comes from the event because WinForms raises Scroll before it stores
			// NewValue in the bar, so bar.Value may still hold the old position.
			scrollProperties.Value = e.NewValue;
			ScrollPropertiesChanged(this, new ScrollPropertiesChangedEventArgs(scrollProperties));
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
