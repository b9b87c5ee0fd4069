#region Using directives

using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.ImagesViewers;

#endregion

namespace Galtarix.Eclipse.MainForm
{
	partial class MainForm
	{
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponentPart9()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
      resources.ApplyResources( this.barButtonItemVRSColorScanDetectSmallColorObjects, "barButtonItemVRSColorScanDetectSmallColorObjects" );
      this.barButtonItemVRSColorScanDetectSmallColorObjects.CategoryGuid = new System.Guid( "929bd70d-1d70-4018-9564-8c5e26941d5b" );
      this.barButtonItemVRSColorScanDetectSmallColorObjects.Enabled = false;
      this.barButtonItemVRSColorScanDetectSmallColorObjects.Id = 310;
      this.barButtonItemVRSColorScanDetectSmallColorObjects.ImageOptions.Image = Properties.Resources.color_very_small_16x16;
      this.barButtonItemVRSColorScanDetectSmallColorObjects.ImageOptions.LargeImage = Properties.Resources.color_very_small_32x32;
      this.barButtonItemVRSColorScanDetectSmallColorObjects.Name = "barButtonItemVRSColorScanDetectSmallColorObjects";
      this.barButtonItemVRSCorrectionsHolePunchRemoval.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemVRSCorrectionsHolePunchRemoval, "barButtonItemVRSCorrectionsHolePunchRemoval" );
      this.barButtonItemVRSCorrectionsHolePunchRemoval.CategoryGuid = new System.Guid( "ac44b2e8-e472-4f4f-8da1-11141990311a" );
      this.barButtonItemVRSCorrectionsHolePunchRemoval.Enabled = false;
      this.barButtonItemVRSCorrectionsHolePunchRemoval.Id = 311;
      this.barButtonItemVRSCorrectionsHolePunchRemoval.ImageOptions.Image = Properties.Resources.hole_punch_removal_16x16;
      this.barButtonItemVRSCorrectionsHolePunchRemoval.ImageOptions.LargeImage = Properties.Resources.hole_punch_removal_32x32;
      this.barButtonItemVRSCorrectionsHolePunchRemoval.Name = "barButtonItemVRSCorrectionsHolePunchRemoval";
      this.barButtonItemVRSColorCorrectionsSmoothing.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemVRSColorCorrectionsSmoothing, "barButtonItemVRSColorCorrectionsSmoothing" );
      this.barButtonItemVRSColorCorrectionsSmoothing.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barButtonItemVRSColorCorrectionsSmoothing.Enabled = false;
      this.barButtonItemVRSColorCorrectionsSmoothing.Id = 312;
      this.barButtonItemVRSColorCorrectionsSmoothing.ImageOptions.Image = Properties.Resources.smoothing_16x16;
      this.barButtonItemVRSColorCorrectionsSmoothing.ImageOptions.LargeImage = Properties.Resources.smoothing_32x32;
      this.barButtonItemVRSColorCorrectionsSmoothing.Name = "barButtonItemVRSColorCorrectionsSmoothing";
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.Edit = this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel;
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.EditHeight = 22;
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.EditValue = 50;
      resources.ApplyResources( this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel, "barEditItemTrackBarVRSColorCorrectionsSmoothingLevel" );
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.Enabled = false;
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.Id = 314;
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.ImageOptions.Image = Properties.Resources.smoothing_low_16x16;
      this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel.Name = "barEditItemTrackBarVRSColorCorrectionsSmoothingLevel";
      this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel.Maximum = 100;
      this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel.Name = "repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel";
      this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel.TickFrequency = 10;
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.Enabled = false;
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.Id = 315;
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.ImageOptions.Image = Properties.Resources.smoothing_high_16x16;
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.Name = "barStaticItemVRSColorCorrectionsSmoothingHigh";
      this.barStaticItemVRSColorCorrectionsSmoothingHigh.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.Edit = this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel;
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.EditValue = 50;
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.Enabled = false;
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.Id = 316;
      this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel.Name = "barEditItemSpinEditVRSColorCorrectionsSmoothingLevel";
      resources.ApplyResources( this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel, "repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel" );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.IsFloatValue = false;
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.EditMask = resources.GetString( "repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.EditMask" );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.MaskType = ( ( DevExpress.XtraEditors.Mask.MaskType )( resources.GetObject( "repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.MaskType" ) ) );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.ShowPlaceHolders = ( ( bool )( resources.GetObject( "repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Mask.ShowPlaceHolders" ) ) );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.MaxLength = 3;
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.MaxValue = new decimal( new int[] {
            100,
            0,
            0,
            0} );
      this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel.Name = "repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel";
      this.barButtonItemVRSColorCorrectionsSwitchToBW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemVRSColorCorrectionsSwitchToBW, "barButtonItemVRSColorCorrectionsSwitchToBW" );
      this.barButtonItemVRSColorCorrectionsSwitchToBW.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barButtonItemVRSColorCorrectionsSwitchToBW.Enabled = false;
      this.barButtonItemVRSColorCorrectionsSwitchToBW.GroupIndex = 521;
      this.barButtonItemVRSColorCorrectionsSwitchToBW.Id = 317;
      this.barButtonItemVRSColorCorrectionsSwitchToBW.ImageOptions.Image = Properties.Resources.color_mode_bw_16x16;
      this.barButtonItemVRSColorCorrectionsSwitchToBW.ImageOptions.LargeImage = Properties.Resources.color_mode_bw_32x32;
      this.barButtonItemVRSColorCorrectionsSwitchToBW.Name = "barButtonItemVRSColorCorrectionsSwitchToBW";
      this.barButtonItemVRSColorCorrectionsSwitchToBW.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemVRSColorCorrectionsSwitchToGray, "barButtonItemVRSColorCorrectionsSwitchToGray" );
      this.barButtonItemVRSColorCorrectionsSwitchToGray.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barButtonItemVRSColorCorrectionsSwitchToGray.Enabled = false;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.GroupIndex = 521;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.Id = 318;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.ImageOptions.Image = Properties.Resources.color_mode_gray_16x16;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.ImageOptions.LargeImage = Properties.Resources.color_mode_gray_32x32;
      this.barButtonItemVRSColorCorrectionsSwitchToGray.Name = "barButtonItemVRSColorCorrectionsSwitchToGray";
      this.barButtonItemVRSColorCorrectionsSwitchToGray.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemVRSColorCorrectionsSwitchToColor, "barButtonItemVRSColorCorrectionsSwitchToColor" );
      this.barButtonItemVRSColorCorrectionsSwitchToColor.CategoryGuid = new System.Guid( "7856c216-135a-4d91-970f-828d943900f4" );
      this.barButtonItemVRSColorCorrectionsSwitchToColor.Enabled = false;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.GroupIndex = 521;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.Id = 319;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.ImageOptions.Image = Properties.Resources.color_mode_color_16x16;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.ImageOptions.LargeImage = Properties.Resources.color_mode_color_32x32;
      this.barButtonItemVRSColorCorrectionsSwitchToColor.Name = "barButtonItemVRSColorCorrectionsSwitchToColor";
      this.barButtonItemVRSColorCorrectionsSwitchToColor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barEditItemTrackBarImageZoomScale.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
      this.barEditItemTrackBarImageZoomScale.CategoryGuid = new System.Guid( "28e5374c-aeba-458a-a856-770bbbda7022" );
      this.barEditItemTrackBarImageZoomScale.Edit = this.repositoryItemZoomTrackBar1;
      this.barEditItemTrackBarImageZoomScale.EditHeight = 24;
      resources.ApplyResources( this.barEditItemTrackBarImageZoomScale, "barEditItemTrackBarImageZoomScale" );
      this.barEditItemTrackBarImageZoomScale.Enabled = false;
      this.barEditItemTrackBarImageZoomScale.Id = 320;
      this.barEditItemTrackBarImageZoomScale.Name = "barEditItemTrackBarImageZoomScale";
      this.barEditItemTrackBarImageZoomScale.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.repositoryItemZoomTrackBar1.AllowFocused = false;
      this.repositoryItemZoomTrackBar1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.repositoryItemZoomTrackBar1.LargeChange = 10;
      this.repositoryItemZoomTrackBar1.Maximum = 800;
      this.repositoryItemZoomTrackBar1.Minimum = 10;
      this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
      this.barButtonItemRescanSettingsImprinterOnOff.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemRescanSettingsImprinterOnOff, "barButtonItemRescanSettingsImprinterOnOff" );
      this.barButtonItemRescanSettingsImprinterOnOff.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemRescanSettingsImprinterOnOff.Enabled = false;
      this.barButtonItemRescanSettingsImprinterOnOff.Id = 321;
      this.barButtonItemRescanSettingsImprinterOnOff.ImageOptions.Image = Properties.Resources.imprinter_16x16;
      this.barButtonItemRescanSettingsImprinterOnOff.ImageOptions.LargeImage = Properties.Resources.imprinter_32x32;
      this.barButtonItemRescanSettingsImprinterOnOff.Name = "barButtonItemRescanSettingsImprinterOnOff";
      this.barButtonItemRescanSettingsImprinterOnOff.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources( this.barButtonItemVRSCorrectionsReset, "barButtonItemVRSCorrectionsReset" );
      this.barButtonItemVRSCorrectionsReset.CategoryGuid = new System.Guid( "ac44b2e8-e472-4f4f-8da1-11141990311a" );
      this.barButtonItemVRSCorrectionsReset.Enabled = false;
      this.barButtonItemVRSCorrectionsReset.Id = 322;
      this.barButtonItemVRSCorrectionsReset.ImageOptions.Image = Properties.Resources.reset_vrs_16x16;
      this.barButtonItemVRSCorrectionsReset.ImageOptions.LargeImage = Properties.Resources.reset_vrs_32x32;
      this.barButtonItemVRSCorrectionsReset.Name = "barButtonItemVRSCorrectionsReset";
      resources.ApplyResources( this.barEditItemIndexSetupEntryLabel, "barEditItemIndexSetupEntryLabel" );
      this.barEditItemIndexSetupEntryLabel.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemIndexSetupEntryLabel.Edit = this.repositoryItemTextEdit16;
      this.barEditItemIndexSetupEntryLabel.Id = 327;
      this.barEditItemIndexSetupEntryLabel.Name = "barEditItemIndexSetupEntryLabel";
      resources.ApplyResources( this.repositoryItemTextEdit16, "repositoryItemTextEdit16" );
      this.repositoryItemTextEdit16.Name = "repositoryItemTextEdit16";
      resources.ApplyResources( this.barEditItemIndexSetupEntryDefault, "barEditItemIndexSetupEntryDefault" );
      this.barEditItemIndexSetupEntryDefault.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemIndexSetupEntryDefault.Edit = this.repositoryItemTextEdit17;
      this.barEditItemIndexSetupEntryDefault.Enabled = false;
      this.barEditItemIndexSetupEntryDefault.Id = 328;
      this.barEditItemIndexSetupEntryDefault.Name = "barEditItemIndexSetupEntryDefault";
      resources.ApplyResources( this.repositoryItemTextEdit17, "repositoryItemTextEdit17" );
      this.repositoryItemTextEdit17.Name = "repositoryItemTextEdit17";
      this.barButtonItemDropDownDefaultSetup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      resources.ApplyResources( this.barButtonItemDropDownDefaultSetup, "barButtonItemDropDownDefaultSetup" );
      this.barButtonItemDropDownDefaultSetup.Id = 329;
      this.barButtonItemDropDownDefaultSetup.ImageOptions.Image = Properties.Resources.setup_16x16;
      this.barButtonItemDropDownDefaultSetup.Name = "barButtonItemDropDownDefaultSetup";
      resources.ApplyResources( this.barEditItemSpinIndexSetupMinLength, "barEditItemSpinIndexSetupMinLength" );
      this.barEditItemSpinIndexSetupMinLength.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemSpinIndexSetupMinLength.Edit = this.repositoryItemSpinEdit9;
      this.barEditItemSpinIndexSetupMinLength.EditValue = 0;
      this.barEditItemSpinIndexSetupMinLength.Enabled = false;
      this.barEditItemSpinIndexSetupMinLength.Id = 330;
      this.barEditItemSpinIndexSetupMinLength.Name = "barEditItemSpinIndexSetupMinLength";
      resources.ApplyResources( this.repositoryItemSpinEdit9, "repositoryItemSpinEdit9" );
      this.repositoryItemSpinEdit9.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
      this.repositoryItemSpinEdit9.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repositoryItemSpinEdit9.IsFloatValue = false;
      this.repositoryItemSpinEdit9.Mask.EditMask = resources.GetString( "repositoryItemSpinEdit9.Mask.EditMask" );
      this.repositoryItemSpinEdit9.Mask.MaskType = ( ( DevExpress.XtraEditors.Mask.MaskType )( resources.GetObject( "repositoryItemSpinEdit9.Mask.MaskType" ) ) );
      this.repositoryItemSpinEdit9.Mask.ShowPlaceHolders = ( ( bool )( resources.GetObject( "repositoryItemSpinEdit9.Mask.ShowPlaceHolders" ) ) );
      this.repositoryItemSpinEdit9.MaxLength = 3;
      this.repositoryItemSpinEdit9.MaxValue = new decimal( new int[] {
            256,
            0,
            0,
            0} );
      this.repositoryItemSpinEdit9.Name = "repositoryItemSpinEdit9";
      resources.ApplyResources( this.barEditItemIndexFieldFormat, "barEditItemIndexFieldFormat" );
      this.barEditItemIndexFieldFormat.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemIndexFieldFormat.Edit = this.repositoryItemTextEdit18;
      this.barEditItemIndexFieldFormat.Enabled = false;
      this.barEditItemIndexFieldFormat.Id = 331;
      this.barEditItemIndexFieldFormat.Name = "barEditItemIndexFieldFormat";
      resources.ApplyResources( this.repositoryItemTextEdit18, "repositoryItemTextEdit18" );
      this.repositoryItemTextEdit18.Name = "repositoryItemTextEdit18";
      this.barButtonItemDropDownMaskSetup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      resources.ApplyResources( this.barButtonItemDropDownMaskSetup, "barButtonItemDropDownMaskSetup" );
      this.barButtonItemDropDownMaskSetup.Id = 332;
      this.barButtonItemDropDownMaskSetup.ImageOptions.Image = Properties.Resources.setup_16x16;
      this.barButtonItemDropDownMaskSetup.Name = "barButtonItemDropDownMaskSetup";
      resources.ApplyResources( this.barButtonGroupIndexSetupBarcodeOrientation, "barButtonGroupIndexSetupBarcodeOrientation" );
      this.barButtonGroupIndexSetupBarcodeOrientation.Id = 334;
      this.barButtonGroupIndexSetupBarcodeOrientation.ItemLinks.Add( this.barButtonItemIndexSetupBarcodeOrientation000 );
      this.barButtonGroupIndexSetupBarcodeOrientation.ItemLinks.Add( this.barButtonItemIndexSetupBarcodeOrientation90 );
      this.barButtonGroupIndexSetupBarcodeOrientation.ItemLinks.Add( this.barButtonItemIndexSetupBarcodeOrientation180 );
      this.barButtonGroupIndexSetupBarcodeOrientation.ItemLinks.Add( this.barButtonItemIndexSetupBarcodeOrientation270 );
      this.barButtonGroupIndexSetupBarcodeOrientation.Name = "barButtonGroupIndexSetupBarcodeOrientation";
      this.barButtonGroupIndexSetupBarcodeOrientation.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonItemIndexSetupBarcodeOrientation000.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.barButtonItemIndexSetupBarcodeOrientation000.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarcodeOrientation000.Enabled = false;
      this.barButtonItemIndexSetupBarcodeOrientation000.Id = 352;
      this.barButtonItemIndexSetupBarcodeOrientation000.ImageOptions.Image = Properties.Resources.bar_code_orientation_000_16x16;
      this.barButtonItemIndexSetupBarcodeOrientation000.Name = "barButtonItemIndexSetupBarcodeOrientation000";
      this.barButtonItemIndexSetupBarcodeOrientation90.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.barButtonItemIndexSetupBarcodeOrientation90.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarcodeOrientation90.Enabled = false;
      this.barButtonItemIndexSetupBarcodeOrientation90.Id = 353;
      this.barButtonItemIndexSetupBarcodeOrientation90.ImageOptions.Image = Properties.Resources.bar_code_orientation_090_16x16;
      this.barButtonItemIndexSetupBarcodeOrientation90.Name = "barButtonItemIndexSetupBarcodeOrientation90";
      this.barButtonItemIndexSetupBarcodeOrientation180.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.barButtonItemIndexSetupBarcodeOrientation180.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarcodeOrientation180.Enabled = false;
      this.barButtonItemIndexSetupBarcodeOrientation180.Id = 354;
      this.barButtonItemIndexSetupBarcodeOrientation180.ImageOptions.Image = Properties.Resources.bar_code_orientation_180_16x16;
      this.barButtonItemIndexSetupBarcodeOrientation180.Name = "barButtonItemIndexSetupBarcodeOrientation180";
      this.barButtonItemIndexSetupBarcodeOrientation270.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      this.barButtonItemIndexSetupBarcodeOrientation270.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarcodeOrientation270.Enabled = false;
      this.barButtonItemIndexSetupBarcodeOrientation270.Id = 355;
      this.barButtonItemIndexSetupBarcodeOrientation270.ImageOptions.Image = Properties.Resources.bar_code_orientation_270_16x16;
      this.barButtonItemIndexSetupBarcodeOrientation270.Name = "barButtonItemIndexSetupBarcodeOrientation270";
      this.barEditItemCheckIndexSetupShowInDocTitle.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemCheckIndexSetupShowInDocTitle.Edit = this.repositoryItemCheckEdit4;
      resources.ApplyResources( this.barEditItemCheckIndexSetupShowInDocTitle, "barEditItemCheckIndexSetupShowInDocTitle" );
      this.barEditItemCheckIndexSetupShowInDocTitle.Enabled = false;
      this.barEditItemCheckIndexSetupShowInDocTitle.Id = 335;
      this.barEditItemCheckIndexSetupShowInDocTitle.Name = "barEditItemCheckIndexSetupShowInDocTitle";
      resources.ApplyResources( this.repositoryItemCheckEdit4, "repositoryItemCheckEdit4" );
      this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
      resources.ApplyResources( this.barLinkContainerItemIndexSetupBarCodeType, "barLinkContainerItemIndexSetupBarCodeType" );
      this.barLinkContainerItemIndexSetupBarCodeType.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barLinkContainerItemIndexSetupBarCodeType.Enabled = false;
      this.barLinkContainerItemIndexSetupBarCodeType.Id = 336;
      this.barLinkContainerItemIndexSetupBarCodeType.ImageOptions.Image = Properties.Resources.bar_code_16x16;
      this.barLinkContainerItemIndexSetupBarCodeType.ImageOptions.LargeImage = Properties.Resources.bar_code_32x32;
      this.barLinkContainerItemIndexSetupBarCodeType.LinksPersistInfo.AddRange( new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeAztec),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeCodabar),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCode39),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCode93),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeCode128),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeDataMatrix),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeEAN),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeInterleaved25),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodePDF417),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodePostNet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeQR),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeUPCA),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBarCodeUPCE)} );
      this.barLinkContainerItemIndexSetupBarCodeType.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
      this.barLinkContainerItemIndexSetupBarCodeType.Name = "barLinkContainerItemIndexSetupBarCodeType";
      this.barLinkContainerItemIndexSetupBarCodeType.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeAztec.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeAztec, "barButtonItemBarCodeAztec" );
      this.barButtonItemBarCodeAztec.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeAztec.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeAztec.Id = 338;
      this.barButtonItemBarCodeAztec.ImageOptions.Image = Properties.Resources.bar_code_aztec_16x16;
      this.barButtonItemBarCodeAztec.ImageOptions.LargeImage = Properties.Resources.bar_code_aztec_32x32;
      this.barButtonItemBarCodeAztec.Name = "barButtonItemBarCodeAztec";
      this.barButtonItemBarCodeAztec.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeCodabar.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeCodabar, "barButtonItemBarCodeCodabar" );
      this.barButtonItemBarCodeCodabar.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeCodabar.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeCodabar.Id = 339;
      this.barButtonItemBarCodeCodabar.ImageOptions.Image = Properties.Resources.bar_code_codabar_16x16;
      this.barButtonItemBarCodeCodabar.ImageOptions.LargeImage = Properties.Resources.bar_code_codabar_32x32;
      this.barButtonItemBarCodeCodabar.Name = "barButtonItemBarCodeCodabar";
      this.barButtonItemBarCodeCodabar.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCode39.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCode39, "barButtonItemBarCode39" );
      this.barButtonItemBarCode39.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCode39.Id = 418;
      this.barButtonItemBarCode39.ImageOptions.Image = Properties.Resources.bar_code_39_16x16;
      this.barButtonItemBarCode39.ImageOptions.LargeImage = Properties.Resources.bar_code_39_32x32;
      this.barButtonItemBarCode39.Name = "barButtonItemBarCode39";
      this.barButtonItemBarCode39.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCode93.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCode93, "barButtonItemBarCode93" );
      this.barButtonItemBarCode93.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCode93.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCode93.Id = 341;
      this.barButtonItemBarCode93.ImageOptions.Image = Properties.Resources.bar_code_93_16x16;
      this.barButtonItemBarCode93.ImageOptions.LargeImage = Properties.Resources.bar_code_93_32x32;
      this.barButtonItemBarCode93.Name = "barButtonItemBarCode93";
      this.barButtonItemBarCode93.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeCode128.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeCode128, "barButtonItemBarCodeCode128" );
      this.barButtonItemBarCodeCode128.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeCode128.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeCode128.Id = 340;
      this.barButtonItemBarCodeCode128.ImageOptions.Image = Properties.Resources.bar_code_128_16x16;
      this.barButtonItemBarCodeCode128.ImageOptions.LargeImage = Properties.Resources.bar_code_128_32x32;
      this.barButtonItemBarCodeCode128.Name = "barButtonItemBarCodeCode128";
      this.barButtonItemBarCodeCode128.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeDataMatrix.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeDataMatrix, "barButtonItemBarCodeDataMatrix" );
      this.barButtonItemBarCodeDataMatrix.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeDataMatrix.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeDataMatrix.Id = 342;
      this.barButtonItemBarCodeDataMatrix.ImageOptions.Image = Properties.Resources.bar_code_data_matrix_16x16;
      this.barButtonItemBarCodeDataMatrix.ImageOptions.LargeImage = Properties.Resources.bar_code_data_matrix_32x32;
      this.barButtonItemBarCodeDataMatrix.Name = "barButtonItemBarCodeDataMatrix";
      this.barButtonItemBarCodeDataMatrix.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeEAN.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeEAN, "barButtonItemBarCodeEAN" );
      this.barButtonItemBarCodeEAN.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeEAN.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeEAN.Id = 343;
      this.barButtonItemBarCodeEAN.ImageOptions.Image = Properties.Resources.bar_code_ean_16x16;
      this.barButtonItemBarCodeEAN.ImageOptions.LargeImage = Properties.Resources.bar_code_ean_32x32;
      this.barButtonItemBarCodeEAN.Name = "barButtonItemBarCodeEAN";
      this.barButtonItemBarCodeEAN.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeInterleaved25.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeInterleaved25, "barButtonItemBarCodeInterleaved25" );
      this.barButtonItemBarCodeInterleaved25.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeInterleaved25.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeInterleaved25.Id = 344;
      this.barButtonItemBarCodeInterleaved25.ImageOptions.Image = Properties.Resources.bar_code_i25_16x16;
      this.barButtonItemBarCodeInterleaved25.ImageOptions.LargeImage = Properties.Resources.bar_code_i25_32x32;
      this.barButtonItemBarCodeInterleaved25.Name = "barButtonItemBarCodeInterleaved25";
      this.barButtonItemBarCodeInterleaved25.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodePDF417.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodePDF417, "barButtonItemBarCodePDF417" );
      this.barButtonItemBarCodePDF417.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodePDF417.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodePDF417.Id = 347;
      this.barButtonItemBarCodePDF417.ImageOptions.Image = Properties.Resources.bar_code_pdf_417_16x16;
      this.barButtonItemBarCodePDF417.ImageOptions.LargeImage = Properties.Resources.bar_code_pdf_417_32x32;
      this.barButtonItemBarCodePDF417.Name = "barButtonItemBarCodePDF417";
      this.barButtonItemBarCodePDF417.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodePostNet.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodePostNet, "barButtonItemBarCodePostNet" );
      this.barButtonItemBarCodePostNet.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodePostNet.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodePostNet.Id = 348;
      this.barButtonItemBarCodePostNet.ImageOptions.Image = Properties.Resources.bar_code_postnet_16x16;
      this.barButtonItemBarCodePostNet.ImageOptions.LargeImage = Properties.Resources.bar_code_postnet_32x32;
      this.barButtonItemBarCodePostNet.Name = "barButtonItemBarCodePostNet";
      this.barButtonItemBarCodePostNet.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeQR.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeQR, "barButtonItemBarCodeQR" );
      this.barButtonItemBarCodeQR.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeQR.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeQR.Id = 349;
      this.barButtonItemBarCodeQR.ImageOptions.Image = Properties.Resources.bar_code_qr_16x16;
      this.barButtonItemBarCodeQR.ImageOptions.LargeImage = Properties.Resources.bar_code_qr_32x32;
      this.barButtonItemBarCodeQR.Name = "barButtonItemBarCodeQR";
      this.barButtonItemBarCodeQR.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeUPCA.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeUPCA, "barButtonItemBarCodeUPCA" );
      this.barButtonItemBarCodeUPCA.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeUPCA.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeUPCA.Id = 350;
      this.barButtonItemBarCodeUPCA.ImageOptions.Image = Properties.Resources.bar_code_upc_16x16;
      this.barButtonItemBarCodeUPCA.ImageOptions.LargeImage = Properties.Resources.bar_code_upc_32x32;
      this.barButtonItemBarCodeUPCA.Name = "barButtonItemBarCodeUPCA";
      this.barButtonItemBarCodeUPCA.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeUPCE.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeUPCE, "barButtonItemBarCodeUPCE" );
      this.barButtonItemBarCodeUPCE.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeUPCE.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeUPCE.Id = 351;
      this.barButtonItemBarCodeUPCE.ImageOptions.Image = Properties.Resources.bar_code_upc_16x16;
      this.barButtonItemBarCodeUPCE.ImageOptions.LargeImage = Properties.Resources.bar_code_upc_32x32;
      this.barButtonItemBarCodeUPCE.Name = "barButtonItemBarCodeUPCE";
      this.barButtonItemBarCodeUPCE.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemBarCodeMaxiCode.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemBarCodeMaxiCode, "barButtonItemBarCodeMaxiCode" );
      this.barButtonItemBarCodeMaxiCode.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemBarCodeMaxiCode.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barButtonItemBarCodeMaxiCode.Id = 346;
      this.barButtonItemBarCodeMaxiCode.ImageOptions.Image = Properties.Resources.bar_code_maxi_code_16x16;
      this.barButtonItemBarCodeMaxiCode.ImageOptions.LargeImage = Properties.Resources.bar_code_maxi_code_32x32;
      this.barButtonItemBarCodeMaxiCode.Name = "barButtonItemBarCodeMaxiCode";
      this.barButtonItemBarCodeMaxiCode.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barEditItemIndexSetupBarCodeChecksum.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemIndexSetupBarCodeChecksum.Edit = this.repositoryItemCheckEdit5;
      resources.ApplyResources( this.barEditItemIndexSetupBarCodeChecksum, "barEditItemIndexSetupBarCodeChecksum" );
      this.barEditItemIndexSetupBarCodeChecksum.Enabled = false;
      this.barEditItemIndexSetupBarCodeChecksum.Id = 356;
      this.barEditItemIndexSetupBarCodeChecksum.Name = "barEditItemIndexSetupBarCodeChecksum";
      resources.ApplyResources( this.repositoryItemCheckEdit5, "repositoryItemCheckEdit5" );
      this.repositoryItemCheckEdit5.Name = "repositoryItemCheckEdit5";
      resources.ApplyResources( this.barButtonGroupIndexSetupBarCodeQuality, "barButtonGroupIndexSetupBarCodeQuality" );
      this.barButtonGroupIndexSetupBarCodeQuality.Id = 358;
      this.barButtonGroupIndexSetupBarCodeQuality.ItemLinks.Add( this.barButtonItemIndexSetupBarCodeQualityPoor );
      this.barButtonGroupIndexSetupBarCodeQuality.ItemLinks.Add( this.barButtonItemIndexSetupBarCodeQualityGood );
      this.barButtonGroupIndexSetupBarCodeQuality.Name = "barButtonGroupIndexSetupBarCodeQuality";
      this.barButtonGroupIndexSetupBarCodeQuality.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonItemIndexSetupBarCodeQualityPoor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemIndexSetupBarCodeQualityPoor, "barButtonItemIndexSetupBarCodeQualityPoor" );
      this.barButtonItemIndexSetupBarCodeQualityPoor.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarCodeQualityPoor.Enabled = false;
      this.barButtonItemIndexSetupBarCodeQualityPoor.GroupIndex = 71;
      this.barButtonItemIndexSetupBarCodeQualityPoor.Id = 361;
      this.barButtonItemIndexSetupBarCodeQualityPoor.Name = "barButtonItemIndexSetupBarCodeQualityPoor";
      this.barButtonItemIndexSetupBarCodeQualityGood.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemIndexSetupBarCodeQualityGood, "barButtonItemIndexSetupBarCodeQualityGood" );
      this.barButtonItemIndexSetupBarCodeQualityGood.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarCodeQualityGood.Enabled = false;
      this.barButtonItemIndexSetupBarCodeQualityGood.GroupIndex = 71;
      this.barButtonItemIndexSetupBarCodeQualityGood.Id = 359;
      this.barButtonItemIndexSetupBarCodeQualityGood.Name = "barButtonItemIndexSetupBarCodeQualityGood";
      this.barButtonItemIndexSetupBarCodeQualityNormal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources( this.barButtonItemIndexSetupBarCodeQualityNormal, "barButtonItemIndexSetupBarCodeQualityNormal" );
      this.barButtonItemIndexSetupBarCodeQualityNormal.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barButtonItemIndexSetupBarCodeQualityNormal.Enabled = false;
      this.barButtonItemIndexSetupBarCodeQualityNormal.Id = 360;
      this.barButtonItemIndexSetupBarCodeQualityNormal.Name = "barButtonItemIndexSetupBarCodeQualityNormal";
      this.barEditItemCheckIndexSetupRotateBasedonBarCode.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemCheckIndexSetupRotateBasedonBarCode.Edit = this.repositoryItemCheckEdit6;
      resources.ApplyResources( this.barEditItemCheckIndexSetupRotateBasedonBarCode, "barEditItemCheckIndexSetupRotateBasedonBarCode" );
      this.barEditItemCheckIndexSetupRotateBasedonBarCode.Enabled = false;
      this.barEditItemCheckIndexSetupRotateBasedonBarCode.Id = 362;
      this.barEditItemCheckIndexSetupRotateBasedonBarCode.Name = "barEditItemCheckIndexSetupRotateBasedonBarCode";
      resources.ApplyResources( this.repositoryItemCheckEdit6, "repositoryItemCheckEdit6" );
      this.repositoryItemCheckEdit6.Name = "repositoryItemCheckEdit6";
      resources.ApplyResources( this.barEditItemSpinIndexSetupMinCharBarcode, "barEditItemSpinIndexSetupMinCharBarcode" );
      this.barEditItemSpinIndexSetupMinCharBarcode.CategoryGuid = new System.Guid( "c6ebf7e2-2906-4431-b8f0-ab6ee68a3f77" );
      this.barEditItemSpinIndexSetupMinCharBarcode.Edit = this.repositoryItemSpinEdit10;
      this.barEditItemSpinIndexSetupMinCharBarcode.Enabled = false;
      this.barEditItemSpinIndexSetupMinCharBarcode.Id = 363;
      this.barEditItemSpinIndexSetupMinCharBarcode.Name = "barEditItemSpinIndexSetupMinCharBarcode";
      resources.ApplyResources( this.repositoryItemSpinEdit10, "repositoryItemSpinEdit10" );
      this.repositoryItemSpinEdit10.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
      this.repositoryItemSpinEdit10.Mask.EditMask = resources.GetString( "repositoryItemSpinEdit10.Mask.EditMask" );
      this.repositoryItemSpinEdit10.Mask.MaskType = ( ( DevExpress.XtraEditors.Mask.MaskType )( resources.GetObject( "repositoryItemSpinEdit10.Mask.MaskType" ) ) );
      this.repositoryItemSpinEdit10.Mask.ShowPlaceHolders = ( ( bool )( resources.GetObject( "repositoryItemSpinEdit10.Mask.ShowPlaceHolders" ) ) );
    }

    #endregion
  }
}
