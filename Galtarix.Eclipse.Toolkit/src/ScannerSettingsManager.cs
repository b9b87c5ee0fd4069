#region Using directives

using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using System;

#endregion

namespace Galtarix.Eclipse.Toolkit
{
    public class ScannerSettingsManager : ControllerGroupManager
    {
        /// <summary>
        /// Settings that match the current capabilities of the scanning device.
        /// </summary>
        protected ScannerSettings m_ScannerSettings;

        /// <summary>
        /// Current capabilities of the scanning device.
        /// </summary>
        protected ScannerCapabilities m_ScannerCapabilities;

        /// <summary>
        /// The driver settings of the scanner driver after the VRS dialog was displayed.  Either a driver settings string, or null
        /// if the dialog has not been displayed.
        /// </summary>
        protected string m_VrsSavedDriverSettings;

        /// <summary>
        /// Counts instances of the ScannerSettingsManager
        /// </summary>
        protected static int m_numInstances;

        /// <summary>
        /// Distinguishes each instance of the ScannerSettingsManager
        /// </summary>
        protected int m_MyInstanceId;

        /// <summary>
        /// The set of imprinter prefix special characters that do not need to be escaped.
        /// </summary>
        public const string ImprinterPrefixSpecialChars = " %-/\\#.[]()=+<>&";

        /// <summary>
        /// Reads: Active DPI
        /// <para>
        /// The active resolution--read-only.  This setting indicates the DPI being used for scanning, and is the result of the 
        /// ColorDPI setting, the NonColorDPI setting, and the RawColor setting.  If RawColor is set to Color, then ActiveDPI matches
        /// ColorDPI, otherwise ActiveDPI matches NonColorDPI.
        /// </para>
        /// <para>
        /// This setting matches FlexiCapture's setting of the same name.
        /// </para>
        /// </summary>
        protected ScanDiscreteSetting<int> m_ActiveDPI = new ScanDiscreteSetting<int>("NonColorDPI");

        /// <summary>
        /// Reads: Annotate Images
        /// <para>
        /// Enables image annotation.  Only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_Annotate = new ScanToggleSetting("AnnotateEnable");

        /// <summary>
        /// Reads: Auto-Crop Failed Action
        /// <para>
        /// The action the Scanner should take if image cropping fails.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_AutoCropFailedAction = new ScanEnumSetting<ErrorAction>("AutoCropFailedAction");

        /// <summary>
        /// Reads: Auto-Deskew Failed Action
        /// <para>
        /// The action the Scanner should take if automatic de-skewing of images fails.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_AutoDeskewFailedAction = new ScanEnumSetting<ErrorAction>("AutoDeskewFailedAction");

        /// <summary>
        /// Reads: Barcode Reading
        /// <para>
        /// Enables reading barcodes from images.  Only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_BarcodeReading = new ScanToggleSetting("BarEnable");

        /// <summary>
        /// Reads: Barcode Types
        /// <para>
        /// The barcode types to read from images on the merlin. Only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanFlagsSetting<BarcodeTypeFlags> m_BarcodeTypes = new ScanFlagsSetting<BarcodeTypeFlags>("BarcodeType");

        /// <summary>
        /// Reads: B/W Color Dropout
        /// <para>
        /// Removes the specified color from black-and-white images.  The
        /// image color mode must be Black and White.
        /// </para>
        /// <para>
        /// This setting is only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ColorDropout> m_BWColorDropout = new ScanEnumSetting<ColorDropout>("BWColorDropout");

        /// <summary>
        /// Reads: Color DPI
        /// <para>
        /// The image resolution to use when the RawColor setting is Color.  Always use the ActiveDPI setting to determine the 
        /// image resolution.
        /// </para>
        /// </summary>
        protected ScanDiscreteSetting<int> m_ColorDPI = new ScanDiscreteSetting<int>("ColorDPI");

        /// <summary>
        /// Reads: Color Image Quality (0 to 100)
        /// <para>
        /// Used to set color image compression when a Galtarix Merlin scanner is running in Merlin mode.
        /// </para>
        /// </summary>
        protected ScanRangeSetting m_ColorCompressQuality = NewRange("ColorCompressQuality", new Range(0, 100));

        /// <summary>
        /// Reads: Color Sampling
        /// <para>
        /// Changes the color sampling quality.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ColorSampling> m_ColorSampling = new ScanEnumSetting<ColorSampling>("ColorSampling");

        /// <summary>
        /// Reads: Continuous Scan (Flatbed)
        /// <para>
        /// Enables continuous scanning.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_ContinuousPaper = new ScanToggleSetting("ContinuousPaper");

        /// <summary>
        /// Reads: Cover Open Action
        /// <para>
        /// The action the Scanner should take when a "cover open" event occurs.
        /// </para>
        /// <para>
        /// This setting is only available in Merlin mode.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_CoverOpenAction = new ScanEnumSetting<ErrorAction>("CoverOpenAction");

        /// <summary>
        /// Writes: Admin Console...
        /// <para>
        /// Displays the CP200 Admin Console.  Only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ButtonController m_DisplayAdminConsole = new ButtonController();

        /// <summary>
        /// Writes: Driver Dialog...
        /// <para>
        /// Displays the TWAIN driver's dialog.  If none, displays VRS.
        /// </para>
        /// </summary>
        protected ButtonController m_DisplayDriverDialog = new ButtonController();

        /// <summary>
        /// Reads: Feeder/Scan Source
        /// <para>
        /// Changes the source of scanned documents.
        /// </para>
        /// <para>
        /// Controls TWEI_DOCUMENTSOURCE with TWAIN.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<Feeder> m_Feeder = new ScanEnumSetting<Feeder>("Feeder");

        /// <summary>
        /// Reads: Feeder Mode
        /// <para>
        /// Changes the feeder to Continuous or Step mode. Continuous mode
        /// causes the scanner to feed until the scan is done, whereas Step
        /// mode causes the feeder to wait after scanning each page.
        /// You can use the Next and Retry buttons to continue feeding.
        /// </para>
        /// <para>
        /// This setting is only available in Merlin mode.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ScannerSetting.FeederMode> m_FeederMode = new ScanEnumSetting<ScannerSetting.FeederMode>("FeederMode");

        /// <summary>
        /// Reads: Feeder Speed
        /// <para>
        /// Allows you to see feeder speed.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<FeederSpeed> m_FeederSpeed = new ScanEnumSetting<FeederSpeed>("FeederSpeed");

        /// <summary>
        /// Reads: Gray Color Dropout
        /// <para>
        /// Removes the specified color from grayscale images.  The
        /// image color mode must be Grayscale.
        /// </para>
        /// <para>
        /// This setting is only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ColorDropout> m_GrayColorDropout = new ScanEnumSetting<ColorDropout>("GrayColorDropout");

        /// <summary>
        /// Reads: Compression Quality (0 to 100)
        /// <para>
        /// Sets the JPEG compression value for grayscale images.
        /// </para>
        /// </summary>
        protected ScanRangeSetting m_GrayCompressionQuality = NewRange("GrayCompressionQuality", new Range(0, 100));

        /// <summary>
        /// Writes: Imprinter On
        /// <para>
        /// Allows the operator to enable and disable the Imprinter unit.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_Imprinter = new ScanToggleSetting("ImprinterEnable");

        /// <summary>
        /// Reads: Imprinter Counter Digits
        /// <para>
        /// Sets the number of digits used for Imprinter auto-increment.
        /// </para>
        /// </summary>
        protected ScanSetting<int> m_ImprinterCounterLength = NewSetting<int>("EndorserCounterLength");

        /// <summary>
        /// Reads: Imprinter Counter Digits
        /// <para>
        /// Sets the number of digits used for Imprinter auto-increment.  Flexi mode.
        /// </para>
        /// </summary>
        protected ScanRangeSettingCap m_ImprinterCounterLengthR = NewRangeCap("ImprinterCounterLengthR", new Range(1, 9));

        /// <summary>
        /// Reads: Imprinter Counter Start
        /// <para>
        /// Sets the initial value used for Imprinter auto-increment.
        /// </para>
        /// </summary>
        protected ScanRangeSettingCap m_ImprinterCounterStartR = NewRangeCap("ImprinterCounterStartR", new Range(0, 999999999));

        /// <summary>
        /// Reads: Imprinter Counter Step
        /// <para>
        /// Sets the step value used for Imprinter auto-increment.
        /// </para>
        /// </summary>
        protected ScanRangeSettingCap m_ImprinterCounterStep = NewRangeCap("ImprinterCounterStep", new Range(1, 2));

        /// <summary>
        /// Reads: Imprinter Font Size
        /// <para>
        /// Sets the Imprinter font size.
        /// </para>
        /// </summary>
        protected ScanEnumSettingCap<FontSize> m_ImprinterFontSizeR = new ScanEnumSettingCap<FontSize>("ImprinterFontSizeR");

        /// <summary>
        /// Reads: Imprinter Left Offset (0 to 1169)
        /// <para>
        /// Sets the Imprinter Left Offset value.
        /// </para>
        /// </summary>
        protected ScanRangeSettingCap m_ImprinterLeftOffsetR = NewRangeCap("ImprinterLeftOffsetR", new Range(0, 1169));

        /// <summary>
        /// Reads: Imprinter Prefix
        /// <para>
        /// Sets the Imprinter prefix string.
        /// </para>
        /// </summary>
        protected ScanSetting<string> m_ImprinterPrefix = NewSetting<string>("ImprinterPrefix");

        /// <summary>
        /// Reads: Imprinter Counter Start
        /// <para>
        /// Sets the initial value used for Imprinter auto-increment.
        /// </para>
        /// </summary>
        protected ScanSetting<int> m_ImprinterStartNumber = NewSetting<int>("EndorserStartNumber");

        /// <summary>
        /// Reads: Imprinter Prefix Max Length
        /// <para>
        /// Sets the Imprinter prefix maximum length.
        /// </para>
        /// </summary>
        protected ScanSetting<int> m_ImprinterPrefixMaxLength = NewSetting<int>("ImprinterPrefixMaxLength");

