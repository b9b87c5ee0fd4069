/*
 * Configures the scan-settings ribbon items by applying localized resources, the shared category
 * GUID, item ids, images and initial disabled or hidden states; check buttons sharing a
 * GroupIndex, such as 21 for color modes, act as one radio group.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraTab;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.OEMBase;
using DevExpress.XtraEditors.Mask;

namespace Galtarix.Eclipse.MainForm
{
   public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
   {
      /// <summary>
      /// The blank-page drop-down pairs a slider and a spin editor that both start at 50, with a
      /// maximum of 100.
      /// </summary>
      private void InitializeComponentPart4()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
         this.barCheckItemGreenColorDropOutForBW.Id = 421;
         this.barCheckItemGreenColorDropOutForBW.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_out_green_16x16;
         this.barCheckItemGreenColorDropOutForBW.Name = "barCheckItemGreenColorDropOutForBW";
         //
         // barCheckItemBlueColorDropOutForBW
         //
         resources.ApplyResources(this.barCheckItemBlueColorDropOutForBW, "barCheckItemBlueColorDropOutForBW");
         this.barCheckItemBlueColorDropOutForBW.Id = 422;
         this.barCheckItemBlueColorDropOutForBW.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_out_blue_16x16;
         this.barCheckItemBlueColorDropOutForBW.Name = "barCheckItemBlueColorDropOutForBW";
         //
         // barButtonItemScanSettingsColorModeGrayscale
         //
         this.barButtonItemScanSettingsColorModeGrayscale.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsColorModeGrayscale, "barButtonItemScanSettingsColorModeGrayscale");
         this.barButtonItemScanSettingsColorModeGrayscale.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsColorModeGrayscale.Enabled = false;
         this.barButtonItemScanSettingsColorModeGrayscale.GroupIndex = 21;
         this.barButtonItemScanSettingsColorModeGrayscale.Id = 14;
         this.barButtonItemScanSettingsColorModeGrayscale.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_gray_16x16;
         this.barButtonItemScanSettingsColorModeGrayscale.Name = "barButtonItemScanSettingsColorModeGrayscale";
         this.barButtonItemScanSettingsColorModeGrayscale.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
         //
         // barButtonItemScanSettingsColorModeColor
         //
         this.barButtonItemScanSettingsColorModeColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsColorModeColor, "barButtonItemScanSettingsColorModeColor");
         this.barButtonItemScanSettingsColorModeColor.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsColorModeColor.Enabled = false;
         this.barButtonItemScanSettingsColorModeColor.GroupIndex = 21;
         this.barButtonItemScanSettingsColorModeColor.Id = 15;
         this.barButtonItemScanSettingsColorModeColor.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_16x16;
         this.barButtonItemScanSettingsColorModeColor.Name = "barButtonItemScanSettingsColorModeColor";
         this.barButtonItemScanSettingsColorModeColor.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
         //
         // barButtonItemScanSettingsDetectColorColorSensitivity
         //
         this.barButtonItemScanSettingsDetectColorColorSensitivity.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsDetectColorColorSensitivity, "barButtonItemScanSettingsDetectColorColorSensitivity");
         this.barButtonItemScanSettingsDetectColorColorSensitivity.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsDetectColorColorSensitivity.Id = 17;
         this.barButtonItemScanSettingsDetectColorColorSensitivity.Name = "barButtonItemScanSettingsDetectColorColorSensitivity";
         //
         // barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds
         //
         this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds, "barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds");
         this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds.Id = 18;
         this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds.Name = "barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds";
         //
         // barButtonItemScanSettingsColorModeAutoDetectColorSetup
         //
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsColorModeAutoDetectColorSetup, "barButtonItemScanSettingsColorModeAutoDetectColorSetup");
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.Enabled = false;
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.GroupIndex = 21;
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.Id = 19;
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_detect_16x16;
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.Name = "barButtonItemScanSettingsColorModeAutoDetectColorSetup";
         this.barButtonItemScanSettingsColorModeAutoDetectColorSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
         //
         // barButtonItemScanSettingsColorModeInvert
         //
         this.barButtonItemScanSettingsColorModeInvert.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsColorModeInvert, "barButtonItemScanSettingsColorModeInvert");
         this.barButtonItemScanSettingsColorModeInvert.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsColorModeInvert.Enabled = false;
         this.barButtonItemScanSettingsColorModeInvert.Id = 20;
         this.barButtonItemScanSettingsColorModeInvert.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.invert_16x16;
         this.barButtonItemScanSettingsColorModeInvert.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.invert_32x32;
         this.barButtonItemScanSettingsColorModeInvert.Name = "barButtonItemScanSettingsColorModeInvert";
         this.barButtonItemScanSettingsColorModeInvert.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
         this.barButtonItemScanSettingsColorModeInvert.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
         //
         // barButtonGroupScanSettingsColor
         //
         resources.ApplyResources(this.barButtonGroupScanSettingsColor, "barButtonGroupScanSettingsColor");
         this.barButtonGroupScanSettingsColor.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonGroupScanSettingsColor.Id = 21;
         this.barButtonGroupScanSettingsColor.Name = "barButtonGroupScanSettingsColor";
         //
         // barEditItemScanSettingsDPI
         //
         this.barEditItemScanSettingsDPI.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
         this.barEditItemScanSettingsDPI.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemScanSettingsDPI.Edit = this.repositoryItemComboBoxScanSettingsDPI;
         resources.ApplyResources(this.barEditItemScanSettingsDPI, "barEditItemScanSettingsDPI");
         this.barEditItemScanSettingsDPI.Enabled = false;
         this.barEditItemScanSettingsDPI.Id = 22;
         this.barEditItemScanSettingsDPI.Name = "barEditItemScanSettingsDPI";
         //
         // repositoryItemComboBoxScanSettingsDPI
         //
         resources.ApplyResources(this.repositoryItemComboBoxScanSettingsDPI, "repositoryItemComboBoxScanSettingsDPI");
         this.repositoryItemComboBoxScanSettingsDPI.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxScanSettingsDPI.Buttons"))))
         });
         this.repositoryItemComboBoxScanSettingsDPI.DropDownRows = 25;
         this.repositoryItemComboBoxScanSettingsDPI.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items1"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items2"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items3"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items4"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items5"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items6"),
            resources.GetString("repositoryItemComboBoxScanSettingsDPI.Items7")});
         this.repositoryItemComboBoxScanSettingsDPI.Name = "repositoryItemComboBoxScanSettingsDPI";
         this.repositoryItemComboBoxScanSettingsDPI.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         //
         // barButtonItemScanSettingsFlatbed
         //
         this.barButtonItemScanSettingsFlatbed.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFlatbed, "barButtonItemScanSettingsFlatbed");
         this.barButtonItemScanSettingsFlatbed.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFlatbed.Enabled = false;
         this.barButtonItemScanSettingsFlatbed.GroupIndex = 22;
         this.barButtonItemScanSettingsFlatbed.Id = 23;
         this.barButtonItemScanSettingsFlatbed.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.flatbed_16x16;
         this.barButtonItemScanSettingsFlatbed.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.flatbed_32x32;
         this.barButtonItemScanSettingsFlatbed.Name = "barButtonItemScanSettingsFlatbed";
         //
         // barButtonItemScanSettingsADF
         //
         this.barButtonItemScanSettingsADF.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsADF, "barButtonItemScanSettingsADF");
         this.barButtonItemScanSettingsADF.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsADF.Enabled = false;
         this.barButtonItemScanSettingsADF.GroupIndex = 22;
         this.barButtonItemScanSettingsADF.Id = 24;
         this.barButtonItemScanSettingsADF.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_16x16;
         this.barButtonItemScanSettingsADF.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_32x32;
         this.barButtonItemScanSettingsADF.Name = "barButtonItemScanSettingsADF";
         //
         // barButtonItemScanSettingsMultifeedDetect
         //
         this.barButtonItemScanSettingsMultifeedDetect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedDetect, "barButtonItemScanSettingsMultifeedDetect");
         this.barButtonItemScanSettingsMultifeedDetect.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedDetect.Id = 26;
         this.barButtonItemScanSettingsMultifeedDetect.Name = "barButtonItemScanSettingsMultifeedDetect";
         //
         // barButtonItemScanSettingsMultifeedSensitivityLow
         //
         this.barButtonItemScanSettingsMultifeedSensitivityLow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedSensitivityLow, "barButtonItemScanSettingsMultifeedSensitivityLow");
         this.barButtonItemScanSettingsMultifeedSensitivityLow.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedSensitivityLow.GroupIndex = 221;
         this.barButtonItemScanSettingsMultifeedSensitivityLow.Id = 31;
         this.barButtonItemScanSettingsMultifeedSensitivityLow.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.level1_16x16;
         this.barButtonItemScanSettingsMultifeedSensitivityLow.Name = "barButtonItemScanSettingsMultifeedSensitivityLow";
         this.barButtonItemScanSettingsMultifeedSensitivityLow.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
         //
         // barButtonItemScanSettingsMultifeedSensitivityNormal
         //
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedSensitivityNormal, "barButtonItemScanSettingsMultifeedSensitivityNormal");
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.GroupIndex = 221;
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.Id = 32;
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.level2_16x16;
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.Name = "barButtonItemScanSettingsMultifeedSensitivityNormal";
         this.barButtonItemScanSettingsMultifeedSensitivityNormal.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
         //
         // barButtonItemScanSettingsMultifeedSensitivityHigh
         //
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedSensitivityHigh, "barButtonItemScanSettingsMultifeedSensitivityHigh");
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.GroupIndex = 221;
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.Id = 33;
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.level3_16x16;
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.Name = "barButtonItemScanSettingsMultifeedSensitivityHigh";
         this.barButtonItemScanSettingsMultifeedSensitivityHigh.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
         //
         // barButtonItemScanSettingsMultifeedActionBeep
         //
         this.barButtonItemScanSettingsMultifeedActionBeep.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedActionBeep, "barButtonItemScanSettingsMultifeedActionBeep");
         this.barButtonItemScanSettingsMultifeedActionBeep.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedActionBeep.GroupIndex = 222;
         this.barButtonItemScanSettingsMultifeedActionBeep.Id = 34;
         this.barButtonItemScanSettingsMultifeedActionBeep.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.beep_16x16;
         this.barButtonItemScanSettingsMultifeedActionBeep.Name = "barButtonItemScanSettingsMultifeedActionBeep";
         //
         // barButtonItemScanSettingsMultifeedActionStop
         //
         this.barButtonItemScanSettingsMultifeedActionStop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsMultifeedActionStop, "barButtonItemScanSettingsMultifeedActionStop");
         this.barButtonItemScanSettingsMultifeedActionStop.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsMultifeedActionStop.GroupIndex = 222;
         this.barButtonItemScanSettingsMultifeedActionStop.Id = 35;
         this.barButtonItemScanSettingsMultifeedActionStop.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.stop_multifeed_16x16;
         this.barButtonItemScanSettingsMultifeedActionStop.Name = "barButtonItemScanSettingsMultifeedActionStop";
         //
         // barButtonItemScanSettingsFastFeeding
         //
         this.barButtonItemScanSettingsFastFeeding.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFastFeeding, "barButtonItemScanSettingsFastFeeding");
         this.barButtonItemScanSettingsFastFeeding.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFastFeeding.GroupIndex = 223;
         this.barButtonItemScanSettingsFastFeeding.Id = 36;
         this.barButtonItemScanSettingsFastFeeding.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fast_16x16;
         this.barButtonItemScanSettingsFastFeeding.Name = "barButtonItemScanSettingsFastFeeding";
         //
         // barButtonItemScanSettingsSlowFeeding
         //
         this.barButtonItemScanSettingsSlowFeeding.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsSlowFeeding, "barButtonItemScanSettingsSlowFeeding");
         this.barButtonItemScanSettingsSlowFeeding.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsSlowFeeding.GroupIndex = 223;
         this.barButtonItemScanSettingsSlowFeeding.Id = 37;
         this.barButtonItemScanSettingsSlowFeeding.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.slow_16x16;
         this.barButtonItemScanSettingsSlowFeeding.Name = "barButtonItemScanSettingsSlowFeeding";
         //
         // barButtonItemScanSettingsFeedModeUseSoftwareScanButtons
         //
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons, "barButtonItemScanSettingsFeedModeUseSoftwareScanButtons");
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.GroupIndex = 225;
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.Id = 38;
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_16x16;
         this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons.Name = "barButtonItemScanSettingsFeedModeUseSoftwareScanButtons";
         //
         // barButtonItemScanSettingsFeedModeSheetbySheet
         //
         this.barButtonItemScanSettingsFeedModeSheetbySheet.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFeedModeSheetbySheet, "barButtonItemScanSettingsFeedModeSheetbySheet");
         this.barButtonItemScanSettingsFeedModeSheetbySheet.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFeedModeSheetbySheet.GroupIndex = 225;
         this.barButtonItemScanSettingsFeedModeSheetbySheet.Id = 39;
         this.barButtonItemScanSettingsFeedModeSheetbySheet.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.single_sheet_16x16;
         this.barButtonItemScanSettingsFeedModeSheetbySheet.Name = "barButtonItemScanSettingsFeedModeSheetbySheet";
         //
         // barButtonItemScanSettingsFeedModeUseScannerButton
         //
         this.barButtonItemScanSettingsFeedModeUseScannerButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFeedModeUseScannerButton, "barButtonItemScanSettingsFeedModeUseScannerButton");
         this.barButtonItemScanSettingsFeedModeUseScannerButton.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFeedModeUseScannerButton.GroupIndex = 225;
         this.barButtonItemScanSettingsFeedModeUseScannerButton.Id = 40;
         this.barButtonItemScanSettingsFeedModeUseScannerButton.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.scanner_button_16x16;
         this.barButtonItemScanSettingsFeedModeUseScannerButton.Name = "barButtonItemScanSettingsFeedModeUseScannerButton";
         //
         // barButtonItemScanSettingsFeedModeStartWhenFeedingPaper
         //
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper, "barButtonItemScanSettingsFeedModeStartWhenFeedingPaper");
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.GroupIndex = 225;
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.Id = 41;
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.batch_16x16;
         this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper.Name = "barButtonItemScanSettingsFeedModeStartWhenFeedingPaper";
         //
         // barEditItemScanSettingsFeedModeFeedModeTimeOut
         //
         resources.ApplyResources(this.barEditItemScanSettingsFeedModeFeedModeTimeOut, "barEditItemScanSettingsFeedModeFeedModeTimeOut");
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.Edit = this.repositoryItemTextEdit3;
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.Id = 43;
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.time_out_16x16;
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.Name = "barEditItemScanSettingsFeedModeFeedModeTimeOut";
         this.barEditItemScanSettingsFeedModeFeedModeTimeOut.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
         //
         // repositoryItemTextEdit3
         //
         resources.ApplyResources(this.repositoryItemTextEdit3, "repositoryItemTextEdit3");
         this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
         //
         // barButtonItemScanSettingsOneSide
         //
         this.barButtonItemScanSettingsOneSide.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsOneSide, "barButtonItemScanSettingsOneSide");
         this.barButtonItemScanSettingsOneSide.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsOneSide.Enabled = false;
         this.barButtonItemScanSettingsOneSide.GroupIndex = 23;
         this.barButtonItemScanSettingsOneSide.Id = 44;
         this.barButtonItemScanSettingsOneSide.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_16x16;
         this.barButtonItemScanSettingsOneSide.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_32x32;
         this.barButtonItemScanSettingsOneSide.Name = "barButtonItemScanSettingsOneSide";
         //
         // barButtonItemScanSettingsBothSides
         //
         this.barButtonItemScanSettingsBothSides.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBothSides, "barButtonItemScanSettingsBothSides");
         this.barButtonItemScanSettingsBothSides.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBothSides.Enabled = false;
         this.barButtonItemScanSettingsBothSides.GroupIndex = 23;
         this.barButtonItemScanSettingsBothSides.Id = 45;
         this.barButtonItemScanSettingsBothSides.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.duplex_16x16;
         this.barButtonItemScanSettingsBothSides.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.duplex_32x32;
         this.barButtonItemScanSettingsBothSides.Name = "barButtonItemScanSettingsBothSides";
         //
         // barButtonItemScanSettingsAutoDeleteBlankPages
         //
         this.barButtonItemScanSettingsAutoDeleteBlankPages.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.CheckDropDown;
         resources.ApplyResources(this.barButtonItemScanSettingsAutoDeleteBlankPages, "barButtonItemScanSettingsAutoDeleteBlankPages");
         this.barButtonItemScanSettingsAutoDeleteBlankPages.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsAutoDeleteBlankPages.DropDownControl = this.menuVRSScanSettingsDeleteBlank;
         this.barButtonItemScanSettingsAutoDeleteBlankPages.Enabled = false;
         this.barButtonItemScanSettingsAutoDeleteBlankPages.Id = 46;
         this.barButtonItemScanSettingsAutoDeleteBlankPages.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_blank_sides_16x16;
         this.barButtonItemScanSettingsAutoDeleteBlankPages.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_blank_sides_32x32;
         this.barButtonItemScanSettingsAutoDeleteBlankPages.Name = "barButtonItemScanSettingsAutoDeleteBlankPages";
         //
         // menuVRSScanSettingsDeleteBlank
         //
         this.menuVRSScanSettingsDeleteBlank.ItemLinks.Add(this.barStaticItemScanSettingsNoiseLevelLabel, "V");
         this.menuVRSScanSettingsDeleteBlank.ItemLinks.Add(this.barEditItemSliderScanSettingsBlPageContentSensitivity, "0");
         this.menuVRSScanSettingsDeleteBlank.ItemLinks.Add(this.barEditItemSpinScanSettingsBlPageContentSensitivity, "C");
         this.menuVRSScanSettingsDeleteBlank.ItemLinks.Add(this.barButtonItemScanSettingsIgnoreHolePunches, true, "I");
         this.menuVRSScanSettingsDeleteBlank.ItemLinks.Add(this.barCheckItemScanSettingsEnableBleedThroughDetection, "E");
         this.menuVRSScanSettingsDeleteBlank.Name = "menuVRSScanSettingsDeleteBlank";
         this.menuVRSScanSettingsDeleteBlank.Ribbon = this.ribbonControlMain;
         //
         // barStaticItemScanSettingsNoiseLevelLabel
         //
         resources.ApplyResources(this.barStaticItemScanSettingsNoiseLevelLabel, "barStaticItemScanSettingsNoiseLevelLabel");
         this.barStaticItemScanSettingsNoiseLevelLabel.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barStaticItemScanSettingsNoiseLevelLabel.Id = 323;
         this.barStaticItemScanSettingsNoiseLevelLabel.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity5_16x16;
         this.barStaticItemScanSettingsNoiseLevelLabel.Name = "barStaticItemScanSettingsNoiseLevelLabel";
         this.barStaticItemScanSettingsNoiseLevelLabel.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
         //
         // barEditItemSliderScanSettingsBlPageContentSensitivity
         //
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.AutoHideEdit = false;
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.Edit = this.repositoryItemTrackBar13;
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.EditHeight = 22;
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.EditValue = 50;
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.Id = 324;
         this.barEditItemSliderScanSettingsBlPageContentSensitivity.Name = "barEditItemSliderScanSettingsBlPageContentSensitivity";
         //
         // repositoryItemTrackBar13
         //
         this.repositoryItemTrackBar13.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.repositoryItemTrackBar13.Maximum = 100;
         this.repositoryItemTrackBar13.Name = "repositoryItemTrackBar13";
         this.repositoryItemTrackBar13.TickFrequency = 5;
         //
         // barEditItemSpinScanSettingsBlPageContentSensitivity
         //
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.AutoHideEdit = false;
         resources.ApplyResources(this.barEditItemSpinScanSettingsBlPageContentSensitivity, "barEditItemSpinScanSettingsBlPageContentSensitivity");
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.Edit = this.repositoryItemSpinEdit8;
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.EditValue = 50;
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.Id = 325;
         this.barEditItemSpinScanSettingsBlPageContentSensitivity.Name = "barEditItemSpinScanSettingsBlPageContentSensitivity";
         //
         // repositoryItemSpinEdit8
         //
         resources.ApplyResources(this.repositoryItemSpinEdit8, "repositoryItemSpinEdit8");
         this.repositoryItemSpinEdit8.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
         this.repositoryItemSpinEdit8.Mask.EditMask = resources.GetString("repositoryItemSpinEdit8.Mask.EditMask");
         this.repositoryItemSpinEdit8.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit8.Mask.MaskType")));
         this.repositoryItemSpinEdit8.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit8.Mask.ShowPlaceHolders")));
         this.repositoryItemSpinEdit8.MaxLength = 3;
         this.repositoryItemSpinEdit8.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.repositoryItemSpinEdit8.Name = "repositoryItemSpinEdit8";
         //
         // barButtonItemScanSettingsIgnoreHolePunches
         //
         this.barButtonItemScanSettingsIgnoreHolePunches.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsIgnoreHolePunches, "barButtonItemScanSettingsIgnoreHolePunches");
         this.barButtonItemScanSettingsIgnoreHolePunches.CategoryGuid = new System.Guid("036f1e77-9496-44f0-a982-29c864f7bf4b");
         this.barButtonItemScanSettingsIgnoreHolePunches.Id = m_cnEditValueChangedFiringDelay;
         this.barButtonItemScanSettingsIgnoreHolePunches.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.hole_punches_16x16;
         this.barButtonItemScanSettingsIgnoreHolePunches.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.hole_punches_32x32;
         this.barButtonItemScanSettingsIgnoreHolePunches.Name = "barButtonItemScanSettingsIgnoreHolePunches";
         //
         // barCheckItemScanSettingsEnableBleedThroughDetection
         //
         resources.ApplyResources(this.barCheckItemScanSettingsEnableBleedThroughDetection, "barCheckItemScanSettingsEnableBleedThroughDetection");
         this.barCheckItemScanSettingsEnableBleedThroughDetection.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barCheckItemScanSettingsEnableBleedThroughDetection.Id = 407;
         this.barCheckItemScanSettingsEnableBleedThroughDetection.Name = "barCheckItemScanSettingsEnableBleedThroughDetection";
         this.barCheckItemScanSettingsEnableBleedThroughDetection.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
         //
         // barButtonItemScanSettingsBlankSensitivityVeryBlank
         //
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBlankSensitivityVeryBlank, "barButtonItemScanSettingsBlankSensitivityVeryBlank");
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.GroupIndex = 227;
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.Id = 48;
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity1_16x16;
         this.barButtonItemScanSettingsBlankSensitivityVeryBlank.Name = "barButtonItemScanSettingsBlankSensitivityVeryBlank";
         //
         // barButtonItemScanSettingsBlankSensitivityBlank
         //
         this.barButtonItemScanSettingsBlankSensitivityBlank.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBlankSensitivityBlank, "barButtonItemScanSettingsBlankSensitivityBlank");
         this.barButtonItemScanSettingsBlankSensitivityBlank.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBlankSensitivityBlank.GroupIndex = 227;
         this.barButtonItemScanSettingsBlankSensitivityBlank.Id = 49;
         this.barButtonItemScanSettingsBlankSensitivityBlank.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity2_16x16;
         this.barButtonItemScanSettingsBlankSensitivityBlank.Name = "barButtonItemScanSettingsBlankSensitivityBlank";
         //
         // barButtonItemScanSettingsBlankSensitivityNormal
         //
         this.barButtonItemScanSettingsBlankSensitivityNormal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBlankSensitivityNormal, "barButtonItemScanSettingsBlankSensitivityNormal");
         this.barButtonItemScanSettingsBlankSensitivityNormal.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBlankSensitivityNormal.GroupIndex = 227;
         this.barButtonItemScanSettingsBlankSensitivityNormal.Id = 50;
         this.barButtonItemScanSettingsBlankSensitivityNormal.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity3_16x16;
         this.barButtonItemScanSettingsBlankSensitivityNormal.Name = "barButtonItemScanSettingsBlankSensitivityNormal";
         //
         // barButtonItemScanSettingsBlankSensitivityNoisy
         //
         this.barButtonItemScanSettingsBlankSensitivityNoisy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBlankSensitivityNoisy, "barButtonItemScanSettingsBlankSensitivityNoisy");
         this.barButtonItemScanSettingsBlankSensitivityNoisy.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBlankSensitivityNoisy.GroupIndex = 227;
         this.barButtonItemScanSettingsBlankSensitivityNoisy.Id = 51;
         this.barButtonItemScanSettingsBlankSensitivityNoisy.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16;
         this.barButtonItemScanSettingsBlankSensitivityNoisy.Name = "barButtonItemScanSettingsBlankSensitivityNoisy";
         //
         // barButtonItemScanSettingsBlankSensitivityVeryNoisy
         //
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsBlankSensitivityVeryNoisy, "barButtonItemScanSettingsBlankSensitivityVeryNoisy");
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.GroupIndex = 227;
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.Id = 52;
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity5_16x16;
         this.barButtonItemScanSettingsBlankSensitivityVeryNoisy.Name = "barButtonItemScanSettingsBlankSensitivityVeryNoisy";
         //
         // barButtonItemBlankSensitivityOnlyCheckBackSides
         //
         resources.ApplyResources(this.barButtonItemBlankSensitivityOnlyCheckBackSides, "barButtonItemBlankSensitivityOnlyCheckBackSides");
         this.barButtonItemBlankSensitivityOnlyCheckBackSides.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemBlankSensitivityOnlyCheckBackSides.Id = 53;
         this.barButtonItemBlankSensitivityOnlyCheckBackSides.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_16x16;
         this.barButtonItemBlankSensitivityOnlyCheckBackSides.Name = "barButtonItemBlankSensitivityOnlyCheckBackSides";
         //
         // barEditItemScanSettingsPaperSize
         //
         resources.ApplyResources(this.barEditItemScanSettingsPaperSize, "barEditItemScanSettingsPaperSize");
         this.barEditItemScanSettingsPaperSize.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemScanSettingsPaperSize.Edit = this.repositoryItemComboBoxScanSettingsPaperSize;
         this.barEditItemScanSettingsPaperSize.Enabled = false;
         this.barEditItemScanSettingsPaperSize.Id = 55;
         this.barEditItemScanSettingsPaperSize.Name = "barEditItemScanSettingsPaperSize";
         this.barEditItemScanSettingsPaperSize.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
         //
         // repositoryItemComboBoxScanSettingsPaperSize
         //
         resources.ApplyResources(this.repositoryItemComboBoxScanSettingsPaperSize, "repositoryItemComboBoxScanSettingsPaperSize");
         this.repositoryItemComboBoxScanSettingsPaperSize.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxScanSettingsPaperSize.Buttons"))))
         });
         this.repositoryItemComboBoxScanSettingsPaperSize.DropDownRows = 25;
         this.repositoryItemComboBoxScanSettingsPaperSize.Name = "repositoryItemComboBoxScanSettingsPaperSize";
         this.repositoryItemComboBoxScanSettingsPaperSize.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         //
         // barButtonItemScanSettingsPortrait
         //
         this.barButtonItemScanSettingsPortrait.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsPortrait, "barButtonItemScanSettingsPortrait");
         this.barButtonItemScanSettingsPortrait.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsPortrait.Enabled = false;
         this.barButtonItemScanSettingsPortrait.GroupIndex = 24;
         this.barButtonItemScanSettingsPortrait.Id = 56;
         this.barButtonItemScanSettingsPortrait.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.portrait_16x16;
         this.barButtonItemScanSettingsPortrait.Name = "barButtonItemScanSettingsPortrait";
         //
         // barButtonItemScanSettingsLandscape
         //
         this.barButtonItemScanSettingsLandscape.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsLandscape, "barButtonItemScanSettingsLandscape");
         this.barButtonItemScanSettingsLandscape.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsLandscape.Enabled = false;
         this.barButtonItemScanSettingsLandscape.GroupIndex = 24;
         this.barButtonItemScanSettingsLandscape.Id = 57;
         this.barButtonItemScanSettingsLandscape.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.landscape_16x16;
         this.barButtonItemScanSettingsLandscape.Name = "barButtonItemScanSettingsLandscape";
         //
         // barButtonItemScanSettingsLongPaper
         //
         this.barButtonItemScanSettingsLongPaper.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsLongPaper, "barButtonItemScanSettingsLongPaper");
         this.barButtonItemScanSettingsLongPaper.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsLongPaper.Enabled = false;
         this.barButtonItemScanSettingsLongPaper.GroupIndex = 24;
         this.barButtonItemScanSettingsLongPaper.Id = 58;
         this.barButtonItemScanSettingsLongPaper.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.long_paper_16x16;
         this.barButtonItemScanSettingsLongPaper.Name = "barButtonItemScanSettingsLongPaper";
         //
         // barButtonItemScanSettingsAutoRotate
         //
         this.barButtonItemScanSettingsAutoRotate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsAutoRotate, "barButtonItemScanSettingsAutoRotate");
         this.barButtonItemScanSettingsAutoRotate.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsAutoRotate.Enabled = false;
         this.barButtonItemScanSettingsAutoRotate.Id = 65;
         this.barButtonItemScanSettingsAutoRotate.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.auto_rotate_16x16;
         this.barButtonItemScanSettingsAutoRotate.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.auto_rotate_32x32;
         this.barButtonItemScanSettingsAutoRotate.Name = "barButtonItemScanSettingsAutoRotate";
         this.barButtonItemScanSettingsAutoRotate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
         //
         // barButtonItemVRSScanMergeSides
         //
         this.barButtonItemVRSScanMergeSides.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemVRSScanMergeSides, "barButtonItemVRSScanMergeSides");
         this.barButtonItemVRSScanMergeSides.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemVRSScanMergeSides.Enabled = false;
         this.barButtonItemVRSScanMergeSides.Id = 67;
         this.barButtonItemVRSScanMergeSides.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.merge_32x32;
         this.barButtonItemVRSScanMergeSides.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.merge_32x32;
         this.barButtonItemVRSScanMergeSides.Name = "barButtonItemVRSScanMergeSides";
         this.barButtonItemVRSScanMergeSides.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
         //
         // barButtonItemScanSettingsEdgeFill
         //
         this.barButtonItemScanSettingsEdgeFill.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
         resources.ApplyResources(this.barButtonItemScanSettingsEdgeFill, "barButtonItemScanSettingsEdgeFill");
         this.barButtonItemScanSettingsEdgeFill.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsEdgeFill.Enabled = false;
         this.barButtonItemScanSettingsEdgeFill.Id = 68;
         this.barButtonItemScanSettingsEdgeFill.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.edgefill_32x32;
         this.barButtonItemScanSettingsEdgeFill.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.edgefill_32x32;
         this.barButtonItemScanSettingsEdgeFill.Name = "barButtonItemScanSettingsEdgeFill";
         this.barButtonItemScanSettingsEdgeFill.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
         //
         // barButtonItemScanSettingsSelectScanner
         //
         resources.ApplyResources(this.barButtonItemScanSettingsSelectScanner, "barButtonItemScanSettingsSelectScanner");
         this.barButtonItemScanSettingsSelectScanner.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsSelectScanner.Enabled = false;
         this.barButtonItemScanSettingsSelectScanner.Id = 66;
         this.barButtonItemScanSettingsSelectScanner.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_16x16;
         this.barButtonItemScanSettingsSelectScanner.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_32x32;
         this.barButtonItemScanSettingsSelectScanner.Name = "barButtonItemScanSettingsSelectScanner";
         //
         // barEditItemScanSettingsSleepModeTimeOut
         //
         resources.ApplyResources(this.barEditItemScanSettingsSleepModeTimeOut, "barEditItemScanSettingsSleepModeTimeOut");
         this.barEditItemScanSettingsSleepModeTimeOut.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barEditItemScanSettingsSleepModeTimeOut.Edit = this.repositoryItemTextEdit4;
         this.barEditItemScanSettingsSleepModeTimeOut.Id = 70;
         this.barEditItemScanSettingsSleepModeTimeOut.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.time_out_16x16;
         this.barEditItemScanSettingsSleepModeTimeOut.Name = "barEditItemScanSettingsSleepModeTimeOut";
         this.barEditItemScanSettingsSleepModeTimeOut.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
         //
         // repositoryItemTextEdit4
         //
         resources.ApplyResources(this.repositoryItemTextEdit4, "repositoryItemTextEdit4");
         this.repositoryItemTextEdit4.Name = "repositoryItemTextEdit4";
         //
         // barButtonItemScanSettingsCleanImprinter
         //
         resources.ApplyResources(this.barButtonItemScanSettingsCleanImprinter, "barButtonItemScanSettingsCleanImprinter");
         this.barButtonItemScanSettingsCleanImprinter.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsCleanImprinter.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.cleaner_16x16;
         this.barButtonItemScanSettingsCleanImprinter.Id = 71;
         this.barButtonItemScanSettingsCleanImprinter.Name = "barButtonItemScanSettingsCleanImprinter";
         //
         // barButtonItemScanSettingsCalibrateScanner
         //
         resources.ApplyResources(this.barButtonItemScanSettingsCalibrateScanner, "barButtonItemScanSettingsCalibrateScanner");
         this.barButtonItemScanSettingsCalibrateScanner.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
         this.barButtonItemScanSettingsCalibrateScanner.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.calibrate_16x16;
         this.barButtonItemScanSettingsCalibrateScanner.Id = 72;
      }
   }
}
