/*
 * Configures part of the main ribbon form's layout, including halftone density drop-down menus
 * that each pair a track bar with a 0–100 spin editor, a skin gallery, and a popup grid. It then
 * fills the Home and Scan Settings pages with groups and key tips, with most VRS scan groups
 * hidden at start.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Collections.Generic;

using KV = Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.EclipseTools;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

using System.Security;
using System.Runtime.CompilerServices;

#endregion

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm :
        RibbonForm,
        KV.IMainForm,
        IRibbonForm,
        IMessageFilter
    {
        /// <summary>
        /// Every field used here is only configured, never created, so each must already be
        /// constructed before this runs.
        /// </summary>
        private void InitializeComponentPart13()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            DevExpress.Skins.SkinPaddingEdges skinPaddingEdges3 = new DevExpress.Skins.SkinPaddingEdges();
            // 
            // barButtonItemTemplateMode
            // 
            resources.ApplyResources(barButtonItemTemplateMode, "barButtonItemTemplateMode");
            this.barButtonItemTemplateMode.Id = 665;
            this.barButtonItemTemplateMode.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.template_ocr_16x16;
            this.barButtonItemTemplateMode.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.template_ocr;
            this.barButtonItemTemplateMode.Name = "barButtonItemTemplateMode";
            // 
            // barButtonItemLassoMode
            // 
            this.barButtonItemLassoMode.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(barButtonItemLassoMode, "barButtonItemLassoMode");
            this.barButtonItemLassoMode.Id = 666;
            this.barButtonItemLassoMode.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.lasso_ocr_16x16;
            this.barButtonItemLassoMode.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.lasso_ocr;
            this.barButtonItemLassoMode.Name = "barButtonItemLassoMode";
            // 
            // barStaticItemDefaultProfile
            // 
            this.barStaticItemDefaultProfile.Id = 669;
            this.barStaticItemDefaultProfile.Name = "barStaticItemDefaultProfile";
            // 
            // barEditItemPDFOptions
            // 
            resources.ApplyResources(this.barEditItemPDFOptions, "barEditItemPDFOptions");
            this.barEditItemPDFOptions.Edit = this.repositoryItemComboBoxPDFOptions;
            this.barEditItemPDFOptions.Id = 672;
            this.barEditItemPDFOptions.Name = "barEditItemPDFOptions";
            // 
            // repositoryItemComboBoxPDFOptions
            // 
            resources.ApplyResources(this.repositoryItemComboBoxPDFOptions, "repositoryItemComboBoxPDFOptions");
            this.repositoryItemComboBoxPDFOptions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxPDFOptions.Buttons"))))});
            this.repositoryItemComboBoxPDFOptions.Name = "repositoryItemComboBoxPDFOptions";
            this.repositoryItemComboBoxPDFOptions.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barButtonItemPDFOptionsSetup
            // 
            this.barButtonItemPDFOptionsSetup.Id = 673;
            this.barButtonItemPDFOptionsSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
            this.barButtonItemPDFOptionsSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_32x32;
            this.barButtonItemPDFOptionsSetup.Name = "barButtonItemPDFOptionsSetup";
            this.barButtonItemPDFOptionsSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barButtonItemNewValidationScript
            // 
            resources.ApplyResources(barButtonItemNewValidationScript, "barButtonItemNewValidationScript");
            barButtonItemNewValidationScript.Id = 475;
            barButtonItemNewValidationScript.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_validation_script_16x16;
            barButtonItemNewValidationScript.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_validation_script_32x32;
            barButtonItemNewValidationScript.Name = "barButtonItemNewValidationScript";
            barButtonItemNewValidationScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barButtonItemEditValidationScript
            // 
            resources.ApplyResources(barButtonItemEditValidationScript, "barButtonItemEditValidationScript");
            barButtonItemEditValidationScript.Id = 476;
            barButtonItemEditValidationScript.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.validation_script_16x16;
            barButtonItemEditValidationScript.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.validation_script_32x32;
            barButtonItemEditValidationScript.Name = "barButtonItemEditValidationScript";
            barButtonItemEditValidationScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barButtonItemDeleteValidationScript
            // 
            resources.ApplyResources(barButtonItemDeleteValidationScript, "barButtonItemDeleteValidationScript");
            barButtonItemDeleteValidationScript.Id = 477;
            barButtonItemDeleteValidationScript.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_validation_script_16x16;
            barButtonItemDeleteValidationScript.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_validation_script_32x32;
            barButtonItemDeleteValidationScript.Name = "barButtonItemDeleteValidationScript";
            barButtonItemDeleteValidationScript.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barButtonItemVRSCorrectionsEdgeFill
            // 
            this.barButtonItemVRSCorrectionsEdgeFill.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsEdgeFill, "barButtonItemVRSCorrectionsEdgeFill");
            this.barButtonItemVRSCorrectionsEdgeFill.CategoryGuid = new System.Guid("ac44b2e8-e472-4f4f-8da1-11141990311a");
            this.barButtonItemVRSCorrectionsEdgeFill.Id = 680;
            this.barButtonItemVRSCorrectionsEdgeFill.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.edgefill_32x32;
            this.barButtonItemVRSCorrectionsEdgeFill.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.edgefill_32x32;
            this.barButtonItemVRSCorrectionsEdgeFill.Name = "barButtonItemVRSCorrectionsEdgeFill";
            this.barButtonItemVRSCorrectionsEdgeFill.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barEditItemTrackBarVRSCorrectionsHalftoneDensity
            // 
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.AutoHideEdit = false;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.Edit = this.repositoryItemTrackBar23;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.EditHeight = 30;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.Enabled = false;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.Id = 681;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.contrast_16x16;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.contrast_16x16;
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.Name = "barEditItemTrackBarVRSCorrectionsHalftoneDensity";
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // repositoryItemTrackBar23
            // 
            this.repositoryItemTrackBar23.Maximum = 100;
            this.repositoryItemTrackBar23.Name = "repositoryItemTrackBar23";
            this.repositoryItemTrackBar23.TickFrequency = 10;
            // 
            // barEditItemSpinEditVRSCorrectionsHalftoneDensity
            // 
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.AutoHideEdit = false;
            resources.ApplyResources(this.barEditItemSpinEditVRSCorrectionsHalftoneDensity, "barEditItemSpinEditVRSCorrectionsHalftoneDensity");
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.CategoryGuid = new System.Guid("7856c216-135a-4d91-970f-828d943900f4");
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.Edit = this.repositoryItemSpinEdit7;
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.EditValue = 50;
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.Id = 683;
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity.Name = "barEditItemSpinEditVRSCorrectionsHalftoneDensity";
            // 
            // repositoryItemSpinEdit7
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit7, "repositoryItemSpinEdit7");
            this.repositoryItemSpinEdit7.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit7.Mask.EditMask = resources.GetString("repositoryItemSpinEdit7.Mask.EditMask");
            this.repositoryItemSpinEdit7.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit7.Mask.MaskType")));
            this.repositoryItemSpinEdit7.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit7.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit7.MaxLength = 3;
            this.repositoryItemSpinEdit7.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit7.Name = "repositoryItemSpinEdit7";
            // 
            // barButtonItemVRSCorrectionsHalftone
            // 
            this.barButtonItemVRSCorrectionsHalftone.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
            resources.ApplyResources(this.barButtonItemVRSCorrectionsHalftone, "barButtonItemVRSCorrectionsHalftone");
            this.barButtonItemVRSCorrectionsHalftone.CategoryGuid = new System.Guid("7856c216-135a-4d91-970f-828d943900f4");
            this.barButtonItemVRSCorrectionsHalftone.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemVRSCorrectionsHalftone.DropDownControl = this.menuVRSCorrectionsHalftone;
            this.barButtonItemVRSCorrectionsHalftone.Id = 684;
            this.barButtonItemVRSCorrectionsHalftone.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.halftone_32x32;
            this.barButtonItemVRSCorrectionsHalftone.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.halftone_32x32;
            this.barButtonItemVRSCorrectionsHalftone.Name = "barButtonItemVRSCorrectionsHalftone";
            // 
            // menuVRSCorrectionsHalftone
            // 
            this.menuVRSCorrectionsHalftone.ItemLinks.Add(this.barStaticItem2);
            this.menuVRSCorrectionsHalftone.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsHalftoneDensity);
            this.menuVRSCorrectionsHalftone.ItemLinks.Add(this.barEditItemSpinEditVRSCorrectionsHalftoneDensity);
            this.menuVRSCorrectionsHalftone.Name = "menuVRSCorrectionsHalftone";
            this.menuVRSCorrectionsHalftone.Ribbon = this.ribbonControlMain;
            // 
            // barStaticItem2
            // 
            resources.ApplyResources(this.barStaticItem2, "barStaticItem2");
            this.barStaticItem2.CategoryGuid = new System.Guid("7856c216-135a-4d91-970f-828d943900f4");
            this.barStaticItem2.Id = 686;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // barStaticItem3
            // 
            resources.ApplyResources(this.barStaticItem3, "barStaticItem3");
            this.barStaticItem3.Id = 687;
            this.barStaticItem3.Name = "barStaticItem3";
            this.barStaticItem3.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // barEditItemTrackBarVRSScanHalftoneDensity
            // 
            this.barEditItemTrackBarVRSScanHalftoneDensity.AutoHideEdit = false;
            this.barEditItemTrackBarVRSScanHalftoneDensity.Edit = this.repositoryItemTrackBar24;
            this.barEditItemTrackBarVRSScanHalftoneDensity.EditHeight = 30;
            this.barEditItemTrackBarVRSScanHalftoneDensity.EditValue = "50";
            this.barEditItemTrackBarVRSScanHalftoneDensity.Enabled = false;
            this.barEditItemTrackBarVRSScanHalftoneDensity.Id = 690;
            this.barEditItemTrackBarVRSScanHalftoneDensity.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.contrast_16x16;
            this.barEditItemTrackBarVRSScanHalftoneDensity.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.contrast_16x16;
            this.barEditItemTrackBarVRSScanHalftoneDensity.Name = "barEditItemTrackBarVRSScanHalftoneDensity";
            this.barEditItemTrackBarVRSScanHalftoneDensity.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // repositoryItemTrackBar24
            // 
            this.repositoryItemTrackBar24.LargeChange = 10;
            this.repositoryItemTrackBar24.Maximum = 100;
            this.repositoryItemTrackBar24.Name = "repositoryItemTrackBar24";
            this.repositoryItemTrackBar24.TickFrequency = 10;
            // 
            // barEditItemSpinEditVRSScanHalftoneDensity
            // 
            this.barEditItemSpinEditVRSScanHalftoneDensity.AutoHideEdit = false;
            resources.ApplyResources(this.barEditItemSpinEditVRSScanHalftoneDensity, "barEditItemSpinEditVRSScanHalftoneDensity");
            this.barEditItemSpinEditVRSScanHalftoneDensity.Edit = this.repositoryItemSpinEdit26;
            this.barEditItemSpinEditVRSScanHalftoneDensity.EditValue = 50;
            this.barEditItemSpinEditVRSScanHalftoneDensity.Id = 691;
            this.barEditItemSpinEditVRSScanHalftoneDensity.Name = "barEditItemSpinEditVRSScanHalftoneDensity";
            // 
            // repositoryItemSpinEdit26
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit26, "repositoryItemSpinEdit26");
            this.repositoryItemSpinEdit26.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit26.Mask.EditMask = resources.GetString("repositoryItemSpinEdit26.Mask.EditMask");
            this.repositoryItemSpinEdit26.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit26.Mask.MaskType")));
            this.repositoryItemSpinEdit26.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit26.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit26.MaxLength = 3;
            this.repositoryItemSpinEdit26.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit26.Name = "repositoryItemSpinEdit26";
            // 
            // barButtonItemVRSScanHalftone
            // 
            this.barButtonItemVRSScanHalftone.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
            resources.ApplyResources(this.barButtonItemVRSScanHalftone, "barButtonItemVRSScanHalftone");
            this.barButtonItemVRSScanHalftone.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemVRSScanHalftone.DropDownControl = this.menuVRSScanHalftone;
            this.barButtonItemVRSScanHalftone.Id = 692;
            this.barButtonItemVRSScanHalftone.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.halftone_32x32;
            this.barButtonItemVRSScanHalftone.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.halftone_32x32;
            this.barButtonItemVRSScanHalftone.Name = "barButtonItemVRSScanHalftone";
            // 
            // menuVRSScanHalftone
            // 
            this.menuVRSScanHalftone.ItemLinks.Add(this.barStaticItem3);
            this.menuVRSScanHalftone.ItemLinks.Add(this.barEditItemTrackBarVRSScanHalftoneDensity);
            this.menuVRSScanHalftone.ItemLinks.Add(this.barEditItemSpinEditVRSScanHalftoneDensity);
            this.menuVRSScanHalftone.Name = "menuVRSScanHalftone";
            this.menuVRSScanHalftone.Ribbon = this.ribbonControlMain;
            // 
            // skinRibbonGalleryBarItemMain
            // 
            resources.ApplyResources(this.skinRibbonGalleryBarItemMain, "skinRibbonGalleryBarItemMain");
            this.skinRibbonGalleryBarItemMain.Gallery.AllowHoverImages = true;
            this.skinRibbonGalleryBarItemMain.Gallery.ColumnCount = 4;
            this.skinRibbonGalleryBarItemMain.Gallery.FixedHoverImageSize = false;
            this.skinRibbonGalleryBarItemMain.Gallery.ImageSize = new System.Drawing.Size(16, 16);
            this.skinRibbonGalleryBarItemMain.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            this.skinRibbonGalleryBarItemMain.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.MiddleCenter;
            this.skinRibbonGalleryBarItemMain.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Right;
            skinPaddingEdges3.Left = 8;
            skinPaddingEdges3.Right = 8;
            this.skinRibbonGalleryBarItemMain.Gallery.ItemImagePadding = skinPaddingEdges3;
            this.skinRibbonGalleryBarItemMain.Id = 695;
            this.skinRibbonGalleryBarItemMain.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("skinRibbonGalleryBarItemMain.ImageOptions.Image")));
            this.skinRibbonGalleryBarItemMain.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("skinRibbonGalleryBarItemMain.ImageOptions.LargeImage")));
            this.skinRibbonGalleryBarItemMain.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("skinRibbonGalleryBarItemMain.ImageOptions.SvgImage")));
            this.skinRibbonGalleryBarItemMain.Name = "skinRibbonGalleryBarItemMain";
            // 
            // barButtonItemChoiceDefaultItems
            // 
            this.barButtonItemChoiceDefaultItems.ActAsDropDown = true;
            this.barButtonItemChoiceDefaultItems.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItemChoiceDefaultItems.DropDownControl = this.popupControlContainerChoiceDefaultItems;
            this.barButtonItemChoiceDefaultItems.Id = 644;
            this.barButtonItemChoiceDefaultItems.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
            this.barButtonItemChoiceDefaultItems.Name = "barButtonItemChoiceDefaultItems";
            this.barButtonItemChoiceDefaultItems.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // popupControlContainerChoiceDefaultItems
            // 
            this.popupControlContainerChoiceDefaultItems.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainerChoiceDefaultItems.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.popupControlContainerChoiceDefaultItems, "popupControlContainerChoiceDefaultItems");
            this.popupControlContainerChoiceDefaultItems.Name = "popupControlContainerChoiceDefaultItems";
            this.popupControlContainerChoiceDefaultItems.Ribbon = this.ribbonControlMain;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnValue,
            this.gridColumnDescription});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            // 
            // gridColumnValue
            // 
            resources.ApplyResources(this.gridColumnValue, "gridColumnValue");
            this.gridColumnValue.FieldName = "gridColumnValue";
            this.gridColumnValue.Name = "gridColumnValue";
            this.gridColumnValue.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // gridColumnDescription
            // 
            resources.ApplyResources(this.gridColumnDescription, "gridColumnDescription");
            this.gridColumnDescription.FieldName = "gridColumnDescription";
            this.gridColumnDescription.Name = "gridColumnDescription";
            this.gridColumnDescription.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // barButtonItemHomeZonalOCRSetup
            // 
            resources.ApplyResources(this.barButtonItemHomeZonalOCRSetup, "barButtonItemHomeZonalOCRSetup");
            this.barButtonItemHomeZonalOCRSetup.Id = 3;
            this.barButtonItemHomeZonalOCRSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.ZonalRecSetup_16x16;
            this.barButtonItemHomeZonalOCRSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.ZonalRecSetup_32x32;
            this.barButtonItemHomeZonalOCRSetup.Name = "barButtonItemHomeZonalOCRSetup";
            this.barButtonItemHomeZonalOCRSetup.VisibleInSearchMenu = false;

            // 
            // tabHome
            // 
            this.tabHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupHome_Batch,
            this.groupHome_Scan,
            this.groupHome_Document,
            this.groupHome_Index,
            this.groupHomeZonalOCR,
            this.groupHome_Release});
            this.tabHome.KeyTip = "H";
            this.tabHome.Name = "tabHome";
            resources.ApplyResources(this.tabHome, "tabHome");
            // 
            // groupHome_Batch
            // 
            this.groupHome_Batch.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHome_Batch.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHome_Batch.ItemLinks.Add(this.barButtonItemNewBatch, "NE");
            this.groupHome_Batch.ItemLinks.Add(this.barButtonItemNext, "NX");
            this.groupHome_Batch.ItemLinks.Add(this.barButtonItemClose, "L");
            this.groupHome_Batch.ItemLinks.Add(this.barButtonItemSuspend, "SU");
            this.groupHome_Batch.KeyTip = "B";
            this.groupHome_Batch.Name = "groupHome_Batch";
            resources.ApplyResources(this.groupHome_Batch, "groupHome_Batch");
            // 
            // groupHome_Scan
            // 
            this.groupHome_Scan.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHome_Scan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHome_Scan.ItemLinks.Add(this.barButtonItemScanOne, "SA");
            this.groupHome_Scan.ItemLinks.Add(this.barButtonItemScanAll, "SN");
            this.groupHome_Scan.ItemLinks.Add(this.barButtonItemStopScan, "ST");
            this.groupHome_Scan.KeyTip = "SC";
            this.groupHome_Scan.Name = "groupHome_Scan";
            resources.ApplyResources(this.groupHome_Scan, "groupHome_Scan");
            // 
            // groupHome_Document
            // 
            this.groupHome_Document.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHome_Document.ItemLinks.Add(this.barButtonItemNewDocument, true, "NW");
            this.groupHome_Document.ItemLinks.Add(this.barButtonItemDocumentEditingSplitDocument, "SP");
            this.groupHome_Document.ItemLinks.Add(this.barButtonItemDocumentEditingMergeWithPreviousDocument, "ME");
            this.groupHome_Document.ItemLinks.Add(this.barButtonItemDocumentEditingMergeWithNextDocument, "MR");
            this.groupHome_Document.ItemLinks.Add(this.barButtonItemDocumentEditingMergeDocuments, "MG");
            this.groupHome_Document.KeyTip = "D";
            this.groupHome_Document.Name = "groupHome_Document";
            resources.ApplyResources(this.groupHome_Document, "groupHome_Document");
            // 
            // groupHome_Index
            // 
            this.groupHome_Index.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHome_Index.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHome_Index.ItemLinks.Add(this.barButtonItemIndexKeyfromImage, "K");
            this.groupHome_Index.KeyTip = "I";
            this.groupHome_Index.Name = "groupHome_Index";
            resources.ApplyResources(this.groupHome_Index, "groupHome_Index");
            // 
            // groupHomeZonalOCR
            // 
            this.groupHomeZonalOCR.ItemLinks.Add(this.barButtonItemHomeZonalOCRSetup, "SE");
            this.groupHomeZonalOCR.ItemLinks.Add(this.barButtonItemViewModeDrawZone, true, "DZ");
            this.groupHomeZonalOCR.ItemLinks.Add(this.barButtonItemKFIRemoveZone, "RZ");
            this.groupHomeZonalOCR.KeyTip = "Z";
            this.groupHomeZonalOCR.Name = "groupHomeZonalOCR";
            resources.ApplyResources(this.groupHomeZonalOCR, "groupHomeZonalOCR");
            // 
            // groupHome_Release
            // 
            this.groupHome_Release.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHome_Release.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHome_Release.ItemLinks.Add(this.barButtonItemAutoExport, "A");
            this.groupHome_Release.ItemLinks.Add(this.barButtonItemReleaseBatch, "RL");
            this.groupHome_Release.KeyTip = "RE";
            this.groupHome_Release.Name = "groupHome_Release";
            resources.ApplyResources(this.groupHome_Release, "groupHome_Release");
            // 
            // tabScanSettings
            // 
            this.tabScanSettings.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupScanSettings_Settings,
            this.groupScanSettings_Scan,
            this.groupScanSettings_Detail,
            this.groupScanSettings_Feeder,
            this.groupScanSettings_Sides,
            this.groupScanSettings_PaperSize,
            this.groupScanSettings_Orientation,
            this.groupScanSettings_AutoResolve,
            this.groupScanSettings_Reset,
            this.groupScanSettings_Scanner,
            this.groupVrsScanSettings_AutoCorrections,
            this.groupVrsScanSettings_Clarity,
            this.groupVrsScanSettings_BWFilters,
            this.groupVrsScanSettings_Reset,
            this.groupVrsScanColorSettings_ColorDetection,
            this.groupVrsScanColorSettings_Background,
            this.groupVrsScanColorSettings_Reset});
            this.tabScanSettings.KeyTip = "N";
            this.tabScanSettings.Name = "tabScanSettings";
            resources.ApplyResources(this.tabScanSettings, "tabScanSettings");
            // 
            // groupScanSettings_Settings
            // 
            this.groupScanSettings_Settings.AllowTextClipping = false;
            this.groupScanSettings_Settings.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Settings.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Settings.ItemLinks.Add(this.barButtonItemScanSettings, "SC");
            this.groupScanSettings_Settings.ItemLinks.Add(this.barButtonItemVRSScanSettings, "GE");
            this.groupScanSettings_Settings.ItemLinks.Add(this.barButtonItemVRSScanColorSettings, "O1");
            this.groupScanSettings_Settings.KeyTip = "SET";
            this.groupScanSettings_Settings.Name = "groupScanSettings_Settings";
            this.groupScanSettings_Settings.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Collapsed;
            resources.ApplyResources(this.groupScanSettings_Settings, "groupScanSettings_Settings");
            // 
            // groupScanSettings_Scan
            // 
            this.groupScanSettings_Scan.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Scan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemScanOne, "SN");
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemScanAll, "SL");
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemStopScan, "ST");
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemScanSettingsColorModeBW, true, "BW");
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemScanSettingsColorModeGrayscale, "GR");
            this.groupScanSettings_Scan.ItemLinks.Add(this.barButtonItemScanSettingsColorModeColor, "OL");
            this.groupScanSettings_Scan.KeyTip = "SA";
            this.groupScanSettings_Scan.Name = "groupScanSettings_Scan";
            this.groupScanSettings_Scan.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Collapsed;
            resources.ApplyResources(this.groupScanSettings_Scan, "groupScanSettings_Scan");
            // 
            // groupScanSettings_Detail
            // 
            this.groupScanSettings_Detail.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Detail.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Detail.ItemLinks.Add(this.barStaticItemScanSettingsDPI);
            this.groupScanSettings_Detail.ItemLinks.Add(this.barEditItemScanSettingsDPI, "0");
            this.groupScanSettings_Detail.ItemLinks.Add(this.barButtonItemScanSettingsColorModeInvert, true, "I");
            this.groupScanSettings_Detail.Name = "groupScanSettings_Detail";
            resources.ApplyResources(this.groupScanSettings_Detail, "groupScanSettings_Detail");
            // 
            // groupScanSettings_Feeder
            // 
            this.groupScanSettings_Feeder.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Feeder.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Feeder.ItemLinks.Add(this.barButtonItemScanSettingsFlatbed, "FL");
            this.groupScanSettings_Feeder.ItemLinks.Add(this.barButtonItemScanSettingsADF, "FD", "FE");
            this.groupScanSettings_Feeder.KeyTip = "FE";
            this.groupScanSettings_Feeder.Name = "groupScanSettings_Feeder";
            resources.ApplyResources(this.groupScanSettings_Feeder, "groupScanSettings_Feeder");
            // 
            // groupScanSettings_Sides
            // 
            this.groupScanSettings_Sides.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Sides.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Sides.ItemLinks.Add(this.barButtonItemScanSettingsOneSide, "ON");
            this.groupScanSettings_Sides.ItemLinks.Add(this.barButtonItemScanSettingsBothSides, "BO");
            this.groupScanSettings_Sides.KeyTip = "SI";
            this.groupScanSettings_Sides.Name = "groupScanSettings_Sides";
            resources.ApplyResources(this.groupScanSettings_Sides, "groupScanSettings_Sides");
            // 
            // groupScanSettings_PaperSize
            // 
            this.groupScanSettings_PaperSize.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_PaperSize.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_PaperSize.ItemLinks.Add(this.barEditItemScanSettingsPaperSize);
            this.groupScanSettings_PaperSize.ItemLinks.Add(this.barButtonGroupPaperOrientationForLongPaper);
            this.groupScanSettings_PaperSize.ItemLinks.Add(this.barStaticItemDummyScanner);
            this.groupScanSettings_PaperSize.ItemLinks.Add(this.barButtonGroupPaperOrientation);
            this.groupScanSettings_PaperSize.ItemsLayout = DevExpress.XtraBars.Ribbon.RibbonPageGroupItemsLayout.ThreeRows;
            this.groupScanSettings_PaperSize.KeyTip = "PA";
            this.groupScanSettings_PaperSize.Name = "groupScanSettings_PaperSize";
            resources.ApplyResources(this.groupScanSettings_PaperSize, "groupScanSettings_PaperSize");
            // 
            // groupScanSettings_Orientation
            // 
            this.groupScanSettings_Orientation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Orientation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Orientation.ItemLinks.Add(this.barStaticItemScanSettingsDummyOrientation, "1");
            this.groupScanSettings_Orientation.ItemLinks.Add(this.barSubItemScanSettingsFrontSideRotation, "FR");
            this.groupScanSettings_Orientation.ItemLinks.Add(this.barSubItemScanSettingsBackSideRotation, "BA");
            this.groupScanSettings_Orientation.ItemLinks.Add(this.barStaticItemScanSettingsDummyOrientation, "2");
            this.groupScanSettings_Orientation.KeyTip = "RO";
            this.groupScanSettings_Orientation.Name = "groupScanSettings_Orientation";
            resources.ApplyResources(this.groupScanSettings_Orientation, "groupScanSettings_Orientation");

            // 
            // groupScanSettings_AutoResolve
            // 
            this.groupScanSettings_AutoResolve.AllowTextClipping = false;
            this.groupScanSettings_AutoResolve.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_AutoResolve.ItemLinks.Add(this.barSubItemAutoResolve, "AR");
            this.groupScanSettings_AutoResolve.Name = "groupScanSettings_AutoResolve";
            this.groupScanSettings_AutoResolve.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Collapsed;
            resources.ApplyResources(this.groupScanSettings_AutoResolve, "groupScanSettings_AutoResolve");
            // 
            // groupScanSettings_Reset
            // 
            this.groupScanSettings_Reset.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Reset.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Reset.ItemLinks.Add(this.barButtonItemVRSScanReset);
            this.groupScanSettings_Reset.Name = "groupScanSettings_Reset";
            resources.ApplyResources(this.groupScanSettings_Reset, "groupScanSettings_Reset");
            this.groupScanSettings_Reset.Visible = false;
            // 
            // groupScanSettings_Scanner
            // 
            this.groupScanSettings_Scanner.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupScanSettings_Scanner.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupScanSettings_Scanner.ItemLinks.Add(this.barStaticItemDummyScanner, "3");
            this.groupScanSettings_Scanner.ItemLinks.Add(this.barButtonItemScanSettingsSelectScanner, "SEL");
            this.groupScanSettings_Scanner.ItemLinks.Add(this.barStaticItemDummyScanner, "4");
            this.groupScanSettings_Scanner.ItemLinks.Add(this.barSubItemScanSettingsMaintenance);
            this.groupScanSettings_Scanner.KeyTip = "SR";
            this.groupScanSettings_Scanner.Name = "groupScanSettings_Scanner";
            resources.ApplyResources(this.groupScanSettings_Scanner, "groupScanSettings_Scanner");
            // 
            // groupVrsScanSettings_AutoCorrections
            // 
            this.groupVrsScanSettings_AutoCorrections.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanSettings_AutoCorrections.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemVRSScanDeskew, "DS");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemVRSScanAutoCrop, "AT");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemVRSScanEdgeCleanup, "EC");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemScanSettingsEdgeFill, "EF");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemVRSScanHolePunchRemoval, true, "HO");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemScanSettingsAutoDeleteBlankPages, "DL", "DE");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemScanSettingsAutoRotate, true, "AO");
            this.groupVrsScanSettings_AutoCorrections.ItemLinks.Add(this.barButtonItemVRSScanMergeSides, true, "MS");
            this.groupVrsScanSettings_AutoCorrections.KeyTip = "AU";
            this.groupVrsScanSettings_AutoCorrections.Name = "groupVrsScanSettings_AutoCorrections";
            resources.ApplyResources(this.groupVrsScanSettings_AutoCorrections, "groupVrsScanSettings_AutoCorrections");
            this.groupVrsScanSettings_AutoCorrections.Visible = false;
            // 
            // groupVrsScanSettings_Clarity
            // 
            this.groupVrsScanSettings_Clarity.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanSettings_Clarity.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSScanBrightness, true, "50");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSScanContrast, "51");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSScanGamma, "52");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSScanBrightness, "53");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSScanContrast, "54");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSScanGamma, "55");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemCheckEditVRSScanAdvancedBrightness, true, "56");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemCheckEditVRSScanAdvancedContrast, "57");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSScanAdvancedContrast, "LW");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barStaticItemDummyClarity, "58");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barStaticItemDummyClarity, "59");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barStaticItemVRSScanAdvancedClarity, "HI");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barStaticNullText, "91");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barButtonItemAdvancedClarity_ScanSettings, "92");
            this.groupVrsScanSettings_Clarity.ItemLinks.Add(this.barStaticNullText, "93");
            this.groupVrsScanSettings_Clarity.KeyTip = "CA";
            this.groupVrsScanSettings_Clarity.Name = "groupVrsScanSettings_Clarity";
            resources.ApplyResources(this.groupVrsScanSettings_Clarity, "groupVrsScanSettings_Clarity");
            this.groupVrsScanSettings_Clarity.Visible = false;
            // 
            // groupVrsScanSettings_BWFilters
            // 
            this.groupVrsScanSettings_BWFilters.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanSettings_BWFilters.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barEditItemTrackBarVRSScanThickness, "60");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barEditItemTrackBarVRSScanDeSpeckle, "61");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barStaticItemDummyBWFilters, "62");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barStaticItemVRSScanThick, "63");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barStaticItemVRSScanDeSpeckle, "64");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barStaticItemDummyBWFilters, "65");
            this.groupVrsScanSettings_BWFilters.ItemLinks.Add(this.barButtonItemVRSScanHalftone, "", "HT");
            this.groupVrsScanSettings_BWFilters.KeyTip = "BF";
            this.groupVrsScanSettings_BWFilters.Name = "groupVrsScanSettings_BWFilters";
            resources.ApplyResources(this.groupVrsScanSettings_BWFilters, "groupVrsScanSettings_BWFilters");
            this.groupVrsScanSettings_BWFilters.Visible = false;
            // 
            // groupVrsScanSettings_Reset
            // 
            this.groupVrsScanSettings_Reset.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanSettings_Reset.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanSettings_Reset.ItemLinks.Add(this.barButtonItemVRSScanReset, "OR");
            this.groupVrsScanSettings_Reset.KeyTip = "RS";
            this.groupVrsScanSettings_Reset.Name = "groupVrsScanSettings_Reset";
            resources.ApplyResources(this.groupVrsScanSettings_Reset, "groupVrsScanSettings_Reset");
            this.groupVrsScanSettings_Reset.Visible = false;
            // 
            // groupVrsScanColorSettings_ColorDetection
            // 
            this.groupVrsScanColorSettings_ColorDetection.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanColorSettings_ColorDetection.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barButtonItemVRSColorScanDetectColor, "DT");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barButtonItemVRSColorScanDetectSmallColorObjects, "DC");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barEditItemTrackBarVRSColorScanColorSensitivity, true, "66");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barEditItemTrackBarVRSColorScanSmallColorSensitivity, "67");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor, "68");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barStaticItemVRSColorScanLotsClr, "69");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barStaticItemVRSColorScanSmallColor, "70");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barStaticItemDummyColorDetection, "71");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barEditItemSpinEditVRSColorScanColorSensitivity, "72");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barEditItemSpinEditVRSColorScanSmallColorSensitivity, "73");
            this.groupVrsScanColorSettings_ColorDetection.ItemLinks.Add(this.barStaticItemDummyColorDetection, "74");
            this.groupVrsScanColorSettings_ColorDetection.KeyTip = "CR";
            this.groupVrsScanColorSettings_ColorDetection.Name = "groupVrsScanColorSettings_ColorDetection";
            resources.ApplyResources(this.groupVrsScanColorSettings_ColorDetection, "groupVrsScanColorSettings_ColorDetection");
            this.groupVrsScanColorSettings_ColorDetection.Visible = false;
            // 
            // groupVrsScanColorSettings_Background
            // 
            this.groupVrsScanColorSettings_Background.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanColorSettings_Background.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barButtonItemVRSColorScanSmoothing, "SM");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barStaticItemDummyBackground, "75");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barEditItemTrackBarVRSColorScanSmoothingLevel, "76");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barStaticItemDummyBackground, "77");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barStaticItemDummyBackground, "78");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barStaticItemVRSColorScanSmoothingHigh, "79");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barStaticItemDummyBackground, "80");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barEditItemSpinEditVRSColorScanSmoothingLevel, "81");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barButtonItemVRSColorScanSnaptoWhite, true, "SP");
            this.groupVrsScanColorSettings_Background.ItemLinks.Add(this.barButtonItemVRSColorScanBackgroundtoWhite, "BK");
            this.groupVrsScanColorSettings_Background.KeyTip = "BC";
            this.groupVrsScanColorSettings_Background.Name = "groupVrsScanColorSettings_Background";
            resources.ApplyResources(this.groupVrsScanColorSettings_Background, "groupVrsScanColorSettings_Background");
            this.groupVrsScanColorSettings_Background.Visible = false;
            // 
            // groupVrsScanColorSettings_Reset
            // 
            this.groupVrsScanColorSettings_Reset.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsScanColorSettings_Reset.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsScanColorSettings_Reset.ItemLinks.Add(this.barButtonItemVRSScanReset, "OI");
            this.groupVrsScanColorSettings_Reset.KeyTip = "RT";
            this.groupVrsScanColorSettings_Reset.Name = "groupVrsScanColorSettings_Reset";
            this.groupVrsScanColorSettings_Reset.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Collapsed;
            resources.ApplyResources(this.groupVrsScanColorSettings_Reset, "groupVrsScanColorSettings_Reset");
            this.groupVrsScanColorSettings_Reset.Visible = false;
            // 
            // tabDocument
            // 
            this.tabDocument.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.groupDocument_Current,
            this.groupDocument_Corrections});

        }
    }
}
