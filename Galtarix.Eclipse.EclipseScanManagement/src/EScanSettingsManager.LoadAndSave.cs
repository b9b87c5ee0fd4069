/*
 * Keeps the live settings controllers and the persisted settings objects in step: it copies
 * controller values into the current job and scan settings, switches which job and scan settings
 * are current, loads scanner capabilities, runs queued load actions, and creates, loads, saves,
 * renames, deletes and compares scan profiles in profile storage. The usual path is
 * SetCurrentJobSettings, then SetCurrentScanSettings, which loads capabilities and controller
 * states and then runs pending load actions. LoadScanProfile then applies a stored profile on top.
 * Pending controller edits are flushed into the current settings object before it is switched,
 * saved or compared. The flags IsScanSettingsControllerValueChanged, LastScanSettingsList, the
 * current profile fields and m_bIsNotMatch are shared by these methods.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    public partial class EScanSettingsManager : ControllerGroupManager, Galtarix.Eclipse.Tools.IUndoableManager
    {
        #region IScanSettingsManager Members

        #region CheckToRefreshScanSettings
        /// <summary>
        /// Copies the job-settings controller values into CurrentJobSettings, but only when an edit
        /// is pending or nothing has been stored yet. Unlike the scan-settings version, it does not
        /// check the scan mode.
        /// </summary>
        public void CheckToRefreshJobSettings()
        {
            if (CurrentJobSettings != null)
            {
                // An empty state collection counts as stale, so the first call after new job
                // settings are assigned always takes a snapshot, even with no edits.
                if ((IsJobSettingsControllerValueChanged) || (CurrentJobSettings.JobSettingsControllerStates.Count == 0))
                {
                    // The InvalidOperationException is thrown and caught right away so that it can
                    // be logged here and rethrown as EclipseExceptionEx. Only the stability check
                    // is inside the try.
                    try
                    {
                        if (!IsStateStable())
                            throw new InvalidOperationException();
                    }
                    catch (InvalidOperationException e)
                    {
                        LogManager.Log(this, e, LogLevel2.Error);
                        throw new EclipseExceptionEx(e.Message, e);
                    }

                    // Replaces the whole stored collection with a fresh snapshot of the
                    // JobSettings controller category. It is not a merge, so controllers outside
                    // that category are not kept in it.
                    CurrentJobSettings.JobSettingsControllerStates = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.JobSettings]);
                    // The dirty flag is cleared only after the snapshot succeeds. If the stability
                    // check throws, the flag stays set and the next call tries again.
                    IsJobSettingsControllerValueChanged = false;
                }
            }
        }

        /// <summary>
        /// This does nothing unless scan settings exist, they are dirty or empty, and no scan runs
        /// (the settings are being set up). While a scan runs, edits stay marked dirty until it
        /// ends.
        /// </summary>
        public void CheckToRefreshScanSettings()
        {
            if (CurrentScanSettings != null)
            {
                if ((IsScanSettingsControllerValueChanged) || (CurrentScanSettings.ScanSettingsControllerStates.Count == 0))
                {
                    if (this.EclipseScanManager.CurrentScanMode == ScanMode.Normal)
                    {
                        Refresh_ScanSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the scan-settings controller category into CurrentScanSettings without
        /// checking the dirty flag or the scan mode. The caller must have non-null
        /// CurrentScanSettings.
        /// </summary>
        public void Refresh_ScanSettings()
        {
            // The settings must belong to the scanner that is current now. Otherwise controller
            // values of one scanner would be stored in another scanner's settings. This exception
            // is thrown bare, not wrapped like the one below.
            if (CurrentScanSettings.ScannerName != CurrentScannerName)
                throw new InvalidOperationException();
            try
            {
                if (!IsStateStable())
                    throw new InvalidOperationException();
            }
            catch (InvalidOperationException e)
            {
                LogManager.Log(this, e, LogLevel2.Error);
                throw new EclipseExceptionEx(e.Message, e);
            }


            // Same replace-not-merge snapshot as the job version, limited to the ScanSettings
            // category.
            CurrentScanSettings.ScanSettingsControllerStates = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
            IsScanSettingsControllerValueChanged = false;
        }
        #endregion
        #region LastScanSettingsList
        /// <summary>
        /// Holds controller states that can be reapplied later by the CheckToLoadLastScanSettings
        /// load action. SetCurrentScanSettings fills it with the outgoing settings' states, and
        /// clearing the job settings nulls it.
        /// </summary>
        public ControllerStates<ScanSettingsID> LastScanSettingsList
        {
            get { return m_lastScanSettingsList; }
            set { m_lastScanSettingsList = value; }
        }

        /// <summary>
        /// Takes a fresh snapshot of the current scan-settings controllers, so a later
        /// Load_SettingsUsedForLastScanner can restore these exact values.
        /// </summary>
        internal void Refresh_SettingsUsedForLastScanner()
        {
            LastScanSettingsList = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
        }

        /// <summary>
        /// Reapplies the remembered controller states. It does nothing when none were remembered.
        /// </summary>
        internal void Load_SettingsUsedForLastScanner()
        {
            if (LastScanSettingsList == null)
                return;
            // The load, the optional driver default and the scanner customization run inside one
            // Transaction call. CustomizeSettingsForScanner runs last, so its adjustments win over
            // the remembered values.
            Transaction(() =>
            {
                Load_Settings(LastScanSettingsList);
                // On the very first reservation of the scanner, the remembered driver settings are
                // replaced by the scan manager's DefaultDriverSettings. The false argument is
                // passed through to SetValue as given.
                if (m_bTheScannerIsReservedForVeryFirstTime)
                {
                    SetValue(ScanSettingsID.DriverSettings, this.EclipseScanManager.ScanManager.DefaultDriverSettings, false);
                }
                CustomizeSettingsForScanner();
            });

            // Runs after the transaction, so the snapshot taken here includes the driver default
            // and the customizations. Like any CheckToRefreshScanSettings call, it only snapshots
            // in Normal mode.
            CheckToRefreshScanSettings();
        }

        internal void Clear_SettingsUsedForLastScanner()
        {
            LastScanSettingsList = null;
        }
        #endregion

        #region CheckToLoadScannerCapabilities
        /// <summary>
        /// Returns null when storage has no capabilities stream for the scanner. Otherwise it
        /// deserializes the stream under the "ScannerCapabilities" root, and the using block
        /// disposes the stream either way.
        /// </summary>
        public ScannerCapabilities GetScannerCapabilities(string strScannerName)
        {
            using (System.IO.Stream stream = Storage.GetProfile().GetScannerCapabilities(strScannerName))
            {
                if (stream == null)
                {
                    return null;
                }

                ScannerCapabilities scannerCapabilities = TextDeserializer.ReadStream<ScannerCapabilities>(stream, "ScannerCapabilities", true);
                return scannerCapabilities;
            }
        }

        /// <summary>
        /// Serializes the capabilities under the same "ScannerCapabilities" root that
        /// GetScannerCapabilities reads back. The profile stores them under the scanner name.
        /// </summary>
        public void SetScannerCapabilities(string strScannerName, ScannerCapabilities scannerCapabilities)
        {
            using (System.IO.Stream stream = TextSerializer.WriteStream("ScannerCapabilities", scannerCapabilities))
            {
                Storage.GetProfile().CreateScannerCapabilities(stream, strScannerName);
            }
        }

        /// <summary>
        /// Loads a scanner's capabilities only when a different scanner's capabilities are
        /// currently loaded. A missing capabilities file is an error rather than a null result.
        /// </summary>
        public void CheckToLoadScannerCapabilities(String strScannerName)
        {
            // The comparison is by name only. Calling it again for the scanner already loaded
            // costs nothing and does not unreserve anything.
            if (ScannerSettingsManager.ScannerCapabilities.ScannerName == strScannerName)
            {
                return;
            }

            ScannerCapabilities scannerCapabilities = GetScannerCapabilities(strScannerName);
            if (scannerCapabilities == null)
            {
                // The message names the full file path that storage expected, so a missing
                // capabilities file can be found on disk.
                throw new FileNotFoundException(String.Format(Resources.Msg_FileNotFoundFormat, Storage.GetProfile().GetScannerCapabilitiesFullFileName(strScannerName)));
            }

            // The reserved scanner is released before another scanner's capabilities replace the
            // loaded ones. When the current scanner is the reserved one, the reservation is kept.
            if (CurrentScannerName != ReservedScannerName)
            {
                this.EclipseScanManager.UnreserveScanner();
            }

            ScannerSettingsManager.LoadCapabilities(scannerCapabilities);
        }
        #endregion
        #region CurrentJobSettings
        /// <summary>
        /// Makes jobScanSettings the current job, or clears it when null, and then reapplies its
        /// scan settings, queued load actions, folder-scan source and job controller values. The
        /// changed event fires only when the reference actually changes.
        /// </summary>
        public void SetCurrentJobSettings(JobSettings jobScanSettings)
        {
            // Only when an existing job is being cleared, the live folder-scan path is written
            // into the FolderScan_FolderPath setting and the folder-scan object is copied into the
            // outgoing job, so both are saved with it.
            if ((jobScanSettings == null) && (CurrentJobSettings != null))
            {
                // Save Current Folder-Scan-Path to profile before unplugged
                string fsPath = ScannerSource.FolderScan.FolderPath;
                // A null path is stored as an empty string.
                if (fsPath == null)
                    fsPath = string.Empty;
                SetValue(ScanSettingsID.FolderScan_FolderPath, fsPath);
                CurrentJobSettings.FolderScan = ScannerSource.FolderScan;
            }

            // Change is judged by reference, so passing the same instance again skips the refresh
            // and the event but still reapplies everything below.
            bool bJobSettingsChanged = !ReferenceEquals(CurrentJobSettings, jobScanSettings);
            // The reservation flag is reset on every call, whether or not the job changed.
            m_CurrentScannerReserved = false;
            if (bJobSettingsChanged)
            {
                // Called while the outgoing job is still current, before the field is replaced.
                CheckToRefreshSettings();

                m_currentJobSettings = jobScanSettings;
            }

            if (CurrentJobSettings != null)
            {
                // Switches to the job's active scan settings first. This loads capabilities and
                // scan controller values before the job-level values below are applied.
                SetCurrentScanSettings(CurrentJobSettings.GetActiveScanSettings());

                // Load actions queued on the job run once, and the list is then cleared. A later
                // call with the same job does not repeat them.
                foreach (LoadAction loadSettingsAction in CurrentJobSettings.LoadActionList)
                {
                    JobSettings_ExecuteLoadAction(loadSettingsAction);
                }
                CurrentJobSettings.LoadActionList.Clear();

                // Restores the folder-scan source from the job. This is the counterpart of the
                // copy made when a job is cleared.
                ScannerSource.FolderScan = CurrentJobSettings.FolderScan;

                // Job controller states are loaded after the scan settings, so job-level values
                // are the last ones written to the controllers.
                if (CurrentJobSettings.JobSettingsControllerStates != null)
                {
                    Load_Settings(CurrentJobSettings.JobSettingsControllerStates);
                }
            }
            else
            {
                // With no job, the scan settings, the remembered last-scanner states and the last
                // scanned page are all cleared.
                SetCurrentScanSettings(null);
                Clear_SettingsUsedForLastScanner();
                ClearLastPageScanned();
            }

            if (bJobSettingsChanged && CurrentJobSettingsChanged != null)
            {
                CurrentJobSettingsChanged(this, new EventArgs());
            }
        }
        #endregion
        #region CurrentScanSettings
        /// <summary>
        /// Makes scanSettings current. It flushes pending edits into the outgoing settings, loads
        /// capabilities and controller values for the incoming ones, runs their queued load
        /// actions, and snapshots the result.
        /// </summary>
        public void SetCurrentScanSettings(ScanSettings scanSettings)
        {
            // Computed before the flush, so it reflects whether the caller passed a different
            // instance.
            bool bCurrentScanSettingsChanged = !ReferenceEquals(CurrentScanSettings, scanSettings);
            // Saves pending edits into the outgoing settings while they are still current, so
            // their values are not lost at the switch.
            CheckToRefreshScanSettings();
            if (bCurrentScanSettingsChanged)
            {
                if (CurrentScanSettings != null)
                {
                    // The outgoing settings' states are remembered for a later
                    // CheckToLoadLastScanSettings load action.
                    LastScanSettingsList = CurrentScanSettings.ScanSettingsControllerStates;
                }

                // A switch to settings for a scanner other than the reserved one releases the
                // reservation. A switch to null keeps it.
                if (scanSettings != null && scanSettings.ScannerName != ReservedScannerName)
                {
                    this.EclipseScanManager.UnreserveScanner();
                }

                m_currentScanSettings = scanSettings;

                // The undo history refers to the previous settings, so it is dropped on every
                // switch.
                this.EclipseScanManager.UndoRedoManager.Clear();
            }

            if (CurrentScanSettings != null)
            {
                // Assumes a current job exists whenever scan settings are set. The job records
                // which scanner its active settings belong to.
                CurrentJobSettings.ActiveScannerName = CurrentScanSettings.ScannerName;

                // Capabilities for this scanner are loaded before its controller states inside the
                // same Transaction call.
                Transaction(() =>
                {
                    CheckToLoadScannerCapabilities(CurrentScanSettings.ScannerName);

                    if (CurrentScanSettings.ScanSettingsControllerStates != null)
                    {
                        Load_Settings(CurrentScanSettings.ScanSettingsControllerStates);
                    }
                });

                // Queued scan load actions run after the transaction and are then cleared, so they
                // apply once, on the first activation.
                foreach (LoadAction loadSettingsAction in CurrentScanSettings.LoadActionList)
                {
                    ScanSettings_ExecuteLoadAction(loadSettingsAction);
                }
                CurrentScanSettings.LoadActionList.Clear();

                //Fill-in the values for the ErrorHandling in case the values were initialized previously.
                SetValue(ScanSettingsID.ECoverOpenAutoResolve, CurrentJobSettings.CoverOpenAutoResolve);
                // Along with the line above, the four auto-resolve error options are always taken
                // from the job, overriding whatever the scan settings or the load actions set.
                SetValue(ScanSettingsID.EOutOfPaperAutoResolve, CurrentJobSettings.OutOfPaperAutoResolve);
                SetValue(ScanSettingsID.EPaperJamAutoResolve, CurrentJobSettings.PaperJamAutoResolve);
                SetValue(ScanSettingsID.EMultiFeedAutoResolve, CurrentJobSettings.MultiFeedAutoResolve);

                // Snapshots the final controller values back into the settings. In Normal mode,
                // the settings object then holds what the user sees.
                CheckToRefreshScanSettings();
                // Records a baseline copy only in the setup scan modes.
                SaveCurrentSettingsAsOriginalScanSettings();
            }

            if (bCurrentScanSettingsChanged && CurrentScanSettingsChanged != null)
            {
                CurrentScanSettingsChanged(this, new EventArgs());
            }
        }
        #endregion
        #region ExecuteLoadAction

        /// <summary>
        /// Only ApplyDefaultJobsSettings is acted on. Any other load action ID on a job is ignored.
        /// </summary>
        private void JobSettings_ExecuteLoadAction(LoadAction loadSettingsAction)
        {
            switch (loadSettingsAction.LoadActionID)
            {
                case LoadActionID.ApplyDefaultJobsSettings:
                    ApplyDefaultJobSettings();
                    break;
            }
        }

        /// <summary>
        /// Applies a scan-settings load action. LoadActionData must hold a PredefineScanProfileID
        /// for both profile-related actions, because it is cast without a check.
        /// </summary>
        private void ScanSettings_ExecuteLoadAction(LoadAction loadSettingsAction)
        {
            switch (loadSettingsAction.LoadActionID)
            {
                case LoadActionID.ApplyPredefineScanProfile:
                    // Predefined profile IDs without a case here fall through and change nothing.
                    switch ((PredefineScanProfileID)loadSettingsAction.LoadActionData)
                    {
                        case PredefineScanProfileID.Default:
                            ApplyDefaultScanProfileSettings();
                            break;
                        case PredefineScanProfileID.Automatic:
                            ApplyAutomaticScanProfileSettings();
                            break;
                        case PredefineScanProfileID.Color:
                            ApplyColorScanProfileSettings();
                            break;
                        case PredefineScanProfileID.NetworkScanner:
                            ApplyNetworkScannerScanProfileSettings();
                            break;
                        case PredefineScanProfileID.FolderScan:
                            ApplyFolderScanScanProfileSettings();
                            break;
                    }
                    break;
                case LoadActionID.CheckToUsePredefineScanProfile:
                    String sScanProfileName = GetPredefineScanProfileName((PredefineScanProfileID)loadSettingsAction.LoadActionData);
                    // Loads the stored predefined profile only if it exists for the current
                    // scanner. Otherwise the action has no effect.
                    if (Storage.GetProfile().IsScanProfileExisted(CurrentScannerName, sScanProfileName))
                    {
                        LoadScanProfile(GetPredefineScanProfileName((PredefineScanProfileID)loadSettingsAction.LoadActionData), CurrentScannerName);
                    }
                    break;
                case LoadActionID.CheckToLoadLastScanSettings:
                    // Reapplies the controller states remembered from the previous scan settings,
                    // if there are any.
                    Load_SettingsUsedForLastScanner();
                    break;
            }
        }

        /// <summary>
        /// Builds the predefined NetworkScanner profile. It starts from the scanner defaults and
        /// then forces a fixed set of values. Capabilities must already be loaded.
        /// </summary>
        private void ApplyNetworkScannerScanProfileSettings()
        {
            if (ScannerCapabilities == null)
            {
                throw new InvalidOperationException();
            }

            Transaction(() =>
            {
                // Resets to the scanner's defaults first, so every setting not named below has its
                // default value rather than a leftover one.
                ApplyDefaultSettings(CurrentScannerName, true);

                SetValue(ScanSettingsID.EOutputColorMode, ColorMode.Grayscale);
                SetValue(ScanSettingsID.BWColorDropout, ColorDropout.Red);
                SetValue(ScanSettingsID.ColorDPI, 200);
                SetValue(ScanSettingsID.NonColorDPI, 200);
                SetValue(ScanSettingsID.Feeder, ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.RescanFeeder, ScannerSetting.Feeder.ADF);
                SetValue(ScanSettingsID.MultiFeedDetect, false);
                SetValue(ScanSettingsID.MultiFeedAction, ErrorAction.ReturnError);
                SetValue(ScanSettingsID.Sides, ScannerSetting.Sides.SingleSided);
                SetValue(ScanSettingsID.SidesADF, ScannerSetting.Sides.SingleSided);
                // Fast feeder speed is set only when the scanner supports it. Otherwise the
                // default from the reset above stays.
                if (FeederSpeed.ValueCapable(Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast))
                {
                    SetValue(ScanSettingsID.FeederSpeed, Galtarix.Eclipse.Toolkit.ScannerSetting.FeederSpeed.Fast);
                }
                SetValue(ScanSettingsID.RotateFront, Rotation.Rotate_0);
                SetValue(ScanSettingsID.RotateBack, Rotation.Rotate_0);
                SetValue(ScanSettingsID.AutoDeskew, true);
                SetValue(ScanSettingsID.AutoCrop, false);
                SetValue(ScanSettingsID.EdgeCleanup, false);
                SetValue(ScanSettingsID.EdgeFill, false);
                SetValue(ScanSettingsID.FillHoles, false);
                SetValue(ScanSettingsID.DeleteBlankPage, true);
                SetValue(ScanSettingsID.AutoOrientation, true);
                SetValue(ScanSettingsID.AutoBrightness, true);
                SetValue(ScanSettingsID.AdvancedClarity, true);
                // One step above the range minimum. For example, a range starting at 1 gives 2.
                SetValue(ScanSettingsID.AdvancedClarityQuality, ((AdvancedClarityQuality.Range.Min + 1)));
                // The integer midpoint of the range. For example, Min 1 and Max 4 give 5 / 2 = 2,
                // rounded down.
                SetValue(ScanSettingsID.LineWeight, ((LineWeight.Range.Min + LineWeight.Range.Max) / 2));
                SetValue(ScanSettingsID.DespeckleSize, 0);
                SetValue(ScanSettingsID.EColorDetect, false);
                SetValue(ScanSettingsID.ColorDetectObject, false);
                SetValue(ScanSettingsID.BackgroundSmoothing, false);

                // Runs last inside the transaction, so scanner-specific adjustments override the
                // fixed values above.
                CustomizeSettingsForScanner();
            });
        }
        #endregion
        #region ApplyTemplate
        /// <summary>
        /// Pushes stored controller states into the live controllers. Every settings and profile
        /// load in this class goes through this method.
        /// </summary>
        public void Load_Settings(ControllerStates<ScanSettingsID> controllerStates)
        {
            Accessor.LoadControllerStates(controllerStates);
        }
        #endregion

        #region Template
        /// <summary>
        /// Merges a template into the current job, then reloads the live controllers from the
        /// merged scan and job states, with the job values applied last.
        /// </summary>
        public void Template_ApplyTemplate(JobSettings jobSettings)
        {
            Transaction(() =>
            {
                CurrentJobSettings.Template_ApplyTemplate(jobSettings);

                Load_Settings(CurrentScanSettings.ScanSettingsControllerStates);

                Load_Settings(CurrentJobSettings.JobSettingsControllerStates);

                // Compares the job's active scanner after the merge with the template's. Scanner
                // customization is reapplied only when they differ.
                if (CurrentJobSettings.ActiveScannerName != jobSettings.ActiveScannerName)
                {
                    CustomizeSettingsForScanner();
                }
            });

            // Runs after the transaction has finished loading the template values.
            CheckToRefreshSettings();
        }
        #endregion

        /// <summary>
        /// Outside the three setup modes this does nothing, and OriginalControllerStates keeps its
        /// previous value.
        /// </summary>
        public void SaveCurrentSettingsAsOriginalScanSettings()
        {
            if ((this.EclipseScanManager.CurrentScanMode == ScanMode.SETUP)
             || (this.EclipseScanManager.CurrentScanMode == ScanMode.SETUP4TWAIN)
             || (this.EclipseScanManager.CurrentScanMode == ScanMode.SETUP4ISIS))
            {
                OriginalControllerStates = Accessor.SaveControllerStates(ControllerCategories[ScanSettingsCategoryID.ScanSettings]);
            }
        }

        #region NeedResolvePredefinedScanProfile
        public bool NeedResolvePredefinedScanProfile { get; set; }
        #endregion

        #region RestorePredefineProfiles
        /// <summary>
        /// Rebuilds the predefined profiles. For every known scanner and every
        /// PredefineScanProfileID value, the stored profile is deleted and then recreated. For
        /// example, with two scanners each predefined profile is rewritten twice, once per scanner.
        /// </summary>
        public void RestorePredefineProfiles()
        {
            List<String> theScannerList = ScannerNameList;
            foreach (String sTheScannerName in theScannerList)
            {
                foreach (PredefineScanProfileID profileID in Enum.GetValues(typeof(PredefineScanProfileID)))
                {
                    String strProfileName = GetPredefineScanProfileName(profileID);

                    Storage.GetProfile().DeleteScanProfile(sTheScannerName, strProfileName);
                    // Since the delete comes first, the existence check inside always finds no
                    // profile and writes a fresh one.
                    CheckToCreatePredefineScanProfile(sTheScannerName, profileID);
                }
            }
            // The "FolderScan" pseudo-scanner gets its own capabilities and profiles here.
            InstallScanProfiles();

            // Reloads the selected profile from the rebuilt files, so the live controllers reflect
            // the restored content.
            LoadScanProfile(CurrentScanProfileName, CurrentScannerName);

            NeedResolvePredefinedScanProfile = false;
        }
        #endregion
        #region ResolvePredefinedProfilesForCurrentUICulture
        /// <summary>
        /// Only records that predefined profiles need resolving and which culture was in effect
        /// before. It does no storage work itself.
        /// </summary>
        public void ResolvePredefinedProfilesForCurrentUICulture(string oldCulture)
        {
            NeedResolvePredefinedScanProfile = true;
            _lastUICulture = oldCulture;
        }
        #endregion

        #region CheckToUpdatePredefineScanProfile
        /// <summary>
        /// Creates the predefined profile for a scanner only when no profile with that name exists
        /// yet. Existing profiles are never overwritten here.
        /// </summary>
        public void CheckToCreatePredefineScanProfile(String strScannerName, PredefineScanProfileID predefineScanProfileID)
        {
            if (String.IsNullOrEmpty(strScannerName))
            {
                throw new ArgumentException();
            }

            String strDefaultScanProfileName = GetPredefineScanProfileName(predefineScanProfileID);
            if (!Storage.GetProfile().IsScanProfileExisted(strScannerName, strDefaultScanProfileName))
            {
                // The new profile holds only an ApplyPredefineScanProfile action and no controller
                // values. Its real settings are built when LoadScanProfile runs that action and
                // saves the result back.
                List<LoadAction> loadActionList = new List<LoadAction>() { new LoadAction(LoadActionID.ApplyPredefineScanProfile, predefineScanProfileID) };
                ScanSettings predefineScanSettings = new ScanSettings(strScannerName, loadActionList);

                String strPredefineScanProfileName = GetPredefineScanProfileName(predefineScanProfileID);
                SaveScanSettingsToScanProfile(predefineScanSettings, strPredefineScanProfileName);
            }
        }

        #endregion
        #region InstallScanProfiles
        /// <summary>
        /// Writes predefined capabilities for the "FolderScan" pseudo-scanner, then deletes and
        /// recreates each predefined profile for it.
        /// </summary>
        public void InstallScanProfiles()
        {
            try
            {
                // Save FolderScan's capabilities to ScannerFolder.
                ScannerCapabilities folderScanCapabilities = new ScannerCapabilities();
                folderScanCapabilities.SetPredefinedScannerCaps();

                using (Stream stream = TextSerializer.WriteStream("ScannerCapabilities", folderScanCapabilities))
                {
                    // The capabilities are created anew on every call.
                    Storage.GetProfile().CreateScannerCapabilities(stream, "FolderScan");
                }

                foreach (PredefineScanProfileID profileID in Enum.GetValues(typeof(PredefineScanProfileID)))
                {
                    String strProfileName = GetPredefineScanProfileName(profileID);

                    Storage.GetProfile().DeleteScanProfile("FolderScan", strProfileName);
                    CheckToCreatePredefineScanProfile("FolderScan", profileID);
                }
            }
            catch (System.Exception err)
            {
                // Any failure is logged and swallowed. Callers continue even if only part of the
                // folder-scan setup was written.
                LogManager.GetInstance().Log(null, err.ToString(), LogLevel2.Error);
            }
        }
        #endregion

        #region LoadScanProfile
        /// <summary>
        /// Selects a stored profile and pushes its values into the controllers. The profile name is
        /// resolved against CurrentScannerName.
        /// </summary>
        public void LoadScanProfile(string strScanProfileName, string strScannerName)
        {
            SetCurrentScanProfile(strScanProfileName);

            // When the profile does not exist, SetCurrentScanProfile leaves it null and no
            // settings change.
            if (CurrentScanProfile != null)
            {
                // Look into the file if there is such compoments defined.
                Load_Settings(CurrentScanProfile.ScanSettingsControllerStates);

                // Set the controls that are missing in the profile in case caller decides to ignore it.
                if (CurrentScanProfile.LoadActionList.Count > 0)
                {
                    // CheckToUsePredefineScanProfile is turned into ApplyPredefineScanProfile, so
                    // the predefined values are applied directly. Running the original action
                    // would load a stored profile again instead.
                    foreach (LoadAction loadActionData in CurrentScanProfile.LoadActionList)
                    {
                        if (loadActionData.LoadActionID == LoadActionID.CheckToUsePredefineScanProfile)
                        {
                            ScanSettings_ExecuteLoadAction(new LoadAction(LoadActionID.ApplyPredefineScanProfile, loadActionData.LoadActionData));
                        }
                        else
                        {
                            ScanSettings_ExecuteLoadAction(loadActionData);
                        }
                    }
                    // After the actions run, the list is cleared and the profile is saved. The
                    // profile file then holds concrete values, and its actions do not run on the
                    // next load.
                    CurrentScanProfile.LoadActionList.Clear();

                    SaveCurrentScanSettingsToCurrentScanProfile();
                }

                SaveCurrentSettingsAsOriginalScanSettings();

                // Updates the mismatch flag against the freshly loaded profile.
                Calc_IsNotMatch();
            }
        }
        #endregion
        #endregion
        #region CurrentScanProfileName
        /// <summary>
        /// Makes a stored profile current by name. Null is ignored, and an empty or unknown name
        /// clears the selection.
        /// </summary>
        public void SetCurrentScanProfile(string strScanProfileName)
        {
            if (strScanProfileName == null)
            {
                return;
            }

            if (strScanProfileName != String.Empty && Storage.GetProfile().IsScanProfileExisted(CurrentScannerName, strScanProfileName))
            {
                m_currentScanProfile = GetScanProfile(strScanProfileName, CurrentScannerName);
                m_strCurrentScanProfileName = strScanProfileName;
            }
            else
            {
                m_currentScanProfile = null;
                m_strCurrentScanProfileName = String.Empty;
            }

            // Differs only when the requested profile was not found. The list is then reloaded
            // from storage, since it may list a profile that no longer exists.
            if (strScanProfileName != m_strCurrentScanProfileName)
            {
                RefreshScanProfilesList();
            }

            // This flag is set while the mismatch is recalculated and the event handlers run. The
            // finally block resets it even when a handler throws.
            InSetCurrentScanProfile = true;
            try
            {
                Calc_IsNotMatch();
                if (CurrentScanProfileChanged != null)
                {
                    CurrentScanProfileChanged(this, new EventArgs());
                }
            }
            finally
            {
                InSetCurrentScanProfile = false;
            }
        }

        /// <summary>
        /// CreateNew is passed to the storage check, together with the explicit-save flag set to
        /// true.
        /// </summary>
        public void SaveCurrentScanSettingsToNewScanProfile(string scanProfileName)
        {
            SaveCurrentScanSettingsToScanProfile(scanProfileName, SaveMode.CreateNew, true);

            RefreshScanProfilesList();

            SetCurrentScanProfile(scanProfileName);
        }

        public void SaveCurrentScanSettingsToCurrentScanProfile(bool explicitSaveAction)
        {
            // Without a selected profile there is nothing to save into.
            if (String.IsNullOrEmpty(CurrentScanProfileName))
            {
                return;
            }

            SaveCurrentScanSettingsToScanProfile(CurrentScanProfileName, SaveMode.SaveExisting, explicitSaveAction);

            RefreshScanProfilesList();

            SetCurrentScanProfile(CurrentScanProfileName);
        }

        public void SaveCurrentScanSettingsToCurrentScanProfile()
        {
            SaveCurrentScanSettingsToCurrentScanProfile(false);
        }

        /// <summary>
        /// Saves the given settings under their own scanner name, not the current one. The stream
        /// is validated first and disposed after saving.
        /// </summary>
        public void SaveScanSettingsToScanProfile(ScanSettings eclipseScanSettings, string strScanProfileName)
        {
            string strScannerName = eclipseScanSettings.ScannerName;

            Storage.GetProfile().ValidateScanProfile(strScannerName, strScanProfileName);

            using (Stream stream = eclipseScanSettings.ScanSettingsData)
            {
                Storage.GetProfile().SaveScanProfile(stream, strScannerName, strScanProfileName);
            }

            RefreshScanProfilesList();
        }

        /// <summary>
        /// Validates the name, checks it for the requested save mode, flushes pending edits, and
        /// writes a copy of the current settings.
        /// </summary>
        private void SaveCurrentScanSettingsToScanProfile(string strScanProfileName, SaveMode saveMode, bool explicitSaveMode)
        {
            Storage.GetProfile().ValidateScanProfile(CurrentScannerName, strScanProfileName);
            Storage.GetProfile().CheckScanProfile(CurrentScannerName, strScanProfileName, saveMode == SaveMode.CreateNew);

            // Pending controller edits are flushed into CurrentScanSettings first. In a scan mode
            // other than Normal, no flush happens and the last snapshot is saved.
            CheckToRefreshScanSettings();
            // The copy gets an empty load-action list, so the saved profile holds only controller
            // values and no actions that would reapply predefined settings on load.
            ScanSettings scanSettingsToSave = new ScanSettings(CurrentScanSettings) { LoadActionList = new List<LoadAction>() };

            using (Stream stream = scanSettingsToSave.ScanSettingsData)
            {
                Storage.GetProfile().SaveScanProfile(stream, CurrentScannerName, strScanProfileName, explicitSaveMode);
            }

            // Selects the saved profile, which also recalculates the mismatch flag.
            SetCurrentScanProfile(strScanProfileName);
        }

        /// <summary>
        /// Renames the selected profile. It does nothing when no profile is selected.
        /// </summary>
        public void RenameCurrentScanProfileAs(string destinationProfileName)
        {
            if (String.Empty != CurrentScanProfileName)
            {
                // An existing profile with the target name raises a ScanProfileNameAlreadyExist
                // exception carrying that name, before any storage change.
                if (Storage.GetProfile().IsScanProfileExisted(CurrentScannerName, destinationProfileName))
                {
                    var parameters = new Dictionary<ScanProfileExceptionParamEnum, object>
                    {
                        { ScanProfileExceptionParamEnum.ScanProfileName, destinationProfileName }
                    };
                    throw ExceptionFactory.CreateException(ScanProfileExceptionEnum.ScanProfileNameAlreadyExist, parameters);
                }

                RenameCurrentScanProfile(CurrentScanProfileName, destinationProfileName);

                RefreshScanProfilesList();

                SetCurrentScanProfile(destinationProfileName);
            }
        }

        private void RenameCurrentScanProfile(String sourceProfileName, String destinationProfileName)
        {
            Storage.GetProfile().RenameScanProfile(CurrentScannerName, sourceProfileName, destinationProfileName);
        }

        public void DeleteCurrentScanProfile()
        {
            // Shared profiles are deleted through their own storage call. A missing profile info
            // falls back to the normal delete.
            ProfileInfo currentProfileInfo = GetCurrentProfileInfo();
            if (currentProfileInfo != null && currentProfileInfo.IsSharedProfile)
            {
                Storage.GetProfile().DeleteSharedScanProfile(CurrentScannerName, CurrentScanProfileName); 
            }
            else
            {
                Storage.GetProfile().DeleteScanProfile(CurrentScannerName, CurrentScanProfileName);
            }
            RefreshScanProfilesList();

            // Clearing the selection afterward also sets the mismatch flag to false and raises the
            // profile-changed event.
            SetCurrentScanProfile(string.Empty);
        }

        /// <summary>
        /// Sets m_bIsNotMatch to true only when a profile is selected and the current settings
        /// differ from it. With no profile, the result is false.
        /// </summary>
        internal void Calc_IsNotMatch()
        {
            bool bIsMatch;
            if (String.IsNullOrEmpty(CurrentScanProfileName))
            {
                bIsMatch = false;
            }
            else
            {
                // For example, a selected profile equal to the current settings gives !true =
                // false, and any difference gives true.
                bIsMatch = (!ScanSettings_Equal(CurrentScanProfile));
            }

            // The event fires only on a flip. Repeated calls with the same outcome are silent.
            if (m_bIsNotMatch == bIsMatch)
            {
                return;
            }

            m_bIsNotMatch = bIsMatch;
            if (IsNotMatchChanged != null)
            {
                IsNotMatchChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Compares the current scan settings with a stored set. It checks scanner name, then the
        /// load actions by position and reference, then controller states. CurrentScanSettings must
        /// not be null.
        /// </summary>
        public bool ScanSettings_Equal(ScanSettings eclipseScanSettings)
        {
            if (eclipseScanSettings == null)
            {
                return false;
            }

            if (CurrentScanSettings.ScannerName != eclipseScanSettings.ScannerName)
            {
                return false;
            }

            // Lists of different length differ at once. Equal lengths go on to the per-item check.
            if (CurrentScanSettings.LoadActionList.Count != eclipseScanSettings.LoadActionList.Count)
            {
                return false;
            }

            for (int i = 0; i < CurrentScanSettings.LoadActionList.Count; i++)
            {
                // Items are compared by reference, so two separately created load actions with the
                // same content count as different.
                if (!ReferenceEquals(CurrentScanSettings.LoadActionList[i], eclipseScanSettings.LoadActionList[i]))
                {
                    return false;
                }
            }

            // Flushes pending edits before comparing, so the controller states compared are the
            // live ones when in Normal mode.
            CheckToRefreshScanSettings();
            if (!eclipseScanSettings.ScanSettingsControllerStates.Equals(CurrentScanSettings.ScanSettingsControllerStates))
            {
                return false;
            }

            return true;
        }
        #endregion
        #region static members
        /// <summary>
        /// Looks up a predefined profile's name in the given culture's resources. An unknown
        /// profile ID throws, and CultureInfo's constructor throws for an unrecognized culture
        /// name.
        /// </summary>
        public static String GetPredefineScanProfileName(String cultureUI, PredefineScanProfileID profileID)
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo(cultureUI);
            switch (profileID)
            {
                case PredefineScanProfileID.Default:
                    return Resources.ResourceManager.GetString("PredefineScanProfileName_Default", cultureInfo);
                case PredefineScanProfileID.Automatic:
                    return Resources.ResourceManager.GetString("PredefineScanProfileName_Automatic", cultureInfo);
                case PredefineScanProfileID.Color:
                    return Resources.ResourceManager.GetString("PredefineScanProfileName_Color", cultureInfo);
                case PredefineScanProfileID.NetworkScanner:
                    return Resources.ResourceManager.GetString("PredefineScanProfileName_NetworkScanner", cultureInfo);
                case PredefineScanProfileID.FolderScan:
                    return Resources.ResourceManager.GetString("PredefineScanProfileName_FolderScan", cultureInfo);
                default:
                    throw new ArgumentOutOfRangeException("profileID");
            }
        }

        /// <summary>
        /// Same lookup through the resource properties for the current UI culture. Here an unknown
        /// ID returns an empty string instead of throwing.
        /// </summary>
        public static String GetPredefineScanProfileName(PredefineScanProfileID predefineScanProfileID)
        {
            switch (predefineScanProfileID)
            {
                case PredefineScanProfileID.Default:
                    return Resources.PredefineScanProfileName_Default;
                case PredefineScanProfileID.Automatic:
                    return Resources.PredefineScanProfileName_Automatic;
                case PredefineScanProfileID.Color:
                    return Resources.PredefineScanProfileName_Color;
                case PredefineScanProfileID.NetworkScanner:
                    return Resources.PredefineScanProfileName_NetworkScanner;
                case PredefineScanProfileID.FolderScan:
                    return Resources.PredefineScanProfileName_FolderScan;
                default:
                    return String.Empty;
            }
        }
        #endregion


        /// <summary>
        /// Reads a stored profile and deserializes it under the "ScanSettings" root. The stream is
        /// disposed before the result is returned.
        /// </summary>
        public ScanSettings GetScanProfile(string scanProfileName, string strScannerName)
        {
            ScanSettings result;
            using (Stream stream = Storage.GetProfile().GetScanProfile(strScannerName, scanProfileName))
            {
                result = (TextDeserializer.ReadStream<ScanSettings>(stream, "ScanSettings", true));
            }
            return result;
        }
        #region GetScanProfileNameList
        /// <summary>
        /// Returns the profile infos listed for a scanner, matching the name case-insensitively. An
        /// empty result list is returned for a null or empty name, or when nothing matches.
        /// </summary>
        public List<ProfileInfo> GetScanProfileNameList(String strScannerName)
        {
            if (String.IsNullOrEmpty(strScannerName))
            {
                return new List<ProfileInfo>();
            }

            List<ProfileInfo> result;

            try
            {
                // First() throws when no entry matches. The catch below turns this, or any other
                // failure, into an empty list.
                result = (from scanProfile in ScanProfileNameList
                          where String.Compare(scanProfile.Key, strScannerName, true) == 0
                          select scanProfile.Value
                          ).First();
            }
            catch (Exception)
            {
                result = new List<ProfileInfo>();
            }

            return result;
        }
        #endregion
        #region IsScanProfileUpdated
        public bool IsScanProfileUpdated(String strScannerName, string strScanProfileName)
        {
            // A null or empty profile name is reported as not updated without asking storage.
            if (string.IsNullOrEmpty(strScanProfileName))
            {
                return false;
            }

            return Storage.GetProfile().IsScanProfileUpdated(strScannerName, strScanProfileName);
        }

        /// <summary>
        /// Reloads all profile names from storage and raises ScanProfilesListChanged after every
        /// reload, even when nothing changed.
        /// </summary>
        public void RefreshScanProfilesList()
        {
            ScanProfileNameList = Storage.GetProfile().GetScanProfileNames();
            if (ScanProfilesListChanged != null)
            {
                ScanProfilesListChanged(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
