/*
 * Resolves derived scan-setting values, maps predefined profile names to and from a "%Predefined:
 * X%" token form, attaches display texts and tooltips to setting controllers, and applies the
 * built-in scan profiles. Each preset routine (default, automatic, folder scan, color) first
 * requires ScannerCapabilities, then inside one Transaction resets through
 * ApplyDefaultSettings(CurrentScannerName, true), writes its fixed values and ends with
 * CustomizeSettingsForScanner, which moves values the scanner cannot take to supported ones.
 * ApplyDefaultJobSettings runs the full reset and the default profile, lays a stored "Default"
 * profile over them, then sets raw-image and barcode values and refreshes. All routines share the
 * controllers reached through GetController, GetValue and SetValue.
 */
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Galtarix.Eclipse.Tools;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    public partial class EScanSettingsManager : ControllerGroupManager, Galtarix.Eclipse.Tools.IUndoableManager
    {
        /// <summary>
        /// Gets the effective dropout color.
        /// </summary>
        /// <returns>The effective dropout color.</returns>
        public Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout GetEffectiveDropoutColor()
        {
            // Starting from None means any output mode other than BW or Grayscale, such as Color,
            // reports no dropout.
            ColorDropout colorDropout = ColorDropout.None;
            // Black-and-white and grayscale each keep their own dropout setting, so the output
            // mode picks which stored value is the effective one.
            Galtarix.Eclipse.Toolkit.ColorMode colorMode = OutputColorMode.Value;
            if (colorMode == Galtarix.Eclipse.Toolkit.ColorMode.BW)
            {
                // GetValue returns the stored value untyped, so it is cast back to the
                // ColorDropout enum.
                colorDropout = (Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout)GetValue(ScanSettingsID.BWColorDropout);
            }
            else if (colorMode == Galtarix.Eclipse.Toolkit.ColorMode.Grayscale)
            {
                colorDropout = (Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout)GetValue(ScanSettingsID.GrayColorDropout);
            }
            return colorDropout;
        }

        /// <summary>
        /// Gets the background scan settings ID.
        /// </summary>
        /// <param name="scanSettingsID">The scan settings ID.</param>
        /// <returns>The scan settings background ID.</returns>
        public ScanSettingsID GetBackgroundScanSettingsID(ScanSettingsID scanSettingsID)
        {
            ScanSettingsID result;
            // The four auto-resolve IDs map to the action setting they are paired with. Multi-feed
            // maps to MultiFeedActionE, not MultiFeedAction. Any other ID, such as
            // CoverOpenAction, maps to itself.
            switch (scanSettingsID)
            {
                case ScanSettingsID.ECoverOpenAutoResolve:
                    result = ScanSettingsID.CoverOpenAction;
                    break;
                case ScanSettingsID.EOutOfPaperAutoResolve:
                    result = ScanSettingsID.OutOfPaperAction;
                    break;
                case ScanSettingsID.EPaperJamAutoResolve:
                    result = ScanSettingsID.PaperJamAction;
                    break;
                case ScanSettingsID.EMultiFeedAutoResolve:
                    result = ScanSettingsID.MultiFeedActionE;
                    break;
                default:
                    result = scanSettingsID;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Converts the name of the predefined scan profile.
        /// </summary>
        /// <param name="profileName">Name of the profile.</param>
        /// <param name="serialize">True if serialized; Otherwise false.</param>
        /// <returns>The profile name.</returns>
        public static string ConvertPredefinedScanProfileName(string profileName, bool serialize)
        {
            // Walks every PredefineScanProfileID. With serialize true a localized name becomes a
            // token: the localized name of Default becomes "%Predefined: Default%". With serialize
            // false the token is turned back into the localized name.
            foreach (PredefineScanProfileID i in Enum.GetValues(typeof(PredefineScanProfileID)))
            {
                var name = $"%Predefined: {i}%";
                if (serialize)
                {
                    // Returns on the first ID, in Enum.GetValues order, whose localized name
                    // equals the input. string.Compare here is case-sensitive.
                    if (string.Compare(profileName, GetPredefineScanProfileName(i)) != 0) continue;
                    return name;
                }
                else
                {
                    if (string.Compare(profileName, name) == 0)
                    {
                        return GetPredefineScanProfileName(i);
                    }
                }
            }
            // Names that match no predefined profile, user-created ones included, pass through
            // unchanged in both directions.
            return profileName;
        }


        /// <summary>
        /// Gets the name of the localized scan profile.
        /// </summary>
        /// <param name="profileName">Name of the profile.</param>
        public static string GetLocalizedScanProfileName(string profileName)
        {
            // Matches the raw enum member name, e.g. "Default", case-sensitively and returns its
            // localized name. Other input is returned unchanged.
            foreach (PredefineScanProfileID i in Enum.GetValues(typeof(PredefineScanProfileID)))
            {
                if (string.Compare(profileName, i.ToString()) == 0)
                {
                    return GetPredefineScanProfileName(i);
                }
            }
            return profileName;
        }

        /// <summary>
        /// Gets the controller type.
        /// </summary>
        /// <param name="scanSettingsID">The scan settings ID.</param>
        public ToolkitControllerType GetControllerType(Galtarix.Eclipse.EclipseScanManagement.ScanSettingsID scanSettingsID)
        {
            // The type tests run in this order, so a controller that is a ToggleSetting is
            // reported as such even if it also fits a later test.
            Controller controller = GetController(scanSettingsID);

            if (controller is ToggleSetting)
            {
                return ToolkitControllerType.ToggleSetting;
            }

            if (controller is ButtonController)
            {
                return ToolkitControllerType.ButtonController;
            }

            if (controller is RangeSetting)
            {
                return ToolkitControllerType.RangeSetting;
            }

            // A generic type cannot be tested with "is" without its type argument, so the check
            // compares names. typeof(DiscreteSetting<>).Name is "DiscreteSetting`1", which is also
            // the Name of every closed DiscreteSetting<T>. Only the type itself and its direct
            // base type are checked.
            string baseName = typeof(DiscreteSetting<>).Name;
            string controllerName = controller.GetType().Name;
            string controllerBaseName = controller.GetType().BaseType.Name;
            if (controllerName.Contains(baseName) || controllerBaseName.Contains(baseName))
            {
                return ToolkitControllerType.DiscreteSetting;
            }

            // Every case here and the default return Other, so any controller that is none of the
            // four kinds above is reported as Other.
            switch (scanSettingsID)
            {
                case ScanSettingsID.TargetPage:
                case ScanSettingsID.DriverSettings:
                case ScanSettingsID.PatchCodeSearchDirections:
                case ScanSettingsID.BarcodeTypes:
                case ScanSettingsID.BarcodeMaxPerPage:
                case ScanSettingsID.BarcodeMinLength:
                case ScanSettingsID.BarcodeFormat:
                case ScanSettingsID.BarcodeMaxLength:
                case ScanSettingsID.DocumentSeparationBarcodeTypeFlags:
                case ScanSettingsID.DocumentSeparationMode:
                case ScanSettingsID.DocumentSeparationSheetCount:
                case ScanSettingsID.FilterBarcodeTypeFlags:
                case ScanSettingsID.FolderScan_FolderPath:
                case ScanSettingsID.IndexFieldsBarcodeTypeFlags:
                case ScanSettingsID.PatchCodeType:
                    return ToolkitControllerType.Other;
                default:
                    return ToolkitControllerType.Other;
            }
        }

        /// <summary>
        /// T must be the enum that the DiscreteSetting for this ID is built on. The cast below
        /// needs DiscreteSetting&lt;T&gt;, and Enum.GetValues needs T to be an enum. IDs whose
        /// controller is not discrete are left untouched.
        /// </summary>
        private void Init_CustomizeValueText<T>(ScanSettingsID scanSettingsID)
        {
            ToolkitControllerType controllerType = GetControllerType(scanSettingsID);
            if (controllerType != ToolkitControllerType.DiscreteSetting)
            {
                return;
            }

            Controller controller = GetController(scanSettingsID);

            foreach (T status in Enum.GetValues(typeof(T)))
            {
                // Values with no custom text keep whatever name the controller already holds; only
                // non-empty texts overwrite ValueNames entries.
                string statusText = GetCustomizeValueText(status);
                if (!string.IsNullOrEmpty(statusText))
                {
                    ((DiscreteSetting<T>)controller).ValueNames[status] = statusText;
                }
            }
        }

        /// <summary>
        /// Visits every ScanSettingsID and, for discrete controllers only, picks the enum type that
        /// matches the setting so the generic overload can cast correctly. Unlisted IDs hit the
        /// default branch and are skipped.
        /// </summary>
        private void Init_CustomizeValueText()
        {
            foreach (ScanSettingsID scanSettingsID in Enum.GetValues(typeof(ScanSettingsID)))
            {
                ToolkitControllerType controllerType = GetControllerType(scanSettingsID);
                if (controllerType != ToolkitControllerType.DiscreteSetting)
                {
                    continue;
                }
                switch (scanSettingsID)
                {
                    default:
                        continue;
                    case ScanSettingsID.BWColorDropout:
                    case ScanSettingsID.GrayColorDropout:
                        Init_CustomizeValueText<ColorDropout>(scanSettingsID);
                        continue;
                    case ScanSettingsID.MasterImageColorMode:
                        Init_CustomizeValueText<Galtarix.Eclipse.Toolkit.ColorMode>(scanSettingsID);
                        continue;
                    case ScanSettingsID.SaveMasterImage:
                        Init_CustomizeValueText<SaveMasterImage>(scanSettingsID);
                        continue;
                    case ScanSettingsID.Feeder:
                        Init_CustomizeValueText<Feeder>(scanSettingsID);
                        continue;
                    case ScanSettingsID.FeederSpeed:
                        Init_CustomizeValueText<FeederSpeed>(scanSettingsID);
                        continue;
                    case ScanSettingsID.MultiFeedActionE:
                    case ScanSettingsID.MultiFeedAction:
                        Init_CustomizeValueText<ErrorAction>(scanSettingsID);
                        continue;
                    case ScanSettingsID.OutputColorMode:
                        Init_CustomizeValueText<Galtarix.Eclipse.Toolkit.ColorMode>(scanSettingsID);
                        continue;
                    case ScanSettingsID.PaperOrientation:
                        Init_CustomizeValueText<PaperOrientation>(scanSettingsID);
                        continue;
                    case ScanSettingsID.Sides:
                    case ScanSettingsID.SidesADF:
                        Init_CustomizeValueText<Sides>(scanSettingsID);
                        continue;
                    case ScanSettingsID.RotateFront:
                    case ScanSettingsID.RotateBack:
                        break;
                }
                // Reached only by RotateFront and RotateBack, the sole cases that break instead of
                // continuing, so they are the only IDs handled with Rotation.
                Init_CustomizeValueText<Galtarix.Eclipse.Toolkit.Rotation>(scanSettingsID);
            }
        }

        /// <summary>
        /// Only AdvancedClarityQuality has a custom tooltip. Every other ID yields an empty string,
        /// which Init_TooltipText treats as "no tooltip".
        /// </summary>
        private static string GetCustomizeTooltipText(ScanSettingsID scanSettingsID)
        {
            switch (scanSettingsID)
            {
                case ScanSettingsID.AdvancedClarityQuality:
                    return Resources.Tooltip_AdvancedClarityValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the controller Description from the custom tooltip table. IDs with no text or no
        /// controller are skipped, so existing descriptions on them remain as they are.
        /// </summary>
        private void Init_TooltipText()
        {
            foreach (ScanSettingsID scanSettingsID in Enum.GetValues(typeof(ScanSettingsID)))
            {
                string tooltipText = GetCustomizeTooltipText(scanSettingsID);
                if (!string.IsNullOrEmpty(tooltipText))
                {
                    Controller controller = GetController(scanSettingsID);
                    if (controller != null)
                    {
                        controller.Description = tooltipText;
                    }
                }
            }
        }

        #region Scan Related

        /// <summary>
        /// Delegates straight to the toolkit scan manager; no state in this class changes.
        /// </summary>
        public void ClearLastPageScanned()
        {
            Toolkit.ScanManager.ClearLastPageScanned();
        }

        /// <summary>
        /// Set true only while JobsSettings_Create runs and reset in its finally block, so other
        /// code can tell a job-settings build is in progress.
        /// </summary>
        public bool CreateJobsScanSettingsInProgressFlag
        {
            get { return m_bCreateJobsScanSettingsInProgress; }
            set { m_bCreateJobsScanSettingsInProgress = value; }
        }

        /// <summary>
        /// The out status is Reserved when a scanner is already held. Otherwise it is whatever
        /// ReserveScanner returns for the preferred scanner. Any status other than Reserved gives a
        /// null result. A successful path returns JobSettings for ReservedScannerName with one
        /// ApplyDefaultJobsSettings load action.
        /// </summary>
        public JobSettings JobsSettings_Create(out Toolkit.ScanStatus selectScannerStatus)
        {
            JobSettings result;
            try
            {
                CreateJobsScanSettingsInProgressFlag = true;

                // The out parameter is assigned first so it is set on every path, including when a
                // scanner is already reserved.
                selectScannerStatus = Toolkit.ScanStatus.Reserved;
                // A new reservation is attempted only when no scanner name is reserved yet; an
                // existing reservation is reused as is.
                if (string.IsNullOrEmpty(ReservedScannerName))
                {
                    selectScannerStatus = EclipseScanManager.ReserveScanner(EclipseScanManager.AppSettingsManager.PreferenceScannerName);
                    if (selectScannerStatus != Toolkit.ScanStatus.Reserved)
                    {
                        result = null;
                    }
                    else
                    {
                        List<LoadAction> list = new List<LoadAction>();
                        list.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));
                        result = new JobSettings(ReservedScannerName, list);
                    }
                }
                else
                {
                    List<LoadAction> list2 = new List<LoadAction>();
                    list2.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));
                    result = new JobSettings(ReservedScannerName, list2);
                }
            }
            finally { CreateJobsScanSettingsInProgressFlag = false; }
            return result;
        }

        public Toolkit.ScannerSetting.ScannerCapabilities ScannerCapabilities
        {
            get { return ScannerSettingsManager.ScannerCapabilities; }
        }

        /// <summary>
        /// Order matters: full reset and default profile values come first, then a stored Default
        /// profile is loaded over them, then raw-image color and barcode values are forced. Values
        /// loaded from that profile for those settings are therefore overwritten.
        /// </summary>
        internal void ApplyDefaultJobSettings()
        {
            // A fresh FolderScan replaces the one on the scanner source, taking the toolkit's
            // folder path. The full reset below also writes that same path into
            // FolderScan_FolderPath.
            Toolkit.ScannerSource.FolderScan = new Toolkit.FolderScan();
            Toolkit.ScannerSource.FolderScan.FolderPath = Toolkit.ToolkitManager.FolderScanFolderPath;
            this.Transaction(() =>
            {
                // false asks for a full reset, so job-level values such as barcode and separation
                // settings are also restored.
                ApplyDefaultSettings(CurrentScannerName, false);
                ApplyDefaultScanProfileSettings();
                CustomizeSettingsForScanner();
            });
            String profileName = GetPredefineScanProfileName(PredefineScanProfileID.Default);
            // The stored profile is loaded only if one with the localized Default name exists for
            // the current scanner; otherwise the built-in defaults stand.
            if (EclipseStorage.Storage.GetProfile().IsScanProfileExisted(CurrentScannerName, profileName))
            {
                LoadScanProfile(GetPredefineScanProfileName(PredefineScanProfileID.Default), CurrentScannerName);
            }
            // Cleared outside the transaction, so a raw-image mode carried in by the loaded
            // profile is dropped before the capability-based choice below.
            SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.None);
            this.Transaction(() =>
            {
                // The cast assumes the MasterImageColorMode controller is a DiscreteSetting of
                // ColorMode. Its capabilities decide ERawImageColorMode, preferring Grayscale,
                // then Color, then None.
                DiscreteSetting<Galtarix.Eclipse.Toolkit.ColorMode> controllerColor = (DiscreteSetting<Galtarix.Eclipse.Toolkit.ColorMode>)GetController(ScanSettingsID.MasterImageColorMode);
                if (controllerColor.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale))
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
                }
                else if (controllerColor.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Color))
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Color);
                }
                else
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.None);
                }

                // These barcode values are applied after any stored profile load, so they always
                // win over it. cm_nDefaultBarcodeMaxPerPage and cm_allBarcodeTypeFlags are class
                // constants.
                SetValue(ScanSettingsID.BarcodeMaxPerPage, cm_nDefaultBarcodeMaxPerPage);
                SetValue(ScanSettingsID.BarcodeMinLength, 1);
                SetValue(ScanSettingsID.BarcodeCheckSum, false);
                SetValue(ScanSettingsID.BarcodeFormat, "");
                SetValue(ScanSettingsID.BarcodeTypes, Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.None);
                SetValue(ScanSettingsID.IndexFieldsBarcodeTypeFlags, cm_allBarcodeTypeFlags);
                // Run again because the values just written may not all be supported by the
                // current scanner.
                CustomizeSettingsForScanner();
            });
            CheckToRefreshSettings();
        }

        /// <summary>
        /// Captures State first, then loads capabilities for the named scanner. It replaces scanner
        /// settings with a new ScannerSettings carrying defaults and installs new VrsCmdSettings.
        /// Finally it writes a fixed set of values.
        /// </summary>
        private void ApplyDefaultSettings(string strScannerName, bool bResetScanSettingsOnly)
        {
            Toolkit.Controllers.ControllerState state = State;
            CheckToLoadScannerCapabilities(strScannerName);
            ScannerSettingsManager.LoadSettings(new Toolkit.ScannerSetting.ScannerSettings());
            ScannerSettingsManager.SetDefaultSettings();
            VrsImageManager.VrsCmdSettings = new Toolkit.VrsCmdSettings();

            // In scan-settings-only mode, the defaults now held by the ScanSettings category
            // controllers are saved. State is put back to what it was on entry, and the saved
            // defaults are reloaded, so only that category changes.
            if (bResetScanSettingsOnly)
            {
                Toolkit.Controllers.ControllerStates<ScanSettingsID> states = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
                State = state;
                Load_Settings(states);
            }

            // These two values are reset in both modes. EOutputColorMode None is a placeholder
            // that every preset overwrites.
            SetValue(ScanSettingsID.DeleteBlankPage, false);
            SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.None);
            // Job-level values (barcode, document separation, folder path, patch code) are reset
            // only on a full reset, so profile presets leave them alone.
            if (!bResetScanSettingsOnly)
            {
                SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.None);

                SetValue(ScanSettingsID.DocumentSeparationBarcodeWhenValueChanges, false);
                SetValue(ScanSettingsID.BarcodeFormat, String.Empty);
                SetValue(ScanSettingsID.BarcodeMaxLength, 0);
                SetValue(ScanSettingsID.DeleteSheetWithPatchCode, false);
                SetValue(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.Code128);
                SetValue(ScanSettingsID.DocumentSeparationEnable, false);
                SetValue(ScanSettingsID.DocumentSeparationMode, Galtarix.Eclipse.EclipseScanManagement.DocumentSeparationMode.Blank);
                SetValue(ScanSettingsID.DocumentSeparationSheetCount, 1);
                SetValue(ScanSettingsID.FilterBarcodeTypeFlags, Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.None);
                SetValue(ScanSettingsID.FolderScan_FolderPath, Galtarix.Eclipse.Toolkit.ToolkitManager.FolderScanFolderPath);
                SetValue(ScanSettingsID.IndexFieldsBarcodeEnable, false);
                SetValue(ScanSettingsID.IndexFieldsBarcodeTypeFlags, Galtarix.Eclipse.Toolkit.BarcodeTypeFlags.None);
                SetValue(ScanSettingsID.IndexFieldsContainsBarcodes, false);
                SetValue(ScanSettingsID.PatchCodeType, Galtarix.Eclipse.Toolkit.PatchCodeType.PatchCodeT);
            }

            // Error actions are reset in both modes: cover open does nothing, while out-of-paper,
            // jam and the multi-feed action E return an error.
            SetValue(ScanSettingsID.CoverOpenAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.None);
            SetValue(ScanSettingsID.OutOfPaperAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
            SetValue(ScanSettingsID.PaperJamAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
            SetValue(ScanSettingsID.MultiFeedActionE, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
        }

        /// <summary>
        /// Throws InvalidOperationException before touching any value when capabilities are not
        /// loaded. Everything else runs in one Transaction on top of a scan-settings-only reset.
        /// </summary>
        internal void ApplyDefaultScanProfileSettings()
        {
            if (ScannerCapabilities == null)
            {
                throw new InvalidOperationException();
            }

            this.Transaction(() =>
            {
                ApplyDefaultSettings(CurrentScannerName, true);
                SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.BW);
                SetValue(ScanSettingsID.BWColorDropout, Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout.None);
                SetValue(ScanSettingsID.ColorDPI, 200);
                SetValue(ScanSettingsID.NonColorDPI, 200);
                SetValue(ScanSettingsID.Feeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.RescanFeeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.MultiFeedDetect, false);
                SetValue(ScanSettingsID.MultiFeedAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
                SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
                SetValue(ScanSettingsID.SidesADF, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);

                // Fast is set only when the scanner supports it; otherwise FeederSpeed keeps the
                // value left by the reset above.
                if (FeederSpeed.ValueCapable(Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast))
                {
                    SetValue(ScanSettingsID.FeederSpeed, Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast);
                }

                SetValue(ScanSettingsID.RotateFront, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.RotateBack, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.AutoDeskew, true);
                SetValue(ScanSettingsID.AutoCrop, true);
                SetValue(ScanSettingsID.EdgeCleanup, true);
                SetValue(ScanSettingsID.EdgeFill, false);
                SetValue(ScanSettingsID.FillHoles, false);
                SetValue(ScanSettingsID.DeleteBlankPage, false);
                SetValue(ScanSettingsID.AutoOrientation, false);
                SetValue(ScanSettingsID.AutoBrightness, true);
                SetValue(ScanSettingsID.AdvancedClarity, false);
                // LineWeight is put at the middle of its range, e.g. a range of 0 to 100 gives 50.
                SetValue(ScanSettingsID.LineWeight, (LineWeight.Range.Min + LineWeight.Range.Max) / 2);
                SetValue(ScanSettingsID.DespeckleSize, 0);
                SetValue(ScanSettingsID.EColorDetect, false);
                SetValue(ScanSettingsID.BackgroundSmoothing, false);
                SetValue(ScanSettingsID.Halftone, false);
                // Only this preset sets Halftone and HalftoneDensity; the other presets leave them
                // at the reset values.
                SetValue(ScanSettingsID.HalftoneDensity, 50);
                CustomizeSettingsForScanner();
            });
        }

        /// <summary>
        /// Same base as the default preset, but hole filling, blank-page deletion (ignoring holes),
        /// auto orientation and advanced clarity are turned on. Color object detection is turned
        /// off.
        /// </summary>
        internal void ApplyAutomaticScanProfileSettings()
        {
            if (ScannerCapabilities == null)
            {
                throw new InvalidOperationException();
            }

            this.Transaction(() =>
                {
                    ApplyDefaultSettings(CurrentScannerName, true);
                    SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.BW);
                    SetValue(ScanSettingsID.BWColorDropout, Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout.None);
                    SetValue(ScanSettingsID.ColorDPI, 200);
                    SetValue(ScanSettingsID.NonColorDPI, 200);
                    SetValue(ScanSettingsID.Feeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                    SetValue(ScanSettingsID.RescanFeeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                    SetValue(ScanSettingsID.MultiFeedDetect, false);
                    SetValue(ScanSettingsID.MultiFeedAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
                    SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
                    SetValue(ScanSettingsID.SidesADF, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);

                    if (FeederSpeed.ValueCapable(Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast))
                    {
                        SetValue(ScanSettingsID.FeederSpeed, Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast);
                    }

                    SetValue(ScanSettingsID.RotateFront, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                    SetValue(ScanSettingsID.RotateBack, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                    SetValue(ScanSettingsID.AutoDeskew, true);
                    SetValue(ScanSettingsID.AutoCrop, true);
                    SetValue(ScanSettingsID.EdgeCleanup, true);
                    SetValue(ScanSettingsID.EdgeFill, false);
                    SetValue(ScanSettingsID.FillHoles, true);
                    SetValue(ScanSettingsID.DeleteBlankPage, true);
                    SetValue(ScanSettingsID.BlankPageIgnoreHoles, true);
                    SetValue(ScanSettingsID.AutoOrientation, true);
                    SetValue(ScanSettingsID.AutoBrightness, true);
                    SetValue(ScanSettingsID.AdvancedClarity, true);
                    // One step above the range minimum, e.g. a range starting at 1 gives 2.
                    SetValue(ScanSettingsID.AdvancedClarityQuality, AdvancedClarityQuality.Range.Min + 1);
                    SetValue(ScanSettingsID.LineWeight, (LineWeight.Range.Min + LineWeight.Range.Max) / 2);
                    SetValue(ScanSettingsID.DespeckleSize, 0);
                    SetValue(ScanSettingsID.EColorDetect, false);
                    SetValue(ScanSettingsID.ColorDetectObject, false);
                    SetValue(ScanSettingsID.BackgroundSmoothing, false);
                    CustomizeSettingsForScanner();
                });
        }

        /// <summary>
        /// Matches the default preset except that Sides is Duplex while SidesADF stays SingleSided,
        /// and no halftone values are written.
        /// </summary>
        internal void ApplyFolderScanScanProfileSettings()
        {
            if (ScannerCapabilities == null)
            {
                throw new InvalidOperationException();
            }

            this.Transaction(() =>
            {
                ApplyDefaultSettings(CurrentScannerName, true);
                SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.BW);
                SetValue(ScanSettingsID.BWColorDropout, Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout.None);
                SetValue(ScanSettingsID.ColorDPI, 200);
                SetValue(ScanSettingsID.NonColorDPI, 200);
                SetValue(ScanSettingsID.Feeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.RescanFeeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.MultiFeedDetect, false);
                SetValue(ScanSettingsID.MultiFeedAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
                SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);
                SetValue(ScanSettingsID.SidesADF, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
                if (FeederSpeed.ValueCapable(Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast))
                {
                    SetValue(ScanSettingsID.FeederSpeed, Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast);
                }
                SetValue(ScanSettingsID.RotateFront, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.RotateBack, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.AutoDeskew, true);
                SetValue(ScanSettingsID.AutoCrop, true);
                SetValue(ScanSettingsID.EdgeCleanup, true);
                SetValue(ScanSettingsID.EdgeFill, false);
                SetValue(ScanSettingsID.FillHoles, false);
                SetValue(ScanSettingsID.DeleteBlankPage, false);
                SetValue(ScanSettingsID.AutoOrientation, false);
                SetValue(ScanSettingsID.AutoBrightness, true);
                SetValue(ScanSettingsID.AdvancedClarity, false);
                SetValue(ScanSettingsID.LineWeight, (LineWeight.Range.Min + LineWeight.Range.Max) / 2);
                SetValue(ScanSettingsID.DespeckleSize, 0);
                SetValue(ScanSettingsID.EColorDetect, false);
                SetValue(ScanSettingsID.BackgroundSmoothing, false);
                CustomizeSettingsForScanner();
            });
        }

        /// <summary>
        /// First lets the image manager and scanner settings manager adapt to the capabilities.
        /// Then it repairs values the scanner cannot take: output color, color detection and
        /// raw-image color.
        /// </summary>
        private void CustomizeSettingsForScanner()
        {
            VrsImageManager.CustomizeSettingsForScanner(ScannerCapabilities);
            ScannerSettingsManager.CustomizeSettingsForScanner(ScannerCapabilities);

            // An unsupported output mode falls back to Color, then Grayscale, then BW. For
            // example, a BW preset on a scanner offering only Color and Grayscale ends up in
            // Color.
            if (!(EOutputColorMode.ValueCapable(EOutputColorMode.Value)))
            {
                if (EOutputColorMode.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Color))
                {
                    SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Color);
                }
                else if (EOutputColorMode.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale))
                {
                    SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
                }
                else if (EOutputColorMode.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.BW))
                {
                    SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.BW);
                }
                else
                {
                    // Reached only when the scanner supports none of the three output modes.
                    throw new System.InvalidOperationException();
                }
            }

            // Color detection is forced off when its controller is disabled but still holds true.
            if (!EColorDetect.Enabled && EColorDetect.Value)
            {
                SetValue(ScanSettingsID.EColorDetect, false);
            }

            // The raw-image mode falls back to Color, then Grayscale, and otherwise to None, so
            // this step never throws.
            if (!ERawImageColorMode.ValueCapable(ERawImageColorMode.Value))
            {
                if (ERawImageColorMode.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Color))
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Color);
                }
                else if (ERawImageColorMode.ValueCapable(Galtarix.Eclipse.Toolkit.ColorMode.Grayscale))
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Grayscale);
                }
                else
                {
                    SetValue(ScanSettingsID.ERawImageColorMode, Galtarix.Eclipse.Toolkit.ColorMode.None);
                }
            }
        }

        /// <summary>
        /// Sets Color output but never writes AutoBrightness, AdvancedClarity or LineWeight, which
        /// therefore keep the reset values. BWColorDropout is still cleared even though output is
        /// Color.
        /// </summary>
        internal void ApplyColorScanProfileSettings()
        {
            if (ScannerCapabilities == null)
            {
                throw new InvalidOperationException();
            }
            this.Transaction(() =>
            {
                ApplyDefaultSettings(CurrentScannerName, true);
                SetValue(ScanSettingsID.EOutputColorMode, Galtarix.Eclipse.Toolkit.ColorMode.Color);
                SetValue(ScanSettingsID.BWColorDropout, Galtarix.Eclipse.Toolkit.ScannerSetting.ColorDropout.None);
                SetValue(ScanSettingsID.ColorDPI, 200);
                SetValue(ScanSettingsID.NonColorDPI, 200);
                SetValue(ScanSettingsID.Feeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.RescanFeeder, Galtarix.Eclipse.Toolkit.ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.MultiFeedDetect, false);
                SetValue(ScanSettingsID.MultiFeedAction, Galtarix.Eclipse.Toolkit.ScannerSetting.ErrorAction.ReturnError);
                SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
                SetValue(ScanSettingsID.SidesADF, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
                if (FeederSpeed.ValueCapable(Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast))
                {
                    SetValue(ScanSettingsID.FeederSpeed, Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast);
                }
                SetValue(ScanSettingsID.RotateFront, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.RotateBack, Galtarix.Eclipse.Toolkit.Rotation.Rotate_0);
                SetValue(ScanSettingsID.AutoDeskew, true);
                SetValue(ScanSettingsID.AutoCrop, true);
                SetValue(ScanSettingsID.EdgeCleanup, true);
                SetValue(ScanSettingsID.EdgeFill, false);
                SetValue(ScanSettingsID.FillHoles, true);
                SetValue(ScanSettingsID.DeleteBlankPage, true);
                SetValue(ScanSettingsID.BlankPageIgnoreHoles, true);
                SetValue(ScanSettingsID.AutoOrientation, true);
                SetValue(ScanSettingsID.DespeckleSize, 0);
                SetValue(ScanSettingsID.EColorDetect, false);
                SetValue(ScanSettingsID.ColorDetectObject, false);
                SetValue(ScanSettingsID.BackgroundSmoothing, false);
                CustomizeSettingsForScanner();
            });
        }

        /// <summary>
        /// Job settings are refreshed before scan settings.
        /// </summary>
        public void CheckToRefreshSettings()
        {
            CheckToRefreshJobSettings();
            CheckToRefreshScanSettings();
        }
        #endregion Scan Related
    }
}
