using DevExpress.XtraBars.Ribbon;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using System.Windows.Forms;

namespace Galtarix.Eclipse.MainForm
{
	public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
	{
		private void InitializeComponentPart6()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			resources.ApplyResources(barButtonItemMasterImageSaveMode, "barButtonItemMasterImageSaveMode");
			barButtonItemMasterImageSaveMode.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemMasterImageSaveMode.GroupIndex = 71;
			barButtonItemMasterImageSaveMode.Id = 121;
			barButtonItemMasterImageSaveMode.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.save_16x16;
			barButtonItemMasterImageSaveMode.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.save_32x32;
			barButtonItemMasterImageSaveMode.Name = "barButtonItemMasterImageSaveMode";
			//
			// barSubItemMasterImageColorMode
			// 
			resources.ApplyResources(barSubItemMasterImageColorMode, "barSubItemMasterImageColorMode");
			barSubItemMasterImageColorMode.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemMasterImageColorMode.Enabled = false;
			barSubItemMasterImageColorMode.Id = 123;
			barSubItemMasterImageColorMode.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_16x16;
			barSubItemMasterImageColorMode.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_32x32;
			barSubItemMasterImageColorMode.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
				new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip
				, barButtonItemMasterImageColorModeOff, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "O", ""),
				new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, barButtonItemMasterImageColorModeGrayscale, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "G", ""),
				new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, barButtonItemMasterImageColorModeColor, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "C", "") });
			barSubItemMasterImageColorMode.Name = "barSubItemMasterImageColorMode";
			// 
			// barButtonItemMasterImageColorModeOff
			// 
			barButtonItemMasterImageColorModeOff.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemMasterImageColorModeOff, "barButtonItemMasterImageColorModeOff");
			barButtonItemMasterImageColorModeOff.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemMasterImageColorModeOff.GroupIndex = 621;
			barButtonItemMasterImageColorModeOff.Id = 326;
			barButtonItemMasterImageColorModeOff.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.raw_off_16x16;
			barButtonItemMasterImageColorModeOff.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.raw_off_32x32;
			barButtonItemMasterImageColorModeOff.Name = "barButtonItemMasterImageColorModeOff";
			// 
			// barButtonItemMasterImageColorModeGrayscale
			// 
			barButtonItemMasterImageColorModeGrayscale.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemMasterImageColorModeGrayscale, "barButtonItemMasterImageColorModeGrayscale");
			barButtonItemMasterImageColorModeGrayscale.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemMasterImageColorModeGrayscale.GroupIndex = 621;
			barButtonItemMasterImageColorModeGrayscale.Id = 125;
			barButtonItemMasterImageColorModeGrayscale.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_gray_16x16;
			barButtonItemMasterImageColorModeGrayscale.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_gray_32x32;
			barButtonItemMasterImageColorModeGrayscale.Name = "barButtonItemMasterImageColorModeGrayscale";
			// 
			// barButtonItemMasterImageColorModeColor
			// 
			barButtonItemMasterImageColorModeColor.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemMasterImageColorModeColor, "barButtonItemMasterImageColorModeColor");
			barButtonItemMasterImageColorModeColor.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemMasterImageColorModeColor.Down = true;
			barButtonItemMasterImageColorModeColor.GroupIndex = 621;
			barButtonItemMasterImageColorModeColor.Id = 124;
			barButtonItemMasterImageColorModeColor.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_16x16;
			barButtonItemMasterImageColorModeColor.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_32x32;
			barButtonItemMasterImageColorModeColor.Name = "barButtonItemMasterImageColorModeColor";
			// 
			// barSubItemDocumentSeparationBlankSheetSettings2
			// 
			barSubItemDocumentSeparationBlankSheetSettings2.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(barSubItemDocumentSeparationBlankSheetSettings2, "barSubItemDocumentSeparationBlankSheetSettings2");
			barSubItemDocumentSeparationBlankSheetSettings2.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemDocumentSeparationBlankSheetSettings2.DropDownControl = menuDocumentSeparationBlankSheet;
			barSubItemDocumentSeparationBlankSheetSettings2.Id = 128;
			barSubItemDocumentSeparationBlankSheetSettings2.Name = "barSubItemDocumentSeparationBlankSheetSettings2";
			// 
			// menuDocumentSeparationBlankSheet
			// 
			menuDocumentSeparationBlankSheet.ItemLinks.Add(barStaticItemScanSettingsNoiseLevelLabel, "V");
			menuDocumentSeparationBlankSheet.ItemLinks.Add(barEditItemSliderScanSettingsBlPageContentSensitivity, "0");
			menuDocumentSeparationBlankSheet.ItemLinks.Add(barEditItemSpinScanSettingsBlPageContentSensitivity, "C");
			menuDocumentSeparationBlankSheet.Name = "menuDocumentSeparationBlankSheet";
			menuDocumentSeparationBlankSheet.Ribbon = ribbonControlMain;
			// 
			// barSubItemDocumentSeparationBlankSensitivity
			// 
			resources.ApplyResources(barSubItemDocumentSeparationBlankSensitivity, "barSubItemDocumentSeparationBlankSensitivity");
			barSubItemDocumentSeparationBlankSensitivity.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemDocumentSeparationBlankSensitivity.Id = 129;
			barSubItemDocumentSeparationBlankSensitivity.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationBlankSensitivityVeryBlank),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationBlankSensitivityBlank),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationBlankSensitivityNormal),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationBlankSensitivityNoisy),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationBlankSensitivityVeryNoisy) });
			barSubItemDocumentSeparationBlankSensitivity.Name = "barSubItemDocumentSeparationBlankSensitivity";
			// 
			// barButtonItemDocumentSeparationBlankSensitivityVeryBlank
			// 
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBlankSensitivityVeryBlank, "barButtonItemDocumentSeparationBlankSensitivityVeryBlank");
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.GroupIndex = 727;
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.Id = 208;
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity1_16x16;
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity1_32x32;
			barButtonItemDocumentSeparationBlankSensitivityVeryBlank.Name = "barButtonItemDocumentSeparationBlankSensitivityVeryBlank";
			// 
			// barButtonItemDocumentSeparationBlankSensitivityBlank
			// 
			barButtonItemDocumentSeparationBlankSensitivityBlank.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBlankSensitivityBlank, "barButtonItemDocumentSeparationBlankSensitivityBlank");
			barButtonItemDocumentSeparationBlankSensitivityBlank.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBlankSensitivityBlank.GroupIndex = 727;
			barButtonItemDocumentSeparationBlankSensitivityBlank.Id = 209;
			barButtonItemDocumentSeparationBlankSensitivityBlank.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity2_16x16;
			barButtonItemDocumentSeparationBlankSensitivityBlank.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity2_32x32;
			barButtonItemDocumentSeparationBlankSensitivityBlank.Name = "barButtonItemDocumentSeparationBlankSensitivityBlank";
			// 
			// barButtonItemDocumentSeparationBlankSensitivityNormal
			// 
			barButtonItemDocumentSeparationBlankSensitivityNormal.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBlankSensitivityNormal, "barButtonItemDocumentSeparationBlankSensitivityNormal");
			barButtonItemDocumentSeparationBlankSensitivityNormal.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBlankSensitivityNormal.Down = true;
			barButtonItemDocumentSeparationBlankSensitivityNormal.GroupIndex = 727;
			barButtonItemDocumentSeparationBlankSensitivityNormal.Id = 210;
			barButtonItemDocumentSeparationBlankSensitivityNormal.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity3_16x16;
			barButtonItemDocumentSeparationBlankSensitivityNormal.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity3_32x32;
			barButtonItemDocumentSeparationBlankSensitivityNormal.Name = "barButtonItemDocumentSeparationBlankSensitivityNormal";
			// 
			// barButtonItemDocumentSeparationBlankSensitivityNoisy
			// 
			barButtonItemDocumentSeparationBlankSensitivityNoisy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBlankSensitivityNoisy, "barButtonItemDocumentSeparationBlankSensitivityNoisy");
			barButtonItemDocumentSeparationBlankSensitivityNoisy.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBlankSensitivityNoisy.GroupIndex = 727;
			barButtonItemDocumentSeparationBlankSensitivityNoisy.Id = 211;
			barButtonItemDocumentSeparationBlankSensitivityNoisy.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16;
			barButtonItemDocumentSeparationBlankSensitivityNoisy.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16;
			barButtonItemDocumentSeparationBlankSensitivityNoisy.Name = "barButtonItemDocumentSeparationBlankSensitivityNoisy";
			// 
			// barButtonItemDocumentSeparationBlankSensitivityVeryNoisy
			// 
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBlankSensitivityVeryNoisy, "barButtonItemDocumentSeparationBlankSensitivityVeryNoisy");
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.GroupIndex = 727;
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.Id = 212;
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity5_16x16;
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity5_32x32;
			barButtonItemDocumentSeparationBlankSensitivityVeryNoisy.Name = "barButtonItemDocumentSeparationBlankSensitivityVeryNoisy";
			// 
			// barButtonItemDocumentSeparationEveryNSheets
			// 
			barButtonItemDocumentSeparationEveryNSheets.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationEveryNSheets, "barButtonItemDocumentSeparationEveryNSheets");
			barButtonItemDocumentSeparationEveryNSheets.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationEveryNSheets.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barButtonItemDocumentSeparationEveryNSheets.Id = 130;
			barButtonItemDocumentSeparationEveryNSheets.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.page_count_separation_16x16;
			barButtonItemDocumentSeparationEveryNSheets.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.page_count_separation_32x32;
			barButtonItemDocumentSeparationEveryNSheets.Name = "barButtonItemDocumentSeparationEveryNSheets";
			// 
			// barEditItemDocumentSeparationSheetCount
			// 
			barEditItemDocumentSeparationSheetCount.AutoHideEdit = false;
			resources.ApplyResources(barEditItemDocumentSeparationSheetCount, "barEditItemDocumentSeparationSheetCount");
			barEditItemDocumentSeparationSheetCount.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemDocumentSeparationSheetCount.Edit = repositoryItemTextEdit10;
			barEditItemDocumentSeparationSheetCount.EditValue = 1;
			barEditItemDocumentSeparationSheetCount.Id = 131;
			barEditItemDocumentSeparationSheetCount.Name = "barEditItemDocumentSeparationSheetCount";
			// 
			// repositoryItemTextEdit10
			// 
			resources.ApplyResources(repositoryItemTextEdit10, "repositoryItemTextEdit10");
			repositoryItemTextEdit10.Mask.EditMask = resources.GetString("repositoryItemTextEdit10.Mask.EditMask");
			repositoryItemTextEdit10.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("repositoryItemTextEdit10.Mask.MaskType");
			repositoryItemTextEdit10.Mask.ShowPlaceHolders = (bool)resources.GetObject("repositoryItemTextEdit10.Mask.ShowPlaceHolders");
			repositoryItemTextEdit10.Name = "repositoryItemTextEdit10";
			// 
			// barSubItemDocumentSeparationPatchCodeSettings
			// 
			resources.ApplyResources(barSubItemDocumentSeparationPatchCodeSettings, "barSubItemDocumentSeparationPatchCodeSettings");
			barSubItemDocumentSeparationPatchCodeSettings.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemDocumentSeparationPatchCodeSettings.Id = 132;
			barSubItemDocumentSeparationPatchCodeSettings.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			 new DevExpress.XtraBars.LinkPersistInfo(barCheckItemDocumentSeparationDeletePatchCodeSeparator),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationPatchII),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationPatchIII),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemDocumentSeparationPatchT) });
			barSubItemDocumentSeparationPatchCodeSettings.Name = "barSubItemDocumentSeparationPatchCodeSettings";
			barSubItemDocumentSeparationPatchCodeSettings.Popup += new System.EventHandler(barSubItemDocumentSeparationPatchCodeSettings_Popup);
			// 
			// barCheckItemDocumentSeparationDeletePatchCodeSeparator
			// 
			resources.ApplyResources(barCheckItemDocumentSeparationDeletePatchCodeSeparator, "barCheckItemDocumentSeparationDeletePatchCodeSeparator");
			barCheckItemDocumentSeparationDeletePatchCodeSeparator.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barCheckItemDocumentSeparationDeletePatchCodeSeparator.Id = 508;
			barCheckItemDocumentSeparationDeletePatchCodeSeparator.Name = "barCheckItemDocumentSeparationDeletePatchCodeSeparator";
			// 
			// barButtonItemDocumentSeparationPatchII
			// 
			barButtonItemDocumentSeparationPatchII.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationPatchII, "barButtonItemDocumentSeparationPatchII");
			barButtonItemDocumentSeparationPatchII.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationPatchII.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barButtonItemDocumentSeparationPatchII.Id = 213;
			barButtonItemDocumentSeparationPatchII.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_ii_16x16;
			barButtonItemDocumentSeparationPatchII.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_ii_32x32;
			barButtonItemDocumentSeparationPatchII.Name = "barButtonItemDocumentSeparationPatchII";
			// 
			// barButtonItemDocumentSeparationPatchIII
			// 
			barButtonItemDocumentSeparationPatchIII.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationPatchIII, "barButtonItemDocumentSeparationPatchIII");
			barButtonItemDocumentSeparationPatchIII.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationPatchIII.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barButtonItemDocumentSeparationPatchIII.Id = 215;
			barButtonItemDocumentSeparationPatchIII.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_iii_16x16;
			barButtonItemDocumentSeparationPatchIII.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_iii_32x32;
			barButtonItemDocumentSeparationPatchIII.Name = "barButtonItemDocumentSeparationPatchIII";
			// 
			// barButtonItemDocumentSeparationPatchT
			// 
			barButtonItemDocumentSeparationPatchT.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationPatchT, "barButtonItemDocumentSeparationPatchT");
			barButtonItemDocumentSeparationPatchT.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationPatchT.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barButtonItemDocumentSeparationPatchT.Id = 214;
			barButtonItemDocumentSeparationPatchT.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_t_16x16;
			barButtonItemDocumentSeparationPatchT.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_t_32x32;
			barButtonItemDocumentSeparationPatchT.Name = "barButtonItemDocumentSeparationPatchT";
			// 
			// barButtonItemDocumentSeparationBarCode
			// 
			barButtonItemDocumentSeparationBarCode.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemDocumentSeparationBarCode, "barButtonItemDocumentSeparationBarCode");
			barButtonItemDocumentSeparationBarCode.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemDocumentSeparationBarCode.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
			barButtonItemDocumentSeparationBarCode.Id = 133;
			barButtonItemDocumentSeparationBarCode.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.bar_code_16x16;
			barButtonItemDocumentSeparationBarCode.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.bar_code_32x32;
			barButtonItemDocumentSeparationBarCode.Name = "barButtonItemDocumentSeparationBarCode";
			// 
			// barButtonItemJobSettingsIndexFieldX
			// 
			barButtonItemJobSettingsIndexFieldX.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemJobSettingsIndexFieldX, "barButtonItemJobSettingsIndexFieldX");
			barButtonItemJobSettingsIndexFieldX.GroupIndex = 721;
			barButtonItemJobSettingsIndexFieldX.Id = 135;
			barButtonItemJobSettingsIndexFieldX.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.index_16x16;
			barButtonItemJobSettingsIndexFieldX.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.index_32x32;
			barButtonItemJobSettingsIndexFieldX.Name = "barButtonItemJobSettingsIndexFieldX";
			barButtonItemJobSettingsIndexFieldX.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			// 
			// barButtonItemImprinting
			// 
			barButtonItemImprinting.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(barButtonItemImprinting, "barButtonItemImprinting");
			barButtonItemImprinting.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprinting.DropDownControl = menuJobSetupImprinter;
			barButtonItemImprinting.Enabled = false;
			barButtonItemImprinting.Id = 140;
			barButtonItemImprinting.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_16x16;
			barButtonItemImprinting.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_32x32;
			barButtonItemImprinting.Name = "barButtonItemImprinting";
			barButtonItemImprinting.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			// 
			// menuJobSetupImprinter
			// 
			menuJobSetupImprinter.ItemLinks.Add(barEditItemImprintingOffset, "V");
			menuJobSetupImprinter.ItemLinks.Add(barSubItemImprintingTextOrientation, "T");
			menuJobSetupImprinter.ItemLinks.Add(barButtonItemImprintingBold, "B");
			menuJobSetupImprinter.Name = "menuJobSetupImprinter";
			menuJobSetupImprinter.Ribbon = ribbonControlMain;
			// 
			// barEditItemImprintingOffset
			// 
			resources.ApplyResources(barEditItemImprintingOffset, "barEditItemImprintingOffset");
			barEditItemImprintingOffset.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barEditItemImprintingOffset.Edit = repositoryItemComboBoxImprintingOffset;
			barEditItemImprintingOffset.Id = 146;
			barEditItemImprintingOffset.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.top_offset_16x16;
			barEditItemImprintingOffset.Name = "barEditItemImprintingOffset";
			barEditItemImprintingOffset.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			// 
			// repositoryItemComboBoxImprintingOffset
			// 
			resources.ApplyResources(repositoryItemComboBoxImprintingOffset, "repositoryItemComboBoxImprintingOffset");
			repositoryItemComboBoxImprintingOffset.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemComboBoxImprintingOffset.Buttons"))});
			repositoryItemComboBoxImprintingOffset.DropDownRows = 25;
			repositoryItemComboBoxImprintingOffset.Items.AddRange(new object[] {
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items1"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items2"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items3"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items4"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items5"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items6"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items7"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items8"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items9"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items10"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items11"),
			resources.GetString("repositoryItemComboBoxImprintingOffset.Items12")});
			repositoryItemComboBoxImprintingOffset.Name = "repositoryItemComboBoxImprintingOffset";
			repositoryItemComboBoxImprintingOffset.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			// 
			// barSubItemImprintingTextOrientation
			// 
			resources.ApplyResources(barSubItemImprintingTextOrientation, "barSubItemImprintingTextOrientation");
			barSubItemImprintingTextOrientation.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemImprintingTextOrientation.Id = 142;
			barSubItemImprintingTextOrientation.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_horizontal_up_16x16;
			barSubItemImprintingTextOrientation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingUp),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingDown),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingRight),
			 new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingLeft) });
			barSubItemImprintingTextOrientation.Name = "barSubItemImprintingTextOrientation";
			// 
			// barButtonItemImprintingUp
			// 
			barButtonItemImprintingUp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingUp, "barButtonItemImprintingUp");
			barButtonItemImprintingUp.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingUp.GroupIndex = 722;
			barButtonItemImprintingUp.Id = 148;
			barButtonItemImprintingUp.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_up_16x16;
			barButtonItemImprintingUp.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_up_32x32;
			barButtonItemImprintingUp.Name = "barButtonItemImprintingUp";
			// 
			// barButtonItemImprintingDown
			// 
			barButtonItemImprintingDown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingDown, "barButtonItemImprintingDown");
			barButtonItemImprintingDown.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingDown.GroupIndex = 722;
			barButtonItemImprintingDown.Id = 149;
			barButtonItemImprintingDown.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_down_16x16;
			barButtonItemImprintingDown.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_down_32x32;
			barButtonItemImprintingDown.Name = "barButtonItemImprintingDown";
			// 
			// barButtonItemImprintingRight
			// 
			barButtonItemImprintingRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingRight, "barButtonItemImprintingRight");
			barButtonItemImprintingRight.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingRight.GroupIndex = 722;
			barButtonItemImprintingRight.Id = 150;
			barButtonItemImprintingRight.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_right_16x16;
			barButtonItemImprintingRight.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_right_32x32;
			barButtonItemImprintingRight.Name = "barButtonItemImprintingRight";
			// 
			// barButtonItemImprintingLeft
			// 
			barButtonItemImprintingLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingLeft, "barButtonItemImprintingLeft");
			barButtonItemImprintingLeft.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingLeft.GroupIndex = 722;
			barButtonItemImprintingLeft.Id = 151;
			barButtonItemImprintingLeft.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_left_16x16;
			barButtonItemImprintingLeft.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_left_32x32;
			barButtonItemImprintingLeft.Name = "barButtonItemImprintingLeft";
			// 
			// barButtonItemImprintingBold
			// 
			resources.ApplyResources(barButtonItemImprintingBold, "barButtonItemImprintingBold");
			barButtonItemImprintingBold.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingBold.Id = 143;
			barButtonItemImprintingBold.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_bold_16x16;
			barButtonItemImprintingBold.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.imprinter_bold_32x32;
			barButtonItemImprintingBold.Name = "barButtonItemImprintingBold";
			// 
			// barButtonItemImprintingAnnotation
			// 
			barButtonItemImprintingAnnotation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			resources.ApplyResources(barButtonItemImprintingAnnotation, "barButtonItemImprintingAnnotation");
			barButtonItemImprintingAnnotation.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotation.DropDownControl = menuJobSetupAnnotation;
			barButtonItemImprintingAnnotation.Enabled = false;
			barButtonItemImprintingAnnotation.Id = 141;
			barButtonItemImprintingAnnotation.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_16x16;
			barButtonItemImprintingAnnotation.ImageOptions.LargeImage = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_32x32;
			barButtonItemImprintingAnnotation.Name = "barButtonItemImprintingAnnotation";
			barButtonItemImprintingAnnotation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
			// 
			// menuJobSetupAnnotation
			// 
			menuJobSetupAnnotation.ItemLinks.Add(barEditItemSpinAnnotationVerticalOffset, "V");
			menuJobSetupAnnotation.ItemLinks.Add(barEditItemSpinAnnotationLeftOffset, "L");
			menuJobSetupAnnotation.ItemLinks.Add(barSubItemImprintingAnnotationTextOrientation, "T");
			menuJobSetupAnnotation.ItemLinks.Add(barSubItemImprintingAnnotationBackground, "B");
			menuJobSetupAnnotation.ItemLinks.Add(barSubItemImprintingAnnotationFontType, "F");
			menuJobSetupAnnotation.ItemLinks.Add(barEditItemImprintingAnnotationFontSize, "AN");
			menuJobSetupAnnotation.ItemLinks.Add(barEditItemImprintingAnnotationFontResolution, "AO");
			menuJobSetupAnnotation.Name = "menuJobSetupAnnotation";
			menuJobSetupAnnotation.Ribbon = ribbonControlMain;
			// 
			// barEditItemSpinAnnotationVerticalOffset
			// 
			resources.ApplyResources(barEditItemSpinAnnotationVerticalOffset, "barEditItemSpinAnnotationVerticalOffset");
			barEditItemSpinAnnotationVerticalOffset.Edit = repositoryItemSpinEdit23;
			barEditItemSpinAnnotationVerticalOffset.Id = 450;
			barEditItemSpinAnnotationVerticalOffset.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.top_offset_16x16;
			barEditItemSpinAnnotationVerticalOffset.Name = "barEditItemSpinAnnotationVerticalOffset";
			barEditItemSpinAnnotationVerticalOffset.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			// 
			// repositoryItemSpinEdit23
			// 
			resources.ApplyResources(repositoryItemSpinEdit23, "repositoryItemSpinEdit23");
			repositoryItemSpinEdit23.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			repositoryItemSpinEdit23.Name = "repositoryItemSpinEdit23";
			// 
			// barEditItemSpinAnnotationLeftOffset
			// 
			resources.ApplyResources(barEditItemSpinAnnotationLeftOffset, "barEditItemSpinAnnotationLeftOffset");
			barEditItemSpinAnnotationLeftOffset.Edit = repositoryItemSpinEdit22;
			barEditItemSpinAnnotationLeftOffset.Id = 449;
			barEditItemSpinAnnotationLeftOffset.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.left_offset_16x16;
			barEditItemSpinAnnotationLeftOffset.Name = "barEditItemSpinAnnotationLeftOffset";
			barEditItemSpinAnnotationLeftOffset.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
			// 
			// repositoryItemSpinEdit22
			// 
			resources.ApplyResources(repositoryItemSpinEdit22, "repositoryItemSpinEdit22");
			repositoryItemSpinEdit22.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			repositoryItemSpinEdit22.Name = "repositoryItemSpinEdit22";
			// 
			// barSubItemImprintingAnnotationTextOrientation
			// 
			resources.ApplyResources(barSubItemImprintingAnnotationTextOrientation, "barSubItemImprintingAnnotationTextOrientation");
			barSubItemImprintingAnnotationTextOrientation.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemImprintingAnnotationTextOrientation.Id = 159;
			barSubItemImprintingAnnotationTextOrientation.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_up_16x16;
			barSubItemImprintingAnnotationTextOrientation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationHorizontalUp),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationHorizontalDown),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationHorizontalLeft),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationHorizontalRight),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationVerticalUp),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationVerticalDown),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationVerticalLeft),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationVerticalRight)});
			barSubItemImprintingAnnotationTextOrientation.Name = "barSubItemImprintingAnnotationTextOrientation";
			// 
			// barButtonItemImprintingAnnotationHorizontalUp
			// 
			barButtonItemImprintingAnnotationHorizontalUp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationHorizontalUp, "barButtonItemImprintingAnnotationHorizontalUp");
			barButtonItemImprintingAnnotationHorizontalUp.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationHorizontalUp.GroupIndex = 723;
			barButtonItemImprintingAnnotationHorizontalUp.Id = 162;
			barButtonItemImprintingAnnotationHorizontalUp.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_horizontal_up_16x16;
			barButtonItemImprintingAnnotationHorizontalUp.Name = "barButtonItemImprintingAnnotationHorizontalUp";
			// 
			// barButtonItemImprintingAnnotationHorizontalDown
			// 
			barButtonItemImprintingAnnotationHorizontalDown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationHorizontalDown, "barButtonItemImprintingAnnotationHorizontalDown");
			barButtonItemImprintingAnnotationHorizontalDown.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationHorizontalDown.GroupIndex = 723;
			barButtonItemImprintingAnnotationHorizontalDown.Id = 163;
			barButtonItemImprintingAnnotationHorizontalDown.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_horizontal_down_16x16;
			barButtonItemImprintingAnnotationHorizontalDown.Name = "barButtonItemImprintingAnnotationHorizontalDown";
			// 
			// barButtonItemImprintingAnnotationHorizontalLeft
			// 
			barButtonItemImprintingAnnotationHorizontalLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationHorizontalLeft, "barButtonItemImprintingAnnotationHorizontalLeft");
			barButtonItemImprintingAnnotationHorizontalLeft.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationHorizontalLeft.GroupIndex = 723;
			barButtonItemImprintingAnnotationHorizontalLeft.Id = 164;
			barButtonItemImprintingAnnotationHorizontalLeft.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_horizontal_left_16x16;
			barButtonItemImprintingAnnotationHorizontalLeft.Name = "barButtonItemImprintingAnnotationHorizontalLeft";
			// 
			// barButtonItemImprintingAnnotationHorizontalRight
			// 
			barButtonItemImprintingAnnotationHorizontalRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationHorizontalRight, "barButtonItemImprintingAnnotationHorizontalRight");
			barButtonItemImprintingAnnotationHorizontalRight.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationHorizontalRight.GroupIndex = 723;
			barButtonItemImprintingAnnotationHorizontalRight.Id = 165;
			barButtonItemImprintingAnnotationHorizontalRight.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_horizontal_right_16x16;
			barButtonItemImprintingAnnotationHorizontalRight.Name = "barButtonItemImprintingAnnotationHorizontalRight";
			// 
			// barButtonItemImprintingAnnotationVerticalUp
			// 
			barButtonItemImprintingAnnotationVerticalUp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationVerticalUp, "barButtonItemImprintingAnnotationVerticalUp");
			barButtonItemImprintingAnnotationVerticalUp.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationVerticalUp.Down = true;
			barButtonItemImprintingAnnotationVerticalUp.GroupIndex = 723;
			barButtonItemImprintingAnnotationVerticalUp.Id = 166;
			barButtonItemImprintingAnnotationVerticalUp.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_up_16x16;
			barButtonItemImprintingAnnotationVerticalUp.Name = "barButtonItemImprintingAnnotationVerticalUp";
			// 
			// barButtonItemImprintingAnnotationVerticalDown
			// 
			barButtonItemImprintingAnnotationVerticalDown.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationVerticalDown, "barButtonItemImprintingAnnotationVerticalDown");
			barButtonItemImprintingAnnotationVerticalDown.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationVerticalDown.GroupIndex = 723;
			barButtonItemImprintingAnnotationVerticalDown.Id = 167;
			barButtonItemImprintingAnnotationVerticalDown.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_down_16x16;
			barButtonItemImprintingAnnotationVerticalDown.Name = "barButtonItemImprintingAnnotationVerticalDown";
			// 
			// barButtonItemImprintingAnnotationVerticalLeft
			// 
			barButtonItemImprintingAnnotationVerticalLeft.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationVerticalLeft, "barButtonItemImprintingAnnotationVerticalLeft");
			barButtonItemImprintingAnnotationVerticalLeft.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationVerticalLeft.GroupIndex = 723;
			barButtonItemImprintingAnnotationVerticalLeft.Id = 168;
			barButtonItemImprintingAnnotationVerticalLeft.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_left_16x16;
			barButtonItemImprintingAnnotationVerticalLeft.Name = "barButtonItemImprintingAnnotationVerticalLeft";
			// 
			// barButtonItemImprintingAnnotationVerticalRight
			// 
			barButtonItemImprintingAnnotationVerticalRight.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationVerticalRight, "barButtonItemImprintingAnnotationVerticalRight");
			barButtonItemImprintingAnnotationVerticalRight.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationVerticalRight.GroupIndex = 723;
			barButtonItemImprintingAnnotationVerticalRight.Id = 169;
			barButtonItemImprintingAnnotationVerticalRight.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotate_vertical_right_16x16;
			barButtonItemImprintingAnnotationVerticalRight.Name = "barButtonItemImprintingAnnotationVerticalRight";
			// 
			// barSubItemImprintingAnnotationBackground
			// 
			resources.ApplyResources(barSubItemImprintingAnnotationBackground, "barSubItemImprintingAnnotationBackground");
			barSubItemImprintingAnnotationBackground.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barSubItemImprintingAnnotationBackground.Id = 160;
			barSubItemImprintingAnnotationBackground.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotation_background_white_16x16;
			barSubItemImprintingAnnotationBackground.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationWhite),
			new DevExpress.XtraBars.LinkPersistInfo(barButtonItemImprintingAnnotationTransparent)});
			barSubItemImprintingAnnotationBackground.Name = "barSubItemImprintingAnnotationBackground";
			// 
			// barButtonItemImprintingAnnotationWhite
			// 
			barButtonItemImprintingAnnotationWhite.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			resources.ApplyResources(barButtonItemImprintingAnnotationWhite, "barButtonItemImprintingAnnotationWhite");
			barButtonItemImprintingAnnotationWhite.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
			barButtonItemImprintingAnnotationWhite.Down = true;
			barButtonItemImprintingAnnotationWhite.GroupIndex = 724;
			barButtonItemImprintingAnnotationWhite.Id = 170;
			barButtonItemImprintingAnnotationWhite.ImageOptions.Image = (System.Drawing.Image)global::Galtarix.Eclipse.MainForm.Properties.Resources.annotation_background_white_16x16;
			barButtonItemImprintingAnnotationWhite.Name = "barButtonItemImprintingAnnotationWhite";
			// 
			// barButtonItemImprintingAnnotationTransparent
			// 
			barButtonItemImprintingAnnotationTransparent.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
		}
	}
}
