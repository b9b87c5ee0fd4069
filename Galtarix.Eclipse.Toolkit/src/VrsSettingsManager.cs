/*
 * Keeps a set of setting controllers in step with one VrsCmdSettings object for VRS image
 * processing. Each controller is created with a VrsCmdSettingInfo entry looked up by name. When
 * its value changes it is written through SetStateSetting. Whenever the settings object is
 * replaced or fitted to a scanner, LoadControllers reads every bound value back, and
 * m_LoadingSettings stops those loaded values from being written back. Change handlers registered
 * in the constructor link the controllers: the output colour drives the actual colour, colour
 * changes rebind the Output and Raw controllers to colour-specific entries, and barcode and sides
 * choices enable or limit other controllers. Controllers that share an entry are refreshed
 * together, and licence checks compare each entry's minimum level with the level taken when a
 * scanner is customized.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Rectangle = System.Drawing.Rectangle;

#endregion

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// The group of VRS image processing settings. Each controller is bound to one entry of
    /// VrsCmdSettingInfo.Dictionary: a change of its value is written into VrsCmdSettings, and
    /// VrsCmdSettings is read back into the controllers when it is replaced or customized for a
    /// scanner. BrightnessOutput, ContrastOutput and GammaRaw stand for the brightness, contrast
    /// and gamma of the colour actually produced (or scanned, for gamma).
    /// </summary>
    public class VrsSettingsManager : ControllerGroupManager
    {
        /// <summary>
        /// The settings the controllers read and write.
        /// </summary>
        protected VrsCmdSettings m_VrsCmdSettings = new VrsCmdSettings();

        /// <summary>
        /// Scanning, correcting or interactive processing.
        /// </summary>
        protected SettingsMode m_SettingsMode;

        /// <summary>
        /// The licence level the settings are compared with. Basic until a scanner is customized.
        /// </summary>
        protected LicenseLevel m_LicenseLevel = LicenseLevel.Basic;

        /// <summary>
        /// Set while VrsCmdSettings is read into the controllers, so the values are not written back.
        /// </summary>
        private bool m_LoadingSettings;

        #region Controllers

        /// <summary>
        /// Every controller below is built in a field initializer, with the entry's default as its
        /// starting value and that entry as its SettingInfo. A name missing from
        /// VrsCmdSettingInfo.Dictionary throws KeyNotFoundException while the manager is being
        /// constructed. The helpers are static because field initializers cannot call instance
        /// members.
        /// </summary>
        protected VrsToggleSetting m_AdvancedClarity = NewToggle("AdvancedClarity");
        protected VrsRangeSetting m_AdvancedClarityQuality = NewRange("AdvancedClarityPerf");
        protected VrsToggleSetting m_AnalyzeColor = NewToggle("AnalyzeColor");
        protected VrsToggleSetting m_AutoBrightness = NewToggle("AutoBrightness");
        protected VrsToggleSetting m_AutoCrop = NewToggle("AutoCrop");
        protected VrsToggleSetting m_AutoDeskew = NewToggle("AutoDeskew");
        protected VrsToggleSetting m_AutoOrientation = NewToggle("AutoOrientation");
        protected VrsToggleSetting m_BackgroundSmoothing = NewToggle("BGSmoothing");
        /// <summary>
        /// Offers every SmoothingColor value; the starting value is the entry's integer default
        /// cast to the enum.
        /// </summary>
        protected VrsSmoothingColorSetting m_BackgroundSmoothingColor = NewSetting(new VrsSmoothingColorSetting((SmoothingColor)DefaultValue("BGSmoothingColor"), Utils.AllValues<SmoothingColor>()), "BGSmoothingColor");
        protected VrsRangeSetting m_BackgroundSmoothness = NewRange("BGSmoothingAggr");
        /// <summary>
        /// Starts on only when the default qualifier equals Checksum exactly; any other default,
        /// including one that combines further qualifiers, starts it off.
        /// </summary>
        protected VrsChecksumToggle m_BarcodeCheckSum = NewSetting(new VrsChecksumToggle(DefaultValue("BarQualifiers") == (int)BarcodeQualifiers.Checksum), "BarQualifiers");
        protected VrsSetting<int> m_BarcodeMaxPerPage = NewSetting(new VrsSetting<int>(DefaultValue("BarMaxPerPage")), "BarMaxPerPage");
        protected VrsSetting<int> m_BarcodeMinLength = NewSetting(new VrsSetting<int>(DefaultValue("BarLength")), "BarLength");
        protected VrsToggleSetting m_BarcodeReading = NewToggle("BarEnable");
        /// <summary>
        /// Every BarcodeTypeFlags value is offered at first; BarcodeTypesAction later narrows both
        /// the value and the offered values.
        /// </summary>
        protected VrsFlagsSetting<BarcodeTypeFlags> m_BarcodeTypes = NewSetting(new VrsFlagsSetting<BarcodeTypeFlags>((BarcodeTypeFlags)DefaultValue("BarType"), Utils.AllValues<BarcodeTypeFlags>()), "BarType");
        protected VrsRangeSetting m_BlankPageContentSensitivity = NewRange("BlnkPgCtntSensitivity");
        protected VrsToggleSetting m_BlankPageDetection = NewToggle("BlnkPgDetection");
        protected VrsToggleSetting m_BlankPageIgnoreHoles = NewToggle("IgnoreHoles");
        protected VrsRangeSetting m_BrightnessBW = NewRange("BWBrightness");
        protected VrsRangeSetting m_BrightnessColor = NewRange("ColorBrightness");
        protected VrsRangeSetting m_BrightnessGray = NewRange("GrayBrightness");
        /// <summary>
        /// Starts bound to the same BWBrightness entry as m_BrightnessBW. BindToColor in the
        /// constructor rebinds it to the brightness entry of the actual output colour.
        /// </summary>
        protected VrsRangeSetting m_BrightnessOutput = NewRange("BWBrightness");
        protected VrsToggleSetting m_ColorDetect = NewToggle("ColorDetect");
        protected VrsRangeSetting m_ColorDetectContentSensitivity = NewRange("ColorContentAggr");
        protected VrsToggleSetting m_ColorDetectIgnoreBGColor = NewToggle("IgnoreBackgroundColor");
        protected VrsToggleSetting m_ColorDetectObject = NewToggle("ColorSmallObject");
        protected VrsRangeSetting m_ColorDetectObjectSensitivity = NewRange("ColorSmallObjectAggr");
        protected VrsRangeSetting m_ContrastBW = NewRange("BWContrast");
        protected VrsRangeSetting m_ContrastColor = NewRange("ColorContrast");
        protected VrsRangeSetting m_ContrastGray = NewRange("GrayContrast");
        /// <summary>
        /// Like m_BrightnessOutput, starts on BWContrast and is rebound to the contrast entry of
        /// the actual output colour.
        /// </summary>
        protected VrsRangeSetting m_ContrastOutput = NewRange("BWContrast");
        /// <summary>
        /// Unlike the other controllers, its starting value is Rectangle.Empty rather than the
        /// entry's DefaultValue.
        /// </summary>
        protected VrsSetting<Rectangle> m_CropRectangle = NewSetting(new VrsSetting<Rectangle>(Rectangle.Empty), "CropRectangle");
        protected VrsToggleSetting m_DeskewContent = NewToggle("DeskewContent");
        protected VrsToggleSetting m_DeskewEdges = NewToggle("DeskewEdges");
        protected VrsRangeSetting m_DespeckleSize = NewRange("DespeckleAggr");
        protected VrsToggleSetting m_EdgeCleanup = NewToggle("EdgeCleanup");
        protected VrsToggleSetting m_EdgeFill = NewToggle("EdgeFill");
        protected VrsToggleSetting m_FillHoles = NewToggle("FillHoles");
        protected VrsRangeSetting m_GammaColor = NewRange("ColorGamma");
        protected VrsRangeSetting m_GammaGray = NewRange("GrayGamma");
        /// <summary>
        /// Starts on GrayGamma, shared with m_GammaGray; BindToColor switches it to ColorGamma when
        /// the raw colour is Color.
        /// </summary>
        protected VrsRangeSetting m_GammaRaw = NewRange("GrayGamma");
        protected VrsToggleSetting m_Halftone = NewToggle("Halftone");
        protected VrsRangeSetting m_HalftoneDensity = NewRange("HalftoneDensity");
        protected VrsToggleSetting m_IgnorePictures = NewToggle("IgnorePictures");
        protected VrsRangeSetting m_LineWeight = NewRange("LineWeight");
        protected VrsToggleSetting m_MergeSides = NewToggle("MergeSides");
        protected VrsToggleSetting m_PatchCodeReading = NewToggle("PatchEnable");
        /// <summary>
        /// Only these four directions are offered. The starting value is whatever flag combination
        /// the entry's integer default casts to.
        /// </summary>
        protected VrsFlagsSetting<Orientation> m_PatchCodeSearchDirections = NewSetting(new VrsFlagsSetting<Orientation>((Orientation)DefaultValue("PatchSearchDirection"),
            new List<Orientation>(new Orientation[] { Orientation.Up, Orientation.Right, Orientation.Down, Orientation.Left })), "PatchSearchDirection");
        /// <summary>
        /// A plain integer setting: the entry's default is used as is, and no range is taken from
        /// the entry.
        /// </summary>
        protected VrsSetting<int> m_RotateAngle = NewSetting(new VrsSetting<int>(DefaultValue("RotateAngle")), "RotateAngle");
        /// <summary>
        /// Both rotations start from their own entries' defaults; only the front side gets a change
        /// handler (RotateFrontAction).
        /// </summary>
        protected VrsEnumSetting<Rotation> m_RotateBack = NewSetting(new VrsEnumSetting<Rotation>((Rotation)DefaultValue("RotateBack")), "RotateBack");
        protected VrsEnumSetting<Rotation> m_RotateFront = NewSetting(new VrsEnumSetting<Rotation>((Rotation)DefaultValue("RotateFront")), "RotateFront");
        protected VrsToggleSetting m_SnapToWhite = NewToggle("BGSnapToWhite");

        /// <summary>
        /// The colour the operator asks for (UserColorMode, which scanning leaves alone).
        /// </summary>
        protected VrsColorModeSetting m_OutputColor = NewSetting(new VrsColorModeSetting(VrsCmdSettings.IntToColorMode(DefaultValue("UserColorMode")),
            new List<ColorMode>(new ColorMode[] { ColorMode.BW, ColorMode.Grayscale, ColorMode.Color })), "UserColorMode");

        /// <summary>
        /// The colour the images are produced in (ColorMode): the output colour, or what colour
        /// detection made of the last image.
        /// </summary>
        protected VrsColorModeSetting m_ActualOutputColor = NewSetting(new VrsColorModeSetting(VrsCmdSettings.IntToColorMode(DefaultValue("ColorMode")), Utils.AllValues<ColorMode>()), "ColorMode");

        /// <summary>
        /// The colour the images are scanned in.
        /// </summary>
        protected VrsColorModeSetting m_RawColor = NewSetting(new VrsColorModeSetting(VrsCmdSettings.IntToColorMode(DefaultValue("RawColor")), Utils.AllValues<ColorMode>()), "RawColor");

        /// <summary>
        /// Whether the scanner processes the images itself (HVRS).
        /// </summary>
        protected ToggleSetting m_UseHVRS = new ToggleSetting(false);

        /// <summary>
        /// Whether the scanner scans one side or both; the sides can only be merged in duplex.
        /// </summary>
        protected DiscreteSetting<Sides> m_SidesMode = new DiscreteSetting<Sides>(Sides.SingleSided, Utils.AllValues<Sides>());

        #endregion

        /// <summary>
        /// The mode is stored both here and on the initial settings object so the two agree; a
        /// settings object assigned later through VrsCmdSettings keeps whatever mode it carries.
        /// </summary>
        public VrsSettingsManager(SettingsMode settingsMode)
        {
            m_SettingsMode = settingsMode;
            m_VrsCmdSettings.SettingsMode = settingsMode;

            DefaultName = "VrsSettingsManager";

            // All registrations run inside DoInAction so the group is built as one action. Each
            // controller is added under its property name, and the non-null delegates are the
            // handlers that keep related controllers consistent.
            DoInAction(
                delegate()
                {
                    AddController(AdvancedClarity, "AdvancedClarity", null);
                    AddController(AdvancedClarityQuality, "AdvancedClarityQuality", null);
                    AddController(AnalyzeColor, "AnalyzeColor", null);
                    AddController(AutoBrightness, "AutoBrightness", null);
                    AddController(AutoCrop, "AutoCrop", null);
                    AddController(AutoDeskew, "AutoDeskew", null);
                    AddController(AutoOrientation, "AutoOrientation", AutoOrientationAction);
                    AddController(BackgroundSmoothing, "BackgroundSmoothing", null);
                    AddController(BackgroundSmoothingColor, "BackgroundSmoothingColor", null);
                    AddController(BackgroundSmoothness, "BackgroundSmoothness", null);
                    AddController(BarcodeCheckSum, "BarcodeCheckSum", null);
                    AddController(BarcodeMaxPerPage, "BarcodeMaxPerPage", null);
                    AddController(BarcodeMinLength, "BarcodeMinLength", null);
                    AddController(BarcodeReading, "BarcodeReading", BarcodeReadingAction);
                    AddController(BarcodeTypes, "BarcodeTypes", BarcodeTypesAction);
                    AddController(BlankPageContentSensitivity, "BlankPageContentSensitivity", null);
                    AddController(BlankPageDetection, "BlankPageDetection", null);
                    AddController(BlankPageIgnoreHoles, "BlankPageIgnoreHoles", null);
                    AddController(BrightnessBW, "BrightnessBW", null);
                    AddController(BrightnessColor, "BrightnessColor", null);
                    AddController(BrightnessGray, "BrightnessGray", null);
                    AddController(BrightnessOutput, "BrightnessOutput", null);
                    AddController(ColorDetect, "ColorDetect", null);
                    AddController(ColorDetectContentSensitivity, "ColorDetectContentSensitivity", null);
                    AddController(ColorDetectIgnoreBGColor, "ColorDetectIgnoreBGColor", null);
                    AddController(ColorDetectObject, "ColorDetectObject", null);
                    AddController(ColorDetectObjectSensitivity, "ColorDetectObjectSensitivity", null);
                    AddController(ContrastBW, "ContrastBW", null);
                    AddController(ContrastColor, "ContrastColor", null);
                    AddController(ContrastGray, "ContrastGray", null);
                    AddController(ContrastOutput, "ContrastOutput", null);
                    AddController(CropRectangle, "CropRectangle", null);
                    AddController(DeskewContent, "DeskewContent", null);
                    AddController(DeskewEdges, "DeskewEdges", null);
                    AddController(DespeckleSize, "DespeckleSize", null);
                    AddController(EdgeCleanup, "EdgeCleanup", null);
                    AddController(EdgeFill, "EdgeFill", null);
                    AddController(FillHoles, "FillHoles", null);
                    AddController(GammaColor, "GammaColor", null);
                    AddController(GammaGray, "GammaGray", null);
                    AddController(GammaRaw, "GammaRaw", null);
                    AddController(Halftone, "Halftone", null);
                    AddController(HalftoneDensity, "HalftoneDensity", null);
                    AddController(IgnorePictures, "IgnorePictures", null);
                    AddController(LineWeight, "LineWeight", null);
                    AddController(MergeSides, "MergeSides", null);
                    AddController(PatchCodeReading, "PatchCodeReading", null);
                    AddController(PatchCodeSearchDirections, "PatchCodeSearchDirections", null);
                    AddController(RotateAngle, "RotateAngle", null);
                    AddController(RotateBack, "RotateBack", null);
                    AddController(RotateFront, "RotateFront", RotateFrontAction);
                    AddController(SnapToWhite, "SnapToWhite", null);
                    // The colour handlers call BindToColor, which loads m_BrightnessOutput,
                    // m_ContrastOutput and m_GammaRaw. Those controllers are fields set up before
                    // this body runs, so they exist whatever the registration order.
                    AddController(OutputColor, "OutputColor", OutputColorAction);
                    AddController(ActualOutputColor, "ActualOutputColor", ActualOutputColorAction);
                    AddController(RawColor, "RawColor", RawColorAction);
                    // Nothing here assigns UseHVRS or SidesMode a setting entry, so LoadController
                    // has nothing to read for them; SidesMode drives MergeSides.Enabled through
                    // SidesModeAction.
                    AddController(UseHVRS, "UseHVRS", null);
                    AddController(SidesMode, "SidesMode", SidesModeAction);

                    // Binds the Output and Raw controllers to the entries for the starting colours
                    // and loads their values; without this they would stay on the BW and Gray
                    // entries chosen by their initializers.
                    BindToColor();
                });
        }

        #region Properties

        public SettingsMode SettingsMode
        {
            get { return m_SettingsMode; }
        }

        /// <summary>
        /// The settings being edited. A new object is read into the controllers at once.
        /// </summary>
        public VrsCmdSettings VrsCmdSettings
        {
            get { return m_VrsCmdSettings; }
            set
            {
                // The new object is stored before LoadControllers runs, because LoadController
                // reads from m_VrsCmdSettings; from then on SetStateSetting writes only into the
                // new object.
                m_VrsCmdSettings = value;
                LoadControllers();
            }
        }

        /// <summary>
        /// Each property exposes its field through a base controller type, so callers see
        /// ToggleSetting, RangeSetting and the like, while the Vrs-specific field types keep the
        /// binding to VrsCmdSettings.
        /// </summary>
        public ToggleSetting AdvancedClarity { get { return m_AdvancedClarity; } }
        public RangeSetting AdvancedClarityQuality { get { return m_AdvancedClarityQuality; } }
        public ToggleSetting AnalyzeColor { get { return m_AnalyzeColor; } }
        public ToggleSetting AutoBrightness { get { return m_AutoBrightness; } }
        public ToggleSetting AutoCrop { get { return m_AutoCrop; } }
        public ToggleSetting AutoDeskew { get { return m_AutoDeskew; } }
        public ToggleSetting AutoOrientation { get { return m_AutoOrientation; } }
        public ToggleSetting BackgroundSmoothing { get { return m_BackgroundSmoothing; } }
        public DiscreteSetting<SmoothingColor> BackgroundSmoothingColor { get { return m_BackgroundSmoothingColor; } }
        public RangeSetting BackgroundSmoothness { get { return m_BackgroundSmoothness; } }
        public ToggleSetting BarcodeCheckSum { get { return m_BarcodeCheckSum; } }
        public Setting<int> BarcodeMaxPerPage { get { return m_BarcodeMaxPerPage; } }
        public Setting<int> BarcodeMinLength { get { return m_BarcodeMinLength; } }
        public ToggleSetting BarcodeReading { get { return m_BarcodeReading; } }
        public FlagsSetting<BarcodeTypeFlags> BarcodeTypes { get { return m_BarcodeTypes; } }
        public RangeSetting BlankPageContentSensitivity { get { return m_BlankPageContentSensitivity; } }
        public ToggleSetting BlankPageDetection { get { return m_BlankPageDetection; } }
        public ToggleSetting BlankPageIgnoreHoles { get { return m_BlankPageIgnoreHoles; } }
        public RangeSetting BrightnessBW { get { return m_BrightnessBW; } }
        public RangeSetting BrightnessColor { get { return m_BrightnessColor; } }
        public RangeSetting BrightnessGray { get { return m_BrightnessGray; } }
        public RangeSetting BrightnessOutput { get { return m_BrightnessOutput; } }
        public ToggleSetting ColorDetect { get { return m_ColorDetect; } }
        public RangeSetting ColorDetectContentSensitivity { get { return m_ColorDetectContentSensitivity; } }
        public ToggleSetting ColorDetectIgnoreBGColor { get { return m_ColorDetectIgnoreBGColor; } }
        public ToggleSetting ColorDetectObject { get { return m_ColorDetectObject; } }
        public RangeSetting ColorDetectObjectSensitivity { get { return m_ColorDetectObjectSensitivity; } }
        public RangeSetting ContrastBW { get { return m_ContrastBW; } }
        public RangeSetting ContrastColor { get { return m_ContrastColor; } }
        public RangeSetting ContrastGray { get { return m_ContrastGray; } }
        public RangeSetting ContrastOutput { get { return m_ContrastOutput; } }
        public Setting<Rectangle> CropRectangle { get { return m_CropRectangle; } }
        public ToggleSetting DeskewContent { get { return m_DeskewContent; } }
        public ToggleSetting DeskewEdges { get { return m_DeskewEdges; } }
        public RangeSetting DespeckleSize { get { return m_DespeckleSize; } }
        public ToggleSetting EdgeCleanup { get { return m_EdgeCleanup; } }
        public ToggleSetting EdgeFill { get { return m_EdgeFill; } }
        public ToggleSetting FillHoles { get { return m_FillHoles; } }
        public RangeSetting GammaColor { get { return m_GammaColor; } }
        public RangeSetting GammaGray { get { return m_GammaGray; } }
        public RangeSetting GammaRaw { get { return m_GammaRaw; } }
        public ToggleSetting Halftone { get { return m_Halftone; } }
        public RangeSetting HalftoneDensity { get { return m_HalftoneDensity; } }
        public ToggleSetting IgnorePictures { get { return m_IgnorePictures; } }
        public RangeSetting LineWeight { get { return m_LineWeight; } }
        public ToggleSetting MergeSides { get { return m_MergeSides; } }
        public ToggleSetting PatchCodeReading { get { return m_PatchCodeReading; } }
        public FlagsSetting<Orientation> PatchCodeSearchDirections { get { return m_PatchCodeSearchDirections; } }
        public Setting<int> RotateAngle { get { return m_RotateAngle; } }
        public DiscreteSetting<Rotation> RotateBack { get { return m_RotateBack; } }
        public DiscreteSetting<Rotation> RotateFront { get { return m_RotateFront; } }
        public ToggleSetting SnapToWhite { get { return m_SnapToWhite; } }
        public DiscreteSetting<ColorMode> OutputColor { get { return m_OutputColor; } }
        public DiscreteSetting<ColorMode> ActualOutputColor { get { return m_ActualOutputColor; } }
        public DiscreteSetting<ColorMode> RawColor { get { return m_RawColor; } }
        public ToggleSetting UseHVRS { get { return m_UseHVRS; } }
        public DiscreteSetting<Sides> SidesMode { get { return m_SidesMode; } }

        #endregion

        #region Public methods

        /// <summary>
        /// Writes a controller's value into VrsCmdSettings. The value must have the type of the
        /// VrsCmdSettings property the setting info names.
        /// </summary>
        public void SetStateSetting(VrsCmdSettingInfo info, object value)
        {
            // Writes are dropped while LoadController is pushing values into controllers, so
            // reading VrsCmdSettings never writes the same value back into it. A null info stands
            // for a controller with no entry and is ignored.
            if (info != null && !m_LoadingSettings)
            {
                info.SetValue(m_VrsCmdSettings, value);
            }
        }

        /// <summary>
        /// A setting is licensed when its minimum licence level is at most the current one. The
        /// controllers without setting info (the pseudo settings) are always licensed.
        /// </summary>
        public bool ControllerLicensed(VrsCmdSettingInfo info)
        {
            // Before CustomizeSettingsForScanner runs, m_LicenseLevel is Basic, so only entries
            // whose minimum is Basic or lower count as licensed. The comparison uses the enum's
            // underlying values, so LicenseLevel must be declared in ascending order.
            return info == null || info.MinLicenseLevel <= m_LicenseLevel;
        }

        /// <summary>
        /// Fits the settings to a newly selected scanner, takes the licence level of the current
        /// licence, and shows the result in the controllers.
        /// </summary>
        public void CustomizeSettingsForScanner(ScannerCapabilities scannerCapabilities)
        {
            // The licence level is taken first, then the settings are fitted to the scanner, then
            // everything is reloaded so the controllers show the fitted values. ControllerLicensed
            // uses this level until the next call.
            m_LicenseLevel = ToLicenseLevel(ToolkitManager.GetLicenseLevel(false));
            m_VrsCmdSettings.CustomizeSettingsForScanner(scannerCapabilities);
            LoadControllers();
        }

        /// <summary>
        /// The barcode types that may be read together with the given ones: UPC-A excludes EAN and
        /// UPC-E, Linear and Interleaved 2 of 5 exclude each other, and the 2D types need a VRS
        /// Workgroup or Production licence.
        /// </summary>
        public List<BarcodeTypeFlags> GetAllowedBarCodeTypes(BarcodeTypeFlags types)
        {
            // Starts from every flag and only removes. The given types themselves stay in the list
            // unless a conflicting type is selected as well.
            List<BarcodeTypeFlags> allowedBarCodeTypes = Utils.AllValues<BarcodeTypeFlags>();
            // Example: for types = EAN, only UPC_A is removed. For types = EAN | UPC_A, both tests
            // hold, so UPC_A, EAN and UPC_E are all removed.
            if ((types & (BarcodeTypeFlags.EAN | BarcodeTypeFlags.UPC_E)) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.UPC_A);
            }
            if ((types & BarcodeTypeFlags.UPC_A) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.EAN);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.UPC_E);
            }
            // The 2 of 5 rule works the same way in both directions: either type selected removes
            // the other.
            if ((types & BarcodeTypeFlags.Interleaved2of5) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Linerar2of5);
            }
            if ((types & BarcodeTypeFlags.Linerar2of5) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Interleaved2of5);
            }
            // This check reads the licence from EclipseLicensing on every call instead of using
            // m_LicenseLevel, so it does not depend on CustomizeSettingsForScanner having run.
            EclipseLicenseLevel licenseLevel = EclipseLicensing.GetSecurityManagerLicense();
            if (licenseLevel != EclipseLicenseLevel.VRSProduction && licenseLevel != EclipseLicenseLevel.VRSWorkgroup)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Aztec);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Datamatrix);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Maxicode);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.PDF_417);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.QRCode);
            }
            return allowedBarCodeTypes;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// An empty hook for derived managers; it is registered in the constructor, so an override
        /// is called on AutoOrientation changes.
        /// </summary>
        protected virtual void AutoOrientationAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// An empty hook like AutoOrientationAction, registered for RotateFront.
        /// </summary>
        protected virtual void RotateFrontAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// The images are produced in the colour asked for, until colour detection or a result
        /// changes the actual colour.
        /// </summary>
        protected void OutputColorAction(object sender, ChangedEventArgs e)
        {
            // Only a real value change resets the actual colour. When this changes
            // ActualOutputColor, the rebinding of the Output controllers happens in
            // ActualOutputColorAction.
            if (e.Changes.ValueChanged)
            {
                ActualOutputColor.Value = OutputColor.Value;
            }
        }

        protected virtual void ActualOutputColorAction(object sender, ChangedEventArgs e)
        {
            // Virtual so derived managers can react further. An override that does not call this
            // base version leaves BrightnessOutput and ContrastOutput on the old colour's entries.
            if (e.Changes.ValueChanged)
            {
                BindToColor();
            }
        }

        protected void RawColorAction(object sender, ChangedEventArgs e)
        {
            // Only GammaRaw depends on the raw colour, but BindToColor rebinds and reloads all
            // three Output and Raw controllers.
            if (e.Changes.ValueChanged)
            {
                BindToColor();
            }
        }

        protected void BarcodeReadingAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                // Barcode types can be edited only while reading is on. BarcodeTypesAction also
                // handles EnabledChanged, which lets this toggle rerun its compatibility filter.
                BarcodeTypes.Enabled = BarcodeReading.Value;
            }
        }

        /// <summary>
        /// Types that cannot be read together with the selected ones are cleared and offered as
        /// not capable.
        /// </summary>
        protected void BarcodeTypesAction(object sender, ChangedEventArgs e)
        {
            // Also runs on enabled changes, so the licence check inside GetAllowedBarCodeTypes is
            // repeated when barcode reading is switched on.
            if (e.Changes.ValueChanged || e.Changes.EnabledChanged)
            {
                List<BarcodeTypeFlags> allowedBarCodeTypes = GetAllowedBarCodeTypes(BarcodeTypes.Value);
                BarcodeTypeFlags allowedTypes = 0;
                foreach (BarcodeTypeFlags allowedBarCodeType in allowedBarCodeTypes)
                {
                    // Keeps each selected flag only if it is still allowed. Example: EAN | UPC_E
                    // removes only UPC_A from the list, so the value stays EAN | UPC_E. EAN |
                    // UPC_A removes both from the list, so neither survives.
                    allowedTypes |= allowedBarCodeType & BarcodeTypes.Value;
                }
                // The value is narrowed before the offered lists are set, so it holds no flag
                // missing from CapableValues. The same list serves as both the capable and the
                // enabled values.
                BarcodeTypes.Value = allowedTypes;
                BarcodeTypes.CapableValues = allowedBarCodeTypes;
                BarcodeTypes.EnabledValues = allowedBarCodeTypes;
            }
        }

        protected void SidesModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                // Merging sides is offered only in duplex; leaving duplex disables MergeSides but
                // leaves its value as it was.
                MergeSides.Enabled = SidesMode.Value == Sides.Duplex;
            }
        }

        /// <summary>
        /// A controller bound to the same setting as the one changed (an Output, Raw or colour
        /// specific one) shows the new value too.
        /// </summary>
        protected override void CommonMemberAction(object sender, ChangedEventArgs e)
        {
            // Reacts only to value changes of controllers that carry a setting entry; any other
            // sender is ignored.
            IVrsSetting changed = sender as IVrsSetting;
            if (changed != null && changed.SettingInfo != null && e.Changes.ValueChanged)
            {
                foreach (Controller controller in m_ControllerList)
                {
                    IVrsSetting setting = controller as IVrsSetting;
                    // Two controllers share an entry when an Output or Raw controller is bound to
                    // the same entry as a colour-specific one, for example BrightnessOutput and
                    // BrightnessGray while the actual colour is Grayscale. The changed controller
                    // itself is skipped, and each match is reloaded from VrsCmdSettings.
                    if (setting != null && setting != changed && setting.SettingInfo == changed.SettingInfo)
                    {
                        LoadController(setting);
                    }
                }
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Binds BrightnessOutput and ContrastOutput to the settings of the actual output colour,
        /// and GammaRaw to the gamma of the raw colour (colour, else grayscale). A colour of None
        /// keeps the current binding.
        /// </summary>
        private void BindToColor()
        {
            // Example: actual colour Color and raw colour Grayscale bind BrightnessOutput to
            // ColorBrightness, ContrastOutput to ColorContrast and GammaRaw to GrayGamma.
            string colorName = null;
            switch (ActualOutputColor.Value)
            {
                case ColorMode.BW:
                    colorName = "BW";
                    break;
                case ColorMode.Grayscale:
                    colorName = "Gray";
                    break;
                case ColorMode.Color:
                    colorName = "Color";
                    break;
            }
            if (colorName != null)
            {
                Bind(m_BrightnessOutput, colorName + "Brightness");
                Bind(m_ContrastOutput, colorName + "Contrast");
            }
            // Any raw colour other than Color, BW included, uses the grayscale gamma.
            Bind(m_GammaRaw, RawColor.Value == ColorMode.Color ? "ColorGamma" : "GrayGamma");
        }

        private void Bind(IVrsSetting setting, string settingName)
        {
            // The binding is replaced first and then loaded, so the controller shows the value of
            // its new entry. The names built in BindToColor must exist in the dictionary, or the
            // lookup throws KeyNotFoundException.
            setting.SettingInfo = VrsCmdSettingInfo.Dictionary[settingName];
            LoadController(setting);
        }

        /// <summary>
        /// Reads every controller's setting from VrsCmdSettings in one transaction.
        /// </summary>
        protected void LoadControllers()
        {
            InvokeAction(
                delegate()
                {
                    foreach (Controller controller in m_ControllerList)
                    {
                        // A controller that is not an IVrsSetting, or that has no entry, is
                        // skipped inside LoadController.
                        LoadController(controller as IVrsSetting);
                    }
                    // Rebinding after the loop makes the Output and Raw controllers follow the
                    // colours just loaded, whatever order the colour controllers were loaded in.
                    BindToColor();
                    return new Changes(ChangeFlags.Other);
                });
        }

        private void LoadController(IVrsSetting setting)
        {
            if (setting != null && setting.SettingInfo != null)
            {
                // A null value leaves the controller's current value unchanged.
                object value = setting.SettingInfo.GetValue(m_VrsCmdSettings);
                if (value != null)
                {
                    // The previous flag is saved and restored rather than cleared. A load nested
                    // inside another load, through change handlers that call LoadController,
                    // therefore cannot re-enable writes early, and the finally block restores the
                    // flag even if LoadSetting throws.
                    bool loading = m_LoadingSettings;
                    m_LoadingSettings = true;
                    try
                    {
                        setting.LoadSetting(value);
                    }
                    finally
                    {
                        m_LoadingSettings = loading;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a product licence level to the level the VRS settings require. The levels follow
        /// the order of EclipseLicenseLevel.
        /// </summary>
        private static LicenseLevel ToLicenseLevel(EclipseLicenseLevel level)
        {
            // The checks run from highest to lowest, and the first match wins. Each VRS-specific
            // level is matched exactly, while the general levels are compared by their position in
            // EclipseLicenseLevel; a level that matches none of them maps to Basic.
            if (level == EclipseLicenseLevel.VRSProduction || level >= EclipseLicenseLevel.LV)
            {
                return LicenseLevel.Production;
            }
            if (level == EclipseLicenseLevel.VRSWorkgroup || level >= EclipseLicenseLevel.Workgroup)
            {
                return LicenseLevel.Workgroup;
            }
            if (level == EclipseLicenseLevel.VRSDesktop || level >= EclipseLicenseLevel.Desktop)
            {
                return LicenseLevel.Desktop;
            }
            return LicenseLevel.Basic;
        }

        private static int DefaultValue(string settingName)
        {
            // The cast unboxes the stored default, so an entry whose DefaultValue does not hold an
            // int-compatible value throws InvalidCastException.
            return (int)VrsCmdSettingInfo.Dictionary[settingName].DefaultValue;
        }

        private static TSetting NewSetting<TSetting>(TSetting setting, string settingName) where TSetting : IVrsSetting
        {
            // Sets the entry and returns the same instance, which lets it be used inline in the
            // field initializers.
            setting.SettingInfo = VrsCmdSettingInfo.Dictionary[settingName];
            return setting;
        }

        protected static VrsToggleSetting NewToggle(string settingName)
        {
            // The entry's integer default is turned into the toggle's starting state by
            // VrsCmdSettings.IntToBool.
            return NewSetting(new VrsToggleSetting(VrsCmdSettings.IntToBool(DefaultValue(settingName))), settingName);
        }

        protected static VrsRangeSetting NewRange(string settingName)
        {
            VrsCmdSettingInfo info = VrsCmdSettingInfo.Dictionary[settingName];
            // A range setting takes both its default and its bounds from the entry; SettingRange
            // must hold a Range, or the cast throws InvalidCastException.
            return NewSetting(new VrsRangeSetting((int)info.DefaultValue, (Range)info.SettingRange), settingName);
        }

        #endregion
    }
}