        /// <summary>
        /// Reads: Imprinter Text Orientation
        /// <para>
        /// Sets the orientation of imprinter text.
        /// </para>
        /// </summary>
        protected ScanEnumSettingCap<TextOrientationIA> m_ImprinterTextOrientationR = new ScanEnumSettingCap<TextOrientationIA>("ImprinterTextOrientationR");

        /// <summary>
        /// Reads: Imprinter Top Offset (0 to 1654)
        /// <para>
        /// Sets the Imprinter Top Offset.
        /// </para>
        /// </summary>
        protected ScanRangeSettingCap m_ImprinterTopOffsetR = NewRangeCap("ImprinterTopOffsetR", new Range(0, 1654));

        /// <summary>
        /// Reads: JPEG Compression
        /// <para>
        /// Sets the JPEG compression method.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_JPEGCompression = new ScanToggleSetting("JPEGCompression");

        /// <summary>
        /// Reads: Long Scan (Flatbed)
        /// <para>
        /// Selects long paper scanning.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_LongPaper = new ScanToggleSetting("LongPaper");

        /// <summary>
        /// Reads: Master Image Color Mode
        /// <para>
        /// The image color mode of the master image buffer.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ColorMode> m_MasterImageColorMode = new ScanEnumSetting<ColorMode>("MasterImageColorMode");

        /// <summary>
        /// Reads and writes: Driver Settings...
        /// <para>
        /// Displays the dialog window containing the underlying scanner's driver settings.
        /// </para>
        /// </summary>
        protected ScanSetting<string> m_DriverSettings = NewSetting<string>("DriverSettings");

        /// <summary>
        /// Reads: Multifeed Detection
        /// <para>
        /// Sets the Scanner to detect multiple sheets passing through the scan head at the same time.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_MultiFeedDetect = new ScanToggleSetting("MultiFeedDetect");

        /// <summary>
        /// Reads: Multifeed Action
        /// <para>
        /// Sets the Scanner action to be taken when a multifeed is detected.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_MultiFeedAction = new ScanEnumSetting<ErrorAction>("MultiFeedAction");

        /// <summary>
        /// Reads: Multifeed Action
        /// <para>
        /// Sets the Scanner action to be taken when a multifeed is detected. Fujitsu loadable.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_MultiFeedActionE = new ScanEnumSetting<ErrorAction>("MultiFeedActionE");

        /// <summary>
        /// Reads: Multifeed Sensitivity
        /// <para>
        /// Sets the Scanner's multifeed detection sensitivity.
        /// </para>
        /// <para>
        /// This setting is only available in Merlin mode.
        /// </para>
        /// </summary>
        protected ScanSensitivitySetting m_MultiFeedSensitivityRange = new ScanSensitivitySetting("MultiFeedSensitivity");

        /// <summary>
        /// Reads: Non-Color DPI
        /// <para>
        /// The image resolution to use when the RawColor setting is not Color, i.e. is Grayscale or Black
        /// and white.  Always use the ActiveDPI setting to determine the image resolution.
        /// </para>
        /// </summary>
        protected ScanDiscreteSetting<int> m_NonColorDPI = new ScanDiscreteSetting<int>("NonColorDPI");

        /// <summary>
        /// Reads: Output Image Color Mode
        /// <para>
        /// The image color type to be saved in the application.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ColorMode> m_OutputColorMode = new ScanEnumSetting<ColorMode>("OutputColorMode");

        /// <summary>
        /// Reads: Out-of-Paper Action
        /// <para>
        /// Sets the Scanner action to be taken when paper is not detected.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_OutOfPaperAction = new ScanEnumSetting<ErrorAction>("OutOfPaperAction");

        /// <summary>
        /// Reads: Patch Code Reading
        /// <para>
        /// Enables reading patch codes from images.  Only available in Flexi mode.
        /// </para>
        /// </summary>
        protected ScanToggleSetting m_PatchCodeReading = new ScanToggleSetting("PatchEnable");

        /// <summary>
        /// Reads: Paper Jam Action
        /// <para>
        /// Sets the Scanner action to be taken when a paper jam is detected.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<ErrorAction> m_PaperJamAction = new ScanEnumSetting<ErrorAction>("PaperJamAction");

        /// <summary>
        /// Reads: Paper Orientation
        /// <para>
        /// The orientation in which the pages of a document are fed.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<PaperOrientation> m_PaperOrientation = new ScanEnumSetting<PaperOrientation>("PaperOrientation");

        /// <summary>
        /// Reads: Paper Size
        /// <para>
        /// The size of paper to use for scanning, where Unknown means any size paper. This setting affects
        /// the defaults of the height and width settings.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<PaperSize> m_PaperSize = new ScanEnumSetting<PaperSize>("PaperSize");

        /// <summary>
        /// Reads: Save Raw Color Image
        /// <para>
        /// Saves the master image buffer NOT as is, but after automatically converting it to black &amp; white, grayscale, or color format, after it is cropped,
        /// barcode recognized, deskewed, etc. if such features are enabled in this setting. The image color mode is specified by the MasterImageColorMode setting.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<SaveMasterImage> m_SaveMasterImage = new ScanEnumSetting<SaveMasterImage>("SaveMasterImage");

        /// <summary>
        /// Reads and Writes: Raw Image Color Mode
        /// <para>
        /// The image color mode the Scanner uses for scanning when VRS is not used.  If automatic color switching is not supported
        /// by the Scanner, RawColor has no effect.
        /// </para>
        /// <para>
        /// FlexiCapture normally sets this to Grayscale, but when the ScannerType setting is Flatbed, FlexiCapture sets
        /// this to Color.  The Toolkit always sets this to Color for flatbed Scanners, unless the flatbed doesn't support
        /// color.
        /// </para>
        /// </summary>
        protected DiscreteSetting<ColorMode> m_RawColor = new DiscreteSetting<ColorMode>();

        /// <summary>
        /// Reads and writes: Scan Side (Simplex/Duplex)
        /// <para>
        /// Changes the side the Scanner scans. ADF only.
        /// </para>
        /// </summary>
        protected new ScanEnumSetting<Sides> m_Sides = new ScanEnumSetting<Sides>("Sides");

        /// <summary>
        /// Reads and writes: Scan Side (ADF) (Simplex/Duplex)
        /// <para>
        /// Changes the side the Scanner scans, regardless of the activedocument type. ADF only.
        /// </para>
        /// </summary>
        protected ScanEnumSetting<Sides> m_SidesADF = new ScanEnumSetting<Sides>("Sides");

        /// <summary>
        /// Reads and writes: VRS Processing
        /// <para>
        /// Enables use of the Visual Rendering System (VRS) to provide scanned images for display and processing.  Available in Merlin and Flexi modes.
        /// </para>
        /// </summary>
        protected ToggleSetting m_VrsProcessing = new ScanToggleSetting("VrsProcessing");

        /// <summary>
        /// Writes: VRS Settings...
        /// <para>
        /// Allows the changing of the VRS settings.
        /// </para>
        /// </summary>
        ButtonController m_VrsSettings = new ButtonController();
		
