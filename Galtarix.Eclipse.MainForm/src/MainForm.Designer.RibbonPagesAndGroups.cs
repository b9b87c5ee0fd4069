/*
 * Lays out the ribbon tabs, groups, status bar and editor settings, assigning key tips and
 * localized resources.
 */
namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, Galtarix.Eclipse.EclipseTools.IRibbonForm, Galtarix.VRS.UI.Common.Tools.IMainForm, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Creates none of the items or groups it uses; each must already exist, or the first
        /// access to it throws.
        /// </summary>
        private void InitializeComponentPart14()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabDocument.KeyTip = "M";
            this.tabDocument.Name = "tabDocument";
            resources.ApplyResources(this.tabDocument, "tabDocument");

            //
            // groupDocument_Current
            //
            this.groupDocument_Current.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupDocument_Current.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupDocument_Current.ItemLinks.Add(this.barEditItemScanningDocument, "DO");
            this.groupDocument_Current.ItemLinks.Add(this.barEditItemCurrentImageIndex, "I");
            this.groupDocument_Current.ItemLinks.Add(this.barStaticItemDummyDocument, "0");
            this.groupDocument_Current.ItemLinks.Add(this.barButtonItemNewDocumentSmallButton, "N");
            this.groupDocument_Current.ItemLinks.Add(this.barStaticItemDummyDocument, "1");
            this.groupDocument_Current.ItemLinks.Add(this.barStaticItemDummyDocument, "2");
            this.groupDocument_Current.KeyTip = "CU";
            this.groupDocument_Current.Name = "groupDocument_Current";
            resources.ApplyResources(this.groupDocument_Current, "groupDocument_Current");
            //
            // groupDocument_Corrections
            //
            this.groupDocument_Corrections.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupDocument_Corrections.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupDocument_Corrections.ItemLinks.Add(this.barButtonItemDocumentEditingDeleteDocument, "DE");
            this.groupDocument_Corrections.ItemLinks.Add(this.barButtonItemDocumentEditingDeleteEndOfDocument, "DL");
            this.groupDocument_Corrections.KeyTip = "CO";
            this.groupDocument_Corrections.Name = "groupDocument_Corrections";
            resources.ApplyResources(this.groupDocument_Corrections, "groupDocument_Corrections");
            //
            // tabRescan
            //
            this.tabRescan.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupRescan_Rescan,
                this.groupRescan_RescanSettings});
            this.tabRescan.KeyTip = "E";
            this.tabRescan.Name = "tabRescan";
            resources.ApplyResources(this.tabRescan, "tabRescan");
            this.tabRescan.Visible = false;
            //
            // groupRescan_Rescan
            //
            this.groupRescan_Rescan.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupRescan_Rescan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupRescan_Rescan.ItemLinks.Add(this.barButtonItemRescan, "RS");
            this.groupRescan_Rescan.ItemLinks.Add(this.barButtonItemRescanMultifeed, "RC");
            this.groupRescan_Rescan.ItemLinks.Add(this.barButtonItemRescanInsert, "IN");
            this.groupRescan_Rescan.ItemLinks.Add(this.barButtonItemStopScan, "ST");
            this.groupRescan_Rescan.KeyTip = "RE";
            this.groupRescan_Rescan.Name = "groupRescan_Rescan";
            resources.ApplyResources(this.groupRescan_Rescan, "groupRescan_Rescan");
            //
            // groupRescan_RescanSettings
            //
            this.groupRescan_RescanSettings.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupRescan_RescanSettings.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsFlatbed, "FL");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsADF, "FE");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsFastFeeding, true, "FA");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsSlowFeeding, "SL");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsMultifeedDetect, "M");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barSubItemImprinterSettingsRescan, true, "A");
            this.groupRescan_RescanSettings.ItemLinks.Add(this.barButtonItemRescanSettingsImprinterOnOff, "IM");
            this.groupRescan_RescanSettings.KeyTip = "RA";
            this.groupRescan_RescanSettings.Name = "groupRescan_RescanSettings";
            resources.ApplyResources(this.groupRescan_RescanSettings, "groupRescan_RescanSettings");
            //
            // tabVrsCorrections
            //
            this.tabVrsCorrections.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupVrsCorrections_Corrections,
                this.groupVrsCorrections_AutomaticCorrections,
                this.groupVrsCorrections_ManualCorrections,
                this.groupVrsCorrections_Clarity,
                this.groupVrsCorrections_BWFilters,
                this.groupVrsCorrections_Reset,
                this.groupVrsColorCorrections_Background,
                this.groupVrsColorCorrections_Reset});
            this.tabVrsCorrections.KeyTip = "V";
            this.tabVrsCorrections.Name = "tabVrsCorrections";
            resources.ApplyResources(this.tabVrsCorrections, "tabVrsCorrections");
            //
            // groupVrsCorrections_Corrections
            //
            this.groupVrsCorrections_Corrections.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_Corrections.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_Corrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsSettings, "GE");
            this.groupVrsCorrections_Corrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsColorSettings, "O11");
            this.groupVrsCorrections_Corrections.ItemLinks.Add(this.barButtonItemVRSColorCorrectionsSwitchToBW, true, "BW");
            this.groupVrsCorrections_Corrections.ItemLinks.Add(this.barButtonItemVRSColorCorrectionsSwitchToGray, "GR");
            this.groupVrsCorrections_Corrections.ItemLinks.Add(this.barButtonItemVRSColorCorrectionsSwitchToColor, "OL");
            this.groupVrsCorrections_Corrections.KeyTip = "O10";
            this.groupVrsCorrections_Corrections.Name = "groupVrsCorrections_Corrections";
            this.groupVrsCorrections_Corrections.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupVrsCorrections_Corrections, "groupVrsCorrections_Corrections");
            //
            // groupVrsCorrections_AutomaticCorrections
            //
            this.groupVrsCorrections_AutomaticCorrections.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_AutomaticCorrections.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsDeskew, "D");
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsAutoCrop, "AT");
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsEdgeCleanup, "EC");
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsEdgeFill, "EF");
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSCorrectionsHolePunchRemoval, "HO");
            this.groupVrsCorrections_AutomaticCorrections.ItemLinks.Add(this.barButtonItemVRSAutoRotate, true, "AO");
            this.groupVrsCorrections_AutomaticCorrections.KeyTip = "AU";
            this.groupVrsCorrections_AutomaticCorrections.Name = "groupVrsCorrections_AutomaticCorrections";
            resources.ApplyResources(this.groupVrsCorrections_AutomaticCorrections, "groupVrsCorrections_AutomaticCorrections");
            //
            // groupVrsCorrections_ManualCorrections
            //
            this.groupVrsCorrections_ManualCorrections.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_ManualCorrections.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barButtonItemPageEditingRotateLeft, true, "90");
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barButtonItemPageEditingRotateRight, "91");
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barButtonItemPageEditingRotate180, "1");
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barStaticItemVRSRotateFullDegrees, true);
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barEditItemTrackBarVRSRotateFullDegrees);
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barStaticItemVRSRotateTenthsofDegrees);
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barEditItemTrackBarVRSRotateTenthsofDegrees);
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barEditItemSpinEditVRSAngle);
            this.groupVrsCorrections_ManualCorrections.ItemLinks.Add(this.barButtonItemPageEditingCrop, "RO");
            this.groupVrsCorrections_ManualCorrections.KeyTip = "MC";
            this.groupVrsCorrections_ManualCorrections.Name = "groupVrsCorrections_ManualCorrections";
            resources.ApplyResources(this.groupVrsCorrections_ManualCorrections, "groupVrsCorrections_ManualCorrections");
            //
            // groupVrsCorrections_Clarity
            //
            this.groupVrsCorrections_Clarity.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_Clarity.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsBrightness, "0");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsContrast, "2");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsGamma, "3");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSCorrectionsBrightness, "4");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSCorrectionsContrast, "50");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemSpinEditVRSCorrectionsGamma, "51");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness, true, "52");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemCheckEditVRSCorrectionsAdvancedContrast, "53");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsAdvancedContrast, "L");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barStaticItemDummyVRSClarity, "54");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barStaticItemDummyVRSClarity, "55");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barStaticItemVRSCorrectionsAdvancedClarity, "HI");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barStaticNullText, "70");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barButtonItemAdvancedClarity, "8");
            this.groupVrsCorrections_Clarity.ItemLinks.Add(this.barStaticNullText, "71");
            this.groupVrsCorrections_Clarity.KeyTip = "CA";
            this.groupVrsCorrections_Clarity.Name = "groupVrsCorrections_Clarity";
            resources.ApplyResources(this.groupVrsCorrections_Clarity, "groupVrsCorrections_Clarity");
            //
            // groupVrsCorrections_BWFilters
            //
            this.groupVrsCorrections_BWFilters.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_BWFilters.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsThickness, "56");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barEditItemTrackBarVRSCorrectionsDeSpeckle, "57");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barStaticItemDummyVRSBWFilters, "58");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barStaticItemVRSCorrectionsThick, "59");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barStaticItemVRSCorrectionsDeSpeckle, "60");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barStaticItemDummyVRSBWFilters, "61");
            this.groupVrsCorrections_BWFilters.ItemLinks.Add(this.barButtonItemVRSCorrectionsHalftone);
            this.groupVrsCorrections_BWFilters.KeyTip = "BF";
            this.groupVrsCorrections_BWFilters.Name = "groupVrsCorrections_BWFilters";
            this.groupVrsCorrections_BWFilters.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupVrsCorrections_BWFilters, "groupVrsCorrections_BWFilters");
            //
            // groupVrsCorrections_Reset
            //
            this.groupVrsCorrections_Reset.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsCorrections_Reset.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsCorrections_Reset.ItemLinks.Add(this.barButtonItemVRSCorrectionsReset, "OR");
            this.groupVrsCorrections_Reset.KeyTip = "RE";
            this.groupVrsCorrections_Reset.Name = "groupVrsCorrections_Reset";
            this.groupVrsCorrections_Reset.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupVrsCorrections_Reset, "groupVrsCorrections_Reset");
            //
            // groupVrsColorCorrections_Background
            //
            this.groupVrsColorCorrections_Background.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsColorCorrections_Background.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barButtonItemVRSColorCorrectionsSmoothing, "S");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barStaticItemDummyVRSBackground, true, "62");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel, "63");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barStaticItemDummyVRSBackground, "64");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barStaticItemDummyVRSBackground, "65");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barStaticItemVRSColorCorrectionsSmoothingHigh, "66");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barStaticItemDummyVRSBackground, "67");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel, "68");
            this.groupVrsColorCorrections_Background.ItemLinks.Add(this.barButtonItemVRSColorCorrectionsBackgroundtoWhite, true, "BC");
            this.groupVrsColorCorrections_Background.KeyTip = "BA";
            this.groupVrsColorCorrections_Background.Name = "groupVrsColorCorrections_Background";
            resources.ApplyResources(this.groupVrsColorCorrections_Background, "groupVrsColorCorrections_Background");
            this.groupVrsColorCorrections_Background.Visible = false;
            //
            // groupVrsColorCorrections_Reset
            //
            this.groupVrsColorCorrections_Reset.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupVrsColorCorrections_Reset.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupVrsColorCorrections_Reset.ItemLinks.Add(this.barButtonItemVRSCorrectionsReset, "OI");
            this.groupVrsColorCorrections_Reset.KeyTip = "RS";
            this.groupVrsColorCorrections_Reset.Name = "groupVrsColorCorrections_Reset";
            this.groupVrsColorCorrections_Reset.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupVrsColorCorrections_Reset, "groupVrsColorCorrections_Reset");
            this.groupVrsColorCorrections_Reset.Visible = false;
            //
            // tabJobSetup
            //
            this.tabJobSetup.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupJobSetup_Destination,
                this.groupJobSetup_Profile,
                this.groupJobSetup_Raw,
                this.groupJobSetup_Separation,
                this.groupJobSetup_ImprintingAndAnnotation,
                this.groupJobSetup_Release});
            this.tabJobSetup.KeyTip = "T";
            this.tabJobSetup.Name = "tabJobSetup";
            resources.ApplyResources(this.tabJobSetup, "tabJobSetup");
            //
            // groupJobSetup_Destination
            //
            this.groupJobSetup_Destination.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_Destination.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_Destination.ItemLinks.Add(this.barEditItemCurrentJob, "J");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barEditItemJobSettingsBatchPath, "BA");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barEditItemNextBatchName, "NE");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barButtonItemNewJob, "NW");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barButtonItemJobSettingsBrowBatchPath, "BR");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barStaticItemDummyDestination, "0");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barButtonItemRenameJob, "RE");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barStaticItemDummyDestination, "1");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barStaticItemDummyDestination, "2");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barButtonItemDeleteJob, "DL");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barStaticItemDummyDestination, "3");
            this.groupJobSetup_Destination.ItemLinks.Add(this.barStaticItemDummyDestination, "4");
            this.groupJobSetup_Destination.KeyTip = "DE";
            this.groupJobSetup_Destination.Name = "groupJobSetup_Destination";
            resources.ApplyResources(this.groupJobSetup_Destination, "groupJobSetup_Destination");
            //
            // groupJobSetup_Profile
            //
            this.groupJobSetup_Profile.AllowTextClipping = false;
            this.groupJobSetup_Profile.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_Profile.ItemLinks.Add(this.barEditItemDefaultProfile, "94");
            this.groupJobSetup_Profile.ItemLinks.Add(this.barStaticItemDefaultProfile, "95");
            this.groupJobSetup_Profile.ItemLinks.Add(this.barStaticItem1, "97");
            this.groupJobSetup_Profile.KeyTip = "AS";
            this.groupJobSetup_Profile.Name = "groupJobSetup_Profile";
            this.groupJobSetup_Profile.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupJobSetup_Profile, "groupJobSetup_Profile");
            //
            // groupJobSetup_Raw
            //
            this.groupJobSetup_Raw.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_Raw.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_Raw.ItemLinks.Add(this.barSubItemMasterImageColorMode, "CO");
            this.groupJobSetup_Raw.KeyTip = "RA";
            this.groupJobSetup_Raw.Name = "groupJobSetup_Raw";
            resources.ApplyResources(this.groupJobSetup_Raw, "groupJobSetup_Raw");
            //
            // groupJobSetup_Separation
            //
            this.groupJobSetup_Separation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_Separation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_Separation.ItemLinks.Add(this.barButtonItemDocumentSeparationSetup, "DO", "DC");
            this.groupJobSetup_Separation.KeyTip = "SE";
            this.groupJobSetup_Separation.Name = "groupJobSetup_Separation";
            resources.ApplyResources(this.groupJobSetup_Separation, "groupJobSetup_Separation");
            //
            // groupJobSetup_ImprintingAndAnnotation
            //
            this.groupJobSetup_ImprintingAndAnnotation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_ImprintingAndAnnotation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barEditItemImprintingString, "5");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "6");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "7");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barSubItemImprintingStringSetup, "ST");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "8");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "90");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barButtonItemImprintingHelp, "IP");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "91");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barStaticItemDummyImprinting, "92");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barSubItemImprintingCounterSetup, true, "CU");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barButtonItemImprinting, "IR");
            this.groupJobSetup_ImprintingAndAnnotation.ItemLinks.Add(this.barButtonItemImprintingAnnotation, "AN");
            this.groupJobSetup_ImprintingAndAnnotation.KeyTip = "IM";
            this.groupJobSetup_ImprintingAndAnnotation.Name = "groupJobSetup_ImprintingAndAnnotation";
            resources.ApplyResources(this.groupJobSetup_ImprintingAndAnnotation, "groupJobSetup_ImprintingAndAnnotation");
            this.groupJobSetup_ImprintingAndAnnotation.Visible = false;
            //
            // groupJobSetup_Release
            //
            this.groupJobSetup_Release.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_Release.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemReleaseScript, "93");
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemPDFOptions, "P");
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemDeleteFirstPage, "990");
            this.groupJobSetup_Release.ItemLinks.Add(this.barButtonItemReleaseScriptSetup, "96");
            this.groupJobSetup_Release.ItemLinks.Add(this.barButtonItemPDFOptionsSetup, "991");
            this.groupJobSetup_Release.ItemLinks.Add(this.barStaticItemDummyRelease, "98");
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemDeleteBatchAfterExport, true, "992");
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemCreateNewBatchAfterExport, "993");
            this.groupJobSetup_Release.ItemLinks.Add(this.barEditItemBackgroundExport, "994");
            this.groupJobSetup_Release.KeyTip = "RL";
            this.groupJobSetup_Release.Name = "groupJobSetup_Release";
            resources.ApplyResources(this.groupJobSetup_Release, "groupJobSetup_Release");
            //
            // tabBarCodes
            //
            this.tabBarCodes.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupBarCodes_Separation,
                this.groupBarCodes_BarCodes,
                this.groupBarCodes_DefineBarCodes,
                this.groupBarCodes_LinkIndexSetup});
            this.tabBarCodes.KeyTip = "K";
            this.tabBarCodes.Name = "tabBarCodes";
            resources.ApplyResources(this.tabBarCodes, "tabBarCodes");
            this.tabBarCodes.Visible = false;
            //
            // groupBarCodes_Separation
            //
            this.groupBarCodes_Separation.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupBarCodes_Separation.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupBarCodes_Separation.ItemLinks.Add(this.barStaticItemDummyBarCodesDocSeparation, "0");
            this.groupBarCodes_Separation.ItemLinks.Add(this.barButtonItemDocumentSeparationBarCodes, "TY", "TP");
            this.groupBarCodes_Separation.ItemLinks.Add(this.barStaticItemDummyBarCodesDocSeparation, "4");
            this.groupBarCodes_Separation.KeyTip = "S";
            this.groupBarCodes_Separation.Name = "groupBarCodes_Separation";
            resources.ApplyResources(this.groupBarCodes_Separation, "groupBarCodes_Separation");
            //
            // groupBarCodes_BarCodes
            //
            this.groupBarCodes_BarCodes.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupBarCodes_BarCodes.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupBarCodes_BarCodes.ItemLinks.Add(this.barStaticItemDummyBarCodesIndex, "5");
            this.groupBarCodes_BarCodes.ItemLinks.Add(this.barSubItemIndexSetupBarCodeType, "TE");
            this.groupBarCodes_BarCodes.ItemLinks.Add(this.barStaticItemDummyBarCodesIndex, "6");
            this.groupBarCodes_BarCodes.KeyTip = "I";
            this.groupBarCodes_BarCodes.Name = "groupBarCodes_BarCodes";
            resources.ApplyResources(this.groupBarCodes_BarCodes, "groupBarCodes_BarCodes");
            //
            // groupBarCodes_DefineBarCodes
            //
            this.groupBarCodes_DefineBarCodes.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupBarCodes_DefineBarCodes.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barEditItemIndexSetupBarCodeChecksum, "7");
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barEditItemSpinIndexSetupMinCharBarcode, "M");
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barEditItemIndexSetupBarCodeFormat, "FO");
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barStaticItemDummyBarCodesFilters, "8");
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barStaticItemDummyBarCodesFilters, "910");
            this.groupBarCodes_DefineBarCodes.ItemLinks.Add(this.barSubItemIndexSetupBarCodeFormat, "B");
            this.groupBarCodes_DefineBarCodes.KeyTip = "FI";
            this.groupBarCodes_DefineBarCodes.Name = "groupBarCodes_DefineBarCodes";
            resources.ApplyResources(this.groupBarCodes_DefineBarCodes, "groupBarCodes_DefineBarCodes");
            //
            // groupBarCodes_LinkIndexSetup
            //
            this.groupBarCodes_LinkIndexSetup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupBarCodes_LinkIndexSetup.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupBarCodes_LinkIndexSetup.ItemLinks.Add(this.barStaticItemBarCodesTutorial, "911");
            this.groupBarCodes_LinkIndexSetup.ItemLinks.Add(this.barStaticItemBarCodesTutorial1, "1");
            this.groupBarCodes_LinkIndexSetup.ItemLinks.Add(this.barStaticItemBarCodesTutorial2, "2");
            this.groupBarCodes_LinkIndexSetup.ItemLinks.Add(this.barStaticItemBarCodesTutorial3, "3");
            this.groupBarCodes_LinkIndexSetup.KeyTip = "L";
            this.groupBarCodes_LinkIndexSetup.Name = "groupBarCodes_LinkIndexSetup";
            resources.ApplyResources(this.groupBarCodes_LinkIndexSetup, "groupBarCodes_LinkIndexSetup");
            //
            // tabIndexSetup
            //
            this.tabIndexSetup.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupIndexSetup_IndexFields,
                this.groupIndexSetup_DefineIndexFields,
                this.groupJobSetup_OCR,
                this.groupValidationScript});
            this.tabIndexSetup.KeyTip = "I";
            this.tabIndexSetup.Name = "tabIndexSetup";
            resources.ApplyResources(this.tabIndexSetup, "tabIndexSetup");
            //
            // groupIndexSetup_IndexFields
            //
            this.groupIndexSetup_IndexFields.AllowTextClipping = false;
            this.groupIndexSetup_IndexFields.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupIndexSetup_IndexFields.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupIndexSetup_IndexFields.ItemLinks.Add(this.barStaticItemDummyIndexFields, true, "0");
            this.groupIndexSetup_IndexFields.ItemLinks.Add(this.barButtonItemIndexSetupNewIndexField, "NE");
            this.groupIndexSetup_IndexFields.ItemLinks.Add(this.barButtonItemIndexSetupDeleteIndexField, "DE");
            this.groupIndexSetup_IndexFields.ItemLinks.Add(this.barStaticItemDummyIndexField, "1");
            this.groupIndexSetup_IndexFields.ItemLinks.Add(this.barEditItemIndexSetupFields, "2");
            this.groupIndexSetup_IndexFields.KeyTip = "IN";
            this.groupIndexSetup_IndexFields.Name = "groupIndexSetup_IndexFields";
            this.groupIndexSetup_IndexFields.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
            resources.ApplyResources(this.groupIndexSetup_IndexFields, "groupIndexSetup_IndexFields");
            //
            // groupIndexSetup_DefineIndexFields
            //
            this.groupIndexSetup_DefineIndexFields.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupIndexSetup_DefineIndexFields.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexSetupEntryLabel, "LA");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexSetupEntryDefault, "DA");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemCheckIndexSetupShowInDocTitle, "3");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barStaticItemDummyIndexFieldsDefine, "4");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barButtonItemChoiceDefaultItems, "8");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barSubItemIndexSetupDefaultSetup, "DU");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barStaticItemDummyIndexFieldsDefine, "5");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexSetupIndexLocatedOnPage, "OP");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barButtonItemIndexSetupStickyValue, "ST");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexSetupEntryReadOnly, "6");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexSetupType, true, "TY");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemIndexFieldFormat, "VA");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barEditItemSpinIndexSetupMinLength, "MI");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barButtonItemIndexSetupTypeSetup, "TP");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barSubItemIndexFieldFormatSetup, "ID");
            this.groupIndexSetup_DefineIndexFields.ItemLinks.Add(this.barCheckEditIndexFieldRequired, "7");
            this.groupIndexSetup_DefineIndexFields.KeyTip = "DF";
            this.groupIndexSetup_DefineIndexFields.Name = "groupIndexSetup_DefineIndexFields";
            resources.ApplyResources(this.groupIndexSetup_DefineIndexFields, "groupIndexSetup_DefineIndexFields");
            this.groupIndexSetup_DefineIndexFields.Visible = false;
            //
            // groupJobSetup_OCR
            //
            this.groupJobSetup_OCR.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupJobSetup_OCR.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupJobSetup_OCR.ItemLinks.Add(this.barButtonItemTemplateMode, "TE");
            this.groupJobSetup_OCR.ItemLinks.Add(this.barButtonItemLassoMode, true, "LS");
            this.groupJobSetup_OCR.ItemLinks.Add(this.barButtonItemKeepZones, "ME");
            this.groupJobSetup_OCR.ItemLinks.Add(this.barButtonItemZonalOCRSetup, true, "SE");
            this.groupJobSetup_OCR.KeyTip = "OC";
            this.groupJobSetup_OCR.Name = "groupJobSetup_OCR";
            resources.ApplyResources(this.groupJobSetup_OCR, "groupJobSetup_OCR");
            //
            // groupValidationScript
            //
            this.groupValidationScript.AllowTextClipping = false;
            this.groupValidationScript.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupValidationScript.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupValidationScript.ItemLinks.Add(this.barButtonItemNewValidationScript, "NW");
            this.groupValidationScript.ItemLinks.Add(this.barButtonItemEditValidationScript, "EV");
            this.groupValidationScript.ItemLinks.Add(this.barButtonItemDeleteValidationScript, "DL");
            this.groupValidationScript.KeyTip = "VL";
            this.groupValidationScript.Name = "groupValidationScript";
            resources.ApplyResources(this.groupValidationScript, "groupValidationScript");
            //
            // tabHelp
            //
            this.tabHelp.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
                this.groupHelp_Support,
                this.groupHelp_License,
                this.groupHelp_Themes});
            this.tabHelp.KeyTip = "L";
            this.tabHelp.Name = "tabHelp";
            resources.ApplyResources(this.tabHelp, "tabHelp");
            //
            // groupHelp_Support
            //
            this.groupHelp_Support.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHelp_Support.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHelp_Support.ItemLinks.Add(this.barButtonItemHelp, "HL");
            this.groupHelp_Support.ItemLinks.Add(this.barButtonItemAbout, "AB");
            this.groupHelp_Support.ItemLinks.Add(this.barButtonItemRegisterNow, true, "RE");
            this.groupHelp_Support.KeyTip = "SU";
            this.groupHelp_Support.Name = "groupHelp_Support";
            resources.ApplyResources(this.groupHelp_Support, "groupHelp_Support");
            //
            // groupHelp_License
            //
            this.groupHelp_License.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHelp_License.ItemLinks.Add(this.barButtonItemActivate, "AC");
            this.groupHelp_License.ItemLinks.Add(this.barButtonItemDeactivate, "D");
            this.groupHelp_License.ItemLinks.Add(this.barButtonItemRegister, "RG");
            this.groupHelp_License.KeyTip = "LI";
            this.groupHelp_License.Name = "groupHelp_License";
            resources.ApplyResources(this.groupHelp_License, "groupHelp_License");
            //
            // groupHelp_Themes
            //
            this.groupHelp_Themes.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.groupHelp_Themes.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
            this.groupHelp_Themes.ItemLinks.Add(this.skinRibbonGalleryBarItemMain, "TM");
            this.groupHelp_Themes.KeyTip = "TH";
            this.groupHelp_Themes.Name = "groupHelp_Themes";
            resources.ApplyResources(this.groupHelp_Themes, "groupHelp_Themes");

            // 
            // repositoryItemTextEdit6
            // 
            resources.ApplyResources(this.repositoryItemTextEdit6, "repositoryItemTextEdit6");
            this.repositoryItemTextEdit6.Name = "repositoryItemTextEdit6";
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.LinesCount = 7;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            // 
            // repositoryItemTextEdit12
            // 
            resources.ApplyResources(this.repositoryItemTextEdit12, "repositoryItemTextEdit12");
            this.repositoryItemTextEdit12.Name = "repositoryItemTextEdit12";
            // 
            // repositoryItemComboBoxImprintingCounterLength
            // 
            resources.ApplyResources(this.repositoryItemComboBoxImprintingCounterLength, "repositoryItemComboBoxImprintingCounterLength");
            this.repositoryItemComboBoxImprintingCounterLength.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxImprintingCounterLength.Buttons")))) });
            this.repositoryItemComboBoxImprintingCounterLength.DropDownRows = 25;
            this.repositoryItemComboBoxImprintingCounterLength.Items.AddRange(new object[] {
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items1"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items2"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items3"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items4"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items5"),
            resources.GetString("repositoryItemComboBoxImprintingCounterLength.Items6")});
            this.repositoryItemComboBoxImprintingCounterLength.Name = "repositoryItemComboBoxImprintingCounterLength";
            // 
            // repositoryItemTextEdit13
            // 
            resources.ApplyResources(this.repositoryItemTextEdit13, "repositoryItemTextEdit13");
            this.repositoryItemTextEdit13.Name = "repositoryItemTextEdit13";
            // 
            // repositoryItemTextEdit14
            // 
            resources.ApplyResources(this.repositoryItemTextEdit14, "repositoryItemTextEdit14");
            this.repositoryItemTextEdit14.Name = "repositoryItemTextEdit14";
            // 
            // repositoryItemComboBox8
            // 
            resources.ApplyResources(this.repositoryItemComboBox8, "repositoryItemComboBox8");
            this.repositoryItemComboBox8.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox8.Buttons")))) });
            this.repositoryItemComboBox8.Name = "repositoryItemComboBox8";
            // 
            // repositoryItemTrackBar12
            // 
            this.repositoryItemTrackBar12.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar12.Maximum = 800;
            this.repositoryItemTrackBar12.Minimum = 10;
            this.repositoryItemTrackBar12.Name = "repositoryItemTrackBar12";
            this.repositoryItemTrackBar12.TickFrequency = 50;
            this.repositoryItemTrackBar12.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // repositoryItemSpinEdit11
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit11, "repositoryItemSpinEdit11");
            this.repositoryItemSpinEdit11.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit11.Mask.EditMask = resources.GetString("repositoryItemSpinEdit11.Mask.EditMask");
            this.repositoryItemSpinEdit11.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemSpinEdit11.Mask.MaskType")));
            this.repositoryItemSpinEdit11.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemSpinEdit11.Mask.ShowPlaceHolders")));
            this.repositoryItemSpinEdit11.MaxLength = 2;
            this.repositoryItemSpinEdit11.MaxValue = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.repositoryItemSpinEdit11.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.repositoryItemSpinEdit11.Name = "repositoryItemSpinEdit11";
            // 
            // repositoryItemTrackBar21
            // 
            this.repositoryItemTrackBar21.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar21.Maximum = 3;
            this.repositoryItemTrackBar21.Name = "repositoryItemTrackBar21";
            // 
            // repositoryItemTrackBar22
            // 
            this.repositoryItemTrackBar22.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemTrackBar22.Maximum = 3;
            this.repositoryItemTrackBar22.Name = "repositoryItemTrackBar22";
            // 
            // repositoryItemSpinEdit19
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit19, "repositoryItemSpinEdit19");
            this.repositoryItemSpinEdit19.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit19.Name = "repositoryItemSpinEdit19";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemPictureEdit2
            // 
            this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // repositoryItemMemoEdit2
            // 
            this.repositoryItemMemoEdit2.AllowFocused = false;
            this.repositoryItemMemoEdit2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
            // 
            // repositoryItemPopupContainerEdit1
            // 
            resources.ApplyResources(this.repositoryItemPopupContainerEdit1, "repositoryItemPopupContainerEdit1");
            this.repositoryItemPopupContainerEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemPopupContainerEdit1.Buttons"))))});
            this.repositoryItemPopupContainerEdit1.Name = "repositoryItemPopupContainerEdit1";
            // 
            // repositoryItemCheckEdit14
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit14, "repositoryItemCheckEdit14");
            this.repositoryItemCheckEdit14.Name = "repositoryItemCheckEdit14";
            // 
            // repositoryItemCheckEdit18
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit18, "repositoryItemCheckEdit18");
            this.repositoryItemCheckEdit18.Name = "repositoryItemCheckEdit18";
            // 
            // repoItemProfileList
            // 
            this.repoItemProfileList.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repoItemProfileList.Buttons"))))});
            this.repoItemProfileList.Items.AddRange(new object[] {
            resources.GetString("repoItemProfileList.Items")});
            this.repoItemProfileList.Name = "repoItemProfileList";
            this.repoItemProfileList.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
