/*
 * Sets up ribbon bar items for the main form: localized text from resources, ids, icons, check and
 * drop-down styles, key-tipped menu links and attached repository editors.
 */
namespace Galtarix.Eclipse.MainForm
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Drawing.Imaging;
  using System.Windows.Forms;

  using DevExpress.XtraBars;
  using DevExpress.XtraBars.Ribbon;
  using DevExpress.XtraEditors.Controls;
  using DevExpress.XtraEditors.Repository;

  using Galtarix.Eclipse.MainForm.Properties;

  public partial class MainForm
  {
    /// <summary>
    /// Only sets properties and links on existing fields, so every referenced item, menu and editor
    /// must already be instantiated before this runs.
    /// </summary>
    private void InitializeComponentPart12()
    {
      ComponentResourceManager resources = new(typeof(MainForm));
      resources.ApplyResources(this.barSubItemIndexSetupDefaultDocumentNumbers, "barSubItemIndexSetupDefaultDocumentNumbers");
      this.barSubItemIndexSetupDefaultDocumentNumbers.Id = 501;
      this.barSubItemIndexSetupDefaultDocumentNumbers.Name = "barSubItemIndexSetupDefaultDocumentNumbers";
      resources.ApplyResources(this.barSubItemIndexSetupDefaultPageCounts, "barSubItemIndexSetupDefaultPageCounts");
      this.barSubItemIndexSetupDefaultPageCounts.Id = 502;
      this.barSubItemIndexSetupDefaultPageCounts.Name = "barSubItemIndexSetupDefaultPageCounts";
      resources.ApplyResources(this.barSubItemIndexSetupDefaultTimes, "barSubItemIndexSetupDefaultTimes");
      this.barSubItemIndexSetupDefaultTimes.Id = 503;
      this.barSubItemIndexSetupDefaultTimes.Name = "barSubItemIndexSetupDefaultTimes";
      resources.ApplyResources(this.barSubItemIndexSetupDefaultBarCodes, "barSubItemIndexSetupDefaultBarCodes");
      this.barSubItemIndexSetupDefaultBarCodes.Id = 504;
      this.barSubItemIndexSetupDefaultBarCodes.Name = "barSubItemIndexSetupDefaultBarCodes";
      resources.ApplyResources(this.barSubItemIndexSetupDefaultOdbc, "barSubItemIndexSetupDefaultOdbc");
      this.barSubItemIndexSetupDefaultOdbc.Id = 628;
      this.barSubItemIndexSetupDefaultOdbc.Name = "barSubItemIndexSetupDefaultOdbc";

      // barStaticItemImageZoomScale
      this.barStaticItemImageZoomScale.Alignment = BarItemLinkAlignment.Right;
      this.barStaticItemImageZoomScale.Id = 506;
      this.barStaticItemImageZoomScale.Name = "barStaticItemImageZoomScale";

      // barButtonItemIndexSetupStickyValue
      this.barButtonItemIndexSetupStickyValue.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemIndexSetupStickyValue, "barButtonItemIndexSetupStickyValue");
      this.barButtonItemIndexSetupStickyValue.Enabled = false;
      this.barButtonItemIndexSetupStickyValue.Id = 507;
      this.barButtonItemIndexSetupStickyValue.ImageOptions.Image = Resources.sticky_value_16x16;
      this.barButtonItemIndexSetupStickyValue.Name = "barButtonItemIndexSetupStickyValue";
      this.barButtonItemIndexSetupStickyValue.RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;

      // barButtonItemTest
      this.barButtonItemTest.ButtonStyle = BarButtonStyle.CheckDropDown;
      resources.ApplyResources(this.barButtonItemTest, "barButtonItemTest");
      this.barButtonItemTest.DropDownControl = this.menuDocumentSeparationPatchCode;
      this.barButtonItemTest.Id = 509;
      this.barButtonItemTest.ImageOptions.Image = Resources.patch_code_ii_16x16;
      this.barButtonItemTest.Name = "barButtonItemTest";
      this.barButtonItemTest.Visibility = BarItemVisibility.Never;
      this.menuDocumentSeparationPatchCode.ItemLinks.Add(this.barButtonItemDocumentSeparationPatchII, "PA");
      this.menuDocumentSeparationPatchCode.ItemLinks.Add(this.barButtonItemDocumentSeparationPatchIII, "PT");
      this.menuDocumentSeparationPatchCode.ItemLinks.Add(this.barButtonItemDocumentSeparationPatchT, "PC");
      this.menuDocumentSeparationPatchCode.Name = "menuDocumentSeparationPatchCode";
      this.menuDocumentSeparationPatchCode.Ribbon = this.ribbonControlMain;

      // barStaticItemDummyIndexFields
      resources.ApplyResources(this.barStaticItemDummyIndexFields, "barStaticItemDummyIndexFields");
      this.barStaticItemDummyIndexFields.Id = 511;
      this.barStaticItemDummyIndexFields.Name = "barStaticItemDummyIndexFields";

      // barButtonItemBarCodeMaxiCodeDS
      this.barButtonItemBarCodeMaxiCodeDS.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemBarCodeMaxiCodeDS, "barButtonItemBarCodeMaxiCodeDS");
      this.barButtonItemBarCodeMaxiCodeDS.Id = 523;
      this.barButtonItemBarCodeMaxiCodeDS.ImageOptions.Image = Resources.bar_code_maxi_code_16x16;
      this.barButtonItemBarCodeMaxiCodeDS.ImageOptions.LargeImage = Resources.bar_code_maxi_code_32x32;
      this.barButtonItemBarCodeMaxiCodeDS.Name = "barButtonItemBarCodeMaxiCodeDS";
      this.barButtonItemBarCodeMaxiCodeDS.RibbonStyle = RibbonItemStyles.Large;

      // barEditItemNextBatchName
      resources.ApplyResources(this.barEditItemNextBatchName, "barEditItemNextBatchName");
      this.barEditItemNextBatchName.Edit = this.repositoryItemTextEdit21;
      this.barEditItemNextBatchName.Enabled = false;
      this.barEditItemNextBatchName.Id = 529;
      this.barEditItemNextBatchName.Name = "barEditItemNextBatchName";

      // repositoryItemTextEdit21
      resources.ApplyResources(this.repositoryItemTextEdit21, "repositoryItemTextEdit21");
      this.repositoryItemTextEdit21.Name = "repositoryItemTextEdit21";

      // barStaticItemDummyDestination
      this.barStaticItemDummyDestination.Id = 530;
      this.barStaticItemDummyDestination.Name = "barStaticItemDummyDestination";

      // barButtonItemScanSettingsMultifeedActionOff
      this.barButtonItemScanSettingsMultifeedActionOff.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsMultifeedActionOff, "barButtonItemScanSettingsMultifeedActionOff");
      this.barButtonItemScanSettingsMultifeedActionOff.Id = 533;
      this.barButtonItemScanSettingsMultifeedActionOff.ImageOptions.Image = Resources.exit_16x16;
      this.barButtonItemScanSettingsMultifeedActionOff.ImageOptions.LargeImage = Resources.exit_32x32;
      this.barButtonItemScanSettingsMultifeedActionOff.Name = "barButtonItemScanSettingsMultifeedActionOff";
      this.barButtonItemScanSettingsMultifeedActionOff.Visibility = BarItemVisibility.Never;

      // barButtonItemColorDropOutOffForGray
      this.barButtonItemColorDropOutOffForGray.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemColorDropOutOffForGray, "barButtonItemColorDropOutOffForGray");
      this.barButtonItemColorDropOutOffForGray.Id = 534;
      this.barButtonItemColorDropOutOffForGray.ImageOptions.Image = Resources.drop_out_off_16x16;
      this.barButtonItemColorDropOutOffForGray.Name = "barButtonItemColorDropOutOffForGray";

      // barCheckItemRedColorDropOutForGray
      this.barCheckItemRedColorDropOutForGray.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barCheckItemRedColorDropOutForGray, "barCheckItemRedColorDropOutForGray");
      this.barCheckItemRedColorDropOutForGray.Id = 535;
      this.barCheckItemRedColorDropOutForGray.ImageOptions.Image = Resources.drop_out_red_16x16;
      this.barCheckItemRedColorDropOutForGray.Name = "barCheckItemRedColorDropOutForGray";

      // barCheckItemGreenColorDropOutForGray
      this.barCheckItemGreenColorDropOutForGray.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barCheckItemGreenColorDropOutForGray, "barCheckItemGreenColorDropOutForGray");
      this.barCheckItemGreenColorDropOutForGray.Id = 536;
      this.barCheckItemGreenColorDropOutForGray.ImageOptions.Image = Resources.drop_out_green_16x16;
      this.barCheckItemGreenColorDropOutForGray.Name = "barCheckItemGreenColorDropOutForGray";

      // barCheckItemBlueColorDropOutForGray
      this.barCheckItemBlueColorDropOutForGray.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barCheckItemBlueColorDropOutForGray, "barCheckItemBlueColorDropOutForGray");
      this.barCheckItemBlueColorDropOutForGray.Id = 537;
      this.barCheckItemBlueColorDropOutForGray.ImageOptions.Image = Resources.drop_out_blue_16x16;
      this.barCheckItemBlueColorDropOutForGray.Name = "barCheckItemBlueColorDropOutForGray";
      this.barStaticItemDummyRelease.Id = 538;
      this.barStaticItemDummyRelease.Name = "barStaticItemDummyRelease";
      this.barStaticItemDummyScanner.Enabled = false;
      this.barStaticItemDummyScanner.Id = 549;
      this.barStaticItemDummyScanner.Name = "barStaticItemDummyScanner";

      // barButtonItemRegisterNow
      resources.ApplyResources(this.barButtonItemRegisterNow, "barButtonItemRegisterNow");
      this.barButtonItemRegisterNow.Enabled = false;
      this.barButtonItemRegisterNow.Id = 565;
      this.barButtonItemRegisterNow.ImageOptions.Image = Resources.register_16x16;
      this.barButtonItemRegisterNow.ImageOptions.LargeImage = Resources.register_32x32;
      this.barButtonItemRegisterNow.Name = "barButtonItemRegisterNow";
      this.barButtonItemRegisterNow.Visibility = BarItemVisibility.Never;

      // barButtonItemIndexSetupTypeSetup
      resources.ApplyResources(this.barButtonItemIndexSetupTypeSetup, "barButtonItemIndexSetupTypeSetup");
      this.barButtonItemIndexSetupTypeSetup.Enabled = false;
      this.barButtonItemIndexSetupTypeSetup.Id = 572;
      this.barButtonItemIndexSetupTypeSetup.ImageOptions.Image = Resources.setup_16x16;
      this.barButtonItemIndexSetupTypeSetup.Name = "barButtonItemIndexSetupTypeSetup";
      this.barButtonItemIndexSetupTypeSetup.RibbonStyle = RibbonItemStyles.SmallWithoutText;

      // barStaticItemScanSettingsDummyOrientation
      resources.ApplyResources(this.barStaticItemScanSettingsDummyOrientation, "barStaticItemScanSettingsDummyOrientation");
      this.barStaticItemScanSettingsDummyOrientation.Enabled = false;
      this.barStaticItemScanSettingsDummyOrientation.Id = 573;
      this.barStaticItemScanSettingsDummyOrientation.Name = "barStaticItemScanSettingsDummyOrientation";

      // barEditItemIndexSetupType
      resources.ApplyResources(this.barEditItemIndexSetupType, "barEditItemIndexSetupType");
      this.barEditItemIndexSetupType.Edit = this.repositoryItemComboBox3;
      this.barEditItemIndexSetupType.Id = 574;
      this.barEditItemIndexSetupType.Name = "barEditItemIndexSetupType";

      // repositoryItemComboBox3
      resources.ApplyResources(this.repositoryItemComboBox3, "repositoryItemComboBox3");
      this.repositoryItemComboBox3.Buttons.AddRange(new EditorButton[] { new((ButtonPredefines)resources.GetObject("repositoryItemComboBox3.Buttons")) });
      this.repositoryItemComboBox3.Name = "repositoryItemComboBox3";
      this.repositoryItemComboBox3.TextEditStyle = TextEditStyles.DisableTextEditor;

      // barStaticItemDummyIndexField
      resources.ApplyResources(this.barStaticItemDummyIndexField, "barStaticItemDummyIndexField");
      this.barStaticItemDummyIndexField.Id = 577;
      this.barStaticItemDummyIndexField.Name = "barStaticItemDummyIndexField";

      // barButtonItemDocumentSeparationBarCodes
      this.barButtonItemDocumentSeparationBarCodes.ButtonStyle = BarButtonStyle.CheckDropDown;
      resources.ApplyResources(this.barButtonItemDocumentSeparationBarCodes, "barButtonItemDocumentSeparationBarCodes");
      this.barButtonItemDocumentSeparationBarCodes.DropDownControl = this.menuDocumentSeparationBarCodes;
      this.barButtonItemDocumentSeparationBarCodes.Enabled = false;
      this.barButtonItemDocumentSeparationBarCodes.Id = 583;
      this.barButtonItemDocumentSeparationBarCodes.ImageOptions.Image = Resources.bar_code_16x16;
      this.barButtonItemDocumentSeparationBarCodes.ImageOptions.LargeImage = Resources.bar_code_32x32;
      this.barButtonItemDocumentSeparationBarCodes.Name = "barButtonItemDocumentSeparationBarCodes";
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeAztecDS, "A");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeCodabarDS, "CO");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCode39DS, "CD");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCode93DS, "CE");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeCode128DS, "C1");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeDataMatrixDS, "D");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeEANDS, "E");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeInterleaved25DS, "I");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodePDF417DS, "PD");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodePostNetDS, "PO");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeQRDS, "Q");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeUPCADS, "UP");
      this.menuDocumentSeparationBarCodes.ItemLinks.Add(this.barButtonItemBarCodeUPCEDS, "UC");
      this.menuDocumentSeparationBarCodes.MenuDrawMode = MenuDrawMode.LargeImagesText;
      this.menuDocumentSeparationBarCodes.Name = "menuDocumentSeparationBarCodes";
      this.menuDocumentSeparationBarCodes.Ribbon = this.ribbonControlMain;

      // barButtonItemDocumentSeparationBarCodesTemp
      this.barButtonItemDocumentSeparationBarCodesTemp.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemDocumentSeparationBarCodesTemp, "barButtonItemDocumentSeparationBarCodesTemp");
      this.barButtonItemDocumentSeparationBarCodesTemp.Id = 588;
      this.barButtonItemDocumentSeparationBarCodesTemp.Name = "barButtonItemDocumentSeparationBarCodesTemp";
      resources.ApplyResources(this.barStaticItemBarCodesTutorial1, "barStaticItemBarCodesTutorial1");
      this.barStaticItemBarCodesTutorial1.Id = 591;
      this.barStaticItemBarCodesTutorial1.Name = "barStaticItemBarCodesTutorial1";
      resources.ApplyResources(this.barStaticItemBarCodesTutorial2, "barStaticItemBarCodesTutorial2");
      this.barStaticItemBarCodesTutorial2.Id = 592;
      this.barStaticItemBarCodesTutorial2.Name = "barStaticItemBarCodesTutorial2";
      resources.ApplyResources(this.barStaticItemBarCodesTutorial3, "barStaticItemBarCodesTutorial3");
      this.barStaticItemBarCodesTutorial3.Id = 593;
      this.barStaticItemBarCodesTutorial3.Name = "barStaticItemBarCodesTutorial3";
      this.barStaticItemBarCodesTutorial.Enabled = false;
      this.barStaticItemBarCodesTutorial.Id = 595;
      this.barStaticItemBarCodesTutorial.ImageOptions.DisabledImage = Resources.tutorial_32x32;
      this.barStaticItemBarCodesTutorial.Name = "barStaticItemBarCodesTutorial";
      this.barStaticItemBarCodesTutorial.RibbonStyle = RibbonItemStyles.Large;

      // barCheckEditIndexFieldRequired
      this.barCheckEditIndexFieldRequired.Edit = this.repositoryItemCheckEdit11;
      resources.ApplyResources(this.barCheckEditIndexFieldRequired, "barCheckEditIndexFieldRequired");
      this.barCheckEditIndexFieldRequired.Enabled = false;
      this.barCheckEditIndexFieldRequired.Id = 596;
      this.barCheckEditIndexFieldRequired.Name = "barCheckEditIndexFieldRequired";
      this.barCheckEditIndexFieldRequired.RibbonStyle = RibbonItemStyles.SmallWithText | RibbonItemStyles.SmallWithoutText;

      // repositoryItemCheckEdit11
      resources.ApplyResources(this.repositoryItemCheckEdit11, "repositoryItemCheckEdit11");
      this.repositoryItemCheckEdit11.Name = "repositoryItemCheckEdit11";

      // barSubItemIndexFieldFormatSetup
      resources.ApplyResources(this.barSubItemIndexFieldFormatSetup, "barSubItemIndexFieldFormatSetup");
      this.barSubItemIndexFieldFormatSetup.Enabled = false;
      this.barSubItemIndexFieldFormatSetup.Id = 598;
      this.barSubItemIndexFieldFormatSetup.ImageOptions.Image = Resources.setup_16x16;
      this.barSubItemIndexFieldFormatSetup.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new(this.barSubItemIndexSetupValidationDates), new(this.barSubItemIndexSetupValidationTime) });
      this.barSubItemIndexFieldFormatSetup.Name = "barSubItemIndexFieldFormatSetup";
      this.barSubItemIndexFieldFormatSetup.RibbonStyle = RibbonItemStyles.SmallWithoutText;

      // barSubItemIndexSetupValidationDates
      resources.ApplyResources(this.barSubItemIndexSetupValidationDates, "barSubItemIndexSetupValidationDates");
      this.barSubItemIndexSetupValidationDates.Id = 599;
      this.barSubItemIndexSetupValidationDates.Name = "barSubItemIndexSetupValidationDates";

      // barSubItemIndexSetupValidationTime
      resources.ApplyResources(this.barSubItemIndexSetupValidationTime, "barSubItemIndexSetupValidationTime");
      this.barSubItemIndexSetupValidationTime.Id = 600;
      this.barSubItemIndexSetupValidationTime.Name = "barSubItemIndexSetupValidationTime";

      // barSubItemIndexSetupBarCodeFormat
      resources.ApplyResources(this.barSubItemIndexSetupBarCodeFormat, "barSubItemIndexSetupBarCodeFormat");
      this.barSubItemIndexSetupBarCodeFormat.Enabled = false;
      this.barSubItemIndexSetupBarCodeFormat.Id = 601;
      this.barSubItemIndexSetupBarCodeFormat.ImageOptions.Image = Resources.setup_16x16;
      this.barSubItemIndexSetupBarCodeFormat.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new(this.barSubItemIndexSetupBarCodeFormatDates), new(this.barSubItemIndexSetupBarCodeFormatTime) });
      this.barSubItemIndexSetupBarCodeFormat.Name = "barSubItemIndexSetupBarCodeFormat";
      this.barSubItemIndexSetupBarCodeFormat.RibbonStyle = RibbonItemStyles.SmallWithoutText;

      // barSubItemIndexSetupBarCodeFormatDates
      resources.ApplyResources(this.barSubItemIndexSetupBarCodeFormatDates, "barSubItemIndexSetupBarCodeFormatDates");
      this.barSubItemIndexSetupBarCodeFormatDates.Id = 602;
      this.barSubItemIndexSetupBarCodeFormatDates.Name = "barSubItemIndexSetupBarCodeFormatDates";

      // barSubItemIndexSetupBarCodeFormatTime
      resources.ApplyResources(this.barSubItemIndexSetupBarCodeFormatTime, "barSubItemIndexSetupBarCodeFormatTime");
      this.barSubItemIndexSetupBarCodeFormatTime.Id = 603;
      this.barSubItemIndexSetupBarCodeFormatTime.Name = "barSubItemIndexSetupBarCodeFormatTime";

      // barCheckItemMultifeedDetect
      resources.ApplyResources(this.barCheckItemMultifeedDetect, "barCheckItemMultifeedDetect");
      this.barCheckItemMultifeedDetect.Id = 604;
      this.barCheckItemMultifeedDetect.Name = "barCheckItemMultifeedDetect";

      // barEditItemMultifeedSensitivity
      this.barEditItemMultifeedSensitivity.AutoHideEdit = false;
      this.barEditItemMultifeedSensitivity.Edit = this.repositoryItemTrackBar11;
      this.barEditItemMultifeedSensitivity.EditHeight = 22;
      this.barEditItemMultifeedSensitivity.Id = 605;
      this.barEditItemMultifeedSensitivity.Name = "barEditItemMultifeedSensitivity";

      // repositoryItemTrackBar11
      this.repositoryItemTrackBar11.BorderStyle = BorderStyles.NoBorder;
      this.repositoryItemTrackBar11.LargeChange = 1;
      this.repositoryItemTrackBar11.Maximum = 2;
      this.repositoryItemTrackBar11.Name = "repositoryItemTrackBar11";

      // barStaticItemMultifeedSensitivity
      resources.ApplyResources(this.barStaticItemMultifeedSensitivity, "barStaticItemMultifeedSensitivity");
      this.barStaticItemMultifeedSensitivity.Id = 606;
      this.barStaticItemMultifeedSensitivity.Name = "barStaticItemMultifeedSensitivity";

      // barEditItemIndexSetupBarCodeValueX
      resources.ApplyResources(this.barEditItemIndexSetupBarCodeValueX, "barEditItemIndexSetupBarCodeValueX");
      this.barEditItemIndexSetupBarCodeValueX.Edit = this.repositoryItemTextEdit22;
      this.barEditItemIndexSetupBarCodeValueX.Id = 607;
      this.barEditItemIndexSetupBarCodeValueX.Name = "barEditItemIndexSetupBarCodeValueX";

      // repositoryItemTextEdit22
      resources.ApplyResources(this.repositoryItemTextEdit22, "repositoryItemTextEdit22");
      this.repositoryItemTextEdit22.MaxLength = 3;
      this.repositoryItemTextEdit22.Name = "repositoryItemTextEdit22";

      // barSubItemIndexSetupDefaultBarCodeTypes
      resources.ApplyResources(this.barSubItemIndexSetupDefaultBarCodeTypes, "barSubItemIndexSetupDefaultBarCodeTypes");
      this.barSubItemIndexSetupDefaultBarCodeTypes.Id = 639;
      this.barSubItemIndexSetupDefaultBarCodeTypes.Name = "barSubItemIndexSetupDefaultBarCodeTypes";

      // barEditItemIndexSetupBarCodeTypeX
      resources.ApplyResources(this.barEditItemIndexSetupBarCodeTypeX, "barEditItemIndexSetupBarCodeTypeX");
      this.barEditItemIndexSetupBarCodeTypeX.Edit = this.repositoryItemTextEdit23;
      this.barEditItemIndexSetupBarCodeTypeX.Id = 640;
      this.barEditItemIndexSetupBarCodeTypeX.Name = "barEditItemIndexSetupBarCodeTypeX";

      // repositoryItemTextEdit23
      resources.ApplyResources(this.repositoryItemTextEdit23, "repositoryItemTextEdit23");
      this.repositoryItemTextEdit23.MaxLength = 3;
      this.repositoryItemTextEdit23.Name = "repositoryItemTextEdit23";

      // barStaticItemMultifeedSensitivityLabel
      resources.ApplyResources(this.barStaticItemMultifeedSensitivityLabel, "barStaticItemMultifeedSensitivityLabel");
      this.barStaticItemMultifeedSensitivityLabel.Id = 608;
      this.barStaticItemMultifeedSensitivityLabel.Name = "barStaticItemMultifeedSensitivityLabel";
      this.barStaticItemDummyBarCodesDocSeparation.Id = 609;
      this.barStaticItemDummyBarCodesDocSeparation.Name = "barStaticItemDummyBarCodesDocSeparation";
      this.barStaticItemDummyBarCodesIndex.Id = 610;
      this.barStaticItemDummyBarCodesIndex.Name = "barStaticItemDummyBarCodesIndex";
      this.barStaticItemDummyBarCodesFilters.Id = 611;
      this.barStaticItemDummyBarCodesFilters.Name = "barStaticItemDummyBarCodesFilters";
      this.barStaticItemDummyIndexFieldsDefine.Id = 612;
      this.barStaticItemDummyIndexFieldsDefine.Name = "barStaticItemDummyIndexFieldsDefine";
      this.barStaticItemDummyDocument.Id = 613;
      this.barStaticItemDummyDocument.Name = "barStaticItemDummyDocument";
      this.barStaticItemDummyImprinting.Id = 614;
      this.barStaticItemDummyImprinting.Name = "barStaticItemDummyImprinting";
      this.barStaticItemDummyVRSClarity.Id = 615;
      this.barStaticItemDummyVRSClarity.Name = "barStaticItemDummyVRSClarity";
      this.barStaticItemDummyVRSBWFilters.Id = 616;
      this.barStaticItemDummyVRSBWFilters.Name = "barStaticItemDummyVRSBWFilters";
      this.barStaticItemDummyVRSBackground.Id = 617;
      this.barStaticItemDummyVRSBackground.Name = "barStaticItemDummyVRSBackground";
      this.barStaticItemDummyClarity.Id = 618;
      this.barStaticItemDummyClarity.Name = "barStaticItemDummyClarity";
      this.barStaticItemDummyBWFilters.Id = 619;
      this.barStaticItemDummyBWFilters.Name = "barStaticItemDummyBWFilters";
      this.barStaticItemDummyColorDetection.Id = 620;
      this.barStaticItemDummyColorDetection.Name = "barStaticItemDummyColorDetection";
      this.barStaticItemDummyBackground.Id = 621;
      this.barStaticItemDummyBackground.Name = "barStaticItemDummyBackground";

      // barButtonItemScannerDriverSetup
      resources.ApplyResources(this.barButtonItemScannerDriverSetup, "barButtonItemScannerDriverSetup");
      this.barButtonItemScannerDriverSetup.Enabled = false;
      this.barButtonItemScannerDriverSetup.Id = 622;
      this.barButtonItemScannerDriverSetup.ImageOptions.Image = Resources.setup_16x16;
      this.barButtonItemScannerDriverSetup.Name = "barButtonItemScannerDriverSetup";
      this.barButtonItemScannerDriverSetup.RibbonStyle = RibbonItemStyles.SmallWithoutText;

      // barButtonItemActivate
      resources.ApplyResources(this.barButtonItemActivate, "barButtonItemActivate");
      this.barButtonItemActivate.Enabled = false;
      this.barButtonItemActivate.Id = 623;
      this.barButtonItemActivate.ImageOptions.Image = Resources.activate_16x16;
      this.barButtonItemActivate.ImageOptions.LargeImage = Resources.activate_32x32;
      this.barButtonItemActivate.Name = "barButtonItemActivate";

      // barButtonItemDeactivate
      resources.ApplyResources(this.barButtonItemDeactivate, "barButtonItemDeactivate");
      this.barButtonItemDeactivate.Enabled = false;
      this.barButtonItemDeactivate.Id = 624;
      this.barButtonItemDeactivate.ImageOptions.Image = Resources.deactivate_16x16;
      this.barButtonItemDeactivate.Name = "barButtonItemDeactivate";

      // barButtonItemRegister
      resources.ApplyResources(this.barButtonItemRegister, "barButtonItemRegister");
      this.barButtonItemRegister.Enabled = false;
      this.barButtonItemRegister.Id = 625;
      this.barButtonItemRegister.ImageOptions.Image = Resources.register_16x16;
      this.barButtonItemRegister.ImageOptions.LargeImage = Resources.register_32x32;
      this.barButtonItemRegister.Name = "barButtonItemRegister";

      // barSubItemIndexSetupBarCodeType
      resources.ApplyResources(this.barSubItemIndexSetupBarCodeType, "barSubItemIndexSetupBarCodeType");
      this.barSubItemIndexSetupBarCodeType.Enabled = false;
      this.barSubItemIndexSetupBarCodeType.Id = 627;
      this.barSubItemIndexSetupBarCodeType.ImageOptions.Image = Resources.bar_code_16x16;
      this.barSubItemIndexSetupBarCodeType.ImageOptions.LargeImage = Resources.bar_code_32x32;
      this.barSubItemIndexSetupBarCodeType.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeAztec, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "A", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeCodabar, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "CO", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCode39, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "CD", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCode93, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "CE", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeCode128, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "C1", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeDataMatrix, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "D", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeEAN, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "E", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeInterleaved25, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "I", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodePDF417, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "PD", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodePostNet, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "PO", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeQR, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "Q", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeUPCA, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "UP", string.Empty), new(BarLinkUserDefines.KeyTip, this.barButtonItemBarCodeUPCE, string.Empty, false, true, true, 0, (Image)null, BarItemPaintStyle.Standard, "UC", string.Empty) });
      this.barSubItemIndexSetupBarCodeType.MenuDrawMode = MenuDrawMode.LargeImagesText;
      this.barSubItemIndexSetupBarCodeType.Name = "barSubItemIndexSetupBarCodeType";
      this.barSubItemIndexSetupBarCodeType.RibbonStyle = RibbonItemStyles.Large;
      this.barStaticNullText.Id = 629;
      this.barStaticNullText.Name = "barStaticNullText";

      // barButtonItemAdvancedClarity
      this.barButtonItemAdvancedClarity.ActAsDropDown = true;
      this.barButtonItemAdvancedClarity.ButtonStyle = BarButtonStyle.DropDown;
      this.barButtonItemAdvancedClarity.DropDownControl = this.menuVRSCorrectionAdvancedClarity;
      this.barButtonItemAdvancedClarity.Id = 632;
      this.barButtonItemAdvancedClarity.ImageOptions.Image = Resources.setup_16x16;
      this.barButtonItemAdvancedClarity.Name = "barButtonItemAdvancedClarity";
      this.menuVRSCorrectionAdvancedClarity.ItemLinks.Add(this.barCheckItemAnalyzeColor, "A");
      this.menuVRSCorrectionAdvancedClarity.ItemLinks.Add(this.barCheckItemIgnorePictures, "I");
      this.menuVRSCorrectionAdvancedClarity.Name = "menuVRSCorrectionAdvancedClarity";
      this.menuVRSCorrectionAdvancedClarity.Ribbon = this.ribbonControlMain;

      // barCheckItemAnalyzeColor
      resources.ApplyResources(this.barCheckItemAnalyzeColor, "barCheckItemAnalyzeColor");
      this.barCheckItemAnalyzeColor.Id = 633;
      this.barCheckItemAnalyzeColor.Name = "barCheckItemAnalyzeColor";

      // barCheckItemIgnorePictures
      resources.ApplyResources(this.barCheckItemIgnorePictures, "barCheckItemIgnorePictures");
      this.barCheckItemIgnorePictures.Id = 634;
      this.barCheckItemIgnorePictures.Name = "barCheckItemIgnorePictures";

      // barCheckItemAnalyzeColor_ScanSetting
      resources.ApplyResources(this.barCheckItemAnalyzeColor_ScanSetting, "barCheckItemAnalyzeColor_ScanSetting");
      this.barCheckItemAnalyzeColor_ScanSetting.Id = 635;
      this.barCheckItemAnalyzeColor_ScanSetting.Name = "barCheckItemAnalyzeColor_ScanSetting";

      // barCheckItemIgnorePictures_ScanSettings
      resources.ApplyResources(this.barCheckItemIgnorePictures_ScanSettings, "barCheckItemIgnorePictures_ScanSettings");
      this.barCheckItemIgnorePictures_ScanSettings.Id = 636;
      this.barCheckItemIgnorePictures_ScanSettings.Name = "barCheckItemIgnorePictures_ScanSettings";

      // barButtonItemAdvancedClarity_ScanSettings
      this.barButtonItemAdvancedClarity_ScanSettings.ActAsDropDown = true;
      this.barButtonItemAdvancedClarity_ScanSettings.ButtonStyle = BarButtonStyle.DropDown;
      this.barButtonItemAdvancedClarity_ScanSettings.DropDownControl = this.menuVRSScanSettingsAdvancedClarity;
      this.barButtonItemAdvancedClarity_ScanSettings.Id = 637;
      this.barButtonItemAdvancedClarity_ScanSettings.ImageOptions.Image = Resources.setup_16x16;
      this.barButtonItemAdvancedClarity_ScanSettings.Name = "barButtonItemAdvancedClarity_ScanSettings";
      this.menuVRSScanSettingsAdvancedClarity.ItemLinks.Add(this.barCheckItemAnalyzeColor_ScanSetting, "A");
      this.menuVRSScanSettingsAdvancedClarity.ItemLinks.Add(this.barCheckItemIgnorePictures_ScanSettings, "I");
      this.menuVRSScanSettingsAdvancedClarity.Name = "menuVRSScanSettingsAdvancedClarity";
      this.menuVRSScanSettingsAdvancedClarity.Ribbon = this.ribbonControlMain;

      // barEditItemDeleteFirstPage
      this.barEditItemDeleteFirstPage.Edit = this.repositoryItemCheckEdit12;
      resources.ApplyResources(this.barEditItemDeleteFirstPage, "barEditItemDeleteFirstPage");
      this.barEditItemDeleteFirstPage.Id = 638;
      this.barEditItemDeleteFirstPage.Name = "barEditItemDeleteFirstPage";

      // repositoryItemCheckEdit12
      resources.ApplyResources(this.repositoryItemCheckEdit12, "repositoryItemCheckEdit12");
      this.repositoryItemCheckEdit12.Name = "repositoryItemCheckEdit12";
      this.barButtonGroupPaperOrientationForLongPaper.Id = 640;
      this.barButtonGroupPaperOrientationForLongPaper.ItemLinks.Add(this.barButtonItemScanSettingsLongPaper, "LO");
      this.barButtonGroupPaperOrientationForLongPaper.Name = "barButtonGroupPaperOrientationForLongPaper";

      // barButtonItemKeepZones
      this.barButtonItemKeepZones.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemKeepZones, "barButtonItemKeepZones");
      this.barButtonItemKeepZones.Down = true;
      this.barButtonItemKeepZones.Id = 641;
      this.barButtonItemKeepZones.ImageOptions.Image = Resources.ok_16x16;
      this.barButtonItemKeepZones.ImageOptions.LargeImage = Resources.ok_32x32;
      this.barButtonItemKeepZones.Name = "barButtonItemKeepZones";

      // barButtonItemViewModeDrawZone
      this.barButtonItemViewModeDrawZone.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemViewModeDrawZone, "barButtonItemViewModeDrawZone");
      this.barButtonItemViewModeDrawZone.GroupIndex = 991;
      this.barButtonItemViewModeDrawZone.Id = 642;
      this.barButtonItemViewModeDrawZone.ImageOptions.Image = Resources.rubber_band_ocr_16x16;
      this.barButtonItemViewModeDrawZone.ImageOptions.LargeImage = Resources.rubber_band_ocr_32x32;
      this.barButtonItemViewModeDrawZone.Name = "barButtonItemViewModeDrawZone";

      // barButtonItemKFIRemoveZone
      resources.ApplyResources(this.barButtonItemKFIRemoveZone, "barButtonItemKFIRemoveZone");
      this.barButtonItemKFIRemoveZone.Id = 643;
      this.barButtonItemKFIRemoveZone.ImageOptions.Image = Resources.remove_rubber_band_ocr_16x16;
      this.barButtonItemKFIRemoveZone.ImageOptions.LargeImage = Resources.remove_rubber_band_ocr_32x32;
      this.barButtonItemKFIRemoveZone.Name = "barButtonItemKFIRemoveZone";

      // barButtonItemZonalOCRSetup
      resources.ApplyResources(this.barButtonItemZonalOCRSetup, "barButtonItemZonalOCRSetup");
      this.barButtonItemZonalOCRSetup.Id = 643;
      this.barButtonItemZonalOCRSetup.ImageOptions.Image = Resources.ZonalRecSetup_16x16;
      this.barButtonItemZonalOCRSetup.ImageOptions.LargeImage = Resources.ZonalRecSetup_32x32;
      this.barButtonItemZonalOCRSetup.Name = "barButtonItemZonalOCRSetup";

      // barEditItemDefaultProfile
      this.barEditItemDefaultProfile.Edit = this.repositoryItemComboBox4;
      resources.ApplyResources(this.barEditItemDefaultProfile, "barEditItemDefaultProfile");
      this.barEditItemDefaultProfile.Id = 645;
      this.barEditItemDefaultProfile.Name = "barEditItemDefaultProfile";

      // repositoryItemComboBox4
      resources.ApplyResources(this.repositoryItemComboBox4, "repositoryItemComboBox4");
      this.repositoryItemComboBox4.Buttons.AddRange(new EditorButton[] { new((ButtonPredefines)resources.GetObject("repositoryItemComboBox4.Buttons")) });
      this.repositoryItemComboBox4.Items.AddRange(new object[] {
      resources.GetString("repositoryItemComboBox4.Items"),
      resources.GetString("repositoryItemComboBox4.Items1"),
      resources.GetString("repositoryItemComboBox4.Items2")});
      this.repositoryItemComboBox4.Name = "repositoryItemComboBox4";
      this.repositoryItemComboBox4.TextEditStyle = TextEditStyles.DisableTextEditor;
      this.barStaticItem1.Id = 646;
      this.barStaticItem1.Name = "barStaticItem1";

      // barEditItemDeleteBatchAfterExport
      this.barEditItemDeleteBatchAfterExport.Edit = this.repositoryItemCheckEdit15;
      resources.ApplyResources(this.barEditItemDeleteBatchAfterExport, "barEditItemDeleteBatchAfterExport");
      this.barEditItemDeleteBatchAfterExport.Id = 651;
      this.barEditItemDeleteBatchAfterExport.Name = "barEditItemDeleteBatchAfterExport";

      // repositoryItemCheckEdit15
      resources.ApplyResources(this.repositoryItemCheckEdit15, "repositoryItemCheckEdit15");
      this.repositoryItemCheckEdit15.Name = "repositoryItemCheckEdit15";
      this.repositoryItemCheckEdit15.NullStyle = StyleIndeterminate.Unchecked;

      // barEditItemCreateNewBatchAfterExport
      this.barEditItemCreateNewBatchAfterExport.Edit = this.repositoryItemCheckEdit16;
      resources.ApplyResources(this.barEditItemCreateNewBatchAfterExport, "barEditItemCreateNewBatchAfterExport");
      this.barEditItemCreateNewBatchAfterExport.Id = 652;
      this.barEditItemCreateNewBatchAfterExport.Name = "barEditItemCreateNewBatchAfterExport";

      // repositoryItemCheckEdit16
      resources.ApplyResources(this.repositoryItemCheckEdit16, "repositoryItemCheckEdit16");
      this.repositoryItemCheckEdit16.Name = "repositoryItemCheckEdit16";
      this.repositoryItemCheckEdit16.NullStyle = StyleIndeterminate.Unchecked;

      // barEditItemBackgroundExport
      this.barEditItemBackgroundExport.Edit = this.repositoryItemCheckEdit17;
      resources.ApplyResources(this.barEditItemBackgroundExport, "barEditItemBackgroundExport");
      this.barEditItemBackgroundExport.Id = 653;
      this.barEditItemBackgroundExport.Name = "barEditItemBackgroundExport";

      // repositoryItemCheckEdit17
      resources.ApplyResources(this.repositoryItemCheckEdit17, "repositoryItemCheckEdit17");
      this.repositoryItemCheckEdit17.Name = "repositoryItemCheckEdit17";
      this.repositoryItemCheckEdit17.NullStyle = StyleIndeterminate.Unchecked;

      // barSubItemAutoResolve
      resources.ApplyResources(this.barSubItemAutoResolve, "barSubItemAutoResolve");
      this.barSubItemAutoResolve.Id = 655;
      this.barSubItemAutoResolve.ImageOptions.Image = Resources.import_scanner_profiles_16x16;
      this.barSubItemAutoResolve.ImageOptions.LargeImage = Resources.import_scanner_profiles_32x32;
      this.barSubItemAutoResolve.LinksPersistInfo.AddRange(new LinkPersistInfo[] { new(this.barCheckItemOutofpaper), new(this.barCheckItemPaperjam), new(this.barCheckItemCorverOpen), new(this.barCheckItemMultifeed) });
      this.barSubItemAutoResolve.Name = "barSubItemAutoResolve";
      this.barSubItemAutoResolve.RibbonStyle = RibbonItemStyles.Large;

      // barCheckItemOutofpaper
      this.barCheckItemOutofpaper.BindableChecked = true;
      resources.ApplyResources(this.barCheckItemOutofpaper, "barCheckItemOutofpaper");
      this.barCheckItemOutofpaper.Checked = true;
      this.barCheckItemOutofpaper.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barCheckItemOutofpaper.Id = 657;
      this.barCheckItemOutofpaper.Name = "barCheckItemOutofpaper";

      // barCheckItemPaperjam
      this.barCheckItemPaperjam.BindableChecked = true;
      resources.ApplyResources(this.barCheckItemPaperjam, "barCheckItemPaperjam");
      this.barCheckItemPaperjam.Checked = true;
      this.barCheckItemPaperjam.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barCheckItemPaperjam.Id = 658;
      this.barCheckItemPaperjam.Name = "barCheckItemPaperjam";

      // barCheckItemCorverOpen
      resources.ApplyResources(this.barCheckItemCorverOpen, "barCheckItemCorverOpen");
      this.barCheckItemCorverOpen.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barCheckItemCorverOpen.Id = 659;
      this.barCheckItemCorverOpen.Name = "barCheckItemCorverOpen";

      // barCheckItemMultifeed
      this.barCheckItemMultifeed.BindableChecked = true;
      resources.ApplyResources(this.barCheckItemMultifeed, "barCheckItemMultifeed");
      this.barCheckItemMultifeed.Checked = true;
      this.barCheckItemMultifeed.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
      this.barCheckItemMultifeed.Id = 671;
      this.barCheckItemMultifeed.Name = "barCheckItemMultifeed";

      // barButtonItemNext
      resources.ApplyResources(this.barButtonItemNext, "barButtonItemNext");
      this.barButtonItemNext.Id = 661;
      this.barButtonItemNext.ImageOptions.Image = Resources.nextbatch_16x16;
      this.barButtonItemNext.ImageOptions.LargeImage = Resources.nextbatch_32x321;
      this.barButtonItemNext.Name = "barButtonItemNext";

      // barButtonItemClose
      resources.ApplyResources(this.barButtonItemClose, "barButtonItemClose");
      this.barButtonItemClose.Id = 662;
      this.barButtonItemClose.ImageOptions.Image = Resources.closebatch_16x16;
      this.barButtonItemClose.ImageOptions.LargeImage = Resources.closebatch_32x321;
      this.barButtonItemClose.Name = "barButtonItemClose";

      // barButtonItemSuspend
      resources.ApplyResources(this.barButtonItemSuspend, "barButtonItemSuspend");
      this.barButtonItemSuspend.Id = 663;
      this.barButtonItemSuspend.ImageOptions.Image = Resources.suspendbatch_16x16;
      this.barButtonItemSuspend.ImageOptions.LargeImage = Resources.suspendbatch_32x32;
      this.barButtonItemSuspend.Name = "barButtonItemSuspend";

      // barButtonItemAutoExport
      this.barButtonItemAutoExport.ButtonStyle = BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemAutoExport, "barButtonItemAutoExport");
      this.barButtonItemAutoExport.Id = 664;
      this.barButtonItemAutoExport.ImageOptions.Image = Resources.autoexport_16x16;
      this.barButtonItemAutoExport.ImageOptions.LargeImage = Resources.autoexport_32x32;
      this.barButtonItemAutoExport.Name = "barButtonItemAutoExport";

      // barButtonItemTemplateMode
      this.barButtonItemTemplateMode.ButtonStyle = BarButtonStyle.Check;
    }
  }
}
