namespace Galtarix.Eclipse.MainForm
{
  using System;

  public partial class MainForm
  {
    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponentPart5()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.barButtonItemScanSettingsCalibrateScanner.Name = "barButtonItemScanSettingsCalibrateScanner";
      resources.ApplyResources(this.barButtonItemScanSettingsRestoreFactoryCalibration, "barButtonItemScanSettingsRestoreFactoryCalibration");
      this.barButtonItemScanSettingsRestoreFactoryCalibration.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsRestoreFactoryCalibration.Id = 73;
      this.barButtonItemScanSettingsRestoreFactoryCalibration.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_16x16;
      this.barButtonItemScanSettingsRestoreFactoryCalibration.Name = "barButtonItemScanSettingsRestoreFactoryCalibration";
      resources.ApplyResources(this.barEditItemScanSettingsCleanRollerCounter, "barEditItemScanSettingsCleanRollerCounter");
      this.barEditItemScanSettingsCleanRollerCounter.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barEditItemScanSettingsCleanRollerCounter.Edit = this.repositoryItemTextEdit5;
      this.barEditItemScanSettingsCleanRollerCounter.Id = 74;
      this.barEditItemScanSettingsCleanRollerCounter.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.counter_16x16;
      this.barEditItemScanSettingsCleanRollerCounter.Name = "barEditItemScanSettingsCleanRollerCounter";
      this.barEditItemScanSettingsCleanRollerCounter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
      resources.ApplyResources(this.repositoryItemTextEdit5, "repositoryItemTextEdit5");
      this.repositoryItemTextEdit5.Name = "repositoryItemTextEdit5";
      resources.ApplyResources(this.barButtonItemScanSettingsResetCleanRollerCounter, "barButtonItemScanSettingsResetCleanRollerCounter");
      this.barButtonItemScanSettingsResetCleanRollerCounter.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsResetCleanRollerCounter.Id = 75;
      this.barButtonItemScanSettingsResetCleanRollerCounter.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_16x16;
      this.barButtonItemScanSettingsResetCleanRollerCounter.Name = "barButtonItemScanSettingsResetCleanRollerCounter";
      resources.ApplyResources(this.barEditItemScanSettingsReplaceRollerCounter, "barEditItemScanSettingsReplaceRollerCounter");
      this.barEditItemScanSettingsReplaceRollerCounter.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barEditItemScanSettingsReplaceRollerCounter.Edit = this.repositoryItemTextEdit7;
      this.barEditItemScanSettingsReplaceRollerCounter.Id = 77;
      this.barEditItemScanSettingsReplaceRollerCounter.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.counter_16x16;
      this.barEditItemScanSettingsReplaceRollerCounter.Name = "barEditItemScanSettingsReplaceRollerCounter";
      this.barEditItemScanSettingsReplaceRollerCounter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
      resources.ApplyResources(this.repositoryItemTextEdit7, "repositoryItemTextEdit7");
      this.repositoryItemTextEdit7.Name = "repositoryItemTextEdit7";
      resources.ApplyResources(this.barButtonItemScanSettingsResetReplaceRollerCounter, "barButtonItemScanSettingsResetReplaceRollerCounter");
      this.barButtonItemScanSettingsResetReplaceRollerCounter.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsResetReplaceRollerCounter.Id = 78;
      this.barButtonItemScanSettingsResetReplaceRollerCounter.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_16x16;
      this.barButtonItemScanSettingsResetReplaceRollerCounter.Name = "barButtonItemScanSettingsResetReplaceRollerCounter";
      this.barButtonItemScanSettingsSleepModeOn.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsSleepModeOn, "barButtonItemScanSettingsSleepModeOn");
      this.barButtonItemScanSettingsSleepModeOn.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsSleepModeOn.Id = 80;
      this.barButtonItemScanSettingsSleepModeOn.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.on_16x16;
      this.barButtonItemScanSettingsSleepModeOn.Name = "barButtonItemScanSettingsSleepModeOn";
      this.barButtonItemScanSettingsSleepModeOff.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsSleepModeOff, "barButtonItemScanSettingsSleepModeOff");
      this.barButtonItemScanSettingsSleepModeOff.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsSleepModeOff.Id = 81;
      this.barButtonItemScanSettingsSleepModeOff.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.off_16x16;
      this.barButtonItemScanSettingsSleepModeOff.Name = "barButtonItemScanSettingsSleepModeOff";
      resources.ApplyResources(this.barStaticItemScanSettingsScannerModel, "barStaticItemScanSettingsScannerModel");
      this.barStaticItemScanSettingsScannerModel.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barStaticItemScanSettingsScannerModel.Id = 82;
      this.barStaticItemScanSettingsScannerModel.Name = "barStaticItemScanSettingsScannerModel";
      resources.ApplyResources(this.barButtonItemScanSettingsSaveScannerInfo, "barButtonItemScanSettingsSaveScannerInfo");
      this.barButtonItemScanSettingsSaveScannerInfo.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barButtonItemScanSettingsSaveScannerInfo.Id = 84;
      this.barButtonItemScanSettingsSaveScannerInfo.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_16x16;
      this.barButtonItemScanSettingsSaveScannerInfo.Name = "barButtonItemScanSettingsSaveScannerInfo";
      resources.ApplyResources(this.barSubItemScanSettingsMaintenance, "barSubItemScanSettingsMaintenance");
      this.barSubItemScanSettingsMaintenance.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsMaintenance.Enabled = false;
      this.barSubItemScanSettingsMaintenance.Id = 85;
      this.barSubItemScanSettingsMaintenance.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.screw_tool_16x16;
      this.barSubItemScanSettingsMaintenance.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.screw_tool_32x32;
      this.barSubItemScanSettingsMaintenance.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemScanSettingsSleepMode),
      new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemScanSettingsSleepModeTimeOut),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsCleanImprinter),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsCalibrateScanner),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsRestoreFactoryCalibration),
      new DevExpress.XtraBars.LinkPersistInfo(this.barEditItemScanSettingsCleanRollerCounter),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsResetCleanRollerCounter),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsResetReplaceRollerCounter),
      new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemScannerInformation)});
      this.barSubItemScanSettingsMaintenance.Name = "barSubItemScanSettingsMaintenance";
      this.barSubItemScanSettingsMaintenance.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources(this.barSubItemScanSettingsSleepMode, "barSubItemScanSettingsSleepMode");
      this.barSubItemScanSettingsSleepMode.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsSleepMode.Id = 88;
      this.barSubItemScanSettingsSleepMode.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.on_16x16;
      this.barSubItemScanSettingsSleepMode.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsSleepModeOn),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsSleepModeOff)});
      this.barSubItemScanSettingsSleepMode.Name = "barSubItemScanSettingsSleepMode";
      resources.ApplyResources(this.barSubItemScannerInformation, "barSubItemScannerInformation");
      this.barSubItemScannerInformation.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScannerInformation.Id = 87;
      this.barSubItemScannerInformation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.properties_16x16;
      this.barSubItemScannerInformation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItemScanSettingsScannerModel),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsSaveScannerInfo)});
      this.barSubItemScannerInformation.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
      this.barSubItemScannerInformation.Name = "barSubItemScannerInformation";
      resources.ApplyResources(this.barSubItemScanSettingsFeederSetup, "barSubItemScanSettingsFeederSetup");
      this.barSubItemScanSettingsFeederSetup.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsFeederSetup.Id = 86;
      this.barSubItemScanSettingsFeederSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
      this.barSubItemScanSettingsFeederSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_32x32;
      this.barSubItemScanSettingsFeederSetup.Name = "barSubItemScanSettingsFeederSetup";
      this.barSubItemScanSettingsFeederSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      resources.ApplyResources(this.barSubItemScanSettingsBlankPageDeleteSetup, "barSubItemScanSettingsBlankPageDeleteSetup");
      this.barSubItemScanSettingsBlankPageDeleteSetup.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsBlankPageDeleteSetup.Id = 89;
      this.barSubItemScanSettingsBlankPageDeleteSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
      this.barSubItemScanSettingsBlankPageDeleteSetup.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_32x32;
      this.barSubItemScanSettingsBlankPageDeleteSetup.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBlankSensitivityVeryBlank),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBlankSensitivityBlank),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBlankSensitivityNormal),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBlankSensitivityNoisy),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBlankSensitivityVeryNoisy),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemBlankSensitivityOnlyCheckBackSides)});
      this.barSubItemScanSettingsBlankPageDeleteSetup.Name = "barSubItemScanSettingsBlankPageDeleteSetup";
      this.barSubItemScanSettingsBlankPageDeleteSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barSubItemScanSettingsBlankPageDeleteSetup.ShowMenuCaption = true;
      resources.ApplyResources(this.barSubItemScanSettingsTextOrientationFront, "barSubItemScanSettingsTextOrientationFront");
      this.barSubItemScanSettingsTextOrientationFront.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsTextOrientationFront.Enabled = false;
      this.barSubItemScanSettingsTextOrientationFront.Id = 90;
      this.barSubItemScanSettingsTextOrientationFront.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
      this.barSubItemScanSettingsTextOrientationFront.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_32x32;
      this.barSubItemScanSettingsTextOrientationFront.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemScanSettingsFrontSideRotation),
      new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemScanSettingsBackSideRotation)});
      this.barSubItemScanSettingsTextOrientationFront.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
      this.barSubItemScanSettingsTextOrientationFront.Name = "barSubItemScanSettingsTextOrientationFront";
      this.barSubItemScanSettingsTextOrientationFront.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      resources.ApplyResources(this.barSubItemScanSettingsFrontSideRotation, "barSubItemScanSettingsFrontSideRotation");
      this.barSubItemScanSettingsFrontSideRotation.Enabled = false;
      this.barSubItemScanSettingsFrontSideRotation.Id = 539;
      this.barSubItemScanSettingsFrontSideRotation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
      this.barSubItemScanSettingsFrontSideRotation.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_32x32;
      this.barSubItemScanSettingsFrontSideRotation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsFrontSideRotate000),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsFrontSideRotate270),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsFrontSideRotate090),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsFrontSideRotate180)});
      this.barSubItemScanSettingsFrontSideRotation.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
      this.barSubItemScanSettingsFrontSideRotation.Name = "barSubItemScanSettingsFrontSideRotation";
      this.barSubItemScanSettingsFrontSideRotation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemScanSettingsFrontSideRotate000.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsFrontSideRotate000, "barButtonItemScanSettingsFrontSideRotate000");
      this.barButtonItemScanSettingsFrontSideRotate000.Id = 541;
      this.barButtonItemScanSettingsFrontSideRotate000.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
      this.barButtonItemScanSettingsFrontSideRotate000.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_32x32;
      this.barButtonItemScanSettingsFrontSideRotate000.Name = "barButtonItemScanSettingsFrontSideRotate000";
      this.barButtonItemScanSettingsFrontSideRotate270.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsFrontSideRotate270, "barButtonItemScanSettingsFrontSideRotate270");
      this.barButtonItemScanSettingsFrontSideRotate270.Id = 544;
      this.barButtonItemScanSettingsFrontSideRotate270.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_270_16x16;
      this.barButtonItemScanSettingsFrontSideRotate270.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_270_32x32;
      this.barButtonItemScanSettingsFrontSideRotate270.Name = "barButtonItemScanSettingsFrontSideRotate270";
      this.barButtonItemScanSettingsFrontSideRotate090.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsFrontSideRotate090, "barButtonItemScanSettingsFrontSideRotate090");
      this.barButtonItemScanSettingsFrontSideRotate090.Id = 542;
      this.barButtonItemScanSettingsFrontSideRotate090.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_90_16x16;
      this.barButtonItemScanSettingsFrontSideRotate090.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_90_32x32;
      this.barButtonItemScanSettingsFrontSideRotate090.Name = "barButtonItemScanSettingsFrontSideRotate090";
      this.barButtonItemScanSettingsFrontSideRotate180.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsFrontSideRotate180, "barButtonItemScanSettingsFrontSideRotate180");
      this.barButtonItemScanSettingsFrontSideRotate180.Enabled = false;
      this.barButtonItemScanSettingsFrontSideRotate180.Id = 543;
      this.barButtonItemScanSettingsFrontSideRotate180.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_180_16x16;
      this.barButtonItemScanSettingsFrontSideRotate180.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_180_32x32;
      this.barButtonItemScanSettingsFrontSideRotate180.Name = "barButtonItemScanSettingsFrontSideRotate180";
      resources.ApplyResources(this.barSubItemScanSettingsBackSideRotation, "barSubItemScanSettingsBackSideRotation");
      this.barSubItemScanSettingsBackSideRotation.Enabled = false;
      this.barSubItemScanSettingsBackSideRotation.Id = 540;
      this.barSubItemScanSettingsBackSideRotation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
      this.barSubItemScanSettingsBackSideRotation.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_32x32;
      this.barSubItemScanSettingsBackSideRotation.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBackSideRotate000),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBackSideRotate270),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBackSideRotate090),
      new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemScanSettingsBackSideRotate180)});
      this.barSubItemScanSettingsBackSideRotation.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
      this.barSubItemScanSettingsBackSideRotation.Name = "barSubItemScanSettingsBackSideRotation";
      this.barSubItemScanSettingsBackSideRotation.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      this.barButtonItemScanSettingsBackSideRotate000.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsBackSideRotate000, "barButtonItemScanSettingsBackSideRotate000");
      this.barButtonItemScanSettingsBackSideRotate000.Id = 545;
      this.barButtonItemScanSettingsBackSideRotate000.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
      this.barButtonItemScanSettingsBackSideRotate000.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_32x32;
      this.barButtonItemScanSettingsBackSideRotate000.Name = "barButtonItemScanSettingsBackSideRotate000";
      this.barButtonItemScanSettingsBackSideRotate270.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsBackSideRotate270, "barButtonItemScanSettingsBackSideRotate270");
      this.barButtonItemScanSettingsBackSideRotate270.Id = 548;
      this.barButtonItemScanSettingsBackSideRotate270.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_270_32x32;
      this.barButtonItemScanSettingsBackSideRotate270.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_270_32x32;
      this.barButtonItemScanSettingsBackSideRotate270.Name = "barButtonItemScanSettingsBackSideRotate270";
      this.barButtonItemScanSettingsBackSideRotate090.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsBackSideRotate090, "barButtonItemScanSettingsBackSideRotate090");
      this.barButtonItemScanSettingsBackSideRotate090.Id = 546;
      this.barButtonItemScanSettingsBackSideRotate090.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_90_16x16;
      this.barButtonItemScanSettingsBackSideRotate090.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_90_32x32;
      this.barButtonItemScanSettingsBackSideRotate090.Name = "barButtonItemScanSettingsBackSideRotate090";
      this.barButtonItemScanSettingsBackSideRotate180.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemScanSettingsBackSideRotate180, "barButtonItemScanSettingsBackSideRotate180");
      this.barButtonItemScanSettingsBackSideRotate180.Id = 547;
      this.barButtonItemScanSettingsBackSideRotate180.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_180_16x16;
      this.barButtonItemScanSettingsBackSideRotate180.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_180_32x32;
      this.barButtonItemScanSettingsBackSideRotate180.Name = "barButtonItemScanSettingsBackSideRotate180";
      resources.ApplyResources(this.barSubItemScanSettingsMultifeedSensitivity, "barSubItemScanSettingsMultifeedSensitivity");
      this.barSubItemScanSettingsMultifeedSensitivity.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsMultifeedSensitivity.Id = 91;
      this.barSubItemScanSettingsMultifeedSensitivity.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.level2_16x16;
      this.barSubItemScanSettingsMultifeedSensitivity.Name = "barSubItemScanSettingsMultifeedSensitivity";
      this.barSubItemScanSettingsMultifeedSensitivity.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources(this.barSubItemScanSettingsMultifeedAction, "barSubItemScanSettingsMultifeedAction");
      this.barSubItemScanSettingsMultifeedAction.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsMultifeedAction.Id = 92;
      this.barSubItemScanSettingsMultifeedAction.Name = "barSubItemScanSettingsMultifeedAction";
      resources.ApplyResources(this.barSubItemScanSettingsFeederSpeed, "barSubItemScanSettingsFeederSpeed");
      this.barSubItemScanSettingsFeederSpeed.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsFeederSpeed.Id = 93;
      this.barSubItemScanSettingsFeederSpeed.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fast_16x16;
      this.barSubItemScanSettingsFeederSpeed.Name = "barSubItemScanSettingsFeederSpeed";
      resources.ApplyResources(this.barSubItemScanSettingsFeedMode, "barSubItemScanSettingsFeedMode");
      this.barSubItemScanSettingsFeedMode.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
      this.barSubItemScanSettingsFeedMode.Id = 94;
      this.barSubItemScanSettingsFeedMode.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_16x16;
      this.barSubItemScanSettingsFeedMode.Name = "barSubItemScanSettingsFeedMode";
      this.barSubItemScanSettingsFeedMode.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources(this.barButtonItemPageEditingRotateLeft, "barButtonItemPageEditingRotateLeft");
      this.barButtonItemPageEditingRotateLeft.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingRotateLeft.Enabled = false;
      this.barButtonItemPageEditingRotateLeft.Id = 95;
      this.barButtonItemPageEditingRotateLeft.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_270_16x16;
      this.barButtonItemPageEditingRotateLeft.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_270_32x32;
      this.barButtonItemPageEditingRotateLeft.Name = "barButtonItemPageEditingRotateLeft";
      resources.ApplyResources(this.barButtonItemPageEditingRotateRight, "barButtonItemPageEditingRotateRight");
      this.barButtonItemPageEditingRotateRight.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingRotateRight.Enabled = false;
      this.barButtonItemPageEditingRotateRight.Id = 96;
      this.barButtonItemPageEditingRotateRight.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_90_16x16;
      this.barButtonItemPageEditingRotateRight.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_90_32x32;
      this.barButtonItemPageEditingRotateRight.Name = "barButtonItemPageEditingRotateRight";
      resources.ApplyResources(this.barButtonItemPageEditingRotate180, "barButtonItemPageEditingRotate180");
      this.barButtonItemPageEditingRotate180.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingRotate180.Enabled = false;
      this.barButtonItemPageEditingRotate180.Id = 97;
      this.barButtonItemPageEditingRotate180.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_180_16x16;
      this.barButtonItemPageEditingRotate180.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_180_32x32;
      this.barButtonItemPageEditingRotate180.Name = "barButtonItemPageEditingRotate180";
      resources.ApplyResources(this.barButtonItemPageEditingSelectRectangle, "barButtonItemPageEditingSelectRectangle");
      this.barButtonItemPageEditingSelectRectangle.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingSelectRectangle.Id = 98;
      this.barButtonItemPageEditingSelectRectangle.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rectangle_16x16;
      this.barButtonItemPageEditingSelectRectangle.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rectangle_32x32;
      this.barButtonItemPageEditingSelectRectangle.Name = "barButtonItemPageEditingSelectRectangle";
      this.barButtonItemPageEditingCrop.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemPageEditingCrop, "barButtonItemPageEditingCrop");
      this.barButtonItemPageEditingCrop.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingCrop.Enabled = false;
      this.barButtonItemPageEditingCrop.Id = 99;
      this.barButtonItemPageEditingCrop.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_16x16;
      this.barButtonItemPageEditingCrop.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_32x32;
      this.barButtonItemPageEditingCrop.Name = "barButtonItemPageEditingCrop";
      resources.ApplyResources(this.barButtonItemPageEditingCropSubmit, "barButtonItemPageEditingCropSubmit");
      this.barButtonItemPageEditingCropSubmit.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingCropSubmit.Enabled = false;
      this.barButtonItemPageEditingCropSubmit.Id = 99;
      this.barButtonItemPageEditingCropSubmit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_16x16;
      this.barButtonItemPageEditingCropSubmit.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_32x32;
      this.barButtonItemPageEditingCropSubmit.Name = "barButtonItemPageEditingCropSubmit";
      this.barButtonItemPageEditingCropSubmit.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources(this.barButtonItemPageEditingCropCancel, "barButtonItemPageEditingCropCancel");
      this.barButtonItemPageEditingCropCancel.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemPageEditingCropCancel.Enabled = false;
      this.barButtonItemPageEditingCropCancel.Id = 99;
      this.barButtonItemPageEditingCropCancel.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_16x16;
      this.barButtonItemPageEditingCropCancel.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.crop_tool_32x32;
      this.barButtonItemPageEditingCropCancel.Name = "barButtonItemPageEditingCropCancel";
      this.barButtonItemPageEditingCropCancel.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      resources.ApplyResources(this.barButtonItemRescan, "barButtonItemRescan");
      this.barButtonItemRescan.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescan.Enabled = false;
      this.barButtonItemRescan.Id = 101;
      this.barButtonItemRescan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rescan_multi_page_16x16;
      this.barButtonItemRescan.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rescan_multi_page_32x32;
      this.barButtonItemRescan.Name = "barButtonItemRescan";
      resources.ApplyResources(this.barButtonItemRescanMultifeed, "barButtonItemRescanMultifeed");
      this.barButtonItemRescanMultifeed.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanMultifeed.Enabled = false;
      this.barButtonItemRescanMultifeed.Id = 102;
      this.barButtonItemRescanMultifeed.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rescan_multi_feed_16x16;
      this.barButtonItemRescanMultifeed.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rescan_multi_feed_32x32;
      this.barButtonItemRescanMultifeed.Name = "barButtonItemRescanMultifeed";
      this.barButtonItemRescanSettingsFastFeeding.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemRescanSettingsFastFeeding, "barButtonItemRescanSettingsFastFeeding");
      this.barButtonItemRescanSettingsFastFeeding.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanSettingsFastFeeding.Enabled = false;
      this.barButtonItemRescanSettingsFastFeeding.GroupIndex = 42;
      this.barButtonItemRescanSettingsFastFeeding.Id = 105;
      this.barButtonItemRescanSettingsFastFeeding.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.fast_16x16;
      this.barButtonItemRescanSettingsFastFeeding.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.fast_32x32;
      this.barButtonItemRescanSettingsFastFeeding.Name = "barButtonItemRescanSettingsFastFeeding";
      this.barButtonItemRescanSettingsFastFeeding.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemRescanSettingsFastFeeding.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonItemRescanSettingsSlowFeeding.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemRescanSettingsSlowFeeding, "barButtonItemRescanSettingsSlowFeeding");
      this.barButtonItemRescanSettingsSlowFeeding.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanSettingsSlowFeeding.Enabled = false;
      this.barButtonItemRescanSettingsSlowFeeding.GroupIndex = 42;
      this.barButtonItemRescanSettingsSlowFeeding.Id = 106;
      this.barButtonItemRescanSettingsSlowFeeding.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.slow_16x16;
      this.barButtonItemRescanSettingsSlowFeeding.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.slow_32x32;
      this.barButtonItemRescanSettingsSlowFeeding.Name = "barButtonItemRescanSettingsSlowFeeding";
      this.barButtonItemRescanSettingsSlowFeeding.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemRescanSettingsSlowFeeding.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonItemRescanSettingsMultifeedDetect.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemRescanSettingsMultifeedDetect, "barButtonItemRescanSettingsMultifeedDetect");
      this.barButtonItemRescanSettingsMultifeedDetect.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanSettingsMultifeedDetect.Enabled = false;
      this.barButtonItemRescanSettingsMultifeedDetect.Id = 107;
      this.barButtonItemRescanSettingsMultifeedDetect.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.multifeed_detect_16x16;
      this.barButtonItemRescanSettingsMultifeedDetect.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.multifeed_detect_32x32;
      this.barButtonItemRescanSettingsMultifeedDetect.Name = "barButtonItemRescanSettingsMultifeedDetect";
      this.barButtonItemRescanSettingsMultifeedDetect.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemRescanSettingsMultifeedDetect.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
      this.barButtonItemRescanSettingsOneSide.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemRescanSettingsOneSide, "barButtonItemRescanSettingsOneSide");
      this.barButtonItemRescanSettingsOneSide.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanSettingsOneSide.Enabled = false;
      this.barButtonItemRescanSettingsOneSide.GroupIndex = 33;
      this.barButtonItemRescanSettingsOneSide.Id = 108;
      this.barButtonItemRescanSettingsOneSide.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_16x16;
      this.barButtonItemRescanSettingsOneSide.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_32x32;
      this.barButtonItemRescanSettingsOneSide.Name = "barButtonItemRescanSettingsOneSide";
      this.barButtonItemRescanSettingsBothSides.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
      resources.ApplyResources(this.barButtonItemRescanSettingsBothSides, "barButtonItemRescanSettingsBothSides");
      this.barButtonItemRescanSettingsBothSides.CategoryGuid = new System.Guid("59d8f5ea-98a2-4e36-baae-b7a9709a2267");
      this.barButtonItemRescanSettingsBothSides.Enabled = false;
      this.barButtonItemRescanSettingsBothSides.GroupIndex = 33;
      this.barButtonItemRescanSettingsBothSides.Id = 109;
      this.barButtonItemRescanSettingsBothSides.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.duplex_16x16;
      this.barButtonItemRescanSettingsBothSides.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.duplex_32x32;
      this.barButtonItemRescanSettingsBothSides.Name = "barButtonItemRescanSettingsBothSides";
      resources.ApplyResources(this.barEditItemCurrentImageIndex, "barEditItemCurrentImageIndex");
      this.barEditItemCurrentImageIndex.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
      this.barEditItemCurrentImageIndex.Edit = this.repositoryItemTextEdit8;
      this.barEditItemCurrentImageIndex.Enabled = false;
      this.barEditItemCurrentImageIndex.Id = 110;
      this.barEditItemCurrentImageIndex.Name = "barEditItemCurrentImageIndex";
      resources.ApplyResources(this.repositoryItemTextEdit8, "repositoryItemTextEdit8");
      this.repositoryItemTextEdit8.Mask.EditMask = resources.GetString("repositoryItemTextEdit8.Mask.EditMask");
      this.repositoryItemTextEdit8.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit8.Mask.MaskType")));
      this.repositoryItemTextEdit8.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEdit8.Mask.UseMaskAsDisplayFormat")));
      this.repositoryItemTextEdit8.Name = "repositoryItemTextEdit8";
      resources.ApplyResources(this.barButtonItemDocumentEditingDeleteDocument, "barButtonItemDocumentEditingDeleteDocument");
      this.barButtonItemDocumentEditingDeleteDocument.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
      this.barButtonItemDocumentEditingDeleteDocument.Enabled = false;
      this.barButtonItemDocumentEditingDeleteDocument.Id = 111;
      this.barButtonItemDocumentEditingDeleteDocument.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_document_16x16;
      this.barButtonItemDocumentEditingDeleteDocument.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_document_32x32;
      this.barButtonItemDocumentEditingDeleteDocument.Name = "barButtonItemDocumentEditingDeleteDocument";
      resources.ApplyResources(this.barButtonItemDocumentEditingDeleteEndOfDocument, "barButtonItemDocumentEditingDeleteEndOfDocument");
      this.barButtonItemDocumentEditingDeleteEndOfDocument.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
      this.barButtonItemDocumentEditingDeleteEndOfDocument.Enabled = false;
      this.barButtonItemDocumentEditingDeleteEndOfDocument.Id = 112;
      this.barButtonItemDocumentEditingDeleteEndOfDocument.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_end_of_document_16x16;
      this.barButtonItemDocumentEditingDeleteEndOfDocument.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_end_of_document_32x32;
      this.barButtonItemDocumentEditingDeleteEndOfDocument.Name = "barButtonItemDocumentEditingDeleteEndOfDocument";
      resources.ApplyResources(this.barButtonItemDocumentEditingSplitDocument, "barButtonItemDocumentEditingSplitDocument");
      this.barButtonItemDocumentEditingSplitDocument.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
      this.barButtonItemDocumentEditingSplitDocument.Enabled = false;
      this.barButtonItemDocumentEditingSplitDocument.Id = 113;
      this.barButtonItemDocumentEditingSplitDocument.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.split_document_16x16;
      this.barButtonItemDocumentEditingSplitDocument.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.split_document_32x32;
      this.barButtonItemDocumentEditingSplitDocument.Name = "barButtonItemDocumentEditingSplitDocument";
      resources.ApplyResources(this.barButtonItemDocumentEditingMergeDocuments, "barButtonItemDocumentEditingMergeDocuments");
      this.barButtonItemDocumentEditingMergeDocuments.CategoryGuid = new System.Guid("ffaf5443-3c63-4fca-b4f6-42bcac400e3d");
      this.barButtonItemDocumentEditingMergeDocuments.Enabled = false;
      this.barButtonItemDocumentEditingMergeDocuments.Id = 114;
      this.barButtonItemDocumentEditingMergeDocuments.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.merge_documents_16x16;
      this.barButtonItemDocumentEditingMergeDocuments.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.merge_documents_32x32;
      this.barButtonItemDocumentEditingMergeDocuments.Name = "barButtonItemDocumentEditingMergeDocuments";
      resources.ApplyResources(this.barEditItemJobSettingsBatchPath, "barEditItemJobSettingsBatchPath");
      this.barEditItemJobSettingsBatchPath.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
      this.barEditItemJobSettingsBatchPath.Edit = this.repositoryItemTextEdit9;
      this.barEditItemJobSettingsBatchPath.Enabled = false;
      this.barEditItemJobSettingsBatchPath.Id = 115;
      this.barEditItemJobSettingsBatchPath.Name = "barEditItemJobSettingsBatchPath";
      resources.ApplyResources(this.repositoryItemTextEdit9, "repositoryItemTextEdit9");
      this.repositoryItemTextEdit9.Name = "repositoryItemTextEdit9";
      this.repositoryItemTextEdit9.ReadOnly = true;
      resources.ApplyResources(this.barButtonItemRenameJob, "barButtonItemRenameJob");
      this.barButtonItemRenameJob.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
      this.barButtonItemRenameJob.Enabled = false;
      this.barButtonItemRenameJob.Id = 118;
      this.barButtonItemRenameJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.rename_16x16;
      this.barButtonItemRenameJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.rename_32x32;
      this.barButtonItemRenameJob.Name = "barButtonItemRenameJob";
      this.barButtonItemRenameJob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      resources.ApplyResources(this.barButtonItemJobSettingsBrowBatchPath, "barButtonItemJobSettingsBrowBatchPath");
      this.barButtonItemJobSettingsBrowBatchPath.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
      this.barButtonItemJobSettingsBrowBatchPath.Enabled = false;
      this.barButtonItemJobSettingsBrowBatchPath.Id = 120;
      this.barButtonItemJobSettingsBrowBatchPath.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.browse_16x16;
      this.barButtonItemJobSettingsBrowBatchPath.Name = "barButtonItemJobSettingsBrowBatchPath";
      this.barButtonItemJobSettingsBrowBatchPath.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
      this.barButtonItemMasterImageSaveMode.AllowAllUp = true;
      this.barButtonItemMasterImageSaveMode.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
    }

    #endregion
  }
}