//
// ribbonStatusBar
//
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemStatusBarAutoStatusText);
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemStatusBarOperation, true);
this.ribbonStatusBar.ItemLinks.Add(this.barEditItemStatusBarOperationProgress);
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemDocumentCount, true);
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemTotalImageCount, true);
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemTrappedImageCount);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewModeZoomOnRectangle, true);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewModePan);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewModeMagnifier);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemZoomModePageFit, true);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemZoomModeHorizontalFit);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemZoomModeVerticalFit);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemZoomModeFullSize);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewerModeCompactThumbnail, true);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewerModeThumbnail);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewerModeSingleImage);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewerModeDualImage);
this.ribbonStatusBar.ItemLinks.Add(this.barButtonItemViewerModeVRS);
this.ribbonStatusBar.ItemLinks.Add(this.barStaticItemImageZoomScale);
this.ribbonStatusBar.ItemLinks.Add(this.barEditItemTrackBarImageZoomScale);
resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
this.ribbonStatusBar.Name = "ribbonStatusBar";
this.ribbonStatusBar.Ribbon = this.ribbonControlMain;
this.ribbonStatusBar.ShowSizeGrip = false;
// 
// expressScanProfileToolbar
// 
resources.ApplyResources(this.expressScanProfileToolbar, "expressScanProfileToolbar");
this.expressScanProfileToolbar.Name = "expressScanProfileToolbar";
this.menuGrayModeSetup.ItemLinks.Add(this.barButtonItemColorDropOutOffForGray, "CO");
this.menuGrayModeSetup.ItemLinks.Add(this.barCheckItemRedColorDropOutForGray, "DR");
this.menuGrayModeSetup.ItemLinks.Add(this.barCheckItemGreenColorDropOutForGray, "DO");
this.menuGrayModeSetup.ItemLinks.Add(this.barCheckItemBlueColorDropOutForGray, "DP");
this.menuGrayModeSetup.ItemLinks.Add(this.barEditItemGrayCompressionLevel, true, "CM");
this.menuGrayModeSetup.ItemLinks.Add(this.barEditItemGrayCustomCompression, "CU");
        }
    }
}
