/*
 * Connects the scan settings manager to the scan manager and its controllers, and routes setting
 * writes through validation and optional undo recording. Initialize must run first: it subscribes
 * change handlers, attaches a control to each settings ID that has a controller, groups IDs into
 * three categories and seeds the effective color settings in one transaction. On a scanner
 * reservation, ScanManager_ScannerReserved switches current scan settings, loads capabilities,
 * creates predefined profiles the first time the scanner is seen locally, and picks the job's
 * settings for it. Undoable setters snapshot the ScanSettings category before and after each
 * change.
 */
namespace Galtarix.Eclipse.EclipseScanManagement
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Galtarix.Eclipse.EclipseStorage;
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Tools;

    public partial class EScanSettingsManager : Galtarix.Eclipse.Toolkit.Controllers.ControllerGroupManager, IUndoableManager
    {
        private void EOutputColorModeAction(object sender, ChangedEventArgs e)
        {
            // The effective mode is copied into OutputColorMode only while EColorDetect is off.
            // While color detection is on, the real output mode is left as it is.
            if(e.Changes.ValueChanged && !EColorDetect.Value)
            {
                SetValue(ScanSettingsID.OutputColorMode, EOutputColorMode.Value);
            }

            if(e.Changes.CapableChanged)
            {
                // Color detect is usable only when it is capable and Color is among the capable
                // output modes. Example: a scanner offering only gray and black-and-white gets
                // EColorDetect disabled.
                EColorDetect.Enabled = EColorDetect.Capable && EOutputColorMode.ValueCapable(ColorMode.Color);
            }
        }

        /// <summary>
        /// Calling this twice would subscribe every event handler a second time, since each += adds
        /// another subscription.
        /// </summary>
        public void Initialize(EclipseScanManager eclipseScanManager, string strScanProfilesPath)
        {
            this.m_eclipseScanManager = eclipseScanManager;
            this.ScanProfilesPath = strScanProfilesPath;

            this.EclipseScanManager.ScanManager.ReservingScanner += new EventHandler<ScannerSourceArgs>(this.ScanManager_ReservingScanner);

            MasterImageColorMode.ChangePropagated += new EventHandler<ChangedEventArgs>(MasterImageColorMode_ChangePropagated);
            SaveMasterImage.ChangePropagated += new EventHandler<ChangedEventArgs>(SaveMasterImage_ChangePropagated);
            ColorDetect.ChangePropagated += new EventHandler<ChangedEventArgs>(ColorDetect_ChangePropagated);
            BarcodeReading.ChangePropagated += new EventHandler<ChangedEventArgs>(BarcodeReading_ChangePropagated);
            CoverOpenAction.ChangePropagated += new EventHandler<ChangedEventArgs>(CoverOpenAction_ChangePropagated);
            OutOfPaperAction.ChangePropagated += new EventHandler<ChangedEventArgs>(OutOfPaperAction_ChangePropagated);
            PaperJamAction.ChangePropagated += new EventHandler<ChangedEventArgs>(PaperJamAction_ChangePropagated);
            MultiFeedActionE.ChangePropagated += new EventHandler<ChangedEventArgs>(MultiFeedActionE_ChangePropagated);
            BWColorDropout.ChangePropagated += new EventHandler<ChangedEventArgs>(BWColorDropout_ChangePropagated);
            GrayColorDropout.ChangePropagated += new EventHandler<ChangedEventArgs>(GrayColorDropout_ChangePropagated);
            OutputColorMode.ChangePropagated += new EventHandler<ChangedEventArgs>(OutputColorMode_ChangePropagated);
            BarcodeMinLength.ChangePropagated += new EventHandler<ChangedEventArgs>(BarcodeMinLength_ChangePropagated);
            PatchCodeReading.ChangePropagated += new EventHandler<ChangedEventArgs>(PatchCodeReading_ChangePropagated);
            BlankPageIgnoreHoles.ChangePropagated += new EventHandler<ChangedEventArgs>(BlankPageIgnoreHoles_ChangePropagated);
            ScannerSettingsManager.ChangePropagated += new EventHandler<ChangedEventArgs>(ScannerSettingsManager_ChangePropagated);

            // Every ScanSettingsID value is visited, and IDs without a controller are skipped.
            // Each found controller gets an EclipseController tagged with its ID, whose changes
            // are forwarded to Raise_ControllerChanged. It takes the localized name when one
            // exists and otherwise keeps its current name.
            foreach(ScanSettingsID ID in Enum.GetValues(typeof(ScanSettingsID)))
            {
                Controller c = this.GetController(ID);
                if(c != null)
                {
                    c.AddControl(new EclipseController<ScanSettingsID>(ID), new EventHandler<ChangedEventArgs>(Raise_ControllerChanged));
                    string localizedName = GetSettingsName(ID);                    
                    if(!String.IsNullOrEmpty(localizedName))
                    {
                        c.Name = localizedName;
                    }
                }
            }

            // This manager is attached as a control of both the scanner settings manager and the
            // image manager; their change handlers below are empty.
            ScannerSettingsManager.AddControl(this, new EventHandler<ChangedEventArgs>(ScannerSettingsManager_ControllerChanged));
            VrsImageManager.AddControl(this, new EventHandler<ChangedEventArgs>(VrsImageManager_ControllerChanged));

            this.CurrentJobSettingsChanged += new EventHandler(EScanSettingsManager_CurrentJobSettingsChanged);
            this.CurrentScanSettingsChanged += new EventHandler(EScanSettingsManager_CurrentScanSettingsChanged);
            this.CurrentScanProfileChanged += new EventHandler(EScanSettingsManager_CurrentScanProfileChanged);
            this.ControllerChanged += new EventHandler<ChangedEventArgs>(EScanSettingsManager_ScanSettingsChanged);
            this.Changed += new EventHandler<ChangedEventArgs>(EScanSettingsManager_Changed);

            // Categories are built here before anything can call GetControllerStates or the
            // undoable setters, which look up ControllerCategories by category.
            Init_ScanSettingsCategory();
            Init_CustomizeValueText();
            Init_TooltipText();
            RefreshScanProfilesList();

            // The effective settings mirror the real ones. Capable and enabled lists are copied
            // into new lists, so later changes to one list don't alter the other. The real
            // OutputColorMode and ColorDetect values are then set from the effective values.
            Transaction(delegate()
            {
                EOutputColorMode.CapableValues = new List<ColorMode>(OutputColorMode.CapableValues);
                EOutputColorMode.EnabledValues = new List<ColorMode>(OutputColorMode.EnabledValues);
                SetValue(ScanSettingsID.OutputColorMode, EOutputColorMode.Value);
                EOutputColorMode.Description = OutputColorMode.Description;

                EColorDetect.Capable = ColorDetect.Capable;
                // This follows the same enabling rule as EOutputColorModeAction uses on a
                // capability change.
                EColorDetect.Enabled = EColorDetect.Capable && EOutputColorMode.ValueCapable(ColorMode.Color);
                SetValue(ScanSettingsID.ColorDetect, EColorDetect.Value);
                EColorDetect.Description = ColorDetect.Description;

                ERawImageColorMode.CapableValues = new List<ColorMode>(MasterImageColorMode.CapableValues);
                // The enabled list is the same object as the capable list.
                ERawImageColorMode.EnabledValues = ERawImageColorMode.CapableValues;
            });

            base.Initialize();
        }

        #region Manager event handler
        /// <summary>
        /// This only checks whether the settings need refreshing; switching to the reserved
        /// scanner's settings happens in ScanManager_ScannerReserved.
        /// </summary>
        private void ScanManager_ReservingScanner(object sender, ScannerSourceArgs e)
        {
           this.CheckToRefreshScanSettings();
        }
        internal void ScanManager_ScannerReserved(object sender, ScannerSourceArgs e)
        {
            // Early return when the reserved scanner is already the current settings' scanner. The
            // settings are reapplied only if m_CurrentScannerReserved is still false, and the flag
            // then suppresses repeats.
            if(CurrentScanSettings != null && CurrentScanSettings.ScannerName == e.ScannerName)
            {
                if (!m_CurrentScannerReserved)
                {
                    this.SetCurrentScanSettings(CurrentScanSettings);
                    m_CurrentScannerReserved = true;
                }
                return;
            }

            // For a different scanner, the current settings are cleared first, so capabilities and
            // profiles below are loaded while no scan settings are current.
            SetCurrentScanSettings(null);

            // This is true when no capabilities are stored for this scanner at all. The separate
            // local check decides whether predefined profiles are created.
            this.m_bTheScannerIsReservedForVeryFirstTime = !Storage.GetProfile().IsScannerCapabilitiesExisted(e.ScannerName);
            bool bCapabilityExistedInLocal = Storage.GetProfile().IsScannerCapabilitiesExistedInLocal(e.ScannerName);

            ScannerSettingsManager.ScannerCapabilities.ScannerName = e.ScannerName;
            SetScannerCapabilities(e.ScannerName, ScannerSettingsManager.ScannerCapabilities);

            CustomizeSettingsForScanner();

            // Only when the capabilities weren't already stored locally is every predefined
            // profile created, if needed, and published for this scanner.
            if(!bCapabilityExistedInLocal)
            {
                foreach(PredefineScanProfileID id in Enum.GetValues(typeof(PredefineScanProfileID)))
                {
                    CheckToCreatePredefineScanProfile(e.ScannerName, id);
                    Storage.GetProfile().PublishScanProfile(e.ScannerName, GetPredefineScanProfileName(id)); 
                }
            }

            // Skipped while job scan settings are being created. A scanner new to the job gets a
            // ScanSettings with two load actions, applied in order: use the Default predefined
            // profile, then load the last scan settings. Otherwise the job's settings for this
            // scanner become current if they aren't already.
            if (!CreateJobsScanSettingsInProgressFlag && CurrentJobSettings != null)
            {
                if(CurrentJobSettings.IsNewScanner(e.ScannerName))
                {
                    List<LoadAction> loadActionList = new List<LoadAction>();
                    loadActionList.Add(new LoadAction(LoadActionID.CheckToUsePredefineScanProfile, PredefineScanProfileID.Default));
                    loadActionList.Add(new LoadAction(LoadActionID.CheckToLoadLastScanSettings));
                    ScanSettings scanSettings = new ScanSettings(e.ScannerName, loadActionList);

                    CurrentJobSettings.AddScanSettings(scanSettings);
                    SetCurrentScanSettings(CurrentJobSettings.GetScanSettings(e.ScannerName));
                }
                else if(CurrentScanSettings == null || CurrentScanSettings.ScannerName != e.ScannerName)
                {
                    SetCurrentScanSettings(CurrentJobSettings.GetScanSettings(e.ScannerName));
                }
            }
            // On the first local sight of the scanner, the job's settings for it become current
            // and the profile the job uses for that scanner is loaded.
            if (!bCapabilityExistedInLocal && CurrentJobSettings != null)
            {
                ScanSettings scanSettings = CurrentJobSettings.GetScanSettings(e.ScannerName);
                if(CurrentScanSettings != scanSettings)
                {
                    SetCurrentScanSettings(scanSettings);
                }
                string strUsedScanProfileName = CurrentJobSettings.GetScanProfileNameUsedForScanner(e.ScannerName);
                LoadScanProfile(strUsedScanProfileName, e.ScannerName); 
            }
            // This is set on every path that reaches the end. A later reservation of the same
            // scanner, with unchanged current settings, then returns early without reapplying
            // them.
            m_CurrentScannerReserved = true;
        }
        #endregion

        #region BaseSetting event handler
        private void ScannerSettingsManager_ControllerChanged(object sender, ChangedEventArgs e)
        {
        }

        private void VrsImageManager_ControllerChanged(object sender, ChangedEventArgs e)
        {
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Splits setting IDs into three lists: ScanSettingsApplication goes to ScanSettings,
        /// ScanSettingsDocument to JobSettings and ScanSettingsApp to AppSettings. IDs in none of
        /// the lists belong to no category. The undoable setters snapshot only the ScanSettings
        /// list, so changes to IDs outside it aren't captured in undo snapshots.
        /// </summary>
        private void Init_ScanSettingsCategory()
        {
            List<ScanSettingsID> ScanSettingsApplication = new List<ScanSettingsID>();
            List<ScanSettingsID> ScanSettingsDocument = new List<ScanSettingsID>();
            List<ScanSettingsID> ScanSettingsApp = new List<ScanSettingsID>();

            ScanSettingsApp.Add(ScanSettingsID.ECoverOpenAutoResolve);
            ScanSettingsApp.Add(ScanSettingsID.EOutOfPaperAutoResolve);
            ScanSettingsApp.Add(ScanSettingsID.EPaperJamAutoResolve);
            ScanSettingsApp.Add(ScanSettingsID.EMultiFeedAutoResolve);

            ScanSettingsApplication.Add(ScanSettingsID.ColorDPI);
            ScanSettingsApplication.Add(ScanSettingsID.NonColorDPI);
            ScanSettingsApplication.Add(ScanSettingsID.Feeder);
            ScanSettingsApplication.Add(ScanSettingsID.PaperSize);
            ScanSettingsApplication.Add(ScanSettingsID.Sides);
            ScanSettingsApplication.Add(ScanSettingsID.SidesADF);
            ScanSettingsApplication.Add(ScanSettingsID.PaperOrientation);
            ScanSettingsApplication.Add(ScanSettingsID.MultiFeedDetect);
            ScanSettingsApplication.Add(ScanSettingsID.MultiFeedAction);
            ScanSettingsApplication.Add(ScanSettingsID.MultiFeedSensitivityRange);
            ScanSettingsApplication.Add(ScanSettingsID.FeederSpeed);
            ScanSettingsApplication.Add(ScanSettingsID.BWColorDropout);
            ScanSettingsApplication.Add(ScanSettingsID.GrayColorDropout);

            ScanSettingsApplication.Add(ScanSettingsID.AutoDeskew);
            ScanSettingsApplication.Add(ScanSettingsID.AutoCrop);
            ScanSettingsApplication.Add(ScanSettingsID.DeskewContent);
            ScanSettingsApplication.Add(ScanSettingsID.DeskewEdges);
            ScanSettingsApplication.Add(ScanSettingsID.EdgeCleanup);
            ScanSettingsApplication.Add(ScanSettingsID.EdgeFill);
            ScanSettingsApplication.Add(ScanSettingsID.FillHoles);
            ScanSettingsApplication.Add(ScanSettingsID.BlankPageContentSensitivity);
            ScanSettingsApplication.Add(ScanSettingsID.BlankPageIgnoreHoles);
            ScanSettingsApplication.Add(ScanSettingsID.AutoOrientation);
            ScanSettingsApplication.Add(ScanSettingsID.RotateFront);
            ScanSettingsApplication.Add(ScanSettingsID.RotateBack);
            ScanSettingsApplication.Add(ScanSettingsID.BrightnessBW);
            ScanSettingsApplication.Add(ScanSettingsID.BrightnessGray);
            ScanSettingsApplication.Add(ScanSettingsID.BrightnessColor);
            ScanSettingsApplication.Add(ScanSettingsID.ContrastBW);
            ScanSettingsApplication.Add(ScanSettingsID.ContrastGray);
            ScanSettingsApplication.Add(ScanSettingsID.ContrastColor);
            ScanSettingsApplication.Add(ScanSettingsID.GammaGray);
            ScanSettingsApplication.Add(ScanSettingsID.GammaColor);
            ScanSettingsApplication.Add(ScanSettingsID.AutoBrightness);
            ScanSettingsApplication.Add(ScanSettingsID.AdvancedClarity);
            ScanSettingsApplication.Add(ScanSettingsID.AdvancedClarityQuality);
            ScanSettingsApplication.Add(ScanSettingsID.AnalyzeColor);
            ScanSettingsApplication.Add(ScanSettingsID.IgnorePictures);
            ScanSettingsApplication.Add(ScanSettingsID.LineWeight);
            ScanSettingsApplication.Add(ScanSettingsID.DespeckleSize);
            ScanSettingsApplication.Add(ScanSettingsID.EColorDetect);
            ScanSettingsApplication.Add(ScanSettingsID.ColorDetectObject);
            ScanSettingsApplication.Add(ScanSettingsID.ColorDetectIgnoreBGColor);
            ScanSettingsApplication.Add(ScanSettingsID.ColorDetectContentSensitivity);
            ScanSettingsApplication.Add(ScanSettingsID.ColorDetectObjectSensitivity);
            ScanSettingsApplication.Add(ScanSettingsID.BackgroundSmoothing);
            ScanSettingsApplication.Add(ScanSettingsID.BackgroundSmoothness);
            ScanSettingsApplication.Add(ScanSettingsID.SnapToWhite);
            ScanSettingsApplication.Add(ScanSettingsID.BackgroundSmoothingColor);
            ScanSettingsApplication.Add(ScanSettingsID.UseHVRS);

            ScanSettingsApplication.Add(ScanSettingsID.RescanFeeder);
            ScanSettingsApplication.Add(ScanSettingsID.DeleteBlankPage);
            ScanSettingsApplication.Add(ScanSettingsID.EOutputColorMode);
            ScanSettingsApplication.Add(ScanSettingsID.DriverSettings);
            ScanSettingsApplication.Add(ScanSettingsID.LongPaper);
            ScanSettingsApplication.Add(ScanSettingsID.Halftone);
            ScanSettingsApplication.Add(ScanSettingsID.HalftoneDensity);
            ScanSettingsApplication.Add(ScanSettingsID.MergeSides);

            ScanSettingsDocument.Add(ScanSettingsID.SaveMasterImage);
            ScanSettingsDocument.Add(ScanSettingsID.MasterImageColorMode);
            ScanSettingsDocument.Add(ScanSettingsID.PatchCodeReading);
            ScanSettingsDocument.Add(ScanSettingsID.PatchCodeSearchDirections);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeReading);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeTypes);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeCheckSum);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeMaxPerPage);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeMinLength);
            ScanSettingsDocument.Add(ScanSettingsID.ERawImageColorMode);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeFormat);
            ScanSettingsDocument.Add(ScanSettingsID.BarcodeMaxLength);
            ScanSettingsDocument.Add(ScanSettingsID.DeleteSheetWithPatchCode);
            ScanSettingsDocument.Add(ScanSettingsID.DocumentSeparationBarcodeTypeFlags);
            ScanSettingsDocument.Add(ScanSettingsID.DocumentSeparationEnable);
            ScanSettingsDocument.Add(ScanSettingsID.DocumentSeparationMode);
            ScanSettingsDocument.Add(ScanSettingsID.DocumentSeparationSheetCount);
            ScanSettingsDocument.Add(ScanSettingsID.DocumentSeparationBarcodeWhenValueChanges);
            ScanSettingsDocument.Add(ScanSettingsID.FilterBarcodeTypeFlags);
            ScanSettingsDocument.Add(ScanSettingsID.FolderScan_FolderPath);
            ScanSettingsDocument.Add(ScanSettingsID.IndexFieldsBarcodeEnable);
            ScanSettingsDocument.Add(ScanSettingsID.IndexFieldsBarcodeTypeFlags);
            ScanSettingsDocument.Add(ScanSettingsID.IndexFieldsContainsBarcodes);
            ScanSettingsDocument.Add(ScanSettingsID.PatchCodeType);

            this.ControllerCategories.Add(ScanSettingsCategoryID.ScanSettings, ScanSettingsApplication);
            this.ControllerCategories.Add(ScanSettingsCategoryID.JobSettings, ScanSettingsDocument);
            this.ControllerCategories.Add(ScanSettingsCategoryID.AppSettings, ScanSettingsApp);
        }
        #endregion

        #region Deinitialize 
        public void Exit()
        {            
        }
        #endregion

        #region Setting change propagation action

        private void BlankPageIgnoreHoles_ChangePropagated(object sender, ChangedEventArgs e)
        {
        }

        private void PatchCodeReading_ChangePropagated(object sender, ChangedEventArgs e)
        {
            // Turning patch code reading on resets the search directions to all four orientations,
            // combined as flags. Turning it off leaves the directions unchanged.
            if(e.Changes.ValueChanged && this.PatchCodeReading.Value)
            {
                Orientation orientation = Orientation.Up | Orientation.Right | Orientation.Down | Orientation.Left;
                SetValue(ScanSettingsID.PatchCodeSearchDirections, orientation);
            }
        }

        private void BarcodeMinLength_ChangePropagated(object sender, ChangedEventArgs e)
        {
            // A new minimum above the maximum is clamped straight back while a format is set.
            // Example: minimum 20 with maximum 10 becomes 10.
            Update_BarcodeMinLength();
        }

        private void OutputColorMode_ChangePropagated(object sender, ChangedEventArgs e)
        {
            // Capable and enabled lists are copied separately, each only when its own part
            // changed. A value change recomputes the effective raw image color mode, as do value
            // changes to either dropout and to barcode reading below.
            if(e.Changes.CapableChanged)
            {
                this.EOutputColorMode.CapableValues = new List<ColorMode>(OutputColorMode.CapableValues);
            }

            if(e.Changes.EnabledChanged)
            {
                this.EOutputColorMode.EnabledValues = new List<ColorMode>(OutputColorMode.EnabledValues);
            }
           
            if(e.Changes.ValueChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        private void GrayColorDropout_ChangePropagated(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        private void BWColorDropout_ChangePropagated(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        private void BarcodeReading_ChangePropagated(object sender, ChangedEventArgs e)
        {
            if(e.Changes.ValueChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }
        #endregion

        #region Get/Set values
        /// <summary>
        /// Returns null both for an ID with no controller and for a controller that isn't a
        /// Setting, such as a button. A null result can't tell those cases apart from a stored null
        /// value.
        /// </summary>
        public object GetValue(ScanSettingsID scanSettingsID)
        {
            Controller controller = GetController(scanSettingsID);
            if(controller != null)
            {
                if (controller is Setting)
                {
                    return ((Setting)controller).ValueObject;
                }

                return null;
            }
            return null;
        }

        public ControllerStates<ScanSettingsID> GetControllerStates(ScanSettingsCategoryID scanSettingsCategoryID)
        {
            // Snapshots the states of the controllers whose IDs Init_ScanSettingsCategory placed
            // in this category.
            return this.Accessor.SaveControllerStates(this.ControllerCategories[scanSettingsCategoryID]);
        }

        public bool SetValue(ScanSettingsID scanSettingsID, object oValue, bool bUndoable)
        {
            //SettingsManager uses this method to set values, we need to check if 
            //there are any differences or not? If they are same then we will
            //return true else we will be queuing the unwanted properties to
            //scannersettingsmanager everytime
            object currentValue = GetValue(scanSettingsID);
            // A value judged redundant against the current one returns true early, with no write
            // and no undo entry. Otherwise the method also returns true, and failures surface as
            // exceptions from the two-argument SetValue.
            if (EclipseScanManager.IsSettingsRedundance(currentValue, oValue))
            {
                return true;
            }
            // With bUndoable, the ScanSettings category is snapshotted before and after the write,
            // and both snapshots go into one undo entry. Only that category is captured, even when
            // the ID belongs to JobSettings or AppSettings.
            ControllerStates<ScanSettingsID> settingsStateBeforeAction = null;
            if (bUndoable)
            {
                settingsStateBeforeAction = this.Accessor.SaveControllerStates(this.ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
            }

            SetValue(scanSettingsID, oValue);

            if (bUndoable)
            {
                ControllerStates<ScanSettingsID> settingsStateAfterAction = this.Accessor.SaveControllerStates(this.ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
                EclipseScanManager.Instance.UndoRedoManager.Add(this, new EScanSettingsUndoData(settingsStateBeforeAction, settingsStateAfterAction, CreateUndoDescription(scanSettingsID, oValue)));
            }

            return true;
        }

        public void SetValue(ScanSettingsID scanSettingsID, object oValue)
        {
            //BarcodeFormat has been changed. Need to validate it.
            //if it is invalid, we have to throw exception.
            int maxlength;
            string regexStr;

            //Need to validate BarcodeFormat
            switch(scanSettingsID)
            {
                // Only these three IDs are validated before the write. A rejected value throws the
                // indexing exception, but while InAction is set CheckNotInAction throws
                // InvalidOperationException first.
                case ScanSettingsID.BarcodeFormat:
                    // The value is cast to string, so any other type throws InvalidCastException
                    // before validation.
                    if(!FormatString.Validate((string)(oValue), false, out maxlength, out regexStr))
                    {
                        CheckNotInAction();

                        throw CommonException.ExceptionFactory.CreateException(CommonException.IndexingExceptionEnum.Indexing_Parse_Format_Failed, new Dictionary<CommonException.IndexingExceptionParamEnum, object>() { { CommonException.IndexingExceptionParamEnum.InvalidParam, this.BarcodeFormat.Value } });
                    }
                    break;
                case ScanSettingsID.DocumentSeparationEnable:
                    // Tests the conflict using the new enable value with the current mode. The
                    // mode case below tests the current enable value with the new mode.
                    if(IsDSBarcodeConflictWithIndexFieldsBarcode((bool)oValue, this.DocumentSeparationMode.Value))
                    {
                        CheckNotInAction();

                        throw CommonException.ExceptionFactory.CreateException(CommonException.IndexingExceptionEnum.DocumentSeparation_Error);
                    }
                    break;
                case ScanSettingsID.DocumentSeparationMode:
                    if(IsDSBarcodeConflictWithIndexFieldsBarcode(this.DocumentSeparationEnable.Value, (DocumentSeparationMode)oValue))
                    {
                        CheckNotInAction();

                        throw CommonException.ExceptionFactory.CreateException(CommonException.IndexingExceptionEnum.DocumentSeparation_Error);
                    }
                    break;
            }

            Controller controller = GetController(scanSettingsID);
            // An ID whose controller isn't a Setting throws ArgumentException carrying the ID
            // name. This includes an ID with no controller, because the is-test fails on null.
            if(!(controller is Setting))
            {
                throw new ArgumentException(scanSettingsID.ToString());
            }

            ((Setting)controller).ValueObject = oValue;
        }

        /// <summary>
        /// Throws InvalidOperationException only while InAction is set, and otherwise does nothing.
        /// </summary>
        public void CheckNotInAction()
        {
            if(this.InAction)
            {
                throw new InvalidOperationException();
            }
        }

        public void PushController(ScanSettingsID scanSettingsID, bool bUndoable)
        {
            // This uses the same snapshot pattern as the undoable SetValue, with an empty value
            // for the undo description. There is no redundancy check here, so every push with
            // bUndoable adds an undo entry.
            ControllerStates<ScanSettingsID> settingsStateBeforeAction = null;
            if (bUndoable)
            {
                settingsStateBeforeAction = this.Accessor.SaveControllerStates(this.ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
            }

            PushController(scanSettingsID);

            if (bUndoable)
            {
                ControllerStates<ScanSettingsID> settingsStateAfterAction = this.Accessor.SaveControllerStates(this.ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
                EclipseScanManager.Instance.UndoRedoManager.Add(this, new EScanSettingsUndoData(settingsStateBeforeAction, settingsStateAfterAction, CreateUndoDescription(scanSettingsID, string.Empty)));
            }
        }

        public void PushController(ScanSettingsID scanSettingsID)
        {
            Controller controller = GetController(scanSettingsID);
            // Only ButtonController IDs can be pushed. Any other controller, or none, throws
            // ArgumentException before anything is pushed.
            if(!(controller is ButtonController))
            {
                throw new ArgumentException(scanSettingsID.ToString());
            }

            ((ButtonController)controller).Push();
        }
        #endregion
    }
}
