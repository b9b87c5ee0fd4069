/*
 * Holds, for one scanner, the sets of values each scan setting may take: resolutions, color modes,
 * paper sizes and orientations, feeders, sides, multifeed and error actions, color dropouts and,
 * in CondorMode, imprinter limits. These sets are filled in one of three ways: from fixed tables
 * (SetDefaults, the fixed profile and SetAllCaps), from the device through getCaps, or from
 * storage through Deserialize. getCaps runs a fixed sequence of private queries, most of which
 * read a bitmask through the m_SourceKPM handle and turn each set bit into a list entry; the
 * multifeed and error-action lists also read KCIO config keys built from the scanner name. Several
 * queries read lists built earlier in that sequence, so its order matters. GetClosestNonColorDPI,
 * GetClosestColorDPI and GetClosestPaperSize map a requested value onto the stored lists and
 * report how it was adjusted, and a static paper-dimension table shared by all instances backs the
 * landscape test and the FolderScan size calculation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Threading;

using ZalnoNo;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.Toolkit.ScannerSetting
{
    /// <summary>Represents the capabilities of a scanner</summary>
    public class ScannerCapabilities : ISerialize
    {
        /// <summary>
        /// A List with value equality. Two lists are equal when they are the same instance, or when
        /// both are non-null, have the same Count and hold pairwise-equal elements at the same
        /// positions, so [1, 2] and [2, 1] compare unequal. The operators and Equals(object) all
        /// route to the static Equals.
        /// </summary>
        private class ValueList<ValueType> : List<ValueType>
        {
            public static bool Equals(ValueList<ValueType> valueList1, ValueList<ValueType> valueList2)
            {
                // This uses object.ReferenceEquals rather than ==, because == on this type calls
                // back into this method and would recurse. It also makes two null arguments equal
                // before any null test runs.
                if (object.ReferenceEquals(valueList1, valueList2)) return true;

                // If exactly one side is null, or the counts differ (for example 3 items against
                // 2), the result is false without touching any element.
                if (object.ReferenceEquals(valueList1, null) || object.ReferenceEquals(valueList2, null) || valueList1.Count != valueList2.Count) return false;

                for (int i = 0; i < valueList1.Count; i++)
                {
                    // The elements are compared by index, so this comparison is order-sensitive,
                    // unlike ScannerCapabilities.Equals further down, which only checks
                    // membership.
                    if (!valueList1[i].Equals(valueList2[i])) return false;
                }
                return true;
            }

            public static bool operator ==(ValueList<ValueType> valueList1, ValueList<ValueType> valueList2)
            {
                return ValueList<ValueType>.Equals(valueList1, valueList2);
            }

            public static bool operator !=(ValueList<ValueType> valueList1, ValueList<ValueType> valueList2)
            {
                return !ValueList<ValueType>.Equals(valueList1, valueList2);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                return ValueList<ValueType>.Equals(this, (ValueList<ValueType>)obj);
            }
        }
        #region Misc constants
        /// <summary>
        /// These name fragments are matched as substrings of the source name in ScannerCanBeep. The
        /// i1210 constant is instead matched as a prefix of the device-manager name in
        /// GetSidesCaps, where it skips the duplex query.
        /// </summary>
        const string c_BBH_3200 = "Bowe Bell+Howell 3200";
        const string c_BBH_3600 = "Bowe Bell+Howell 3600";
        const string c_KV_4085 = "Panasonic KV-S4085";
        const string c_KV_4065 = "Panasonic KV-S4065";
        const string c_Kodak_i1210NameFromDeviceManager = "KODAK i1210";
        #endregion
        /// <summary>
        /// GetDriverDialogCap sets this during getCaps, the fixed profile and SetAllCaps force it
        /// true, and ClearCaps and SetDefaults reset it to false.
        /// </summary>
        private bool m_DriverDialogCap;
        public ScannerSource ScannerSource
        {
            get { return this.m_ScannerSource; }
        }

        /// <summary>
        /// The chained parameterless constructor runs SetDefaults before the source is stored, so
        /// defaults never depend on the source. With a null source, m_SourceKPM stays 0, and
        /// getCaps then throws UnexpectedValueException.
        /// </summary>
        public ScannerCapabilities(ScannerSource scannerSource)
            : this()
        {
            m_ScannerSource = scannerSource;
            if (scannerSource != null)
                m_SourceKPM = m_ScannerSource.SourceKPM;
        }

        /// <summary>
        /// Field initializers run before this body, so every list SetDefaults clears and fills is
        /// already allocated.
        /// </summary>
        public ScannerCapabilities()
        {
            SetDefaults();
        }

        //2158: QUAIL_SETTING_COLORSWITCHING
        //2159: QUAIL_SETTING_COLORSATURATION

        private string m_ScannerName = String.Empty;
        /// <summary>
        /// Each list is the set of values one setting accepts. getCaps rebuilds it from the device,
        /// SetDefaults and the profile methods fill fixed sets, and Deserialize replaces it with a
        /// stored list. The properties hand out these same instances, so a caller editing a
        /// returned list changes this object.
        /// </summary>
        private List<PaperOrientation> m_PaperOrientationCaps = new List<PaperOrientation>();
        private List<int> m_NonColorDPICaps = new List<int>();
        private List<int> m_ColorDPICaps = new List<int>();
        private List<ColorMode> m_ColorModeCaps = new List<ColorMode>();
        private List<ColorMode> m_MasterImageColorModeCaps = new List<ColorMode>();
        private List<Feeder> m_FeederCaps = new List<Feeder>();
        private List<Sides> m_SidesCaps = new List<Sides>();
        private List<SaveMasterImage> m_SaveMasterImageCaps = new List<SaveMasterImage>();
        private List<ColorDropout> m_BWColorDropoutCaps = new List<ColorDropout>();
        private List<ColorDropout> m_GrayColorDropoutCaps = new List<ColorDropout>();
        private List<ColorSampling> m_ColorSamplingCaps = new List<ColorSampling>();
        private List<PaperSize> m_PaperSizeCaps = new List<PaperSize>();
        private List<PaperSizePlusLandscape> m_PaperSizeLandscapeCaps = new List<PaperSizePlusLandscape>();
        /// <summary>
        /// Reached through the ScannerSource property. The capability queries read ScannerInfo and
        /// Name from it, so getCaps needs a non-null source.
        /// </summary>
        private ScannerSource m_ScannerSource;
        /// <summary>
        /// This handle is copied once from the source in the constructor. Every KPM call in this
        /// class passes it, and getCaps refuses to run while it is 0.
        /// </summary>
        int m_SourceKPM;
        private bool m_HasHVRS;
        private bool m_ColorDetectionCap;
        private bool m_BackgroundSmoothingCap;
        private bool m_RotationCap;
        private bool m_ContinuousPaperCap;
        /// <summary>
        /// In the code shown this is only ever set to 0 or restored by Deserialize. No device query
        /// assigns it.
        /// </summary>
        private int m_EndorserCountLengthCap;
        private bool m_ImprinterAvailCap;
        private int m_ImprinterPrefixMaxLengthCap;
        /// <summary>
        /// The imprinter limits start at (0, 0). In CondorMode, ClearCaps and SetDefaults replace
        /// them, and getCaps overwrites them from the device only when an imprinter is reported.
        /// Serialize writes none of the five Range fields, so a deserialized instance keeps
        /// whatever its constructor left.
        /// </summary>
        private Range m_ImprinterCounterLengthRCap = new Range(0, 0);
        private Range m_ImprinterCounterStartRCap = new Range(0, 0);
        private Range m_ImprinterCounterStepCap = new Range(0, 0);
        private Range m_ImprinterLeftOffsetRCap = new Range(0, 0);
        private Range m_ImprinterTopOffsetRCap = new Range(0, 0);
        private List<FontSize> m_ImprinterFontSizeRCap = new List<FontSize>();
        private List<TextOrientationIA> m_ImprinterTextOrientationRCap = new List<TextOrientationIA>();
        private bool m_LongPaperCap;
        /// <summary>
        /// The initializer, SetDefaults and the fixed profile all make this true. Apart from those,
        /// only Deserialize assigns it, from the stored value.
        /// </summary>
        private bool m_JPEGCap = true;
        private bool m_MultiFeedDetectCap;
        private bool m_MultiFeedDetectConfigureCap;
        private List<ErrorAction> m_PaperJamActions = new List<ErrorAction>();
        private List<ErrorAction> m_OutOfPaperActions = new List<ErrorAction>();
        private List<ErrorAction> m_CoverOpenActions = new List<ErrorAction>();
        private List<ErrorAction> m_AutoDeskewFailedActions = new List<ErrorAction>();
        private List<ErrorAction> m_AutoCropFailedActions = new List<ErrorAction>();
        private List<FeederMode> m_FeederModeCaps = new List<FeederMode>();
        private List<FeederSpeed> m_FeederSpeedCaps = new List<FeederSpeed>();
        private List<MultiFeedSensitivity> m_FeederSensitivityCaps = new List<MultiFeedSensitivity>();
        private List<ErrorAction> m_MultiFeedActions = new List<ErrorAction>();
        private List<ScannerMultiFeedAction> m_ScannerMultiFeedActionCaps = new List<ScannerMultiFeedAction>();
        private bool m_HasBlackBackground;

        /// <summary>
        /// A static cache shared by every instance and filled once by InitPaperSizeDimensions.
        /// GetLandscapeCapPerPaperSize and the FolderScan branch of KFGetPaperDimensions look sizes
        /// up here.
        /// </summary>
        private static Dictionary<PaperSize, Size> m_paperSizeDimensions = new Dictionary<PaperSize, Size>();

        #region Public Properties

        /// <summary>A list representing the color samplings that can be used in the Save() method on a Image object</summary>
        public List<ColorSampling> ColorSamplingCaps
        {
            // There is no setter, but the returned list can be changed; SetAllCaps adds MPEG_4 to
            // it through this getter.
            get { return m_ColorSamplingCaps; }
        }

        /// <summary>Indicates whether scanning continuous paper is supported</summary>
        public bool ContinuousPaperCap
        {
            get { return m_ContinuousPaperCap; }
            set { m_ContinuousPaperCap = value; }
        }

        /// <summary>A list representing the resolutions that can be specified in the ScannerSettings.DPINonColor property on a ScannerSettings object</summary>
        public List<int> NonColorDPICaps
        {
            // The setter swaps the list reference. ClearCaps and SetDefaults then clear and fill
            // whatever list was assigned, including one the caller still holds.
            get { return m_NonColorDPICaps; }
            set { m_NonColorDPICaps = value; }
        }

        /// <summary>A list representing the resolutions that can be specified in the ScannerSettings.DPIColor property on a ScannerSettings object</summary>
        public List<int> ColorDPICaps
        {
            get { return m_ColorDPICaps; }
            set { m_ColorDPICaps = value; }
        }

        /// <summary>A list representing the colors modes that can be specified in the ScannerSettings.ScanColorMode property on a ScannerSettings object</summary>
        public List<ColorMode> ColorModeCaps
        {
            get { return m_ColorModeCaps; }
            set { m_ColorModeCaps = value; }
        }

        /// <summary>A list representing the black-and-white color dropouts that can be specified in the ScannerSettings.BWColorDropout property  on a ScannerSettings object</summary>
        public List<ColorDropout> BWColorDropoutCaps
        {
            get { return m_BWColorDropoutCaps; }
        }

        /// <summary>A value representing the endorser count length that can be specified in the ScannerSettings.ImprinterCounterLength property on a ScannerSettings object</summary>
        /// <remarks>This value is 0 if an imprinter is not supported</remarks>
        public int EndorserCountLengthCap
        {
            get { return m_EndorserCountLengthCap; }
        }

        /// <summary>A value that indicates whether the scanner has an imprinter.</summary>
        /// <remarks>Attempts to turn on the imprinter when this value is false will cause an exception</remarks>
        public bool ImprinterAvailCap
        {
            get { return m_ImprinterAvailCap; }
        }

        /// <summary>A value representing the max prefix length that can be specified in the ScannerSettings.ImprinterPrefix property on a ScannerSettings object</summary>
        public int ImprinterPrefixMaxLengthCap
        {
            get { return m_ImprinterPrefixMaxLengthCap; }
        }

        /// <summary>A Range representing the counter length range that can be specified in the ScannerSettings.ImprinterCounterLength property on a ScannerSettings object</summary>
        /// <remarks>This value is (0, 0) if an imprinter is not supported</remarks>
        public Range ImprinterCounterLengthRCap
        {
            get { return m_ImprinterCounterLengthRCap; }
        }

        /// <summary>A Range representing the counter start number range that can be specified  in the ScannerSettings.ImprinterCounterStart property on a ScannerSettings object</summary>
        /// <remarks>This value is (0, 0) if an imprinter is not supported</remarks>
        public Range ImprinterCounterStartRCap
        {
            get { return m_ImprinterCounterStartRCap; }
        }

        /// <summary>A Range representing the counter step range that can be specified  in the ScannerSettings.ImprinterCounterStep property on a ScannerSettings object</summary>
        public Range ImprinterCounterStepCap
        {
            get { return m_ImprinterCounterStepCap; }
        }

        /// <summary>A Range representing the left offset range that can be specified  in the ScannerSettings.ImprinterLeftOffset property on a ScannerSettings object</summary>
        /// <remarks>This value is (0, 0) if an imprinter is not supported</remarks>
        public Range ImprinterLeftOffsetRCap
        {
            get { return m_ImprinterLeftOffsetRCap; }
        }

        /// <summary>A Range representing the top offset range that can be specified  in the ScannerSettings.ImprinterTopffset property on a ScannerSettings object</summary>
        /// <remarks>This value is (0, 0) if an imprinter is not supported</remarks>
        public Range ImprinterTopOffsetRCap
        {
            get { return m_ImprinterTopOffsetRCap; }
        }

        /// <summary>A list representing the font sizes that can be specified in the ScannerSettings.ImprinterFontSize property on a ScannerSettings object</summary>
        /// <remarks>This value is empty if an imprinter is not supported</remarks>
        public List<FontSize> ImprinterFontSizeRCap
        {
            get { return m_ImprinterFontSizeRCap; }
        }

        /// <summary>A list representing the text orientations that can be specified in the ScannerSettings.ImprinterTextOrientation property  on a ScannerSettings object</summary>
        /// <remarks>This value is empty if an imprinter is not supported</remarks>
        public List<TextOrientationIA> ImprinterTextOrientationRCap
        {
            get { return m_ImprinterTextOrientationRCap; }
        }

        /// <summary>A list representing the color dropouts that can be used during grayscale scanning</summary>
        public List<ColorDropout> GrayColorDropoutCaps
        {
            get { return m_GrayColorDropoutCaps; }
        }

        /// <summary>A list representing the color modes that can be specified in the ScannerSettings.SaveMasterImage property on a ScannerSettings object</summary>
        public List<ColorMode> MasterImageColorModeCaps
        {
            get { return m_MasterImageColorModeCaps; }
            set { m_MasterImageColorModeCaps = value; }
        }

        /// <summary>A list representing the paperr orientations that can be specified in the ScannerSettings.PaperOrientation property on a ScannerSettings object</summary>
        public List<PaperOrientation> PaperOrientationCaps
        {
            get { return m_PaperOrientationCaps; }
            set { m_PaperOrientationCaps = value; }
        }

        /// <summary>Indicates whether the Image.SaveRaw and Image.Save methods can save in JPEG format </summary>
        /// <remarks>Always true</remarks>
        public bool JPEGCap
        {
            get { return m_JPEGCap; }
        }

        /// <summary>Indicates whether the scanner supports scanning long paper</summary>
        public bool LongPaperCap
        {
            get { return m_LongPaperCap; }
            set { m_LongPaperCap = value; }
        }

        /// <summary>A list representing the feeders that can be specified in the ScannerSettings.Feeder property on a ScannerSettings object</summary>
        public List<Feeder> FeederCaps
        {
            get { return m_FeederCaps; }
            set { m_FeederCaps = value; }
        }

        /// <summary>A list representing the values that can be specified in the ScannerSettings.SaveMasterImage property on a ScannerSettings object</summary>
        public List<SaveMasterImage> SaveMasterImageCaps
        {
            get { return m_SaveMasterImageCaps; }
            set { m_SaveMasterImageCaps = value; }
        }

        /// <summary>A list representing the number of sides the scanner can scan</summary>
        public List<Sides> SidesCaps
        {
            get { return m_SidesCaps; }
            set { m_SidesCaps = value; }
        }

        /// <summary>A list representing the paper sizes that the scanner can handle</summary>
        public List<PaperSize> PaperSizeCaps
        {
            get { return m_PaperSizeCaps; }
        }

        /// <summary>
        /// One entry for each size in PaperSizeCaps, each paired with a flag for whether landscape
        /// scanning fits. On the device path, GetPaperOrientationCaps builds it, and Equals
        /// compares it size by size.
        /// </summary>
        public List<PaperSizePlusLandscape> PaperSizeLandscapeCaps
        {
            get { return m_PaperSizeLandscapeCaps; }
        }

        /// <summary>A value that indicates whether the scanner has a driver dialog for configuring settings</summary>
        public bool DriverDialogCap
        {
            get { return m_DriverDialogCap; }
        }

        /// <summary>A value that indicates whether the scanner has hardware and VRS capabilities</summary>
        public bool HasHVRS
        {
            get { return m_HasHVRS; }
        }

        /// <summary>A value that indicates whether the scanner supports color detection</summary>
        public bool ColorDetectionCap
        {
            get { return m_ColorDetectionCap; }
        }

        /// <summary>A value that indicates whether the scanner supports background smoothing</summary>
        public bool BackgroundSmoothingCap
        {
            get { return m_BackgroundSmoothingCap; }
        }

        /// <summary>A value that indicates whether the scanner supports hardware rotation</summary>
        public bool RotationCap
        {
            get { return m_RotationCap; }
        }

        /// <summary>A list representing the paper jam handling actions available</summary>
        public List<ErrorAction> PaperJamActions
        {
            get { return m_PaperJamActions; }
        }

        /// <summary>A list representing the out of paper handling actions available</summary>
        public List<ErrorAction> OutOfPaperActions
        {
            get { return m_OutOfPaperActions; }
        }

        /// <summary>A list representing the cover open handling actions available</summary>
        public List<ErrorAction> CoverOpenActions
        {
            get { return m_CoverOpenActions; }
        }

        /// <summary>A list representing the auto-deskew failure handling actions available</summary>
        public List<ErrorAction> AutoDeskewFailedActions
        {
            get { return m_AutoDeskewFailedActions; }
        }

        /// <summary>A list representing the auto-crop failure handling actions available</summary>
        public List<ErrorAction> AutoCropFailedActions
        {
            get { return m_AutoCropFailedActions; }
        }

        /// <summary>A list representing the values that can be specified in the ScannerSettings.Feeder property on a ScannerSettings object</summary>
        public List<FeederMode> FeederModeCaps
        {
            get { return m_FeederModeCaps; }
        }

        /// <summary>A list representing the values that can be specified in the ScannerSettings.FeederSpeed property on a ScannerSettings object</summary>
        public List<FeederSpeed> FeederSpeedCaps
        {
            get { return m_FeederSpeedCaps; }
        }

        /// <summary>A list representing the values that can be specified in the ScannerSettings.FeederSensitivity property on a ScannerSettings object</summary>
        public List<MultiFeedSensitivity> FeederSensitivityCaps
        {
            get { return m_FeederSensitivityCaps; }
        }

        /// <summary>A value that indicates whether the ScannerSettings.MultiFeedDetect property can be set to true on a ScannerSettings object</summary>
        public bool MultiFeedDetectCap
        {
            get { return m_MultiFeedDetectCap; }
            set { m_MultiFeedDetectCap = value; }
        }

        /// <summary>A value that indicates whether the ScannerSettings.MultiFeedDetectHVRS property can be set to true on a ScannerSettings object</summary>
        public bool MultiFeedDetectConfigureCap
        {
            get { return m_MultiFeedDetectConfigureCap; }
            set { m_MultiFeedDetectConfigureCap = value; }
        }

        /// <summary>A list representing the multifeed handling actions available</summary>
        public List<ErrorAction> MultiFeedActions
        {
            get { return m_MultiFeedActions; }
        }

        /// <summary>A list representing the scanner multifeed handling actions available</summary>
        public List<ScannerMultiFeedAction> ScannerMultiFeedActionCaps
        {
            get { return m_ScannerMultiFeedActionCaps; }
        }

        /// <summary>The name of the scanner</summary>
        public string ScannerName
        {
            // The fixed profile and SetPredefinedScannerCaps assign this, and
            // CanAutoResolveMF4CurrentScanner reads it. getCaps never sets it from the device.
            get { return m_ScannerName; }
            set { m_ScannerName = value; }
        }

        /// <summary>A value that indicates whether the ScannerSettings.BlackBackground property can be set to true on a ScannerSettings object</summary>
        public bool HasBlackBackground
        {
            get { return m_HasBlackBackground; }
            set { m_HasBlackBackground = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>Sets all capabilities to hardware defaults</summary>
        /// <remarks>The hardware defaults may not be acceptable to the toolkit, in which case a better value will be chosen</remarks>
        public void SetDefaults()
        {
            // ClearCaps runs first, so every list is empty and the six device flags are false
            // before the fixed values below are added.
            ClearCaps();

            // DPIs
            ColorDPICaps.Add(75);
            ColorDPICaps.Add(100);
            ColorDPICaps.Add(150);
            ColorDPICaps.Add(200);
            ColorDPICaps.Add(240);
            ColorDPICaps.Add(300);
            ColorDPICaps.Add(400);

            NonColorDPICaps.Add(75);
            NonColorDPICaps.Add(100);
            NonColorDPICaps.Add(150);
            NonColorDPICaps.Add(200);
            NonColorDPICaps.Add(240);
            NonColorDPICaps.Add(300);
            NonColorDPICaps.Add(400);
            NonColorDPICaps.Add(600);

            // Color modes
            ColorModeCaps.Add(ColorMode.BW);
            ColorModeCaps.Add(ColorMode.Grayscale);
            ColorModeCaps.Add(ColorMode.Color);

            // The master-image modes are None plus the same three scan modes. This mirrors what
            // GetMasterImageColorModeCaps derives from ColorModeCaps on the device path.
            MasterImageColorModeCaps.Add(ColorMode.None);
            MasterImageColorModeCaps.Add(ColorMode.BW);
            MasterImageColorModeCaps.Add(ColorMode.Grayscale);
            MasterImageColorModeCaps.Add(ColorMode.Color);

            // Save master
            GetSaveMasterImageCaps();

            // Orientations
            m_PaperOrientationCaps = Utils.AllValues<PaperOrientation>();

            // Paper sizes
            m_PaperSizeCaps.Add(PaperSize.A0);
            m_PaperSizeCaps.Add(PaperSize.A1);
            m_PaperSizeCaps.Add(PaperSize.A2);
            m_PaperSizeCaps.Add(PaperSize.A3);
            m_PaperSizeCaps.Add(PaperSize.A4);
            m_PaperSizeCaps.Add(PaperSize.A5);
            m_PaperSizeCaps.Add(PaperSize.A6);
            m_PaperSizeCaps.Add(PaperSize.B);
            m_PaperSizeCaps.Add(PaperSize.B0);
            m_PaperSizeCaps.Add(PaperSize.B1);
            m_PaperSizeCaps.Add(PaperSize.B2);
            m_PaperSizeCaps.Add(PaperSize.B3);
            m_PaperSizeCaps.Add(PaperSize.B4);
            m_PaperSizeCaps.Add(PaperSize.B5);
            m_PaperSizeCaps.Add(PaperSize.B6);
            m_PaperSizeCaps.Add(PaperSize.Legal);
            m_PaperSizeCaps.Add(PaperSize.Letter);
            m_PaperSizeCaps.Add(PaperSize.Maximum);
            m_PaperSizeCaps.Add(PaperSize.Minimum);

            // Landscape Paper Sizes 
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A0, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A1, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A2, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A3, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A4, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A5, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A6, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B0, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B1, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B2, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B3, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B4, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B5, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B6, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Legal, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Letter, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Maximum, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Minimum, true));

            // Sides
            SidesCaps = Utils.AllValues<Sides>();

            // Feeders
            FeederCaps.Clear();
            FeederCaps.Add(Feeder.ADF);
            FeederCaps.Add(Feeder.Flatbed);

            // Feeder modes
            FeederModeCaps.Add(FeederMode.UseAppScanButton);

            // Feeder speeds
            FeederSpeedCaps.Add(FeederSpeed.Fast);

            // Feeder sensitivities
            FeederSensitivityCaps.Add(MultiFeedSensitivity.None);

            // Autoresolve
            GetAutoResolveCaps();

            // Multifeed detection
            MultiFeedDetectConfigureCap = false;
            MultiFeedDetectCap = false;

            // Multifeed detection actions
            MultiFeedActions.Add(ErrorAction.AutoResolve);
            MultiFeedActions.Add(ErrorAction.ReturnError);

            // Color drop outs
            BWColorDropoutCaps.Add(ColorDropout.None);
            GrayColorDropoutCaps.Add(ColorDropout.None);

            // Color samplings - MPEG-2
            ColorSamplingCaps.Add(ColorSampling.MPEG_2);

            // All others as not supported

            m_DriverDialogCap = false;
            m_HasHVRS = false;
            m_ColorDetectionCap = false;
            m_BackgroundSmoothingCap = false;
            m_RotationCap = false;
            m_HasBlackBackground = true;
            m_JPEGCap = true;
            m_LongPaperCap = false;
            m_ContinuousPaperCap = false;
            m_EndorserCountLengthCap = 0;

            // Outside CondorMode the imprinter fields are not touched, so they keep their
            // initializer or earlier values. In CondorMode the two lists are replaced by new
            // instances rather than cleared.
            if (ToolkitManager.CondorMode)
            {
                m_ImprinterAvailCap = false;
                m_ImprinterPrefixMaxLengthCap = 0;
                m_ImprinterCounterLengthRCap = new Range(1, 9);
                m_ImprinterCounterStartRCap = new Range(0, 999999999);
                m_ImprinterCounterStepCap = new Range(1, 2);
                m_ImprinterLeftOffsetRCap = new Range(0, 1169);
                m_ImprinterTopOffsetRCap = new Range(0, 1654);
                m_ImprinterFontSizeRCap = new List<FontSize>();
                m_ImprinterTextOrientationRCap = new List<TextOrientationIA>();
            }
        }

        /// <summary>Sets all capabilities according to how thee FujitsuFI6140 scanner behaves</summary>
        /// <remarks>This method is temporarily needed since the actual capability values of the FujitsuFI6140 scanner differ from what the device reports</remarks>
        public void Set_Fujitsu_fi_6140_Caps()
        {
            // A fixed profile that queries the device only in CondorMode, for imprinter
            // availability. Everything else is written from constants after ClearCaps empties the
            // lists.
            ClearCaps();

            // Set scanner name to emulate the FujitsuFI6140 scanner
            this.ScannerName = "Fujitsu fi-6140";

            // DPIs
            ColorDPICaps.Add(75);
            ColorDPICaps.Add(100);
            ColorDPICaps.Add(150);
            ColorDPICaps.Add(200);
            ColorDPICaps.Add(240);
            ColorDPICaps.Add(300);
            ColorDPICaps.Add(400);

            NonColorDPICaps.Add(75);
            NonColorDPICaps.Add(100);
            NonColorDPICaps.Add(150);
            NonColorDPICaps.Add(200);
            NonColorDPICaps.Add(240);
            NonColorDPICaps.Add(300);
            NonColorDPICaps.Add(400);
            NonColorDPICaps.Add(600);

            // Color modes
            ColorModeCaps.Add(ColorMode.BW);
            ColorModeCaps.Add(ColorMode.Grayscale);
            ColorModeCaps.Add(ColorMode.Color);

            MasterImageColorModeCaps.Add(ColorMode.None);
            MasterImageColorModeCaps.Add(ColorMode.BW);
            MasterImageColorModeCaps.Add(ColorMode.Grayscale);
            MasterImageColorModeCaps.Add(ColorMode.Color);

            // Save master
            GetSaveMasterImageCaps();

            // Color samplings - MPEG-2
            ColorSamplingCaps.Add(ColorSampling.MPEG_2);

            // Color reduction lists - There is a driver dialog
            m_DriverDialogCap = true;
            SetAllColorDropouts(BWColorDropoutCaps);
            SetAllColorDropouts(GrayColorDropoutCaps);

            // Orientations - there is a driver dialog that allows all
            m_PaperOrientationCaps = Utils.AllValues<PaperOrientation>();

            // Paper sizes
            m_PaperSizeCaps.Add(PaperSize.A4);
            m_PaperSizeCaps.Add(PaperSize.A5);
            m_PaperSizeCaps.Add(PaperSize.B5);
            m_PaperSizeCaps.Add(PaperSize.B6);
            m_PaperSizeCaps.Add(PaperSize.Legal);
            m_PaperSizeCaps.Add(PaperSize.Letter);
            m_PaperSizeCaps.Add(PaperSize.Maximum);
            m_PaperSizeCaps.Add(PaperSize.Minimum);

            // Landscape Paper Sizes 
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A4, false));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.A5, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B5, false));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.B6, true));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Legal, false));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Letter, false));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Maximum, false));
            m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(PaperSize.Minimum, true));

            // Sides
            SidesCaps = Utils.AllValues<Sides>();

            // Feeders
            FeederCaps.Add(Feeder.ADF);

            // Feeder modes
            FeederModeCaps.Add(FeederMode.UseAppScanButton);

            // Feeder speeds
            FeederSpeedCaps.Add(FeederSpeed.Fast);

            // Feeder sensitivities
            FeederSensitivityCaps.Add(MultiFeedSensitivity.None);

            // Autoresolves
            GetAutoResolveCaps();

            // Multifeed detection
            MultiFeedDetectCap = true;

            // Multifeed detection actions
            MultiFeedActions.Add(ErrorAction.Ignore);
            // Four actions including Ignore and None, whereas the device path in
            // GetMultifeedDetectCap never adds Ignore.
            MultiFeedActions.Add(ErrorAction.AutoResolve);
            MultiFeedActions.Add(ErrorAction.ReturnError);
            MultiFeedActions.Add(ErrorAction.None);

            // ScannerMultiFeedAction
            ScannerMultiFeedActionCaps.Add(ScannerMultiFeedAction.Stop);

            // All others as not supported

            m_HasHVRS = false;
            m_ColorDetectionCap = false;
            m_BackgroundSmoothingCap = false;
            m_RotationCap = false;
            m_HasBlackBackground = true;
            m_JPEGCap = true;
            m_LongPaperCap = false;
            m_ContinuousPaperCap = false;

            // In CondorMode the availability query goes through m_SourceKPM, so that mode needs a
            // device handle even for this fixed profile. The remaining imprinter limits keep the
            // values ClearCaps set.
            if (ToolkitManager.CondorMode)
            {
                GetImprinterAvailCap();
            }
            else
            {
                m_EndorserCountLengthCap = 0;
            }
        }

        /// <summary>Sets all capability values to the largest supported values</summary>
        public void SetAllCaps()
        {
            // Starts from the full SetDefaults state and widens it. Because SetDefaults clears
            // first, calling this twice does not add 500 twice.
            SetDefaults();

            // DPIs
            ColorDPICaps.Add(500);
            NonColorDPICaps.Add(500);

            // Color reduction
            m_DriverDialogCap = true;
            SetAllColorDropouts(BWColorDropoutCaps);
            SetAllColorDropouts(GrayColorDropoutCaps);

            // Color samplings
            ColorSamplingCaps.Add(ColorSampling.MPEG_4);

            // Scanner
            FeederSpeedCaps.Clear();
            FeederSpeedCaps.Add(FeederSpeed.Slow);
            FeederSpeedCaps.Add(FeederSpeed.Fast);
            MultiFeedDetectConfigureCap = false;
            // Detection is on but configuring it is off, regardless of what SetDefaults set.
            MultiFeedDetectCap = true;

            FeederSensitivityCaps.Clear();
            FeederSensitivityCaps.Add(MultiFeedSensitivity.Low);
            FeederSensitivityCaps.Add(MultiFeedSensitivity.Normal);
            FeederSensitivityCaps.Add(MultiFeedSensitivity.High);
        }

        /// <summary>Sets all capability values to the largest supported values and sets the scanner name to FolderScan, a virtual scanner</summary>
        public void SetPredefinedScannerCaps()
        {
            // SetAllCaps runs first so the name is not cleared afterwards. ClearCaps never touches
            // ScannerName anyway.
            this.SetAllCaps();
            this.ScannerName = "FolderScan";
        }

        /// <summary>
        /// Clearing first makes the result [None, Red, Green, Blue] whatever the list held before.
        /// </summary>
        private void SetAllColorDropouts(List<ColorDropout> dropoutCaps)
        {
            dropoutCaps.Clear();
            dropoutCaps.Add(ColorDropout.None);
            dropoutCaps.Add(ColorDropout.Red);
            dropoutCaps.Add(ColorDropout.Green);
            dropoutCaps.Add(ColorDropout.Blue);
        }

        /// <summary>
        /// Empties every capability list through its property and lowers six device flags. JPEGCap,
        /// LongPaperCap, ContinuousPaperCap, both multifeed flags, EndorserCountLengthCap,
        /// ScannerName and, outside CondorMode, the imprinter state are left as they were.
        /// </summary>
        private void ClearCaps()
        {
            ColorDPICaps.Clear();
            NonColorDPICaps.Clear();
            ColorModeCaps.Clear();
            MasterImageColorModeCaps.Clear();
            SaveMasterImageCaps.Clear();
            PaperOrientationCaps.Clear();
            PaperSizeCaps.Clear();
            PaperSizeLandscapeCaps.Clear();
            SidesCaps.Clear();
            FeederCaps.Clear();
            FeederModeCaps.Clear();
            FeederSpeedCaps.Clear();
            FeederSensitivityCaps.Clear();
            OutOfPaperActions.Clear();
            CoverOpenActions.Clear();
            PaperJamActions.Clear();
            AutoCropFailedActions.Clear();
            AutoDeskewFailedActions.Clear();
            MultiFeedActions.Clear();
            ScannerMultiFeedActionCaps.Clear();
            BWColorDropoutCaps.Clear();
            GrayColorDropoutCaps.Clear();
            ColorSamplingCaps.Clear();
            m_DriverDialogCap = false;
            m_HasHVRS = false;
            m_ColorDetectionCap = false;
            m_BackgroundSmoothingCap = false;
            m_RotationCap = false;
            m_HasBlackBackground = false;

            // In CondorMode the imprinter is reset to unavailable with narrow limits. The two
            // imprinter lists are replaced by new instances, so a list fetched earlier through
            // ImprinterFontSizeRCap keeps its old contents.
            if (ToolkitManager.CondorMode)
            {
                m_ImprinterAvailCap = false;
                m_ImprinterPrefixMaxLengthCap = 0;
                m_ImprinterCounterLengthRCap = new Range(1, 1);
                m_ImprinterCounterStartRCap = new Range(0, 0);
                m_ImprinterCounterStepCap = new Range(1, 2);
                m_ImprinterLeftOffsetRCap = new Range(0, 0);
                m_ImprinterTopOffsetRCap = new Range(0, 0);
                m_ImprinterFontSizeRCap = new List<FontSize>();
                m_ImprinterTextOrientationRCap = new List<TextOrientationIA>();
            }
        }

        /// <summary>Gets the closest non-color DPI value to the specified DPI</summary>
        /// <param name="dpi">The desired resolution</param>
        /// <param name="conflict">A parameter that receives whether the value specified by "dpi" parameter is closest or the closest higher or lower value</param>
        /// <returns>The closest non-color DPI value</returns>
        public int GetClosestNonColorDPI(int dpi, ref DPIConflictIndicator conflict)
        {
            // Both public wrappers hand their own DPI list to GetClosestDPI. When that list is
            // empty, conflict is left exactly as the caller passed it in.
            return GetClosestDPI(NonColorDPICaps, dpi, ref conflict);
        }

        /// <summary>Gets the closest color DPI value to the specified DPI</summary>
        /// <param name="dpi">The desired resolution</param>
        /// <param name="conflict">A parameter that receives whether the value specified by "dpi" parameter is closest or the closest higher or lower value</param>
        /// <returns>The closest color DPI value</returns>
        public int GetClosestColorDPI(int dpi, ref DPIConflictIndicator conflict)
        {
            return GetClosestDPI(m_ColorDPICaps, dpi, ref conflict);
        }

        /// <summary>An enumerator that specifies whether a requested resolution is supported or which supported value was used instead</summary>
        public enum DPIConflictIndicator
        {
            /// <summary>The value specified by the client is supported</summary>
            Matched = 0,
            /// <summary>The lowest supported value is used because the value specified is below it</summary>
            NearestHigher = 1,
            /// <summary>The highest supported value is used because the value specified is above it</summary>
            NearestLower = 2,
            /// <summary>The closest supported value is used</summary>
            Closest = 3
        };

        /// <summary>An enumerator that specifies whether a value set by the client that is not supported is closest or if the closest higher or lower value was used</summary>
        public enum PaperSizeConflictIndicator
        {
            /// <summary>The value specified by the client is supported</summary>
            SizeOK,
            /// <summary>A3 specified, but A3 is not supported; A4 is used</summary>
            UseA4ForA3,
            /// <summary>A4 is used because the value specified by the client is not supported</summary>
            UseA4,
            /// <summary>The first value in PaperSizeCaps is used because the value specified by the client is not supported and no rule exists to find a closest value</summary>
            UseFirstCap,
            /// <summary>Business card is used because post card is not supported</summary>
            UseBusinessCardForPostCard,
            /// <summary>A5 is used bcause A3 or A4 is not supported</summary>
            UseA5ForA3A4,
            /// <summary>Letter is used because the value specified by the client is not supported</summary>
            UseLetter
        };

        /// <summary>Gets the closest paper size to the specified paper size</summary>
        /// <param name="paperSize">The desired paper size</param>
        /// <param name="conflict">An out parameter that specifies whether the value specified by "paperSize" parameter is closest or always the first value in PaperSizeCaps</param>
        /// <returns>The closest paper size</returns>
        public PaperSize GetClosestPaperSize(PaperSize paperSize, ref PaperSizeConflictIndicator conflict)
        {
            PaperSize retVal = paperSize;
            // SizeOK is set before any test, so a supported request returns itself with this
            // indicator.
            conflict = PaperSizeConflictIndicator.SizeOK;
            if (m_PaperSizeCaps.Contains(paperSize) == false)
            {
                // Letter is preferred only when the current thread's UI culture name is exactly
                // "en-US". For example, an A3 request with Letter and A4 supported yields Letter
                // and UseLetter under en-US, but A4 and UseA4ForA3 under any other culture.
                if (Thread.CurrentThread.CurrentUICulture.Name.Equals("en-US")
                    && m_PaperSizeCaps.Contains(PaperSize.Letter))
                {
                    conflict = PaperSizeConflictIndicator.UseLetter;
                    retVal = PaperSize.Letter;
                }
                else if (m_PaperSizeCaps.Contains(PaperSize.A4))
                {
                    // Only an A3 request is reported as UseA4ForA3; any other unsupported size
                    // falling back to A4 reports UseA4.
                    conflict = paperSize == PaperSize.A3 ? PaperSizeConflictIndicator.UseA4ForA3 :
                                        PaperSizeConflictIndicator.UseA4;
                    retVal = PaperSize.A4;
                }
                else /* should never happen if driver is not broken */
                {
                    conflict = ScannerCapabilities.PaperSizeConflictIndicator.UseFirstCap;
                    // For a list read from the device this is the alphabetically first name,
                    // because GetPaperSizeCaps sorts by name. An empty list makes the indexer
                    // throw ArgumentOutOfRangeException.
                    retVal = m_PaperSizeCaps[0];
                }
            }
            return retVal;
        }

        /// <summary>
        /// An overload, not an override of object.Equals. It compares only eight lists, each by
        /// count and membership, so order does not matter, and flags, action lists, name and
        /// imprinter data are ignored. With duplicates, [75, 75, 100] and [75, 100, 100] count as
        /// equal.
        /// </summary>
        public bool Equals(ScannerCapabilities caps)
        {
            if (caps == null) return false;

            // NonColor DPI Caps
            if (m_NonColorDPICaps.Count != caps.m_NonColorDPICaps.Count) return false;
            for (int i = 0; i < NonColorDPICaps.Count; ++i)
                if (!caps.NonColorDPICaps.Contains(NonColorDPICaps[i])) return false;

            // Color DPI Caps
            if (m_ColorDPICaps.Count != caps.m_ColorDPICaps.Count) return false;
            for (int i = 0; i < ColorDPICaps.Count; ++i)
                if (!caps.ColorDPICaps.Contains(ColorDPICaps[i])) return false;

            // Color Mode Caps
            if (m_ColorModeCaps.Count != caps.m_ColorModeCaps.Count) return false;
            for (int i = 0; i < ColorModeCaps.Count; ++i)
                if (!caps.ColorModeCaps.Contains(ColorModeCaps[i])) return false;

            // Sides Caps
            if (SidesCaps.Count != caps.SidesCaps.Count) return false;
            for (int i = 0; i < SidesCaps.Count; ++i)
                if (!caps.SidesCaps.Contains(SidesCaps[i])) return false;

            // Feeder Caps
            if (m_FeederCaps.Count != caps.m_FeederCaps.Count) return false;
            for (int i = 0; i < FeederCaps.Count; ++i)
                if (!caps.FeederCaps.Contains(FeederCaps[i])) return false;

            // PaperOrientation Caps
            if (m_PaperOrientationCaps.Count != caps.m_PaperOrientationCaps.Count) return false;
            for (int i = 0; i < PaperOrientationCaps.Count; ++i)
                if (!caps.PaperOrientationCaps.Contains(PaperOrientationCaps[i])) return false;

            // PaperSize Caps
            if (m_PaperSizeCaps.Count != caps.m_PaperSizeCaps.Count) return false;
            for (int i = 0; i < PaperSizeCaps.Count; ++i)
                if (!caps.PaperSizeCaps.Contains(PaperSizeCaps[i])) return false;

            // PaperSizeLandscapeCaps (is already tested partially by PaperSizeCaps and PaperOrientationCaps)
            if (PaperSizeLandscapeCaps.Count != caps.PaperSizeLandscapeCaps.Count) return false;
            // Each entry of the other object must find an entry in this list with the same
            // PaperSize, and the first such match decides. For example, A4 marked true against A4
            // marked false returns false, and a size missing here also returns false.
            foreach (PaperSizePlusLandscape psc2 in caps.PaperSizeLandscapeCaps)
            {
                bool innerFlag = false;
                for (int j = 0; j < PaperSizeLandscapeCaps.Count; ++j)
                {
                    if (psc2.PaperSize == PaperSizeLandscapeCaps[j].PaperSize)
                    {
                        innerFlag = true;
                        if (psc2.LandscapeCapable != PaperSizeLandscapeCaps[j].LandscapeCapable) return false;
                        else break;
                    }
                }
                if (!innerFlag) return false;
            }
            return true;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Rebuilds the capabilities from the device through m_SourceKPM. The calls must keep this
        /// order because several of them read results produced earlier in the sequence.
        /// </summary>
        internal void getCaps()
        {
            // A zero handle means no device was bound in the constructor, so no query is
            // attempted.
            if (m_SourceKPM==0)
            {
                throw new UnexpectedValueException(this, m_SourceKPM);
            }
            // This runs first because GetMultifeedDetectCap, reached later through
            // GetFeederRelatedCaps, reads HasHVRS.
            GetHasHVRS();
            GetFeederCaps();
            GetColorModeCaps();
            // This must follow GetColorModeCaps because it copies that list.
            GetMasterImageColorModeCaps();
            GetNonColorDPICaps();
            GetColorDPICaps();
            // GetNonColorDPICaps and GetPaperSizeCaps must precede GetPaperOrientationCaps. The
            // landscape list is built from the paper sizes and picks a DPI from the non-color
            // list.
            GetPaperSizeCaps();
            GetPaperOrientationCaps();
            GetLongPaperCap();
            GetSidesCaps();
            GetSaveMasterImageCaps();
            GetColorDetectionCap();
            GetBackgroundSmoothingCap();
            GetRotationCap();
            // GetAutoResolveCaps writes fixed jam and cover-open lists, and the two Update calls
            // then rebuild them from config. Reversing the order would discard the config result.
            GetAutoResolveCaps();
            UpdateAutoResolvePaperJam();
            UpdateAutoResolveCoverOpen();
            GetScannerColorDropoutCap();
            GetFeederRelatedCaps();
            GetDriverDialogCap();
            GetHasBlackBackgroundCap();

            if (ToolkitManager.CondorMode)
            {
                // Availability is read first because each later imprinter query does nothing while
                // m_ImprinterAvailCap is false. Those later queries throw ToolkitException on a
                // failing status.
                GetImprinterAvailCap();
                GetImprinterPrefixMaxLengthCap();
                GetImprinterCounterLengthRCap();
                GetImprinterCounterStartRCap();
                GetImprinterCounterStepCap();
                GetImprinterLeftOffsetRCap();
                GetImprinterTopOffsetRCap();
                GetImprinterFontSizeRCap();
                GetImprinterTextOrientationRCap();
            }
        }

        /// <summary>
        /// Checks the static ScannerSource.CurrentScanner, not this instance's source. A reserved
        /// scanner named FolderScan always has a dialog, any other reserved scanner is asked
        /// through KPM with its own SourceKPM, and a null or unreserved current scanner gives
        /// false.
        /// </summary>
        private void GetDriverDialogCap()
        {
            if (ScannerSource.CurrentScanner != null && ScannerSource.CurrentScanner.IsReserved())
            {
                if (ScannerSource.CurrentScanner.Name == "FolderScan")
                {
                    m_DriverDialogCap = true;
                }
                else
                    m_DriverDialogCap =
                        KPM.HasScannerDriverDialog(ScannerSource.CurrentScanner.SourceKPM);
            }
            else
                m_DriverDialogCap = false;
        }

        /// <summary>
        /// Runs the four feeder-related queries. GetMultifeedDetectCap depends on HasHVRS being set
        /// earlier in getCaps.
        /// </summary>
        private void GetFeederRelatedCaps()
        {
            GetScannerMultiFeedActionCap();
            GetMultifeedDetectCap();
            GetFeederSensitivityCap();
            GetScanSpeedCap();
        }

        /// <summary>
        /// Both lists start as [None], and an uncertified scanner stays that way. A certified one
        /// maps bits 0x1, 0x2 and 0x4 to Red, Green and Blue in both lists, so a value of 5 gives
        /// [None, Red, Blue].
        /// </summary>
        private void GetScannerColorDropoutCap()
        {
            GrayColorDropoutCaps.Clear();
            BWColorDropoutCaps.Clear();
            GrayColorDropoutCaps.Add(ColorDropout.None);
            BWColorDropoutCaps.Add(ColorDropout.None);

            if (m_ScannerSource.ScannerInfo.Certified)
            {
                int nScannerDropoutCap = 0;
                // Unlike the other KPM reads in this group, this call has no try/catch, so an
                // exception here propagates out of getCaps.
                KPM.GetSimpleSetting(m_SourceKPM,
                    219,
                    ref nScannerDropoutCap, "KPM_SET_bScanner_Supports_ColorDropOut");

                if ((nScannerDropoutCap & 0x0001) > 0)
                {
                    GrayColorDropoutCaps.Add(ColorDropout.Red);
                    BWColorDropoutCaps.Add(ColorDropout.Red);
                }
                if ((nScannerDropoutCap & 0x0002) > 0)
                {
                    GrayColorDropoutCaps.Add(ColorDropout.Green);
                    BWColorDropoutCaps.Add(ColorDropout.Green);
                }
                if ((nScannerDropoutCap & 0x0004) > 0)
                {
                    GrayColorDropoutCaps.Add(ColorDropout.Blue);
                    BWColorDropoutCaps.Add(ColorDropout.Blue);
                }
            }
        }

        /// <summary>
        /// Returns true when the source name contains any of the four name constants, and false
        /// otherwise.
        /// </summary>
        private bool ScannerCanBeep()
        {
            //  if we called the KPM function when the scanner's not physically connected, we put out a beep
            if (m_ScannerSource.Name.Contains(c_BBH_3600)) return true;
            if (m_ScannerSource.Name.Contains(c_BBH_3200)) return true;
            if (m_ScannerSource.Name.Contains(c_KV_4085)) return true;
            if (m_ScannerSource.Name.Contains(c_KV_4065)) return true;
            return false;
        }

        private void GetScannerMultiFeedActionCap()
        {
            // The list is cleared first, so each run reflects only the latest query.
            m_ScannerMultiFeedActionCaps.Clear();
            if (m_ScannerSource.ScannerInfo.Certified)
            {
                int nScannerMFAction = 0;
                // A failed read is swallowed and nScannerMFAction stays 0, which ends in [None].
                try
                {
                    KPM.GetSimpleSetting(m_SourceKPM,
                        217,
                        ref nScannerMFAction, "KPM_SET_bScanner_Supports_ScannerMultiFeedAction");
                }
                catch (System.Exception)
                {
                }

                if ((nScannerMFAction & 0x0001) > 0)
                    m_ScannerMultiFeedActionCaps.Add(ScannerMultiFeedAction.Stop);

                // Beep needs both bit 0x2 and a name match in ScannerCanBeep. For example, a value
                // of 3 on a non-matching scanner gives only [Stop], and a value of 2 gives [None].
                if ((nScannerMFAction & 0x0002) > 0
                    && ScannerCanBeep())
                {
                    m_ScannerMultiFeedActionCaps.Add(ScannerMultiFeedAction.Beep);
                }
                // The list is never left empty: None stands in when no bit produced an action.
                if (m_ScannerMultiFeedActionCaps.Count == 0)
                {
                    m_ScannerMultiFeedActionCaps.Add(ScannerMultiFeedAction.None);
                }
            }
            else  // new default added per 0.BridgeDC.32.17
                m_ScannerMultiFeedActionCaps.Add(ScannerMultiFeedAction.None);
        }

        private void GetFeederSensitivityCap()
        {
            m_FeederSensitivityCaps.Clear();
            // Bits 0x1, 0x2 and 0x4 map to Low, Normal and High, so a value of 6 gives [Normal,
            // High]. A zero value, a swallowed read failure or an uncertified scanner gives
            // [None].
            if (m_ScannerSource.ScannerInfo.Certified)
            {
                int nScannerMFSensitivity = 0;
                try
                {
                    KPM.GetSimpleSetting(m_SourceKPM,
                        215,
                        ref nScannerMFSensitivity, "KPM_SET_bScanner_Supports_FeederSensitivity");
                }
                catch (System.Exception)
                {
                }

                if ((nScannerMFSensitivity & 0x0001) > 0)
                    m_FeederSensitivityCaps.Add(MultiFeedSensitivity.Low);

                if ((nScannerMFSensitivity & 0x0002) > 0)
                    m_FeederSensitivityCaps.Add(MultiFeedSensitivity.Normal);

                if ((nScannerMFSensitivity & 0x0004) > 0)
                    m_FeederSensitivityCaps.Add(MultiFeedSensitivity.High);

                if (m_FeederSensitivityCaps.Count == 0)
                    m_FeederSensitivityCaps.Add(MultiFeedSensitivity.None);
            }
            else  // new default added per 0.BridgeDC.32.17
                m_FeederSensitivityCaps.Add(MultiFeedSensitivity.None);
        }

        private void GetScanSpeedCap()
        {
            m_FeederSpeedCaps.Clear();
            // Fast is always present afterwards. A value of 1 first gives [Slow], which is then
            // turned into [Fast]; a value of 3 gives [Fast, Slow]; and 0, a failed read or an
            // uncertified scanner gives [Fast].
            if (m_ScannerSource.ScannerInfo.Certified)
            {
                int nScanningSpeed = 0;
                try
                {
                    KPM.GetSimpleSetting(m_SourceKPM,
                        213,
                        ref nScanningSpeed, "KPM_SET_bScanner_Supports_ScanningSpeed");
                }
                catch (System.Exception)
                {
                }

                if ((nScanningSpeed & 0x0002) > 0)
                    m_FeederSpeedCaps.Add(FeederSpeed.Fast);

                if ((nScanningSpeed & 0x0001) > 0)
                    m_FeederSpeedCaps.Add(FeederSpeed.Slow);

                if (m_FeederSpeedCaps.Count == 0)
                    m_FeederSpeedCaps.Add(FeederSpeed.Fast);
                else if (m_FeederSpeedCaps.Count == 1 && m_FeederSpeedCaps[0] == FeederSpeed.Slow)
                    m_FeederSpeedCaps[0] = FeederSpeed.Fast;
            }
            else  // new default added per 0.BridgeDC.32.17
                m_FeederSpeedCaps.Add(FeederSpeed.Fast);
        }

        private void GetMultifeedDetectCap()
        {
            // Both flags are reset first, so an uncertified scanner ends with detection and
            // configuration off and the action list [None].
            MultiFeedDetectCap = false;
            MultiFeedDetectConfigureCap = false;
            if (m_ScannerSource.ScannerInfo.Certified)
            {
                string scannerName = m_ScannerSource.ScannerInfo.ScannerName;
                // Every '/' in the scanner name becomes '%' before the name is embedded in the
                // config path. ScannerConfiguredForAutoResolveWhenMF and the two Update methods
                // transform the name the same way, so all of them read the same key.
                if (scannerName.Contains("/"))
                {
                    scannerName = scannerName.Replace('/', '%');
                }

                string configPath = "SCANNERCFG\\Scanner\\" + scannerName + "\\VRSINFO";
                bool OEM_Subcode = false;
                try
                {
                    // A non-empty OEMSUBCODE value sets OEM_Subcode. A KCIOException, such as for
                    // a missing key, leaves it false.
                    string oemSubcode = ZalnoNo.KCIOConfigParam.GetConfigParamStr(configPath, "OEMSUBCODE");
                    OEM_Subcode = oemSubcode != null && oemSubcode.Length > 0;
                }
                catch (MiveZa.Exception.KCIOException)
                {
                }

                /* first just get capability info from scanner */
                int multifeedConfigure = 0;
                try
                {
                    // A failed read is swallowed and leaves multifeedConfigure at 0.
                    KPM.GetSimpleSetting(m_SourceKPM,
                        211,
                        ref multifeedConfigure, "KPM_SET_bScanner_Supports_MultifeedDetection");
                }
                catch (System.Exception)
                {
                }

                /* now determine scan-time MF detect capability */
                if (OEM_Subcode)
                {
                    // An OEM subcode alone makes detection available, whatever the scanner
                    // reported.
                    MultiFeedDetectCap = true;
                }

                /* This sets GUI checkboxes to reflect scanner's capability. */
                if (MultiFeedDetectCap && HasHVRS)
                {
                    /* with HVRS, scanner only supports dual feed detection */
                    if (multifeedConfigure == (int)MultiFeedType.DualFeedDetect)
                    {
                        // With detection and HVRS both present, configuration is allowed only when
                        // the reported value equals DualFeedDetect exactly. Any other value leaves
                        // configuration off while detection stays on.
                        MultiFeedDetectConfigureCap = true;
                    }
                }
                else
                {
                    // Without detection from the subcode, or without HVRS, any nonzero reported
                    // value turns both flags on. For example, with no subcode and a value of 1
                    // both flags become true, while with a subcode, no HVRS and a value of 0
                    // detection is on but configuration is off.
                    if (multifeedConfigure != 0)
                    {
                        MultiFeedDetectConfigureCap = true;
                        MultiFeedDetectCap = true;
                    }
                }
            }
            /* multifeed action capability */
            MultiFeedActions.Clear();
            // The actions are AutoResolve when CanAutoResolveMF4CurrentScanner allows it, then
            // ReturnError, and None is always last. With detection off the list is just [None].
            if (MultiFeedDetectCap)
            {
                if (CanAutoResolveMF4CurrentScanner())
                {
                    MultiFeedActions.Add(ErrorAction.AutoResolve);
                }
                MultiFeedActions.Add(ErrorAction.ReturnError);
            }
            MultiFeedActions.Add(ErrorAction.None);
        }

        /// <summary>
        /// A config override in ScannerConfiguredForAutoResolveWhenMF wins first. After that, a
        /// series of name checks against the ScannerName property (not the source name) rules out
        /// auto-resolve: one vendor string unless one of two model strings also appears, two exact
        /// names, one prefix, and one prefix combined with a trailing '0'. Any other name returns
        /// true.
        /// </summary>
        private bool CanAutoResolveMF4CurrentScanner()
        {
            if (ScannerConfiguredForAutoResolveWhenMF())
            {
                return true;
            }

            /* canon imagedeck 9010 or scandeck 240  - no auto-resolve*/
            if (ScannerName.Contains("Canon")
                    /* note:  imagedeck 9080 supports this, whereas Scandeck won't ever */
                    && !ScannerName.Contains("9080")
                    && !ScannerName.Contains("DR-X10C"))
            {
                return false;
            }

            /* no auto-resolve if SP driver 31517 */
            if (ScannerName.Equals("Kodak i1860") || ScannerName.Equals("Kodak i1840"))
                return false;

            /* InoTec 9016  - no auto-resolve */
            if (ScannerName.StartsWith("InoTec scamax 4"))
            {
                return false;
            }

            /* no auto-resolve for i7x80 scanners */
            if (ScannerName.StartsWith("Kodak i7") && ScannerName.EndsWith("0"))
                return false;

            return true;
        }

        /// <summary>
        /// Public and usable outside getCaps. It returns true only when the ForceAutoResolveWhenMf
        /// value is exactly "TRUE", case-sensitive, so "true", an empty value or a KCIOException
        /// all give false.
        /// </summary>
        public bool ScannerConfiguredForAutoResolveWhenMF()
        {
            /* The ForceAutoResolveWhenMF setting in the VRS info register for 
             * a given scanner tells whether a scanner always considers a 
             * Multifeed detect to be an AutoResolve condition.  
             */
            string sName = this.ScannerSource.ScannerInfo.ScannerName;
            if (sName.Contains("/"))
            {
                sName = sName.Replace('/', '%');
            }

            string scannerInfoPath = "SCANNERCFG\\Scanner\\" + sName + "\\VRSINFO";
            string configValue = "";
            try
            {
                configValue = ZalnoNo.KCIOConfigParam.GetConfigParamStr(scannerInfoPath, "ForceAutoResolveWhenMf");
            }
            catch (MiveZa.Exception.KCIOException)
            {
                // simply default to false, meaning an MF will report an error
            }

            bool alwaysResolveOnMF = ("TRUE" == configValue) ? true : false;
            return alwaysResolveOnMF;
        }

        /// <summary>
        /// ReturnError is always first. AutoResolve is added only when the config read succeeds and
        /// the DisableAutoResolvePaperJam value is not exactly "TRUE", so a KCIOException leaves
        /// just [ReturnError]. This replaces the two-entry list GetAutoResolveCaps wrote earlier in
        /// getCaps.
        /// </summary>
        private void UpdateAutoResolvePaperJam()
        {
            m_PaperJamActions.Clear();
            m_PaperJamActions.Add(ErrorAction.ReturnError);

            string sName = this.ScannerSource.ScannerInfo.ScannerName;
            if (sName.Contains("/"))
            {
                sName = sName.Replace('/', '%');
            }

            string scannerInfoPath = "SCANNERCFG\\Scanner\\" + sName + "\\VRSINFO";
            try
            {

                string configValue = ZalnoNo.KCIOConfigParam.GetConfigParamStr(scannerInfoPath, "DisableAutoResolvePaperJam");
                bool DisableAutoResolvePaperJam = ("TRUE" == configValue) ? true : false;
                if (!DisableAutoResolvePaperJam)
                {
                    m_PaperJamActions.Add(ErrorAction.AutoResolve);
                }
            }
            catch (MiveZa.Exception.KCIOException)
            {
            }

        }

        /// <summary>
        /// This follows the same rule as UpdateAutoResolvePaperJam, using the
        /// DisableAutoResolveCoverOpen key for the cover-open list.
        /// </summary>
        private void UpdateAutoResolveCoverOpen()
        {
            m_CoverOpenActions.Clear();
            m_CoverOpenActions.Add(ErrorAction.ReturnError);

            string sName = this.ScannerSource.ScannerInfo.ScannerName;
            if (sName.Contains("/"))
            {
                sName = sName.Replace('/', '%');
            }

            string scannerInfoPath = "SCANNERCFG\\Scanner\\" + sName + "\\VRSINFO";
            try
            {

                string configValue = ZalnoNo.KCIOConfigParam.GetConfigParamStr(scannerInfoPath, "DisableAutoResolveCoverOpen");
                bool DisableAutoResolve = ("TRUE" == configValue) ? true : false;
                if (!DisableAutoResolve)
                {
                    m_CoverOpenActions.Add(ErrorAction.AutoResolve);
                }
            }
            catch (MiveZa.Exception.KCIOException)
            {
            }

        }

        /// <summary>
        /// Writes fixed action lists: out-of-paper and paper-jam and cover-open each get
        /// AutoResolve and ReturnError, while auto-crop and auto-deskew failures get only None.
        /// Each list is cleared first, so repeated calls do not duplicate entries.
        /// </summary>
        private void GetAutoResolveCaps()
        {
            m_OutOfPaperActions.Clear();
            m_OutOfPaperActions.Add(ErrorAction.AutoResolve);
            m_OutOfPaperActions.Add(ErrorAction.ReturnError);

            m_PaperJamActions.Clear();
            m_PaperJamActions.Add(ErrorAction.ReturnError);
            m_PaperJamActions.Add(ErrorAction.AutoResolve);

            m_CoverOpenActions.Clear();
            m_CoverOpenActions.Add(ErrorAction.ReturnError);
            m_CoverOpenActions.Add(ErrorAction.AutoResolve);

            m_AutoCropFailedActions.Clear();
            m_AutoCropFailedActions.Add(ErrorAction.None);

            m_AutoDeskewFailedActions.Clear();
            m_AutoDeskewFailedActions.Add(ErrorAction.None);
        }

        private void GetSaveMasterImageCaps()
        {
            m_SaveMasterImageCaps.Clear();
            m_SaveMasterImageCaps.Add(SaveMasterImage.Always);
            m_SaveMasterImageCaps.Add(SaveMasterImage.Never);
        }

        private void GetPaperSizeCaps()
        {
            int nValue = 0;
            // GetSimpleCap turns a failing status into 0, so an unsupported read yields an empty
            // size list.
            GetSimpleCap(3, ref nValue,
                "SET_dwSCANPAPERSIZE");
            m_PaperSizeCaps.Clear();

            PaperSize tempCaps = (PaperSize)nValue;
            Array values = Enum.GetValues(typeof(PaperSize));
            foreach (PaperSize pc in values)
            {
                // Any enum member sharing at least one bit with the mask is added, and a
                // zero-valued member never is.
                if ((pc & tempCaps) != 0)
                {
                    m_PaperSizeCaps.Add(pc);
                }
            }
            // Sorting by name makes the order independent of bit positions, and this order is what
            // GetClosestPaperSize's UseFirstCap fallback sees.
            m_PaperSizeCaps.Sort(new Comparison<PaperSize>(ComparePaperSize));
        }

        /// <summary>
        /// Compares the enum names with culture-sensitive String.Compare, so "Legal" sorts before
        /// "Letter" and "Maximum" before "Minimum".
        /// </summary>
        static public int ComparePaperSize(PaperSize size1, PaperSize size2)
        {
            return String.Compare(size1.ToString(), size2.ToString());
        }

        private void GetFeederCaps()
        {
            int nValue = 0;
            GetSimpleCap(4, ref nValue, "SET_PaperSource");
            m_FeederCaps.Clear();

            // The feeder bitmask is decoded the same way as paper sizes, but without sorting, so
            // entries follow Enum.GetValues order.
            Feeder tempCaps = (Feeder)nValue;
            Array values = Enum.GetValues(typeof(Feeder));
            foreach (Feeder pc in values)
            {
                if ((pc & tempCaps) != 0)
                    m_FeederCaps.Add(pc);
            }
        }

        private void GetColorModeCaps()
        {
            int nValue = 0;
            GetColorModeCapbits(out nValue);
            m_ColorModeCaps.Clear();
            // The mask comes from GetColorModeCapbits rather than one setting, and each ColorMode
            // member sharing a bit with it is added.
            ColorMode tempCaps = (ColorMode)nValue;

            Array values = Enum.GetValues(typeof(ColorMode));
            foreach (ColorMode cm in values)
            {
                if ((cm & tempCaps) != 0)
                    m_ColorModeCaps.Add(cm);
            }
        }

        private void GetMasterImageColorModeCaps()
        {
            // None comes first, then a copy of each device mode. For example, a device reporting
            // BW and Grayscale gives [None, BW, Grayscale].
            m_MasterImageColorModeCaps.Clear();
            m_MasterImageColorModeCaps.Add(ColorMode.None);
            foreach (ColorMode cm in m_ColorModeCaps)
                m_MasterImageColorModeCaps.Add(cm);

        }

        private void GetColorModeCapbits(out int colorModeCapBits)
        {
            // Four device settings are read, and a mode is added only when all three of its bit
            // tests pass. A failing read contributes 0 and drops every mode that needs it.
            colorModeCapBits = 0;

            int bitsPerSample = 0;
            GetSimpleCap(13, ref bitsPerSample,
                "SET_dwSCANBITSPERSAMPLE");

            int samplesPerPixel = 0;
            GetSimpleCap(14, ref samplesPerPixel,
                "SET_dwSCANSAMPLESPERPIXEL");

            int colorModeBits = 0;
            GetSimpleCap(35, ref colorModeBits,
                "SET_dwfSCANCOLORMODE");

            int sampleColor = 0;
            GetSimpleCap(15, ref sampleColor,
                "SET_bSCANSAMPLECOLOR");

            // For example, bitsPerSample 5, samplesPerPixel 1 and colorModeBits 3 pass the first
            // two tests, giving BW plus Grayscale, while Color fails because samplesPerPixel lacks
            // bit 2. The modes are summed with +=, which matches the bitmask decoding in
            // GetColorModeCaps only when the ColorMode values are distinct bits.
            if (IsBitOn(1, bitsPerSample)
                && IsBitOn(1, samplesPerPixel)
                && IsBitOn(1, colorModeBits))
                colorModeCapBits += (int)ColorMode.BW;

            if (IsBitOn(4, bitsPerSample)
                && IsBitOn(1, samplesPerPixel)
                && IsBitOn(2, colorModeBits))
                colorModeCapBits += (int)ColorMode.Grayscale;

            if (IsBitOn(4, bitsPerSample)
                && IsBitOn(2, samplesPerPixel)
                && IsBitOn(4, colorModeBits))
                colorModeCapBits += (int)ColorMode.Color;
        }

        private void GetNonColorDPICaps()
        {
            m_NonColorDPICaps.Clear();

            int dpiCapBits = 0;
            GetSimpleCap(2, ref dpiCapBits,
                "SET_dwSCANDPI");
            // PutToDPIList clears the list itself, so the Clear above only matters if the read
            // throws.
            PutToDPIList(dpiCapBits, m_NonColorDPICaps);
        }

        private static int GetClosestDPI(List<int> dpis, int dpi, ref DPIConflictIndicator ci)
        {
            // An empty list returns the request unchanged and never assigns ci, so the caller's
            // indicator stays as it was.
            if (dpis.Count == 0)
            {
                return dpi;
            }
            if (dpis.Contains(dpi))
            {
                ci = DPIConflictIndicator.Matched;
                return dpi;
            }
            // The first and last entries are read as the lowest and highest supported values, so
            // the list must be ascending. For example, with [75 … 400], a request of 50 returns 75
            // with NearestHigher, and 700 returns 400 with NearestLower.
            if (dpi < dpis[0])
            {
                ci = DPIConflictIndicator.NearestHigher;
                return dpis[0];
            }
            if (dpi > dpis[dpis.Count - 1])
            {
                ci = DPIConflictIndicator.NearestLower;
                return dpis[dpis.Count - 1];
            }
            // The strict < keeps the earlier entry on ties: 220 between 200 and 240 returns 200,
            // while 250 returns 240. A difference of 2000 or more never wins, and if nothing comes
            // closer, closestIndex stays -1 and the request itself is returned.
            uint closestDPIDifference = 2000;
            int closestIndex = -1;
            for (int i = 0; i < dpis.Count; ++i)
            {
                int curDPI = dpis[i];
                int curDiff = curDPI - dpi;
                if (curDiff < 0) curDiff = 0 - curDiff;
                if (curDiff < closestDPIDifference)
                {
                    closestDPIDifference = (uint)curDiff;
                    closestIndex = i;
                }
            }
            ci = DPIConflictIndicator.Closest;

            return (closestIndex == -1 ? dpi : dpis[closestIndex]);
        }

        private void GetColorDPICaps()
        {
            m_ColorDPICaps.Clear();

            int dpiCapBits = 0;
            GetSimpleCap(33, ref dpiCapBits,
                "SET_dwfSCANDPICOLOR");
            PutToDPIList(dpiCapBits, m_ColorDPICaps);
        }

        private static void PutToDPIList(int dpiCapBits, List<int> DPI_list)
        {
            // Each DPI flag set in the mask is converted by ScannerSettings.DPI2Int and appended
            // in the order Enum.GetValues yields, which is by underlying value.
            DPI_list.Clear();

            DPI tempCaps = (DPI)dpiCapBits;
            Array values = Enum.GetValues(typeof(DPI));
            foreach (DPI pc in values)
            {
                if ((pc & tempCaps) != 0)
                    DPI_list.Add(ScannerSettings.DPI2Int(pc));
            }
        }

        private void GetPaperOrientationCaps()
        {
            int nValue = 0;
            GetSimpleCap(6, ref nValue,
                "SET_wSCANORIENTATION");
            // The orientation mask is decoded with full-mask tests rather than any-bit tests. The
            // landscape branch also rebuilds PaperSizeLandscapeCaps, so both results come from the
            // same read.
            m_PaperOrientationCaps.Clear();

            PaperOrientation tempCaps = (PaperOrientation)nValue;

            if ((tempCaps & PaperOrientation.Portrait) == PaperOrientation.Portrait)
                m_PaperOrientationCaps.Add(PaperOrientation.Portrait);
            if ((tempCaps & PaperOrientation.Landscape) == PaperOrientation.Landscape)
            {
                m_PaperOrientationCaps.Add(PaperOrientation.Landscape);
                GetLandscapeCapPerPaperSize();
            }
            else LandscapeNotSupportedForAnyPaperSize();
        }

        /// <summary>
        /// The list is cleared first, so only the entries added here remain.
        /// </summary>
        void LandscapeNotSupportedForAnyPaperSize()
        {
            // Produces one entry per paper size, each with a false flag, so the landscape list
            // still lines up with PaperSizeCaps.
            bool b = false;
            m_PaperSizeLandscapeCaps.Clear();
            foreach (PaperSize ps in this.m_PaperSizeCaps)
                m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(ps, b));
        }

        void GetLandscapeCapPerPaperSize()
        {
            // The static dimension table is filled before the loop so that known sizes avoid a
            // device round trip.
            m_PaperSizeLandscapeCaps.Clear();
            InitPaperSizeDimensions();
            Size size = new Size();

            DPI dpi = DPI.DPI200; //lower dpi=faster, and we don't need more precision here
            // 200 DPI is used when the non-color list has it; otherwise the first entry is used.
            // An empty non-color list makes the indexer throw, which is why getCaps fills that
            // list first.
            if (!this.m_NonColorDPICaps.Contains(ScannerSettings.DPI2Int(DPI.DPI200))) dpi = ScannerSettings.Int2DPI(m_NonColorDPICaps[0]);
            PaperOrientation pOrientation = PaperOrientation.Portrait;
            // The maximum portrait width is the limit a rotated page has to fit across.
            Size maxSize = this.KFGetPaperDimensions(PaperSize.Maximum, dpi, pOrientation);
            foreach (PaperSize ps in this.m_PaperSizeCaps)
            {
                bool b = false;
                // Sizes not in the table, such as Maximum and Minimum, are measured on the device.
                // Each such measurement temporarily changes and then restores three device
                // settings.
                if (m_paperSizeDimensions.ContainsKey(ps)) size = m_paperSizeDimensions[ps];
                else size = this.KFGetPaperDimensions(ps, dpi, pOrientation);
                // A size counts as landscape-capable when its portrait height fits the maximum
                // width plus 32. For example, with a maximum width of 2800 (the FolderScan branch
                // at 200 DPI gives 14 × 200), A4's height of 2339 is within 2832 and passes, while
                // A3's height of 3307 fails.
                if (size.Height <= maxSize.Width + 32) b = true; //IA returns w*h = 1696x2200/2 (maybe due to rounding)
                m_PaperSizeLandscapeCaps.Add(new PaperSizePlusLandscape(ps, b));
            }
        }

        private static void InitPaperSizeDimensions()
        {
            // The table is filled only once per process; later calls return at once because it is
            // already populated.
            if (m_paperSizeDimensions.Count > 0) return;
            // hardcoded answers to KFGetPaperDimensions(dwScanSize, Dpi200, PaperOrientation.Portrait);
            m_paperSizeDimensions.Add(PaperSize.A0, new Size(6752, 9362));
            m_paperSizeDimensions.Add(PaperSize.A1, new Size(4736, 6622));
            m_paperSizeDimensions.Add(PaperSize.A2, new Size(3408, 4677));
            m_paperSizeDimensions.Add(PaperSize.A3, new Size(2336, 3307));
            m_paperSizeDimensions.Add(PaperSize.A4, new Size(1648, 2339));
            m_paperSizeDimensions.Add(PaperSize.A5, new Size(1136, 1654));
            m_paperSizeDimensions.Add(PaperSize.A6, new Size(820, 1160));
            m_paperSizeDimensions.Add(PaperSize.B, new Size(2184, 3400));
            m_paperSizeDimensions.Add(PaperSize.B0, new Size(8104, 11465));
            m_paperSizeDimensions.Add(PaperSize.B1, new Size(5728, 8110));
            m_paperSizeDimensions.Add(PaperSize.B2, new Size(4048, 5732));
            m_paperSizeDimensions.Add(PaperSize.B3, new Size(2864, 4055));
            m_paperSizeDimensions.Add(PaperSize.B4, new Size(2024, 2866));
            m_paperSizeDimensions.Add(PaperSize.B5, new Size(1432, 2024));
            m_paperSizeDimensions.Add(PaperSize.B6, new Size(1000, 1433));
            m_paperSizeDimensions.Add(PaperSize.Legal, new Size(1696, 2800));
            m_paperSizeDimensions.Add(PaperSize.Letter, new Size(1696, 2200));
        }

        /// <summary>
        /// Returns the width and length the device reports for a size, DPI and orientation. It does
        /// this by saving the three current settings, applying the requested ones, reading, and
        /// then writing the saved values back.
        /// </summary>
        internal Size KFGetPaperDimensions(PaperSize dwScanSize,
                DPI dwScanDPI, PaperOrientation uScanDirection)
        {
            int nScanPaperWidth = 0;
            int nScanPaperLength = 0;
            int savedPaperSize = 0;
            int savedDpi = 0;
            int savedOrientation = 0;

            // A source named FolderScan is computed locally without any device call. Sizes other
            // than Maximum and Minimum are looked up in m_paperSizeDimensions, which
            // InitPaperSizeDimensions must have filled.
            if (this.ScannerSource.Name == "FolderScan")
            {
                int theDpi = ScannerSettings.DPI2Int(dwScanDPI);
                if (dwScanSize == PaperSize.Maximum)
                {
                    // At 300 DPI this gives 4200 × 6000. Minimum is a fixed 16 × 16 regardless of
                    // DPI.
                    return new Size(14 * theDpi, 20 * theDpi);
                }
                if (dwScanSize == PaperSize.Minimum)
                {
                    return new Size(16, 16);
                }
                Size baseSize = ScannerCapabilities.m_paperSizeDimensions[dwScanSize];
                // The table holds 200 DPI values, so they are scaled linearly and truncated. For
                // example, A4 at 300 DPI gives a ratio of 1.5 and a result of 2472 × 3508, with
                // 3508.5 cut down.
                float ratio = (theDpi / 200f);
                return new Size((int)(baseSize.Width * ratio), (int)(baseSize.Height * ratio));
            }

            // Get the current settings values.
            KPM.GetSimpleSetting(m_SourceKPM, 2,
                    ref savedDpi, "KPM_SET_dwSCANDPI");
            KPM.GetSimpleSetting(m_SourceKPM, 3,
                ref savedPaperSize, "KPM_SET_dwSCANPAPERSIZE");
            KPM.GetSimpleSetting(m_SourceKPM, 6,
                ref savedOrientation, "KPM_SET_wSCANORIENTATION");

            // These are set only after all three current values were saved above, so the restore
            // at the end can put back the original state.
            KPM.SetSimpleSetting(m_SourceKPM, 2,
                (int)dwScanDPI, "SET_dwSCANDPI");
            KPM.SetSimpleSetting(m_SourceKPM, 3,
                (int)dwScanSize, "SET_PAPERSIZE");
            KPM.SetSimpleSetting(m_SourceKPM, 6,
                (int)uScanDirection, "SET_SCANORIENTATION");

            // This call comes after the three SetSimpleSetting calls and before the two reads, so
            // the width and length are read only once it has run. Its failure message is formatted
            // with this class name.
            KPM.CallMethod(m_SourceKPM, 53,
                string.Format(Resources.KPMIOSetSettingsException, "ScannerCapabilities"));

            KPM.GetSimpleSetting(m_SourceKPM, 24,
                ref nScanPaperWidth, "KPM_GET_dwSCANPAPERWIDTH");
            KPM.GetSimpleSetting(m_SourceKPM, 25,
                ref nScanPaperLength, "KPM_GET_dwSCANPAPERLENGTH");

            // Undo the changes on the devices done above.
            KPM.SetSimpleSetting(m_SourceKPM, 2,
                savedDpi, "SET_dwSCANDPI");
            KPM.SetSimpleSetting(m_SourceKPM, 3,
                savedPaperSize, "SET_PAPERSIZE");
            KPM.SetSimpleSetting(m_SourceKPM, 6,
                savedOrientation, "SET_SCANORIENTATION");

            return new Size(nScanPaperWidth, nScanPaperLength);
        }

        private void GetSidesCaps()
        {
            // SingleSided is always present, and Duplex is added only when the duplex query
            // returns nonzero.
            m_SidesCaps.Clear();
            m_SidesCaps.Add(Sides.SingleSided);

            // A device-manager name starting with the i1210 constant skips the duplex query
            // entirely, leaving [SingleSided].
            if (this.ScannerSource.ScannerInfo.ScannerNameByWindowDeviceManager.StartsWith(c_Kodak_i1210NameFromDeviceManager))
                //avoid IA bug KFG-1538
                return;

            int nCap = 0;
            GetSimpleCap(1, ref nCap,
                "SET_bSCANDUPLEX");
            if (nCap != 0) m_SidesCaps.Add(Sides.Duplex);
        }

        private void GetHasHVRS()
        {
            int nCap = 0;
            GetSimpleCap(2199, ref nCap,
                "SET_QUAIL_bHW_AVAIL");
            // Only the exact value 1 counts as true here. GetLongPaperCap and
            // GetHasBlackBackgroundCap accept any nonzero value instead.
            m_HasHVRS = (nCap == 1);
        }

        private void GetColorDetectionCap()
        {
            int nCap = 0;
            GetSimpleCap(2158, ref nCap,
                "SET_QUAIL_bCOLORSWITCHING");
            m_ColorDetectionCap = (nCap == 1);
        }

        private void GetBackgroundSmoothingCap()
        {
            int nCap = 0;
            GetSimpleCap(2159, ref nCap,
                "SET_QUAIL_bCOLORSATURATION");
            m_BackgroundSmoothingCap = (nCap == 1);
        }

        private void GetRotationCap()
        {
            int nCap = 0;
            GetSimpleCap(2212, ref nCap,
                "GET_QUAIL_bHWROTATIONCAPABLE");
            m_RotationCap = (nCap == 1);
        }

        private void GetHasBlackBackgroundCap()
        {
            // GetSimpleCap overwrites nCap with 0 on a failing status, so a failed read makes
            // HasBlackBackground false despite the initial 1.
            int nCap = 1;
            GetSimpleCap(2154, ref nCap, Resources.ScannerCapabilities_BlackBackgroundError);
            // 0 = Flatbed, 
            // 1 = continuous feed Black background 36"", 
            // 2 = single feed, 3 = continuous white background 50"", 
            // 4 = continuous white background 36""
            m_HasBlackBackground = (nCap != 0);
            return;
        }

        private void GetImprinterAvailCap()
        {
            int nCap = 0;
            // This uses the non-throwing int overload, so a failing status just reads as 0 and
            // leaves the imprinter unavailable.
            GetSimpleCap(2401, ref nCap,
                "KPM_SET_bAUTOEAENDORSE");
            m_ImprinterAvailCap = (nCap == 1);
        }

        private void GetImprinterPrefixMaxLengthCap()
        {
            // When no imprinter is available, the previous value is kept. GetSimpleCapMax throws
            // ToolkitException on a failing status, which ends getCaps.
            if (m_ImprinterAvailCap)
            {
                int nCap = 0;
                GetSimpleCapMax(2409, ref nCap,
                    "KPM_SET_dwAUTOEATEXTLENGTH");

                m_ImprinterPrefixMaxLengthCap = nCap;
            }
        }

        private void GetImprinterCounterLengthRCap()
        {
            // The same setting is queried twice, once for its minimum and once for its maximum. If
            // either call throws, the range keeps its earlier value.
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2413, ref nMinCap,
                    "KPM_SET_dwCOUNTERSTARTNUMDIGIT");
                int nMaxCap = 0;
                GetSimpleCapMax(2413, ref nMaxCap,
                    "KPM_SET_dwCOUNTERSTARTNUMDIGIT");

                m_ImprinterCounterLengthRCap = new Range(nMinCap, nMaxCap);
            }
        }

        private void GetImprinterCounterStartRCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2412, ref nMinCap,
                    "KPM_SET_lCOUNTERSTARTNUMBER");
                int nMaxCap = 0;
                GetSimpleCapMax(2412, ref nMaxCap,
                    "KPM_SET_lCOUNTERSTARTNUMBER");

                m_ImprinterCounterStartRCap = new Range(nMinCap, nMaxCap);
            }
        }

        private void GetImprinterCounterStepCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2414, ref nMinCap,
                    "KPM_SET_lCOUNTERINCVALUE");
                int nMaxCap = 0;
                GetSimpleCapMax(2414, ref nMaxCap,
                    "KPM_SET_lCOUNTERINCVALUE");

                m_ImprinterCounterStepCap = new Range(nMinCap, nMaxCap);
            }
        }

        private void GetImprinterLeftOffsetRCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2404, ref nMinCap,
                    "KPM_SET_dwAUTOEATEXTOFFSETLEFT");
                int nMaxCap = 0;
                GetSimpleCapMax(2404, ref nMaxCap,
                    "KPM_SET_dwAUTOEATEXTOFFSETLEFT");

                m_ImprinterLeftOffsetRCap = new Range(nMinCap, nMaxCap);
            }
        }

        private void GetImprinterTopOffsetRCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2403, ref nMinCap,
                    "KPM_SET_dwAUTOEATEXTOFFSETTOP");
                int nMaxCap = 0;
                GetSimpleCapMax(2403, ref nMaxCap,
                    "KPM_SET_dwAUTOEATEXTOFFSETTOP");

                m_ImprinterTopOffsetRCap = new Range(nMinCap, nMaxCap);
            }
        }

        private void GetImprinterFontSizeRCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nMinCap = 0;
                GetSimpleCapMin(2405, ref nMinCap,
                    "KPM_SET_dwAUTOEAFONTTYPE");
                int nMaxCap = 0;
                GetSimpleCapMax(2405, ref nMaxCap,
                    "KPM_SET_dwAUTOEAFONTTYPE");

                // Every integer from the minimum to the maximum inclusive is cast to FontSize. A
                // minimum of 0 and maximum of 2 gives three entries, and a minimum above the
                // maximum leaves the list empty.
                m_ImprinterFontSizeRCap.Clear();
                for (int i = nMinCap; i <= nMaxCap; ++i)
                    m_ImprinterFontSizeRCap.Add((FontSize)i);
            }
        }

        private void GetImprinterTextOrientationRCap()
        {
            if (m_ImprinterAvailCap)
            {
                int nCap = 0;
                GetSimpleCap(2406, ref nCap,
                    "KPM_SET_dwfAUTOEAFONTORIENT");
                m_ImprinterTextOrientationRCap.Clear();

                // Each TextOrientationIA member sharing a bit with the returned mask is added.
                Array values = Enum.GetValues(typeof(TextOrientationIA));
                foreach (TextOrientationIA toi in values)
                    if ((nCap & (int)toi) > 0)
                        m_ImprinterTextOrientationRCap.Add(toi);
            }
        }

        private void GetLongPaperCap()
        {
            int nCap = 0;
            GetSimpleCap(55, ref nCap, "KPM_SET_bCONTINUOUS");
            // Any nonzero value counts as supported here, unlike the == 1 tests used for the other
            // device flags.
            m_LongPaperCap = (nCap != 0);
        }

        private void GetSimpleCap(int nSetting, ref int nValue,
            string strSettingName)
        {
            // A nonzero status is turned into 0 rather than an error. Callers decode 0 as no bits,
            // so an unsupported setting becomes an empty list or a false flag.
            int nStatus = KPM.KPM_CallProcessProc(m_SourceKPM,
                4107,
                nSetting, -1,
                ref nValue, 4);
            if (nStatus != 0) nValue = 0; // "not supported" value supplied by the driver  
        }

        private void GetSimpleCap(int nSetting, ref StringBuilder strValue,
            string strSettingName)
        {
            int nStatus = KPM.KPM_CallProcessProc(m_SourceKPM,
                4107,
                nSetting, -1,
                strValue, strValue.Capacity);

            // Unlike the int overload, this string variant throws ToolkitException with the
            // setting name on a nonzero status.
            if (nStatus != 0)
                throw new ToolkitException(this, null,
                    Resources.GetCapabilityStatusException, strSettingName);
        }

        private void GetSimpleCapMin(int nSetting, ref int nValue,
            string strSettingName)
        {
            // This differs from the int GetSimpleCap only in its fourth argument and in throwing
            // ToolkitException, instead of zeroing, on a nonzero status. GetSimpleCapMax below
            // follows the same pattern with its own argument.
            int nStatus = KPM.KPM_CallProcessProc(m_SourceKPM,
                4107,
                nSetting, -3,
                ref nValue, 4);

            if (nStatus != 0)
                throw new ToolkitException(this, null,
                    Resources.GetCapabilityStatusException, strSettingName);
        }

        private void GetSimpleCapMax(int nSetting, ref int nValue,
            string strSettingName)
        {
            int nStatus = KPM.KPM_CallProcessProc(m_SourceKPM,
                4107,
                nSetting, -4,
                ref nValue, 4);

            if (nStatus != 0)
                throw new ToolkitException(this, null,
                    Resources.GetCapabilityStatusException, strSettingName);
        }

        private static bool IsBitOn(int nBit, int nValue)
        {
            // True only when every bit of nBit is set in nValue. For example, IsBitOn(4, 5) is
            // true and IsBitOn(4, 3) is false, and a multi-bit nBit needs all of its bits.
            return (nValue & nBit) == nBit;
        }

        #endregion

        #region ISerialize Members
        public int ClassVersion
        {
            get
            {
                // Deserialize uses this number to decide which keys exist: versions below 2 lack
                // HasBlackBackground and ScannerName, version 3 used an older key name for the
                // configure flag, and imprinter data appears from version 5.
                return 5;
            }
        }

        public void Serialize(Serializer serializer)
        {
            // Each value is written under a named key that Deserialize must read back with the
            // same name and type. The scanner multifeed list is stored as
            // "ScannerMultiFeedActions", not under its property name. The source, the KPM handle
            // and the five imprinter Range fields are not written.
            serializer.WriteList("AutoCropFailedActions", m_AutoCropFailedActions);
            serializer.WriteList("AutoDeskewFailedActions", m_AutoDeskewFailedActions);
            serializer.Write("BackgroundSmoothingCap", m_BackgroundSmoothingCap);
            serializer.WriteList("BWColorDropoutCaps", m_BWColorDropoutCaps);
            serializer.WriteList("ColorModeCaps", m_ColorModeCaps);
            serializer.Write("ColorDetectionCap", m_ColorDetectionCap);
            serializer.WriteList("ColorDPICaps", m_ColorDPICaps);
            serializer.WriteList("ColorSamplingCaps", m_ColorSamplingCaps);
            serializer.Write("ContinuousPaperCap", m_ContinuousPaperCap);
            serializer.WriteList("CoverOpenActions", m_CoverOpenActions);
            serializer.Write("DriverDialogCap", m_DriverDialogCap);
            serializer.Write("EndorserCountLengthCap", m_EndorserCountLengthCap);
            serializer.WriteList("FeederCaps", m_FeederCaps);
            serializer.WriteList("FeederModeCaps", m_FeederModeCaps);
            serializer.WriteList("FeederSensitivityCaps", m_FeederSensitivityCaps);
            serializer.WriteList("FeederSpeedCaps", m_FeederSpeedCaps);
            serializer.WriteList("GrayColorDropoutCaps", m_GrayColorDropoutCaps);
            serializer.Write("HasBlackBackground", m_HasBlackBackground);
            serializer.Write("HasHVRS", m_HasHVRS);
            serializer.Write("JPEGCap", m_JPEGCap);
            serializer.Write("LongPaperCap", m_LongPaperCap);
            serializer.WriteList("MasterImageColorModeCaps", m_MasterImageColorModeCaps);
            serializer.WriteList("MultiFeedActions", m_MultiFeedActions);
            serializer.Write("MultiFeedDetectCap", m_MultiFeedDetectCap);
            serializer.Write("MultiFeedDetectConfigureCap", m_MultiFeedDetectConfigureCap);
            serializer.WriteList("NonColorDPICaps", m_NonColorDPICaps);
            serializer.WriteList("OutOfPaperActions", m_OutOfPaperActions);
            serializer.WriteList("PaperJamActions", m_PaperJamActions);
            serializer.WriteList("PaperOrientationCaps", m_PaperOrientationCaps);
            serializer.WriteList("PaperSizeCaps", m_PaperSizeCaps);
            serializer.WriteList("PaperSizeLandscapeCaps", m_PaperSizeLandscapeCaps);
            serializer.WriteList("SaveMasterImageCaps", m_SaveMasterImageCaps);
            serializer.WriteList("ScannerMultiFeedActions", m_ScannerMultiFeedActionCaps);
            serializer.Write("ScannerName", m_ScannerName);
            serializer.WriteList("SidesCaps", m_SidesCaps);
            serializer.Write("RotationCap", m_RotationCap);
            serializer.Write("ImprinterAvailCap", m_ImprinterAvailCap);
            serializer.Write("ImprinterPrefixMaxLengthCap", m_ImprinterPrefixMaxLengthCap);
            serializer.WriteList("ImprinterFontSizeRCap", m_ImprinterFontSizeRCap);
            serializer.WriteList("ImprinterTextOrientationRCap", m_ImprinterTextOrientationRCap);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // Each list field is replaced by the list read from storage, not filled in place, so
            // lists fetched earlier through the properties no longer belong to this object.
            m_AutoCropFailedActions = deserializer.ReadList<ErrorAction>("AutoCropFailedActions");
            m_AutoDeskewFailedActions = deserializer.ReadList<ErrorAction>("AutoDeskewFailedActions");
            m_BackgroundSmoothingCap = deserializer.Read<bool>("BackgroundSmoothingCap");
            m_BWColorDropoutCaps = deserializer.ReadList<ColorDropout>("BWColorDropoutCaps");
            m_ColorModeCaps = deserializer.ReadList<ColorMode>("ColorModeCaps");
            m_ColorDetectionCap = deserializer.Read<bool>("ColorDetectionCap");
            m_ColorDPICaps = deserializer.ReadList<int>("ColorDPICaps");
            m_ColorSamplingCaps = deserializer.ReadList<ColorSampling>("ColorSamplingCaps");
            m_ContinuousPaperCap = deserializer.Read<bool>("ContinuousPaperCap");
            m_CoverOpenActions = deserializer.ReadList<ErrorAction>("CoverOpenActions");
            m_DriverDialogCap = deserializer.Read<bool>("DriverDialogCap");
            m_EndorserCountLengthCap = deserializer.Read<int>("EndorserCountLengthCap");
            m_FeederCaps = deserializer.ReadList<Feeder>("FeederCaps");
            m_FeederModeCaps = deserializer.ReadList<FeederMode>("FeederModeCaps");
            m_FeederSensitivityCaps = deserializer.ReadList<MultiFeedSensitivity>("FeederSensitivityCaps");
            m_FeederSpeedCaps = deserializer.ReadList<FeederSpeed>("FeederSpeedCaps");
            m_GrayColorDropoutCaps = deserializer.ReadList<ColorDropout>("GrayColorDropoutCaps");
            // Data written before version 2 has no such key, so true is assumed here, matching
            // SetDefaults, and ScannerName below becomes empty.
            m_HasBlackBackground = classVersion >= 2 ? deserializer.Read<bool>("HasBlackBackground") : true;
            m_HasHVRS = deserializer.Read<bool>("HasHVRS");
            m_JPEGCap = deserializer.Read<bool>("JPEGCap");
            m_LongPaperCap = deserializer.Read<bool>("LongPaperCap");
            m_MasterImageColorModeCaps = deserializer.ReadList<ColorMode>("MasterImageColorModeCaps");
            m_MultiFeedActions = deserializer.ReadList<ErrorAction>("MultiFeedActions");
            m_MultiFeedDetectCap = deserializer.Read<bool>("MultiFeedDetectCap");
            // Version 4 and later use the current key, version 3 stored the value under the older
            // name, and anything earlier has no configuration flag, so false is used.
            if (classVersion >= 4)
                m_MultiFeedDetectConfigureCap = deserializer.Read<bool>("MultiFeedDetectConfigureCap");
            else if (classVersion == 3)
                m_MultiFeedDetectConfigureCap = deserializer.Read<bool>("MultiFeedDetectHVRSConfigureCap");
            else m_MultiFeedDetectConfigureCap = false;
            m_NonColorDPICaps = deserializer.ReadList<int>("NonColorDPICaps");
            m_OutOfPaperActions = deserializer.ReadList<ErrorAction>("OutOfPaperActions");
            m_PaperJamActions = deserializer.ReadList<ErrorAction>("PaperJamActions");
            m_PaperOrientationCaps = deserializer.ReadList<PaperOrientation>("PaperOrientationCaps");
            m_PaperSizeCaps = deserializer.ReadList<PaperSize>("PaperSizeCaps");
            m_PaperSizeLandscapeCaps = deserializer.ReadList<PaperSizePlusLandscape>("PaperSizeLandscapeCaps");
            m_SaveMasterImageCaps = deserializer.ReadList<SaveMasterImage>("SaveMasterImageCaps");
            m_ScannerMultiFeedActionCaps = deserializer.ReadList<ScannerMultiFeedAction>("ScannerMultiFeedActions");
            m_ScannerName = classVersion >= 2 ? deserializer.Read<string>("ScannerName") : String.Empty;
            m_SidesCaps = deserializer.ReadList<Sides>("SidesCaps");
            m_RotationCap = deserializer.Read<bool>("RotationCap");
            // Imprinter data only exists from version 5. For older data these four fields keep
            // whatever the constructor's SetDefaults left.
            if (classVersion >= 5)
            {
                m_ImprinterAvailCap = deserializer.Read<bool>("ImprinterAvailCap");
                m_ImprinterPrefixMaxLengthCap = deserializer.Read<int>("ImprinterPrefixMaxLengthCap");
                m_ImprinterFontSizeRCap = deserializer.ReadList<FontSize>("ImprinterFontSizeRCap");
                m_ImprinterTextOrientationRCap = deserializer.ReadList<TextOrientationIA>("ImprinterTextOrientationRCap");
            }
        }

        #endregion
    }
}
