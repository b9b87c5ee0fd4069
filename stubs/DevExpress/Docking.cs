// Stand-in for DevExpress.XtraBars.Docking: dock panels are WinForms panels docked at a side of the form with a caption bar; an auto-hidden panel shrinks to a tab that drops its content out.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

	public enum DockVisibility { Visible, Hidden, AutoHide }

	public class VisibilityChangedEventArgs : EventArgs
	{
		public VisibilityChangedEventArgs(DockVisibility visibility) { Visibility = visibility; }
		public DockVisibility Visibility { get; private set; }
	}

	public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

	public class DockPanelOptions
	{
		internal Action Changed;
		bool showCloseButton = true, showAutoHideButton = true;
		/// <summary>
		/// The AllowDock, AllowFloating, FloatOnDblClick and ShowMaximizeButton flags are only
		/// stored in this stub. DevExpress honours them when the user drags, floats or maximizes a
		/// panel.
		/// </summary>
		public bool AllowDockBottom { get; set; } = true;
		public bool AllowDockFill { get; set; } = true;
		public bool AllowDockLeft { get; set; } = true;
		public bool AllowDockRight { get; set; } = true;
		public bool AllowDockTop { get; set; } = true;
		public bool AllowFloating { get; set; } = true;
		public bool FloatOnDblClick { get; set; } = true;
		public bool ShowMaximizeButton { get; set; } = true;
		public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; if (Changed != null) Changed(); } }
		public bool ShowAutoHideButton { get { return showAutoHideButton; } set { showAutoHideButton = value; if (Changed != null) Changed(); } }
	}

	public class DockPanelImageOptions
	{
		public int ImageIndex { get; set; } = -1;
	}

	/// <summary>The area of a dock panel that holds its controls.</summary>
	public class ControlContainer : Panel
	{
	}

	/// <summary>The strip at a side of the form that holds auto-hidden panels.</summary>
	public class AutoHideContainer : Panel
	{
	}

	/// <summary>
	/// A panel docked at a side of the form, under a caption bar with close and auto-hide buttons.
	/// Auto-hidden, it shrinks to a tab; a click on the tab drops its content out beside it.
	/// </summary>
	public class DockPanel : Panel
	{
		const int CaptionHeight = 20, TabWidth = 22;
		readonly Panel caption = new Panel { Dock = System.Windows.Forms.DockStyle.Top, Height = CaptionHeight };
		readonly Label title = new Label { Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
		readonly Control closeButton = new DevExpress.XtraEditors.GlyphButton { Dock = System.Windows.Forms.DockStyle.Right, Width = 20, Text = "x" };
		readonly Control pinButton = new DevExpress.XtraEditors.GlyphButton { Dock = System.Windows.Forms.DockStyle.Right, Width = 20, Text = "-" };
		readonly Button tab = new Button { Dock = System.Windows.Forms.DockStyle.Fill, FlatStyle = FlatStyle.Flat, Visible = false, TabStop = false };
		DockingStyle dock = DockingStyle.Left;
		DockVisibility visibility;
		Size originalSize = new Size(200, 200);
		ToolStripDropDown autoHidePopup;

		public DockPanel()
		{
			caption.BackColor = SystemColors.ActiveCaption;
			title.ForeColor = SystemColors.ActiveCaptionText;
			caption.Controls.Add(title);
			caption.Controls.Add(pinButton);
			caption.Controls.Add(closeButton);
			closeButton.Click += (s, e) => Visibility = DockVisibility.Hidden;
			pinButton.Click += (s, e) => Visibility = visibility == DockVisibility.AutoHide ? DockVisibility.Visible : DockVisibility.AutoHide;
			tab.Click += (s, e) => ShowAutoHidePopup();
			Controls.Add(caption);
			Controls.Add(tab);
			Options.Changed = UpdateCaption;
		}

		public event VisibilityChangedEventHandler VisibilityChanged;

		public Guid ID { get; set; }
		public DockPanelOptions Options { get; } = new DockPanelOptions();
		public DockPanelImageOptions ImageOptions { get; } = new DockPanelImageOptions();
		public DockingStyle SavedDock { get; set; }
		public int SavedIndex { get; set; }

		public override string Text { get { return base.Text; } set { base.Text = value; title.Text = value; tab.Text = value; } }

		public Size OriginalSize
		{
			get { return originalSize; }
			set { originalSize = value; ApplyDock(); }
		}

		/// <summary>The side of the form the panel sits at.</summary>
		public new DockingStyle Dock
		{
			get { return dock; }
			set { dock = value; ApplyDock(); }
		}

		public DockVisibility Visibility
		{
			get { return visibility; }
			set
			{
				if (visibility == value) return;
				visibility = value;
				ApplyDock();
				if (VisibilityChanged != null) VisibilityChanged(this, new VisibilityChangedEventArgs(value));
			}
		}

		public new void Show() { Visibility = DockVisibility.Visible; }

		public new void Hide() { Visibility = DockVisibility.Hidden; }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is ControlContainer) { e.Control.Dock = System.Windows.Forms.DockStyle.Fill; e.Control.BringToFront(); }
		}

		void UpdateCaption()
		{
			closeButton.Visible = Options.ShowCloseButton;
			pinButton.Visible = Options.ShowAutoHideButton;
		}

		ControlContainer Content
		{
			get
			{
				foreach (Control c in Controls) if (c is ControlContainer) return (ControlContainer)c;
				return null;
			}
		}

		/// <summary>Docks the panel at its side, at its original size, or as a tab when auto-hidden.</summary>
		void ApplyDock()
		{
			bool vertical = dock == DockingStyle.Left || dock == DockingStyle.Right;
			// Float maps to no WinForms docking here, so the panel just stays inside its parent.
			// DevExpress puts a floating panel in its own float form.
			base.Dock = dock == DockingStyle.Left ? System.Windows.Forms.DockStyle.Left : dock == DockingStyle.Right ? System.Windows.Forms.DockStyle.Right : dock == DockingStyle.Top ? System.Windows.Forms.DockStyle.Top : dock == DockingStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : dock == DockingStyle.Fill ? System.Windows.Forms.DockStyle.Fill : System.Windows.Forms.DockStyle.None;
			base.Visible = visibility != DockVisibility.Hidden;
			// In this stub, auto-hide leaves the panel docked in place and shrinks it to a tab.
			// DevExpress moves the panel into an auto-hide container at the form's edge and slides
			// it out on hover.
			bool hidden = visibility == DockVisibility.AutoHide;
			caption.Visible = !hidden;
			tab.Visible = hidden;
			ControlContainer content = Content;
			if (content != null && content.Parent == this) content.Visible = !hidden;
			if (vertical) Width = hidden ? TabWidth : originalSize.Width;
			else Height = hidden ? TabWidth : originalSize.Height;
			UpdateCaption();
		}

		/// <summary>Drops the content of an auto-hidden panel out beside its tab until it is left.</summary>
		void ShowAutoHidePopup()
		{
			ControlContainer content = Content;
			if (content == null) return;
			Panel frame = new Panel { Size = originalSize };
			content.Parent = frame;
			content.Visible = true;
			ToolStripControlHost host = new DevExpress.XtraBars.ControlHost(frame) { AutoSize = false, Size = originalSize, Margin = Padding.Empty, Padding = Padding.Empty };
			autoHidePopup = new ToolStripDropDown { Padding = Padding.Empty };
			autoHidePopup.Items.Add(host);
			DevExpress.XtraBars.LinksView.ReleaseKeyboardOnClose(autoHidePopup);
			ToolStripDropDown mine = autoHidePopup;
			autoHidePopup.Closed += (s, e) =>
			{
				content.Parent = this;
				content.Visible = visibility != DockVisibility.AutoHide;
				mine.BeginInvoke((MethodInvoker)mine.Dispose);
			};
			Point p = dock == DockingStyle.Right ? new Point(-originalSize.Width, 0) : new Point(Width, 0);
			autoHidePopup.Show(this, p);
		}
	}

	/// <summary>Keeps the form's dock panels; removing one takes it off the form.</summary>
	public class DockManager : Component, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		public DockManager() { }
		public DockManager(IContainer container) { if (container != null) container.Add(this); }

		public ContainerControl Form { get; set; }
		/// <summary>
		/// This stub keeps Images and each panel's ImageIndex but draws no image on the caption or
		/// tab, unlike DevExpress.
		/// </summary>
		public ImageCollection Images { get; set; }
		public PanelList RootPanels { get; } = new PanelList();
		/// <summary>
		/// The stub keeps auto-hidden panels where they are instead of moving them into these
		/// containers, so this list is only stored.
		/// </summary>
		public AutoHideContainerList AutoHideContainers { get; } = new AutoHideContainerList();
		public NameList TopZIndexControls { get; } = new NameList();

		/// <summary>Lays the form out with its panels now.</summary>
		public void ForceInitialize() { if (Form != null) Form.PerformLayout(); }

		public void RemovePanel(DockPanel panel)
		{
			RootPanels.Remove(panel);
			if (panel.Parent != null) panel.Parent.Controls.Remove(panel);
			panel.Dispose();
		}

		public class PanelList : Collection<DockPanel> { public void AddRange(DockPanel[] panels) { foreach (DockPanel p in panels) Add(p); } }
		public class AutoHideContainerList : Collection<AutoHideContainer> { public void AddRange(AutoHideContainer[] c) { foreach (AutoHideContainer a in c) Add(a); } }
		public class NameList : Collection<string> { public void AddRange(string[] names) { foreach (string n in names) Add(n); } }
	}
}
