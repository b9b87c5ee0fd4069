
/*
 * Exposes the scan settings to callers: enabling and showing the manager, keeping the rescan
 * settings in step with the main scanner settings, listing scanner names, finding a controller by
 * ScanSettingsID, and turning setting IDs and values into display text.
 * ScannerSettingsManager_ChangePropagated copies the whole state of ScannerSettingsManager into
 * RescanScannerSettingsManager. It keeps the rescan feeder the user chose, then fits the rescan
 * settings to the current scanner's capabilities. GetSettingsName maps an ID to a localized label
 * and gives an empty string for IDs that are not shown in the UI. GetValueText turns raw values
 * into text: booleans become On/Off, ints become digits, and enum values are named by the matching
 * DiscreteSetting controller, with a generic enum string as the fallback. GetCustomizeValueText
 * gives fixed labels for known enum values, whichever setting holds them.
 */
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// This class manages all the settings that are associated with a scanner.  It will own controllers for
    /// each setting.
    /// </summary>
    public partial class EScanSettingsManager : ControllerGroupManager, IUndoableManager
    {
        /// <summary>
        /// Sets the enabled flag and the message shown while disabled as one pair. A caller that
        /// enables should pass whatever message it wants kept, because the message is always
        /// overwritten.
        /// </summary>
        public void SetEnable(bool bEnable, string strDisabledMessage)
        {
            // Both assignments go through a single Transaction delegate, so the flag and its
            // message are changed together as one unit rather than as two separate changes.
            Transaction(delegate
                        {
                            Enabled = bEnable;
                            DisabledMessage = strDisabledMessage;
                        });
        }

        public void SetVisible(bool bVisible)
        {
            // Visibility is held in a setting object and is changed through its Value, unlike
            // Enabled, which is assigned directly.
            Visible.Value = bVisible;
        }

        /// <summary>
        /// Handles a change propagated from ScannerSettingsManager. The order matters: save the
        /// rescan feeder, copy the main state over, restore the feeder, and only then customize for
        /// the scanner.
        /// </summary>
        private void ScannerSettingsManager_ChangePropagated(object sender, ChangedEventArgs e)
        {
            ScannerSetting.Feeder ssFeeder = RescanFeeder.Value; // save rescan feeder because it will be set in CheckState()

            // Assigning State overwrites every rescan setting with the main settings, including
            // the rescan feeder, which is why it was read just above.
            RescanScannerSettingsManager.State = ScannerSettingsManager.State;

            RescanFeeder.Value = ssFeeder; // restore previous rescan setting that was just lost on state set

            // Customizing comes last so that the capability limits are applied to the copied state
            // and to the restored feeder value.
            RescanScannerSettingsManager.CustomizeSettingsForScanner(ScannerCapabilities);
        }

        public List<String> ScannerNameList
        {
            get
            {
                // Read from the stored profile on each get, with no caching here, so every access
                // can return a fresh list.
                List<String> strList = Storage.GetProfile().GetScannerNames();

                return strList;
            }
        }

        /// <summary>
        /// Forwards to the scan manager's log so that this partial class logs through the same
        /// instance.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.LogManager LogManager => EclipseScanManager.LogManager;

        /// <summary>
        /// The name comes from the capabilities held by ScannerSettingsManager, so it follows
        /// whichever scanner those settings are currently customized for.
        /// </summary>
        public String CurrentScannerName => ScannerSettingsManager.ScannerCapabilities.ScannerName;

        public String ReservedScannerName
        {
            get
            {
                // An empty string stands for "no reserved source", so callers can compare names
                // without first checking for null.
                return (ReservedScannerSource == null) ? String.Empty : ReservedScannerSource.ScannerInfo.ScannerName;
            }
        }
        
        public Controller GetController(ScanSettingsID scanSettingsID)
        {
            // The lookup goes straight to Accessor's indexer with no check of its own. An ID that
            // has no controller behaves however that indexer behaves.
            Controller controller = Accessor[scanSettingsID];
            return controller;
        }

        /// <summary>
        /// A fixed label for the effective raw image color mode, which has no ScanSettingsID case
        /// in GetSettingsName below.
        /// </summary>
        public static string EffectiveRawImageColorModeSettingsName => Resources.SettingsName_EffectiveRawImage;

        /// <summary>
        /// Maps a setting ID to its display label. Several IDs share a label; for example, Sides
        /// and SidesADF both give SettingsName_Sides. Internal-only IDs and any ID that is not
        /// listed both give an empty string, so callers cannot tell the two apart.
        /// </summary>
        public static String GetSettingsName(ScanSettingsID scanSettingsID)
        {
            switch (scanSettingsID)
            {
                // discrete
                case ScanSettingsID.Feeder:                      return Resources.SettingsName_Feeder;

                case ScanSettingsID.PaperOrientation:            return Resources.SettingsName_PaperOrientation;
                case ScanSettingsID.PaperSize:                   return Resources.SettingsName_PaperSize;
                case ScanSettingsID.ActiveDPI:                   return Resources.SettingsName_DPI;
                case ScanSettingsID.Sides:                       return Resources.SettingsName_Sides;
                // The ADF variant shows the same "Sides" label as the general one.
                case ScanSettingsID.SidesADF:                    return Resources.SettingsName_Sides;
                case ScanSettingsID.OutputColorMode:             return Resources.SettingsName_OutputColor;

                case ScanSettingsID.MultiFeedSensitivityRange:   return Resources.SettingsName_MultifeedSensitivity;
                case ScanSettingsID.FeederSpeed:                 return Resources.SettingsName_FeederSpeed;
                case ScanSettingsID.MultiFeedDetect:             return Resources.SettingsName_MultifeedDetect;
                case ScanSettingsID.MultiFeedAction:             return Resources.SettingsName_MultifeedAction;

                case ScanSettingsID.BWColorDropout:              return Resources.SettingsName_BWColorDropout;
                case ScanSettingsID.GrayColorDropout:            return Resources.SettingsName_GrayColorDropout;
                case ScanSettingsID.SaveMasterImage:             return Resources.SettingsName_RawImageSaveMode;
                case ScanSettingsID.MasterImageColorMode:        return Resources.SettingsName_RawImageColorMode;

                case ScanSettingsID.ECoverOpenAutoResolve:       return Resources.SettingsName_CoverOpenAction;
                case ScanSettingsID.EOutOfPaperAutoResolve:      return Resources.SettingsName_OutOfPaperAction;
                case ScanSettingsID.EPaperJamAutoResolve:        return Resources.SettingsName_PaperJamAction;
                // EMultiFeedAutoResolve and MultiFeedAction return the same multifeed action
                // label.
                case ScanSettingsID.EMultiFeedAutoResolve:       return Resources.SettingsName_MultifeedAction;

                // The only case whose name is read at runtime from a controller rather than from a
                // resource. Because the method is static, it goes through
                // EclipseScanManager.Instance. That instance and its settings manager must
                // therefore exist before this ID is named.
                case ScanSettingsID.DisplayDriverDialog:         return EclipseScanManager.Instance.EScanSettingsManager.GetController(scanSettingsID).Name;

                // toggle
                case ScanSettingsID.RescanFeeder:                return Resources.SettingsName_RescanSettingsFeeder;

                case ScanSettingsID.AutoDeskew:                  return Resources.SettingsName_Deskew;
                case ScanSettingsID.AutoCrop:                    return Resources.SettingsName_AutoCrop;
                case ScanSettingsID.DeskewContent:               return Resources.SettingsName_DeskewContent;
                case ScanSettingsID.DeskewEdges:                 return Resources.SettingsName_DeskewEdges;
                case ScanSettingsID.MergeSides:                  return Resources.SettingsName_MergeSides;
                case ScanSettingsID.EdgeFill:                    return Resources.SettingsName_EdgeFill;
                case ScanSettingsID.EdgeCleanup:                 return Resources.SettingsName_EdgeCleanup;
                case ScanSettingsID.FillHoles:                   return Resources.SettingsName_HolePunchRemoval;
                case ScanSettingsID.BlankPageDetection:          return Resources.SettingsName_BlankImageDetection;
                case ScanSettingsID.BlankPageContentSensitivity: return Resources.SettingsName_BlankImageContentSensitivity;
                case ScanSettingsID.BlankPageIgnoreHoles:        return Resources.SettingsName_BlankImageIgnoreHoles;
                case ScanSettingsID.AutoOrientation:             return Resources.SettingsName_AutoRotate;
                case ScanSettingsID.RotateFront:                 return Resources.SettingsName_RotateFront;
                case ScanSettingsID.RotateBack:                  return Resources.SettingsName_RotateBack;
                // The three fixed-rotation IDs return SettingsValue_ resources rather than
                // SettingsName_ ones, so their label reads as a rotation value.
                case ScanSettingsID.Rotate090:                   return Resources.SettingsValue_Rotate090;
                case ScanSettingsID.Rotate180:                   return Resources.SettingsValue_Rotate180;
                case ScanSettingsID.Rotate270:                   return Resources.SettingsValue_Rotate270;
                case ScanSettingsID.BrightnessOutput:            return Resources.SettingsName_Brightness;
                case ScanSettingsID.ContrastOutput:              return Resources.SettingsName_Contrast;
                case ScanSettingsID.GammaRaw:                    return Resources.SettingsName_Gamma;
                case ScanSettingsID.AutoBrightness:              return Resources.SettingsName_AutoBrightness;
                case ScanSettingsID.AdvancedClarity:             return Resources.SettingsName_AdvancedClarity;
                case ScanSettingsID.AdvancedClarityQuality:      return Resources.SettingsName_AdvancedClarityValue;
                case ScanSettingsID.LineWeight:                  return Resources.SettingsName_LineThickness;
                case ScanSettingsID.DespeckleSize:               return Resources.SettingsName_DespeckleSize;
                case ScanSettingsID.ColorDetect:
                // ColorDetect falls through to EColorDetect, so both show the same detect-color
                // label.
                case ScanSettingsID.EColorDetect:                return Resources.SettingsName_DetectColor;
                case ScanSettingsID.ColorDetectObject:           return Resources.SettingsName_DetectColorDetectSmallColorObjects;
                case ScanSettingsID.ColorDetectIgnoreBGColor:    return Resources.SettingsName_DetectColorIgnoreBackgroundColor;
                case ScanSettingsID.ColorDetectContentSensitivity:return Resources.SettingsName_ColorDetectContentSensitivity;
                case ScanSettingsID.ColorDetectObjectSensitivity:return Resources.SettingsName_ColorDetectSmallObjectSensitivity;
                case ScanSettingsID.BackgroundSmoothing:         return Resources.SettingsName_BackgroundSmoothing;
                case ScanSettingsID.BackgroundSmoothness:        return Resources.SettingsName_BackgroundSmoothingValue;
                case ScanSettingsID.SnapToWhite:                 return Resources.SettingsName_SnaptoWhite;
                case ScanSettingsID.BackgroundSmoothingColor:    return Resources.SettingsName_BackgroundSmoothingColor;
                case ScanSettingsID.PatchCodeReading:            return Resources.SettingsName_PatchcodeEnable;
                case ScanSettingsID.BarcodeReading:              return Resources.SettingsName_BarcodeEnable;
                case ScanSettingsID.BarcodeTypes:                return Resources.SettingsName_BarcodeTypes;
                case ScanSettingsID.BarcodeCheckSum:             return Resources.SettingsName_BarCodeChecksum;
                case ScanSettingsID.BarcodeMaxPerPage:           return Resources.SettingsName_BarcodeMaxPerPage;
                case ScanSettingsID.BarcodeMinLength:            return Resources.SettingsName_BarcodeMinLength;
                case ScanSettingsID.OriginalSettings:            return Resources.SettingsName_OriginalSettings;
                case ScanSettingsID.PatchCodeSearchDirections:   return Resources.SettingsName_PatchCodeSearchDirections;
                case ScanSettingsID.TargetPage:                  return Resources.SettingsName_TargetPage;
                case ScanSettingsID.UseHVRS:                     return Resources.SettingsName_UseHVRS;
                case ScanSettingsID.PageScanned:                 return Resources.SettingsName_PageScanned;
                case ScanSettingsID.AnalyzeColor:                return Resources.SettingsName_AnalyzeColor;
                case ScanSettingsID.IgnorePictures:              return Resources.SettingsName_IgnorePictures;
                case ScanSettingsID.DeleteBlankPage:             return Resources.SettingsName_DeleteBlankImages;
                case ScanSettingsID.LongPaper:                   return Resources.SettingsName_LongPaper;
                case ScanSettingsID.Halftone:                    return Resources.SettingsName_Halftone;
                case ScanSettingsID.HalftoneDensity:             return Resources.SettingsName_HalftoneDensity;
                // EOutputColorMode uses SettingsName_Output_color, a different resource from the
                // one used by OutputColorMode.
                case ScanSettingsID.EOutputColorMode:             return Resources.SettingsName_Output_color;

                // not a UI visible setting (used by SettingsDirector)
                case ScanSettingsID.CoverOpenAction:
                case ScanSettingsID.OutOfPaperAction:
                case ScanSettingsID.PaperJamAction:
                case ScanSettingsID.MultiFeedActionE:
                case ScanSettingsID.ColorDPI:
                case ScanSettingsID.NonColorDPI:
                case ScanSettingsID.DriverSettings:
                case ScanSettingsID.BrightnessBW:
                case ScanSettingsID.BrightnessGray:
                case ScanSettingsID.BrightnessColor:
                case ScanSettingsID.ContrastBW:
                case ScanSettingsID.ContrastGray:
                case ScanSettingsID.ContrastColor:
                case ScanSettingsID.GammaGray:
                case ScanSettingsID.GammaColor:
                case ScanSettingsID.ERawImageColorMode:
                case ScanSettingsID.BarcodeFormat:
                case ScanSettingsID.BarcodeMaxLength:
                case ScanSettingsID.DeleteSheetWithPatchCode:

                case ScanSettingsID.DocumentSeparationBarcodeTypeFlags:
                case ScanSettingsID.DocumentSeparationEnable:
                case ScanSettingsID.DocumentSeparationMode:
                case ScanSettingsID.DocumentSeparationSheetCount:
                case ScanSettingsID.DocumentSeparationBarcodeWhenValueChanges:
                case ScanSettingsID.FilterBarcodeTypeFlags:
                case ScanSettingsID.FolderScan_FolderPath:
                case ScanSettingsID.IndexFieldsBarcodeEnable:
                case ScanSettingsID.IndexFieldsBarcodeTypeFlags:
                case ScanSettingsID.IndexFieldsContainsBarcodes:
                case ScanSettingsID.PatchCodeType:
                   // Settings in this group are driven internally, so they get no label even
                   // though they are valid IDs.
                   return String.Empty;

                // Any ID added to the enum but not placed in this switch silently gets an empty
                // label.
                default:                                         return String.Empty;
            }
        }

        /// <summary>
        /// Turns a raw setting value into display text. The checks run in a fixed order: null gives
        /// an empty string, a bool gives On or Off, and a boxed int gives its digits. For example,
        /// true gives SettingsValue_On and 300 gives "300". Only other values reach the
        /// controller-based naming below.
        /// </summary>
        public String GetValueText(ScanSettingsID scanSettingsID, Object oValue)
        {
            if (oValue == null)
                return String.Empty;

            if (oValue is bool)
            {
                return ((bool)oValue) ? Resources.SettingsValue_On : Resources.SettingsValue_Off;
            }

            if (oValue is int)
            {
                return oValue.ToString();
            }

            String strFriendlyValue;
            // The controller lookup happens before the try, so only exceptions thrown inside the
            // switch can reach the KeyNotFoundException handler.
            Controller pController = GetController(scanSettingsID);
            ToolkitControllerType pType = GetControllerType(scanSettingsID);
            try
            {
                // Each case casts the controller to DiscreteSetting of the value's own type and
                // asks it for the value's name. If the cast type does not match the controller or
                // the value, the InvalidCastException is not caught here.
                switch (scanSettingsID)
                {
                    case ScanSettingsID.BWColorDropout: strFriendlyValue = ((DiscreteSetting<ScannerSetting.ColorDropout>)pController).ValueName((ScannerSetting.ColorDropout)oValue); break;
                    case ScanSettingsID.ActiveDPI: strFriendlyValue = ((DiscreteSetting<int>)pController).ValueName((Int32)oValue); break;
                    case ScanSettingsID.MasterImageColorMode: strFriendlyValue = ((DiscreteSetting<ColorMode>)pController).ValueName((ColorMode)oValue); break;
                    case ScanSettingsID.SaveMasterImage: strFriendlyValue = ((DiscreteSetting<ScannerSetting.SaveMasterImage>)pController).ValueName((ScannerSetting.SaveMasterImage)oValue); break;
                    case ScanSettingsID.Feeder: strFriendlyValue = ((DiscreteSetting<ScannerSetting.Feeder>)pController).ValueName((ScannerSetting.Feeder)oValue); break;  
                    // The rescan feeder is named through its own controller, so its value names
                    // can differ from those of the main Feeder controller.
                    case ScanSettingsID.RescanFeeder: strFriendlyValue = ((DiscreteSetting<ScannerSetting.Feeder>)pController).ValueName((ScannerSetting.Feeder)oValue); break;
                    case ScanSettingsID.FeederSpeed: strFriendlyValue = ((DiscreteSetting<ScannerSetting.FeederSpeed>)pController).ValueName((ScannerSetting.FeederSpeed)oValue); break;
                    case ScanSettingsID.GrayColorDropout: strFriendlyValue = ((DiscreteSetting<ScannerSetting.ColorDropout>)pController).ValueName((ScannerSetting.ColorDropout)oValue); break;
                    case ScanSettingsID.MultiFeedActionE:
                    // MultiFeedActionE falls through, so both multifeed action IDs are named by
                    // their controller as ErrorAction values.
                    case ScanSettingsID.MultiFeedAction: strFriendlyValue = ((DiscreteSetting<ScannerSetting.ErrorAction>)pController).ValueName((ScannerSetting.ErrorAction)oValue); break;
                    case ScanSettingsID.OutputColorMode:
                    // The main and E-prefixed output color modes are both named as ColorMode
                    // values through their own controllers.
                    case ScanSettingsID.EOutputColorMode: strFriendlyValue = ((DiscreteSetting<ColorMode>)pController).ValueName((ColorMode)oValue); break;
                    case ScanSettingsID.PaperOrientation: strFriendlyValue = ((DiscreteSetting<ScannerSetting.PaperOrientation>)pController).ValueName((ScannerSetting.PaperOrientation)oValue); break;
                    case ScanSettingsID.PaperSize: strFriendlyValue = ((DiscreteSetting<ScannerSetting.PaperSize>)pController).ValueName((ScannerSetting.PaperSize)oValue); break;
                    case ScanSettingsID.Sides:
                    case ScanSettingsID.SidesADF: strFriendlyValue = ((DiscreteSetting<ScannerSetting.Sides>)pController).ValueName((ScannerSetting.Sides)oValue); break;
                    case ScanSettingsID.RotateFront:
                    // Front and back rotation use the same Rotation naming path, each through its
                    // own controller.
                    case ScanSettingsID.RotateBack: strFriendlyValue = ((DiscreteSetting<Rotation>)pController).ValueName((Rotation)oValue); break;
                    case ScanSettingsID.BackgroundSmoothingColor:  strFriendlyValue = ((DiscreteSetting<SmoothingColor>)pController).ValueName((SmoothingColor)oValue); break;
                    // IDs without a case use the value's ToString. For an enum this is the member
                    // name, not a localized label.
                    default:  strFriendlyValue = oValue.ToString(); break;
                }
            }
            catch (KeyNotFoundException)
            {
                // Used when the naming inside the switch throws KeyNotFoundException. Enums are
                // turned into text by ToolkitManager.GetEnumString, and any other type falls back
                // to ToString.
                if (oValue is Enum)
                    strFriendlyValue = ToolkitManager.GetEnumString((Enum)oValue);
                else
                    strFriendlyValue = oValue.ToString();
            }
            return strFriendlyValue;
        }

        /// <summary>
        /// Gives a fixed resource label for known enum values, no matter which setting they belong
        /// to. Null, any type not listed, and any value not listed, for example a Feeder value
        /// other than Flatbed or ADF, all give an empty string.
        /// </summary>
        private String GetCustomizeValueText(Object oValue)
        {
            if (oValue == null)
                return String.Empty;

            // The branches test the value's runtime type in order, and only the first matching
            // branch runs. Inside a branch, only the listed members return a label. Any other
            // member drops out to the empty string at the end.
            if (oValue is ScannerSetting.ColorDropout)
            {
                switch ((ScannerSetting.ColorDropout)oValue)
                {
                    case ScannerSetting.ColorDropout.Blue: return Resources.SettingsValue_ColorDropoutBlue;
                    case ScannerSetting.ColorDropout.Custom: return Resources.SettingsValue_ColorDropoutCustom;
                    case ScannerSetting.ColorDropout.Green: return Resources.SettingsValue_ColorDropoutGreen;
                    case ScannerSetting.ColorDropout.None: return Resources.SettingsValue_ColorDropoutNone;
                    case ScannerSetting.ColorDropout.Red: return Resources.SettingsValue_ColorDropoutRed;
                }
            }
            else if (oValue is ColorMode)
            {
                // Only BW, Grayscale and Color have labels here; any other ColorMode member gives
                // an empty string.
                switch ((ColorMode)oValue)
                {
                    case ColorMode.BW: return Resources.SettingsValue_BW;
                    case ColorMode.Grayscale: return Resources.SettingsValue_Grayscale;
                    case ColorMode.Color: return Resources.SettingsValue_Color;
                }
            }
            else if (oValue is ScannerSetting.SaveMasterImage)
            {
                // Covers the three save modes Always, Never and OnTrap, each with its own
                // resource.
                switch ((ScannerSetting.SaveMasterImage)oValue)
                {
                    case ScannerSetting.SaveMasterImage.Always: return Resources.SettingsValue_Always;
                    case ScannerSetting.SaveMasterImage.Never: return Resources.SettingsValue_Never;
                    case ScannerSetting.SaveMasterImage.OnTrap: return Resources.SettingsValue_OnTrap;
                }
            }
            else if (oValue is ScannerSetting.Feeder)
            {
                switch ((ScannerSetting.Feeder)oValue)
                {
                    case ScannerSetting.Feeder.Flatbed: return Resources.SettingsValue_Flatbed;
                    case ScannerSetting.Feeder.ADF: return Resources.SettingsValue_ADF;
                }
            }
            else if (oValue is ScannerSetting.FeederSpeed)
            {
                switch ((ScannerSetting.FeederSpeed)oValue)
                {
                    case ScannerSetting.FeederSpeed.Fast: return Resources.SettingsValue_FeederSpeedFast;
                    case ScannerSetting.FeederSpeed.None: return Resources.SettingsValue_None;
                    case ScannerSetting.FeederSpeed.Slow: return Resources.SettingsValue_FeederSpeedSlow;
                }
            }
            else if (oValue is ScannerSetting.ErrorAction)
            {
                // Each ErrorAction member maps to a multifeed-action resource, even when the value
                // comes from another error setting, because only the type is checked.
                switch ((ScannerSetting.ErrorAction)oValue)
                {
                    case ScannerSetting.ErrorAction.AutoResolve: return Resources.SettingsValue_MultifeedActionAutoResolve;
                    case ScannerSetting.ErrorAction.Beep: return Resources.SettingsValue_MultifeedActionBeep;
                    case ScannerSetting.ErrorAction.Ignore: return Resources.SettingsValue_MultifeedActionIgnore;
                    case ScannerSetting.ErrorAction.None: return Resources.SettingsValue_MultifeedActionNone;
                    case ScannerSetting.ErrorAction.ReturnError: return Resources.SettingsValue_MultifeedActionRetunError;
                }
            }
            else if (oValue is ScannerSetting.PaperOrientation)
            {
                switch ((ScannerSetting.PaperOrientation)oValue)
                {
                    case ScannerSetting.PaperOrientation.Portrait: return Resources.SettingsValue_Portrait;
                    case ScannerSetting.PaperOrientation.Landscape: return Resources.SettingsValue_Landscape;
                }
            }
            else if (oValue is ScannerSetting.Sides)
            {
                switch ((ScannerSetting.Sides)oValue)
                {
                    case ScannerSetting.Sides.SingleSided: return Resources.SettingsValue_SingleSided;
                    case ScannerSetting.Sides.Duplex: return Resources.SettingsValue_Duplex;
                }
            }
            else if (oValue is Rotation)
            {
                switch ((Rotation)oValue)
                {
                    // Rotate_0 has no return of its own and falls through to the next case label.
                    case Rotation.Rotate_0:
                    // Rotate_0 and None both show as the zero-degree label.
                    case Rotation.None: return Resources.SettingsValue_Rotate_000;
                    case Rotation.Rotate_90: return Resources.SettingsValue_Rotate_090;
                    case Rotation.Rotate_180: return Resources.SettingsValue_Rotate_180;
                    case Rotation.Rotate_270: return Resources.SettingsValue_Rotate_270;
                }
            }

            // Reached for any type not tested above and for any unlisted member of a tested type.
            // Null never gets here, because it returns at the top.
            return String.Empty;
        }
    }
}