        /// <summary>
        /// This is a group of scan settings that all belong to the same device (scanner).
        /// This constructor initializes the controllers that represent the various Scanner
        /// properties, like image resolution and paper size.  It also initializes the underlying
        /// scanner object.
        /// </summary>
        public ScannerSettingsManager()
        {
            // The post-increment gives the first instance id 0, the second id 1, and so on. The
            // counter is shared by all instances.
            m_MyInstanceId = m_numInstances++;

            // Empty capabilities and settings exist from the start, so the properties return
            // non-null before anything is loaded.
            m_ScannerCapabilities = new ScannerCapabilities();
            m_ScannerSettings = new ScannerSettings();
            
            DefaultName = "ScannerSettingsManager";

            // Every controller is registered and described inside one action, so their change
            // handlers see a complete set.
            DoInAction(
                delegate()
                {
                    // ActiveDPI is derived from ColorDPI, NonColorDPI and RawColor. A null
                    // SettingInfo makes LoadCapabilities and LoadSettings skip it.
                    AddController(ActiveDPI, Properties.Resources.DPI, new EventHandler<ChangedEventArgs>(ActiveDPIAction));
                    
                    // Set SettingInfo so that we don't try to modify its capabilities via the scanner
                    m_ActiveDPI.SettingInfo = null;
                    
                    AddController(AutoCropFailedAction, Properties.Resources.AutoCropFailedAction, new EventHandler<ChangedEventArgs>(AutoCropFailedActionAction));
                    AddController(AutoDeskewFailedAction, Properties.Resources.AutoDeskewFailedAction, new EventHandler<ChangedEventArgs>(AutoDeskewFailedActionAction));

                    AddController(BWColorDropout, Properties.Resources.BWColorDropout, new EventHandler<ChangedEventArgs>(BWColorDropoutAction));

                    AddController(ColorCompressQuality, Properties.Resources.ColorCompressQuality, new EventHandler<ChangedEventArgs>(ColorCompressQualityAction));
                    AddController(ColorDPI, Properties.Resources.ColorDPI, new EventHandler<ChangedEventArgs>(ColorDPIAction));
                    AddController(ColorSampling, Properties.Resources.ColorSampling, new EventHandler<ChangedEventArgs>(ColorSamplingAction));
                    AddController(ContinuousPaper, Properties.Resources.ContinuousPaper, new EventHandler<ChangedEventArgs>(ContinuousPaperAction));
                    AddController(CoverOpenAction, Properties.Resources.CoverOpenAction, new EventHandler<ChangedEventArgs>(CoverOpenActionAction));

                    AddController(DisplayDriverDialog, Properties.Resources.DriverDialog, new EventHandler<ChangedEventArgs>(DisplayDriverDialogAction));
                    AddController(DriverSettings, "DriverSettings", new EventHandler<ChangedEventArgs>(DriverSettingsAction));

                    AddController(Feeder, Properties.Resources.Feeder, new EventHandler<ChangedEventArgs>(FeederAction));
                    AddController(FeederMode, Properties.Resources.FeederMode, new EventHandler<ChangedEventArgs>(FeederModeAction));
                    AddController(FeederSpeed, Properties.Resources.FeederSpeed, new EventHandler<ChangedEventArgs>(FeederSpeedAction));

                    AddController(GrayColorDropout, Properties.Resources.GrayColorDropout, new EventHandler<ChangedEventArgs>(GrayColorDropoutAction));
                    AddController(GrayCompressionQuality, Properties.Resources.GrayCompressionQuality, new EventHandler<ChangedEventArgs>(GrayCompressQualityAction));

                    AddController(ImprinterCounterLength, Properties.Resources.ImprinterCounterLength, new EventHandler<ChangedEventArgs>(EndorserCounterLengthAction));
                    AddController(ImprinterStartNumber, Properties.Resources.ImprinterStartNumber, new EventHandler<ChangedEventArgs>(EndorserStartNumberAction));

                    AddController(JPEGCompression, Properties.Resources.JPEGCompression, new EventHandler<ChangedEventArgs>(JPEGCompressionAction));
                    AddController(MasterImageColorMode, Properties.Resources.MasterImageColorMode, new EventHandler<ChangedEventArgs>(MasterImageColorModeAction));

                    AddController(MultiFeedAction, Properties.Resources.MultiFeedAction, new EventHandler<ChangedEventArgs>(MultiFeedActionAction));
                    // Both multifeed action controllers share the same label and tooltip.
                    AddController(MultiFeedActionE, Properties.Resources.MultiFeedAction, new EventHandler<ChangedEventArgs>(MultiFeedActionEAction));
                    AddController(MultiFeedDetect, Properties.Resources.MultiFeedDetect, new EventHandler<ChangedEventArgs>(MultiFeedDetectAction));
                    AddController(MultiFeedSensitivityRange, Properties.Resources.MultiFeedSensitivity, new EventHandler<ChangedEventArgs>(MultiFeedSensitivityRangeAction));

                    AddController(NonColorDPI, Properties.Resources.NonColorDPI, new EventHandler<ChangedEventArgs>(NonColorDPIAction));

                    AddController(OutOfPaperAction, Properties.Resources.OutOfPaperAction, new EventHandler<ChangedEventArgs>(OutOfPaperActionAction));
                    AddController(OutputColorMode, Properties.Resources.OutputColorMode, new EventHandler<ChangedEventArgs>(OutputColorModeAction));

                    AddController(PaperJamAction, Properties.Resources.PaperJamAction, new EventHandler<ChangedEventArgs>(PaperJamActionAction));
                    AddController(PaperSize, Properties.Resources.PaperSize, new EventHandler<ChangedEventArgs>(PaperSizeAction));
                    AddController(LongPaper, Properties.Resources.LongPaper, new EventHandler<ChangedEventArgs>(LongPaperAction));
                    AddController(PaperOrientation, Properties.Resources.PaperOrientation, new EventHandler<ChangedEventArgs>(PaperOrientationAction));
                    
                    AddController(SaveMasterImage, Properties.Resources.SaveMasterImage, new EventHandler<ChangedEventArgs>(SaveMasterImageAction));

                    AddController(RawColor, Properties.Resources.RawColor, new EventHandler<ChangedEventArgs>(RawColorAction));
                    // RawColor is only set in code from the output and master colour modes.
                    RawColor.ReadOnly = true;

                    AddController(Sides, Properties.Resources.Sides, new EventHandler<ChangedEventArgs>(SidesAction));
                    AddController(SidesADF, Properties.Resources.Sides, new EventHandler<ChangedEventArgs>(SidesADFAction));
                    // Set SettingInfo so that we don't try to modify its capabilities via the scanner
                    m_SidesADF.SettingInfo = null;

                    // In this mode the imprinter, barcode, patch code and VRS controllers are
                    // registered. Otherwise only the step and prefix controllers are added, and
                    // they are wired to the endorser handlers.
                    if (ToolkitManager.CondorMode)
                    {
                        AddController(Annotate, Properties.Resources.AnnotateImages, new EventHandler<ChangedEventArgs>(AnnotateEnableAction));

                        AddController(BarcodeReading, Properties.Resources.BarcodeReading, new EventHandler<ChangedEventArgs>(BarcodeReadingAction));
                        AddController(BarcodeTypes, Properties.Resources.BarcodeTypes, new EventHandler<ChangedEventArgs>(BarcodeTypesAction));

                        AddController(DisplayAdminConsole, Properties.Resources.DisplayAdminConsole, new EventHandler<ChangedEventArgs>(DisplayAdminConsoleAction));

                        AddController(Imprinter, Properties.Resources.ImprinterEnable, new EventHandler<ChangedEventArgs>(ImprinterEnableAction));
                        AddController(ImprinterCounterLengthR, Properties.Resources.ImprinterCounterLength, new EventHandler<ChangedEventArgs>(ImprinterCounterLengthRAction));
                        AddController(ImprinterCounterStartR, Properties.Resources.ImprinterCounterStart, new EventHandler<ChangedEventArgs>(ImprinterCounterStartRAction));
                        AddController(ImprinterCounterStep, Properties.Resources.ImprinterCounterStep, new EventHandler<ChangedEventArgs>(ImprinterCounterStepAction));
                        AddController(ImprinterFontSizeR, Properties.Resources.ImprinterFontSize, new EventHandler<ChangedEventArgs>(ImprinterFontSizeRAction));
                        AddController(ImprinterLeftOffsetR, Properties.Resources.ImprinterLeftOffset, new EventHandler<ChangedEventArgs>(ImprinterLeftOffsetRAction));
                        AddController(ImprinterPrefix, Properties.Resources.ImprinterPrefix, new EventHandler<ChangedEventArgs>(ImprinterPrefixAction));
                        AddController(ImprinterPrefixMaxLength, Properties.Resources.ImprinterPrefixMaxLength, new EventHandler<ChangedEventArgs>(ImprinterPrefixMaxLengthAction));
                        AddController(ImprinterTextOrientationR, Properties.Resources.ImprinterTextOrientation, new EventHandler<ChangedEventArgs>(ImprinterTextOrientationRAction));
                        AddController(ImprinterTopOffsetR, Properties.Resources.ImprinterTopOffset, new EventHandler<ChangedEventArgs>(ImprinterTopOffsetRAction));

                        AddController(PatchCodeReading, Properties.Resources.PatchCodeReading, new EventHandler<ChangedEventArgs>(PatchCodeReadingAction));

                        AddController(VrsProcessing, Properties.Resources.VrsProcessing, new EventHandler<ChangedEventArgs>(VrsProcessingAction));
                        AddController(VrsSettings, Properties.Resources.VrsSettings, new EventHandler<ChangedEventArgs>(VrsSettingsAction));
                    }
                    else
                    {
                        AddController(ImprinterCounterStep, Properties.Resources.ImprinterCounterStep, new EventHandler<ChangedEventArgs>(EndorserCounterStepAction));
                        AddController(ImprinterPrefix, Properties.Resources.ImprinterPrefix, new EventHandler<ChangedEventArgs>(EndorserPrefixAction));
                    }

                    ActiveDPI.Description = Properties.Resources.ActiveDPITooltip;
                    AutoCropFailedAction.Description = Properties.Resources.AutoCropFailedActionTooltip;
                    AutoDeskewFailedAction.Description = Properties.Resources.AutoDeskewFailedActionTooltip;

                    BWColorDropout.Description = Properties.Resources.BWColorDropoutTooltip;
                    foreach (ColorMode colorMode in Utils.AllValues<ColorMode>())
                    {
                        // Each ColorMode value is cast to a ColorDropout value, which relies on
                        // both enums sharing numeric values. The None tooltip is set after the
                        // loop so it overrides the generic text.
                        ColorDropout colorDropout = (ColorDropout)colorMode;
                        BWColorDropout.SetValueTooltip(colorDropout, string.Format(Properties.Resources.DropColorFromBWTooltip, colorDropout));
                    }
					BWColorDropout.SetValueTooltip(ScannerSetting.ColorDropout.None, Properties.Resources.TurnOffColorDropoutBWTooltip);

                    ColorCompressQuality.Description = Properties.Resources.ColorCompressQualityTooltip;
                    ColorDPI.Description = Properties.Resources.ColorDPITooltip;
                    ColorSampling.Description = Properties.Resources.ColorSamplingTooltip;
                    ContinuousPaper.Description = Properties.Resources.ContinuousPaperTooltip;
                    CoverOpenAction.Description = Properties.Resources.CoverOpenActionTooltip;

                    DisplayDriverDialog.Description = Properties.Resources.DriverDialogTooltip;
                    DriverSettings.Description = "Scanner driver settings String";

                    Feeder.Description = Properties.Resources.FeederTooltip;
                    Feeder.SetValueTooltip(ScannerSetting.Feeder.Flatbed, Properties.Resources.ScanFromFlatbedTooltip);
                    Feeder.SetValueTooltip(ScannerSetting.Feeder.ADF, Properties.Resources.ScanFromADFTooltip);

                    FeederMode.Description = Properties.Resources.FeederModeTooltip;
                    FeederSpeed.Description = Properties.Resources.FeederSpeedTooltip;

                    GrayColorDropout.Description = Properties.Resources.GrayColorDropoutTooltip;
                    foreach (ColorMode colorMode in Utils.AllValues<ColorMode>())
                    {
                        ColorDropout colorDropout = (ColorDropout)colorMode;
                        GrayColorDropout.SetValueTooltip(colorDropout, string.Format(Properties.Resources.DropColorFromGrayTooltip, colorDropout));
                    }
					GrayColorDropout.SetValueTooltip(ScannerSetting.ColorDropout.None, Properties.Resources.TurnOffColorDropoutGrayTooltip);

                    GrayCompressionQuality.Description = Properties.Resources.GrayCompressionQualityTooltip;

                    ImprinterCounterLength.Description = Properties.Resources.ImprinterCounterLengthTooltip;
                    ImprinterCounterStep.Description = Properties.Resources.ImprinterCounterStepTooltip;
                    ImprinterPrefix.Description = Properties.Resources.ImprinterPrefixTooltip;
                    ImprinterStartNumber.Description = Properties.Resources.ImprinterStartNumberTooltip;

                    JPEGCompression.Description = Properties.Resources.JPEGCompressionTooltip;

                    LongPaper.Description = Properties.Resources.LongPaperTooltip;

                    MasterImageColorMode.Description = Properties.Resources.MasterImageColorModeTooltip;

                    MultiFeedAction.Description = Properties.Resources.MultiFeedActionTooltip;
                    MultiFeedActionE.Description = Properties.Resources.MultiFeedActionTooltip;
                    MultiFeedDetect.Description = Properties.Resources.MultiFeedDetectTooltip;
                    MultiFeedSensitivityRange.Description = Properties.Resources.MultiFeedSensitivityTooltip;

                    NonColorDPI.Description = Properties.Resources.NonColorDPITooltip;

                    OutOfPaperAction.Description = Properties.Resources.OutOfPaperActionTooltip;
                    OutputColorMode.Description = Properties.Resources.OutputColorModeTooltip;
                    //Set the tool-tip for each value of the OutputColors using values defined in the resource file.
                    foreach (ColorMode color in Utils.AllValues<ColorMode>())
                    {
                        OutputColorMode.SetValueTooltip(color, string.Format(Properties.Resources.OutputImagesInTooltip, ToolkitManager.GetEnumString(color)));
                    }

                    PaperJamAction.Description = Properties.Resources.PaperJamActionTooltip;
                    PaperOrientation.Description = Properties.Resources.PaperOrientationTooltip;
                    PaperSize.Description = Properties.Resources.PaperSizeTooltip;

                    RawColor.Description = Properties.Resources.RawColorTooltip;

                    SaveMasterImage.Description = Properties.Resources.SaveMasterImageTooltip;

                    Sides.Description = Properties.Resources.SidesTooltip;
                    Sides.SetValueTooltip(ScannerSetting.Sides.SingleSided, Properties.Resources.ScanOneSideTooltip);
                    Sides.SetValueTooltip(ScannerSetting.Sides.Duplex, Properties.Resources.ScanBothSidesTooltip);

                    SidesADF.Description = Properties.Resources.SidesTooltip;
                    SidesADF.SetValueTooltip(ScannerSetting.Sides.SingleSided, Properties.Resources.ScanOneSideTooltip);
                    SidesADF.SetValueTooltip(ScannerSetting.Sides.Duplex, Properties.Resources.ScanBothSidesTooltip);

                    if (ToolkitManager.CondorMode)
                    {
                        Annotate.Description = Properties.Resources.AnnotateImagesTooltip;

                        BarcodeReading.Description = Properties.Resources.BarcodeReadingTooltip;
                        BarcodeTypes.Description = Properties.Resources.BarcodeTypesTooltip;

                        DisplayAdminConsole.Description = Properties.Resources.DisplayAdminConsoleTooltip;

                        Imprinter.Description = Properties.Resources.ImprinterEnableTooltip;
                        ImprinterCounterLengthR.Description = Properties.Resources.ImprinterCounterLengthTooltip;
                        ImprinterCounterStartR.Description = Properties.Resources.ImprinterCounterStartTooltip;
                        ImprinterFontSizeR.Description = Properties.Resources.ImprinterFontSizeTooltip;
                        ImprinterLeftOffsetR.Description = Properties.Resources.ImprinterLeftOffsetTooltip;
                        ImprinterPrefixMaxLength.Description = Properties.Resources.ImprinterPrefixMaxLengthTooltip;
                        ImprinterTextOrientationR.Description = Properties.Resources.ImprinterTextOrientationTooltip;
                        ImprinterTopOffsetR.Description = Properties.Resources.ImprinterTopOffsetTooltip;

                        PatchCodeReading.Description = Properties.Resources.PatchCodeReadingTooltip;

                        VrsProcessing.Description = Properties.Resources.VrsProcessingTooltip;
                        VrsSettings.Description = Properties.Resources.VrsSettingsTooltip;

                        // In this mode both buttons start disabled until something else enables
                        // them.
                        DisplayAdminConsole.Enabled = false;
                        DisplayDriverDialog.Enabled = false;
                    }
                    else
                    {
                        DisplayDriverDialog.Enabled = true;
                    }
                    
                    // Every controller, including ones added later in this constructor, gets the
                    // same "not supported by scanner" message.
                    ForEachController(
						delegate(Controllers.Controller controller)
                        {
                            controller.IncapableMessage = Properties.Resources.SettingNotSupportByScannerDisabledMessage;
                            if (controller is Setting)
                            {
                                ((Setting)controller).DefaultValueIncapableMessage = Properties.Resources.SettingNotSupportByScannerDisabledMessage;
                            }
                            return false;
                        },
                        false
                    );

            });
        }

