/*
 * Shows image commands (crop, colour mode, rotation, rescan, save, VRS and zonal OCR) as buttons
 * on one bar docked at the top of a borderless form with no taskbar entry. The constructor builds
 * the buttons in InitializeComponent, then Initialize tags each one with a ButtonID and matches
 * Draw Zone to the ribbon. Every click goes from the bar manager through BarManager_ItemClick,
 * which keeps the check-button rules, and then on to ItemClicked subscribers, who read the tag.
 * UpdateUI_UpdateTooltips copies shortcut tooltips from the ribbon held by the
 * SingleImageViewerManager singleton. PerformKeyPress turns F7 into a Color click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.ImagesViewers
{
    public partial class MinitoolbarXtraForm : XtraForm
    {
        /// <summary>
        /// Owns the designer-created components and is disposed in Dispose only when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only click source wired to BarManager_ItemClick; it holds every button in Items and
        /// the single bar in Bars.
        /// </summary>
        private PageMiniToolbarBarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// The buttons are public, so code outside the form can reach and change them; Crop and
        /// Cancel start disabled in the designer code.
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem MiniToolbarVRS;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarRotateLeft;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarRotateRight;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarRotate180;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarRescanPage;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarBW;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarGray;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarColor;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarSave;
        /// <summary>
        /// Holds the button links in display order; a link created with true begins a new group, so
        /// the bar shows crop, colour mode, rotation, rescan, save and VRS, and OCR groups.
        /// </summary>
        protected internal DevExpress.XtraBars.Bar bar2;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarRemoveCurrentZone;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarDrawZone;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarOCRSetup;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarCropTool;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarCrop;
        public DevExpress.XtraBars.BarButtonItem MiniToolbarCancel;

         #region Public Constructors
        /// <summary>
        /// Builds a fully tagged toolbar; a caller only needs to subscribe to ItemClicked and
        /// position or show the form.
        /// </summary>
        public MinitoolbarXtraForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the button fields are null until the
            // designer code creates them.
            Initialize();
        }
        #endregion Public Constructors

        /// <summary>
        /// Values are implicit and follow declaration order, not the designer Id of each button.
        /// </summary>
        public enum ButtonID
        {
            /// <summary>
            /// Vrs is 0 and each later member is one higher, so Crop is 12 and CropTool is 14,
            /// while the Crop button's designer Id is 14.
            /// </summary>
            Vrs,
            Rotate270,
            Rotate090,
            Rotate180,
            RescanPage,
            BW,
            Gray,
            Color,
            Save,
            RemoveCurrentZone,
            DrawZone,
            OCRSetup,
            Crop,
            Cancel,
            CropTool
        }

        /// <summary>
        /// Raised only when a subscriber exists and the click survives the check-button filtering
        /// in BarManager_ItemClick.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClicked;

         #region Private Methods

        /// <summary>
        /// Called once, from the constructor; later ribbon changes are not tracked here.
        /// </summary>
        private void Initialize()
        {
            // Each button is tagged with its ButtonID so a receiver of ItemClicked can map
            // e.Item.Tag back to a command. Rotate left is tagged Rotate270, since a 90 degree
            // left turn equals 270 degrees clockwise.
            MiniToolbarVRS.Tag = ButtonID.Vrs;
            MiniToolbarRotateLeft.Tag = ButtonID.Rotate270;
            MiniToolbarRotateRight.Tag = ButtonID.Rotate090;
            MiniToolbarRotate180.Tag = ButtonID.Rotate180;
            MiniToolbarRescanPage.Tag = ButtonID.RescanPage;
            MiniToolbarBW.Tag = ButtonID.BW;
            MiniToolbarGray.Tag = ButtonID.Gray;
            MiniToolbarColor.Tag = ButtonID.Color;
            MiniToolbarSave.Tag = ButtonID.Save;
            MiniToolbarRemoveCurrentZone.Tag = ButtonID.RemoveCurrentZone;
            MiniToolbarDrawZone.Tag = ButtonID.DrawZone;
            MiniToolbarOCRSetup.Tag = ButtonID.OCRSetup;
            MiniToolbarCrop.Tag = ButtonID.Crop;
            MiniToolbarCancel.Tag = ButtonID.Cancel;
            MiniToolbarCropTool.Tag = ButtonID.CropTool; 

            // Every level can be missing here. If the manager, tools manager or ribbon form is
            // null, Draw Zone starts up.
            SingleImageViewerManager o_SingleImageViewerManager = SingleImageViewerManager.GetInstance();
           
            if (o_SingleImageViewerManager != null)
            {
                if (o_SingleImageViewerManager.EclipseToolsManager != null)
                {
                    // Defaults to false, so a missing ribbon form leaves Draw Zone up once Down is
                    // assigned below.
                    bool isDrawZonesChecked = false;
                    if (o_SingleImageViewerManager.EclipseToolsManager.RibbonForm != null)
                    {
                        isDrawZonesChecked = o_SingleImageViewerManager.EclipseToolsManager.RibbonForm.IsChecked(EclipseRibbonItemID.ZonalOCRDrawZone);
                    }
                    // Mirrors the ribbon's Draw Zones check state so both controls start out
                    // agreeing.
                    MiniToolbarDrawZone.Down = isDrawZonesChecked;
                }
            }
        }

        /// <summary>
        /// Overwrites each button's tooltip with the shortcut tooltip of the matching ribbon
        /// command. Unlike Initialize, nothing here is null-checked, so it must only be called once
        /// SingleImageViewerManager.Instance has a tools manager and a ribbon form.
        /// </summary>
        internal void UpdateUI_UpdateTooltips()
        {
            // Both locals are overwritten by each block below, so the blocks do not depend on each
            // other and can be reordered.
            DevExpress.XtraBars.BarItem originalMenuItem = null;
            string toolTipFromOriginalMenuItem = string.Empty;

            //color mode > B&W
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_ColorMode_BW);
            // Each block follows three steps: look up the ribbon item by ID, read its shortcut
            // supertip text into the out variable, then write that text onto the matching
            // mini-toolbar button.
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarBW, toolTipFromOriginalMenuItem);

            //color mode > Gray
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_ColorMode_Gray);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarGray, toolTipFromOriginalMenuItem);

            //color mode > Color
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_ColorMode_Color);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            // The three colour-mode buttons and the rotate and rescan buttons lose their designer
            // resource tooltips here; Save and VRS are never touched, so they keep theirs.
            EclipseToolsManager.SetSuperTip(MiniToolbarColor, toolTipFromOriginalMenuItem);

            //Rotate Left
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_Rotate90Left);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarRotateLeft, toolTipFromOriginalMenuItem);

            //Rotate Right
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_Rotate90Right);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarRotateRight, toolTipFromOriginalMenuItem);

            //Rotate 180
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_Rotate180);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarRotate180, toolTipFromOriginalMenuItem);

            //Rescan Page
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_RescanPage);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarRescanPage, toolTipFromOriginalMenuItem);

            //Remove Current Zone
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Image_RemoveCurrentZone);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarRemoveCurrentZone, toolTipFromOriginalMenuItem);

            //Draw Zone
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.ZonalOCRDrawZone);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            // Draw Zone, OCR Setup, Crop Tool, Crop and Cancel get no supertip in the designer
            // code, so this method is their only tooltip source.
            EclipseToolsManager.SetSuperTip(MiniToolbarDrawZone, toolTipFromOriginalMenuItem);


            //Open ZA setup
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Settings_ZonalOCRSettings);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarOCRSetup, toolTipFromOriginalMenuItem);

            // MinitoolbarCropTool
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Home_Edit_Crop);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarCropTool, toolTipFromOriginalMenuItem);

            // This is the crop commit button. Its tooltip is copied like the others, but the key
            // name is rewritten before it is applied.
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Home_Edit_CropCrop);
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            // Replace is ordinal and case-sensitive and changes every occurrence. For example,
            // "Crop (Return)" becomes "Crop (Enter)".
            toolTipFromOriginalMenuItem = toolTipFromOriginalMenuItem.Replace("Return","Enter");   // Change the text "Return" to "Enter"
            EclipseToolsManager.SetSuperTip(MiniToolbarCrop, toolTipFromOriginalMenuItem);

            //MiniToolbarCancel
            originalMenuItem = SingleImageViewerManager.Instance.EclipseToolsManager.RibbonForm.GetRibbonItem(EclipseRibbonItemID.Home_Edit_CropCancel );
            EclipseToolsManager.GetSupertip(originalMenuItem, Galtarix.VRS.UI.Common.Tools.SupertipType.Shortcut, out toolTipFromOriginalMenuItem);
            EclipseToolsManager.SetSuperTip(MiniToolbarCancel, toolTipFromOriginalMenuItem);
        }

        /// <summary>
        /// When no one subscribes, the method does nothing, so check buttons keep whatever Down
        /// state the click left them in.
        /// </summary>
        private void BarManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ItemClicked != null)
            {
                // Draw Zone is left out so it toggles freely and is forwarded in both states.
                // Every other check-style button goes through the down-state handling below.
                if (e.Item is DevExpress.XtraBars.BarButtonItem && e.Item != MiniToolbarDrawZone)
                {
                    DevExpress.XtraBars.BarButtonItem button = (DevExpress.XtraBars.BarButtonItem)e.Item;

                    // The check-style buttons handled here are BW, Gray, Color and CropTool; plain
                    // buttons skip straight to forwarding.
                    if ( button.ButtonStyle == DevExpress.XtraBars.BarButtonStyle.Check )
                    {
                        // By the time ItemClick fires, the check button has already flipped its
                        // Down state. If it is now up, the user clicked a button that was already
                        // down. It is pushed back down and the click is not forwarded, so a check
                        // button cannot be released by clicking it again.
                        if (!button.Down)
                        {
                            // Example: Gray is down and is clicked again, so it flips up; it is
                            // set back down here and the return stops the event.
                            button.Down = true;
                            return;
                        }
                        else if (button == MiniToolbarBW || button == MiniToolbarGray || button == MiniToolbarColor)
                        {
                            // The three colour-mode buttons are cleared and the clicked one is
                            // re-checked, so at most one colour mode shows as down.
                            MiniToolbarBW.Down = false;
                            // Example: Gray is down and BW is clicked, so BW flips down and takes
                            // this branch; all three are cleared, BW is set down, Gray ends up
                            // released, and the click is forwarded.
                            MiniToolbarGray.Down = false;
                            MiniToolbarColor.Down = false;
                            button.Down = true;
                        }
                    }
                }

                // The bar manager is passed as sender; the ButtonID in e.Item.Tag identifies the
                // button.
                ItemClicked(sender, e);
            }
        }

        /// <summary>
        /// Only calls the base implementation and adds no key handling of its own.
        /// </summary>
        protected override bool ProcessKeyMessage(ref Message m)
        {
            return base.ProcessKeyMessage(ref m);
        }

        /// <summary>
        /// Returns true only for keys it handled, so the caller can pass the rest on. F7 goes
        /// through PerformClick, so the colour-mode down-state handling applies just as for a mouse
        /// click.
        /// </summary>
        public bool PerformKeyPress(Keys key)
        {
            // Stays false for every key except F7, so other keys are left to the caller.
            bool keyWasDetectedAndProcessed = false;

            // Example: Show how to detect pressing [F7] --
            if ( key == Keys.F7 )
            {
                // Goes through the same click path as the mouse, so ItemClicked subscribers get a
                // bar-manager click for Color.
                MiniToolbarColor.PerformClick();
                keyWasDetectedAndProcessed = true;
            }

            return keyWasDetectedAndProcessed;
        }
       #endregion Private Methods

        #region Event Handlers

        /// <summary>
        /// The two unsubscribes run on both the disposing and the non-disposing path, after the
        /// components container has been disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches the click handler so the bar manager no longer calls into this form after
            // disposal.
            barManager.ItemClick -= new ItemClickEventHandler(this.BarManager_ItemClick);
            // Pairs with the Activated subscription added in InitializeComponent.
            this.Activated -= new System.EventHandler(this.MinitoolbarXtraForm_Activated);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wired in InitializeComponent and unwired in Dispose; the handler has no body.
        /// </summary>
        private void MinitoolbarXtraForm_Activated(object sender, EventArgs e)
        {
            // Nothing to do on activation: the buttons are brought up to date before the form is
            // shown.
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MinitoolbarXtraForm));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            this.barManager = new Galtarix.Eclipse.ImagesViewers.PageMiniToolbarBarManager(this.components);        
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.MiniToolbarCropTool = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarCrop = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarCancel = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarBW = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarGray = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarColor = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarRotateLeft = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarRotateRight = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarRotate180 = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarRescanPage = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarSave = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarVRS = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarOCRSetup = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarDrawZone = new DevExpress.XtraBars.BarButtonItem();
            this.MiniToolbarRemoveCurrentZone = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
            this.barManager.CloseButtonAffectAllTabs = false;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.MiniToolbarVRS,
            this.MiniToolbarRotateLeft,
            this.MiniToolbarRotateRight,
            this.MiniToolbarRotate180,
            this.MiniToolbarRescanPage,
            this.MiniToolbarBW,
            this.MiniToolbarGray,
            this.MiniToolbarColor,
            this.MiniToolbarSave,
            this.MiniToolbarRemoveCurrentZone,
            this.MiniToolbarOCRSetup,
            this.MiniToolbarDrawZone,
            this.MiniToolbarCrop,
            this.MiniToolbarCancel,
            this.MiniToolbarCropTool});
            this.barManager.MaxItemId = 13;
            this.barManager.ShowFullMenusAfterDelay = false;
            this.barManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarManager_ItemClick);
            // 
            // bar2
            // 
            this.bar2.BarName = "Custom 3";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarCropTool,true),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarCrop),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarCancel),

            // extra separator
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarBW,true),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarGray),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarColor),

            // extra separator
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarRotateLeft, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarRotateRight),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarRotate180),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarRescanPage,true),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarSave,true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.MiniToolbarVRS, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarOCRSetup,true),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarDrawZone),
            new DevExpress.XtraBars.LinkPersistInfo(this.MiniToolbarRemoveCurrentZone)});
            this.bar2.OptionsBar.AllowQuickCustomization = false;
            this.bar2.OptionsBar.DisableCustomization = true;
            this.bar2.OptionsBar.DrawDragBorder = false;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar2, "bar2");
            // 
            // MiniToolbarCropTool
            //MiniToolbarCropTool
            this.MiniToolbarCropTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.MiniToolbarCropTool.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.crop_tool_16x16;
            this.MiniToolbarCropTool.Id = 13;
            this.MiniToolbarCropTool.Name = "MiniToolbarCropTool";
            // MiniToolbarCrop
            this.MiniToolbarCrop.Enabled = false;
            this.MiniToolbarCrop.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.crop_submit_16x16;
            this.MiniToolbarCrop.Id = 14;
            this.MiniToolbarCrop.Name = "MiniToolbarCrop";
            // MiniToolbarCancel
            this.MiniToolbarCancel.Enabled = false;
            this.MiniToolbarCancel.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.crop_cancel_16x16;
            this.MiniToolbarCancel.Id = 15;
            this.MiniToolbarCancel.Name = "MiniToolbarCancel";            // 
            // MiniToolbarBW
            // 
            this.MiniToolbarBW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.MiniToolbarBW.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.Color_Mode_BW_16x16;
            this.MiniToolbarBW.Id = 5;
            this.MiniToolbarBW.Name = "MiniToolbarBW";
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipItem1);
            this.MiniToolbarBW.SuperTip = superToolTip1;
            // 
            // MiniToolbarGray
            // 
            this.MiniToolbarGray.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.MiniToolbarGray.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.Color_Mode_Gray_16x16;
            this.MiniToolbarGray.Id = 6;
            this.MiniToolbarGray.Name = "MiniToolbarGray";
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            superToolTip2.Items.Add(toolTipItem2);
            this.MiniToolbarGray.SuperTip = superToolTip2;
            // 
            // MiniToolbarColor
            // 
            this.MiniToolbarColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.MiniToolbarColor.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.Color_Mode_Color_16x16;
            this.MiniToolbarColor.Id = 7;
            this.MiniToolbarColor.Name = "MiniToolbarColor";
            resources.ApplyResources(toolTipItem3, "toolTipItem3");
            superToolTip3.Items.Add(toolTipItem3);
            this.MiniToolbarColor.SuperTip = superToolTip3;
            // 
            // MiniToolbarRotateLeft
            // 
            this.MiniToolbarRotateLeft.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.rotate_270_16x16;
            this.MiniToolbarRotateLeft.Id = 1;
            this.MiniToolbarRotateLeft.Name = "MiniToolbarRotateLeft";
            resources.ApplyResources(toolTipItem4, "toolTipItem4");
            superToolTip4.Items.Add(toolTipItem4);
            this.MiniToolbarRotateLeft.SuperTip = superToolTip4;
            // 
            // MiniToolbarRotateRight
            // 
            this.MiniToolbarRotateRight.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.rotate_90_16x16;
            this.MiniToolbarRotateRight.Id = 2;
            this.MiniToolbarRotateRight.Name = "MiniToolbarRotateRight";
            resources.ApplyResources(toolTipItem5, "toolTipItem5");
            superToolTip5.Items.Add(toolTipItem5);
            this.MiniToolbarRotateRight.SuperTip = superToolTip5;
            // 
            // MiniToolbarRotate180
            // 
            this.MiniToolbarRotate180.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.rotate_180_16x16;
            this.MiniToolbarRotate180.Id = 3;
            this.MiniToolbarRotate180.Name = "MiniToolbarRotate180";
            resources.ApplyResources(toolTipItem6, "toolTipItem6");
            superToolTip6.Items.Add(toolTipItem6);
            this.MiniToolbarRotate180.SuperTip = superToolTip6;
            // 
            // MiniToolbarRescanPage
            // 
            this.MiniToolbarRescanPage.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.Rescan_Single_Page_16x16;
            this.MiniToolbarRescanPage.Id = 4;
            this.MiniToolbarRescanPage.Name = "MiniToolbarRescanPage";
            resources.ApplyResources(toolTipItem7, "toolTipItem7");
            superToolTip7.Items.Add(toolTipItem7);
            this.MiniToolbarRescanPage.SuperTip = superToolTip7;
            // 
            // MiniToolbarSave
            // 
            this.MiniToolbarSave.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.save_16x16;
            this.MiniToolbarSave.Id = 8;
            this.MiniToolbarSave.Name = "MiniToolbarSave";
            resources.ApplyResources(toolTipItem8, "toolTipItem8");
            superToolTip8.Items.Add(toolTipItem8);
            this.MiniToolbarSave.SuperTip = superToolTip8;
            // 
            // MiniToolbarVRS
            // 
            this.MiniToolbarVRS.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.VRS_16x16;
            this.MiniToolbarVRS.Id = 0;
            this.MiniToolbarVRS.Name = "MiniToolbarVRS";
            resources.ApplyResources(toolTipItem9, "toolTipItem9");
            superToolTip9.Items.Add(toolTipItem9);
            this.MiniToolbarVRS.SuperTip = superToolTip9;
            // 
            // MiniToolbarOCRSetup
            // 
            this.MiniToolbarOCRSetup.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.ZonalRecSetup_16x16;
            this.MiniToolbarOCRSetup.Id = 12;
            this.MiniToolbarOCRSetup.Name = "MiniToolbarOCRSetup";
            // 
            // MiniToolbarDrawZone
            // 
            this.MiniToolbarDrawZone.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.MiniToolbarDrawZone.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.rubber_band_ocr_16x16;
            this.MiniToolbarDrawZone.Id = 11;
            this.MiniToolbarDrawZone.Name = "MiniToolbarDrawZone";
            // 
            // MiniToolbarRemoveCurrentZone
            // 
            this.MiniToolbarRemoveCurrentZone.Glyph = global::Galtarix.Eclipse.ImagesViewers.Properties.Resources.remove_rubber_band_ocr_16x16;
            this.MiniToolbarRemoveCurrentZone.Id = 10;
            this.MiniToolbarRemoveCurrentZone.Name = "MiniToolbarRemoveCurrentZone";
            resources.ApplyResources(toolTipItem10, "toolTipItem10");
            superToolTip10.Items.Add(toolTipItem10);
            this.MiniToolbarRemoveCurrentZone.SuperTip = superToolTip10;
            // MinitoolbarXtraForm
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.LookAndFeel.SkinName = "Black";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MinitoolbarXtraForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.MinitoolbarXtraForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

         #endregion Private Methods
    }
}
