/*
 * Shows a borderless, icon-less form holding a single top-docked DevExpress bar of page commands
 * (color mode, rotation, rescan, insert, save, clipboard, delete, split, swap). Clicks are passed
 * on to subscribers of ItemClicked rather than acted on here. Each time the form is activated,
 * UpdateControlsAccessibility disables items the current role hides. UpdateUI_UpdateTooltips
 * builds each item's super tip from resource text plus the shortcut bound in ShortcutKeysManager.
 * The three color-mode buttons are check buttons that the click handler keeps as a group with one
 * button down, and ProcessCmdKey closes the form on Escape or on a help key.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galtarix.Eclipse.BatchThumbnailViewer.Properties;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing;
using DevExpress.XtraEditors.Controls;


namespace Galtarix.Eclipse.BatchThumbnailViewer
{
  /// <summary>
  /// Represent a form for Viewer's toolbar.
  /// </summary>
  public partial class PageMiniToolbar : DevExpress.XtraEditors.XtraForm
  {
      #region Fields

      /// <summary>
      /// Owns the bar manager, which is created with it in InitializeComponent; Dispose releases
      /// the manager through this container.
      /// </summary>
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Dock controls the bar manager uses to host its bar; the main bar docks at the top, and all
      /// four are registered with the manager and added to the form.
      /// </summary>
      private DevExpress.XtraBars.BarDockControl barDockControlTop;
      private DevExpress.XtraBars.BarDockControl barDockControlBottom;
      private DevExpress.XtraBars.BarDockControl barDockControlLeft;
      private DevExpress.XtraBars.BarDockControl barDockControlRight;
      /// <summary>
      /// Toolbar items are protected internal so other code in the assembly and derived forms can
      /// reach them directly.
      /// </summary>
      protected internal BarButtonItem RotateLeft;
      protected internal BarButtonItem RotateRight;
      protected internal BarButtonItem RotateUpsideDown;
      protected internal BarButtonItem Swap;
      protected internal BarButtonItem Copy;
      protected internal BarButtonItem Cut;
      protected internal BarButtonItem Delete;
      protected internal BarButtonItem Rescan;
      protected internal BarButtonItem RescanMultifeed;
      /// <summary>
      /// SwitchToBW, SwitchToGrayscale and SwitchToColor are the only check-style items; after a
      /// forwarded click on any of them, only the clicked one is left down.
      /// </summary>
      protected internal BarButtonItem SwitchToBW;
      protected internal BarButtonItem SwitchToGrayscale;
      protected internal BarButtonItem SwitchToColor;
      protected internal BarButtonItem SplitDocument;
      protected internal BarButtonItem DeleteEndOfDoc;
      protected internal BarButtonItem Save;
      /// <summary>
      /// Its ItemClick event is wired to barManager_ItemClick, which is the only path from a button
      /// press to ItemClicked.
      /// </summary>
      protected internal MiniToolbarBarManager barManager;
      protected internal BarButtonItem VRS;
      protected internal BarButtonItem Insert;
      /// <summary>
      /// The single bar; MultiLine is set so its 21 links can wrap onto more than one row.
      /// </summary>
      protected internal Bar main;
      protected internal BarButtonItem AutoRotate;
      protected internal BarButtonItem KFI;
      protected internal BarButtonItem Paste;
      /// <summary>
      /// Borderless static item placed between Insert and Save on the bar; its text comes from the
      /// form's resources, and nothing here gives it a tooltip or changes its state.
      /// </summary>
      private BarStaticItem DummyItem;
      #endregion 

      /// <summary>
      /// Initialize new instance of <see cref="PageMiniToolbar"/>.
      /// </summary>
      public PageMiniToolbar()
      {
          // Builds every bar item and wires ItemClick and Activated; the other members use these
          // fields, so no item may be touched before this call.
          this.InitializeComponent();
      }

	  #region Public Events

	  /// <summary>
	  /// Occurs when any toolbar's item is clicked.
	  /// </summary>
	  public event EventHandler<DevExpress.XtraBars.ItemClickEventArgs> ItemClicked;

	  #endregion
    #region Public Methods
    /// <summary>
    /// Gets the description text of the item which 
    /// was clicked in the <see cref="PageMiniToolbar.ItemClicked"/> event.
    /// </summary>
    /// <param name="barButtonItem">
    /// <para>Required.</para>
    /// <para>
    /// The <see cref="DevExpress.XtraBars.BarButtonItem"/> 
    /// which was clicked in the <see cref="PageMiniToolbar.ItemClicked"/> event.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>
    /// Always an empty string.
    /// </para>
    /// </returns>
    private string GetBarItemName(BarButtonItem barButtonItem)
    {
      return string.Empty;
    }
    #endregion

    #region Class Methods
    /// <summary>
    /// Updates tooltips.
    /// </summary>
    internal void UpdateUI_UpdateTooltips()
    {
      // Despite the name, this holds the whole tooltip text, the resource caption followed by the
      // bracketed shortcut, and it is overwritten for each item.
      string strTooltipSuffix = string.Empty;
      // Shortcut strings are read at call time, so calling this method again after key bindings
      // change refreshes every tooltip.
      ShortcutKeysManager shortcutKeyManager = ShortcutKeysManager.GetInstance();

      // Clipboard, delete, color and rotate commands look up their keys in the
      // BatchThumbnailViewer scope.
      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Copy,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_Copy));
      EclipseToolsManager.SetSuperTip(this.Copy, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Cut,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_Cut));
      EclipseToolsManager.SetSuperTip(this.Cut, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Delete,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_Delete));
      EclipseToolsManager.SetSuperTip(this.Delete, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Paste,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_Paste));
      EclipseToolsManager.SetSuperTip(this.Paste, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_OutputColorBW,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_SwitchToBW));
	    EclipseToolsManager.SetSuperTip(this.SwitchToBW, strTooltipSuffix);


      strTooltipSuffix = string.Concat(
       Resources.Tooltip_PageMiniToolbar_OutputColorColor,
       shortcutKeyManager.GetStringShortcutKeysWithBrackets(
         EclipseKeysActionScope.BatchThumbnailViewer,
         EclipseKeysAction.BatchThumbnailViewer_SwitchToColor));
	    EclipseToolsManager.SetSuperTip(this.SwitchToColor, strTooltipSuffix);
      
      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_OutputColorGray,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_SwitchToGrayscale));
	    EclipseToolsManager.SetSuperTip(this.SwitchToGrayscale, strTooltipSuffix);

      // Rotate180 has two actions, A and B, and both are passed to the lookup for this one
      // tooltip.
      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Rotate180,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_Rotate180A,
          EclipseKeysAction.BatchThumbnailViewer_Rotate180B));
	    EclipseToolsManager.SetSuperTip(this.RotateUpsideDown, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_RotateLeft,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_RotateLeft));
	    EclipseToolsManager.SetSuperTip(this.RotateLeft, strTooltipSuffix);

	    strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_RotateRight,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.BatchThumbnailViewer,
          EclipseKeysAction.BatchThumbnailViewer_RotateRight));
	    EclipseToolsManager.SetSuperTip(this.RotateRight, strTooltipSuffix);

	    // Delete-to-end has no shortcut lookup, so its tooltip is the resource text alone;
	    // AutoRotate, Save, Swap and VRS are handled the same way below.
	    EclipseToolsManager.SetSuperTip(this.DeleteEndOfDoc, 
        Resources.Tooltip_PageMiniToolbar_DeleteToEnd);

      // Insert, Rescan, RescanMultifeed, KFI and Split use the MainWindowViewer scope, so their
      // tooltips show the main window's bindings.
      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_InsertScan,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.MainWindowViewer,
          EclipseKeysAction.Main_Insert));
      EclipseToolsManager.SetSuperTip(this.Insert, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Rescan,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.MainWindowViewer,
          EclipseKeysAction.Main_Rescan));
	    EclipseToolsManager.SetSuperTip(this.Rescan, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_RescanMultifeed,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.MainWindowViewer,
          EclipseKeysAction.Main_RescanMultifeed));
	    EclipseToolsManager.SetSuperTip(this.RescanMultifeed, strTooltipSuffix);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_KFI,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.MainWindowViewer,
          EclipseKeysAction.Main_KFI));
	    EclipseToolsManager.SetSuperTip(this.KFI, strTooltipSuffix);

	    EclipseToolsManager.SetSuperTip(this.AutoRotate, 
        Resources.Tooltip_PageMiniToolbar_Autorotate);

	    EclipseToolsManager.SetSuperTip(this.Save, 
        Resources.Tooltip_PageMiniToolbar_Save);

      strTooltipSuffix = string.Concat(
        Resources.Tooltip_PageMiniToolbar_Split,
        shortcutKeyManager.GetStringShortcutKeysWithBrackets(
          EclipseKeysActionScope.MainWindowViewer,
          EclipseKeysAction.Main_Split));
	    EclipseToolsManager.SetSuperTip(this.SplitDocument, strTooltipSuffix);

	    EclipseToolsManager.SetSuperTip(this.Swap, 
        Resources.Tooltip_PageMiniToolbar_Swap);

	    EclipseToolsManager.SetSuperTip(this.VRS, 
        Resources.Tooltip_PageMiniToolbar_VRS);
    }


  #endregion

    #region Private Methods
    /// <summary>
    /// Processes toolbars button clicks.
    /// </summary>
    /// <param name="sender">
    /// Source of the event.
    /// </param>
    /// <param name="e">
    /// ItemClickEventArgs instance containing the event data.
    /// </param>
    private void barManager_ItemClick(object sender, ItemClickEventArgs e)
    {
      // With no subscriber the whole handler is skipped, including the check-button grouping
      // below, so the color buttons then keep whatever Down state the click gave them.
      if (this.ItemClicked != null)
      {
        //allow only one toggle switch barbuttonitem
        if (e.Item is BarButtonItem)
        {
          // Only bar button items are inspected; any other item kind goes straight to ItemClicked.
          BarButtonItem barButtonItem = (BarButtonItem)e.Item;
          if (barButtonItem.ButtonStyle == BarButtonStyle.Check)
          {
            // Down is false here when the click released a button that was already down; it is
            // pushed back down and the event is not raised, so clicking the active color mode
            // again does nothing.
            if (barButtonItem.Down == false)
            {
              barButtonItem.Down = true;
              return;
            }
            else
            {
              // Clears all three color buttons, then re-presses the clicked one: with Color down,
              // clicking Grayscale leaves only Grayscale down before ItemClicked fires.
              SwitchToBW.Down = false;
              SwitchToGrayscale.Down = false;
              SwitchToColor.Down = false;
              barButtonItem.Down = true;
            }

          }

        }
        // Forwards the original sender and arguments, so handlers identify the command from
        // e.Item.
        this.ItemClicked(sender, e);
      }
    }

	/// <summary>
	/// Processes a command key.
	/// </summary>
	/// <param name="msg">
	/// A System.Windows.Forms.Message, passed by reference, that represents the Microsoft Windows 
	/// message to process.
	/// </param>
	/// <param name="keyData">
	/// One of the System.Windows.Forms.Keys values that represents the key to process.
	/// </param>
	/// <returns>
	/// <para>
	/// Returns true if the character was processed by the control, otherwise false.
	/// </para>
	/// </returns>
    protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
    {
		// Escape closes the form and returns true so the key is not processed further.
		if (keyData == System.Windows.Forms.Keys.Escape)
        {
            this.Close();
            return true;
        }

      if (keyData == System.Windows.Forms.Keys.F1)
      {
        // F1 is handled here regardless of key bindings: the form closes, then help opens on the
        // BatchThumbnailViewer topic.
        this.Close();
        HelpManager.GetInstance().ShowHelp(
          HelpID.BatchThumbnailViewer);
        return true;
      }

      try
      {
        ShortcutKeysManager shortcutMgr = ShortcutKeysManager.GetInstance();
        EclipseKeysAction foundKeysAction = new EclipseKeysAction();

        // Looks the key up in the MainWindowViewer scope as a one-key pair with Keys.None as the
        // second key; only the out value is used, not the method's return value.
        shortcutMgr.TryGetKeysAction(
			EclipseKeysActionScope.MainWindowViewer, out foundKeysAction, new EclipseKeysPair(keyData, Keys.None));
        // A key bound to the viewer's help action behaves exactly like F1, even when it is some
        // other key.
        if (foundKeysAction == EclipseKeysAction.BatchThumbnailViewer_Help)
        {
          this.Close();
          HelpManager.GetInstance().ShowHelp(
            HelpID.BatchThumbnailViewer);
          return true;
        }
      }
      catch (EclipseException eclipseException)
      {
        // Only EclipseException is caught; it is logged and shown to the user, then the key still
        // goes to the base handler, while other exceptions propagate.
        LogManager.GetInstance().Log(this, eclipseException.Message, LogLevel2.Error);
        EclipseMessageBox.ShowException(this, eclipseException);
      }
        // Keys not consumed above get the form's normal command-key processing.
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Updates accessibility of the toolbar items. 
    /// </summary>
    private void UpdateControlsAccessibility()
    {
      // Only ever sets Enabled to false; nothing in this class sets it back to true, so an item
      // disabled on one activation stays disabled for the life of the form.
      AppSettingsManager appSettings = AppSettingsManager.GetInstance();

      // Clipboard and save items follow role flags directly; Copy and Paste both follow the single
      // QATCopyPaste flag.
      if (appSettings.Role.QATCut == false)
      {
        this.Cut.Enabled = false;
      }

      if (appSettings.Role.QATCopyPaste == false)
      {
        this.Copy.Enabled = false;
      }

      if (appSettings.Role.QATCopyPaste == false)
      {
        this.Paste.Enabled = false;
      }

      if (appSettings.Role.MiniToolbarsSave == false)
      {
        this.Save.Enabled = false;
      }	

      // The remaining items follow ribbon visibility: each is disabled when either its tab or its
      // group is hidden. For example, tabRescan visible but groupRescan_Rescan hidden disables
      // Rescan, RescanMultifeed and Insert.
      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_ManualCorrections"))
      {
        this.RotateLeft.Enabled = false;
      }
      
      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_ManualCorrections"))
      {
        this.RotateRight.Enabled = false;
      }

      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_ManualCorrections"))
      {
        this.RotateUpsideDown.Enabled = false;
      }

      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_ManualCorrections"))
      {
        this.AutoRotate.Enabled = false;
      }

      if (!this.IsItemAccessible("tabDocument") 
        || !this.IsItemAccessible("groupDocument_Corrections"))
      {
        this.Delete.Enabled = false;
      }

      if (!this.IsItemAccessible("tabDocument") 
        || !this.IsItemAccessible("groupDocument_Corrections"))
      {
        this.DeleteEndOfDoc.Enabled = false;
      }

      if (!this.IsItemAccessible("tabHome") 
        || !this.IsItemAccessible("groupHome_Document"))
      {
        this.SplitDocument.Enabled = false;
      }

      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_Corrections"))
      {
        this.SwitchToBW.Enabled = false;
      }

      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_Corrections"))
      {
        this.SwitchToColor.Enabled = false;
      }

      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_Corrections"))
      {
        this.SwitchToGrayscale.Enabled = false;
      }

      if (!this.IsItemAccessible("tabRescan") 
        || !this.IsItemAccessible("groupRescan_Rescan"))
      {
        this.Rescan.Enabled = false;
      }

      if (!this.IsItemAccessible("tabRescan") 
        || !this.IsItemAccessible("groupRescan_Rescan"))
      {
        this.RescanMultifeed.Enabled = false;
      }

      if (!this.IsItemAccessible("tabRescan") 
        || !this.IsItemAccessible("groupRescan_Rescan"))
      {
        this.Insert.Enabled = false;
      }

      if (!this.IsItemAccessible("tabHome") 
        || !this.IsItemAccessible("groupHome_Index"))
      {
        this.KFI.Enabled = false;
      }

      // VRS follows the same corrections group as the three color buttons; Swap has no check and
      // is never disabled here.
      if (!this.IsItemAccessible("tabVrsCorrections") 
        || !this.IsItemAccessible("groupVrsCorrections_Corrections"))
      {
        this.VRS.Enabled = false;
      }
    }

    /// <summary>
    /// Gets a value indicating whether a command related to the UI item is accessible. 
    /// </summary> 
    /// <param name="name">
    /// <para>Required.</para>
    /// <para>
    /// The name of the UI item.
    /// </para>
    /// </param>
    /// <returns>
    /// <para>
    /// Returns true if the item is accessible.
    /// </para>
    /// </returns>
    private bool IsItemAccessible(string name)
    {
      // Fetches the role on every call, so each check reads the current setting and not a cached
      // copy.
      return AppSettingsManager.GetInstance().Role.GetVisible(name);
    }

    /// <summary>
    /// Runs on every Activated event, so role changes take effect the next time the toolbar becomes
    /// the active form.
    /// </summary>
    private void PageMiniToolbar_Activated(object sender, EventArgs e)
    {
      this.UpdateControlsAccessibility();
    }
    #endregion

    #region Disposing
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// <para>
    /// True if managed resources should be disposed.
    /// </para>
    /// </param>
    protected override void Dispose( bool disposing )
    {
      // Disposing the container disposes the bar manager created inside it; on the finalizer path,
      // where disposing is false, only the base cleanup runs.
      if( disposing && components != null)
      {
          components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion

    #region Code generated by the Windows Form Designer.

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageMiniToolbar));          
      this.barManager = new MiniToolbarBarManager(this.components);
      this.main = new DevExpress.XtraBars.Bar();
      this.SwitchToBW = new DevExpress.XtraBars.BarButtonItem();
      this.SwitchToGrayscale = new DevExpress.XtraBars.BarButtonItem();
      this.SwitchToColor = new DevExpress.XtraBars.BarButtonItem();
      this.RotateLeft = new DevExpress.XtraBars.BarButtonItem();
      this.RotateRight = new DevExpress.XtraBars.BarButtonItem();
      this.RotateUpsideDown = new DevExpress.XtraBars.BarButtonItem();
      this.AutoRotate = new DevExpress.XtraBars.BarButtonItem();
      this.Rescan = new DevExpress.XtraBars.BarButtonItem();
      this.RescanMultifeed = new DevExpress.XtraBars.BarButtonItem();
      this.Insert = new DevExpress.XtraBars.BarButtonItem();
      this.DummyItem = new DevExpress.XtraBars.BarStaticItem();
      this.Save = new DevExpress.XtraBars.BarButtonItem();
      this.VRS = new DevExpress.XtraBars.BarButtonItem();
      this.KFI = new DevExpress.XtraBars.BarButtonItem();
      this.Cut = new DevExpress.XtraBars.BarButtonItem();
      this.Copy = new DevExpress.XtraBars.BarButtonItem();
      this.Paste = new DevExpress.XtraBars.BarButtonItem();
      this.Delete = new DevExpress.XtraBars.BarButtonItem();
      this.DeleteEndOfDoc = new DevExpress.XtraBars.BarButtonItem();
      this.SplitDocument = new DevExpress.XtraBars.BarButtonItem();
      this.Swap = new DevExpress.XtraBars.BarButtonItem();
    
      this.barDockControlTop = new BarDockControl();
      this.barDockControlBottom = new BarDockControl();
      this.barDockControlLeft = new BarDockControl();
      this.barDockControlRight = new BarDockControl();
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
      this.SuspendLayout();
            // 
            // barManager
            // 
      this.barManager.AllowCustomization = false;
      this.barManager.AllowMoveBarOnToolbar = false;
      this.barManager.AllowQuickCustomization = false;
      this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.main});
      this.barManager.DockControls.Add(this.barDockControlTop);
      this.barManager.DockControls.Add(this.barDockControlBottom);
      this.barManager.DockControls.Add(this.barDockControlLeft);
      this.barManager.DockControls.Add(this.barDockControlRight);
      this.barManager.Form = this;
      this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.RotateLeft,
            this.RotateRight,
            this.RotateUpsideDown,
            this.Swap,
            this.Copy,
            this.Cut,
            this.Delete,
            this.Rescan,
            this.RescanMultifeed,
            this.SwitchToBW,
            this.SwitchToGrayscale,
            this.SwitchToColor,
            this.SplitDocument,
            this.DeleteEndOfDoc,
            this.Save,
            this.AutoRotate,
            this.VRS,
            this.Insert,
            this.KFI,
            this.Paste,
            this.DummyItem
            });
      this.barManager.MaxItemId = 23;
      this.barManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barManager_ItemClick);
            // 
            // main
            // 
      this.main.BarName = "Main";
      this.main.DockCol = 0;
      this.main.DockRow = 0;
      this.main.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.main.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.SwitchToBW, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.SwitchToGrayscale),
          new DevExpress.XtraBars.LinkPersistInfo(this.SwitchToColor),
          new DevExpress.XtraBars.LinkPersistInfo(this.RotateLeft, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.RotateRight),
          new DevExpress.XtraBars.LinkPersistInfo(this.RotateUpsideDown),
          new DevExpress.XtraBars.LinkPersistInfo(this.AutoRotate, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.Rescan, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.RescanMultifeed),
          new DevExpress.XtraBars.LinkPersistInfo(this.Insert),
          new DevExpress.XtraBars.LinkPersistInfo(this.DummyItem),
          new DevExpress.XtraBars.LinkPersistInfo(this.Save, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.VRS, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.KFI, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.Cut, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.Copy),
          new DevExpress.XtraBars.LinkPersistInfo(this.Paste),
          new DevExpress.XtraBars.LinkPersistInfo(this.Delete),
          new DevExpress.XtraBars.LinkPersistInfo(this.DeleteEndOfDoc, true),
          new DevExpress.XtraBars.LinkPersistInfo(this.SplitDocument),
          new DevExpress.XtraBars.LinkPersistInfo(this.Swap, true)});
      this.main.OptionsBar.AllowQuickCustomization = false;
      this.main.OptionsBar.DisableClose = true;
      this.main.OptionsBar.DisableCustomization = true;
      this.main.OptionsBar.DrawDragBorder = false;
      this.main.OptionsBar.MultiLine = true;
      resources.ApplyResources(this.main, "main");
            // 
            // SwitchToBW
            // 
      this.SwitchToBW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.SwitchToBW.Id = 11;
      this.SwitchToBW.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.switch_to_bw_16x16;
      this.SwitchToBW.Name = "SwitchToBW";
            // 
            // SwitchToGrayscale
            // 
      this.SwitchToGrayscale.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.SwitchToGrayscale.Id = 12;
      this.SwitchToGrayscale.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.switch_to_gray_16x16;
      this.SwitchToGrayscale.Name = "SwitchToGrayscale";
            // 
            // SwitchToColor
            // 
      this.SwitchToColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.SwitchToColor.Id = 13;
      this.SwitchToColor.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.switch_to_color_16x16;
      this.SwitchToColor.Name = "SwitchToColor";
            // 
            // RotateLeft
            // 
      this.RotateLeft.Id = 2;
      this.RotateLeft.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.rotate_270_16x16;
      this.RotateLeft.Name = "RotateLeft";
            // 
            // RotateRight
            // 
      this.RotateRight.Id = 3;
      this.RotateRight.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.rotate_90_16x16;
      this.RotateRight.Name = "RotateRight";
            // 
            // RotateUpsideDown
            // 
      this.RotateUpsideDown.Id = 4;
      this.RotateUpsideDown.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.rotate_180_16x16;
      this.RotateUpsideDown.Name = "RotateUpsideDown";
            // 
            // AutoRotate
            // 
      this.AutoRotate.Id = 17;
      this.AutoRotate.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.auto_rotate_16x16;
      this.AutoRotate.Name = "AutoRotate";
            // 
            // Rescan
            // 
      this.Rescan.Id = 9;
      this.Rescan.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.Rescan_Multi_Page_16x16;
      this.Rescan.Name = "Rescan";
            // 
            // RescanMultifeed
            // 
      this.RescanMultifeed.Id = 10;
      this.RescanMultifeed.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.rescan_multi_feed_16x16;
      this.RescanMultifeed.Name = "RescanMultifeed";
            // 
            // Insert
            // 
      this.Insert.Id = 19;
      this.Insert.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.insert_scan_multi_16x16;
      this.Insert.Name = "Insert";
            // 
            // DummyItem
            // 
      this.DummyItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      resources.ApplyResources(this.DummyItem, "DummyItem");
      this.DummyItem.Id = 22;
      this.DummyItem.Name = "DummyItem";
            // 
            // Save
            // 
      this.Save.Id = 16;
      this.Save.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.save_16x16;
      this.Save.Name = "Save";
            // 
            // VRS
            // 
      this.VRS.Id = 18;
      this.VRS.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.VRS_16x16;
      this.VRS.Name = "VRS";
            // 
            // KFI
            // 
      this.KFI.Id = 20;
      this.KFI.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.key_from_image_16x16;
      this.KFI.Name = "KFI";
            // 
            // Cut
            // 
      this.Cut.Id = 7;
      this.Cut.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.cut_16x16;
      this.Cut.Name = "Cut";
            // 
            // Copy
            // 
      this.Copy.Id = 6;
      this.Copy.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.copy_16x16;
      this.Copy.Name = "Copy";
            // 
            // Paste
            // 
      resources.ApplyResources(this.Paste, "Paste");
      this.Paste.Id = 21;
      this.Paste.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.paste_16x16;
      this.Paste.Name = "Paste";
            // 
            // Delete
            // 
      this.Delete.Id = 8;
      this.Delete.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.delete_16x16;
      this.Delete.Name = "Delete";
            // 
            // DeleteEndOfDoc
            // 
      this.DeleteEndOfDoc.Id = 15;
      this.DeleteEndOfDoc.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.delete_end_of_document_16x16;
      this.DeleteEndOfDoc.Name = "DeleteEndOfDoc";
            // 
            // SplitDocument
            // 
      resources.ApplyResources(this.SplitDocument, "SplitDocument");
      this.SplitDocument.Id = 14;
      this.SplitDocument.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.split_document_16x16;
      this.SplitDocument.Name = "SplitDocument";
            // 
            // Swap
            // 
      resources.ApplyResources(this.Swap, "Swap");
      this.Swap.Id = 5;
      this.Swap.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.swap_front_back_16x16;
      this.Swap.Name = "Swap";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager;            
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager;
            // 
            // PageMiniToolbar
            // 
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.IconOptions.ShowIcon = false;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PageMiniToolbar";
      this.ShowInTaskbar = false;
      this.Activated += new System.EventHandler(this.PageMiniToolbar_Activated);
      ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