        public ScannerSettings ScannerSettings
        {
            get
            {
                return m_ScannerSettings;
            }
        }

        public ScannerCapabilities ScannerCapabilities
        {
            get
            {
                return m_ScannerCapabilities;
            }
        }


        /// <summary>
        /// This is the method that connects this package to the external world.  It is where the
        /// controllers grab data from the scanning device to be managed by the UI.
        /// </summary>
        /// <param name="capabilities"></param>
        public void LoadCapabilities(ScannerCapabilities capabilities)
        {
            // The reference is kept, not copied, so later changes to the object show through
            // ScannerCapabilities.
            m_ScannerCapabilities = capabilities;    //created in the function PersistantAppSettingsManager.ConfigureScanner()

            InvokeAction(
                delegate()
                {
                    foreach (Controllers.Controller i in m_ControllerList)
                    {
                        if (i is IScanCapabilitiesSetting)
                        {
                            IScanCapabilitiesSetting cap = (IScanCapabilitiesSetting)i;

                            // Controllers whose SettingInfo is null, such as ActiveDPI and
                            // SidesADF, are left alone. A null capability value also leaves the
                            // controller unchanged.
                            if (cap.SettingInfo != null)
                            {
                                ScannerSettingInfo si = cap.SettingInfo;
                                object capValue = si.GetCapabilities(ScannerCapabilities);
                                if (capValue != null)
                                {
                                    cap.LoadCapabilities(capValue);
                                }
                            }
                        }
                    }

                    //Update the tool-tip of the driver dialog button to show the driver dialog if is a folder scan else it
                    //should be the driver settings,this is required to be done at this instant
                    DisplayDriverDialog.Tooltip = (ScannerCapabilities.ScannerName == "FolderScan") ? Properties.Resources.FolderScanDriverDialogTooltip : Properties.Resources.DriverDialogTooltip;

                    return Changes.None;
                }
            );
        }

        /// <summary>
        /// Changes the current scanner capabilities to the default capabilities, and load those into the user interface.
        /// </summary>
        public void SetDefaultCapabilities()
        {
            // The defaults are written into the current object and then reloaded, so existing
            // references keep working.
            ScannerCapabilities.SetDefaults();
            LoadCapabilities(ScannerCapabilities);
        }

        /// <summary>
        /// Loads the specified ScannerSettings object into the user interface, thus customizes the user interface for
        /// the current scanning device.
        /// </summary>
        /// <param name="scannerSettings"></param>
        public void LoadSettings(ScannerSettings scannerSettings)
        {
            // The object is stored by reference, and each controller with a SettingInfo takes its
            // value from it.
            m_ScannerSettings = scannerSettings;

            InvokeAction(
                delegate()
                {
                    foreach (Controllers.Controller i in ControllerList)
                    {
                        if (i is IScanSetting)
                        {
                            IScanSetting cap = (IScanSetting)i;

                            if (cap.SettingInfo != null)
                            {
                                ScannerSettingInfo si = cap.SettingInfo;
                                cap.LoadValue(si.GetValue(ScannerSettings));
                            }
                        }
                    }
                    return Changes.None;
                }
            );
        }

        /// <summary>
        /// Configures a default set of Scanner settings for the new Scanner. This method is called when a new Scanner is 
        /// selected from the Scanner Selection window.
        /// </summary>
        /// <param name="scannerCapabilities"></param>
        public void CustomizeSettingsForScanner(ScannerCapabilities scannerCapabilities)
        {
            // Settings are adapted first, and capabilities are loaded before values, so each value
            // is checked against the new device's limits.
            ScannerSettings.CustomizeSettingsForScanner(scannerCapabilities, false);
            LoadCapabilities(scannerCapabilities);
            LoadSettings(ScannerSettings);
        }

        /// <summary>
        /// Resets all the scanner settings to their defaults.
        /// </summary>
        public void SetDefaultSettings()
        {
            // The defaults go into the same settings object and are then pushed into the
            // controllers.
            ScannerSettings.SetDefaults();
            LoadSettings(ScannerSettings);
        }

        /// <summary>
        /// Gets the controller representing the ActiveDPI setting in the user interface.
        /// </summary>
        public DiscreteSetting<int> ActiveDPI
        {
            get
            {
                return m_ActiveDPI;
            }
        }

        /// <summary>
        /// Gets the controller representing the Annotate setting in the user interface.
        /// </summary>
        public ToggleSetting Annotate
        {
            get
            {
                return m_Annotate;
            }
        }

        /// <summary>
        /// Gets the controller representing the BWColorDropout setting in the user interface.
        /// </summary>
        public DiscreteSetting<ScannerSetting.ColorDropout> BWColorDropout
        {
            get
            {
                return m_BWColorDropout;
            }
        }

        /// <summary>
        /// Gets the controller representing the BarcodeReading setting in the user interface.
        /// </summary>
        public ToggleSetting BarcodeReading
        {
            get
            {
                return m_BarcodeReading;
            }
        }

        /// <summary>
        /// Gets the controller representing the BarcodeTypes setting in the user interface.
        /// </summary>
        public FlagsSetting<BarcodeTypeFlags> BarcodeTypes
        {
            get
            {
                return m_BarcodeTypes;
            }
        }

        /// <summary>
        /// Gets the controller representing the ColorSampling setting in the user interface.
        /// </summary>
        public DiscreteSetting<ColorSampling> ColorSampling
        {
            get
            {
                return m_ColorSampling;
            }
        }

        /// <summary>
        /// Gets the controller representing the ColorDPI setting in the user interface.
        /// </summary>
        public DiscreteSetting<int> ColorDPI
        {
            get
            {
                return m_ColorDPI;
            }
        }

        /// <summary>
        /// Gets the controller representing the ColorCompressQuality setting in the user interface.
        /// </summary>
        public RangeSetting ColorCompressQuality
        {
            get
            {
                return m_ColorCompressQuality;
            }
        }

