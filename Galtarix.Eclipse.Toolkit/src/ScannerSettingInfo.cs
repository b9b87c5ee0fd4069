/*
 * Builds one shared table that describes each named scanner setting: its data type, category,
 * default value, optional allowed range and optional capability property name. The table is filled
 * once, when the static Dictionary field is initialized, by calling AddSettingInfo for each
 * setting, and Get looks entries up by that name. Each entry keeps accessors built from a property
 * name, so GetValue and SetValue work on the ScannerSettings property named like the setting.
 * GetCapabilities reads the named ScannerCapabilities property when one is registered. The
 * PaperSize default is replaced after registration, based on the current region.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using System.Globalization;

namespace Galtarix.Eclipse.Toolkit
{
    public class ScannerSettingInfo
    {
        /// <summary>
        /// Filled by CreateSettingsDictionary during static initialization, so every registered
        /// entry exists before Get or any other use of this field.
        /// </summary>
        public static ScannerSettingInfoDictionary Dictionary = CreateSettingsDictionary();

        public Type DataType;
        public ScannerSettingCategory SettingCategory;
        public string SettingName;
        public object DefaultValue;
        /// <summary>
        /// Null means no range is recorded. For example, ColorCompressQuality is limited to 0
        /// through 100, while ColorDPI has no range here.
        /// </summary>
        public Range? SettingRange;
        /// <summary>
        /// Name of the matching ScannerCapabilities property, or null when the setting has none. In
        /// that case CapsAccessor is never created.
        /// </summary>
        public string CapsName;

        /// <summary>
        /// Built for the ScannerSettings property whose name equals SettingName, so each key in the
        /// table must also be a property name there.
        /// </summary>
        public PropertyAccessor PropertyAccessor;
        public PropertyAccessor CapsAccessor;

        /// <summary>
        /// The value comes back as object, so callers use DataType to know what to cast it to.
        /// </summary>
        public object GetValue(ScannerSettings settings)
        {
            return PropertyAccessor.Get(settings);
        }

        /// <summary>
        /// The value goes straight to the accessor. Nothing here checks it against DataType or
        /// SettingRange.
        /// </summary>
        public void SetValue(ScannerSettings settings, object value)
        {
            PropertyAccessor.Set(settings, value);
        }

        /// <summary>
        /// Settings registered without a caps name, such as AnnotateEnable or VrsProcessing, return
        /// null here instead of reading ScannerCapabilities.
        /// </summary>
        public object GetCapabilities(ScannerCapabilities capabilities)
        {
            if(CapsAccessor != null)
            {
                return CapsAccessor.Get(capabilities);
            }

            return null;
        }

        /// <summary>
        /// The new entry is returned so the caller can adjust its fields after it is registered, as
        /// CreateSettingsDictionary does for PaperSize.
        /// </summary>
        public static ScannerSettingInfo AddSettingInfo(
            ScannerSettingInfoDictionary settingsDictionary, 
            string settingName, 
            ScannerSettingCategory settingCategory, 
            Type dataType,
            object defaultValue,
            Range? settingRange,
            string capsName)
        {
            ScannerSettingInfo result = new ScannerSettingInfo();

            result.SettingName = settingName;
            result.SettingCategory = settingCategory;
            result.DataType = dataType;
            result.DefaultValue = defaultValue;
            result.SettingRange = settingRange;
            result.CapsName = capsName;

            // Both accessors are built before the entry is added to the table. If building one
            // throws, nothing is registered.
            result.PropertyAccessor = new PropertyAccessor(typeof(ScannerSettings), settingName);

            // The caps accessor is created only when a capability property name is given. This is
            // what makes GetCapabilities return null otherwise.
            if(capsName != null)
            {
                result.CapsAccessor = new PropertyAccessor(typeof(ScannerCapabilities), capsName);
            }
            
            // The entry is added only after all its fields and accessors are set, so lookups
            // through the table never see a half-built entry.
            settingsDictionary.Add(settingName, result);

            return result;
        }

        /// <summary>
        /// The name is the key passed to AddSettingInfo, which is also the ScannerSettings property
        /// name, for example "PaperSize".
        /// </summary>
        public static ScannerSettingInfo Get(string settingName)
        {
            return Dictionary[settingName];
        }

        private static ScannerSettingInfoDictionary CreateSettingsDictionary()
        {
            ScannerSettingInfoDictionary dict = new ScannerSettingInfoDictionary();
            // Holds the PaperSize entry so its default can be replaced after registration.
            ScannerSettingInfo defSize = null;

            AddSettingInfo(dict, "AnnotateEnable", ScannerSettingCategory.Endorsing, typeof(bool), false, null, null);
            AddSettingInfo(dict, "AutoCropFailedAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.None, null, "AutoCropFailedActions");
            AddSettingInfo(dict, "AutoDeskewFailedAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.None, null, "AutoDeskewFailedActions");
            AddSettingInfo(dict, "BarEnable", ScannerSettingCategory.None, typeof(bool), false, null, null);
            AddSettingInfo(dict, "BarcodeType", ScannerSettingCategory.None, typeof(BarcodeTypeFlags), BarcodeTypeFlags.None, null, null);
            AddSettingInfo(dict, "BWColorDropout", ScannerSettingCategory.None, typeof(ColorDropout), ColorDropout.None, null, "BWColorDropoutCaps");
            // The two compression quality settings, color here and gray below, both use the range
            // 0 through 100 with a default of 85.
            AddSettingInfo(dict, "ColorCompressQuality", ScannerSettingCategory.None, typeof(int), 85, new Range(0, 100), null);
            AddSettingInfo(dict, "ColorDPI", ScannerSettingCategory.None, typeof(int), 200, null, "ColorDPICaps");
            AddSettingInfo(dict, "ColorSampling", ScannerSettingCategory.None, typeof(ColorSampling), ColorSampling.MPEG_2, null, "ColorSamplingCaps");
            AddSettingInfo(dict, "ContinuousPaper", ScannerSettingCategory.None, typeof(bool), false, null, "ContinuousPaperCap");
            AddSettingInfo(dict, "CoverOpenAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.AutoResolve, null, "CoverOpenActions");
            AddSettingInfo(dict, "DriverDialog", ScannerSettingCategory.None, typeof(bool), false, null, "DriverDialogCap");
            AddSettingInfo(dict, "DriverSettings", ScannerSettingCategory.None, typeof(string), "", null, null);
            AddSettingInfo(dict, "EndorserCounterLength", ScannerSettingCategory.Endorsing, typeof(int), 5, null, "EndorserCountLengthCap");
            AddSettingInfo(dict, "EndorserCounterStep", ScannerSettingCategory.Endorsing, typeof(int), 1, new Range(1, 2), null);
            AddSettingInfo(dict, "EndorserPrefix", ScannerSettingCategory.None, typeof(string), string.Empty, null, null);
            AddSettingInfo(dict, "EndorserStartNumber", ScannerSettingCategory.Endorsing, typeof(int), 1, null, null);
            AddSettingInfo(dict, "ImprinterEnable", ScannerSettingCategory.Endorsing, typeof(bool), false, null, "ImprinterAvailCap");
            // The counter length is limited to 1 through 9 digits, and the start range on the next
            // line ends at 999999999, the largest nine-digit number.
            AddSettingInfo(dict, "ImprinterCounterLengthR", ScannerSettingCategory.Endorsing, typeof(int), 5, new Range(1, 9), "ImprinterCounterLengthRCap");
            AddSettingInfo(dict, "ImprinterCounterStartR", ScannerSettingCategory.Endorsing, typeof(int), 0, new Range(0, 999999999), "ImprinterCounterStartRCap");
            AddSettingInfo(dict, "ImprinterCounterStep", ScannerSettingCategory.Endorsing, typeof(int), 1, new Range(1, 2), "ImprinterCounterStepCap");
            AddSettingInfo(dict, "ImprinterFontSizeR", ScannerSettingCategory.Endorsing, typeof(FontSize), FontSize.Small, null, "ImprinterFontSizeRCap");
            AddSettingInfo(dict, "ImprinterLeftOffsetR", ScannerSettingCategory.Endorsing, typeof(int), 0, new Range(0, 1169), "ImprinterLeftOffsetRCap");
            // The default prefix comes from the assembly's resources, not from a literal like the
            // other string defaults.
            AddSettingInfo(dict, "ImprinterPrefix", ScannerSettingCategory.Endorsing, typeof(string), Galtarix.Eclipse.Toolkit.Resources.Galtarix, null, null);
            AddSettingInfo(dict, "ImprinterPrefixMaxLength", ScannerSettingCategory.Endorsing, typeof(int), 0, null, "ImprinterPrefixMaxLengthCap");
            AddSettingInfo(dict, "ImprinterTextOrientationR", ScannerSettingCategory.Endorsing, typeof(TextOrientationIA), TextOrientationIA.Vertical_Right, null, "ImprinterTextOrientationRCap");
            AddSettingInfo(dict, "ImprinterTopOffsetR", ScannerSettingCategory.Endorsing, typeof(int), 0, new Range(0, 1654), "ImprinterTopOffsetRCap");
            AddSettingInfo(dict, "Feeder", ScannerSettingCategory.None, typeof(Feeder), Feeder.ADF, null, "FeederCaps");
            AddSettingInfo(dict, "FeederMode", ScannerSettingCategory.None, typeof(FeederMode), FeederMode.UseAppScanButton, null, "FeederModeCaps");
            AddSettingInfo(dict, "FeederSpeed", ScannerSettingCategory.None, typeof(FeederSpeed), FeederSpeed.Fast, null, "FeederSpeedCaps");
            AddSettingInfo(dict, "GrayColorDropout", ScannerSettingCategory.None, typeof(ColorDropout), ColorDropout.None, null, "GrayColorDropoutCaps");
            AddSettingInfo(dict, "GrayCompressionQuality", ScannerSettingCategory.None, typeof(int), 85, new Range(0, 100), null);            
            AddSettingInfo(dict, "JPEGCompression", ScannerSettingCategory.None, typeof(bool), true, null, "JPEGCap");
            AddSettingInfo(dict, "LongPaper", ScannerSettingCategory.None, typeof(bool), false, null, "LongPaperCap");
            AddSettingInfo(dict, "MasterImageColorMode", ScannerSettingCategory.None, typeof(ColorMode), ColorMode.Grayscale, null, "MasterImageColorModeCaps");
            AddSettingInfo(dict, "MultiFeedAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.AutoResolve, null, "MultiFeedActions");
            // MultiFeedActionE uses the same capability property as MultiFeedAction, so both
            // report the same set of supported actions.
            AddSettingInfo(dict, "MultiFeedActionE", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.AutoResolve, null, "MultiFeedActions");
            AddSettingInfo(dict, "MultiFeedDetect", ScannerSettingCategory.None, typeof(bool), false, null, "MultiFeedDetectConfigureCap");
            AddSettingInfo(dict, "MultiFeedSensitivity", ScannerSettingCategory.None, typeof(MultiFeedSensitivity), MultiFeedSensitivity.None, null, "FeederSensitivityCaps");
            AddSettingInfo(dict, "NonColorDPI", ScannerSettingCategory.None, typeof(int), 200, null, "NonColorDPICaps");
            AddSettingInfo(dict, "OutOfPaperAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.AutoResolve, null, "OutOfPaperActions");
            AddSettingInfo(dict, "OutputColorMode", ScannerSettingCategory.None, typeof(ColorMode), ColorMode.BW, null, "ColorModeCaps");
            AddSettingInfo(dict, "PatchEnable", ScannerSettingCategory.None, typeof(bool), false, null, null);
            AddSettingInfo(dict, "PaperJamAction", ScannerSettingCategory.None, typeof(ErrorAction), ErrorAction.AutoResolve, null, "PaperJamActions");
            AddSettingInfo(dict, "PaperOrientation", ScannerSettingCategory.None, typeof(PaperOrientation), PaperOrientation.Portrait, null, "PaperOrientationCaps");
            // Letter is only a placeholder. The next line overwrites DefaultValue on the returned
            // entry.
            defSize = AddSettingInfo(dict, "PaperSize", ScannerSettingCategory.None, typeof(PaperSize), PaperSize.Letter, null, "PaperSizeCaps");
            // This is evaluated once, during static initialization. A region of "US" gives Letter
            // and any other region, such as "DE", gives A4. A later change of the current region
            // does not update it.
            defSize.DefaultValue = (RegionInfo.CurrentRegion.TwoLetterISORegionName == "US") ? PaperSize.Letter : PaperSize.A4;
            AddSettingInfo(dict, "SaveMasterImage", ScannerSettingCategory.None, typeof(SaveMasterImage), SaveMasterImage.Never, null, "SaveMasterImageCaps");
            AddSettingInfo(dict, "ScannerMultiFeedAction", ScannerSettingCategory.None, typeof(ScannerMultiFeedAction), ScannerMultiFeedAction.None, null, "ScannerMultiFeedActionCaps");
            AddSettingInfo(dict, "Sides", ScannerSettingCategory.None, typeof(Sides), Sides.Duplex, null, "SidesCaps");

            // This entry has no range and no capability property, so its default of true is the
            // only constraint recorded for it.
            AddSettingInfo(dict, "VrsProcessing", ScannerSettingCategory.None, typeof(bool), true, null, null);

            return dict;
        }
    }
}
