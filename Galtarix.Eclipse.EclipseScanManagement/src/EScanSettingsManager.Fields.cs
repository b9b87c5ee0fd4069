/*
 * Holds the manager's setting objects and connects them to the controller framework and the
 * current job and scan settings. Image-processing settings such as smoothing, patch code, barcode
 * and target page come straight from a VrsImageManager. Auto-resolve, colour, blank-page,
 * separation, barcode-format and index-field settings live in protected fields. The constructor
 * registers these settings, two ScannerSettingsManager instances and the VrsImageManager as
 * controllers in one DoInAction call, each with a name and an action handler, and only then builds
 * the ControllerAccessor. Change handlers flag scan or job settings as changed by category,
 * recompute IsNotMatch, copy auto-resolve choices into the current job settings, and keep the
 * current profile name in step with the job settings' per-scanner profile name.
 */
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Contains scan settings.
    /// </summary>
    public partial class EScanSettingsManager : ControllerGroupManager, Galtarix.Eclipse.Tools.IUndoableManager
    {
        #region Fields and properties

        #region Public fields and properties

        /// <summary>
        /// This property and the ones after it, down to OriginalSettings, have no field of their
        /// own. Each one reads the same-named member of VrsImageManager on every access.
        /// </summary>
        public ToggleSetting BackgroundSmoothing
        {
            get { return VrsImageManager.BackgroundSmoothing; }
        }

        public RangeSetting BackgroundSmoothness
        {
            get { return VrsImageManager.BackgroundSmoothness; }
        }

        public ToggleSetting SnapToWhite
        {
            get { return VrsImageManager.SnapToWhite; }
        }

        public DiscreteSetting<SmoothingColor> BackgroundSmoothingColor
        {
            get { return VrsImageManager.BackgroundSmoothingColor; }
        }

        public ToggleSetting PatchCodeReading
        {
            get { return VrsImageManager.PatchCodeReading; }
        }

        public FlagsSetting<Toolkit.Orientation> PatchCodeSearchDirections
        {
            get { return VrsImageManager.PatchCodeSearchDirections; }
        }

        public ToggleSetting BarcodeReading
        {
            get { return VrsImageManager.BarcodeReading; }
        }

        public FlagsSetting<BarcodeTypeFlags> BarcodeTypes
        {
            get { return VrsImageManager.BarcodeTypes; }
        }

        public ToggleSetting BarcodeCheckSum
        {
            get { return VrsImageManager.BarcodeCheckSum; }
        }

        public Setting<int> BarcodeMaxPerPage
        {
            get { return VrsImageManager.BarcodeMaxPerPage; }
        }

        public Setting<int> BarcodeMinLength
        {
            get { return VrsImageManager.BarcodeMinLength; }
        }

        public Setting<Page> TargetPage
        {
            get { return VrsImageManager.TargetPage; }
        }

        public ToggleSetting UseHVRS
        {
            get { return VrsImageManager.UseHVRS; }
        }

        public ButtonController OriginalSettings
        {
            get { return VrsImageManager.OriginalSettings; }
        }
        /// <summary>
        /// 保存时，更新一下数据
        /// </summary>
        void SaveMasterImage_ChangePropagated(object sender, ChangedEventArgs e)
        {
            // Only a value change triggers the recomputation. A change that touches only
            // capabilities or enabled state does nothing here.
            if (e.Changes.ValueChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        /// <summary>
        /// 源数据颜色模式改变时，更新可选值
        /// </summary>
        void MasterImageColorMode_ChangePropagated(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                // Raw-image colour choices follow the master image's capable modes, minus BW.
                // Enabled values are reset to that full list each time, so any narrower enabled
                // set chosen earlier is dropped when the capabilities change.
                ERawImageColorMode.CapableValues = new List<ColorMode>(MasterImageColorMode.CapableValues);
                // The removal works on the fresh list built on the line above, so
                // MasterImageColorMode's own capable list keeps BW.
                ERawImageColorMode.CapableValues.Remove(ColorMode.BW);
                ERawImageColorMode.EnabledValues = ERawImageColorMode.CapableValues;
            }
            // This runs after the capable and enabled lists have been rebuilt, so on a capability
            // change the recomputation sees the new lists.
            if (e.Changes.ValueChanged || e.Changes.CapableChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        #endregion

        #region Private fields and properties
        /// <summary>
        /// These four toggles are the application-level auto-resolve choices. Each one's action
        /// handler turns it into an ErrorAction on a background scanner setting through
        /// ApplyAutoResolveAppSettings.
        /// </summary>
        protected ToggleSetting m_ECoverOpenAutoResolve = new ToggleSetting(false);
        protected ToggleSetting m_EOutOfPaperAutoResolve = new ToggleSetting(true);
        protected ToggleSetting m_EPaperJamAutoResolve = new ToggleSetting(true);
        protected ToggleSetting m_EMultiFeedAutoResolve = new ToggleSetting(false);
        /// <summary>
        /// This holds the user's chosen output colour. EColorDetectAction disables it while colour
        /// detection is on and writes it back to the scanner when detection is turned off.
        /// </summary>
        protected DiscreteSetting<ColorMode> m_EOutputColorMode = new DiscreteSetting<ColorMode>(ColorMode.BW);
        protected ToggleSetting m_EColorDetect = new ToggleSetting(false);
        /// <summary>
        /// Defaults: raw image colour None, output BW, and colour detection off. The
        /// auto-resolve defaults are on for out-of-paper and paper jam, and off for cover open and
        /// multifeed.
        /// </summary>
        protected DiscreteSetting<ColorMode> m_ERawImageColorMode = new DiscreteSetting<ColorMode>(ColorMode.None);

        public bool IsScanSettingsControllerValueChanged
        {
            get { return m_bScanSettingsControllerValueChanged; }
            // While EclipseScanManager is reserving the scanner, attempts to set true are ignored,
            // but false is always stored. Changes made during a reservation therefore never raise
            // this flag.
            set
            {
                if (EclipseScanManager.ReservingScanner && value) { return; }
                m_bScanSettingsControllerValueChanged = value;
            }
        }
        protected ToggleSetting m_deleteBlankPage = new ToggleSetting(false);
        protected Setting<String> m_barcodeFormat = new Setting<String>(String.Empty);
        protected Setting<int> m_barcodeMaxLength = new Setting<int>(0);
        private Regex m_barcodeRegexFormat = new Regex(String.Empty);
        protected ToggleSetting m_deleteSheetWithPatchCode = new ToggleSetting(false);
        /// <summary>
        /// Document-separation barcode types start from cm_allBarcodeTypeFlags, while the filter
        /// and index-field barcode flag sets start at None.
        /// </summary>
        protected FlagsSetting<BarcodeTypeFlags> m_documentSeparationBarcodeTypeFlags =
            new FlagsSetting<BarcodeTypeFlags>(cm_allBarcodeTypeFlags);
        protected ToggleSetting m_documentSeparationEnable = new ToggleSetting(false);
        /// <summary>
        /// The allowed values are every member returned by Enum.GetValues for
        /// DocumentSeparationMode, so any member added to that enum becomes selectable without
        /// changes here. The initial value is Blank.
        /// </summary>
        protected DiscreteSetting<DocumentSeparationMode> m_documentSeparationMode =
            new DiscreteSetting<DocumentSeparationMode>(EclipseScanManagement.DocumentSeparationMode.Blank,
                new List<DocumentSeparationMode>((DocumentSeparationMode[])Enum.GetValues(typeof(DocumentSeparationMode))));
        /// <summary>
        /// The sheet count defaults to 1, while the barcode maximum length above defaults to 0.
        /// </summary>
        protected Setting<int> m_documentSeparationSheetCount = new Setting<int>(1);
        protected ToggleSetting _documentSeparationBarcodeWhenValueChanges = new ToggleSetting(false);


        #region AssignBarcodeFieldData
        protected FlagsSetting<BarcodeTypeFlags> m_filterBarcodeTypeFlags =
            new FlagsSetting<BarcodeTypeFlags>(BarcodeTypeFlags.None);
        #endregion

        /// <summary>
        /// The default folder is read from ToolkitManager.FolderScanFolderPath once, when this
        /// manager is constructed. Later changes to that source do not reach this setting.
        /// </summary>
        protected Setting<string> m_folderScan_FolderPath =
            new Setting<string>(ToolkitManager.FolderScanFolderPath);
        protected ToggleSetting m_indexFieldsBarcodeEnable = new ToggleSetting(false);
        protected FlagsSetting<BarcodeTypeFlags> m_indexFieldsBarcodeTypeFlags =
            new FlagsSetting<BarcodeTypeFlags>(BarcodeTypeFlags.None);
        /// <summary>
        /// The initial value is the bitwise OR of PatchCode2 and PatchCode6, and no list of allowed
        /// values is passed.
        /// </summary>
        protected DiscreteSetting<PatchCodeType> m_patchCodeType =
            new DiscreteSetting<PatchCodeType>(Toolkit.PatchCodeType.PatchCode2 | Toolkit.PatchCodeType.PatchCode6);

        protected ToggleSetting m_indexFieldsContainsBarcodes = new ToggleSetting(false);

        /// <summary>
        /// Starts empty. The CurrentScanProfileName getter returns it as is, so callers see
        /// string.Empty until a profile name is stored.
        /// </summary>
        string m_strCurrentScanProfileName = String.Empty;
        /// <summary>
        /// Gets the name of the current scanner profile.
        /// </summary>
        /// <remarks>If the value is an empty string <c>string.Empty</c>.</remarks>
        public string CurrentScanProfileName
        {
            // Because this field is manager only data,
            // don not make the caller to call ToString method to acquire string data
            get { return m_strCurrentScanProfileName; }
        }

        /// <summary>
        /// Indicates whether the current scan settings are not match any stored profile.
        /// </summary>
        public bool IsNotMatch
        {
            // This property is read-only. The value is recomputed by Calc_IsNotMatch from
            // EScanSettingsManager_Changed and from Raise_ControllerChanged for scan-settings
            // controllers.
            get
            {
                return m_bIsNotMatch;
            }
        }


        /// <summary>
        /// Returns a reference to the current scanner profile.
        /// </summary>
        /// <remarks>If no scan profile is selected, the return value is <c>null</c>.</remarks>
        internal ScanSettings CurrentScanProfile
        {
            get { return m_currentScanProfile; }
        }

        /// <summary>
        /// Gets/Sets a sorted list that contains all saved scan profile name.
        /// </summary>
        private SortedList<string, List<ProfileInfo>> ScanProfileNameList
        {
            // The list is keyed and sorted by profile name, and each name maps to a list of
            // ProfileInfo, so one name can carry several entries.
            get { return m_listScanProfileName; }
            set { m_listScanProfileName = value; }
        }

        public string ScanProfilesPath
        {
            get { return m_strScanProfilesPath; }
            set { m_strScanProfilesPath = value; }
        }

        /// <summary>
        /// The setter replaces the whole ControllerStates object rather than merging into it.
        /// </summary>
        public ControllerStates<ScanSettingsID> OriginalControllerStates
        {
            get { return m_originalControllerStates; }
            set { m_originalControllerStates = value; }
        }

        public EclipseScanManager EclipseScanManager
        {
            get { return m_eclipseScanManager; }
        }

        public ScannerSource ReservedScannerSource
        {
            get { return EclipseScanManager.ReservedScannerSource; }
        }
        #endregion

        #region Protected fields and properties

        /// <summary>
        /// These are the same four IDs whose action handlers call ApplyAutoResolveAppSettings.
        /// AppAutoResolveScanSettingsID returns this list instance itself, not a copy.
        /// </summary>
        private readonly List<ScanSettingsID> m_listAppAutoResolveScanSettingsID =
            new List<ScanSettingsID>(new ScanSettingsID[]
            {
                ScanSettingsID.ECoverOpenAutoResolve,
                ScanSettingsID.EOutOfPaperAutoResolve,
                ScanSettingsID.EPaperJamAutoResolve,
                ScanSettingsID.EMultiFeedAutoResolve
            });

        public List<ScanSettingsID> AppAutoResolveScanSettingsID
        {
            get { return m_listAppAutoResolveScanSettingsID; }
        }

        /// <summary>
        /// Maps each category to the IDs it contains. The map starts empty, so
        /// GetControllerCategory returns None for every ID until entries are added.
        /// </summary>
        SortedList<ScanSettingsCategoryID, List<ScanSettingsID>> m_controllerCategories =
            new SortedList<ScanSettingsCategoryID, List<ScanSettingsID>>();

        public SortedList<ScanSettingsCategoryID, List<ScanSettingsID>> ControllerCategories
        {
            get { return m_controllerCategories; }
            set { m_controllerCategories = value; }
        }

        public ControllerAccessor<EScanSettingsManager, ScanSettingsID> Accessor
        {
            get { return m_controllerAccessor; }
        }

        /// <summary>
        /// Two separate ScannerSettingsManager instances are kept, one here and one for rescan. The
        /// constructor registers both under the same name, cm_strScannerSettingsManager.
        /// </summary>
        private readonly ScannerSettingsManager m_scannerSettingsManager = new ScannerSettingsManager();
        /// <summary>
        /// 读取扫描仪中的设置
        /// </summary>
        public ScannerSettingsManager ScannerSettingsManager
        {
            get { return m_scannerSettingsManager; }
        }
        private readonly ScannerSettingsManager m_rescanScannerSettingsManager = new ScannerSettingsManager();

        public ScannerSettingsManager RescanScannerSettingsManager
        {
            get { return m_rescanScannerSettingsManager; }
        }
        /// <summary>
        /// The image manager is created in SettingsMode.Scanning, and the forwarding properties at
        /// the top all read from this one instance.
        /// </summary>
        private readonly VrsImageManager m_vrsImageManager = new VrsImageManager(SettingsMode.Scanning);
        /// <summary>
        /// 读取/设置连接库中的设置
        /// </summary>
        public VrsImageManager VrsImageManager
        {
            get { return m_vrsImageManager; }
        }

        /// <summary>
        /// Returns a reference to the current job settings that contains the current scan profile.
        /// </summary>
        public JobSettings CurrentJobSettings
        {
            get { return m_currentJobSettings; }
        }

        /// <summary>
        /// Returns a reference to the current scan settings,
        /// the scanner profile plus the temporary change made by document separator.
        /// </summary>
        public ScanSettings CurrentScanSettings
        {
            get { return m_currentScanSettings; }
        }
        #endregion

        #endregion

        #region Constructors and destructors

        public EScanSettingsManager()
        {
            // The registrations run inside a single DoInAction call. Each controller is paired
            // with a display or key name and the handler that reacts to its changes.
            DoInAction(() =>
            {
                AddController(EOutputColorMode, cm_strOutputColorBeforeTurnOnAutoDetectColor,
                            EOutputColorModeAction);
                AddController(EColorDetect, Properties.Resources.SettingsName_DetectColor,
                              EColorDetectAction);
                AddController(ERawImageColorMode, Properties.Resources.SettingsName_PreferenceRawImageColorMode,
                              ERawImageColorModeAction);
                AddController(ECoverOpenAutoResolve, Properties.Resources.SettingsName_CoverOpenAction,
                              ECoverOpenAutoResolveAction);
                AddController(EOutOfPaperAutoResolve, Properties.Resources.SettingsName_OutOfPaperAction,
                              EOutOfPaperAutoResolveAction);
                AddController(EPaperJamAutoResolve, Properties.Resources.SettingsName_PaperJamAction,
                              EPaperJamAutoResolveAction);
                AddController(EMultiFeedAutoResolve, Properties.Resources.SettingsName_MultifeedAction,
                              EMultiFeedAutoResolveAction);
                AddController(DeleteBlankPage, Properties.Resources.SettingsName_DeleteBlankImages,
                              DeleteBlankPageAction);
                AddController(BarcodeFormat, Properties.Resources.SettingsName_BarcodeSettingsFormat,
                              BarcodeFormatAction);
                AddController(BarcodeMaxLength, "BarcodeMaximumLeng",
                              BarcodeMaximumLengthAction);
                AddController(DeleteSheetWithPatchCode, "DeleteSheetWithPatchCode",
                              DeleteSheetWithPatchCodeAction);
                AddController(DocumentSeparationBarcodeTypeFlags, "DocumentSeparationBarcodeTypeFlags",
                              DocumentSeparationBarcodeTypeFlagsAction);

                AddController(DocumentSeparationEnable, "SeparationEnable",
                              DocumentSeparationEnableAction);
                AddController(this.DocumentSeparationMode, "ocumentSeparationMode",
                              DocumentSeparationModeAction);
                AddController(DocumentSeparationSheetCount, "DocumentSeparationSheetCount",
                              DocumentSeparationSheetCountAction);
                AddController(DocumentSeparationBarcodeWhenValueChanges, "DocumentSeparationBarcodeWhenValueChanges", DocumentSeparationBarcodeWhenValueChangesAction);
                AddController(FilterBarcodeTypeFlags, "FilterBarcodeTypeFlags", FilterBarcodeTypeFlagsAction);

                AddController(FolderScan_FolderPath,
                              "FolderScan_FolderPath",
                              FolderScan_FolderPathAction);
                AddController(IndexFieldsBarcodeEnable, "IndexFieldsBarcodeEnable",
                              IndexFieldsBarcodeEnableAction);
                AddController(IndexFieldsBarcodeTypeFlags, cm_strIndexFieldsBarcodeTypeFlags,
                              IndexFieldsBarcodeTypeFlagsAction);
                AddController(IndexFieldsContainsBarcodes, "IndexFieldsContainsBarcodes",
                              IndexFieldsContainsBarcodesAction);
                AddController(PatchCodeType, "PatchCodeType",
                              PatchCodeTypeAction);
                // The normal and rescan managers are registered under the same name constant and
                // differ only in their action handlers.
                AddController(ScannerSettingsManager, cm_strScannerSettingsManager,
                              ScannerSettingsManagerAction);
                AddController(RescanScannerSettingsManager, cm_strScannerSettingsManager,
                              RescanScannerSettingsManagerAction);
                AddController(VrsImageManager, cm_strVrsImageManager,
                              VrsImageManagerAction);
            });
            // The accessor is created after DoInAction returns, so by then every controller above
            // has been registered.
            m_controllerAccessor = new ControllerAccessor<EScanSettingsManager, ScanSettingsID>(this);
        }
        #endregion

        #region Methods

        #region state merhods

        /// <summary>
        /// Always reports a stable state, whatever the settings hold.
        /// </summary>
        bool IsStateStable()
        {
            return true;
        }

        private void EScanSettingsManager_Changed(object sender, ChangedEventArgs e)
        {
            // The flag stays true only while Calc_IsNotMatch runs. The finally block clears it
            // even when that call throws.
            InChangedEvent = true;
            try
            {
                // Both value changes and member changes can alter whether the settings match a
                // stored profile, so either one triggers a recomputation.
                if (e.Changes.ValueChanged || e.Changes.MemberChange)
                {
                    Calc_IsNotMatch();
                }
            }
            finally
            {
                InChangedEvent = false;
            }
        }

        #endregion

        #region Support methods

        public ScanSettingsCategoryID GetControllerCategory(ScanSettingsID scanSettingsID)
        {
            // The categories are searched in the SortedList's key order, and the first one that
            // contains the ID wins. An ID listed under two categories resolves to the one with the
            // lower key.
            foreach (KeyValuePair<ScanSettingsCategoryID, List<ScanSettingsID>> category in ControllerCategories)
            {
                if (category.Value.Contains(scanSettingsID))
                {
                    return category.Key;
                }
            }
            return ScanSettingsCategoryID.None;
        }
        #endregion

        #region Controller actions

        private void EColorDetectAction(object sender, ChangedEventArgs e)
        {
            // Only value changes are handled. Capability or enabled-state changes of the detect
            // toggle leave the output colour alone.
            if (e.Changes.ValueChanged)
            {
                if (EColorDetect.Value)
                {
                    // With detection on, the background OutputColorMode is forced to Color, but
                    // EOutputColorMode keeps the user's choice. For example, if the user chose BW
                    // and turns detection on, the scanner gets Color; turning detection off writes
                    // BW back through the else branch.
                    SetValue(ScanSettingsID.OutputColorMode, ColorMode.Color);
                }
                else
                {
                    SetValue(ScanSettingsID.OutputColorMode, EOutputColorMode.Value);
                }
                // The output-colour control stays disabled for as long as detection is on.
                EOutputColorMode.Enabled = !EColorDetect.Value;
                SetValue(ScanSettingsID.ColorDetect, EColorDetect.Value);
            }
        }

        private void EPaperJamAutoResolveAction(object sender, ChangedEventArgs e)
        {
            // The background error action is updated on every change. The job-settings copy below
            // happens only once the scan manager is initialized and current scan settings exist.
            ApplyAutoResolveAppSettings(ScanSettingsID.EPaperJamAutoResolve);
            if (EclipseScanManager.InitStatus == InitStatus.Initialized && CurrentScanSettings != null)
            {
                CurrentJobSettings.PaperJamAutoResolve = EPaperJamAutoResolve.Value;
            }
        }

        private void EOutOfPaperAutoResolveAction(object sender, ChangedEventArgs e)
        {
            ApplyAutoResolveAppSettings(ScanSettingsID.EOutOfPaperAutoResolve);
            if (EclipseScanManager.InitStatus == InitStatus.Initialized && CurrentScanSettings != null)
            {
                CurrentJobSettings.OutOfPaperAutoResolve = EOutOfPaperAutoResolve.Value;
            }
        }

        private void ECoverOpenAutoResolveAction(object sender, ChangedEventArgs e)
        {
            ApplyAutoResolveAppSettings(ScanSettingsID.ECoverOpenAutoResolve);
            if (EclipseScanManager.InitStatus == InitStatus.Initialized && CurrentScanSettings != null)
            {
                CurrentJobSettings.CoverOpenAutoResolve = ECoverOpenAutoResolve.Value;
            }
        }

        private void EMultiFeedAutoResolveAction(object sender, ChangedEventArgs e)
        {
            ApplyAutoResolveAppSettings(ScanSettingsID.EMultiFeedAutoResolve);
            if (EclipseScanManager.InitStatus == InitStatus.Initialized && CurrentScanSettings != null)
            {
                CurrentJobSettings.MultiFeedAutoResolve = EMultiFeedAutoResolve.Value;
            }
        }

        /// <summary>
        /// Applies an application auto resolve setting to the matching scanner error action.
        /// </summary>
        public void ApplyAutoResolveAppSettings(ScanSettingsID scanSettingsID)
        {
            // The cast requires GetValue to return a boxed bool for this ID; any other value
            // throws InvalidCastException. For example, EPaperJamAutoResolve set to true writes
            // ErrorAction.AutoResolve to the ID that GetBackgroundScanSettingsID returns for it.
            bool autoResolve = (bool)GetValue(scanSettingsID);
            Toolkit.ScannerSetting.ErrorAction errorAction;
            if (autoResolve)
            {
                errorAction = Toolkit.ScannerSetting.ErrorAction.AutoResolve;
            }
            else
            {
                errorAction = Toolkit.ScannerSetting.ErrorAction.ReturnError;
            }
            ScanSettingsID backgroundScanSettingsID = GetBackgroundScanSettingsID(scanSettingsID);
            SetValue(backgroundScanSettingsID, errorAction);
        }

        /// <summary>
        /// Changes to the rescan scanner settings manager need no reaction, so this handler is
        /// empty.
        /// </summary>
        private void RescanScannerSettingsManagerAction(object sender, ChangedEventArgs e)
        {
        }

        private void DeleteBlankPageAction(object sender, ChangedEventArgs e)
        {
            // Unlike most handlers, this one does not filter on ValueChanged, so every change
            // notification re-runs the blank-page check.
            CheckToSetBlankPageDetection();
        }
        #endregion

        #region ControllerChanged event

        /// <summary>
        /// Subscribers receive the original sender and arguments, and only after the change flags
        /// and IsNotMatch have been updated.
        /// </summary>
        public event EventHandler<ChangedEventArgs> ControllerChanged;

        void Raise_ControllerChanged(
            object sender,
            ChangedEventArgs e)
        {
            // The cast comes before the ValueChanged test, so every controller passed here must be
            // an EclipseController<ScanSettingsID>, or InvalidCastException is thrown.
            ScanSettingsID controllerID = ((EclipseController<ScanSettingsID>)e.Control).SettingsType;
            if (e.Changes.ValueChanged)
            {
                ScanSettingsCategoryID category =
                    GetControllerCategory(controllerID);
                // A scan-settings change sets its flag (ignored while reserving) and recomputes
                // IsNotMatch. A job-settings change only sets the job flag. Any other category,
                // including None, just forwards the event.
                switch (category)
                {
                    case ScanSettingsCategoryID.ScanSettings:
                        IsScanSettingsControllerValueChanged = true;
                        Calc_IsNotMatch();
                        break;
                    case ScanSettingsCategoryID.JobSettings:
                        IsJobSettingsControllerValueChanged = true;
                        break;
                }
            }

            // The null check makes raising the event a no-op when nobody has subscribed.
            if (ControllerChanged != null)
            {
                ControllerChanged(sender, e);
            }
        }
        #endregion

        #region Controller public events

        /// <summary>
        /// ScanSettingsChanged 事件
        /// </summary>
        private void EScanSettingsManager_ScanSettingsChanged(object sender, Toolkit.Controllers.ChangedEventArgs e)
        {
        }

        /// <summary>
        /// 当前任务设置改变
        /// </summary>
        private void EScanSettingsManager_CurrentJobSettingsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 当前扫描设置改变后
        /// </summary>
        private void EScanSettingsManager_CurrentScanSettingsChanged(object sender, EventArgs e)
        {
            // The profile name stays empty when there are no current scan settings, and
            // SetCurrentScanProfile below is then called with the empty name.
            string strScanProfileName = string.Empty;
            if (CurrentScanSettings != null)
            {
                strScanProfileName = CurrentJobSettings.GetScanProfileNameUsedForScanner(CurrentScannerName);
            }

            // Translation is attempted only when resolution is requested and the job settings mark
            // this scanner's profile as predefined. A missing dictionary key counts as not
            // predefined.
            if ((NeedResolvePredefinedScanProfile)
                && (CurrentJobSettings != null)
                && (CurrentJobSettings.IsScanProfileAPredefined.ContainsKey(CurrentScannerName))
                && (CurrentJobSettings.IsScanProfileAPredefined[CurrentScannerName]))
            {
                // The stored name is compared with each predefined ID's name in enum order. The
                // first match is replaced by that profile's name for _lastUICulture, and the loop
                // stops.
                foreach (PredefineScanProfileID predefineScanProfileID in Enum.GetValues(typeof(PredefineScanProfileID)))
                {
                    if (GetPredefineScanProfileName(predefineScanProfileID) == strScanProfileName)
                    {
                        strScanProfileName = GetPredefineScanProfileName(this._lastUICulture,predefineScanProfileID);
                        // Clearing the flag stops the same stored name from being translated again
                        // on the next change.
                        CurrentJobSettings.IsScanProfileAPredefined[CurrentScannerName] = false;
                        break;
                    }
                }
            }

            SetCurrentScanProfile(strScanProfileName);
        }
        /// <summary>
        /// This culture is passed to GetPredefineScanProfileName when a predefined profile name is
        /// resolved, and it starts empty.
        /// </summary>
        private string _lastUICulture = string.Empty;

        /// <summary>
        /// 当前扫描配置改变
        /// </summary>
        private void EScanSettingsManager_CurrentScanProfileChanged(object sender, EventArgs e)
        {
            // This is the reverse of the scan-settings handler: the current profile name is
            // written back to the job settings for the current scanner, but only when both job and
            // scan settings exist.
            if (CurrentJobSettings != null && CurrentScanSettings != null)
            {
                CurrentJobSettings.SetScanProfileNameUsedForScanner(CurrentScannerName, CurrentScanProfileName);
            }
        }
        #endregion

        /// <summary>
        /// Fired whenever the current scan profile has changed.
        /// </summary>
        public event EventHandler CurrentScanProfileChanged;

        /// <summary>
        /// Fired whenever the IsNotMatch has changed.
        /// </summary>
        public event EventHandler IsNotMatchChanged;

        /// <summary>
        /// Fired whenever the scan profiles list changed.
        /// </summary>
        public event EventHandler ScanProfilesListChanged;

        /// <summary>
        /// Fired whenever the CurrentScanSettings has changed.
        /// </summary>
        public event EventHandler CurrentScanSettingsChanged;

        /// <summary>
        /// Fired whenever the CurrentJobSettings has changed.
        /// </summary>
        public event EventHandler CurrentJobSettingsChanged;

        /// <summary>
        /// Gets/Sets whether this object is in events handling.
        /// </summary>
        /// <remarks>Default value is <c>false</c>.</remarks>
        public bool InChangedEvent
        {
            // EScanSettingsManager_Changed sets this to true only for the duration of its
            // IsNotMatch recomputation.
            get { return m_bInChangedEvent; }
            set { m_bInChangedEvent = value; }
        }

        /// <summary>
        /// 是否正在设置当前扫描配置
        /// </summary>
        public bool InSetCurrentScanProfile
        {
            // The setter is private, so only this class can change the flag.
            get { return m_bInSetCurrentScanProfile; }
            private set { m_bInSetCurrentScanProfile = value; }
        }

        /// <summary>
        /// 扫描任务设置是否改变
        /// </summary>
        public bool IsJobSettingsControllerValueChanged
        {
            // Raise_ControllerChanged sets this for job-settings controllers. Unlike the
            // scan-settings flag, setting it to true is never blocked while the scanner is
            // reserved.
            get { return m_bJobSettingsControllerValueChanged; }
            set { m_bJobSettingsControllerValueChanged = value; }
        }
        #endregion
    }
}