        /// <summary>
        /// Gets the controller representing the ContinuousPaper setting in the user interface.
        /// </summary>
        public ToggleSetting ContinuousPaper
        {
            get
            {
                return m_ContinuousPaper;
            }
        }

        /// <summary>
        /// Gets the controller representing the DisplayDriverDialog setting in the user interface.
        /// </summary>
        public ButtonController DisplayDriverDialog
        {
            get
            {
                return m_DisplayDriverDialog;
            }
        }

        /// <summary>
        /// Gets the controller representing the DisplayAdminConsole setting in the user interface.
        /// </summary>
        public ButtonController DisplayAdminConsole
        {
            get
            {
                return m_DisplayAdminConsole;
            }
        }

        /// <summary>
        /// Gets the controller representing the DriverSettings setting in the user interface.
        /// </summary>
        public Setting<string> DriverSettings
        {
            get
            {
                return m_DriverSettings;
            }
        }

        /// <summary>
        /// Gets the controller representing the Feeder setting in the user interface.
        /// </summary>
        public DiscreteSetting<Feeder> Feeder
        {
            get
            {
                return m_Feeder;
            }
        }

        /// <summary>
        /// Gets the controller representing the FeederMode setting in the user interface.
        /// </summary>
        public DiscreteSetting<ScannerSetting.FeederMode> FeederMode
        {
            get
            {
                return m_FeederMode;
            }
        }

        /// <summary>
        /// Gets the controller representing the FeederSpeed setting in the user interface.
        /// </summary>
        public DiscreteSetting<FeederSpeed> FeederSpeed
        {
            get
            {
                return m_FeederSpeed;
            }
        }

        /// <summary>
        /// Gets the controller representing the GrayColorDropout setting in the user interface.
        /// </summary>
        public DiscreteSetting<ScannerSetting.ColorDropout> GrayColorDropout
        {
            get
            {
                return m_GrayColorDropout;
            }
        }

