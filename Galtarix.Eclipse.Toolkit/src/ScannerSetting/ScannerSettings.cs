/*
 * Holds one scan profile: resolution, color mode, paper, feeder, error actions, imprinter and
 * endorser text, barcode and patch options, and a driver settings text. It pushes that profile to
 * the current scanner through KPM calls. Copying, comparing, defaulting and serializing all walk
 * ScannerSettingInfo.Dictionary, where each info reads or writes one value on an instance, so
 * these operations cover exactly the settings the dictionary lists. A few setters send their value
 * to the device at once, and only when a scanner handle exists and CondorMode is on; otherwise
 * values reach the device only when SetScannerSettings runs. The driver's own settings travel as
 * text through a temporary file that the driver serializes and deserializes. Two static fields are
 * shared by every instance: an instance counter and a flag recording that the imprinter has been
 * enabled.
 */
namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Scan profile object; ClassVersion is fixed at 1, and the setting values themselves are
    /// written and read by name through the ScannerSettingInfo dictionary.
    /// </summary>
    [Serializable]
    public class ScannerSettings : ISerialize
    {
        /// <summary>
        /// Callback run once per dictionary entry by DoForEachSetting; the context argument carries
        /// the per-operation state (an EqualsContext, a Serializer or a Deserializer), so one
        /// static loop serves every operation.
        /// </summary>
        private delegate void SettingActionDelegate(ScannerSettingInfo info, object context);

        /// <summary>
        /// Mutable holder for Equals, needed because the callback returns void and can report its
        /// result only through the context object.
        /// </summary>
        private class EqualsContext
        {
            public bool IsEqual;
            public ScannerSettings TargetSettings;
        }

        public int ClassVersion
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Driver-level settings kept as text; GetDriverSettings produces it from the device and
        /// SetDriverSettings loads it back.
        /// </summary>
        private bool m_driverDialog;
        private string m_DriverSettings;
        private SaveMasterImage m_saveMasterImage;

        /// <summary>
        /// Shared by all instances; the constructor and Clone each take its current value as the
        /// new instance id and then increment it.
        /// </summary>
        protected static int m_numInstances;
        protected int m_MyInstanceId;
        /// <summary>
        /// Static, so once any instance has enabled the imprinter, later runs with the imprinter
        /// off still send explicit annotate and endorse values to the device.
        /// </summary>
        protected static bool m_ImprinterHasBeenUsed;

        private bool m_AnnotateEnable;
        private bool m_BarEnable;
        private BarcodeTypeFlags m_BarcodeType;
        private ColorDropout m_BWColorDropout;
        private bool m_ContinuousPaper;
        private bool m_ImprinterEnable;
        private int m_ImprinterLeftOffsetR;
        private int m_ImprinterPrefixMaxLength;
        private int m_ImprinterTopOffsetR;
        private ColorDropout m_GrayColorDropout;
        private bool m_LongPaper;
        private bool m_MultiFeedDetect;
        private MultiFeedSensitivity m_MultiFeedSensitivity;
        private bool m_PatchEnable;
        private ErrorAction m_AutoDeskewFailedAction;
        private ErrorAction m_AutoCropFailedAction;
        private ErrorAction m_MultiFeedAction;
        private ErrorAction m_MultiFeedActionE;
        private ScannerMultiFeedAction m_ScannerMultiFeedAction;
        /// <summary>
        /// Starting values for the fields below; the constructor then calls SetDefaults, which
        /// overwrites every setting the dictionary covers with info.DefaultValue.
        /// </summary>
        private ColorMode m_OutputColorMode = ColorMode.BW;
        private ColorMode m_MasterImageColorMode = ColorMode.Grayscale;
        private DPI m_nonColorDPI = DPI.DPI200;
        private DPI m_colorDPI = DPI.DPI200;
        private PaperOrientation m_paperOrientation = PaperOrientation.Portrait;
        private Sides m_sides = Sides.Duplex;
        private Feeder m_feeder = Feeder.ADF;
        private PaperSize m_paperSize = PaperSize.Letter;
        private bool m_batchMode = true;
        private bool m_JPEGCompression = true;
        private int m_ColorCompressQuality = 85;
        private ColorSampling m_ColorSampling = ColorSampling.MPEG_2;
        private int m_EndorserCounterLength = 5;
        private int m_EndorserCounterStep = 1;
        private string m_EndorserPrefix = "Galtarix";
        private int m_EndorserStartNumber = 1;
        private int m_ImprinterCounterLengthR = 5;
        private int m_ImprinterCounterStartR = 1;
        private int m_ImprinterCounterStep = 1;
        private FontSize m_ImprinterFontSizeR = FontSize.Small;
        private string m_ImprinterPrefix = "Galtarix";
        private TextOrientationIA m_ImprinterTextOrientationR = TextOrientationIA.Vertical_Right;
        private FeederMode m_FeederMode = FeederMode.UseAppScanButton;
        private FeederSpeed m_FeederSpeed = FeederSpeed.Fast;
        private int m_GrayCompressionQuality = 85;
        private ErrorAction m_OutOfPaperAction = ErrorAction.AutoResolve;
        private ErrorAction m_CoverOpenAction = ErrorAction.ReturnError;
        private ErrorAction m_PaperJamAction = ErrorAction.AutoResolve;
        private bool m_VrsProcessing = true;
        private bool m_ScanImageInOneTrip = true;

        /// <summary>
        /// The instance id is taken before SetDefaults runs, and SetDefaults reads the current
        /// scanner, so defaults depend on which scanner is current at construction time.
        /// </summary>
        public ScannerSettings()
        {
            this.m_MyInstanceId = ScannerSettings.m_numInstances++;
            this.SetDefaults();
        }

        public bool AnnotateEnable
        {
            get
            {
                return this.m_AnnotateEnable;
            }
            set
            {
                this.m_AnnotateEnable = value;
            }
        }

        public bool BarEnable
        {
            get
            {
                return this.m_BarEnable;
            }
            set
            {
                this.m_BarEnable = value;
            }
        }

        public BarcodeTypeFlags BarcodeType
        {
            get
            {
                return this.m_BarcodeType;
            }
            set
            {
                this.m_BarcodeType = value;
            }
        }

        public ColorDropout BWColorDropout
        {
            get
            {
                return this.m_BWColorDropout;
            }
            set
            {
                this.m_BWColorDropout = value;
            }
        }

        public int ColorCompressQuality
        {
            get
            {
                return this.m_ColorCompressQuality;
            }
            set
            {
                this.m_ColorCompressQuality = value;
            }
        }

        /// <summary>
        /// The getter turns the enum into its dot count (DPI200 gives 200); the setter accepts only
        /// the listed counts, so 250 throws UnexpectedValueException from Int2DPI before anything
        /// is stored.
        /// </summary>
        public int ColorDPI
        {
            get
            {
                return DPI2Int(this.m_colorDPI);
            }
            set
            {
                this.m_colorDPI = Int2DPI(value);
                // The value sent is ScanDPI, not the new color value, so it takes effect only when
                // RawColor is Color; with output BW, setting ColorDPI to 300 resends NonColorDPI.
                // The enum's integer value is sent, not the dot count.
                if (this.SourceKPM != 0 && !KPM.IsDiskSource && ToolkitManager.CondorMode)
                {
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANDPI, (int)Int2DPI(this.ScanDPI), "SET_dwSCANDPI");
                }
            }
        }

        public ColorSampling ColorSampling
        {
            get
            {
                return this.m_ColorSampling;
            }
            set
            {
                this.m_ColorSampling = value;
            }
        }

        public bool ContinuousPaper
        {
            get
            {
                return this.m_ContinuousPaper;
            }
            set
            {
                this.m_ContinuousPaper = value;
            }
        }

        public bool DriverDialog
        {
            get
            {
                return this.m_driverDialog;
            }
            set
            {
                this.m_driverDialog = value;
            }
        }

        public string DriverSettings
        {
            get
            {
                return this.m_DriverSettings;
            }
            set
            {
                this.m_DriverSettings = value;
            }
        }

        public int EndorserCounterLength
        {
            get
            {
                return this.m_EndorserCounterLength;
            }
            set
            {
                this.m_EndorserCounterLength = value;
            }
        }

        /// <summary>
        /// Steps below one are clamped: 0 or -5 store 1, while 3 is stored as 3.
        /// </summary>
        public int EndorserCounterStep
        {
            get
            {
                return this.m_EndorserCounterStep;
            }
            set
            {
                this.m_EndorserCounterStep = ((value <= 1) ? 1 : value);
            }
        }

        public string EndorserPrefix
        {
            get
            {
                return this.m_EndorserPrefix;
            }
            set
            {
                this.m_EndorserPrefix = value;
            }
        }

        public int EndorserStartNumber
        {
            get
            {
                return this.m_EndorserStartNumber;
            }
            set
            {
                this.m_EndorserStartNumber = value;
            }
        }

        public bool ImprinterEnable
        {
            get
            {
                return this.m_ImprinterEnable;
            }
            set
            {
                this.m_ImprinterEnable = value;
            }
        }

        public int ImprinterCounterLengthR
        {
            get
            {
                return this.m_ImprinterCounterLengthR;
            }
            set
            {
                this.m_ImprinterCounterLengthR = value;
            }
        }

        public int ImprinterCounterStartR
        {
            get
            {
                return this.m_ImprinterCounterStartR;
            }
            set
            {
                this.m_ImprinterCounterStartR = value;
            }
        }

        public int ImprinterCounterStep
        {
            get
            {
                return this.m_ImprinterCounterStep;
            }
            set
            {
                this.m_ImprinterCounterStep = value;
            }
        }

        public FontSize ImprinterFontSizeR
        {
            get
            {
                return this.m_ImprinterFontSizeR;
            }
            set
            {
                this.m_ImprinterFontSizeR = value;
            }
        }

        public int ImprinterLeftOffsetR
        {
            get
            {
                return this.m_ImprinterLeftOffsetR;
            }
            set
            {
                this.m_ImprinterLeftOffsetR = value;
            }
        }

        public string ImprinterPrefix
        {
            get
            {
                return this.m_ImprinterPrefix;
            }
            set
            {
                this.m_ImprinterPrefix = value;
            }
        }

        public int ImprinterPrefixMaxLength
        {
            get
            {
                return this.m_ImprinterPrefixMaxLength;
            }
            set
            {
                this.m_ImprinterPrefixMaxLength = value;
            }
        }

        public TextOrientationIA ImprinterTextOrientationR
        {
            get
            {
                return this.m_ImprinterTextOrientationR;
            }
            set
            {
                this.m_ImprinterTextOrientationR = value;
            }
        }

        public int ImprinterTopOffsetR
        {
            get
            {
                return this.m_ImprinterTopOffsetR;
            }
            set
            {
                this.m_ImprinterTopOffsetR = value;
            }
        }

        public Feeder Feeder
        {
            get
            {
                return this.m_feeder;
            }
            set
            {
                this.m_feeder = value;
            }
        }

        public FeederMode FeederMode
        {
            get
            {
                return this.m_FeederMode;
            }
            set
            {
                this.m_FeederMode = value;
            }
        }

        public FeederSpeed FeederSpeed
        {
            get
            {
                return this.m_FeederSpeed;
            }
            set
            {
                this.m_FeederSpeed = value;
            }
        }

        public ColorDropout GrayColorDropout
        {
            get
            {
                return this.m_GrayColorDropout;
            }
            set
            {
                this.m_GrayColorDropout = value;
            }
        }

        public int GrayCompressionQuality
        {
            get
            {
                return this.m_GrayCompressionQuality;
            }
            set
            {
                this.m_GrayCompressionQuality = value;
            }
        }

        public bool JPEGCompression
        {
            get
            {
                return this.m_JPEGCompression;
            }
            set
            {
                this.m_JPEGCompression = value;
            }
        }

        public bool LongPaper
        {
            get
            {
                return this.m_LongPaper;
            }
            set
            {
                this.m_LongPaper = value;
            }
        }

        public ColorMode MasterImageColorMode
        {
            get
            {
                return this.m_MasterImageColorMode;
            }
            set
            {
                this.m_MasterImageColorMode = value;
            }
        }

        public bool MultiFeedDetect
        {
            get
            {
                return this.m_MultiFeedDetect;
            }
            set
            {
                this.m_MultiFeedDetect = value;
            }
        }

        public MultiFeedSensitivity MultiFeedSensitivity
        {
            get
            {
                return this.m_MultiFeedSensitivity;
            }
            set
            {
                this.m_MultiFeedSensitivity = value;
            }
        }

        /// <summary>
        /// Same conversion and immediate push as ColorDPI; the value sent is ScanDPI, so this
        /// matters only when RawColor is not Color.
        /// </summary>
        public int NonColorDPI
        {
            get
            {
                return DPI2Int(this.m_nonColorDPI);
            }
            set
            {
                this.m_nonColorDPI = Int2DPI(value);
                if (this.SourceKPM != 0 && !KPM.IsDiskSource && ToolkitManager.CondorMode)
                {
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANDPI, (int)Int2DPI(this.ScanDPI), "SET_dwSCANDPI");
                }
            }
        }

        public ColorMode OutputColorMode
        {
            get
            {
                return this.m_OutputColorMode;
            }
            set
            {
                this.m_OutputColorMode = value;
                // Unlike the DPI setters there is no disk-source test here; SetScanColorMode
                // itself skips the four scan settings for disk sources but still sends the output
                // image color mode.
                if (this.SourceKPM != 0 && ToolkitManager.CondorMode)
                {
                    this.SetScanColorMode(this.ScanKPMColorMode);
                }
            }
        }

        public PaperOrientation PaperOrientation
        {
            get
            {
                return this.m_paperOrientation;
            }
            set
            {
                this.m_paperOrientation = value;
            }
        }

        public bool PatchEnable
        {
            get
            {
                return this.m_PatchEnable;
            }
            set
            {
                this.m_PatchEnable = value;
            }
        }

        public PaperSize PaperSize
        {
            get
            {
                return this.m_paperSize;
            }
            set
            {
                this.m_paperSize = value;
            }
        }

        /// <summary>
        /// BW is scanned as Grayscale, so RawColor is never BW; ScanDPI uses this to pick
        /// NonColorDPI for BW and Grayscale and ColorDPI only for Color.
        /// </summary>
        public ColorMode RawColor
        {
            get
            {
                if (this.ScanKPMColorMode != ColorMode.BW)
                {
                    return this.ScanKPMColorMode;
                }
                return ColorMode.Grayscale;
            }
        }

        public SaveMasterImage SaveMasterImage
        {
            get
            {
                return this.m_saveMasterImage;
            }
            set
            {
                this.m_saveMasterImage = value;
            }
        }

        /// <summary>
        /// Example: output Color with ColorDPI 300 and NonColorDPI 200 gives 300; output BW gives
        /// 200.
        /// </summary>
        public int ScanDPI
        {
            get
            {
                if (this.RawColor != ColorMode.Color)
                {
                    return this.NonColorDPI;
                }
                return this.ColorDPI;
            }
        }

        /// <summary>
        /// Outside CondorMode the master image mode is used when its enum value is at least the
        /// output mode's, so a Grayscale master with BW output scans in Grayscale; in CondorMode
        /// the output mode is always used.
        /// </summary>
        private ColorMode ScanKPMColorMode
        {
            get
            {
                if (!ToolkitManager.CondorMode && this.m_MasterImageColorMode >= this.m_OutputColorMode)
                {
                    return this.m_MasterImageColorMode;
                }
                return this.m_OutputColorMode;
            }
        }

        public Sides Sides
        {
            get
            {
                return this.m_sides;
            }
            set
            {
                this.m_sides = value;
                // A ServiceException from the device is swallowed, so the stored value changes
                // even when the device rejects the duplex setting.
                if (this.SourceKPM != 0 && !KPM.IsDiskSource && ToolkitManager.CondorMode)
                {
                    try
                    {
                        KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_bSCANDUPLEX, (int)this.m_sides, "SET_bSCANDUPLEX");
                    }
                    catch (ServiceException)
                    {
                    }
                }
            }
        }

        public ErrorAction OutOfPaperAction
        {
            get
            {
                return this.m_OutOfPaperAction;
            }
            set
            {
                this.m_OutOfPaperAction = value;
            }
        }

        public ErrorAction CoverOpenAction
        {
            get
            {
                return this.m_CoverOpenAction;
            }
            set
            {
                this.m_CoverOpenAction = value;
            }
        }

        public ErrorAction PaperJamAction
        {
            get
            {
                return this.m_PaperJamAction;
            }
            set
            {
                this.m_PaperJamAction = value;
            }
        }

        public ErrorAction AutoDeskewFailedAction
        {
            get
            {
                return this.m_AutoDeskewFailedAction;
            }
            set
            {
                this.m_AutoDeskewFailedAction = value;
            }
        }

        public ErrorAction AutoCropFailedAction
        {
            get
            {
                return this.m_AutoCropFailedAction;
            }
            set
            {
                this.m_AutoCropFailedAction = value;
            }
        }

        public ErrorAction MultiFeedAction
        {
            get
            {
                return this.m_MultiFeedAction;
            }
            set
            {
                this.m_MultiFeedAction = value;
            }
        }

        public ErrorAction MultiFeedActionE
        {
            get
            {
                return this.m_MultiFeedActionE;
            }
            set
            {
                this.m_MultiFeedActionE = value;
            }
        }

        public ScannerMultiFeedAction ScannerMultiFeedAction
        {
            get
            {
                return this.m_ScannerMultiFeedAction;
            }
            set
            {
                this.m_ScannerMultiFeedAction = value;
            }
        }

        public bool VrsProcessing
        {
            get
            {
                return this.m_VrsProcessing;
            }
            set
            {
                this.m_VrsProcessing = value;
            }
        }

        /// <summary>
        /// Every instance addresses the same static current scanner, so device calls from any
        /// profile reach whichever scanner is current.
        /// </summary>
        public ScannerSource ScannerSource
        {
            get
            {
                return ScannerSource.CurrentScanner;
            }
        }

        public bool BatchMode
        {
            get
            {
                return this.m_batchMode;
            }
            set
            {
                this.m_batchMode = value;
            }
        }

        public bool ScanImageInOneTrip
        {
            get
            {
                return this.m_ScanImageInOneTrip;
            }
            set
            {
                this.m_ScanImageInOneTrip = value;
            }
        }

        /// <summary>
        /// Zero stands for "no scanner handle"; the immediate-push setters and SetScannerSettings
        /// test this to skip all device calls.
        /// </summary>
        private int SourceKPM
        {
            get
            {
                if (this.ScannerSource != null)
                {
                    return this.ScannerSource.SourceKPM;
                }
                return 0;
            }
        }

        /// <summary>
        /// The checker returns an adjusted copy, or null; on a copy its settings are written back
        /// into this instance and true is returned, otherwise this instance is left as it was.
        /// </summary>
        public bool CustomizeSettingsForScanner(ScannerCapabilities scannerCapabilities, bool ask)
        {
            SettingCheckerUI settingCheckerUI = new SettingCheckerUI(scannerCapabilities);
            ScannerSettings scannerSettings = settingCheckerUI.Validate(this, ask);
            if (scannerSettings != null)
            {
                scannerSettings.CopyTo(this);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies only the dictionary settings, value by value through each info; the instance id
        /// and the static fields are not touched.
        /// </summary>
        public void CopyTo(ScannerSettings toSettings)
        {
            DoForEachSetting(delegate(ScannerSettingInfo info, object context)
                {
                    info.SetValue(toSettings, info.GetValue(this));
                }, null);
        }

        /// <summary>
        /// An overload, not an override of object.Equals; it compares every dictionary setting, and
        /// null gives false.
        /// </summary>
        public bool Equals(ScannerSettings ss)
        {
            if (ss == null)
            {
                return false;
            }
            ScannerSettings.EqualsContext equalsContext = new ScannerSettings.EqualsContext();
            equalsContext.TargetSettings = ss;
            equalsContext.IsEqual = true;
            DoForEachSetting(EqualsAction, equalsContext);
            return equalsContext.IsEqual;
        }

        private void EqualsAction(ScannerSettingInfo info, object context)
        {
            ScannerSettings.EqualsContext equalsContext = (ScannerSettings.EqualsContext)context;
            // Values are compared with object.Equals on the boxed results; once one setting
            // differs, IsEqual stays false and the short-circuit skips the remaining comparisons,
            // though the loop still visits every entry.
            equalsContext.IsEqual &= (equalsContext.IsEqual && object.Equals(info.GetValue(this), info.GetValue(equalsContext.TargetSettings)));
        }

        /// <summary>
        /// Settings are pushed first, except for the folder source, so the capability query sees
        /// the current device state. The paper is always measured in Portrait at ScanDPI and the
        /// pixels are divided by ScanDPI; for example, 1700 by 2200 pixels at 200 give 8.5 by 11
        /// inches.
        /// </summary>
        public SizeF GetScannerPaperSizeInInches(PaperSize paperSize)
        {
            if (this.ScannerSource.Name != "FolderScan")
            {
                this.SetScannerSettings();
            }
            Size size = this.ScannerSource.ScannerCapabilities.KFGetPaperDimensions(paperSize, ScannerSettings.Int2DPI(this.ScanDPI), PaperOrientation.Portrait);
            return new SizeF((float)size.Width / (float)this.ScanDPI, (float)size.Height / (float)this.ScanDPI);
        }

        /// <summary>
        /// Maps the enum to its dot count; DPI.None and any value not listed throw
        /// UnexpectedValueException.
        /// </summary>
        internal static int DPI2Int(DPI dpi)
        {
            if (dpi == DPI.DPI75)
            {
                return 75;
            }
            if (dpi == DPI.DPI100)
            {
                return 100;
            }
            if (dpi == DPI.DPI150)
            {
                return 150;
            }
            if (dpi == DPI.DPI200)
            {
                return 200;
            }
            if (dpi == DPI.DPI240)
            {
                return 240;
            }
            if (dpi == DPI.DPI300)
            {
                return 300;
            }
            if (dpi == DPI.DPI400)
            {
                return 400;
            }
            if (dpi == DPI.DPI500)
            {
                return 500;
            }
            if (dpi != DPI.DPI600)
            {
                throw new UnexpectedValueException(null, dpi);
            }
            return 600;
        }

        /// <summary>
        /// Exact inverse of DPI2Int for the nine listed counts; any other integer, including 0,
        /// throws.
        /// </summary>
        internal static DPI Int2DPI(int dpi)
        {
            if (dpi == 75)
            {
                return DPI.DPI75;
            }
            if (dpi == 100)
            {
                return DPI.DPI100;
            }
            if (dpi == 150)
            {
                return DPI.DPI150;
            }
            if (dpi == 200)
            {
                return DPI.DPI200;
            }
            if (dpi == 240)
            {
                return DPI.DPI240;
            }
            if (dpi == 300)
            {
                return DPI.DPI300;
            }
            if (dpi == 400)
            {
                return DPI.DPI400;
            }
            if (dpi == 500)
            {
                return DPI.DPI500;
            }
            if (dpi != 600)
            {
                throw new UnexpectedValueException(null, dpi);
            }
            return DPI.DPI600;
        }

        /// <summary>
        /// Sends the whole profile to the current scanner. Scan geometry and color go first, then,
        /// in CondorMode only, patch, barcode and imprinter settings, then a commit through method
        /// 53.
        /// </summary>
        public void SetScannerSettings()
        {
            if (this.SourceKPM == 0)
            {
                return;
            }
            // Outside CondorMode on a device source, the DPI and the stored driver text are loaded
            // first; for non-disk sources the DPI is sent again further down, after the driver
            // text.
            if (!ToolkitManager.CondorMode && !KPM.IsDiskSource)
            {
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANDPI, (int)ScannerSettings.Int2DPI(this.ScanDPI), "SET_dwSCANDPI");
                this.SetDriverSettings(this.DriverSettings);
                int resolveAction = 8;
                // The multifeed resolve action sent through the UI bag is 8, or 16 when the source
                // reports it is HVRS and can ignore multifeeds; the values are passed through as
                // they are.
                if (this.ScannerSource.IsHVRSAndCanIgnoreMF)
                {
                    resolveAction = 16;
                }
                int retval = KPM.KAS_SetSettingDword(KPM.UIBag, "DorvolinSCSI.Multifeed.Resolve.Action", "Attribute.Value", resolveAction);
            }
            // Batch mode goes to the prescan setting as 1 or 0.
            int value = this.m_batchMode ? 1 : 0;
            KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_uSCANPRESCAN, value, "SET_uSCANPRESCAN");
            // When the persisted imprinter counter is in use and enabled, the device counter
            // resumes from ImprinterSettings' next value and step rather than from this profile's
            // own counter fields.
            if (ImprinterSettings.GetInstance(this.ScannerSource).IsCounterValueUsed && ImprinterSettings.IsImprinterCounterEnable(this.ScannerSource))
            {
                try
                {
                    // For these five scanner names a next value of 0 is advanced by one step
                    // first, so with step 1 counting starts at 1. Any exception in this block is
                    // swallowed, so configuration carries on.
                    if (ScannerSource.CurrentScanner.Name == "Kodak i5250" || ScannerSource.CurrentScanner.Name == "Kodak i5650" || ScannerSource.CurrentScanner.Name == "Kodak i5650S" || ScannerSource.CurrentScanner.Name == "Kodak i5850" || ScannerSource.CurrentScanner.Name == "Kodak i5850S")
                    {
                        if (ImprinterSettings.GetInstance(this.ScannerSource).NextCounterValue == 0)
                        {
                            ImprinterSettings.GetInstance(this.ScannerSource).NextCounterValue += ImprinterSettings.GetInstance(this.ScannerSource).CounterStep;
                        }
                    }
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_lCOUNTERSTARTNUMBER, ImprinterSettings.GetInstance(this.ScannerSource).NextCounterValue, "KPM_SET_lCOUNTERSTARTNUMBER");
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_lCOUNTERINCVALUE, ImprinterSettings.GetInstance(this.ScannerSource).CounterStep, "KPM_SET_lCOUNTERINCVALUE");
                }
                catch (System.Exception)
                {
                }
            }

            // Color mode goes first because SetScanColorMode sets compression and sample layout;
            // the remaining calls send orientation, duplex, feeder and paper as the enums' integer
            // values.
            if (!KPM.IsDiskSource)
            {
                this.SetScanColorMode(this.ScanKPMColorMode);
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANDPI, (int)ScannerSettings.Int2DPI(this.ScanDPI), "SET_dwSCANDPI");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_wSCANORIENTATION, (int)this.m_paperOrientation, "SET_wSCANORIENTATION");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_bSCANDUPLEX, (int)this.m_sides, "SET_bSCANDUPLEX");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_wSCANPAPERSOURCE, (int)this.m_feeder, "SET_wSCANPAPERSOURCE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANPAPERSIZE, (int)this.m_paperSize, "SET_dwSCANPAPERSIZE");
                int oneTrip = this.ScanImageInOneTrip ? 1 : 0;
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_bSCAN_IMAGE_IN_ONE_TRIP, oneTrip, "ScanImageInOneTrip");
                int continuous = this.LongPaper ? 1 : 0;
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_bCONTINUOUS, continuous, "KPM_SET_bCONTINUOUS");
                // The flag is inverted: VrsProcessing true sends 0 to the suppress setting, and
                // false sends 1.
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bSuppressVRS, this.m_VrsProcessing ? 0 : 1, "KPM_SET_bSuppressVRS");
            }

            // Outside CondorMode the method stops here, after the certified scanner settings.
            // Patch, barcode and imprinter settings are never sent, and the settings are
            // committed with method 53 only for HVRS sources.
            if (!ToolkitManager.CondorMode)
            {
                this.SetCertifedSettings();
                if (this.ScannerSource.IsHVRS)
                {
                    KPM.CallMethod(this.SourceKPM, 53, string.Format(Resources.KPMIOSetSettingsException, "ScannerSource"));
                }
                return;
            }

            // From here on CondorMode is true. An enabled patch reader also gets a fixed search
            // direction value of 15.
            if (this.PatchEnable)
            {
                KPM.KASSetSetting(KPM.UIBag, "Patch.enable", "Attribute.Value", 1);
                KPM.KASSetSetting(KPM.UIBag, "Patch.search_direction", "Attribute.Value", 15);
            }
            else
            {
                // PatchEnable is false in this branch, so 0 is sent.
                KPM.KASSetSetting(KPM.UIBag, "Patch.enable", "Attribute.Value", this.PatchEnable ? 1 : 0);
            }
            // The barcode reader is enabled only when BarEnable is set and a type other than None
            // is chosen; the type flags go to the device as one integer.
            if (this.BarEnable && this.BarcodeType != BarcodeTypeFlags.None)
            {
                KPM.KASSetSetting(KPM.UIBag, "Barcode.sw.enable", "Attribute.Value", 1);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.type", "Attribute.Value", (int)this.BarcodeType);
                // Algorithm 2 is used only for the two VRS license levels; every other license
                // gets 1. The height, length, count, qualifier, angle and width values below are
                // fixed and sent as they are.
                int value4 = 2;
                EclipseLicenseLevel securityManagerLicense = EclipseLicensing.GetSecurityManagerLicense();
                if (securityManagerLicense != EclipseLicenseLevel.VRSProduction && securityManagerLicense != EclipseLicenseLevel.VRSWorkgroup)
                {
                    value4 = 1;
                }
                KPM.KASSetSetting(KPM.UIBag, "Barcode.sw.algorithm", "Attribute.Value", value4);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.height", "Attribute.Value", 15);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.length", "Attribute.Value", 1);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.per.line.max", "Attribute.Value", 64);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.per.page.max", "Attribute.Value", 5);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.qualifiers", "Attribute.Value", 0);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.angle", "Attribute.Value", 15);
                KPM.KASSetSetting(KPM.UIBag, "Barcode.width", "Attribute.Value", 0);
            }
            else
            {
                KPM.KASSetSetting(KPM.UIBag, "Barcode.sw.enable", "Attribute.Value", 0);
            }

            // With the imprinter on, every text and counter setting is sent, and the static flag
            // is set for later runs.
            if (this.m_ImprinterEnable)
            {
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bAUTOEAANNOTATE, this.m_AnnotateEnable ? 1 : 0, "KPM_SET_bAUTOEAANNOTATE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bAUTOEAENDORSE, this.m_ImprinterEnable ? 1 : 0, "KPM_SET_bAUTOEAENDORSE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwAUTOEATEXTOFFSETTOP, this.m_ImprinterTopOffsetR, "KPM_SET_dwAUTOEATEXTOFFSETTOP");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwAUTOEATEXTOFFSETLEFT, this.m_ImprinterLeftOffsetR, "KPM_SET_dwAUTOEATEXTOFFSETLEFT");
                // If the prefix or the digit count is rejected, a message box is shown and the
                // counter start, step, mode, orientation and font are still sent.
                try
                {
                    KPM.SetSettingStringToKPM(this.SourceKPM, 2407, this.m_ImprinterPrefix, "KPM_SET_szAUTOEATEXTPREFIX");
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwCOUNTERSTARTNUMDIGIT, this.m_ImprinterCounterLengthR, "KPM_SET_dwCOUNTERSTARTNUMDIGIT");
                }
                catch (System.Exception)
                {
                    ToolkitMessageBox.Show(Resources.InvalidImprinterStringError, ToolkitManager.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_lCOUNTERSTARTNUMBER, this.m_ImprinterCounterStartR, "KPM_SET_lCOUNTERSTARTNUMBER");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_lCOUNTERINCVALUE, this.m_ImprinterCounterStep, "KPM_SET_lCOUNTERINCVALUE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwfCOUNTERINCMODE, 2, "KPM_SET_dwfCOUNTERINCMODE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwfAUTOEAFONTORIENT, (int)this.m_ImprinterTextOrientationR, "KPM_SET_dwfAUTOEAFONTORIENT");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwAUTOEAFONTTYPE, (int)this.m_ImprinterFontSizeR, "KPM_SET_dwAUTOEAFONTTYPE");
                ScannerSettings.m_ImprinterHasBeenUsed = true;
            }
            else if (ScannerSettings.m_ImprinterHasBeenUsed)
            {
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bAUTOEAANNOTATE, this.m_AnnotateEnable ? 1 : 0, "KPM_SET_bAUTOEAANNOTATE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bAUTOEAENDORSE, this.m_ImprinterEnable ? 1 : 0, "KPM_SET_bAUTOEAENDORSE");
            }
            if (!ToolkitManager.CondorMode)
            {
                this.SetCertifedSettings();
            }
            // Commits the settings; the formatted resource text is passed to the call as its error
            // message.
            KPM.CallMethod(this.SourceKPM, 53, string.Format(Resources.KPMIOSetSettingsException, "ScannerSource"));

            return;
        }

        /// <summary>
        /// Applies the extra hardware settings, and only for scanners whose info is marked
        /// Certified. Each device call has its own try, so one failed setting does not stop the
        /// others.
        /// </summary>
        private void SetCertifedSettings()
        {
            if (!this.ScannerSource.ScannerInfo.Certified)
            {
                return;
            }
            int enableMultifeed = 0;
            // Hardware multifeed detection is switched on only when detection is wanted and the
            // action is AutoResolve, Beep or ReturnError; any other action sends 0.
            if (this.MultiFeedDetect && (this.MultiFeedAction == ErrorAction.AutoResolve || this.MultiFeedAction == ErrorAction.Beep || this.MultiFeedAction == ErrorAction.ReturnError))
            {
                enableMultifeed = 1;
            }
            try
            {
                KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_bScanner_Enable_Multifeed, enableMultifeed, "KPM_SET_bScanner_Enable_MultiFeed");
            }
            catch (System.Exception)
            {
            }
            // Any scanner multifeed action other than None is sent: Beep as 2, and everything else
            // as 1.
            if (this.ScannerMultiFeedAction != ScannerMultiFeedAction.None)
            {
                int value = 1;
                if (this.ScannerMultiFeedAction == ScannerMultiFeedAction.Beep)
                {
                    value = 2;
                }
                try
                {
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwScannerMultiFeedAction, value, "KPM_SET_dwScannerMultiFeedAction");
                }
                catch (System.Exception)
                {
                }
            }
            // When the scanner reports exactly one feeder speed, no speed is sent; otherwise Slow
            // sends 1 and every other speed sends 2.
            if (this.FeederSpeed != FeederSpeed.None)
            {
                bool flag = false;
                if (this.ScannerSource != null && this.ScannerSource.ScannerCapabilities != null && this.ScannerSource.ScannerCapabilities.FeederSpeedCaps != null && this.ScannerSource.ScannerCapabilities.FeederSpeedCaps.Count == 1)
                {
                    flag = true;
                }
                int scanningSpeed = 2;
                if (this.FeederSpeed == FeederSpeed.Slow)
                {
                    scanningSpeed = 1;
                }
                try
                {
                    if (!flag)
                    {
                        KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwScanningSpeed, scanningSpeed, "KPM_SET_dwScanningSpeed");
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // Low maps to 1, Normal to 2 and High to 4; any other value sends 0.
            if (this.MultiFeedSensitivity != MultiFeedSensitivity.None)
            {
                int feederSensitivity = 0;
                switch (this.MultiFeedSensitivity)
                {
                    case MultiFeedSensitivity.Low:
                        feederSensitivity = 1;
                        break;
                    case MultiFeedSensitivity.High:
                        feederSensitivity = 4;
                        break;
                    case MultiFeedSensitivity.Normal:
                        feederSensitivity = 2;
                        break;
                }
                try
                {
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwFeederSensitivity, feederSensitivity, "KPM_SET_dwFeederSensitivity");
                }
                catch (System.Exception)
                {
                }
            }
            // Dropout is sent only for BW and Grayscale output, each with its own dropout choice;
            // for Color output nothing is sent.
            ColorDropout dropout = ColorDropout.None;
            bool sendDropout = false;
            if (this.OutputColorMode == ColorMode.BW)
            {
                dropout = this.BWColorDropout;
                sendDropout = true;
            }
            else if (this.OutputColorMode == ColorMode.Grayscale)
            {
                dropout = this.GrayColorDropout;
                sendDropout = true;
            }
            if (sendDropout)
            {
                int dropoutCode = 0;
                // Red maps to 1, Green to 2 and Blue to 4; any other dropout, such as None, sends
                // 0.
                switch (dropout)
                {
                    case ColorDropout.Red:
                        dropoutCode = 1;
                        break;
                    case ColorDropout.Blue:
                        dropoutCode = 4;
                        break;
                    case ColorDropout.Green:
                        dropoutCode = 2;
                        break;
                }
                try
                {
                    KPM.SetSimpleSetting(this.SourceKPM, KPM.KPM_SET_dwScannerColorDropOut, dropoutCode, "KPM_SET_dwScannerColorDropOut");
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow field copy; the clone then gets a fresh instance id so
        /// it does not share the source's id.
        /// </summary>
        public ScannerSettings Clone()
        {
            ScannerSettings scannerSettings = (ScannerSettings)base.MemberwiseClone();
            scannerSettings.m_MyInstanceId = ScannerSettings.m_numInstances++;
            return scannerSettings;
        }

        /// <summary>
        /// Resets every dictionary setting to its declared default, then adjusts it to the current
        /// scanner's capabilities when a scanner and its capabilities exist.
        /// </summary>
        public void SetDefaults()
        {
            DoForEachSetting(delegate(ScannerSettingInfo info, object context)
            {
                info.SetValue(this, info.DefaultValue);
            }, null);
            if (this.ScannerSource != null)
            {
                ScannerCapabilities scannerCapabilities = this.ScannerSource.ScannerCapabilities;
                if (scannerCapabilities != null)
                {
                    // HVRS sources get detection forced on when the scanner cannot configure it,
                    // and AutoResolve as the action; both actions are then limited to what the
                    // scanner supports.
                    if (this.ScannerSource.IsHVRS)
                    {
                        if (!scannerCapabilities.MultiFeedDetectConfigureCap)
                        {
                            this.MultiFeedDetect = true;
                        }
                        this.MultiFeedAction = ErrorAction.AutoResolve;
                    }
                    this.MultiFeedAction = this.AllowedMultiFeedAction(this.MultiFeedAction);
                    this.MultiFeedActionE = this.AllowedMultiFeedAction(this.MultiFeedActionE);
                    // Feeder speed takes the last reported speed, or Fast when none is reported.
                    // Sensitivity takes the middle entry: with 3 entries that is index 1, and with
                    // 4 entries index 2. With no entries it is None.
                    this.FeederSpeed = ((scannerCapabilities.FeederSpeedCaps.Count > 0) ? scannerCapabilities.FeederSpeedCaps[scannerCapabilities.FeederSpeedCaps.Count - 1] : FeederSpeed.Fast);
                    this.MultiFeedSensitivity = ((scannerCapabilities.FeederSensitivityCaps.Count > 0) ? scannerCapabilities.FeederSensitivityCaps[scannerCapabilities.FeederSensitivityCaps.Count / 2] : MultiFeedSensitivity.None);
                }
                // Driver settings are defaulted only while the source is reserved; otherwise they
                // keep the dictionary default.
                if (this.ScannerSource.IsReserved())
                {
                    this.DriverSettings = this.ScannerSource.DefaultDriverSettings;
                }
            }
        }

        /// <summary>
        /// Falls back step by step. An unsupported Beep becomes ReturnError when that is supported,
        /// else None; an unsupported ReturnError becomes None; a supported action is returned
        /// unchanged.
        /// </summary>
        private ErrorAction AllowedMultiFeedAction(ErrorAction action)
        {
            if (!this.ScannerSource.ScannerCapabilities.MultiFeedActions.Contains(action))
            {
                if (action != ErrorAction.ReturnError)
                {
                    action = (this.ScannerSource.ScannerCapabilities.MultiFeedActions.Contains(ErrorAction.ReturnError) ? ErrorAction.ReturnError : ErrorAction.None);
                }
                else
                {
                    action = ErrorAction.None;
                }
            }
            return action;
        }

        /// <summary>
        /// Chooses compression, bits per sample, samples per pixel and scan color mode. BW uses 4,
        /// 1, 1 and 1. Grayscale uses 4096 with JPEG or 0 without it, then 4, 1 and 2. Color uses
        /// the same compression and bits, then 2 and 4. The numbers are passed through as they are.
        /// </summary>
        private void SetScanColorMode(ColorMode eColorMode)
        {
            int compression = 4;
            int bitsPerSample = 1;
            int samplesPerPixel = 1;
            int colorMode = 1;
            if (ColorMode.BW != eColorMode)
            {
                bitsPerSample = 4;
                compression = (this.JPEGCompression ? 4096 : 0);
                if (ColorMode.Grayscale == eColorMode)
                {
                    samplesPerPixel = 1;
                    colorMode = 2;
                }
                else if (ColorMode.Color == eColorMode)
                {
                    samplesPerPixel = 2;
                    colorMode = 4;
                }
                else
                {
                    // A mode other than BW, Grayscale or Color throws before any device call is
                    // made.
                    throw new UnexpectedValueException(this, eColorMode);
                }
            }
            if (!KPM.IsDiskSource)
            {
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_wSCANCOMPRESSION, compression, "SET_wSCANCOMPRESSION");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANBITSPERSAMPLE, bitsPerSample, "SET_dwSCANBITSPERSAMPLE");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwSCANSAMPLESPERPIXEL, samplesPerPixel, "SET_dwSCANSAMPLESPERPIXEL");
                KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_dwfSCANCOLORMODE, colorMode, "SET_dwfSCANCOLORMODE");
            }
            // The output image color mode is sent even for disk sources, through KPM's own enum
            // conversion.
            int value = KPM.ColorMode2Int(eColorMode);
            KPM.SetSimpleSetting(this.SourceKPM, KPM.SET_QUAIL_nOUTPUTIMGCOLORMODE, value, "KPM_SET_QUAIL_nOUTPUTIMGCOLORMODE");
        }

        /// <summary>
        /// This bit-flag form is different from the values returned by DPI2Int. DPI500 is not
        /// mapped here and throws.
        /// </summary>
        public static int DPIToInt(DPI dpi)
        {
            switch (dpi)
            {
                case DPI.None:
                    return 0;
                case DPI.DPI75:
                    return 1;
                case DPI.DPI100:
                    return 2;
                case DPI.DPI150:
                    return 4;
                case DPI.DPI200:
                    return 8;
                case DPI.DPI240:
                    return 16;
                case DPI.DPI300:
                    return 32;
                case DPI.DPI400:
                    return 64;
                case DPI.DPI600:
                    return 128;
            }
            throw new UnexpectedValueException(null, dpi);
        }

        /// <summary>
        /// The inverse of DPIToInt, so a round trip through both methods returns the same DPI.
        /// </summary>
        public static DPI IntToDPI(int dpi)
        {
            switch (dpi)
            {
                case 0:
                    return DPI.None;
                case 1:
                    return DPI.DPI75;
                case 2:
                    return DPI.DPI100;
                case 4:
                    return DPI.DPI150;
                case 8:
                    return DPI.DPI200;
                case 16:
                    return DPI.DPI240;
                case 32:
                    return DPI.DPI300;
                case 64:
                    return DPI.DPI400;
                case 128:
                    return DPI.DPI600;
            }
            throw new UnexpectedValueException(null, dpi);
        }

        /// <summary>
        /// Generic read of one setting through its dictionary info, the same path used for copying
        /// and serializing.
        /// </summary>
        public object GetSetting(ScannerSettingInfo info)
        {
            return info.GetValue(this);
        }

        public void SetSetting(ScannerSettingInfo info, object value)
        {
            info.SetValue(this, value);
        }

        /// <summary>
        /// Captures the current driver state without first loading the default profile.
        /// </summary>
        public string getVrsDriverSetting()
        {
            return this.GetDriverSettings(false);
        }

        /// <summary>
        /// Returns the stored DriverSettings unchanged unless the current scanner is a reserved
        /// device other than the folder source. In that case the driver's current state is
        /// serialized into a temporary file, committed with method 53, read back trimmed, and the
        /// file is deleted.
        /// </summary>
        internal string GetDriverSettings(bool binit)
        {
            string text = this.DriverSettings;
            if (Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner != null && Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.Name != "FolderScan" && Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.IsReserved())
            {
                var path = System.IO.Path.Combine(ToolkitManager.TempImageFolder, "DriverSettings");
                var fn = System.IO.Path.Combine(Application.StartupPath, "Profiles\\Default Settings.cps");
                // An empty file is created first, so the file exists before the driver is asked to
                // deserialize or serialize it.
                File.CreateText(path).Close();

                // With binit set, the default profile from the application's Profiles folder is
                // loaded first and then the empty temporary file, in that order, before the state
                // is captured.
                if (binit)
                {
                    KPM.CallMethodWithStringParam(Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.SourceKPM, 58, Utils.ToShortPathName(fn), "KPM_METHOD_IOSCANNERDESERIALIZE");
                    KPM.CallMethodWithStringParam(Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.SourceKPM, 58, Utils.ToShortPathName(path), "KPM_METHOD_IOSCANNERDESERIALIZE");
                }

                KPM.CallMethodWithStringParam(Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.SourceKPM, 57, Utils.ToShortPathName(path), "KPM_METHOD_IOSCANNERSERIALIZE");
                KPM.CallMethod(Galtarix.Eclipse.Toolkit.ScannerSource.CurrentScanner.SourceKPM, 53, string.Format(Resources.KPMIOSetSettingsException, "ScannerSource"));
                // Read with Encoding.Default, the same encoding SetDriverSettings writes with, so
                // a captured text loads back unchanged.
                text = System.IO.File.ReadAllText(path, Encoding.Default).Trim();
                File.Delete(path);
            }
            return text;
        }

        /// <summary>
        /// Writes the text to the temporary file, has the driver deserialize it, then deletes the
        /// file; for the folder source or an unreserved source nothing happens.
        /// </summary>
        internal void SetDriverSettings(string driverSettings)
        {
            if (this.ScannerSource != null && this.ScannerSource.Name != "FolderScan" && this.ScannerSource.IsReserved())
            {
                string text = System.IO.Path.Combine(ToolkitManager.TempImageFolder, "DriverSettings");
                System.IO.File.WriteAllText(text, driverSettings, Encoding.Default);
                KPM.CallMethodWithStringParam(this.ScannerSource.SourceKPM, 58, Utils.ToShortPathName(text), "KPM_METHOD_IOSCANNERDESERIALIZE");
                File.Delete(text);
            }
        }

        /// <summary>
        /// Does nothing unless the current source is reserved; the folder source shows its own
        /// setup dialog instead of the driver's.
        /// </summary>
        public void DisplayDriverDialog()
        {
            if (this.ScannerSource == null || !this.ScannerSource.IsReserved())
            {
                return;
            }

            if (ToolkitManager.UsingFolderScan)
            {
                ScannerSource.FolderScan.ShowSetupDialog();
                return;
            }

            // The profile is pushed before the dialog opens so the driver dialog starts from these
            // settings; afterwards the driver state is captured into DriverSettings.
            this.SetScannerSettings();

            KPM.DisplayScannerDialog(this.ScannerSource.SourceKPM, ToolkitManager.CurrentControl.Handle.ToInt32());

            this.DriverSettings = this.GetDriverSettings(false);
            // When the imprinter counter is enabled, the start and step chosen in the dialog are
            // read back into ImprinterSettings and saved; any failure here is ignored.
            try
            {
                var value = 0;
                if (ImprinterSettings.IsImprinterCounterEnable(ScannerSource))
                {
                    KPM.GetSimpleSetting(SourceKPM, KPM.KPM_SET_lCOUNTERSTARTNUMBER, ref value, "KPM_SET_lCOUNTERSTARTNUMBER");
                    ImprinterSettings.GetInstance(ScannerSource).NextCounterValue = value;
                    KPM.GetSimpleSetting(SourceKPM, KPM.KPM_SET_lCOUNTERINCVALUE, ref value, "KPM_SET_lCOUNTERINCVALUE");
                    ImprinterSettings.GetInstance(ScannerSource).CounterStep = value;
                    ImprinterSettings.SaveSetting(ScannerSource);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens the VRS settings dialog for the current scanner, owned by the current control's
        /// window.
        /// </summary>
        public void DisplayVrsSettings()
        {
            KPM.DisplayVrsSettings(ScannerSource.SourceKPM, ToolkitManager.CurrentControl.Handle.ToInt32());
        }

        /// <summary>
        /// Static, so callers bind the instance into the callback; settings are visited in the
        /// dictionary's enumeration order.
        /// </summary>
        private static void DoForEachSetting(ScannerSettings.SettingActionDelegate action, object context)
        {
            foreach (ScannerSettingInfo current in ScannerSettingInfo.Dictionary.Values)
            {
                action(current, context);
            }
        }

        /// <summary>
        /// Writes each setting under its SettingName, so stored data is keyed by name rather than
        /// by position.
        /// </summary>
        private void SerializeAction(ScannerSettingInfo info, object context)
        {
            Serializer serializer = (Serializer)context;
            serializer.Write(info.SettingName, info.GetValue(this));
        }

        /// <summary>
        /// Reads each setting by name with its declared DataType and stores it through the info's
        /// setter.
        /// </summary>
        private void DeserializeAction(ScannerSettingInfo info, object context)
        {
            Deserializer deserializer = (Deserializer)context;
            info.SetValue(this, deserializer.Read(info.SettingName, info.DataType));
        }

        public void Serialize(Serializer serializer)
        {
            DoForEachSetting(new ScannerSettings.SettingActionDelegate(this.SerializeAction), serializer);
        }

        /// <summary>
        /// Reads every dictionary setting by name; classVersion is not consulted.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            DoForEachSetting(new ScannerSettings.SettingActionDelegate(this.DeserializeAction), deserializer);
        }
    }
}
