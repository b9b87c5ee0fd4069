/*
 * Lays out groups of thumbnails in a scrollable area, paints them itself, and turns mouse,
 * keyboard and timer input into request events. Selection, marking and the active group or item
 * change only when the host calls the public methods back. The host adds groups and items,
 * PerformCustomLayout computes their Bounds in scroll-independent "full-client" coordinates, and
 * OnPaint shifts them by AutoScrollPosition and asks the subclass's GetBitmap for each visible
 * item. Mouse handlers hit-test with binary searches over the laid-out groups and items and drive
 * a small gesture state: a lasso, a drag with "shaking" neighbours, or a plain click. Two timers,
 * created in BeginInit and wired in EndInit, animate the shaking and auto-scrolling and raise
 * delayed hover events, and most public methods re-post themselves to the UI thread with
 * BeginInvoke when called from another thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Galtarix.Eclipse.BatchThumbnailViewer
{
	//-------------------------------
	public abstract class ImageBrowser<TGroupId, TItemId> : ScrollableControl, ISupportInitialize 
	where TGroupId : class, IComparable<TGroupId>, IEquatable<TGroupId> 
	where TItemId : class, IComparable<TItemId>, IEquatable<TItemId> 
	{
		/// <summary>
		/// Sentinel for "no point", far outside any layout. GetSelectionRectangle treats either
		/// gesture endpoint equal to it as no lasso, and the drop marker location is reset to it
		/// when a drop is invalid.
		/// </summary>
		protected static readonly Point s_dummyPoint = new Point (-100000, -100000);
		/// <summary>
		/// Identity colour matrix except that alpha is scaled by 0.55. Images drawn through
		/// m_ImgAttribs therefore come out semi-transparent; this is used for marked items and
		/// groups and for the thumbnails that follow the pointer during a drag.
		/// </summary>
		protected static readonly ColorMatrix s_transMatrix = new ColorMatrix(new float[][] {new float[]{1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
														new float[]{0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
														new float[]{0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
														new float[]{0.0f, 0.0f, 0.0f, 0.55f, 0.0f},
														new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f}});

		//	drawing related
		protected bool m_drawingInitialized = false;
		/// <summary>
		/// The brushes and pens below are created by InitDrawings on the first paint and released
		/// by ResetDrawings. A colour property changed after the first paint takes effect only
		/// after ResetDrawings and the next paint.
		/// </summary>
		protected Brush m_controlBkgrBrush = null;
		protected Brush m_groupBkgrBrush = null;
		protected Pen m_selectionMarkPen = null;
		protected Pen m_insideSelectionMarkPen = null;
		protected Pen m_itemBoundsPen = null;
		protected Pen m_itemShadowPen = null;
		/// <summary>
		/// Set during a paint when an item has no bitmap or one smaller than m_itemSize. While it
		/// stays true, PerformAnimations keeps invalidating so that bitmaps supplied later get
		/// drawn.
		/// </summary>
		protected bool m_missingImage = false;
		/// <summary>
		/// While set, OnPaint returns at once without drawing anything.
		/// </summary>
		protected bool m_suspendDrawing = false;
		/// <summary>
		/// While set, PerformCustomLayout returns at once, so several additions can be batched and
		/// laid out once on resume.
		/// </summary>
		protected bool m_suspendLayout = false;

		#region Animation
		//	animation management
		protected Timer m_animationTimer = null;
		/// <summary>
		/// One-shot timer. ProcessMouseMove restarts it whenever the thing under the pointer
		/// changes, and HoverTimer_Tick disables it before raising a hover event.
		/// </summary>
		protected Timer m_hoverTimer = null;
		/// <summary>
		/// Items whose drawn horizontal offset (CurrentOffset) is being animated towards their
		/// target Offset. Every access in this class takes a lock on the list.
		/// </summary>
		protected List<Item> m_shakingItems = new List<Item> ();
		/// <summary>
		/// The last hover target: group, item, and whether the pointer was on the group caption.
		/// ProcessMouseMove compares the current target with these to decide when to restart the
		/// hover timer.
		/// </summary>
		protected Group m_lastHoveredGroup = null;
		protected bool m_lastHoveredGroupTitle = false;
		protected Item m_lastHoveredItem = null;
		/// <summary>
		/// Drop target of the last shake. ShakeItemUnderneath rearranges the shaking offsets only
		/// when the target differs from this.
		/// </summary>
		protected Item m_lastShakingItem = null;
		#endregion

		#region Mouse Action
		/// <summary>
		/// State of the gesture in progress. It is None between gestures, Selecting during a lasso
		/// and Dragging once selected items are being moved.
		/// </summary>
		protected enum MouseAction
		{
			None,
			Dragging,
			Selecting,
			Magnifying
		};
		protected MouseAction m_currentMouseAction = MouseAction.None;
		/// <summary>
		/// Gesture start and current end points in full-client coordinates, so a lasso stays
		/// anchored to the content while the view scrolls. The start is reset to the sentinel when
		/// a gesture ends.
		/// </summary>
		protected Point m_mouseActionStart = s_dummyPoint;
		protected Point m_mouseActionEnd = s_dummyPoint;
		/// <summary>
		/// Full-client point from which DrawIndicators derives the vertical drop marker.
		/// ShakeItemUnderneath computes it.
		/// </summary>
		protected Point m_droppingLocation = s_dummyPoint;
		/// <summary>
		/// Set by ProcessMouseMove when the pointer leaves the client area during a gesture.
		/// PerformAnimations scrolls by this on every tick.
		/// </summary>
		protected DirectionHint m_autoScrollDirection = DirectionHint.None;
		#endregion

		#region Selection
		/// <summary>
		/// Anchors for Shift range selection. Selecting an item clears the group anchor and
		/// selecting a group clears the item anchor.
		/// </summary>
		protected Group m_lastSelectedGroup = null;
		protected Item m_lastSelectedItem = null;
		/// <summary>
		/// Active group and item are set only by the host through SetActiveGroup and SetActiveItem.
		/// Mouse clicks merely raise FocusChangeRequested.
		/// </summary>
		protected Group m_activeGroup = null;
		protected Item m_activeItem = null;
		/// <summary>
		/// True while SimulateClick or SimulateDrag replays a gesture. The real mouse handlers skip
		/// processing meanwhile, so real and replayed input do not interleave.
		/// </summary>
		protected bool m_mouseBypass = false;
		#endregion

		/// <summary>
		/// Order of this list is the layout order. GetGroupAt's binary search relies on it matching
		/// the rows and columns PerformCustomLayout produced.
		/// </summary>
		protected List<Group> m_groups = new List<Group> ();
		/// <summary>
		/// Mirror the Selected flags of groups and items. The public SelectGroup, DeselectGroup,
		/// SelectItem and DeselectItem keep flag and list in step.
		/// </summary>
		protected List<Group> m_selectedGroups = new List<Group> ();
		protected List<Item> m_selectedItems = new List<Item> ();
		/// <summary>
		/// Contiguous selection range recorded at drag start: group index and first and last item
		/// index. The group index is -1 when the selection is not one contiguous run.
		/// LocateDropPoint uses it to reject drops that would leave the items where they are.
		/// </summary>
		protected int m_continousGroupIdx = -1;
		protected int m_continousStartIdx = -1;
		protected int m_continousEndIdx = -1;
		/// <summary>
		/// True when no mouse-down is waiting for its mouse-up. ProcessMouseDown and ProcessMouseUp
		/// each synthesise the missing counterpart when called twice in a row, so downs and ups
		/// stay paired.
		/// </summary>
		protected bool m_mouseBalance = true;
		/// <summary>
		/// Key-to-action map. A key maps to at most one action, because Assign skips keys that are
		/// already present.
		/// </summary>
		protected SortedList<Keys,Action> m_shortcuts = new SortedList<Keys,Action> ();
		/// <summary>
		/// Carries the translucent colour matrix. InitDrawings installs the matrix.
		/// </summary>
		private ImageAttributes m_ImgAttribs = new ImageAttributes ();

		#region Custom Layout related
		/// <summary>
		/// Side of the square cell each thumbnail is fitted into. The item caption sits below the
		/// cell and separators lie between cells.
		/// </summary>
		protected int m_itemSize = 100;
		protected Size m_itemSeparatorSize = new Size (10, 10);
		/// <summary>
		/// Horizontal gap used between an item and the linked item that follows it, in place of
		/// m_itemSeparatorSize.Width.
		/// </summary>
		protected int m_linkedItemSeparatorWidth = 10;
		protected int m_itemCaptionHeight = 20;
		protected int m_activeItemOverlay = 4;
		protected int m_shadowDepth = 2 ;
		protected Size m_groupSeparatorSize = new Size (20, 20);
		protected int m_groupCaptionHeight = 20;
		protected bool m_allowCollapsibleGroups = true;
		protected bool m_autoExpandGroups = false;
		/// <summary>
		/// When true, several groups share a row if they fit across the client width. When false,
		/// each group takes a full-width row.
		/// </summary>
		protected bool m_packedGroupLayout = true;
		protected Padding m_controlPadding = new Padding (20, 20, 20, 20);
		protected Padding m_groupPadding = new Padding (10, 10, 10, 10);
		/// <summary>
		/// Group captions show BriefName instead of Name while the layout is packed and m_itemSize
		/// is below this value.
		/// </summary>
		protected int m_groupCaptionLengthThreshold = 200;
		#endregion

		#region Scroll related
		/// <summary>
		/// Scroll state kept by this class itself. The protected properties of the same names below
		/// hide the base control's ones inside this class. The position is always zero or negative
		/// and is added to full-client coordinates to get client coordinates.
		/// </summary>
		protected Size m_autoScrollMinSize = Size.Empty;
		protected Point m_autoScrollPosition = Point.Empty;
		#endregion

		#region Behaviour related
		protected bool m_allowDragDrop            = true  ;
		protected bool m_allowSelectGroup         = false ;
		/// <summary>
		/// Pixel distance a shaking item moves sideways, and pixels moved per animation tick.
		/// </summary>
		protected int  m_shakeOffset              = 15    ;
		protected int  m_shakeStep                = 5     ;
		/// <summary>
		/// Hover delay and animation interval in milliseconds. They are copied to the timers only
		/// in EndInit.
		/// </summary>
		protected int  m_HoverTime                = 2000  ;
		protected int  m_AnimationTime            = 100   ;
		#endregion

		#region Appearance related
		protected Font m_groupCaptionFont = SystemFonts.CaptionFont;
		protected Color m_groupCaptionFontColor = SystemColors.ActiveCaptionText;
		protected Color m_selectedGroupCaptionFontColor = SystemColors.ActiveCaptionText;
		protected Font m_itemCaptionFont = SystemFonts.IconTitleFont;
		protected Color m_itemCaptionFontColor = SystemColors.ControlText;
		protected Color m_itemCaptionFontColorInActiveGroup 
			= SystemColors.ControlText;
		protected Color m_groupBkgrColor              = Color.CadetBlue       ;
		protected Color m_activeGroupBkgrColor        = Color.CadetBlue       ;
		protected Color m_selectionMarkColor          = Color.Blue            ;
		protected Color m_itemBoundsColor             = SystemColors.ActiveBorder;
		protected Color m_itemShadowColor             = SystemColors.ButtonShadow;
		protected Color m_groupHeadingBkgrColor       = SystemColors.ActiveCaption;
		protected Color m_groupHeadingBkgrColorGradient 
			= SystemColors.GradientActiveCaption;
		protected Color m_selectedGroupHeadingBkgrColor 
			= Color.DarkViolet;
		protected Color m_selectedGroupHeadingBkgrColorGradient 
			= Color.Violet;
		protected Color m_lassoToolColor              = Color.Blue            ;
		/// <summary>
		/// Cursors switched during a drag, depending on whether the pointer is over a valid drop
		/// point, and restored at the end of the drag.
		/// </summary>
		protected Cursor m_CursorSelect               = Cursors.Default       ;
		protected Cursor m_CursorDragDrop             = Cursors.Hand          ;
		protected Cursor m_CursorDropInvalid          = Cursors.No            ;
		#endregion

		#region Required Methods
		/// <summary>
		/// User painting, opaque and double-buffered. With Opaque the background is not erased, so
		/// OnPaint fills every pixel no group covers itself.
		/// </summary>
		protected ImageBrowser ()
		{
			SetStyle (ControlStyles.UserPaint |
				ControlStyles.Opaque |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer |
				ControlStyles.OptimizedDoubleBuffer, true);
		}

		//-------------------------------------
		protected abstract Bitmap GetBitmap (TGroupId gId, TItemId iId);

		//  CreateParams:  Fix to get the whole Image Browser display right with RTL support on. WS_EX_RTLREADING doesn't work well.
		private const int WS_EX_LAYOUTRTL = 0x400000; // new style in Win 2K/XP 
		private const int WS_EX_NOINHERITLAYOUT = 0x100000; // new style in Win 2K/XP 

		/// <summary>
		/// Adds the right-to-left layout and no-inherit-layout extended styles when not in design
		/// mode and the global WindowsFormsSettings ask for right-to-left. The window's whole
		/// coordinate system is then mirrored.
		/// </summary>
		protected override CreateParams CreateParams 
		{
			get 
			{
				CreateParams cp = base.CreateParams;
				if (!DesignMode && DevExpress.XtraEditors.WindowsFormsSettings.RightToLeft == DevExpress.Utils.DefaultBoolean.True)
				{
					cp.ExStyle |= WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT; 
				}
				return cp;
			}
		}

		/// <summary>
		/// Stops and unhooks both timers before disposing them, so no further Tick reaches the
		/// handlers. ResetDrawings then disposes the cached brushes and pens.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (m_animationTimer != null)
			{
				m_animationTimer.Stop ();
				m_animationTimer.Tick -= PerformAnimations;
				m_animationTimer.Dispose ();
				m_animationTimer = null;
			}
			if (m_hoverTimer != null)
			{
				m_hoverTimer.Stop ();
				m_hoverTimer.Tick -= HoverTimer_Tick;
				m_hoverTimer.Dispose ();
				m_hoverTimer = null;
			}
			ResetDrawings ();
			base.Dispose (disposing);
		}
		#endregion

		#region Interfaces
		//---------------------------------------
		/// <summary>
		///     <para>
		///         Call BeginInit at very first before doing any initialization work.
		///     </para>
		/// </summary>
		public void BeginInit ()
		{
			// Both timers exist only after BeginInit. The mouse and wheel handlers use
			// m_hoverTimer without a null check, so BeginInit must run before the control receives
			// input.
			m_animationTimer = new Timer ();
			m_hoverTimer = new Timer ();
		}
		//---------------------------------------
		/// <summary>
		///     <para>
		///         Call EndInit at the end of the initialization work.
		///     </para>
		/// </summary>
		public void EndInit ()
		{
			// Copies the current AnimationTime and HoverTime into the timers and hooks their
			// handlers. Later changes to those properties do not reach the timers. Neither timer
			// is started here: OnVisibleChanged enables the animation timer and mouse movement
			// enables the hover timer.
			m_animationTimer.Interval = m_AnimationTime;
			m_animationTimer.Tick += PerformAnimations;
			m_hoverTimer.Interval = m_HoverTime;
			m_hoverTimer.Tick += HoverTimer_Tick;
		}
		#endregion

		#region Keyboard Action
		//-------------------------------------
		protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
		{
			// Only keys present in m_shortcuts are handled here. All others go to the base
			// processing.
			if (m_shortcuts.ContainsKey (keyData))
			{
				Action action = m_shortcuts[keyData];
				switch (action)
				{
					case Action.CancelMouseAction	:
					{
						// With no gesture to cancel, the cancel key is not consumed and still
						// reaches the base processing.
						if (m_currentMouseAction == MouseAction.None)
						{
							return base.ProcessCmdKey (ref msg, keyData);
						}
						CleanupMouseActions (true);
						break;
					}
					case Action.ScrollToTop			:
					{
						ScrollToTop ();
						break;
					}
					case Action.ScrollToBottom		:
					{
						ScrollToBottom ();
						break;
					}
					case Action.ScrollToTopOfGroup	:
					{
						ScrollToTopOfTopGroup ();
						break;
					}
					case Action.ScrollToBottomOfGroup:
					{
						ScrollToBottomOfBottomGroup ();
						break;
					}
					case Action.ScrollToPreviousGroup:
					{
						ScrollGroupUp ();
						break;
					}
					case Action.ScrollToNextGroup	:	
					{
						ScrollGroupDown ();
						break;
					}
					case Action.ScrollOneScreenPageUp:
					{
						ScrollPageUp ();
						break;
					}
					case Action.ScrollOneScreenPageDown:
					{
						ScrollPageDown ();
						break;
					}
					case Action.ScrollOneRowUp :
					{
						ScrollRowUp ();
						break;
					}
					case Action.ScrollOneRowDown :
					{
						ScrollRowDown ();
						break;
					}
					// These actions are not carried out by the control. They are forwarded to the
					// host through KeyboardActionRequested.
					case Action.RequestMoveToPreviousItem:
					case Action.RequestMoveToNextItem	:
					case Action.RequestSelectAll		:
					case Action.RequestDeleteSelection	:
					case Action.RequestRefreshThumbnails:
					case Action.RequestCopy 			:
					case Action.RequestCut 				:
					case Action.RequestPaste 			:
					case Action.RequestGotoDocument		:
					case Action.RequestSwitchToBW		:
					case Action.RequestSwitchToGrayscale:
					case Action.RequestSwitchToColor	:
					case Action.RequestRotate180		:
					case Action.RequestRotate180_2		:
					case Action.RequestRotateLeft		:
					case Action.RequestRotateRight		:
					case Action.SwapFrontAndBackSide	:
					{
						RaiseKeyboardActionRequest (action);
						break;
					}
					case Action.AppsKeyMenu				:
					{
						// Picks a point for a context menu. That is the centre of the active item,
						// or the middle of the active group's top edge, otherwise the origin. It
						// is then shifted into client coordinates. Example: item at (30,60) sized
						// 100x80 with scroll (0,-40) gives (80,100), then (80,60).
						Rectangle r = new Rectangle ();
						Point p = new Point ();
						if (m_activeItem != null)
						{
							r = m_activeItem.Bounds;
							p.Y = r.Y + r.Height / 2;
						}
						else if (m_activeGroup != null)
						{
							r = m_activeGroup.Bounds;
							p.Y = r.Y;
						}
						p.X = (r.X + r.Right) / 2;
						p.Offset (m_autoScrollPosition);
						RaiseKeyboardActionRequest (Action.AppsKeyMenu);
						// Replays a right-click at that point, so the same context toolbar flow
						// runs as for a real click, with Apps passed as the key.
						SimulateClick (p, MouseButtons.Right, Keys.Apps);
						break;
					}
				}
				// Every mapped key is consumed, including actions that have no case above, such as
				// ZoomIn.
				return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}
		//-------------------------------------
		protected override bool IsInputKey (Keys keyData) 
		{
			// Mapped keys are reported as input keys, so the control receives them rather than the
			// dialog using them for navigation.
			if (m_shortcuts.ContainsKey (keyData))
			{
				return true;
			}
			return base.IsInputKey (keyData);
		}
		#endregion

		#region Mouse Action
		//-------------------------------------
		protected override void OnDoubleClick (EventArgs e)
		{
			if (!m_mouseBypass)
			{
				ProcessDoubleClick ();
			}
			base.OnDoubleClick (e);
		}
		//-------------------------------------
		private void ProcessDoubleClick ()
		{
			// Hit-tests the current cursor position rather than event data. A double-click on the
			// caption strip, the top m_groupCaptionHeight pixels of a group, toggles collapse and
			// relays out. A double-click on an item image raises ItemDoubleClicked.
			Point cP = PointToClient (Control.MousePosition);
			Group aGroup ;
			Item anItem ;

			GetGroupAndItemAt (cP, out aGroup, out anItem, true);
			if (aGroup != null && m_allowCollapsibleGroups)
			{
				Rectangle rect = aGroup.Bounds;
				rect.Height = m_groupCaptionHeight;
				rect.Offset (AutoScrollPosition);
				if (rect.Contains (cP))
				{
					aGroup.Collapsed = !aGroup.Collapsed;
					PerformCustomLayout ();
					Invalidate ();
				}
			}
			if (anItem != null && ItemDoubleClicked != null)
			{
				ItemDoubleClicked (this, new ItemEventArgs (anItem.Group.Id, anItem.Id));
			}
		}
		//-------------------------------------
		protected override void OnMouseDown (MouseEventArgs e)
		{
			// Raised for every real mouse-down, before the bypass check, so listeners see it even
			// while a replay is running.
			if (ProcessingMouseDown != null) 
			{
				ProcessingMouseDown (this, new EventArgs ());
			}
			if (!m_mouseBypass)
			{
				ProcessMouseDown (e, ModifierKeys);
			}
			base.OnMouseDown (e);
		}
		//-------------------------------------
		protected void ProcessMouseDown (MouseEventArgs e, Keys keys)
		{
			// If the previous down never got its up, that up is processed first so the earlier
			// gesture completes. Focus is taken, leftover gesture state is cleared, and hovering
			// is reset.
			if (!m_mouseBalance)
			{
				ProcessMouseUp (e, keys);
			}
			m_mouseBalance = false;
			if (!Focused)
			{
				Focus ();
			}
			CleanupMouseActions (false);
			m_hoverTimer.Enabled = false;
			RaiseResetHovering ();

			Group aGroup;
			Item anItem;
			GetGroupAndItemAt (e.Location, out aGroup, out anItem, true);
			// A press outside any item image clears the item selection unless Ctrl is held, and
			// starts a lasso. A press on an item leaves the action at None; ProcessMouseMove
			// starts a drag only after the pointer has moved far enough.
			if (anItem == null && (keys & Keys.Control) == 0)
			{
				ClearItemSelection ();
			}

			if (anItem == null)
			{
				m_currentMouseAction = MouseAction.Selecting;
			}
			// The start is stored in full-client coordinates and the mouse is captured, so
			// movement outside the control still arrives during the gesture.
			m_mouseActionStart = PointToFullClient (e.Location);
			Capture = true;
			Invalidate ();
		}
		//-------------------------------------
		protected override void OnMouseUp (MouseEventArgs e)
		{
			if (!m_mouseBypass)
			{
				ProcessMouseUp (e, ModifierKeys);
			}
			base.OnMouseUp (e);
		}
		//-------------------------------------
		protected void ProcessMouseUp (MouseEventArgs e, Keys keys)
		{
			// An up without a pending down first synthesises the down at the same point.
			// GetSelectionRectangle is non-empty only when both its width and height are non-zero.
			if (m_mouseBalance) 
			{
				ProcessMouseDown (e, keys);
			}
			m_mouseBalance = true;
			Group aGroup;
			Item anItem;
			Rectangle area = GetSelectionRectangle ();
			// FocusChangeRequested, raised inside SetCurrentGroupAndItem, goes out for plain
			// clicks and for ups with no gesture. During a real lasso or drag only a hit-test is
			// done.
			if (area.Width > 0 || area.Height > 0)
			{
				if (m_currentMouseAction != MouseAction.None)
				{
					GetGroupAndItemAt (e.Location, out aGroup, out anItem, true);
				}
				else
				{
					SetCurrentGroupAndItem (e, out aGroup, out anItem);
				}
			}
			else
			{
				SetCurrentGroupAndItem (e, out aGroup, out anItem);
			}

			// A lasso with area toggles the items inside it. A zero-area press on empty space
			// becomes a group click.
			if (m_currentMouseAction == MouseAction.Selecting)
			{
				if (area.Width > 0 || area.Height > 0)
				{
					SelectItemsWithin (area);
				}
				else
				{
					SelectGroup (aGroup, e.Button, keys);
				}
				Invalidate ();
			}
			else if (m_currentMouseAction == MouseAction.Dragging)
			{
				DropSelectedItemsAt (e);
				Cursor = m_CursorSelect;
				Invalidate ();
			}
			else if (anItem != null)
			{
				// Plain click on an item: its bounds widened by one separator on each side are
				// scrolled fully into view, then the selection request is made.
				Rectangle r = anItem.Bounds;
				r.Inflate (m_itemSeparatorSize);
				EnsureVisible (r, r.Size);
				SelectItem (anItem, e.Button, keys);
			}
			if (e.Button == MouseButtons.Right)
			{
				if (anItem != null)
				{
					Rectangle r = anItem.Bounds;
					r.Offset (AutoScrollPosition);
					// Tells the toolbar which half of the item, in client coordinates, was
					// clicked.
					bool atLeft = (e.Location.X < (r.Left + r.Right) / 2);
					bool atTop = (e.Location.Y < (r.Top + r.Bottom) / 2);
					RequestItemContextToolbar (new MouseEventWithItemArgs (e, aGroup, anItem, atLeft, atTop));
				}
				else if (aGroup != null)
				{
					// Right-click inside a group but off any image. The nearest insertion point is
					// located. When inserting before, the click must not lie right of that item;
					// when inserting after, it must not lie left of it. Only then the gap is shown
					// by shaking and the item is passed to the toolbar; otherwise the toolbar gets
					// no group or item.
					bool before;
					LocateDropPoint (e.Location, out aGroup, out anItem, out before);
					bool foundIt = false;
					if (anItem != null)
					{
						if (!(e.X > anItem.Bounds.Right && before))
						{
							if (e.X >= anItem.Bounds.Left || before)
							{
								ShakeItem (anItem, before ? DirectionHint.Right : DirectionHint.Left);
								foundIt = true;
							}
						}
					}
					RequestGroupContextToolbar (new MouseEventWithItemPositionArgs (e, foundIt ? aGroup : null, foundIt ? anItem : null, before));
				}
				else
				{
					RequestBrowserContextToolbar (e);
				}
			}
			// Every up ends the gesture: capture is released, the drag visuals stop and the start
			// point becomes the sentinel.
			CleanupMouseActions (false);
		}
		//-------------------------------------
		protected override void OnMouseMove (MouseEventArgs e)
		{
			if (!m_mouseBypass)
			{
				ProcessMouseMove (e, ModifierKeys);
			}
			base.OnMouseMove (e);
		}
		//-------------------------------------
		protected void ProcessMouseMove (MouseEventArgs e, Keys keys)
		{
			// The end point is updated on every move, even with no gesture, because the drag
			// threshold below measures from the press point to it.
			m_mouseActionEnd = PointToFullClient (e.Location);
			if (m_currentMouseAction != MouseAction.None)
			{
				// Outside the client area the vertical direction wins over the horizontal one.
				// PerformAnimations scrolls in that direction on each tick.
				Point p = e.Location;
				if (p.Y < 0)
				{
					m_autoScrollDirection = DirectionHint.Up;
				}
				else if (p.Y > ClientSize.Height)
				{
					m_autoScrollDirection = DirectionHint.Down;
				}
				else if (p.X < 0)
				{
					m_autoScrollDirection = DirectionHint.Left;
				}
				else if (p.X > ClientSize.Width)
				{
					m_autoScrollDirection = DirectionHint.Right;
				}
				else
				{
					m_autoScrollDirection = DirectionHint.None;
				}
			}
			if (m_currentMouseAction == MouseAction.Dragging)
			{
				// The cursor shows whether the current point is a valid drop. ShakeItemUnderneath
				// also moves the drop marker and the shaking items. Returning here skips the hover
				// logic.
				if (ClientRectangle.Contains (e.Location) && ShakeItemUnderneath (e.Location))
				{
					Cursor = m_CursorDragDrop;
				}
				else
				{
					Cursor = m_CursorDropInvalid;
					StopShaking ();
				}
				return ;
			}
			else if (m_allowDragDrop && m_currentMouseAction == MouseAction.None && e.Button == MouseButtons.Left && (keys & Keys.Shift) == 0 && Distance(m_mouseActionStart, m_mouseActionEnd) > 10)
			{
				Group aGroup ;
				Item anItem ;
				SetCurrentGroupAndItem (e, out aGroup, out anItem);
				// Requests go out through events and m_selectedItems changes only when the host
				// calls back. The count check below therefore sees only what the host applied
				// during those calls.
				if (m_activeItem != null && !m_activeItem.Selected)
				{
					SelectItem (m_activeItem, e.Button, keys);
				}
				// Adds the rest of every linked run touched by the selection, so linked items are
				// dragged together.
				ExtendItemSelection ();
				if (m_selectedItems.Count > 0)
				{
					// A non-contiguous selection leaves group index -1, which switches off the
					// no-op drop check in LocateDropPoint.
					if (!GetContinuousSelectionRange (out m_continousGroupIdx, out m_continousStartIdx, out m_continousEndIdx))
					{
						m_continousGroupIdx = -1;
					}
					m_droppingLocation = s_dummyPoint ;
					m_currentMouseAction = MouseAction.Dragging;
					return ;
				}
			}
			else if (m_currentMouseAction == MouseAction.None)
			{
				Group aGroup;
				Item anItem;
				GetGroupAndItemAt (e.Location, out aGroup, out anItem, true);

				bool onGroupTitle;
				// The pointer counts as on the caption when it is inside the top
				// m_groupCaptionHeight pixels of the group, converted to client coordinates.
				if (aGroup != null)
				{
					Rectangle r = aGroup.Bounds;
					r.Height = m_groupCaptionHeight;
					r.Offset (m_autoScrollPosition);
					onGroupTitle = r.Contains (e.Location);
				}
				else
				{
					onGroupTitle = false;
				}
				// The hover timer restarts only when the target changes, so a hover event fires
				// after the pointer has rested on one target for the hover time.
				if (aGroup != m_lastHoveredGroup || anItem != m_lastHoveredItem || onGroupTitle != m_lastHoveredGroupTitle)
				{
					RaiseResetHovering ();
					m_hoverTimer.Enabled = true ;
				}
				m_lastHoveredGroup = aGroup;
				m_lastHoveredItem = anItem;
				m_lastHoveredGroupTitle = onGroupTitle;
			}
		}
		//-------------------------------------
		protected override void OnMouseLeave (EventArgs e)
		{
			if (!m_mouseBypass)
			{
				ProcessMouseLeave ();
			}
			base.OnMouseLeave (e);
		}
		//-------------------------------------
		protected void ProcessMouseLeave ()
		{
			// Leaving the control cancels any pending hover event.
			m_hoverTimer.Enabled = false;
		}
		//-------------------------------------
		protected void HoverTimer_Tick (object sender, EventArgs e)
		{
			// Fires once per rest, and only while no gesture is running. It re-reads the cursor
			// position and raises an item, group (with caption flag) or browser hover event for
			// what is under it.
			m_hoverTimer.Enabled = false;
			if (m_currentMouseAction == MouseAction.None)
			{
				ResetMouseEventArgs ();

				Point cP = PointToClient (Control.MousePosition);
				Group aGroup ;
				Item anItem ;
				GetGroupAndItemAt (cP, out aGroup, out anItem, true);

				MouseEventArgs args = new MouseEventArgs (MouseButtons.None, 0, cP.X, cP.Y, 0) ;
				if (anItem != null)
				{
					RaiseItemHovering (new MouseEventWithItemArgs (args, aGroup, anItem));
				}
				else if (aGroup != null)
				{
					Rectangle r = aGroup.Bounds;
					r.Height = m_groupCaptionHeight;
					r.Offset (m_autoScrollPosition);
					bool onTitle = r.Contains (cP);
					RaiseGroupHovering (new MouseEventWithGroupPositionArgs (args, aGroup, onTitle));
				}
				else
				{
					RaiseBrowserHovering (args);
				}
			}
		}
		//-------------------------------------
		protected override void OnLostFocus (EventArgs e)
		{
			// Losing or gaining focus cancels any gesture and repaints, so no lasso or drag
			// survives a focus change.
			CleanupMouseActions (true);
			base.OnLostFocus (e);
		}
		//-------------------------------------
		protected override void OnGotFocus (EventArgs e)
		{
			CleanupMouseActions (true);
			base.OnGotFocus (e);
		}
		//-------------------------------------
		protected void CleanupMouseActions (bool redraw)
		{
			// Ends any gesture. A drag's shaking items are sent back to rest and the select cursor
			// is restored. The end point is kept because it tracks the pointer continuously.
			Capture = false;
			if (m_currentMouseAction == MouseAction.Dragging)
			{
				StopShaking ();
				Cursor = m_CursorSelect;
			}
			m_currentMouseAction = MouseAction.None;
			m_autoScrollDirection = DirectionHint.None;
			m_mouseActionStart = s_dummyPoint ;
			ResetMouseEventArgs ();
			if (redraw)
			{
				Invalidate ();
			}
		}
		#endregion

		#region Context Tool Bar
		//-------------------------------------
		protected void RequestBrowserContextToolbar (MouseEventArgs e)
		{
			// Each raise helper checks for subscribers first. With none, the request is dropped
			// and no state changes.
			if (BrowserContextToolbarRequested != null)
			{
				BrowserContextToolbarRequested (this, e);
			}
		}
		//-------------------------------------
		protected void RequestGroupContextToolbar (MouseEventWithItemPositionArgs e)
		{
			if (GroupContextToolbarRequested != null)
			{
				GroupContextToolbarRequested (this, e);
			}
		}
		//-------------------------------------
		protected void RequestItemContextToolbar (MouseEventWithItemArgs e)
		{
			if (ItemContextToolbarRequested != null)
			{
				ItemContextToolbarRequested (this, e);
			}
		}
		#endregion

		#region Mouse Hover
		//-------------------------------------
		protected void RaiseGroupHovering (MouseEventWithGroupPositionArgs e)
		{
			if (GroupHovering != null)
			{
				GroupHovering (this, e);
			}
		}
		//-------------------------------------
		protected void RaiseItemHovering (MouseEventWithItemArgs e)
		{
			if (ItemHovering != null)
			{
				ItemHovering (this, e);
			}
		}
		//-------------------------------------
		protected void RaiseBrowserHovering (MouseEventArgs e)
		{
			if (BrowserHovering != null)
			{
				BrowserHovering (this, e);
			}
		}
		//-------------------------------------
		protected void RaiseResetHovering ()
		{
			if (ResetHovering != null)
			{
				ResetHovering (this, EventArgs.Empty);
			}
		}
		#endregion

		#region Simulate Mouse Action
		//-------------------------------------
		protected void SimulateClick (Point cP, MouseButtons buttons, Keys keys)
		{
			// Posted with BeginInvoke so it runs after the current message, for example the key
			// that triggered it, has been handled. The point is in client coordinates. Modifiers
			// are passed explicitly because ModifierKeys reflects the real keyboard. The move at
			// the same point has zero distance, so no drag starts.
			BeginInvoke (new MethodInvoker((delegate()
			{
				m_mouseBypass = true ;
				this.OnKeyDown (new KeyEventArgs (keys)) ;
				ProcessMouseDown (new MouseEventArgs (buttons, 0, cP.X, cP.Y, 0), keys);
				ProcessMouseMove (new MouseEventArgs (buttons, 0, cP.X, cP.Y, 0), keys);
				ProcessMouseUp (new MouseEventArgs (buttons, 0, cP.X, cP.Y, 0), keys);
				this.OnKeyUp (new KeyEventArgs (keys)) ;
				m_mouseBypass = false ;
			})));
		}
		//-------------------------------------
		protected void SimulateDrag (Point start, Point stop, MouseButtons startButtons, Keys startKeys, MouseButtons stopButtons, Keys stopKeys)
		{
			// Replays press, move at start, move at stop and release. The drag only starts if the
			// start point hits an item image, the start buttons are Left without Shift, and stop
			// is more than 10 px from start; otherwise the replay becomes a lasso or a click.
			BeginInvoke (new MethodInvoker((delegate()
			{
				m_mouseBypass = true ;
				this.OnKeyDown (new KeyEventArgs (startKeys)) ;
				ProcessMouseDown (new MouseEventArgs (startButtons, 0, start.X, start.Y, 0), startKeys);
				ProcessMouseMove (new MouseEventArgs (startButtons, 0, start.X, start.Y, 0), startKeys);
				ProcessMouseMove (new MouseEventArgs (stopButtons, 0, stop.X, stop.Y, 0), stopKeys);
				ProcessMouseUp (new MouseEventArgs (stopButtons, 0, stop.X, stop.Y, 0), stopKeys);
				this.OnKeyUp (new KeyEventArgs (stopKeys)) ;
				m_mouseBypass = false ;
			})));
		}
		#endregion

		#region Scroll related
		//-------------------------------------
		protected void ScrollToItem (Item anItem)
		{
			// Extends the item rectangle by the caption below and one separator above, then
			// requires the whole rectangle to be visible.
			Rectangle r = anItem.Bounds;
			r.Height += m_itemCaptionHeight + m_itemSeparatorSize.Height ;
			r.Offset (0, -m_itemSeparatorSize.Height) ;
			EnsureVisible (r, r.Size);
			Invalidate ();
		}
		//-------------------------------------
		protected void EnsureVisible (Rectangle r, Size minimumVisibility)
		{
			// Adjusts only the vertical scroll. Entirely above the view: its top moves to the view
			// top. Entirely below: its bottom moves to the view bottom. Partly visible but less
			// than minimumVisibility.Height: it is pulled in until that much shows. Example: view
			// 400 high, rectangle top -80, height 100 (bottom 20), minimum 100: scroll grows by
			// 80, putting the bottom at 100. The setter clamps the result.
			Rectangle viewPos = r;
			viewPos.Offset (AutoScrollPosition);

			Point pos = AutoScrollPosition;
			if (viewPos.Bottom < 0)
			{
				pos.Y += - viewPos.Bottom + viewPos.Height;
			}
			else if (viewPos.Top > ClientSize.Height)
			{
				pos.Y -= viewPos.Bottom - ClientSize.Height;
			}
			else if (viewPos.Bottom < minimumVisibility.Height)
			{
				pos.Y += - viewPos.Bottom + minimumVisibility.Height;
			}
			else if (ClientSize.Height - viewPos.Top < minimumVisibility.Height)
			{
				pos.Y -= minimumVisibility.Height - (ClientSize.Height - viewPos.Top) ;
			}
			AutoScrollPosition = pos;
		}
		//-------------------------------------
		protected void RaiseScrollEvents ()
		{
			// Scrollbar parameters for the host: minimum 0, maximum the content height (or 0 when
			// the content fits), large change the visible height, small change one item size,
			// value the positive scroll offset. Example: content 1200, client 400, item 100,
			// scroll -300 gives (0, 1200, 400, 100, 300).
			if (VScrollPropertiesChanged != null)
			{
				VScrollPropertiesChanged (this, new SimpleScrollEventArgs (
					0,
					AutoScrollMinSize.Height >= ClientSize.Height ? 
						AutoScrollMinSize.Height : 0, 
					Math.Min(ClientSize.Height, AutoScrollMinSize.Height),
					Math.Min(m_itemSize, AutoScrollMinSize.Height), 
					-AutoScrollPosition.Y));
			}
		}
		//-------------------------------------
		protected override void OnMouseWheel (MouseEventArgs e)
		{
			if (!m_mouseBypass)
			{
				ProcessMouseWheel (e);
			}
			base.OnMouseWheel (e);
		}
		//-------------------------------------
		protected void ProcessMouseWheel (MouseEventArgs e)
		{
			m_hoverTimer.Enabled = false ;
			RaiseResetHovering ();
			// The wheel delta is added directly as pixels, so one standard notch of 120 moves the
			// view 120 px. A positive delta moves towards the top. The setter clamps.
			AutoScrollPosition = new Point (AutoScrollPosition.X, AutoScrollPosition.Y + e.Delta);
			Invalidate ();
		}
		#endregion

		#region Painting
		//-------------------------------------
		protected void InitDrawings ()
		{
			// Builds the cached drawing objects from the current colours. The selection pen is 4
			// px wide and the shadow pen is two pixels wider than the shadow depth.
			m_controlBkgrBrush = new SolidBrush (BackColor);
			m_groupBkgrBrush = new SolidBrush (m_groupBkgrColor);
			m_selectionMarkPen = new Pen (m_selectionMarkColor, 4);
			m_insideSelectionMarkPen = new Pen (Color.White);
			m_itemBoundsPen = new Pen (m_itemBoundsColor);
			m_itemShadowPen = new Pen (m_itemShadowColor, m_shadowDepth + 2);
			m_ImgAttribs.SetColorMatrix (s_transMatrix, ColorMatrixFlag.Default, ColorAdjustType.Default);
		}
		//-------------------------------------
		protected override void OnPaint (PaintEventArgs e)
		{
			// Nothing is drawn while drawing is suspended or the client area has zero size. The
			// cached drawing objects are created on the first real paint.
			if (m_suspendDrawing || ClientSize.Height == 0 || ClientSize.Width == 0)
			{
				return;
			}
			if (!m_drawingInitialized)
			{
				InitDrawings ();
				m_drawingInitialized = true;
			}
			
			Rectangle selectionRect = Rectangle.Empty;
			if (m_currentMouseAction == MouseAction.Selecting)
			{
				selectionRect = GetSelectionRectangle ();
			}
			// The lasso rectangle is stored in full-client coordinates and shifted here into
			// client coordinates. Outside a lasso it stays zero-sized and intersects nothing.
			selectionRect.Offset (AutoScrollPosition);

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias ;

			BeginOnPaint ();
			// The region starts as the whole client area. Each group cuts its rectangle out, and
			// the remainder is filled with the background colour, which the Opaque style requires.
			using (Region r = new Region (ClientRectangle))
			{
				m_missingImage = false ;
				for (int i = 0; i < m_groups.Count; ++i)
				{
					DrawGroup (g, m_groups[i], selectionRect, r);
				}
				g.FillRegion (m_controlBkgrBrush, r) ;
			}
			// Animation & drag-drop indicators
			DrawIndicators (g, selectionRect);
			EndOnPaint ();
		}
		//-------------------------------------
		protected void DrawGroup (Graphics g, Group aGroup, Rectangle selectionRect, Region bkgrRegion)
		{
			// The group rectangle is cut from the background region before the visibility test, so
			// off-screen groups are handled too. Marked groups get a hatched fill, the active
			// group its own colour, and the others the cached group brush.
			Rectangle rectangle = aGroup.Bounds;
			rectangle.Offset (AutoScrollPosition);
			bkgrRegion.Exclude (rectangle);
			if (!rectangle.IntersectsWith (ClientRectangle))
			{
				return;
			}
			if (aGroup.Marked)
			{
				if (aGroup == m_activeGroup)
				{
					using (HatchBrush b = new HatchBrush (HatchStyle.Percent90, m_activeGroupBkgrColor, m_itemShadowColor))
					{
						g.FillRectangle (b, rectangle);
					}
				}
				else
				{
					using (HatchBrush b = new HatchBrush (HatchStyle.Percent90, m_groupBkgrColor, m_itemShadowColor))
					{
						g.FillRectangle (b, rectangle);
					}
				}
			}
			else if (aGroup == m_activeGroup)
			{
				using (SolidBrush b = new SolidBrush (m_activeGroupBkgrColor))
				{
					g.FillRectangle (b, rectangle);
				}
			}
			else
			{
				g.FillRectangle (m_groupBkgrBrush, rectangle) ;
			}

			// The caption strip is the top m_groupCaptionHeight pixels of the group. For a
			// selected group it starts 2 px lower and is 2 px shorter, and a 4 px frame is drawn
			// just inside the group edge afterwards.
			Rectangle headingRect = rectangle ;
			headingRect.Height = m_groupCaptionHeight;
			if (aGroup.Selected)
			{
				headingRect.Height -= 2;
				headingRect.Offset (0, 2);
			}

			bool selectionIsBeingDragged = (m_currentMouseAction != MouseAction.Selecting) && (selectionRect.Width > 0 || selectionRect.Height > 0);
			LinearGradientBrush brush ;
			if (aGroup.Selected && !selectionIsBeingDragged)
			{
				brush = new LinearGradientBrush(headingRect, m_selectedGroupHeadingBkgrColor, m_selectedGroupHeadingBkgrColorGradient, LinearGradientMode.Vertical);
			}
			else
			{
				brush = new LinearGradientBrush(headingRect, m_groupHeadingBkgrColor, m_groupHeadingBkgrColorGradient, LinearGradientMode.Vertical);
			}
			using (brush)
			{
				g.FillRectangle (brush, headingRect) ;
			}

			// The caption text is indented 5 px from the group's left edge.
			headingRect.Width -= 5;
			headingRect.Offset (5, 0);
			DrawGroupCaption (aGroup, headingRect, g);

			if (aGroup.Selected && !selectionIsBeingDragged)
			{
				rectangle.Inflate (-2, -2);
				g.DrawRectangle (m_selectionMarkPen, rectangle);
				rectangle.Inflate (2, 2);
			}

			// Collapsed groups show only their background and caption.
			if (!aGroup.Collapsed)
			{
				for (int i = 0; i < aGroup.Items.Count; ++i)
				{
					DrawItem (g, aGroup.Items[i], selectionRect) ;
				}
			}
		}
		//-------------------------------------
		protected void DrawItem (Graphics g, Item anItem, Rectangle selectionRect)
		{
			// The visibility test uses bounds widened by the active-item overlay, so a dashed
			// active frame that is partly on screen is still drawn. CurrentOffset then shifts only
			// the drawing, while Bounds, and so hit-testing, keep the layout position.
			Rectangle clientRect = anItem.Bounds;
			clientRect.Offset (AutoScrollPosition);
			clientRect.Inflate (m_activeItemOverlay, m_activeItemOverlay) ;
			if (!clientRect.IntersectsWith (ClientRectangle))
			{
				return;
			}
			clientRect.Inflate (-m_activeItemOverlay, -m_activeItemOverlay) ;

			clientRect.Offset (anItem.CurrentOffset, 0);
			Image i = GetBitmap(anItem.Group.Id, anItem.Id);
			if (i != null)
			{
				// With right-to-left on, each bitmap is flipped once and tagged. A bitmap whose
				// Tag is already non-null is never flipped, so this relies on GetBitmap returning
				// the same instance with an unset Tag the first time.
				if (RightToLeft == RightToLeft.Yes && i.Tag == null)
				{
					i.RotateFlip (RotateFlipType.RotateNoneFlipX) ;
					i.Tag = true ;
				}
				// Marked items, and all items of a marked group, are drawn through the translucent
				// attributes.
				if (anItem.Marked || anItem.Group.Marked)
				{
					g.DrawImage(i, clientRect, 0, 0, i.Width, i.Height, GraphicsUnit.Pixel, m_ImgAttribs);
				}
				else
				{
					g.DrawImage(i, clientRect);
				}
				// A bitmap smaller than the item size is treated like a missing one, so the
				// animation timer keeps repainting.
				if (Math.Max(i.Size.Width, i.Size.Height) < m_itemSize)
				{
					m_missingImage = true ;
				}
				// An L-shaped shadow along the bottom and right edges, offset by the shadow depth,
				// then the rectangle is shifted back.
				clientRect.Offset (m_shadowDepth, m_shadowDepth);
				g.DrawLines (m_itemShadowPen,
					new Point[]{
						new Point (clientRect.Left, clientRect.Bottom),
						new Point (clientRect.Right, clientRect.Bottom),
						new Point (clientRect.Right, clientRect.Top)});
				clientRect.Offset (-m_shadowDepth, -m_shadowDepth);
			}
			else
			{
				m_missingImage = true ;
			}
			g.DrawRectangle (m_itemBoundsPen, clientRect);

			// The XOR previews a lasso: items under the lasso show the opposite of their selection
			// state, which is exactly what SelectItemsWithin will request on release.
			if (anItem.Selected ^ selectionRect.IntersectsWith (clientRect))
			{
				clientRect.Inflate (-1, -1);
				g.DrawRectangle (m_insideSelectionMarkPen, clientRect);
				// A 1 px white line just inside the image and a 4 px coloured frame centred 2 px
				// outside it. The last inflate restores the rectangle.
				clientRect.Inflate (3, 3);
				g.DrawRectangle (m_selectionMarkPen, clientRect);
				clientRect.Inflate (-2, -2);
			}
			if (anItem == m_activeItem)
			{
				// The bounds pen is shared, so its dash style is put back to solid after drawing
				// the active frame.
				m_itemBoundsPen.DashStyle = DashStyle.Dash ;
				clientRect.Inflate (m_activeItemOverlay, m_activeItemOverlay);
				g.DrawRectangle (m_itemBoundsPen, clientRect);
				clientRect.Inflate (-m_activeItemOverlay, -m_activeItemOverlay);
				m_itemBoundsPen.DashStyle = DashStyle.Solid ;
			}
			// The caption band lies directly below the image. It is m_itemCaptionHeight tall with
			// the text bottom-aligned and centred.
			clientRect.Offset (0, clientRect.Height);
			clientRect.Height = m_itemCaptionHeight;
			DrawItemCaption (anItem, clientRect, g);
		}
		//-------------------------------------
		protected void DrawIndicators (Graphics g, Rectangle selectionRect)
		{
			// The lasso is drawn as an outline plus a fill at alpha 50.
			if (m_currentMouseAction == MouseAction.Selecting)
			{
				using (Pen p = new Pen (m_lassoToolColor))
				{
					g.DrawRectangle (p, selectionRect);
				}
				using (SolidBrush b = new SolidBrush (Color.FromArgb (50, m_lassoToolColor)))
				{
					g.FillRectangle (b, selectionRect);
				}
			}
			else if (m_currentMouseAction == MouseAction.Dragging)
			{
				// The drop marker is a 1 px wide bar m_itemSize/3 tall, starting m_itemSize above
				// the drop location. With the location set by ShakeItemUnderneath to the item
				// bottom plus m_itemSize/3, an item size of 100 puts the bar from 67 to 34 px
				// above the item's bottom.
				if (ClientRectangle.Contains (PointToClient (Control.MousePosition)))
				{
					Point p = new Point (
						m_droppingLocation.X,
						m_droppingLocation.Y - m_itemSize / 1);
					p.Offset (AutoScrollPosition);
					g.DrawRectangle (m_selectionMarkPen, p.X, p.Y, 1, m_itemSize / 3);
					// The pointer movement in full-client coordinates, so the dragged thumbnails
					// follow the pointer even when the view auto-scrolls. They are drawn
					// translucent at their own bounds plus that movement.
					Point mouseChange = new Point (m_mouseActionEnd.X - m_mouseActionStart.X, m_mouseActionEnd.Y - m_mouseActionStart.Y);
					foreach (Item anItem in m_selectedItems)
					{
						Rectangle r = anItem.Bounds;
						r.Offset (mouseChange);
						r.Offset (AutoScrollPosition);
						if (r.IntersectsWith (ClientRectangle))
						{
							Bitmap i = GetBitmap (anItem.Group.Id, anItem.Id);
							if (i != null)
							{
								if (RightToLeft == RightToLeft.Yes && i.Tag == null)
								{
									i.RotateFlip (RotateFlipType.RotateNoneFlipX) ;
									i.Tag = true ;
								}
								g.DrawImage (i, r, 0, 0, i.Width, i.Height, GraphicsUnit.Pixel, m_ImgAttribs);
							}
						}
					}
				}
			}
		}
		//-------------------------------------
		protected void DrawGroupCaption (Group aGroup, Rectangle rG, Graphics g)
		{
			// Uses BriefName when the layout is packed and the item size is below the threshold,
			// otherwise Name. Example: size 100 against threshold 200 gives BriefName. The text is
			// one line, truncated with an ellipsis.
			TextRenderer.DrawText (g, 
				m_packedGroupLayout && m_itemSize < m_groupCaptionLengthThreshold ? aGroup.BriefName : aGroup.Name, 
				m_groupCaptionFont, rG, aGroup.Selected ? m_selectedGroupCaptionFontColor : m_groupCaptionFontColor, 
				TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
		}
		//-------------------------------------
		protected void DrawItemCaption (Item anItem, Rectangle rI, Graphics g)
		{
			// Item captions in the active group use their own colour.
			TextRenderer.DrawText (g, anItem.Name, m_itemCaptionFont, rI, anItem.Group == m_activeGroup ? m_itemCaptionFontColorInActiveGroup : m_itemCaptionFontColor, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter) ;
		}
		//-------------------------------------
		protected virtual void BeginOnPaint ()
		{
		}
		//-------------------------------------
		protected virtual void EndOnPaint ()
		{
		}
		#endregion

		#region Visibility
		//-------------------------------------
		protected override void OnVisibleChanged (EventArgs e)
		{
			if (m_animationTimer != null)
			{
				// The animation timer runs only while the control is visible.
				m_animationTimer.Enabled = Visible;
			}
			base.OnVisibleChanged (e);
		}
		#endregion

		#region Drag Drop
		//-------------------------------------
		protected void DropSelectedItemsAt (MouseEventArgs e)
		{
			// The release point is validated again. For a collapsed group with items, the drop
			// goes after its last item. The item anchor is cleared, and the host is asked to move
			// the selection; it may receive a group with no item for an empty group.
			if (ShakeItemUnderneath (e.Location))
			{
				Point cP = e.Location ;
				Group aGroup ;
				Item anItem ;
				bool before ;
				LocateDropPoint (cP, out aGroup, out anItem, out before);
				if (anItem == null && aGroup != null && aGroup.Collapsed && aGroup.Items.Count > 0)
				{
					anItem = aGroup.Items[aGroup.Items.Count - 1];
					before = false;
				}
				m_lastSelectedItem = null;
				RequestMoveSelectedItems (new MouseEventWithItemPositionArgs (e, aGroup, anItem, before));
			}
			StopShaking ();
		}
		//-------------------------------------
		protected void StopShaking ()
		{
			// Only sets every shaking target to zero. The animation timer then eases the items
			// back and removes them from the list.
			lock (m_shakingItems)
			{
				for (int i = 0; i < m_shakingItems.Count; ++i)
				{
					m_shakingItems[i].Offset = 0;
				}
			}
			m_lastShakingItem = null;
		}
		//-------------------------------------
		protected void LocateDropPoint (Point cp, out Group dropGroup, out Item dropItem, out bool dropBefore)
		{
			// Returns null group for an invalid drop: no groups, outside any group, on a caption,
			// no row under the pointer, or a drop that would not move a contiguous selection. A
			// collapsed or empty group returns the group with no item.
			dropGroup = null;
			dropItem = null;
			dropBefore = true ;
			if (m_groups.Count == 0)
			{
				return ;
			}

			// GetGroupAt takes client coordinates, while the caption and row tests below compare
			// with full-client bounds.
			Point mousePos = PointToFullClient (new Point (cp.X, cp.Y));
			dropGroup = GetGroupAt (cp);
			if (dropGroup == null)
			{
				return ;
			}
			Rectangle rect = dropGroup.Bounds;
			rect.Height = m_groupCaptionHeight;
			if (rect.Contains (mousePos))
			{
				dropGroup = null ;
				return ;
			}
			if (dropGroup.Collapsed || dropGroup.Items.Count == 0)
			{
				return ;
			}

			//	get XY distance first
			int minDelta = this.ClientSize.Width;
			int low = 0;
			int high = dropGroup.Items.Count - 1 ;
			while (low <= high) 
			{
				int mid = (low + high) / 2 ;
				Item anItem = dropGroup.Items[mid];
				Rectangle r = anItem.Bounds;
				// Images are bottom-aligned in their cells, so the rectangle is stretched up to
				// the full cell height.
				r.Offset (0, r.Height - m_itemSize);
				r.Height = m_itemSize;
				if (r.Top > mousePos.Y)
				{
					high = mid - 1 ;
				}
				else if (r.Bottom < mousePos.Y)
				{
					low = mid + 1;
				}
				else
				{
					int delta = Math.Abs(r.Left + r.Width / 2 - mousePos.X);
					if (minDelta > delta)
					{
						minDelta = delta ;
						dropItem = anItem ;
					}
					if (r.Left > mousePos.X)
					{
						high = mid - 1 ;
					}
					else if (r.Right >= mousePos.X)
					{
						break ;
					}
					else
					{
						low = mid + 1;
					}
				}
			}
			// No probe landed in a row at the pointer's height, for example between rows, so there
			// is no drop target.
			if (dropItem == null)
			{
				dropGroup = null;
				return ;
			}

			//	determin left/right directions
			int l, rr ;
			// Widens the target to its whole linked run: l walks back to the run's first item,
			// whose Linked is false, and rr forward over the linked items after it. Example: A,
			// B(linked), C(linked), D with the pointer near B gives l=A and rr=C; the drop goes
			// before A or after C.
			l = rr = dropGroup.Items.IndexOf (dropItem);
			while (l >= 0 && dropGroup.Items[l].Linked)
			{
				--l ;
			}
			while (rr < dropGroup.Items.Count - 1 && dropGroup.Items[rr + 1].Linked)
			{
				++rr ;
			}

			// The left half of the run's span means before its first item, the right half means
			// after its last.
			if (cp.X < (dropGroup.Items[l].Bounds.Left + dropGroup.Items[rr].Bounds.Right) / 2)
			{
				dropItem = dropGroup.Items[l];
			}
			else
			{
				dropItem = dropGroup.Items[rr];
				dropBefore = false ;
			}

			// Within the group of a contiguous selection, a drop on a selected item, before an
			// item that follows a selected one, or after an item that precedes a selected one
			// would leave the order unchanged, so it is rejected.
			if (m_continousGroupIdx == m_groups.IndexOf(dropGroup))
			{
				int dropPos = dropGroup.Items.IndexOf(dropItem);
				if (dropItem.Selected || (dropPos > 0 & dropBefore && dropGroup.Items[dropPos - 1].Selected) 
					|| (dropPos < dropGroup.Items.Count - 1 && !dropBefore && dropGroup.Items[dropPos + 1].Selected))
				{
					dropItem = null;
					dropGroup = null;
				}
			}
		}
		//-------------------------------------
		protected void PerformAnimations (Object sender, EventArgs e)
		{
			// Runs on each animation tick. Each item's drawn offset moves m_shakeStep towards its
			// target, without overshooting. Example: target 15, step 5: 0, 5, 10, 15 over three
			// ticks.
			if (!Visible)
			{
				return ;
			}
			bool repaint = false ;
			lock (m_shakingItems)
			{
				for (int i = 0; i < m_shakingItems.Count; ++i)
				{
					Item item = m_shakingItems[i] ;
	
					// An item with no group is dropped from the animation list.
					if (item.Group == null)
					{
						m_shakingItems.RemoveAt(i--);
						continue;
					}
					if (item.Offset == ShakeOffset)
					{
						item.CurrentOffset = Math.Min(item.CurrentOffset + m_shakeStep, ShakeOffset);
					}
					else if (item.Offset == -ShakeOffset)
					{
						item.CurrentOffset = Math.Max(item.CurrentOffset - m_shakeStep, -ShakeOffset);
					}
					else if (item.Offset == 0)
					{
						if (item.CurrentOffset > 0)
						{
							item.CurrentOffset = Math.Max(item.CurrentOffset - m_shakeStep, 0);
						}
						else if (item.CurrentOffset < 0)
						{
							item.CurrentOffset = Math.Min(item.CurrentOffset + m_shakeStep, 0);
						}
						// Items that have returned to rest leave the list and are no longer marked
						// as moving.
						if (item.CurrentOffset == 0)
						{
							item.Moving = false;
							m_shakingItems.RemoveAt(i--);
							repaint = true;
						}
					}
				}
				// Repaints while anything shakes, while any image is missing or undersized, and
				// during a gesture, so the lasso and dragged thumbnails follow the pointer.
				if (m_shakingItems.Count > 0)
				{
					repaint = true;
				}
				else if (m_missingImage)
				{
					repaint = true;
				}
				else if (m_currentMouseAction != MouseAction.None)
				{
					repaint = true ;
				}
			}
			// Auto-scroll moves by the pointer's distance outside the client area on each tick.
			// Example: pointer at y = -30 scrolls 30 px up; 20 px below the bottom scrolls 20 px
			// down. The setter clamps the position and recomputes the gesture end point.
			Point p = AutoScrollPosition;
			Point cP = PointToClient (Control.MousePosition);
			//	try the auto scroll first
			if (m_autoScrollDirection == DirectionHint.Up)
			{
				p.Y += - cP.Y;
			}
			else if (m_autoScrollDirection == DirectionHint.Down)
			{
				p.Y -= cP.Y - ClientSize.Height;
			}
			else if (m_autoScrollDirection == DirectionHint.Left)
			{
				p.X += - cP.X;
			}
			else if (m_autoScrollDirection == DirectionHint.Right)
			{
				p.X -= cP.X - ClientSize.Width;
			}
			AutoScrollPosition = p;
			if (repaint)
			{
				Invalidate();
			}
		}
		//-------------------------------------
		protected bool ShakeItemUnderneath (Point cp)
		{
			// Returns whether the point is a valid drop, and updates the drop marker location and
			// the shaking offsets to match.
			Group dropGroup ;
			Item dropItem ;
			bool before ;
			LocateDropPoint (cp, out dropGroup, out dropItem, out before);
			if (dropGroup == null)
			{
				StopShaking ();
				m_droppingLocation = s_dummyPoint ;
				return false;
			}
			// During a drag, hovering over a collapsed group expands it, if both collapsing and
			// auto-expand are allowed.
			if (m_allowCollapsibleGroups && m_autoExpandGroups && dropGroup.Collapsed)
			{
				dropGroup.Collapsed = false;
				dropGroup.Dirty = true;
				PerformCustomLayout ();
				Invalidate ();
			}

			if (dropItem != null)
			{
				// Inserting before: the target moves right and the marker sits half a separator
				// left of the item. Inserting after: the target moves left and the marker sits
				// half a separator right of its right edge. Both use the item's bottom edge.
				if (before)
				{
					m_droppingLocation = dropItem.Bounds.Location ;
					m_droppingLocation.Offset (0, dropItem.Bounds.Height) ;
					m_droppingLocation.Offset (-m_itemSeparatorSize.Width / 2, 0) ;
					dropItem.Offset = ShakeOffset;
				}
				else
				{
					m_droppingLocation = dropItem.Bounds.Location ;
					m_droppingLocation.Offset (0, dropItem.Bounds.Height) ;
					m_droppingLocation.Offset (m_itemSeparatorSize.Width / 2 + dropItem.Bounds.Width, 0) ;
					dropItem.Offset = -ShakeOffset;
				}
			}
			else
			{
				// With no target item, the marker goes to the group's horizontal centre, one
				// caption, top padding and item cell below the group top.
				m_droppingLocation = dropGroup.Bounds.Location ;
				m_droppingLocation.Offset (dropGroup.Bounds.Width / 2, m_groupCaptionHeight + m_groupPadding.Top + m_itemSize);
			}
			m_droppingLocation.Offset (0, m_itemSize / 3);

			// The row is rearranged only when the target changes. Items already shaking on the
			// target's row (same Bottom) are pushed away from it, those on other rows go back to
			// rest, and resting items left and right of the target on its row start moving apart.
			// That opens a gap on the side where the drop lands.
			if (m_lastShakingItem != dropItem)
			{
				lock (m_shakingItems)
				{
					m_lastShakingItem = dropItem;
					m_shakingItems.Remove(dropItem);
					Rectangle r ;
					if (dropItem != null)
					{
						r = dropItem.Bounds ;
					}
					else
					{
						r = dropGroup.Bounds ;
					}
					for (int i = 0; i < m_shakingItems.Count; ++i)
					{
						Item item = m_shakingItems[i];
						Rectangle itemBounds = item.Bounds;
						if (itemBounds.Bottom == r.Bottom)
						{
							if (itemBounds.X < r.X)
							{
								item.Offset =  - ShakeOffset;
							}
							else
							{
								item.Offset = ShakeOffset;
							}
						}
						else
						{
							item.Offset = 0;
						}
					}
					if (dropItem != null)
					{
						dropItem.Moving = true;
						m_shakingItems.Add(dropItem);
						//	left shaking
						int l, rr;
						l = rr = dropGroup.Items.IndexOf(dropItem);
						for (; --l >= 0; )
						{
							Item item = dropGroup.Items[l];
							if (item.Bounds.Bottom != dropItem.Bounds.Bottom)
							{
								break;
							}
							if (item.Offset == 0)
							{
								item.Moving = true;
								item.Offset = - ShakeOffset;
								m_shakingItems.Add(item);
							}
						}
						//	right shaking
						for (; ++rr < dropGroup.Items.Count; )
						{
							Item item = dropGroup.Items[rr];
							if (item.Bounds.Bottom != dropItem.Bounds.Bottom)
							{
								break;
							}
							if (item.Offset == 0)
							{
								item.Moving = true;
								item.Offset = ShakeOffset;
								m_shakingItems.Add(item);
							}
						}
					}
				}
			}

			// In the group-only case nothing shakes, so the control invalidates here to move the
			// marker.
			if (dropItem == null)
			{
				Invalidate ();
			}
			return true ;
		}
		//-------------------------------------
		protected void ShakeItem (Item anItem, DirectionHint hint)
		{
			// Used for a right-click gap. Right walks back to the head of the linked run and
			// shifts it right; Left walks forward to the tail and shifts it left; any other hint
			// does nothing. The rest of the row is then parted the same way ShakeItemUnderneath
			// does it.
			Item item = anItem;
			Group dropGroup = item.Group;
			int dropPos = dropGroup.Items.IndexOf(item);
			int dropOffset ;
			if (hint == DirectionHint.Right)
			{
				for (; dropPos >= 0 && dropGroup.Items[dropPos].Linked; dropPos--) ;
				dropOffset = ShakeOffset;
			}
			else if (hint == DirectionHint.Left)
			{
				for (; dropPos < dropGroup.Items.Count - 1 && dropGroup.Items[dropPos + 1].Linked; dropPos++) ;
				dropOffset = - ShakeOffset;
			}
			else
			{
				return ;
			}
			item = dropGroup.Items[dropPos];
			item.Offset = dropOffset;
			lock (m_shakingItems)
			{
				m_lastShakingItem = item ;
				m_shakingItems.Remove(item);
				Rectangle r = item.Bounds ;
				for (int i = 0; i < m_shakingItems.Count; ++i)
				{
					Item item2 = m_shakingItems[i];
					Rectangle item2Bounds = item2.Bounds;
					if (item2Bounds.Bottom == r.Bottom)
					{
						if (item2Bounds.X < r.X)
						{
							item2.Offset =  - ShakeOffset;
						}
						else
						{
							item2.Offset = ShakeOffset;
						}
					}
					else
					{
						item2.Offset = 0;
					}
				}
				item.Moving = true;
				m_shakingItems.Add(item);
				//	left shaking
				int l, rr;
				l = rr = item.Group.Items.IndexOf(item);
				for (; --l >= 0; )
				{
					Item item2 = item.Group.Items[l];
					if (item2.Bounds.Bottom != item.Bounds.Bottom)
					{
						break;
					}
					if (item2.Offset == 0)
					{
						item2.Moving = true;
						item2.Offset = - ShakeOffset;
						m_shakingItems.Add(item2);
					}
				}
				//	right shaking
				for (; ++rr < item.Group.Items.Count; )
				{
					Item item2 = item.Group.Items[rr];
					if (item2.Bounds.Bottom != item.Bounds.Bottom)
					{
						break;
					}
					if (item2.Offset == 0)
					{
						item2.Moving = true;
						item2.Offset = ShakeOffset;
						m_shakingItems.Add(item2);
					}
				}
			}
		}
		//-------------------------------------
		protected void RequestMoveSelectedItems (MouseEventWithItemPositionArgs e)
		{
			// The host performs the move and then updates the control through the public methods.
			if (MoveSelectedItemsRequested != null)
			{
				MoveSelectedItemsRequested (this, e);
			}
		}
		#endregion

		#region Custom Layout
		//-------------------------------------
		protected override void OnClientSizeChanged (EventArgs e)
		{
			// Row wrapping depends on the client width, so every size change relays out and
			// repaints.
			PerformCustomLayout ();
			Invalidate ();
			base.OnSizeChanged (e);
		}
		//-------------------------------------
		protected void PerformGroupLayout (Group g)
		{
			//	handle an empty group
			if (g.Items.Count == 0 || g.Collapsed)
			{
				// An empty or collapsed group gets the size of one empty cell with caption and
				// padding. With the defaults that is 10+10+100 = 120 wide and 10+10+100+20+20 =
				// 160 high.
				g.Bounds = new Rectangle (0, 0,
					m_groupPadding.Left + m_groupPadding.Right + m_itemSize,
					m_groupPadding.Top + m_groupPadding.Bottom + m_itemSize + m_itemCaptionHeight + m_groupCaptionHeight) ;
				return ;
			}
			//	the general basis
			for (int i = 0; i < g.Items.Count; ++i)
			{
				// Fits each image into the m_itemSize square keeping its width/height ratio. A
				// wide image takes the full width and is bottom-aligned; a tall one takes the full
				// height. Example at 100: ratio 1.6 gives height 62 at offset 38, ratio 0.75 gives
				// width 75, and an unset ratio of 0 gives width 0.
				Item anItem = g.Items[i];
				double ratio = anItem.ImageSizeRatio ;
				Rectangle r = new Rectangle(0, 0, m_itemSize, m_itemSize);
				if (ratio > 1)
				{
					int height = (int)(r.Width / ratio);
					r.Offset (0, r.Height - height);
					r.Height = height;
				}
				else
				{
					int width = (int)(r.Height * ratio);
					r.Width = width;
				}
				anItem.Bounds = r;
			}
			// Items are placed in the group's own coordinates, starting below the caption and
			// inside the padding.
			Point pos = new Point (m_groupPadding.Left, m_groupPadding.Top + m_groupCaptionHeight);
			//	the XY arrangement
			bool atRight = false;
			for (int i = 0; i < g.Items.Count; ++i)
			{
				Item anItem = g.Items[i];
				Rectangle r = anItem.Bounds;
				// A linked item is pulled left so its gap from the previous item is
				// m_linkedItemSeparatorWidth instead of a full separator.
				if (anItem.Linked && pos.X != m_groupPadding.Left)
				{
					pos.X -= m_itemSeparatorSize.Width - m_linkedItemSeparatorWidth;
				}
				// deltaX spans the whole linked run starting here, so a run wraps to the next row
				// as a unit. A wrap happens only before a non-linked item that is not at the row
				// start.
				int deltaX = r.Width;
				for (int j = i + 1; j < g.Items.Count && g.Items[j].Linked; ++j)
				{
					deltaX += g.Items[j].Bounds.Width + m_linkedItemSeparatorWidth ;
				}
				// The width test includes the control padding because the group is later placed at
				// m_controlPadding.Left. Example: client 600 with defaults puts items at x = 10,
				// 120, 230, 340, 450; the next at 560 would need 710 px, so it wraps.
				if (pos.X != m_groupPadding.Left && !anItem.Linked && 
					pos.X + deltaX + m_groupPadding.Right + m_controlPadding.Left + m_controlPadding.Right > this.ClientSize.Width)
				{
					pos.X = m_groupPadding.Left;
					pos.Y += m_itemSize + m_itemCaptionHeight + m_itemSeparatorSize.Height;
					atRight = true;
				}
				// Moves the item to the current position, bottom-aligned in its cell.
				r.Offset (pos.X - r.Left, pos.Y - r.Top + m_itemSize - r.Height);
				anItem.Bounds = r;
				pos.X += r.Width + m_itemSeparatorSize.Width;
			}
			// A group that wrapped spans the full available width. Otherwise its width ends one
			// item separator past its last item. The height covers the last row's cell, caption
			// and bottom padding.
			g.Bounds = new Rectangle (0, 0,
				atRight? 
					ClientSize.Width - m_controlPadding.Left - m_controlPadding.Right : 
					pos.X,
				pos.Y + m_itemSize + m_itemCaptionHeight + m_groupPadding.Bottom) ;
		}
		//-------------------------------------
		protected static void MoveGroup (Group g, Point destPoint)
		{
			// Groups are laid out at the origin. This translates the group and all its items by
			// the same delta, keeping their relative positions.
			Rectangle r = g.Bounds;
			int xOffset = destPoint.X - r.Location.X;
			int yOffset = destPoint.Y - r.Location.Y;
			r.Offset (xOffset, yOffset);
			g.Bounds = r;

			for (int i = 0; i < g.Items.Count; ++i)
			{
				Item anItem = g.Items[i];
				r = anItem.Bounds;
				r.Offset (xOffset, yOffset);
				anItem.Bounds = r;
			}
		}
		//-------------------------------------
		protected void PerformCustomLayout ()
		{
			// Keeps a reference object at the same place on screen across a relayout. That is the
			// active item, otherwise the first item or group found scanning down from the top-left
			// of the view.
			if (m_suspendLayout)
			{
				return ;
			}
			Group refGroup ;
			Item refItem = m_activeItem ;
			if (refItem == null)
			{
				FindNearestGroupAndItem (new Point (m_controlPadding.Left + m_groupPadding.Left, 0), SearchDirectionHint.Down, false, true, out refGroup, out refItem);
			}
			else
			{
				refGroup = m_activeGroup;
			}
			Point refPosition = Point.Empty;
			if (refItem != null)
			{
				refPosition = refItem.Bounds.Location;
			}
			else if (refGroup != null)
			{
				refPosition = refGroup.Bounds.Location;
			}
			// An empty point means "no reference", so a reference sitting exactly at client (0,0)
			// is also ignored.
			if (!refPosition.Equals (Point.Empty))
			{
				refPosition.Offset (AutoScrollPosition);
			}

			//	calculate group diemsions first
			for (int i = 0; i < m_groups.Count; ++i)
			{
				Group g = m_groups[i] as Group ;
				// Nothing in this class sets Dirty to false, so every group is laid out again on
				// each pass.
				if (g.Dirty)
				{
					PerformGroupLayout (g);
				}
			}

			int maxX = 0;
			int maxY = 0;
			// Places groups left to right. In packed mode a row continues while the next group
			// fits before the right padding. A group that ends a row is stretched to the right
			// padding and the next row starts below it. Example: client 800, padding 20, separator
			// 20, widths 300: groups at x = 20 and 340; a third would need 960, so the second is
			// stretched to 440 wide.
			Point groupPos = new Point (m_controlPadding.Left, m_controlPadding.Top);
			for (int i = 0; i < m_groups.Count; ++i)
			{
				Group g = m_groups[i] as Group ;
				MoveGroup(g, groupPos);
				Rectangle r = g.Bounds;
				groupPos.X = r.Right + m_groupSeparatorSize.Width;
				if (maxX < r.Right)
				{
					maxX = r.Right;
				}
				if (maxY < r.Bottom)
				{
					maxY = r.Bottom;
				}
				if (m_packedGroupLayout)
				{
					if (i == m_groups.Count - 1)
					{
					}
					else if (i >= m_groups.Count - 1 || groupPos.X + m_groups[i + 1].Bounds.Width + m_controlPadding.Right <= ClientSize.Width)
					{
						continue;
					}
				}
				groupPos.X = m_controlPadding.Left;
				groupPos.Y = r.Bottom + m_groupSeparatorSize.Height;
				g.Bounds = new Rectangle (r.Left, r.Top, ClientSize.Width - m_controlPadding.Right - r.Left, r.Height);
			}

			// The content size adds one extra item cell below the lowest group. maxX is taken
			// before any stretching.
			AutoScrollMinSize = new Size (maxX + m_controlPadding.Right, maxY + m_controlPadding.Bottom + m_itemSize + m_itemCaptionHeight);
			Rectangle newRefRect = Rectangle.Empty;
			if (refItem != null)
			{
				newRefRect = refItem.Bounds;
			}
			else if (refGroup != null)
			{
				newRefRect = refGroup.Bounds;
			}
			// Scrolls so the reference's new bounds land at the client position it had before the
			// layout.
			if (!refPosition.Equals (Point.Empty) && !newRefRect.Equals (Rectangle.Empty))
			{
				AutoScrollPosition = new Point (
					refPosition.X - newRefRect.X,
					refPosition.Y - newRefRect.Y);
			}
			// If the view now reaches past the content's end, the position is pulled back so the
			// content end meets the view edge. Example: client 400 high, content 1000, scroll -700
			// gives 1100 > 1000, so the position becomes -600.
			int newX ;
			if (ClientSize.Width - AutoScrollPosition.X > AutoScrollMinSize.Width)
			{
				newX = ClientSize.Width - AutoScrollMinSize.Width;
			}
			else
			{
				newX = AutoScrollPosition.X;
			}
			int newY ;
			if (ClientSize.Height - AutoScrollPosition.Y > AutoScrollMinSize.Height)
			{
				newY = ClientSize.Height - AutoScrollMinSize.Height;
			}
			else
			{
				newY = AutoScrollPosition.Y ;
			}
			AutoScrollPosition = new Point (newX, newY) ;
			RaiseScrollEvents ();
		}
		#endregion

		#region Locate Group/Item
		//-------------------------------------
		protected Group GetGroupAt (Point cP)
		{
			// Binary search over m_groups in layout order, comparing full-client bounds. Edges
			// count as inside. This is correct only while the list order matches the row and
			// column order of the last layout.
			if (m_groups.Count == 0)
			{
				return null;
			}
			Point mousePos = PointToFullClient (new Point (cP.X, cP.Y));
			int low = 0;
			int high = m_groups.Count - 1 ;
			while (low <= high) 
			{
				int mid = (low + high) / 2 ;
				Group aGroup = m_groups[mid] as Group ;
				if (aGroup.Bounds.Top > mousePos.Y)
				{
					high = mid - 1 ;
				}
				else if (aGroup.Bounds.Bottom < mousePos.Y)
				{
					low = mid + 1;
				}
				else if (aGroup.Bounds.Left > mousePos.X)
				{
					high = mid - 1 ;
				}
				else if (aGroup.Bounds.Right < mousePos.X)
				{
					low = mid + 1;
				}
				else
				{
					return aGroup;
				}
			}
			return null ;
		}
		//-------------------------------------
		protected void GetGroupAndItemAt (Point cP, out Group aGroup, out Item anItem, bool imageOnly) 
		{
			// Returns the group even when no item is found; a collapsed group returns no item.
			// Items are searched by cell row, then horizontally.
			aGroup = null;
			anItem = null;

			if (m_groups.Count == 0)
			{
				return ;
			}

			Point mousePos = PointToFullClient (new Point (cP.X, cP.Y));
			aGroup = GetGroupAt (cP);
			if (aGroup == null)
			{
				return ;
			}
			if (aGroup.Collapsed)
			{
				return ;
			}

			int low = 0;
			int high = aGroup.Items.Count - 1 ;

			while (low <= high) 
			{
				int mid = (low + high) / 2 ;
				Item item = aGroup.Items[mid];
				Rectangle r = item.Bounds;
				// With imageOnly false, a hit anywhere in the item's full cell counts. With
				// imageOnly true the image itself must contain the point. Example: a wide image
				// spanning y 168..230 in the cell 130..230 matches the row at y = 150, but yields
				// no item.
				if (!imageOnly)
				{
					r.Offset (0, r.Height - m_itemSize);
					r.Height = m_itemSize;
				}
				if (r.Bottom - m_itemSize > mousePos.Y)
				{
					high = mid - 1 ;
				}
				else if (r.Bottom < mousePos.Y)
				{
					low = mid + 1;
				}
				else if (r.Left > mousePos.X)
				{
					high = mid - 1 ;
				}
				else if (r.Right < mousePos.X)
				{
					low = mid + 1;
				}
				else
				{
					if (!imageOnly || r.Contains (mousePos))
					{
						anItem = item ;
					}
					return ;
				}
			}
		}
		//-------------------------------------
		protected Item GetItemAt (Point cP, bool imageOnly)
		{
			Group aGroup;
			Item anItem;
			GetGroupAndItemAt (cP, out aGroup, out anItem, imageOnly);
			return anItem;
		}
		//-------------------------------------
		protected void FindNearestGroupAndItem (Point cp, SearchDirectionHint hint, bool imageOnly, bool allowEmptyGroup, out Group aGroup, out Item anItem)
		{
			// Probes from a client point, stepping half an item size in the given direction. It
			// stops at the first item, or at an empty or collapsed group when allowed. Once the
			// probe leaves the client area it returns nulls.
			Point cP = new Point (cp.X, cp.Y);
			do	
			{
				GetGroupAndItemAt (cP, out aGroup, out anItem, imageOnly);
				if (anItem != null)
				{
					return ;
				}
				if (aGroup != null && (aGroup.Items.Count == 0 || aGroup.Collapsed) && allowEmptyGroup)
				{
					return ;
				}
				if (hint == SearchDirectionHint.Down)
				{
					cP.Y += m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Up)
				{
					cP.Y -= m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Left)
				{
					cP.X -= m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Right)
				{
					cP.X += m_itemSize / 2 ;
				}

				if (cP.X < 0 || cP.Y < 0)
				{
					break;
				}
				if (cP.X >= this.ClientSize.Width)
				{
					break;
				}
				if (cP.Y >= this.ClientSize.Height)
				{
					break;
				}
			} while (true) ;
			aGroup = null;
			anItem = null;
			return ;
		}
		//-------------------------------------
		protected Group FindNearestGroup (Point cp, SearchDirectionHint hint)
		{
			// Same stepping search as FindNearestGroupAndItem, but it stops at the first group.
			Point cP = new Point (cp.X, cp.Y);
			Group foundGroup;
			do	
			{
				foundGroup = GetGroupAt (cP);
				if (foundGroup != null)
				{
					break;
				}
				if (hint == SearchDirectionHint.Down)
				{
					cP.Y += m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Up)
				{
					cP.Y -= m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Left)
				{
					cP.X -= m_itemSize / 2 ;
				}
				else if (hint == SearchDirectionHint.Right)
				{
					cP.X += m_itemSize / 2 ;
				}

				if (cP.X < 0 || cP.Y < 0)
				{
					break;
				}
				if (cP.X >= this.ClientSize.Width)
				{
					break;
				}
				if (cP.Y >= this.ClientSize.Height)
				{
					break;
				}
			} while (true) ;
			return foundGroup;
		}
		//-------------------------------------
		protected Item FindNearestItem (Point cp, SearchDirectionHint hint, bool imageOnly)
		{
			Item foundItem;
			Group dummyGroup ;
			FindNearestGroupAndItem (cp, hint, imageOnly, false, out dummyGroup, out foundItem) ;
			return foundItem;
		}
		#endregion

		#region Item/Group Selection
		//-------------------------------------
		protected void SelectItemsWithin (Rectangle r)
		{
			// The lasso rectangle and the bounds are both in full-client coordinates. Items inside
			// are toggled: unselected ones are requested selected and selected ones unselected,
			// matching the XOR preview in DrawItem. Each request goes out only when it is
			// non-empty.
			ItemIdCollection select = new ItemIdCollection() ;
			ItemIdCollection unselect = new ItemIdCollection() ;
			for (int i = 0; i < m_groups.Count; ++i)
			{
				if (m_groups[i].Bounds.IntersectsWith (r))
				{
					for (int j = 0; j < m_groups[i].Items.Count; ++j)
					{
						if (r.IntersectsWith (m_groups[i].Items[j].Bounds))
						{
							if (!m_groups[i].Items[j].Selected)
							{
								select.Add(m_groups[i].Id, m_groups[i].Items[j].Id);
							}
							else
							{
								unselect.Add(m_groups[i].Id, m_groups[i].Items[j].Id);
							}
						}
					}
				}
			}
			RequestItemSelection (select.Items);
			RequestItemUnselection (unselect.Items);
		}
		//-------------------------------------
		protected void SetCurrentGroupAndItem (MouseEventArgs e, out Group aGroup, out Item anItem)
		{
			// Asks the host to make the group and item under the point active. A null id is sent
			// where nothing was hit.
			GetGroupAndItemAt (e.Location, out aGroup, out anItem, true);
			RequestFocusChange (
				aGroup == null ? default(TGroupId) : aGroup.Id,
				anItem == null ? default(TItemId) : anItem.Id);
		}
		//-------------------------------------
		protected void SelectGroup (Group aGroup, MouseButtons buttons, Keys keys)
		{
			// Group clicks do nothing unless group selection is allowed. Without Ctrl the
			// selection is cleared, except that a right-click on an already selected group keeps
			// it, so a context menu applies to the existing selection.
			if (!m_allowSelectGroup)
			{
				return ;
			}
			if ((keys & Keys.Control) == 0 || aGroup == null)
			{
				if (buttons != MouseButtons.Right || aGroup == null || !aGroup.Selected)
				{
					ClearGroupSelection();
				}
			}
			if (aGroup == null)
			{
				return;
			}

			List<TGroupId> newSelections = new List<TGroupId>();
			newSelections.Add(aGroup.Id);

			// Shift with an anchor requests every group between the anchor and the clicked one,
			// inclusive. The anchor does not move, so repeated Shift-clicks extend from the same
			// group.
			if ((keys & Keys.Shift) != 0 && m_lastSelectedGroup != null)
			{
				int startPos = m_groups.IndexOf(m_lastSelectedGroup);
				int stopPos = m_groups.IndexOf(aGroup);
				if (startPos > stopPos)
				{
					int temp = startPos;
					startPos = stopPos;
					stopPos = temp;
				}
				for (int i = startPos; i <= stopPos; ++i)
				{
					if (!m_groups[i].Selected && !newSelections.Contains(m_groups[i].Id))
					{
						newSelections.Add(m_groups[i].Id);
					}
				}
				RequestGroupSelection(newSelections);
			}
			else
			{
				m_lastSelectedGroup = aGroup;
				m_lastSelectedItem = null;
				// If the host applied the clear request at once, aGroup.Selected is already false
				// here and the group is requested again. Ctrl with the left button deselects a
				// selected group.
				if (aGroup.Selected)
				{
					// CTRL-LMB toggles group selection
					if ((keys & Keys.Control) != 0 && buttons == MouseButtons.Left)
					{
						RequestGroupDeselection(newSelections);
					}
				}
				else
				{
					RequestGroupSelection(newSelections);
				}
			}
		}
		//-------------------------------------
		protected void SelectItem (Item anItem, MouseButtons buttons, Keys keys)
		{
			// Same modifier rules as SelectGroup. A right-click on a selected item keeps the
			// current selection.
			if ((keys & Keys.Control) == 0 || anItem == null)
			{
				if (buttons != MouseButtons.Right || anItem == null || !anItem.Selected)
				{
					ClearItemSelection ();
				}
			}
			if (anItem == null)
			{
				return;
			}

			ItemIdCollection newSelections = new ItemIdCollection() ;
			if ((keys & Keys.Shift) != 0 && m_lastSelectedItem != null)
			{
				// Shift range in layout order: the earlier of the anchor and the clicked item is
				// walked forward to the later one. Past a group's last item the walk continues at
				// the first item of the next non-empty group. Example: anchor at item 2 of group
				// 0, click on item 1 of group 1 gives the rest of group 0, then items 0 and 1 of
				// group 1.
				Item startItem = anItem;
				Item stopItem = m_lastSelectedItem;
				if (
					m_groups.IndexOf (startItem.Group) > m_groups.IndexOf (stopItem.Group) ||
					(startItem.Group == stopItem.Group && startItem.Group.Items.IndexOf (startItem) > startItem.Group.Items.IndexOf (stopItem)))
				{
					Item temp = startItem ;
					startItem = stopItem ;
					stopItem = temp ;
				}
				do
				{
					if (!startItem.Selected)
					{
						newSelections.Add(startItem.Group.Id, startItem.Id) ;
					}
					int pos = startItem.Group.Items.IndexOf (startItem);
					if (startItem == stopItem)
					{
						startItem = null ;
					}
					else if (pos < startItem.Group.Items.Count - 1)
					{
						startItem = startItem.Group.Items[pos + 1] ;
					}
					else
					{
						int pos2 = m_groups.IndexOf (startItem.Group) + 1 ;
						startItem = null ;
						for (; pos2 < m_groups.Count; ++pos2)
						{
							if (m_groups[pos2].Items.Count > 0)
							{
								startItem = m_groups[pos2].Items[0];
								break ;
							}
						}
					}
				}
				while (startItem != null);

				RequestItemSelection (newSelections.Items) ;
			}
			else
			{
				m_lastSelectedItem = anItem;
				m_lastSelectedGroup = null;
				if (anItem.Selected)
				{
					// CTRL-LMB toggles item selection
					if ((keys & Keys.Control) != 0 && buttons == MouseButtons.Left)
					{
						newSelections.Add(anItem.Group.Id, anItem.Id);
						RequestItemUnselection(newSelections.Items);
					}
				}
				else
				{
					newSelections.Add(anItem.Group.Id, anItem.Id);
					RequestItemSelection(newSelections.Items);
				}
			}
			Rectangle r = anItem.Bounds;
			if (anItem.Bounds.Bottom == anItem.Group.Bounds.Top + m_groupPadding.Top + m_groupCaptionHeight + m_itemSize)
			{
				int validHeight = m_itemSize - r.Height + m_groupPadding.Top + m_groupCaptionHeight ;
				r.Offset (0, - validHeight) ;
				r.Height += validHeight ;
			}
		}
		//-------------------------------------
		protected void ClearItemSelection ()
		{
			// Asks the host to unselect every selected item. The state changes only when the host
			// calls DeselectItem.
			ItemIdCollection toUnselect = new ItemIdCollection();
			for (int i = 0; i < m_selectedItems.Count; ++i)
			{
				toUnselect.Add(m_selectedItems[i].Group.Id, m_selectedItems[i].Id);
			}
			RequestItemUnselection(toUnselect.Items);
		}
		//-------------------------------------
		protected void ClearGroupSelection ()
		{
			List<TGroupId> toUnselect = new List<TGroupId>();
			for (int i = 0; i < m_selectedGroups.Count; ++i)
			{
				toUnselect.Add(m_selectedGroups[i].Id);
			}
			RequestGroupDeselection(toUnselect);
		}
		//-------------------------------------
		protected bool GetContinuousSelectionRange (out int groupIdx, out int startItemIdx, out int endItemIdx)
		{
			// True when all selected items lie in one group at consecutive indices. Also true with
			// no selection, leaving all three at -1. Example: indices 3, 4, 5 in group 1 give (1,
			// 3, 5); indices 3 and 5 give false.
			groupIdx = -1 ;
			startItemIdx = -1 ;
			endItemIdx = -1 ;
			for (int i = 0; i < m_groups.Count; ++i)
			{
				for (int j = 0; j < m_groups[i].Items.Count; ++j)
				{
					if (m_groups[i].Items[j].Selected)
					{
						if (groupIdx == -1)
						{
							groupIdx = i ;
						}
						else if (groupIdx != i)
						{
							return false ;
						}
						if (startItemIdx == -1)
						{
							startItemIdx = j ;
						}
						if (endItemIdx != -1 && endItemIdx != j - 1)
						{
							return false ;
						}
						endItemIdx = j ;
					}
				}
			}
			return true ;
		}
		//-------------------------------------
		protected void ExtendItemSelection ()
		{
			// For each selected item, the linked items after it and the run back to its first
			// non-linked item are added. Example: A, B(linked), C with B selected requests A; C is
			// not linked, so it stays out.
			ItemIdCollection toSelect = new ItemIdCollection() ;
			foreach (Item anItem in m_selectedItems)
			{
				Group g = anItem.Group ;
				int pos = g.Items.IndexOf (anItem) ;
				for (; pos < g.Items.Count - 1 && g.Items[pos + 1].Linked; ++pos)
				{
					if (!m_selectedItems.Contains (g.Items[pos + 1]))
					{
						toSelect.Add (g.Id, g.Items[pos + 1].Id) ;
					}
				}
				pos = g.Items.IndexOf (anItem) ;
				do
				{
					if (!m_selectedItems.Contains (g.Items[pos]))
					{
						toSelect.Add (g.Id, g.Items[pos].Id) ;
					}
					if (!g.Items[pos].Linked)
					{
						break;
					}
					--pos ;
				} while (pos >= 0);
			}
			RequestItemSelection (toSelect.Items) ;
		}
		//-------------------------------------
		protected void RequestItemSelection (SortedList<TGroupId,List<TItemId>> affectedIds)
		{
			// The two item requests and the two group requests below go out only when at least one
			// group id is present.
			if (ItemsSelectionRequested != null && affectedIds.Count > 0)
			{
				ItemsSelectionRequested (this, new ItemsEventArgs (affectedIds));
			}
		}
		//-------------------------------------
		protected void RequestItemUnselection (SortedList<TGroupId,List<TItemId>> affectedIds)
		{
			if (ItemsUnselectionRequested != null && affectedIds.Count > 0)
			{
				ItemsUnselectionRequested (this, new ItemsEventArgs (affectedIds));
			}
		}
		//-------------------------------------
		protected void RequestGroupSelection (List<TGroupId> affectedIds)
		{
			if (GroupsSelectionRequested != null && affectedIds.Count > 0)
			{
				GroupsSelectionRequested (this, new GroupsEventArgs (affectedIds));
			}
		}
		//-------------------------------------
		protected void RequestGroupDeselection (List<TGroupId> affectedIds)
		{
			if (GroupsUnselectionRequested != null && affectedIds.Count > 0)
			{
				GroupsUnselectionRequested (this, new GroupsEventArgs (affectedIds));
			}
		}
		//-------------------------------------
		protected void RequestFocusChange (TGroupId groupId, TItemId itemId)
		{
			if (FocusChangeRequested != null)
			{
				FocusChangeRequested (this, new ItemEventArgs (groupId, itemId));
			}
		}
		#endregion

		#region client point & full client point
		//-------------------------------------
		protected Point PointToFullClient (Point cP)
		{
			// Removes the scroll offset to get content coordinates. Example: client (50,30) with
			// scroll (0,-200) gives (50,230).
			Point p = cP;
			p.Offset (-AutoScrollPosition.X, -AutoScrollPosition.Y);
			return p;
		}
		//-------------------------------------
		protected static double Distance (Point p1, Point p2)
		{
			return Math.Sqrt ((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
		}
		//-------------------------------------
		protected Rectangle GetSelectionRectangle ()
		{
			// Normalised rectangle between the gesture endpoints. It is empty if either endpoint
			// is the sentinel, or if the width or height is zero, so a drag along one axis makes
			// no lasso.
			Rectangle rect = Rectangle.Empty;
			if (!m_mouseActionStart.Equals (s_dummyPoint) && !m_mouseActionEnd.Equals (s_dummyPoint))
			{
				rect = new Rectangle (
					Math.Min (m_mouseActionStart.X, m_mouseActionEnd.X),
					Math.Min (m_mouseActionStart.Y, m_mouseActionEnd.Y),
					Math.Abs (m_mouseActionStart.X - m_mouseActionEnd.X),
					Math.Abs (m_mouseActionStart.Y - m_mouseActionEnd.Y));
			}
			if (rect.Width == 0 || rect.Height == 0)
			{
				rect = Rectangle.Empty;
			}
			return rect;
		}
		//-------------------------------------
		protected Group GetGroup (TGroupId id)
		{
			// Linear search by CompareTo equality. A null id gives null, and with duplicate ids
			// the first group wins.
			if (id == null)
			{
				return null;
			}
			for (int i = 0; i < m_groups.Count; ++i)
			{
				if (m_groups[i].Id.CompareTo (id) == 0)
				{
					return m_groups[i];
				}
			}
			return null;
		}
		//-------------------------------------
		protected static Point GetReferencePoint (Rectangle r, DirectionHint direction)
		{
			// Returns the centre of the rectangle, or a point one pixel outside the given edge at
			// that edge's midpoint. Any other value gives the top-left corner.
			switch (direction)
			{
				case DirectionHint.None :
				{
					return new Point ((r.Left + r.Right) / 2, (r.Top + r.Bottom) / 2);
				}
				case DirectionHint.Up :
				{
					return new Point ((r.Left + r.Right) / 2, r.Top - 1);
				}
				case DirectionHint.Down :
				{
					return new Point ((r.Left + r.Right) / 2, r.Bottom + 1);
				}
				case DirectionHint.Left :
				{
					return new Point (r.Left - 1, (r.Top + r.Bottom) / 2);
				}
				case DirectionHint.Right :
				{
					return new Point (r.Right + 1, (r.Top + r.Bottom) / 2);
				}
				default :
				{
					return r.Location;
				}
			}
		}
		//-------------------------------------
		protected void RaiseKeyboardActionRequest (Action action)
		{
			if (KeyboardActionRequested != null)
			{
				KeyboardActionRequested (this, new KeyboardActionEventArgs (action));
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// The selection, focus and move events are requests only. The host applies them by calling
		/// SelectItem, DeselectItem, SelectGroup, SetActiveGroup, AddItemToGroup and the rest.
		/// </summary>
		public event EventHandler<ItemsEventArgs> ItemsSelectionRequested;
		public event EventHandler<ItemsEventArgs> ItemsUnselectionRequested;
		public event EventHandler<GroupsEventArgs> GroupsSelectionRequested;
		public event EventHandler<GroupsEventArgs> GroupsUnselectionRequested;
		public event EventHandler<ItemEventArgs> FocusChangeRequested;
		public event EventHandler<MouseEventWithItemPositionArgs> MoveSelectedItemsRequested;
		public event EventHandler<MouseEventArgs> BrowserContextToolbarRequested;
		public event EventHandler<MouseEventWithItemPositionArgs> GroupContextToolbarRequested;
		public event EventHandler<MouseEventWithItemArgs> ItemContextToolbarRequested;
		public event EventHandler<MouseEventWithGroupPositionArgs> GroupHovering;
		public event EventHandler<MouseEventWithItemArgs> ItemHovering;
		public event MouseEventHandler BrowserHovering;
		public event EventHandler ResetHovering;
		public event EventHandler<ItemEventArgs> ItemDoubleClicked;
		public event EventHandler<SimpleScrollEventArgs> VScrollPropertiesChanged;
		public event EventHandler ProcessingMouseDown;
		public event EventHandler<KeyboardActionEventArgs> KeyboardActionRequested;
		#endregion

		#region Methods
		//-------------------------------------
		public void SuspendCustomDrawing ()
		{
			// From another thread the call is only posted and returns before the flag is set.
			// Repeated calls have no extra effect.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (SuspendCustomDrawing));
				return;
			}
			if (m_suspendDrawing)
			{
				return ;
			}
			m_suspendDrawing = true ;
		}
		//-------------------------------------
		public void ResumeCustomDrawing (bool redraw)
		{
			// A redraw happens only if drawing really was suspended and redraw is true.
			if (InvokeRequired)
			{
				BeginInvoke(new BooleanMethodInvoker (ResumeCustomDrawing), redraw);
				return;
			}
			if (!m_suspendDrawing)
			{
				return ;
			}
			m_suspendDrawing = false ;
			if (redraw)
			{
				Invalidate ();
			}
		}
		//-------------------------------------
		public void SuspendCustomLayout ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (SuspendCustomLayout));
				return;
			}
			if (m_suspendLayout)
			{
				return ;
			}
			m_suspendLayout = true ;
		}
		//-------------------------------------
		public void ResumeCustomLayout (bool performLayout)
		{
			// Resuming lays out only when asked, and never repaints by itself.
			if (InvokeRequired)
			{
				BeginInvoke(new BooleanMethodInvoker (ResumeCustomLayout), performLayout);
				return;
			}
			if (!m_suspendLayout)
			{
				return ;
			}
			m_suspendLayout = false ;
			if (performLayout)
			{
				PerformCustomLayout ();
			}
		}
		//-------------------------------------
		public void AddGroup (TGroupId id, string name, string briefName, string description)
		{
			// The group is appended, so it is laid out after the existing ones. Ids are not
			// checked for duplicates, and a null id makes the Group constructor throw
			// ArgumentNullException.
			if (InvokeRequired)
			{
				BeginInvoke(new AddGroupMethodInvoker(AddGroup), id, name, briefName, description);
				return;
			}
			Group g = new Group (id);
			if (name != null)
			{
				g.Name = name;
			}
			if (briefName != null)
			{
				g.BriefName = briefName;
			}
			if (description != null)
			{
				g.Description = description;
			}
			m_groups.Add (g) ;
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void SortGroup ()
		{
			// Sorts by group id through Group.CompareTo, without relayout or repaint. A layout
			// pass must follow before hit-testing, whose search assumes list order equals layout
			// order.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (SortGroup));
				return;
			}
			m_groups.Sort ();
		}
		//-------------------------------------
		public void ChangeGroupIds (SortedList<TGroupId, TGroupId> updatedIds)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupsMethodInvoker(ChangeGroupIds), updatedIds);
				return;
			}
			// All groups are collected by their old ids first and renamed afterwards, so a swap
			// such as A→B with B→A works without the second lookup finding an already renamed
			// group.
			List<Group> thisGroup = new List<Group>();
			foreach (KeyValuePair<TGroupId,TGroupId> item in updatedIds)
			{
				Group g = GetGroup (item.Key);
				if (g != null)
				{
					thisGroup.Add(g);
				}
			}
			foreach (Group group in thisGroup)
			{
				group.Id = updatedIds[group.Id];
			}
			Invalidate ();
		}
		//-------------------------------------
		public void ChangeItemIds (TGroupId gId, SortedList<TItemId, TItemId> updatedIds)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemsMethodInvoker(ChangeItemIds), gId, updatedIds);
				return;
			}
			// Same two-pass renaming as ChangeGroupIds, for the items of one group. An unknown
			// group is ignored.
			Group group = GetGroup (gId) ;
			if (group == null)
			{
				return;
			}
			List<Item> thisItem = new List<Item>();
			foreach (KeyValuePair<TItemId,TItemId> item in updatedIds)
			{
				Item i = group.GetItem(item.Key);
				if (i != null)
				{
					thisItem.Add(i);
				}
			}
			foreach (Item i in thisItem)
			{
				i.Id = updatedIds[i.Id];
			}
			Invalidate ();
		}
		//-------------------------------------
		public void RemoveGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(RemoveGroup), id);
				return;
			}
			// Every cached reference to the group and its items is cleared first, so selection,
			// active, hover, anchor and shaking state hold no pointer to removed objects.
			Group g = GetGroup (id);
			if (g == null)
			{
				return ;
			}
			for (int i = 0; i < g.Items.Count; ++i)
			{
				if (g.Items[i].Selected)
				{
					m_selectedItems.Remove (g.Items[i]);
				}
				if (g.Items[i] == m_activeItem)
				{
					m_activeItem = null;
				}
				if (g.Items[i] == m_lastHoveredItem)
				{
					m_lastHoveredItem = null;
				}
				if (g.Items[i] == m_lastSelectedItem)
				{
					m_lastSelectedItem = null;
				}
				if (g.Items[i] == m_lastShakingItem)
				{
					m_lastShakingItem = null;
				}
			}
			g.Items.Clear ();
			if (g.Selected)
			{
				m_selectedGroups.Remove (g);
			}
			if (g == m_activeGroup)
			{
				m_activeGroup = null;
			}
			if (g == m_lastHoveredGroup)
			{
				m_lastHoveredGroup = null;
			}
			if (g == m_lastSelectedGroup)
			{
				m_lastSelectedGroup = null;
			}
			m_groups.Remove (g);
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void AddItemToGroup (TGroupId gId, TItemId iId, bool linked, int index, string name, string description, double ratio)
		{
			// An unknown group is ignored. A negative index appends, any other index inserts and
			// must not exceed the item count. A negative ratio leaves the default ratio of 0.
			if (InvokeRequired)
			{
				BeginInvoke(new AddItemToGroupMethodInvoker(AddItemToGroup), gId, iId, linked, index, name, description, ratio);
				return;
			}
			Group _group = GetGroup (gId);
			if (_group == null)
			{
				return ;
			}
			Item anItem = new Item(iId);
			anItem.Linked = linked;
			anItem.Group = _group;
			if (name != null)
			{
				anItem.Name = name;
			}
			if (description != null)
			{
				anItem.Description = description;
			}
			if (ratio >= 0)
			{
				anItem.ImageSizeRatio = ratio;
			}
			if (index < 0)
			{
				_group.Items.Add (anItem);
			}
			else
			{
				_group.Items.Insert (index, anItem);
			}
			_group.Dirty = true;
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void SetGroupProperties (TGroupId id, string name, string briefName, string description)
		{
			// A null argument keeps the old value. Only a repaint follows, since names do not
			// affect layout.
			if (InvokeRequired)
			{
				BeginInvoke(new GroupPropertiesMethodInvoker(SetGroupProperties), id, name, briefName, description);
				return;
			}
			Group g = GetGroup (id);
			if (g == null)
			{
				return;
			}
			if (name != null)
			{
				g.Name = name ;
			}
			if (briefName != null)
			{
				g.BriefName = briefName;
			}
			if (description != null)
			{
				g.Description = description ;
			}
			Invalidate ();
		}
		//-------------------------------------
		public void SetItemProperties (TGroupId gId, TItemId iId, string name, string description, double ratio)
		{
			// Unlike the name, the description is always overwritten, even with null. A
			// non-negative ratio changes the item's shape and triggers a relayout.
			if (InvokeRequired)
			{
				BeginInvoke(new ItemPropertiesMethodInvoker(SetItemProperties), gId, iId, name, description, ratio);
				return;
			}
			Group g = GetGroup(gId) ;
			if (g == null)
			{
				return;
			}
			Item anItem = g.GetItem (iId);
			if (anItem == null)
			{
				return;
			}
			if (name != null)
			{
				anItem.Name = name ;
			}
			anItem.Description = description ;
			if (ratio >= 0)
			{
				anItem.ImageSizeRatio = ratio ;
				PerformCustomLayout ();
			}
			Invalidate ();
		}
		//-------------------------------------
		public void GetGroupAndItemAt (Point cP, out IGroup aGroup, out IItem anItem, bool imageOnly)
		{
			// Public wrapper that hands out the read-only interfaces instead of the protected
			// classes.
			Group g; Item i ;
			GetGroupAndItemAt (cP, out g, out i, imageOnly);
			aGroup = g ;
			anItem = i ;
		}
		//-------------------------------------
		public IGroup GetGroupAt (int position)
		{
			// An index out of range gives null instead of throwing.
			if (position < 0 || position >= m_groups.Count)
			{
				return null;
			}
			return m_groups[position] as IGroup;
		}
		//-------------------------------------
		public IItem GetItemAt (int gPos, int iPos)
		{
			if (gPos < 0 || gPos >= m_groups.Count)
			{
				return null;
			}
			return m_groups[gPos].GetItemAt(iPos);
		}
		//-------------------------------------
		public void CollapseAllGroups ()
		{	
			// Each group that changes is flagged Dirty, then one layout pass follows. Nothing
			// happens when collapsing is not allowed.
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (CollapseAllGroups));
				return;
			}
			if (!m_allowCollapsibleGroups)
			{
				return ;
			}
			for (int i = 0; i < m_groups.Count; ++i)
			{
				Group aGroup = m_groups[i] as Group ;
				if (!aGroup.Collapsed)
				{
					aGroup.Collapsed = true ;
					aGroup.Dirty = true ;
				}
			}
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void ExpandAllGroups ()
		{	
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ExpandAllGroups));
				return;
			}
			if (!m_allowCollapsibleGroups)
			{
				return ;
			}
			for (int i = 0; i < m_groups.Count; ++i)
			{
				Group aGroup =  m_groups[i] as Group ;
				if (aGroup.Collapsed)
				{
					aGroup.Collapsed = false ;
					aGroup.Dirty = true ;
				}
			}
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(ScrollToGroup), id);
				return;
			}
			Group aGroup = GetGroup (id);
			if (aGroup == null)
			{
				return ;
			}
			// Puts the group's top-left corner m_groupSeparatorSize minus 2 px from the client's
			// top-left, 18 px with the defaults. The setter clamps the position.
			AutoScrollPosition = new Point (
				m_groupSeparatorSize.Width - aGroup.Bounds.Left - 2,
				m_groupSeparatorSize.Height - aGroup.Bounds.Top - 2) ;
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToItem (TGroupId gId, TItemId iId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemMethodInvoker(ScrollToItem), gId, iId);
				return;
			}
			Group aGroup = GetGroup (gId);
			if (aGroup == null)
			{
				return ;
			}
			Item anItem = aGroup.GetItem (iId);
			if (anItem == null)
			{
				return ;
			}
			ScrollToItem (anItem);
		}
		//-------------------------------------
		public void ScrollToVerticalPosition (int position)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new IntMethodInvoker (ScrollToVerticalPosition), position);
				return;
			}
			// The position is the positive offset reported as Value in VScrollPropertiesChanged.
			if (position == -AutoScrollPosition.Y)
			{
				return;
			}
			AutoScrollPosition = new Point (AutoScrollPosition.X, - position);
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToVerticalPercentage (double percent)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new DoubleMethodInvoker (ScrollToVerticalPercentage), percent);
				return;
			}
			// Percentage of the content height. Example: 25 with content 2000 px scrolls to -500.
			AutoScrollPosition = new Point (AutoScrollPosition.X, (int)(-percent * m_autoScrollMinSize.Height / 100)) ;
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToTop ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToTop));
				return;
			}
			AutoScrollPosition = new Point (0, 0) ;
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToBottom ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToBottom));
				return;
			}
			// Scrolls to the lowest position on both axes. The setter clamps it to 0 when the
			// content fits.
			AutoScrollPosition = new Point(ClientSize.Width - AutoScrollMinSize.Width, ClientSize.Height - AutoScrollMinSize.Height);
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToTopOfTopGroup ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToTopOfTopGroup));
				return;
			}
			// Aligns the first group found scanning down from the top-left of the view, the same
			// way ScrollToGroup does.
			Group topGroup = FindNearestGroup (new Point (m_controlPadding.Left, 0), SearchDirectionHint.Down);
			if (topGroup == null)
			{
				return ;
			}
			AutoScrollPosition = new Point (
				m_groupSeparatorSize.Width - topGroup.Bounds.Left - 2,
				m_groupSeparatorSize.Height - topGroup.Bounds.Top - 2) ;
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollToBottomOfBottomGroup ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToBottomOfBottomGroup));
				return;
			}
			// Searches up from the bottom edge. If that group already fits within the view nothing
			// happens; otherwise its bottom-right corner is aligned with the view's bottom-right,
			// less the group separator plus 2 px.
			Group bottomGroup = FindNearestGroup (new Point (m_controlPadding.Right, ClientSize.Height), SearchDirectionHint.Up);
			if (bottomGroup == null || bottomGroup.Bounds.Bottom + AutoScrollPosition.Y <= ClientSize.Height && bottomGroup.Bounds.Right + AutoScrollPosition.X <= ClientSize.Width)
			{
				return ;
			}
			AutoScrollPosition = new Point (ClientSize.Width - bottomGroup.Bounds.Right - m_groupSeparatorSize.Width + 2, ClientSize.Height - bottomGroup.Bounds.Bottom - m_groupSeparatorSize.Height + 2);
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollPageUp ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollPageUp));
				return;
			}
			// One page is the client height minus one item size, so one row stays visible.
			// Example: client 600, item 100 scrolls 500 px.
			AutoScrollPosition = new Point(AutoScrollPosition.X, AutoScrollPosition.Y + ClientSize.Height - m_itemSize) ; 
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollPageDown ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollPageDown));
				return;
			}
			AutoScrollPosition = new Point(AutoScrollPosition.X, AutoScrollPosition.Y - ClientSize.Height + m_itemSize); 
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollPageLeft ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollPageLeft));
				return;
			}
			// Horizontal counterparts of the page scrolls, with the same one-item overlap.
			AutoScrollPosition = new Point(AutoScrollPosition.X + ClientSize.Width - m_itemSize, AutoScrollPosition.Y);
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollPageRight ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollPageRight));
				return;
			}
			AutoScrollPosition = new Point(AutoScrollPosition.X - ClientSize.Width + m_itemSize, AutoScrollPosition.Y);
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollGroupUp ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollGroupUp));
				return;
			}
			// If the view's top edge is in a group, that group's top is shown. If the edge lies in
			// a gap, the walk goes back past groups sharing the row's top to the previous row (or
			// index 0), and that row's top is shown.
			Group aGroup = FindNearestGroup (new Point (m_controlPadding.Left, 0), SearchDirectionHint.Down);
			if (aGroup == null)
			{
				return ;
			}
			int pos = m_groups.IndexOf (aGroup) ;
			if (GetGroupAt (new Point(m_controlPadding.Left, 0)) == null)
			{
				while (pos > 0 && m_groups[pos].Bounds.Top == aGroup.Bounds.Top)
				{
					--pos;
				}
			}
			AutoScrollPosition = new Point (
				m_groupSeparatorSize.Width - m_groups[pos].Bounds.Left - 2,
				m_groupSeparatorSize.Height - m_groups[pos].Bounds.Top - 2) ;
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollGroupDown ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollGroupDown));
				return;
			}
			Group aGroup = FindNearestGroup (new Point (m_controlPadding.Left, 0), SearchDirectionHint.Down);
			if (aGroup == null)
			{
				return ;
			}
			int pos = m_groups.IndexOf (aGroup);
			// Skips past the groups sharing the current row's top and aligns the first group of
			// the next row, or the last group if none follows.
			while (pos < m_groups.Count - 1 && m_groups[pos].Bounds.Top == aGroup.Bounds.Top)
			{
				++pos ;
			}
			AutoScrollPosition = new Point (
				m_groupSeparatorSize.Width - m_groups[pos].Bounds.Left - 2,
				m_groupSeparatorSize.Height - m_groups[pos].Bounds.Top - 2) ;
			Invalidate ();
		}

		public void ScrollRowUp ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollRowUp));
				return ;
			}

			Group aGroup ;
			Item anItem ;
			// The reference is the first item or group found scanning down from the view's
			// top-left.
			FindNearestGroupAndItem (new Point (m_controlPadding.Left + m_groupPadding.Left, 0),
				SearchDirectionHint.Down, false, true, out aGroup, out anItem) ;
			if (aGroup == null)
			{
				return ;
			}

			//	try to return to the item above if possible
			if (anItem != null)
			{
				// If that item's top is already visible, the row above is targeted: the walk goes
				// back past items sharing its bottom. When no earlier row exists, the group above
				// is tried.
				if (anItem.Bounds.Top + AutoScrollPosition.Y > 0)
				{
					int pos = aGroup.Items.IndexOf (anItem) ;
					while (pos >= 0 && aGroup.Items[pos].Bounds.Bottom == anItem.Bounds.Bottom)
					{
						--pos ;
					}
					if (pos >= 0)
					{
						anItem = aGroup.Items[pos] ;
					}
					else
					{
						anItem = null ;
					}
				}
			}
			//	try the group above now
			if (anItem == null)
			{
				// The group above is used only if the current group's top is visible. Then the
				// last group of the previous row is chosen, aiming at its last item unless it is
				// empty or collapsed.
				if (aGroup.Bounds.Top + AutoScrollPosition.Y > 0)
				{
					int pos = m_groups.IndexOf (aGroup) ;
					while (pos >= 0 && m_groups[pos].Bounds.Top == aGroup.Bounds.Top)
					{
						--pos ;
					}
					if (pos < 0)
					{
						return ;
					}
					aGroup = m_groups[pos] ;
					if (aGroup.Items.Count > 0 && !aGroup.Collapsed)
					{
						anItem = aGroup.Items[aGroup.Items.Count - 1] ;
					}
					else
					{
						anItem = null ;
					}
				}
			}

			if (anItem != null)
			{
				// An item in its group's first row scrolls to the group top, so the caption shows.
				// Otherwise the item's cell top lands m_itemSeparatorSize.Height minus 2 px below
				// the view top.
				if (anItem.Bounds.Bottom == aGroup.Bounds.Top + m_groupPadding.Top + m_groupCaptionHeight + m_itemSize)
				{
					AutoScrollPosition = new Point (
						AutoScrollPosition.X,
						m_groupSeparatorSize.Height - aGroup.Bounds.Top - 2) ;
				}
				else
				{
					AutoScrollPosition = new Point (
						AutoScrollPosition.X,
						m_itemSeparatorSize.Height - anItem.Bounds.Bottom + m_itemSize - 2) ;
				}
			}
			else
			{
				AutoScrollPosition = new Point (
					AutoScrollPosition.X,
					m_groupSeparatorSize.Height - aGroup.Bounds.Top - 2) ;
			}
			Invalidate ();
		}
		//-------------------------------------
		public void ScrollRowDown ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollRowDown));
				return ;
			}

			Group aGroup ;
			Item anItem ;
			FindNearestGroupAndItem (new Point (m_controlPadding.Left + m_groupPadding.Left, 0),
				SearchDirectionHint.Down, false, true, out aGroup, out anItem) ;
			if (aGroup == null)
			{
				return ;
			}

			//	try to move to the item below if possible
			if (anItem != null)
			{
				// The next row is the first item whose bottom differs from the reference item's.
				// Without one, the first group of the next row is used, aiming at its first item.
				int pos = aGroup.Items.IndexOf (anItem) ;
				while (pos < aGroup.Items.Count && aGroup.Items[pos].Bounds.Bottom == anItem.Bounds.Bottom)
				{
					++pos ;
				}
				if (pos < aGroup.Items.Count)
				{
					anItem = aGroup.Items[pos] ;
				}
				else
				{
					anItem = null ;
				}
			}
			//	try the group below now
			if (anItem == null)
			{
				int pos = m_groups.IndexOf (aGroup) ;
				while (pos < m_groups.Count && m_groups[pos].Bounds.Top == aGroup.Bounds.Top)
				{
					++pos ;
				}
				if (pos == m_groups.Count)
				{
					return ;
				}
				aGroup = m_groups[pos] ;
				if (aGroup.Items.Count > 0 && !aGroup.Collapsed)
				{
					anItem = aGroup.Items[0] ;
				}
				else
				{
					anItem = null ;
				}
			}

			// The item's cell top lands m_itemSeparatorSize.Height minus 2 px below the view top.
			// The group top is used instead when the test matches or no item was chosen.
			if (anItem != null)
			{
				if (anItem.Bounds.Top == aGroup.Bounds.Top + m_groupPadding.Top + m_groupCaptionHeight + m_itemSize)
				{
					AutoScrollPosition = new Point (
						AutoScrollPosition.X,
						m_groupSeparatorSize.Height - aGroup.Bounds.Top - 2) ;
				}
				else
				{
					AutoScrollPosition = new Point (
						AutoScrollPosition.X, 
						m_itemSeparatorSize.Height - anItem.Bounds.Bottom + m_itemSize - 2) ;
				}
			}
			else
			{
				AutoScrollPosition = new Point (
					AutoScrollPosition.X, 
					m_groupSeparatorSize.Height - aGroup.Bounds.Top - 2) ;
			}
			Invalidate ();
		}

		//-------------------------------------
		public void ScrollToActiveItem ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToActiveItem));
				return;
			}
			// Does nothing without an active item or while any mouse button is down.
			if (m_activeItem == null || Control.MouseButtons != MouseButtons.None)
			{
				return ;
			}
			ScrollToItem (m_activeItem);
		}
		//-------------------------------------
		public void ScrollToActiveGroup ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ScrollToActiveGroup));
				return;
			}
			if (m_activeGroup == null || Control.MouseButtons != MouseButtons.None)
			{
				return ;
			}
			// Requires only a quarter of an item size of the active group to be visible.
			EnsureVisible (m_activeGroup.Bounds, new Size (m_itemSize / 4, m_itemSize / 4));
			Invalidate ();
		}
		//-------------------------------------
		public void SelectGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(SelectGroup), id);
				return;
			}
			// The host calls this to apply a selection request. An unknown id or an already
			// selected group returns early, so m_selectedGroups holds no duplicates.
			Group g = GetGroup (id);
			if (g == null || g.Selected)
			{
				return ;
			}
			g.Selected = true;
			m_selectedGroups.Add (g);
			Invalidate ();
		}
		//-------------------------------------
		public void DeselectGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(DeselectGroup), id);
				return;
			}
			Group g = GetGroup (id);
			if (g == null || !g.Selected)
			{
				return ;
			}
			g.Selected = false;
			m_selectedGroups.Remove (g);
			Invalidate ();
		}
		//-------------------------------------
		public void SelectItem (TGroupId gId, TItemId iId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemMethodInvoker(SelectItem), gId, iId);
				return;
			}
			// Same as the group version: the flag and m_selectedItems change together, and a
			// repeated select is ignored.
			Group g = GetGroup (gId);
			if (g == null)
			{
				return ;
			}
			Item anItem = g.GetItem (iId);
			if (anItem == null || anItem.Selected)
			{
				return ;
			}
			anItem.Selected = true;
			m_selectedItems.Add (anItem);
			Invalidate ();
		}
		//-------------------------------------
		public void DeselectItem (TGroupId gId, TItemId iId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemMethodInvoker(DeselectItem), gId, iId);
				return;
			}
			Group g = GetGroup (gId);
			if (g == null)
			{
				return ;
			}
			Item anItem = g.GetItem (iId);
			if (anItem == null || !anItem.Selected)
			{
				return ;
			}
			anItem.Selected = false;
			m_selectedItems.Remove (anItem);
			Invalidate ();
		}
		//-------------------------------------
		public void MarkGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(MarkGroup), id);
				return;
			}
			// Marked groups are painted with a hatched background and their items translucent.
			Group g = GetGroup (id);
			if (g == null || g.Marked)
			{
				return ;
			}
			g.Marked = true;
			Invalidate ();
		}
		//-------------------------------------
		public void UnmarkGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(UnmarkGroup), id);
				return;
			}
			Group g = GetGroup (id);
			if (g == null || !g.Marked)
			{
				return ;
			}
			g.Marked = false;
			Invalidate ();
		}
		//-------------------------------------
		public void MarkItem (TGroupId gId, TItemId iId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemMethodInvoker(MarkItem), gId, iId);
				return;
			}
			Group g = GetGroup (gId);
			if (g == null)
			{
				return ;
			}
			Item anItem = g.GetItem (iId);
			if (anItem == null || anItem.Marked)
			{
				return ;
			}
			anItem.Marked = true;
			Invalidate ();
		}
		//-------------------------------------
		public void UnmarkItem (TGroupId gId, TItemId iId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupItemMethodInvoker(UnmarkItem), gId, iId);
				return;
			}
			Group g = GetGroup (gId);
			if (g == null)
			{
				return ;
			}
			Item anItem = g.GetItem (iId);
			if (anItem == null || !anItem.Marked)
			{
				return ;
			}
			anItem.Marked = false;
			Invalidate ();
		}

		//-------------------------------------
		public void SetActiveGroup (TGroupId groupId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(SetActiveGroup), groupId);
				return;
			}
			// An unknown id makes the active group null.
			m_activeGroup = GetGroup (groupId);
			Invalidate ();
		}
		//-------------------------------------
		public void SetActiveItem (TItemId itemId)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ItemMethodInvoker(SetActiveItem), itemId);
				return;
			}
			// The item is looked up in the current active group, so SetActiveGroup must be called
			// first. With no active group the active item becomes null.
			m_activeItem = m_activeGroup == null ? null : m_activeGroup.GetItem (itemId);
			Invalidate ();
		}
		//-------------------------------------
		public List<Keys> ShortcutsOf (Action action)
		{
			// Returns a new list, so changing it does not change the bindings.
			List<Keys> keys = new List<Keys> ();
			foreach (KeyValuePair<Keys,Action> item in m_shortcuts)
			{
				if (item.Value == action)
				{
					keys.Add (item.Key) ;
				}
			}
			return keys ;
		}
		//-------------------------------------
		public int Assign (List<Keys> keys, Action action)
		{
			// Replaces all keys of the action. None and keys already bound to another action are
			// skipped, and the number bound is returned. Example: binding Home and End to
			// ScrollToTop while End belongs to ScrollToBottom returns 1.
			List<Keys> oldKeys = ShortcutsOf (action) ;
			foreach (Keys key in oldKeys)
			{
   				m_shortcuts.Remove(key) ;
			}
			int valid = 0 ;
			foreach (Keys key in keys)
			{
				if (key != Keys.None && !m_shortcuts.ContainsKey (key))
				{
					m_shortcuts.Add (key, action) ;
					++valid ;
				}
			}
			return valid ;
		}
		//-------------------------------------
		public int Assign (Keys keys, Action action)
		{
			// Passing Keys.None removes every key of the action and returns 0.
			List<Keys> oldKeys = new List<Keys> (1) ;
			oldKeys.Add (keys);
			return Assign (oldKeys, action) ;
		}
		//-------------------------------------
		public void Clear ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (Clear));
				return;
			}
			// Drops all groups and items and resets every cached reference and the contiguous
			// range. The relayout then leaves only padding as content.
			m_selectedGroups.Clear ();
			m_selectedItems.Clear ();
			for (int i = 0; i < m_groups.Count; ++i)
			{
				m_groups[i].Items.Clear() ;
			}
			m_groups.Clear () ;
			m_activeGroup = null;
			m_activeItem = null;
			m_lastSelectedGroup = null;
			m_lastSelectedItem = null;
			m_lastShakingItem = null;
			m_continousGroupIdx = -1;
			m_continousStartIdx = -1;
			m_continousEndIdx = -1;
			m_lastHoveredGroup = null;
			m_lastHoveredItem = null;
			m_lastHoveredGroupTitle = false;
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void ClearGroup (TGroupId id)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new GroupMethodInvoker(ClearGroup), id);
				return;
			}
			// Keeps the group but removes its items, clearing their selection and the active item.
			Group g = GetGroup (id);
			if (g == null)
			{
				return ;
			}
			for (int i = 0; i < g.Items.Count; ++i)
			{
				if (g.Items[i].Selected)
				{
					m_selectedItems.Remove (g.Items[i]);
				}
				if (g.Items[i] == m_activeItem)
				{
					m_activeItem = null;
				}
			}
			g.Items.Clear ();
			PerformCustomLayout ();
			Invalidate ();
		}
		//-------------------------------------
		public void Enable ()
		{
			// Enabled is checked before marshalling, so a call that changes nothing does not post
			// a message.
			if (!Enabled)
			{
				if (InvokeRequired)
				{
					BeginInvoke(new MethodInvoker (Enable));
					return;
				}
				Enabled = true ;
			}
		}
		//-------------------------------------
		public void Disable ()
		{
			if (Enabled)
			{
				if (InvokeRequired)
				{
					BeginInvoke(new MethodInvoker (Disable));
					return;
				}
				Enabled = false ;
			}
		}
		//-------------------------------------
		public void ResetDrawings ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (ResetDrawings));
				return;
			}
			if (m_drawingInitialized)
			{
				// An empty using statement disposes its object on exit, and a null object is
				// allowed. The next paint recreates everything from the current colours.
				using (m_controlBkgrBrush) ;
				m_controlBkgrBrush = null;

				using (m_groupBkgrBrush) ;
				m_groupBkgrBrush = null;

				using (m_selectionMarkPen) ;
				m_selectionMarkPen = null;

				using (m_insideSelectionMarkPen) ;
				m_insideSelectionMarkPen = null;

				using (m_itemBoundsPen) ;
				m_itemBoundsPen = null;

				using (m_itemShadowPen) ;
				m_itemShadowPen = null;
			}
			m_drawingInitialized = false;
		}
		//-------------------------------------
		public void StopAnimations ()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodInvoker (StopAnimations));
				return;
			}
			// Sends every shaking item back to rest. The animation timer completes the motion.
			StopShaking ();
		}
		//-------------------------------------
		public void ClickOnItem (int gIndex, int iIndex, MouseButtons buttons, Keys modifierKeys)
		{
			IItem item = GetItemAt (gIndex, iIndex);
			if (item == null)
			{
				return ;
			}

			// Replays a click at the item's top-left corner in client coordinates, which the
			// image-only hit test counts as inside.
			Point p = item.Bounds.Location ;
			p.Offset (AutoScrollPosition) ;
			SimulateClick (p, buttons, modifierKeys) ;
		}
		//-------------------------------------
		public void ClickOnGroup (int gIndex, MouseButtons buttons, Keys modifierKeys)
		{
			IGroup group= GetGroupAt (gIndex);
			if (group == null)
			{
				return ;
			}

			Point p = group.Bounds.Location;
			p.Offset (AutoScrollPosition) ;
			// Just below the caption strip, which Contains excludes at its bottom edge, so this
			// hits the group body.
			p.Offset (0, m_groupCaptionHeight) ;
			SimulateClick (p, buttons, modifierKeys) ;
		}
		//-------------------------------------
		public void ClickOnGroupTitle (int gIndex, MouseButtons buttons, Keys modifierKeys)
		{
			IGroup group= GetGroupAt (gIndex);
			if (group == null)
			{
				return ;
			}

			// The group's top-left corner lies on the caption strip.
			Point p = group.Bounds.Location;
			p.Offset (AutoScrollPosition) ;
			SimulateClick (p, buttons, modifierKeys) ;
		}
		//-------------------------------------
		public void ClickOnEmptySpace (MouseButtons buttons, Keys modifierKeys)
		{
			Point p ;
			if (m_groups.Count == 0)
			{
				p = new Point (0, 0) ;
			}
			else
			{
				// One pixel below the last group in the list, or client origin when there are no
				// groups.
				p = new Point (
					m_groups[m_groups.Count - 1].Bounds.Left,
					m_groups[m_groups.Count - 1].Bounds.Bottom + 1);
			}
			p.Offset (AutoScrollPosition) ;
			SimulateClick (p, buttons, modifierKeys) ;
		}
		//-------------------------------------
		public void ClickNDrag (int gStartIndex, int iStartIndex, DirectionHint iStartDirection, MouseButtons startButtons, Keys startModifierKeys,
			int gStopIndex, int iStopIndex, DirectionHint iStopDirection, MouseButtons stopButtons, Keys stopModifierKeys)
		{
			IItem startItem = GetItemAt (gStartIndex, iStartIndex);
			if (startItem == null)
			{
				return ;
			}
			IItem stopItem = GetItemAt (gStopIndex, iStopIndex);
			if (stopItem == null)
			{
				return ;
			}

			Rectangle r = startItem.Bounds;
			r.Offset (AutoScrollPosition) ;
			Rectangle r2 = stopItem.Bounds;
			r2.Offset (AutoScrollPosition) ;
			// Both endpoints come from GetReferencePoint on item bounds converted to client
			// coordinates.
			SimulateDrag (GetReferencePoint(r, iStartDirection), GetReferencePoint(r2, iStopDirection), startButtons, startModifierKeys, stopButtons, stopModifierKeys);
		}
		//-------------------------------------
		public void ScrollToItem (int gIndex, int iIndex)
		{
			IItem item = GetItemAt (gIndex, iIndex);
			if (item == null)
			{
				return ;
			}
			// Index-based wrappers that resolve indexes and delegate to the id-based scrolls.
			// Out-of-range indexes do nothing.
			ScrollToItem (GetGroupAt (gIndex).Id, item.Id) ;
		}
		//-------------------------------------
		public void ScrollToGroup (int gIndex)
		{
			IGroup group = GetGroupAt (gIndex);
			if (group == null)
			{
				return;
			}
			ScrollToGroup (group.Id) ;
		}
		//-------------------------------------
		public string GetCaption (int gIndex)
		{
			IGroup group = GetGroupAt (gIndex);
			if (group == null)
			{
				return string.Empty ;
			}
			// Same caption choice as DrawGroupCaption.
			return m_packedGroupLayout && m_itemSize < m_groupCaptionLengthThreshold ? group.BriefName : group.Name ;
		}
		//-------------------------------------
		public string GetTooltip (int gIndex)
		{
			IGroup group = GetGroupAt (gIndex);
			if (group == null)
			{
				return string.Empty ;
			}
			return group.Description ;
		}
		#endregion

		#region Property Handling
		/// <summary>
		/// Setters of these properties accept only the checked ranges and ignore other values. None
		/// of them relays out or repaints; a layout pass and repaint must follow.
		/// </summary>
		[Category ("Layout")]
		public int ItemSize
		{
			get 
			{
				return m_itemSize ;
			}
			set
			{
				if (value > 0)
				{
					m_itemSize = value ;
				}
			}
		}
		[Category ("Layout")]
		public Size ItemSeparatorSize
		{
			get 
			{
				return m_itemSeparatorSize ;
			}
			set
			{
				if (value.Width > 0 && value.Height > 0)
				{
					m_itemSeparatorSize = value ;
				}
			}
		}
		[Category ("Layout")]
		public int LinkedItemSeparatorWidth
		{
			get 
			{
				return m_linkedItemSeparatorWidth ;
			}
			set
			{
				if (value >= 0)
				{
					m_linkedItemSeparatorWidth = value ;
				}
			}
		}
		[Category ("Layout")]
		public int ItemCaptionHeight
		{
			get 
			{
				return m_itemCaptionHeight ;
			}
			set
			{
				if (value > 0)
				{
					m_itemCaptionHeight = value ;
				}
			}
		}
		[Category ("Layout")]
		public int ActiveItemOverlay
		{
			get 
			{
				return m_activeItemOverlay ;
			}
			set
			{
				if (value > 0)
				{
					m_activeItemOverlay = value ;
				}
			}
		}
		[Category ("Layout")]
		public int ShadowDepth
		{
			get 
			{
				return m_shadowDepth ;
			}
			set
			{
				if (value > 0)
				{
					m_shadowDepth = value ;
				}
			}
		}
		[Category ("Layout")]
		public Size GroupSeparatorSize
		{
			get 
			{
				return m_groupSeparatorSize ;
			}
			set
			{
				if (value.Width > 0 && value.Height > 0)
				{
					m_groupSeparatorSize = value ;
				}
			}
		}
		[Category ("Layout")]
		public int GroupCaptionHeight
		{
			get 
			{
				return m_groupCaptionHeight ;
			}
			set
			{
				if (value > 0)
				{
					m_groupCaptionHeight = value ;
				}
			}
		}
		[Category ("Layout")]
		public bool AllowCollapsibleGroups
		{
			get 
			{
				return m_allowCollapsibleGroups ;
			}
			set
			{
				m_allowCollapsibleGroups = value ;
			}
		}
		[Category ("Layout")]
		public bool AutoExpandGroups
		{
			get 
			{
				return m_autoExpandGroups ;
			}
			set
			{
				m_autoExpandGroups = value ;
			}
		}
		[Category ("Layout")]
		public bool AllowSelectGroup
		{
			get
			{
				return m_allowSelectGroup;
			}
			set
			{
				m_allowSelectGroup = value;
			}
		}
		[Category ("Layout")]
		public bool PackedGroupLayout
		{
			get 
			{
				return m_packedGroupLayout ;
			}
			set
			{
				m_packedGroupLayout = value ;
			}
		}
		[Category ("Layout")]
		public Padding ControlPadding
		{
			get 
			{
				return m_controlPadding ;
			}
			set
			{
				m_controlPadding = value ;
			}
		}
		[Category ("Layout")]
		public Padding GroupPadding
		{
			get 
			{
				return m_groupPadding ;
			}
			set
			{
				m_groupPadding = value ;
			}
		}
		[Category ("Layout")]
		public int GroupCaptionLengthThreshold
		{
			get 
			{
				return m_groupCaptionLengthThreshold ;
			}
			set
			{
				if (value > 0)
				{
					m_groupCaptionLengthThreshold = value ;
				}
			}
		}
		//-------------------------------------
		protected Size AutoScrollMinSize
		{
			get 
			{
				return m_autoScrollMinSize ;
			}
			set
			{
				// Scroll parameters are raised only when the size really changes.
				Size currentSize = m_autoScrollMinSize ;
				m_autoScrollMinSize = value ;
				if (currentSize.Equals (m_autoScrollMinSize))
				{
					return ;
				}
				RaiseScrollEvents ();
			}
		}
		//-------------------------------------
		protected Point AutoScrollPosition
		{
			get 
			{
				return m_autoScrollPosition ;
			}
			set 
			{
				// Clamps each axis to between (client − content) and 0. When the content fits, the
				// lower bound is positive and the later check forces 0. Example: content 1000,
				// client 400: range -600..0, so -800 becomes -600.
				Point p = value;
				if (p.X < - m_autoScrollMinSize.Width + ClientSize.Width)
				{
					p.X = -m_autoScrollMinSize.Width + ClientSize.Width;
				}
				if (p.Y < - m_autoScrollMinSize.Height  + ClientSize.Height)
				{
					p.Y = -m_autoScrollMinSize.Height  + ClientSize.Height;
				}
				if (p.X > 0)
				{
					p.X = 0 ;
				}
				if (p.Y > 0)
				{
					p.Y = 0 ;
				}
				if (p.Equals (m_autoScrollPosition))
				{
					return ;
				}
				m_autoScrollPosition = p ;
				// The gesture end point is recomputed from the real pointer, so a lasso or drag
				// follows auto-scroll and wheel scroll without a mouse move.
				RaiseScrollEvents ();
				//	we have to recalculate the work area context
				m_mouseActionEnd = PointToFullClient (PointToClient (Control.MousePosition));
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public double HorizontalScrollPosition
		{
			get
			{
				// The scroll offset as a percentage of the content size. Example: position -300 on
				// content 1200 gives 25. Empty content gives 0.
				if (m_autoScrollMinSize.Width != 0)
				{
					return -100d * m_autoScrollPosition.X / m_autoScrollMinSize.Width;
				}
				return 0d;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public double VerticalScrollPosition
		{
			get
			{
				if (m_autoScrollMinSize.Height != 0)
				{
					return -100d * m_autoScrollPosition.Y / m_autoScrollMinSize.Height;
				}
				return 0d;
			}
		}
		//-------------------------------------
		[Category ("Behavior")]
		public bool AllowDragDrop
		{
			get 
			{
				return m_allowDragDrop ;
			}
			set
			{
				m_allowDragDrop = value ;
			}
		}
		//-------------------------------------
		[Category ("Behavior")]
		[Description ("The offset value of which the items will 'shake' during drag-drop operations")]
		public int ShakeOffset
		{
			get 
			{
				return m_shakeOffset ;
			}
			set
			{
				if (value > 0)
				{
					m_shakeOffset = value ;
				}
			}
		}
		//-------------------------------------
		[Category ("Behavior")]
		[Description ("The step of which the items will 'shake' during drag-drop operations")]
		public int ShakeStep
		{
			get 
			{
				return m_shakeStep ;
			}
			set
			{
				// The step must stay below the current shake offset, so when raising both, set
				// ShakeOffset first.
				if (value > 0 && value < m_shakeOffset)
				{
					m_shakeStep = value ;
				}
			}
		}
		//-------------------------------------
		[Category ("Behavior")]
		[Description ("The time, in milliseconds, that the mouse pointer has to stay in the hover rectangle before a mouse hover message is generated")]
		public int HoverTime
		{
			get 
			{
				return m_HoverTime ;
			}
			set
			{
				// These values reach the timers only in EndInit.
				if (value > 0)
				{
					m_HoverTime = value ;
				}
			}
		}
		//-------------------------------------
		[Category ("Behavior")]
		[Description ("The time between animation steps. Shorter delay means smoother movement but higher CPU usage")]
		public int AnimationTime
		{
			get 
			{
				return m_AnimationTime ;
			}
			set
			{
				if (value > 0)
				{
					m_AnimationTime = value ;
				}
			}
		}
		//-------------------------------------
		#region shortcuts
		[Category ("Behavior")]
		public List<Keys> CancelActionKey
		{
			// Each getter builds a new key list. Each setter replaces all keys of the action
			// through Assign, so editing the returned list has no effect until it is assigned
			// back.
			get
			{
				return ShortcutsOf (Action.CancelMouseAction);
			}
			set
			{
				Assign (value, Action.CancelMouseAction);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToTopKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToTop);
			}
			set
			{
				Assign (value, Action.ScrollToTop);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToBottomKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToBottom);
			}
			set
			{
				Assign (value, Action.ScrollToBottom);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToTopOfGroupKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToTopOfGroup);
			}
			set
			{
				Assign (value, Action.ScrollToTopOfGroup);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToBottomOfGroupKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToBottomOfGroup);
			}
			set
			{
				Assign (value, Action.ScrollToBottomOfGroup);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToPreviousGroupKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToPreviousGroup);
			}
			set
			{
				Assign (value, Action.ScrollToPreviousGroup);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToNextGroupKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollToNextGroup);
			}
			set
			{
				Assign (value, Action.ScrollToNextGroup);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToPreviousRowKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollOneRowUp);
			}
			set
			{
				Assign (value, Action.ScrollOneRowUp);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollToNextRowKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollOneRowDown);
			}
			set
			{
				Assign (value, Action.ScrollOneRowDown);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollPageUpKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollOneScreenPageUp);
			}
			set
			{
				Assign (value, Action.ScrollOneScreenPageUp);
			}
		}
		[Category ("Behavior")]
		public List<Keys> ScrollPageDownKey
		{
			get
			{
				return ShortcutsOf (Action.ScrollOneScreenPageDown);
			}
			set
			{
				Assign (value, Action.ScrollOneScreenPageDown);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestMoveToPreviousItemKey
		{
			get
			{
				return ShortcutsOf (Action.RequestMoveToPreviousItem);
			}
			set
			{
				Assign (value, Action.RequestMoveToPreviousItem);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestMoveToNextItemKey
		{
			get
			{
				return ShortcutsOf (Action.RequestMoveToNextItem);
			}
			set
			{
				Assign (value, Action.RequestMoveToNextItem);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestSelectAllKey
		{
			get
			{
				return ShortcutsOf (Action.RequestSelectAll);
			}
			set
			{
				Assign (value, Action.RequestSelectAll);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestDeleteSelectionKey
		{
			get
			{
				return ShortcutsOf (Action.RequestDeleteSelection);
			}
			set
			{
				Assign (value, Action.RequestDeleteSelection);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestRefreshThumbnailsKey
		{
			get
			{
				return ShortcutsOf (Action.RequestRefreshThumbnails);
			}
			set
			{
				Assign (value, Action.RequestRefreshThumbnails);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestCopyKey
		{
			get
			{
				return ShortcutsOf (Action.RequestCopy);
			}
			set
			{
				Assign (value, Action.RequestCopy);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestCutKey
		{
			get
			{
				return ShortcutsOf (Action.RequestCut);
			}
			set
			{
				Assign (value, Action.RequestCut);
			}
		}
		[Category ("Behavior")]
		public List<Keys> RequestPasteKey
		{
			get
			{
				return ShortcutsOf (Action.RequestPaste);
			}
			set
			{
				Assign (value, Action.RequestPaste);
			}
		}
		[Category ("Behavior")]
		public List<Keys> SwapFrontAndBackSideKey
		{
			get
			{
				return ShortcutsOf (Action.SwapFrontAndBackSide);
			}
			set
			{
				Assign (value, Action.SwapFrontAndBackSide);
			}
		}
		#endregion
		//-------------------------------------
		#region Appearance related
		[Category ("Appearance")]
		public Font GroupCaptionFont
		{
			get 
			{
				return m_groupCaptionFont ;
			}
			set
			{
				m_groupCaptionFont = value ;
			}
		}
		[Category ("Appearance")]
		public Color GroupCaptionFontColor
		{
			get 
			{
				return m_groupCaptionFontColor ;
			}
			set
			{
				m_groupCaptionFontColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color SelectedGroupCaptionFontColor
		{
			get 
			{
				return m_selectedGroupCaptionFontColor ;
			}
			set
			{
				m_selectedGroupCaptionFontColor = value ;
			}
		}
		[Category ("Appearance")]
		public Font ItemCaptionFont
		{
			get 
			{
				return m_itemCaptionFont ;
			}
			set
			{
				m_itemCaptionFont = value ;
			}
		}
		[Category ("Appearance")]
		public Color ItemCaptionFontColor
		{
			get 
			{
				return m_itemCaptionFontColor ;
			}
			set
			{
				m_itemCaptionFontColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color ItemCaptionFontColorInActiveGroup
		{
			get 
			{
				return m_itemCaptionFontColorInActiveGroup ;
			}
			set
			{
				m_itemCaptionFontColorInActiveGroup = value ;
			}
		}
		[Category ("Appearance")]
		public Color GroupBkgrColor 
		{
			get 
			{
				return m_groupBkgrColor ;
			}
			set
			{
				m_groupBkgrColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color ActiveGroupBkgrColor 
		{
			get 
			{
				return m_activeGroupBkgrColor ;
			}
			set
			{
				m_activeGroupBkgrColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color SelectionMarkColor 
		{
			get 
			{
				return m_selectionMarkColor ;
			}
			set
			{
				m_selectionMarkColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color ItemBoundsColor 
		{
			get 
			{
				return m_itemBoundsColor ;
			}
			set
			{
				m_itemBoundsColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color ItemShadowColor 
		{
			get 
			{
				return m_itemShadowColor ;
			}
			set
			{
				m_itemShadowColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color GroupHeadingBkgrColor 
		{
			get 
			{
				return m_groupHeadingBkgrColorGradient ;
			}
			set
			{
				m_groupHeadingBkgrColorGradient = value ;
			}
		}
		[Category ("Appearance")]
		public Color GroupHeadingBkgrColorGradient 
		{
			get 
			{
				return m_groupHeadingBkgrColor ;
			}
			set
			{
				m_groupHeadingBkgrColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color SelectedGroupHeadingBkgrColor 
		{
			get 
			{
				return m_selectedGroupHeadingBkgrColor ;
			}
			set
			{
				m_selectedGroupHeadingBkgrColor = value ;
			}
		}
		[Category ("Appearance")]
		public Color SelectedGroupHeadingBkgrColorGradient 
		{
			get 
			{
				return m_selectedGroupHeadingBkgrColorGradient ;
			}
			set
			{
				m_selectedGroupHeadingBkgrColorGradient = value ;
			}
		}
		[Category ("Appearance")]
		public Color LassoToolColor
		{
			get 
			{
				return m_lassoToolColor ;
			}
			set
			{
				m_lassoToolColor = value ;
			}
		}
		//-------------------------------------
		[Category ("Appearance")]
		[Description ("The normal mouse cursor to be shown to select groups/items")]
		public Cursor CursorSelect
		{
			get 
			{
				return m_CursorSelect ;
			}
			set
			{
				m_CursorSelect = value ;
			}
		}
		//-------------------------------------
		[Category ("Appearance")]
		[Description ("The mouse cursor to be shown when there are item(s) being dragged")]
		public Cursor CursorDragDrop
		{
			get 
			{
				return m_CursorDragDrop ;
			}
			set
			{
				m_CursorDragDrop = value ;
			}
		}
		//-------------------------------------
		[Category ("Appearance")]
		[Description ("The mouse cursor to be shown when the current drag-drop operation is invalid")]
		public Cursor CursorDropInvalid
		{
			get 
			{
				return m_CursorDropInvalid ;
			}
			set
			{
				m_CursorDropInvalid = value ;
			}
		}
		#endregion
		//-------------------------------------
		[Browsable (false)]
		public TGroupId ActiveGroupId
		{
			get 
			{
				return m_activeGroup == null ? default(TGroupId) : m_activeGroup.Id ;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public TItemId ActiveItemId
		{
			get 
			{
				return m_activeItem == null ? default(TItemId) : m_activeItem.Id ;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public List<TGroupId> SelectedGroupIds
		{
			get 
			{
				// Copies of the current state. The lists belong to the caller.
				List<TGroupId> ids = new List<TGroupId> (m_selectedGroups.Count);
				for (int i = 0; i < m_selectedGroups.Count; ++i)
				{
					ids.Add(m_selectedGroups[i].Id);
				}
				return ids ;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public SortedList<TGroupId, List<TItemId>> SelectedItemIds
		{
			get 
			{
				// Selected item ids grouped under their group id, sorted by group id.
				SortedList<TGroupId, List<TItemId>> ids = new SortedList<TGroupId,List<TItemId>>();
				for (int i = 0; i < m_selectedItems.Count; ++i)
				{
					if (!ids.ContainsKey(m_selectedItems[i].Group.Id))
					{
						ids[m_selectedItems[i].Group.Id] = new List<TItemId>();
					}
					ids[m_selectedItems[i].Group.Id].Add(m_selectedItems[i].Id);
				}
				return ids ;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public SortedList<TGroupId, List<TItemId>> VisibleItemIds
		{
			get 
			{
				// Only items whose bounds intersect the client area after scrolling are listed.
				// Groups outside the view are skipped first.
				SortedList<TGroupId, List<TItemId>> ids = new SortedList<TGroupId,List<TItemId>>();
				for (int i = 0; i < m_groups.Count; ++i)
				{
					Rectangle r = m_groups[i].Bounds ;
					r.Offset (AutoScrollPosition);
					if (r.IntersectsWith (this.ClientRectangle))
					{
						for (int j = 0; j < m_groups[i].Items.Count; ++j)
						{
							Rectangle r2 = m_groups[i].Items[j].Bounds ;
							r2.Offset (AutoScrollPosition);
							if (r2.IntersectsWith(this.ClientRectangle))
							{
								if (!ids.ContainsKey(m_groups[i].Id))
								{
									ids[m_groups[i].Id] = new List<TItemId>() ;
								}
								ids[m_groups[i].Id].Add(m_groups[i].Items[j].Id);
							}
						}
					}
				}
				return ids ;
			}
		}
		//-------------------------------------
		[Browsable (false)]
		public int GroupCount
		{
			get 
			{
				return m_groups.Count;
			}
		}
		#endregion
		#region Sub-classes
		//-------------------------------------
		public class KeyboardEventArgs : EventArgs
		{
			public readonly Keys Keys;
			//-------------------------------------
			public KeyboardEventArgs (Keys keys)
			{
				this.Keys = keys ;
			}
		}
		//-------------------------------------
		public class GroupsEventArgs : EventArgs
		{
			public readonly List<TGroupId> GroupIds;
			//-------------------------------------
			public GroupsEventArgs (List<TGroupId> groupIds)
			{
				this.GroupIds = groupIds;
			}
		}
		public class GroupEventArgs : EventArgs
		{
			public readonly TGroupId GroupId ;
			//-------------------------------------
			public GroupEventArgs (TGroupId groupId)
			{
				this.GroupId = groupId ;
			}
		}
		//-------------------------------------
		public class ItemsEventArgs : EventArgs
		{
			/// <summary>
			/// Maps each group id to the item ids affected in that group. ItemIdCollection builds
			/// it without duplicates.
			/// </summary>
			public readonly SortedList<TGroupId, List<TItemId>> ItemIds;
			//-------------------------------------
			public ItemsEventArgs (SortedList<TGroupId, List<TItemId>> itemIds)
			{
				this.ItemIds = itemIds;
			}
		}
		//-------------------------------------
		public class ItemEventArgs : EventArgs 
		{
			public readonly TGroupId GroupId ;
			public readonly TItemId ItemId;
			//-------------------------------------
			public ItemEventArgs (TGroupId groupId, TItemId itemId)
			{
				GroupId = groupId ;
				ItemId = itemId;
			}
		}
		//-------------------------------------
		public class SimpleScrollEventArgs : EventArgs 
		{
			/// <summary>
			/// Values computed by RaiseScrollEvents for an external vertical scrollbar.
			/// </summary>
			public readonly int Minimum;
			public readonly int Maximum;
			public readonly int LargeChange;
			public readonly int SmallChange;
			public readonly int Value;

			//-------------------------------------
			public SimpleScrollEventArgs (int min, int max, int large, int small, int val)
			{
				Minimum = min;
				Maximum = max;
				LargeChange = large;
				SmallChange = small ;
				Value = val ;
			}
		}
		//-------------------------------------
		public class MouseEventWithGroupArgs : MouseEventArgs
		{
			public readonly IGroup Group;

			//-------------------------------------
			public MouseEventWithGroupArgs (MouseEventArgs args, IGroup g)
				: base (args.Button, args.Clicks, args.X, args.Y, args.Delta)
			{
				this.Group = g;
			}
		}
		//-------------------------------------
		public class MouseEventWithGroupPositionArgs : MouseEventWithGroupArgs
		{
			public readonly bool OnTitle ;

			//-------------------------------------
			public MouseEventWithGroupPositionArgs (MouseEventArgs args, IGroup g, bool onTitle)
				: base (args, g)
			{
				OnTitle = onTitle ;
			}
		}
		//-------------------------------------
		public class MouseEventWithItemArgs : MouseEventArgs
		{
			public readonly IGroup Group;
			public readonly IItem Item;
			/// <summary>
			/// Default to true when the constructor without position flags is used.
			/// </summary>
			public readonly bool AtLeftOfItem = true;
			public readonly bool AtTopOfItem = true;

			//-------------------------------------
			public MouseEventWithItemArgs (MouseEventArgs args, IGroup g, IItem i, bool atLeft, bool atTop)
				: base (args.Button, args.Clicks, args.X, args.Y, args.Delta)
			{
				this.Group = g;
				this.Item = i;
				AtLeftOfItem = atLeft ;
				AtTopOfItem = atTop ;
			}
			//-------------------------------------
			public MouseEventWithItemArgs (MouseEventArgs args, IGroup g, IItem i)
				: base (args.Button, args.Clicks, args.X, args.Y, args.Delta)
			{
				this.Group = g;
				this.Item = i;
			}
		}
		//-------------------------------------
		public class MouseEventWithItemPositionArgs : MouseEventWithItemArgs
		{
			/// <summary>
			/// True when the drop or gap lies before the item, false when after it.
			/// </summary>
			public readonly bool BeforeItem ;

			//-------------------------------------
			public MouseEventWithItemPositionArgs (MouseEventArgs args, IGroup g, IItem i, bool before)
				: base (args, g, i)
			{
				BeforeItem = before ;
			}
		}
		//-------------------------------------
		protected class Group : IComparable<Group>, IGroup
		{
			#region Private Memebers
			/// <summary>
			/// Layout and state node for one group. Bounds are full-client and are set by the
			/// layout methods. The id is required and can be renamed through ChangeGroupIds.
			/// </summary>
			protected bool m_selected;
			protected bool m_Marked;
			protected bool m_collapsed;
			protected TGroupId m_id;
			protected List<Item> m_items = new List<Item>();
			protected Rectangle m_bounds = Rectangle.Empty;
			/// <summary>
			/// Starts true so a new group is laid out on the next pass.
			/// </summary>
			private bool m_dirty = true;
			protected string m_name = string.Empty ;
			protected string m_briefName = string.Empty ;
			protected string m_description = string.Empty ;
			#endregion
			//-------------------------------------
			public Group (TGroupId id)
			{
				if (id == null)
				{
					throw new ArgumentNullException ();
				}
				m_id = id;
			}
			//-------------------------------------
			public List<Item> Items
			{
				get 
				{
					return m_items;
				}
			}
			//-------------------------------------
			public Item GetItem (TItemId id)
			{
				// Linear search by CompareTo equality. A null id gives null.
				if (id == null)
				{
					return null;
				}
				for (int i = 0; i < m_items.Count; ++i)
				{
					if (m_items[i].Id.CompareTo (id) == 0)
					{
						return m_items[i];
					}
				}
				return null;
			}
			//-------------------------------------
			public int ItemCount
			{
				get 
				{
					return m_items.Count;
				}
			}
			//-------------------------------------
			public IItem GetItemAt (int position)
			{
				if (position < 0 || position >= m_items.Count)
				{
					return null;
				}
				return m_items[position];
			}
			//-------------------------------------
			public Rectangle Bounds
			{
				get 
				{
					return m_bounds;
				}
				set 
				{
					m_bounds = value;
				}
			}
			//-------------------------------------
			public bool Dirty
			{
				get
				{
					return m_dirty;
				}
				set 
				{
					m_dirty = value;
				}
			}
			//-------------------------------------
			public bool Selected
			{
				get
				{
					return m_selected;
				}
				set 
				{
					m_selected = value;
				}
			}
			//-------------------------------------
			public bool Marked
			{
				get
				{
					return m_Marked;
				}
				set 
				{
					m_Marked = value;
				}
			}
			//-------------------------------------
			public bool Collapsed
			{
				get
				{
					return m_collapsed;
				}
				set 
				{
					m_collapsed = value;
				}
			}
			//-------------------------------------
			public TGroupId Id
			{
				get 
				{
					return m_id;
				}
				set
				{
					m_id = value;
				}
			}
			//-------------------------------------
			public string Name
			{
				get 
				{
					return m_name ;
				}
				set
				{
					m_name = value ;
				}
			}
			//-------------------------------------
			public string BriefName
			{
				get 
				{
					return m_briefName ;
				}
				set
				{
					m_briefName = value ;
				}
			}
			//-------------------------------------
			public string Description
			{
				get 
				{
					return m_description ;
				}
				set
				{
					m_description = value ;
				}
			}
			//-------------------------------------
			#region IComparable<Group> Members
			public int CompareTo (Group other)
			{
				// Ordering by id, used by SortGroup.
				return m_id.CompareTo (other.m_id);
			}
			#endregion
		}
		//-------------------------------------
		protected class Item : IItem
		{
			#region private members
			protected bool m_selected = false;
			protected bool m_Marked = false;
			/// <summary>
			/// A linked item is joined to the item before it. Layout narrows the gap before it and
			/// keeps the run on one row, and drops and drags treat the run as a unit.
			/// </summary>
			protected bool m_linked = false;
			protected Group m_group = null ;
			/// <summary>
			/// Width divided by height of the image. 0 until set, which gives a zero-width item.
			/// </summary>
			protected double m_imageSizeRatio ;
			protected Rectangle m_bounds = Rectangle.Empty;
			/// <summary>
			/// The drawn horizontal shift and its target. PerformAnimations moves the first towards
			/// the second, one step per tick.
			/// </summary>
			protected int m_currentOffset;
			protected int m_offset ;
			protected bool m_moving = false;
			protected TItemId m_id;
			protected string m_name = string.Empty;
			protected string m_description = string.Empty ;
			#endregion
			//-------------------------------------
			public Item (TItemId id)
			{
				if (id == null)
				{
					throw new ArgumentNullException ();
				}
				this.m_id = id;
			}
			#region IItem Members
			//-------------------------------------
			public Rectangle Bounds
			{
				get 
				{
					return m_bounds;
				}
				set 
				{
					m_bounds = value;
				}
			}
			//-------------------------------------
			public bool Selected
			{
				get
				{
					return m_selected;
				}
				set 
				{
					m_selected = value;
				}
			}
			//-------------------------------------
			public bool Marked
			{
				get
				{
					return m_Marked;
				}
				set 
				{
					m_Marked = value;
				}
			}
			//-------------------------------------
			public bool Linked
			{
				get
				{
					return m_linked;
				}
				set
				{
					m_linked = value;
				}
			}
			//-------------------------------------
			public Group Group
			{
				get 
				{
					return m_group;
				}
				set
				{
					m_group = value;
				}
			}
			//-------------------------------------
			public double ImageSizeRatio
			{
				get 
				{
					return m_imageSizeRatio ;
				}
				set
				{
					m_imageSizeRatio = value ;
				}
			}
			//-------------------------------------
			public int CurrentOffset
			{
				get 
				{
					return m_currentOffset ;
				}
				set
				{
					m_currentOffset = value ;
				}
			}
			//-------------------------------------
			public int Offset
			{
				get 
				{
					return m_offset ;
				}
				set
				{
					m_offset = value ;
				}
			}
			//-------------------------------------
			public bool Moving
			{
				get 
				{
					return m_moving ;
				}
				set
				{
					m_moving = value ;
				}
			}
			//-------------------------------------
			public TItemId Id
			{
				get
				{
					return m_id;
				}
				set
				{
					m_id = value;
				}
			}
			//-------------------------------------
			public string Name
			{
				get 
				{
					return m_name ;
				}
				set
				{
					m_name = value ;
				}
			}
			//-------------------------------------
			public string Description
			{
				get 
				{
					return m_description ;
				}
				set
				{
					m_description = value ;
				}
			}
			#endregion
		}
		#region ItemIdCollection
		//-------------------------------------
		protected class ItemIdCollection
		{
			/// <summary>
			/// Group ids sorted, each with its item ids. Add skips an item id already listed for
			/// that group.
			/// </summary>
			protected SortedList<TGroupId, List<TItemId>> m_items = new SortedList<TGroupId, List<TItemId>> () ;
			//-------------------------------------
			public SortedList<TGroupId, List<TItemId>> Items
			{
				get 
				{
					return m_items ;
				}
			}
			//-------------------------------------
			public void Add (TGroupId gId, TItemId iId)
			{
				if (!m_items.ContainsKey (gId))
				{
					m_items.Add (gId, new List<TItemId> ()) ;
				}
				if (m_items[gId].Contains (iId))
				{
					return ;
				}
				m_items[gId].Add (iId) ;
			}
		}
		#endregion
		//-------------------------------------
		public enum Action
		{
			/// <summary>
			/// Actions bindable to keys. Some are handled by the control, others forwarded as
			/// requests, and those without a case in ProcessCmdKey are consumed without effect.
			/// </summary>
			CancelMouseAction,
			ZoomIn,
			ZoomIn_2,
			ZoomOut,
			ZoomOut_2,
			ScrollToTop,
			ScrollToBottom,
			ScrollToTopOfGroup,
			ScrollToBottomOfGroup,
			ScrollToPreviousGroup,
			ScrollToNextGroup,
			ScrollOneScreenPageUp,
			ScrollOneScreenPageDown,
			ScrollOneRowUp,
			ScrollOneRowDown,
			RequestMoveToPreviousItem,
			RequestMoveToNextItem,
			RequestSelectAll,
			RequestDeleteSelection,
			RequestRefreshThumbnails,
			RequestCopy,
			RequestCut,
			RequestPaste,
			RequestGotoDocument,
			RequestSwitchToBW,
			RequestSwitchToGrayscale,
			RequestSwitchToColor,
			RequestRotate180,
			RequestRotate180_2,
			RequestRotateLeft,
			RequestRotateRight,
			ShiftSelectPreviousItem,
			ShiftSelectNextItem,
			SwapFrontAndBackSide,
			AppsKeyMenu
		};
		//-------------------------------------
		public class KeyboardActionEventArgs : EventArgs
		{
			public readonly Action Action;
			//-------------------------------------
			public KeyboardActionEventArgs (Action action)
			{
				Action = action ;
			}
		};
		//-------------------------------------
		public enum DirectionHint
		{
			/// <summary>
			/// Direction for auto-scroll, shaking and reference points. None means no movement or
			/// the centre.
			/// </summary>
			Up,
			Down,
			Left,
			Right,
			None
		};
		/// <summary>
		/// Read-only views of groups and items handed to the host in events and index lookups.
		/// </summary>
		public interface IBrowserObject
		{
			string Name { get; }
			string Description { get; set; }

			Rectangle Bounds { get;}
			bool Selected { get; }
			bool Marked { get; }
		}
		public interface IGroup : ImageBrowser<TGroupId,TItemId>.IBrowserObject
		{
			string BriefName { get; }
			TGroupId Id { get; }
			int ItemCount { get; }

			IItem GetItemAt(int position);
		}
		public interface IItem : ImageBrowser<TGroupId,TItemId>.IBrowserObject
		{
			TItemId Id { get; }
		}
		#endregion
		#region Delegate method definition
		/// <summary>
		/// Delegate types for re-posting public methods with BeginInvoke, one per parameter list.
		/// </summary>
		protected delegate void GroupMethodInvoker(TGroupId id);
		protected delegate void AddGroupMethodInvoker(TGroupId id, string name, string briefName, string description);
		protected delegate void GroupItemMethodInvoker(TGroupId gId, TItemId iId);
		protected delegate void AddItemToGroupMethodInvoker(TGroupId gId, TItemId iId, bool linked, int index, string name, string description, double ratio);
		protected delegate void ItemMethodInvoker(TItemId id);
		protected delegate void GroupPropertiesMethodInvoker(TGroupId id, string name, string briefName, string desc);
		protected delegate void ItemPropertiesMethodInvoker(TGroupId gId, TItemId iId, string name, string desc, double ratio);

		protected delegate void BooleanMethodInvoker(bool someValue);

		protected delegate void DoubleMethodInvoker(double someValue);

		protected delegate void IntMethodInvoker(int someValue);
		protected delegate void GroupItemMethodInvokerWithData(TGroupId gId, TItemId iId, int index, bool linked);

		protected delegate void GroupsMethodInvoker(SortedList<TGroupId,TGroupId> ids);
		protected delegate void GroupItemsMethodInvoker(TGroupId gId, SortedList<TItemId, TItemId> ids);
		#endregion
	}
}