        /// <summary>
        /// Gets the controller representing the GrayCompressQuality setting in the user interface.
        /// </summary>
        public RangeSetting GrayCompressionQuality
        {
            get
            {
                return m_GrayCompressionQuality;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterCounterLength setting in the user interface.
        /// </summary>
        public Setting<int> ImprinterCounterLength
        {
            get
            {
                return m_ImprinterCounterLength;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterStartNumber setting in the user interface.
        /// </summary>
        public Setting<int> ImprinterStartNumber
        {
            get
            {
                return m_ImprinterStartNumber;
            }
        }

        /// <summary>
        /// Gets the controller representing the Imprinter setting in the user interface.
        /// </summary>
        public ToggleSetting Imprinter
        {
            get
            {
                return m_Imprinter;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterCounterLengthR setting in the user interface.
        /// </summary>
        public RangeSetting ImprinterCounterLengthR
        {
            get
            {
                return m_ImprinterCounterLengthR;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterCounterStartR setting in the user interface.
        /// </summary>
        public RangeSetting ImprinterCounterStartR
        {
            get
            {
                return m_ImprinterCounterStartR;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterCounterStep setting in the user interface.
        /// </summary>
        public RangeSetting ImprinterCounterStep
        {
            get
            {
                return m_ImprinterCounterStep;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterFontSizeR setting in the user interface.
        /// </summary>
        public DiscreteSetting<FontSize> ImprinterFontSizeR
        {
            get
            {
                return m_ImprinterFontSizeR;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterLeftOffsetR setting in the user interface.
        /// </summary>
        public RangeSetting ImprinterLeftOffsetR
        {
            get
            {
                return m_ImprinterLeftOffsetR;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterPrefix setting in the user interface.
        /// </summary>
        public Setting<string> ImprinterPrefix
        {
            get
            {
                return m_ImprinterPrefix;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterPrefixMaxLength setting in the user interface.
        /// </summary>
        public Setting<int> ImprinterPrefixMaxLength
        {
            get
            {
                return m_ImprinterPrefixMaxLength;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterTextOrientationR setting in the user interface.
        /// </summary>
        public DiscreteSetting<TextOrientationIA> ImprinterTextOrientationR
        {
            get
            {
                return m_ImprinterTextOrientationR;
            }
        }

        /// <summary>
        /// Gets the controller representing the ImprinterTopOffsetR setting in the user interface.
        /// </summary>
        public RangeSetting ImprinterTopOffsetR
        {
            get
            {
                return m_ImprinterTopOffsetR;
            }
        }

        /// <summary>
        /// Gets the controller representing the JPEGCompression setting in the user interface.
        /// </summary>
        public ToggleSetting JPEGCompression
        {
            get
            {
                return m_JPEGCompression;
            }
        }

        /// <summary>
        /// Gets the controller representing the LongPaper setting in the user interface.
        /// </summary>
        public ToggleSetting LongPaper
        {
            get
            {
                return m_LongPaper;
            }
        }

        /// <summary>
        /// Gets the controller representing the MasterImageColorMode setting in the user interface.
        /// </summary>
        public DiscreteSetting<ColorMode> MasterImageColorMode
        {
            get
            {
                return m_MasterImageColorMode;
            }
        }

        /// <summary>
        /// Gets the controller representing the MultiFeedSensitivityRange setting in the user interface.
        /// </summary>
        public RangeSetting MultiFeedSensitivityRange
        {
            get
            {
                return m_MultiFeedSensitivityRange;
            }
        }

        /// <summary>
        /// Gets the controller representing the NonColorDPI setting in the user interface.
        /// </summary>
        public DiscreteSetting<int> NonColorDPI
        {
            get
            {
                return m_NonColorDPI;
            }
        }

        /// <summary>
        /// Gets the controller representing the OutputColorMode setting in the user interface.
        /// </summary>
        public DiscreteSetting<ColorMode> OutputColorMode
        {
            get
            {
                return m_OutputColorMode;
            }
        }

        /// <summary>
        /// Gets the controller representing the ScanPatchCode setting in the user interface.
        /// </summary>
        public ToggleSetting PatchCodeReading
        {
            get
            {
                return m_PatchCodeReading;
            }
        }

        /// <summary>
        /// Gets the controller representing the PaperOrientation setting in the user interface.
        /// </summary>
        public DiscreteSetting<PaperOrientation> PaperOrientation
        {
            get
            {
                return m_PaperOrientation;
            }
        }

        /// <summary>
        /// Gets the controller representing the PaperSize setting in the user interface.
        /// </summary>
        public DiscreteSetting<PaperSize> PaperSize
        {
            get
            {
                return m_PaperSize;
            }
        }

        /// <summary>
        /// Gets the controller representing the RawColor setting in the user interface.
        /// </summary>
        public DiscreteSetting<ColorMode> RawColor
        {
            get
            {
                return m_RawColor;
            }
        }

        /// <summary>
        /// Gets the controller representing the SaveMasterImage setting in the user interface.
        /// </summary>
        public DiscreteSetting<SaveMasterImage> SaveMasterImage
        {
            get
            {
                return m_SaveMasterImage;
            }
        }

        /// <summary>
        /// Gets the controller representing the SidesADF setting in the user interface.
        /// </summary>
        public DiscreteSetting<Sides> SidesADF
        {
            get
            {
                return m_SidesADF;
            }
        }

        /// <summary>
        /// Gets the controller representing the Sides setting in the user interface.
        /// </summary>
        public DiscreteSetting<Sides> Sides
        {
            get
            {
                return m_Sides;
            }
        }

        /// <summary>
        /// Gets the controller representing the VrsProcessing setting in the user interface.
        /// </summary>
        public ToggleSetting VrsProcessing
        {
            get
            {
                return m_VrsProcessing;
            }
        }

        /// <summary>
        /// Gets the controller representing the VrsSettings setting in the user interface.
        /// </summary>
        public ButtonController VrsSettings
        {
            get
            {
                return m_VrsSettings;
            }
        }

        public DiscreteSetting<ErrorAction> AutoCropFailedAction
        {
            get
            {
                return m_AutoCropFailedAction;
            }
        }

        public DiscreteSetting<ErrorAction> AutoDeskewFailedAction
        {
            get
            {
                return m_AutoDeskewFailedAction;
            }
        }

        /// <summary>
        /// Gets the controller representing the CoverOpenAction setting in the user interface.
        /// </summary>
        public DiscreteSetting<ErrorAction> CoverOpenAction
        {
            get
            {
                return m_CoverOpenAction;
            }
        }

        /// <summary>
        /// Gets the controller representing the MultiFeedAction setting in the user interface.
        /// </summary>
        public DiscreteSetting<ErrorAction> MultiFeedAction
        {
            get
            {
                return m_MultiFeedAction;
            }
        }

        /// <summary>
        /// Gets the controller representing the MultiFeedActionE setting in the user interface.
        /// </summary>
        public DiscreteSetting<ErrorAction> MultiFeedActionE
        {
            get
            {
                return m_MultiFeedActionE;
            }
        }

        /// <summary>
        /// Gets the controller representing the MultiFeedDetect setting in the user interface.
        /// </summary>
        public ToggleSetting MultiFeedDetect
        {
            get
            {
                return m_MultiFeedDetect;
            }
        }

        /// <summary>
        /// Gets the controller representing the OutOfPaperAction setting in the user interface.
        /// </summary>
        public DiscreteSetting<ErrorAction> OutOfPaperAction
        {
            get
            {
                return m_OutOfPaperAction;
            }
        }

        /// <summary>
        /// Gets the controller representing the PaperJamAction setting in the user interface.
        /// </summary>
        public DiscreteSetting<ErrorAction> PaperJamAction
        {
            get
            {
                return m_PaperJamAction;
            }
        }

        #region Event Handlers

        protected void OutputColorModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                // Every capable output colour is offered, and no other rule narrows the list here.
                OutputColorMode.EnabledValues = OutputColorMode.CapableValues;
            }

            if (e.Changes.ValueChanged)
            {
                // Master colour options depend on the output colour, and RawColor is updated from
                // them.
                UpdateMasterImageColorMode();

                if (ToolkitManager.CondorMode)
                {
                    // In this mode VRS can only be switched by the user when the output is black
                    // and white. For any other output it is disabled and forced on.
                    VrsProcessing.Enabled = OutputColorMode.Value == ColorMode.BW;
                    if (!VrsProcessing.Enabled)
                    {
                        VrsProcessing.Value = true;
                    }
                    VrsProcessing.DisabledMessage = Properties.Resources.VRSProcessingDisabledMessage;
                }
            }
        }

        protected void ActiveDPIAction(object sender, ChangedEventArgs e)
        {
			if (e.Changes.ValueChanged)
            {
                // Only a change that comes from outside is pushed back into ColorDPI and
                // NonColorDPI. UpdateActiveDPI also writes ActiveDPI, so reacting to internal
                // changes would start a loop between these handlers. A value of 0 is never pushed
                // back.
                if (e.Changes.IsExternal(ChangeFlags.Value) && ActiveDPI.Value != 0)
                {
                    //If the ActiveDPI is user (external) controlled, update the ColorDPI and NonColorDPI
                    if (RawColor.Value == ColorMode.Color)
                    {
                        ColorDPI.Value = ActiveDPI.Value;
                        NonColorDPI.Value = GetClosestDPI(ActiveDPI.Value, false);
                    }
                    else
                    {
                        NonColorDPI.Value = ActiveDPI.Value;
                        ColorDPI.Value = GetClosestDPI(ActiveDPI.Value, true);
                    }
                }
            }
        }

        protected void AnnotateEnableAction(object sender, ChangedEventArgs e)
        {
        }

        protected void BarcodeReadingAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                BarcodeTypes.Enabled = BarcodeReading.Value;
            }

            if (e.Changes.CapableChanged)
            {
                // Reading is enabled whenever the device supports it.
                BarcodeReading.Enabled = BarcodeReading.Capable;
            }
        }

        protected void BarcodeTypesAction(object sender, ChangedEventArgs e)
        {
            // Other kinds of change, such as capability alone, do not trigger the compatibility
            // filter.
            if (!e.Changes.ValueChanged && !e.Changes.EnabledChanged) //if neither the value nor the enabled settings changed
            {
                return;
            }
			
			// Make sure that barcode types that are not compatible with each other are not enabled.
			// First, get list of allowed barcode types depending on the current selection
			BarcodeTypeFlags types = BarcodeTypes.Value;
			List<BarcodeTypeFlags> allowedBarCodeTypes = GetAllowedBarCodeTypes(types);
			// Now uncheck barcode types that are not allowed
			BarcodeTypeFlags allowedTypes = 0;
			// Each allowed single flag is masked against the current selection, so only selected
			// types that are still allowed survive. For example, a selection of EAN|UPC_A keeps
			// EAN and drops UPC_A, because EAN being set removes UPC_A from the allowed list.
			foreach (BarcodeTypeFlags allowedBarCodeType in allowedBarCodeTypes)
			{
				// bitwise OR type with allowed sub-type
				allowedTypes = allowedTypes | (allowedBarCodeType & BarcodeTypes.Value);
			}
			// Writing the filtered value back can raise this handler again. The second pass finds
			// nothing left to remove, so the value settles.
			BarcodeTypes.Value = allowedTypes;
			
            BarcodeTypes.EnabledValues = allowedBarCodeTypes;
            // The types follow BarcodeReading, so they are greyed out whenever reading is off.
            BarcodeTypes.Enabled = BarcodeReading.Value;
            
            BarcodeTypes.CapableValues = allowedBarCodeTypes;
			// The allowed list replaces the device capability list here. The control is always
			// treated as capable, and incompatible types show as incapable with their own message.
			BarcodeTypes.Capable = true;
            BarcodeTypes.DefaultValueIncapableMessage = Properties.Resources.BarCodeTypeIncompatibleDisabledMessage;
        }

        /// <summary>
        /// Returns a list of barcode types that are compatible with the currently selected types
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public List<BarcodeTypeFlags> GetAllowedBarCodeTypes(BarcodeTypeFlags types)
        {
            List<BarcodeTypeFlags> allowedBarCodeTypes = new List<BarcodeTypeFlags>();
            // intially say that all barcode types are allowed irrespective of the current selection
            allowedBarCodeTypes = Utils.AllValues<BarcodeTypeFlags>();
			
			// * Don’t allow UPC-A and EAN to both be on
			// * Don’t allow UPC-A and UPC-E to both be on
			// * Don’t allow Linear2of5 and Interleaved2of5 to both be on
			if ((types & BarcodeTypeFlags.EAN) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.UPC_A);
            }
            if ((types & BarcodeTypeFlags.UPC_A) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.EAN);
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.UPC_E);
            }
            if ((types & BarcodeTypeFlags.UPC_E) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.UPC_A);
            }
            if ((types & BarcodeTypeFlags.Interleaved2of5) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Linerar2of5);
            }
            if ((types & BarcodeTypeFlags.Linerar2of5) != 0)
            {
                allowedBarCodeTypes.Remove(BarcodeTypeFlags.Interleaved2of5);
            }

            // If the license level cannot be read, the exception is swallowed and the 2D barcode
            // types stay allowed.
            try
            {
                //Here we will check if the license is not a VRS license then you cannot allow the 2D barcode types
                EclipseLicenseLevel licenseSettings = EclipseLicenseLevel.Demo;
                licenseSettings = EclipseLicensing.GetSecurityManagerLicense();
                // The 2D barcode types are offered only under the two VRS license levels. Every
                // other level, including the Demo default, removes them.
                if (licenseSettings != EclipseLicenseLevel.VRSProduction && licenseSettings != EclipseLicenseLevel.VRSWorkgroup)
                {
                    allowedBarCodeTypes.Remove(BarcodeTypeFlags.Aztec);
                    allowedBarCodeTypes.Remove(BarcodeTypeFlags.Datamatrix);
                    allowedBarCodeTypes.Remove(BarcodeTypeFlags.Maxicode);
                    allowedBarCodeTypes.Remove(BarcodeTypeFlags.PDF_417);
                    allowedBarCodeTypes.Remove(BarcodeTypeFlags.QRCode);
                }
            }
            catch (Exception)
            {
                //In-case there is a exception of not able to get the license then allow all barcodes as before
            }
            return allowedBarCodeTypes;
        }


        protected void ColorDPIAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                ColorDPI.EnabledValues = ColorDPI.CapableValues;
                // ActiveDPI capabilities are rebuilt whenever the colour DPI list changes, because
                // ActiveDPI shares the list of the active colour mode.
                UpdateActiveDpiCapabilities();
            }

            if (e.Changes.ValueChanged)
            {
                UpdateActiveDPI();
            }
        }

        protected void NonColorDPIAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                NonColorDPI.EnabledValues = NonColorDPI.CapableValues;
                UpdateActiveDpiCapabilities();
            }

            if (e.Changes.ValueChanged)
            {
                UpdateActiveDPI();
            }
        }

        protected void AutoCropFailedActionAction(object sender, ChangedEventArgs e)
        {
        }

        protected void AutoDeskewFailedActionAction(object sender, ChangedEventArgs e)
        {
        }

        protected void ColorCompressQualityAction(object sender, ChangedEventArgs e)
        {
        }

        protected void ColorSamplingAction(object sender, ChangedEventArgs e)
        {
        }

        protected void ContinuousPaperAction(object sender, ChangedEventArgs e)
        {
        }

        protected void CoverOpenActionAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                CoverOpenAction.EnabledValues = CoverOpenAction.CapableValues;
            }
        }

        protected void DisplayAdminConsoleAction(object sender, ChangedEventArgs e)
        {
        }

        protected void DisplayDriverDialogAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                // The dialog may change the driver settings, so the control is refreshed from
                // ScannerSettings afterwards.
                ScannerSettings.DisplayDriverDialog();

                if(ScannerSource.CurrentScanner != null)
                {
                    //For these scanners the driver dialog may change the capabilities, so reload them and update the paper sizes
                    if(ScannerSource.CurrentScanner.Name == "Panasonic KV-S2087" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S7077" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S7097" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S8127" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S8147" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S8120" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S8130" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S8150" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL3035" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL3036" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL3055" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL3056" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL3066" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1037" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1037X" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1038" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1026C MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1058Y" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1057C MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1028Y" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S1027C MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-N1028X" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-N1028Y" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-N1058X" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-N1058Y" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1035 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1036 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1055 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1056 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1066 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-SL1077 MK2" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S5078Y" ||
                    ScannerSource.CurrentScanner.Name == "Panasonic KV-S5058")
                    {
                        // Capabilities are re-read only while the scanner is reserved. A
                        // ToolkitException leaves the previous paper size list in place.
                        if (ScannerSource.CurrentScanner.IsReserved())
                        {
                            try
                            {
                                ScannerSource.CurrentScanner.ScannerCapabilities.getCaps();
                                UpdatePaperSizes();
                            }
                            catch (ToolkitException)
                            {
                            }
                        }
                    }
                }

                DriverSettings.Value = ScannerSettings.DriverSettings;
            }
        }

        protected void DriverSettingsAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                // The value is pushed to the scanner only when it differs from the stored
                // settings. This avoids resending after line 1685 copies the stored value back
                // into the control.
                if (DriverSettings.Value != ScannerSettings.DriverSettings)
                {
                    ScannerSettings.SetDriverSettings(DriverSettings.Value);
                    ScannerSettings.DriverSettings = DriverSettings.Value;
                }
            }
        }

        protected void EndorserCounterLengthAction(object sender, ChangedEventArgs e)
        {
        }

        protected void EndorserCounterStepAction(object sender, ChangedEventArgs e)
        {
        }

        protected void EndorserPrefixAction(object sender, ChangedEventArgs e)
        {
        }

        protected void EndorserStartNumberAction(object sender, ChangedEventArgs e)
        {
        }

        protected void ImprinterEnableAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                // When capability changes, the related imprinter controls follow the current
                // imprinter state.
                Imprinter.Enabled = Imprinter.Capable;
                if (!Imprinter.Capable)
                {
                    Imprinter.Value = false;
                }
                EnableImprinterRelatedControls(Imprinter.Value);
            }

            if (e.Changes.ValueChanged)
            {
                EnableImprinterRelatedControls(Imprinter.Value);
            }
        }

        protected void EnableImprinterRelatedControls(bool en)
        {
            ImprinterPrefix.Enabled = en;
            ImprinterTopOffsetR.Enabled = en;
            ImprinterLeftOffsetR.Enabled = en;
            ImprinterTextOrientationR.Enabled = en;
            ImprinterFontSizeR.Enabled = en;
            ImprinterCounterLengthR.Enabled = en;
            ImprinterCounterStartR.Enabled = en;
            ImprinterCounterStep.Enabled = en;

            // Annotation is tied to the imprinter state. Turning the imprinter off also clears
            // Annotate.
            Annotate.Enabled = en;
            if (!Annotate.Enabled)
            {
                Annotate.Value = false;
            }
        }

        protected void ImprinterCounterLengthRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterCounterLengthR = ImprinterCounterLengthR.Value;
            }
        }

        protected void ImprinterCounterStartRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterCounterStartR = ImprinterCounterStartR.Value;
            }
        }

        protected void ImprinterCounterStepAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterCounterStep = ImprinterCounterStep.Value;
            }
        }

        protected void ImprinterFontSizeRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterFontSizeR = ImprinterFontSizeR.Value;
            }
        }

        protected void ImprinterLeftOffsetRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterLeftOffsetR = ImprinterLeftOffsetR.Value;
            }
        }

        protected void ImprinterPrefixAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterPrefix = ImprinterPrefix.Value;
            }
        }

        protected void ImprinterPrefixMaxLengthAction(object sender, ChangedEventArgs e)
        {
        }

        protected void ImprinterTextOrientationRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterTextOrientationR = ImprinterTextOrientationR.Value;
            }
        }

        protected void ImprinterTopOffsetRAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                ScannerSettings.ImprinterTopOffsetR = ImprinterTopOffsetR.Value;
            }
        }

        protected void FeederModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                FeederMode.EnabledValues = FeederMode.CapableValues;
            }
        }

        protected void FeederSpeedAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                FeederSpeed.EnabledValues = FeederSpeed.CapableValues;
            }

            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                UpdateFeederSpeed();
            }
        }

        protected void UpdateFeederSpeed()
        {
            // The speed control is enabled only when there is a real choice, which means more than
            // one capable speed.
            FeederSpeed.Enabled = FeederSpeed.Capable && FeederSpeed.CapableValues.Count > 1;
            // An unsupported current speed is replaced by Fast when available, otherwise by the
            // first capable speed.
            if (FeederSpeed.Capable && !FeederSpeed.CapableValues.Contains(FeederSpeed.Value))
            {
                if (FeederSpeed.CapableValues.Contains(ScannerSetting.FeederSpeed.Fast))
                {
                    FeederSpeed.Value = ScannerSetting.FeederSpeed.Fast;
                }
                else
                {
                    FeederSpeed.Value = FeederSpeed.CapableValues[0];
                }
            }
        }

        protected void GrayColorDropoutAction(object sender, ChangedEventArgs e)
        {
            // The handler checks the controller's own change flags rather than those in the event
            // args.
            if (GrayColorDropout.Changes.CapableChanged)
            {
                GrayColorDropout.EnabledValues = GrayColorDropout.CapableValues;
                UpdateColorDropout();
            }
        }

        protected void BWColorDropoutAction(object sender, ChangedEventArgs e)
        {
            if (BWColorDropout.Changes.CapableChanged)
            {
                BWColorDropout.EnabledValues = BWColorDropout.CapableValues;
                UpdateColorDropout();
            }
        }

        protected void GrayCompressQualityAction(object sender, ChangedEventArgs e)
        {
        }

        protected void JPEGCompressionAction(object sender, ChangedEventArgs e)
        {
        }

        protected void LongPaperAction(object sender, ChangedEventArgs e)
        {
        }

        protected void MultiFeedDetectAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                // Sensitivity is only capable when multifeed detection is.
                MultiFeedSensitivityRange.Capable = MultiFeedDetect.Capable;
            }
        }

        protected void MultiFeedActionEAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                MultiFeedActionE.EnabledValues = MultiFeedActionE.CapableValues;
            }
        }

        protected void MultiFeedActionAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                MultiFeedAction.EnabledValues = MultiFeedAction.CapableValues;
            }
            if (e.Changes.ValueChanged)
            {
                // Beep, AutoResolve, Ignore and the zero value each map to a different
                // scanner-level action. Other values leave the current action as it is.
                if (MultiFeedAction.Value == ErrorAction.Beep)
                {
                    ScannerSettings.ScannerMultiFeedAction = ScannerMultiFeedAction.Beep;
                }
                if (MultiFeedAction.Value == ErrorAction.AutoResolve)
                {
                    ScannerSettings.ScannerMultiFeedAction = ScannerMultiFeedAction.Stop;
                }
                else if (MultiFeedAction.Value == ErrorAction.Ignore || (int) MultiFeedAction.Value == 0)
                {
                    ScannerSettings.ScannerMultiFeedAction = ScannerMultiFeedAction.None;
                }
            }
        }

        protected void MultiFeedSensitivityRangeAction(object sender, ChangedEventArgs e)
        {
        }

        protected void OutOfPaperActionAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                OutOfPaperAction.EnabledValues = OutOfPaperAction.CapableValues;
            }
        }

        protected void PatchCodeReadingAction(object sender, ChangedEventArgs e)
        {
        }

        protected void PaperJamActionAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                PaperJamAction.EnabledValues = PaperJamAction.CapableValues;
            }
        }

        protected void RawColorAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                // The capable DPI list is switched before the value, so ActiveDPI takes a value
                // from the correct list.
                UpdateActiveDpiCapabilities();
                UpdateActiveDPI();
                // Dropout availability depends on RawColor being Grayscale.
                UpdateColorDropout();
            }
        }

        protected int GetClosestDPI(int dpi, bool inColorDPIs)
        {
            int val;
			// Closest asks the capabilities lookup for the nearest supported DPI rather than an
			// exact match.
			ScannerCapabilities.DPIConflictIndicator conflict = ScannerCapabilities.DPIConflictIndicator.Closest;
            if (inColorDPIs)
            {
                val = ScannerCapabilities.GetClosestColorDPI(ActiveDPI.Value, ref conflict);
            }
            else
            {
                val = ScannerCapabilities.GetClosestNonColorDPI(ActiveDPI.Value, ref conflict);
            }

            return val;
        }

        protected void SidesADFAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                UpdateSides();
            }
        }

        protected void SidesAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                UpdateSides();
            }
        }

        protected void FeederAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                Feeder.EnabledValues = Feeder.CapableValues;
            }

            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                UpdateSides();
                // A feeder change can alter the duplex options and the paper sizes the device
                // offers, so both are rebuilt.
                UpdatePaperSizes();
            }
        }

        protected void PaperSizeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged || e.Changes.CapableChanged || e.Changes.EnabledChanged)
            {
                // Landscape availability depends on the selected paper size, so the orientation is
                // rechecked on every relevant change.
                UpdatePaperOrientation();
            }
        }

        protected void SaveMasterImageAction(object sender, ChangedEventArgs e)
        {
        }

        protected void MasterImageColorModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                UpdateMasterImageColorMode();
            }
        }

        protected void PaperOrientationAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged || e.Changes.CapableChanged || e.Changes.EnabledChanged)
            {
                // Orientation is revalidated before the paper size list is rebuilt, because that
                // list depends on the orientation.
                UpdatePaperOrientation();
                UpdatePaperSizes();
            }
        }

        protected void VrsProcessingAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                if (VrsProcessing.Value)
                {
                    // A null saved value means VRS was never switched off, so the current driver
                    // settings are left as they are.
                    if (m_VrsSavedDriverSettings != null)
                    {
                        DriverSettings.Value = m_VrsSavedDriverSettings;
                    }
                }
                else
                {
                    // The current driver settings are captured before the defaults replace them,
                    // so switching VRS back on restores them.
                    m_VrsSavedDriverSettings = ScannerSettings.GetDriverSettings(false);
                    DriverSettings.Value = ScannerSource.CurrentScanner.DefaultDriverSettings;
                }
                // The scanner settings are applied after the driver settings have been swapped, so
                // the device gets the new combination.
                ScannerSettings.SetScannerSettings();
            }
        }

        protected void VrsSettingsAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                ScannerSettings.DisplayVrsSettings();
            }
        }

        #endregion

        /// <summary>
        /// Landscape is offered only when the capabilities flag the current paper size as
        /// landscape-capable.
        /// </summary>
        private void UpdatePaperOrientation()
        {
            // Portrait is always offered, so EnabledValues[0] below is always Portrait.
            List<PaperOrientation> paperOrientations = new List<PaperOrientation>(new PaperOrientation[]{ScannerSetting.PaperOrientation.Portrait});

            PaperSize paperSize = PaperSize.Value;
            foreach (PaperSizePlusLandscape pl in ScannerCapabilities.PaperSizeLandscapeCaps)
            {
                if (pl.PaperSize == paperSize && pl.LandscapeCapable)
                {
                    paperOrientations.Add(ScannerSetting.PaperOrientation.Landscape);
                    // Landscape is allowed for this size, so any stale Landscape disabled message
                    // is cleared.
                    PaperOrientation.ValueDisabledMessages.Clear();
                    break;
                }
            }

            // If the landscape setting is still not there, it's because the paper was either too large for the scan head,
            // or was considered too large for the given ADF when rotated to landscape.
            if (!paperOrientations.Contains(ScannerSetting.PaperOrientation.Landscape))
            {
                PaperOrientation.ValueDisabledMessages[ScannerSetting.PaperOrientation.Landscape] = Properties.Resources.PaperSizeTooWideForLandscapeDisabledMessage;
            }

			PaperOrientation.EnabledValues = paperOrientations;
			
			if (!PaperOrientation.EnabledValues.Contains(PaperOrientation.Value))
            {
                PaperOrientation.Value = PaperOrientation.EnabledValues[0];
            }
        }

        /// <summary>
        /// This updates the list of paper sizes that can be scanned, based on pages being loaded in Portrait or Landscape
        /// orientations.  If the paper orientation setting is set for portrait, then the paper is oriented to portrait before
        /// scanning, and if landscape is selected, the paper is rotated to landscape before scanning.
        /// </summary>
        private void UpdatePaperSizes()
        {
            List<PaperSize> paperSizes = null;

            // In portrait every capable size is offered and the old disabled messages are cleared.
            if (PaperOrientation.Value == ScannerSetting.PaperOrientation.Portrait)
            {
                paperSizes = new List<PaperSize>(ScannerCapabilities.PaperSizeCaps);
                PaperSize.ValueDisabledMessages.Clear();
            }
            else
            {
                paperSizes = new List<PaperSize>();
                // In landscape only sizes flagged as landscape-capable are offered. The others get
                // a "too wide" message.
                foreach (PaperSizePlusLandscape pl in ScannerCapabilities.PaperSizeLandscapeCaps)
                {
                    if (pl.LandscapeCapable)
                    {
                        paperSizes.Add(pl.PaperSize);
                    }
                    else 
                    {
                        PaperSize.ValueDisabledMessages[pl.PaperSize] = Properties.Resources.PaperSizeTooWideForLandscapeDisabledMessage;
                    }
                }
            }

            PaperSize.EnabledValues = paperSizes;

            if (!PaperSize.EnabledValues.Contains(PaperSize.Value))
            {
                // This falls back to the first enabled size. It assumes the resulting list is
                // non-empty, or the index throws.
                PaperSize.Value = PaperSize.EnabledValues[0];
            }
        }

        /// <summary>
        /// This updates the MasterImageColorMode list of options based on the selected OutputColorMode.
        /// </summary>
        private void UpdateMasterImageColorMode()
        {
            List<ColorMode> enabledValues = new List<ColorMode>();

            // None is always offered first, whatever the capabilities and output colour allow.
            enabledValues.Add(ColorMode.None);
            foreach (ColorMode cm in MasterImageColorMode.CapableValues)
            {
                if (Utils.IsAvailableFromColor(OutputColorMode.Value, cm))
                {
                    enabledValues.Add(cm);
                }
            }
            MasterImageColorMode.EnabledValues = enabledValues;

            MasterImageColorMode.DefaultValueDisabledMessage = Properties.Resources.OutputColorNotAvailableFromRawColorDisabledMessage;

            // The check is against the capable values, not the enabled values. A value that is
            // capable but disabled by the output colour is therefore kept.
            if (!MasterImageColorMode.CapableValues.Contains(MasterImageColorMode.Value))
            {
                // This fallback takes the second capable entry. It needs at least two capable
                // values, or the index throws.
                MasterImageColorMode.Value = MasterImageColorMode.CapableValues[1];
            }

            // They must match, because even if we save an image in its original color, we still have to load it in
            // its CondorMasterColorMode before we can save it in its original color.
            UpdateRawColor();
        }

        /// <summary>
        /// Updates the RawColor controller to match the MasterImageColorMode and to make sure
        /// its value is valid.
        /// </summary>
        private void UpdateRawColor()
        {
            // RawColor mirrors the master colour lists. It is read-only and is set only by this
            // method.
            RawColor.CapableValues = MasterImageColorMode.CapableValues;
            RawColor.EnabledValues = MasterImageColorMode.EnabledValues;

            // The lowest colour mode the scanner may scan in follows the output. Colour output
            // needs colour raw images. Any other output needs at least grayscale raw images.
            ColorMode minRawColorMode = (OutputColorMode.Value == ColorMode.Color) ? ColorMode.Color : ColorMode.Grayscale;

            // RawColor is allowed to be higher in color depth (and resource cost) than MasterImageColorMode
            if (MasterImageColorMode.Value > minRawColorMode)
            {
                RawColor.Value = MasterImageColorMode.Value;
            }
            else
            {
                RawColor.Value = minRawColorMode;
            }
        }

        /// <summary>
        /// Updates ActiveDPI's current value and capabilities to match the current values of NonColorDPI, ColorDPI and RawColor.
        /// </summary>
        private void UpdateActiveDPI()
        {
            // ActiveDPI shows ColorDPI when raw images are colour and NonColorDPI otherwise.
            if (RawColor.Value == ColorMode.Color)
            {
                ActiveDPI.Value = ColorDPI.Value;
            }
            else
            {
                ActiveDPI.Value = NonColorDPI.Value;
            }
        }
        /// <summary>
        /// Updates ActiveDPI's current value nad capabilities to match the current values of NonColorDPI, ColorDPI and RawColor.
        /// </summary>
        private void UpdateActiveDpiCapabilities()
        {
            List<int> dpis;
            if (RawColor.Value == ColorMode.Color)
            {
                dpis = ColorDPI.CapableValues;
            }
            else
            {
                dpis = NonColorDPI.CapableValues;
            }

            // ActiveDPI has no SettingInfo, so its lists come only from here and never from the
            // scanner.
            ActiveDPI.CapableValues = dpis;
            ActiveDPI.EnabledValues = dpis;

            ActiveDPI.DefaultValueIncapableMessage = Properties.Resources.DpiNotSupportedForColorDisabledMessage;
        }

        /// <summary>
        /// Updates the enabled and capable colors for ColorDropout depending on the RawColor setting.
        /// </summary>
        private void UpdateColorDropout()
        {
            // Dropout colors should only be enabled when RawColor is Grayscale, so disable otherwise
            GrayColorDropout.Enabled = ((RawColor.Value == ColorMode.Grayscale) && GrayColorDropout.Capable);
            BWColorDropout.Enabled = GrayColorDropout.Enabled;
            GrayColorDropout.DisabledMessage = Properties.Resources.RawImagesMustBeGrayscaleDisabledMessage;
            BWColorDropout.DisabledMessage = GrayColorDropout.DisabledMessage;

            // A dropout value that the device cannot do is reset to None rather than to another
            // colour.
            if (GrayColorDropout.Capable && !GrayColorDropout.CapableValues.Contains(GrayColorDropout.Value))
            {
                // Setting - could not drop the value
                GrayColorDropout.Value = ColorDropout.None;
            }
            if (BWColorDropout.Capable && !BWColorDropout.CapableValues.Contains(BWColorDropout.Value))
            {
                // Setting - could not drop the value
                BWColorDropout.Value = ColorDropout.None;
            }
        }

        /// <summary>
        /// Updates the Sides controllers to match the current Feeder setting.
        /// </summary>
        private void UpdateSides()
        {
            // SidesADF mirrors the device capabilities of Sides, because its own SettingInfo is
            // null and it never loads capabilities itself.
            SidesADF.CapableValues = Sides.CapableValues;
            SidesADF.EnabledValues = SidesADF.CapableValues;
            // The flatbed only scans single-sided. Duplex gets a disabled message only when the
            // device could otherwise duplex.
            if (Feeder.Value == ScannerSetting.Feeder.Flatbed)
            {
                Sides.EnabledValues = new List<ScannerSetting.Sides>(new ScannerSetting.Sides[] { ScannerSetting.Sides.SingleSided });
                if (SidesADF.CapableValues.Contains(ScannerSetting.Sides.Duplex))
                {
                   Sides.ValueDisabledMessages[ScannerSetting.Sides.Duplex] = Properties.Resources.FlatbedIsSimplexOnlyDisabledMessage;
                }
                Sides.Value = ScannerSetting.Sides.SingleSided;
            }
            else
            {
                // A change made by the user on Sides while the ADF is in use is copied to
                // SidesADF. SidesADF then keeps the ADF choice while the flatbed forces
                // single-sided, and the choice comes back when the feeder returns to ADF.
                if (Sides.ValueChanged)
                {
                    SidesADF.Value = Sides.Value;
                }

                Sides.EnabledValues = Sides.CapableValues;

                // If the device cannot duplex at all, the flatbed message for Duplex is dropped.
                if (!Sides.CapableValues.Contains(ScannerSetting.Sides.Duplex))
                {
                    Sides.ValueDisabledMessages.Remove(ScannerSetting.Sides.Duplex);
                }

                Sides.Value = SidesADF.Value;
            }
        }

        /// <summary>
        /// Help method that helps to build the setting range value for the corresponding scanner settings.
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        private static ScanRangeSetting NewRange(string settingName, Range range)
        {
            // The setting name must exist in the dictionary, or a KeyNotFoundException is thrown
            // during field initialisation.
            ScannerSettingInfo si = ScannerSettingInfo.Dictionary[settingName];

            //Convert the integer default value to a Range.                Get the range of available values.
            int val = range.MapToRange((int)si.DefaultValue, (Range)si.SettingRange.Value);

            ScanRangeSetting cap = new ScanRangeSetting(val, range);
            cap.SettingInfo = si;
            return cap;
        }

        /// <summary>
        /// Help method that helps to build the setting range value for the corresponding scanners recognized by the driver/interface
        /// by getting the corresponding setting info form the scanner settings info for the corresponding setting name,
        /// convert it into int and check with the ranges supported by the overall setting capabilities and update the scan
        /// corresponding ranges setting capabilities for that scanner with the default value,setting range and the setting info. 
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        private static ScanRangeSettingCap NewRangeCap(string settingName, Range range)
        {
            ScannerSettingInfo si = ScannerSettingInfo.Dictionary[settingName];
            int val = range.MapToRange((int)si.DefaultValue, (Range)si.SettingRange.Value);
            ScanRangeSettingCap cap = new ScanRangeSettingCap(val, range);
            cap.SettingInfo = si;
            return cap;
        }

        private static ScanSetting<TValue> NewSetting<TValue>(string settingName)
        {
            ScannerSettingInfo si = ScannerSettingInfo.Dictionary[settingName];
            // The cast requires the table default to be exactly TValue, or an InvalidCastException
            // is thrown.
            ScanSetting<TValue> cap = new ScanSetting<TValue>((TValue)si.DefaultValue);
            cap.SettingInfo = si;
            return cap;
        }
        private static ScanSettingCap<TValue> NewSettingCap<TValue>(string settingName)
        {
            ScannerSettingInfo si = ScannerSettingInfo.Dictionary[settingName];
            ScanSettingCap<TValue> cap = new ScanSettingCap<TValue>((TValue)si.DefaultValue);
            cap.SettingInfo = si;
            return cap;
        }

        public void SetStateSetting(ScannerSettingInfo info, Object value)
        {
            // A null info is ignored, and nothing is written.
            if (info != null)
            {
                info.SetValue(m_ScannerSettings, value);
            }
        }
    }
}
