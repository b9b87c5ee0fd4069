/*
 * The class exposes scan, image and application settings to the scan sub-system as controller
 * objects, and keeps derived settings consistent with the settings they depend on. The global
 * alias makes ScannerSetting name the toolkit type throughout the project, so enum values such as
 * ScannerSetting.ErrorAction resolve there. Properties prefixed with E, the barcode settings and
 * the document separation settings return backing fields of this class. The other settings forward
 * to ScannerSettingsManager, RescanScannerSettingsManager or VrsImageManager on every read. Change
 * handlers copy scanner-side values and capabilities into the E-prefixed toggles. They also
 * recompute the raw image color mode, which in turn sets SaveMasterImage.
 */
global using ScannerSetting = Galtarix.Eclipse.Toolkit.ScannerSetting;
namespace Galtarix.Eclipse.EclipseScanManagement
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Galtarix.Eclipse.EclipseStorage.Metadata;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Tools;

    using global::Galtarix.Eclipse.CommonException;

    #endregion

    /*! \ingroup EclipseControllers */
    /**
     * \class "EScanSettingsManager"
     *
     * \brief A collection of settings implemented as controllers and used by scan sub-system
    */
    public partial class EScanSettingsManager : ControllerGroupManager, IUndoableManager
    {
        #region Fields

        /// <summary>
        /// Holds the last barcode text recorded for document separation. It starts as null and is
        /// read and written only through LastBarcodeDetectedForSeparation.
        /// </summary>
        protected string _lastBarcodeDetectedForSepraration = null;

        /// <summary>
        /// The default number of sheets for document separation is 1.
        /// </summary>
        public const int cm_nDefaultDocumentSeparationSheetCount = 1;
        private const int cm_nDefaultBarcodeMaxPerPage = 64;
        private const int cm_nDefaultBarcodeMinLength = 1;
        private const string cm_strDefaultBarcodeSettingsFormat = "";
        /// <summary>
        /// The document separation defaults accept every patch code type, but only Code128
        /// barcodes.
        /// </summary>
        public const PatchCodeType cm_defaultDSPatchCodeType = Galtarix.Eclipse.Toolkit.PatchCodeType.PatchCodeAll;
        public const BarcodeTypeFlags cm_defaultDSBarcodeTypeFlags = BarcodeTypeFlags.Code128;
        /// <summary>
        /// The default barcode types are a combination of three flags. The document separation
        /// default uses only Code128.
        /// </summary>
        public const BarcodeTypeFlags cm_defaultBarcodeTypeFlags = BarcodeTypeFlags.Code128 | BarcodeTypeFlags.Code3of9 | BarcodeTypeFlags.PDF_417;
        /// <summary>
        /// Every barcode type the toolkit reads.
        /// </summary>
        public const BarcodeTypeFlags cm_allBarcodeTypeFlags = BarcodeTypeFlags.Code3of9 | BarcodeTypeFlags.Interleaved2of5 | BarcodeTypeFlags.Code128 | BarcodeTypeFlags.EAN | BarcodeTypeFlags.UPC_A | BarcodeTypeFlags.UPC_E | BarcodeTypeFlags.CODABAR | BarcodeTypeFlags.CODE93 |
            BarcodeTypeFlags.Postnet | BarcodeTypeFlags.Linerar2of5 | BarcodeTypeFlags.Aztec | BarcodeTypeFlags.PDF_417 | BarcodeTypeFlags.Datamatrix | BarcodeTypeFlags.Maxicode | BarcodeTypeFlags.QRCode;

        /// <summary>
        /// Key strings used by the class. The two manager names match the ScannerSettingsManager
        /// and VrsImageManager properties and their Action handlers.
        /// </summary>
        private const string cm_strIndexFieldsBarcodeTypeFlags = "IndexFieldsBarcodeTypeFlags";
        private const string cm_strOutputColorBeforeTurnOnAutoDetectColor = "OutputColorBeforeTurnOnAutoDetectColor";
        private const string cm_strScannerSettingsManager = "ScannerSettingsManager";
        private const string cm_strVrsImageManager = "VrsImageManager";

        /// <summary>
        /// Starts false, so the scanner is not yet recorded as reserved.
        /// </summary>
        private bool m_bTheScannerIsReservedForVeryFirstTime = false;

        private bool m_CurrentScannerReserved;
        private bool m_bScanSettingsControllerValueChanged = false; //for keeping track of Undo
        private bool m_bJobSettingsControllerValueChanged = false; //for keeping track of Undo
        /// <summary>
        /// This is a public, writable field, so any caller can change it without going through a
        /// controller.
        /// </summary>
        public bool m_bIsNotMatch = false;

        /// <summary>
        /// The active scan profile, and the known profile names. The names are kept in a SortedList
        /// keyed by string, so the keys stay ordered and each key is unique. Each key maps to a
        /// list of ProfileInfo.
        /// </summary>
        private ScanSettings m_currentScanProfile;
        private SortedList<string, List<ProfileInfo>> m_listScanProfileName;
        private string m_strScanProfilesPath;
        /// <summary>
        /// A snapshot of controller states keyed by ScanSettingsID.
        /// </summary>
        private ControllerStates<ScanSettingsID> m_originalControllerStates;

        private EclipseScanManager m_eclipseScanManager;
        /// <summary>
        /// Being readonly, this can be assigned only in an initializer or a constructor. It can't
        /// be replaced after construction.
        /// </summary>
        private readonly ControllerAccessor<EScanSettingsManager, ScanSettingsID> m_controllerAccessor;
        private JobSettings m_currentJobSettings = null;
        private ScanSettings m_currentScanSettings = null;
        private bool m_bInChangedEvent = false;
        private bool m_bInSetCurrentScanProfile = false;
        private bool m_bCreateJobsScanSettingsInProgress = false;

        /// <summary>
        /// Initialized to an empty state collection, so it is not null when construction starts.
        /// </summary>
        private ControllerStates<ScanSettingsID> m_lastScanSettingsList = new ControllerStates<ScanSettingsID>();
        #endregion

        /// <summary>
        /// UpdateAutoResolveAppSetting derives this toggle from an ErrorAction scanner setting. It
        /// is capable only when that setting can be AutoResolve, and it is on only when that
        /// setting currently is AutoResolve.
        /// </summary>
        public ToggleSetting ECoverOpenAutoResolve
        {
            get
            {
                return m_ECoverOpenAutoResolve;
            }
        }

        // Property for EOutOfPaperAutoResolve
        public ToggleSetting EOutOfPaperAutoResolve
        {
            get
            {
                return m_EOutOfPaperAutoResolve;
            }
        }

        // Property for EPaperJamAutoResolve
        public ToggleSetting EPaperJamAutoResolve
        {
            get
            {
                return m_EPaperJamAutoResolve;
            }
        }

        // Property for EMultiFeedAutoResolve
        public ToggleSetting EMultiFeedAutoResolve
        {
            get
            {
                return m_EMultiFeedAutoResolve;
            }
        }

        // Property for EffectiveRawImageColorMode
        // if the SaveMasterImage is not set to Save, the raw image color will be none.
        // otherwise returns the MasterImageColorMode
        public ColorMode EffectiveRawImageColorMode
        {
            get
            {
                // Only Always counts. Any other SaveMasterImage value yields None, even when
                // MasterImageColorMode holds Color. Update_EffectiveRawImageColorMode writes
                // Always or Never together with the mode, so the two stay paired.
                if (SaveMasterImage.Value == ScannerSetting.SaveMasterImage.Always)
                {
                    return MasterImageColorMode.Value;
                }
                else
                {
                    return ColorMode.None;
                }
            }
        }

        // Property for EOutputColorMode
        public DiscreteSetting<ColorMode> EOutputColorMode
        {
            get
            {
                return m_EOutputColorMode;
            }
        }

        // Property for EColorDetect
        public ToggleSetting EColorDetect
        {
            get
            {
                return m_EColorDetect;
            }
        }

        // Property for ERawImageColorMode
        public DiscreteSetting<ColorMode> ERawImageColorMode
        {
            // Holds the raw image color mode the user configured.
            // Update_EffectiveRawImageColorMode reads it but never writes it, and sends its
            // adjusted result to MasterImageColorMode instead.
            get
            {
                return m_ERawImageColorMode;
            }
        }


        // Property for DeleteBlankPage
        public ToggleSetting DeleteBlankPage
        {
            get
            {
                return m_deleteBlankPage;
            }
        }

        // Property for BarcodeFormat
        public Setting<string> BarcodeFormat
        {
            get
            {
                return m_barcodeFormat;
            }
        }

        // Property for BarcodeMaxLength
        public Setting<int> BarcodeMaxLength
        {
            get
            {
                return m_barcodeMaxLength;
            }
        }

        // Property for BarcodeRegexFormat
        public System.Text.RegularExpressions.Regex BarcodeRegexFormat
        {
            get
            {
                return m_barcodeRegexFormat;
            }
        }

        // Property for DeleteSheetWithPatchCode
        public ToggleSetting DeleteSheetWithPatchCode
        {
            get
            {
                return m_deleteSheetWithPatchCode;
            }
        }

        // Property for DocumentSeparationBarcodeTypeFlags
        public FlagsSetting<BarcodeTypeFlags> DocumentSeparationBarcodeTypeFlags
        {
            get
            {
                return m_documentSeparationBarcodeTypeFlags;
            }
        }

        // Property for DocumentSeparationEnable
        public ToggleSetting DocumentSeparationEnable
        {
            get
            {
                return m_documentSeparationEnable;
            }
        }

        // Property for DocumentSeparationMode
        public DiscreteSetting<DocumentSeparationMode> DocumentSeparationMode
        {
            get
            {
                return m_documentSeparationMode;
            }
        }

        // Property for DocumentSeparationSheetCount
        public Setting<int> DocumentSeparationSheetCount
        {
            get
            {
                return m_documentSeparationSheetCount;
            }
        }

        public ToggleSetting DocumentSeparationBarcodeWhenValueChanges
        {
            get
            {
                return _documentSeparationBarcodeWhenValueChanges;
            }
        }

        /// <summary>
        /// A plain field wrapper. Setting a value raises no controller change notification, and
        /// null is accepted and stored as is.
        /// </summary>
        public string LastBarcodeDetectedForSeparation
        {
            get
            {
                return _lastBarcodeDetectedForSepraration;
            }
            set
            {
                _lastBarcodeDetectedForSepraration = value;
            }
        }

        // Property for FilterBarcodeTypeFlags
        public FlagsSetting<BarcodeTypeFlags> FilterBarcodeTypeFlags
        {
            get
            {
                return m_filterBarcodeTypeFlags;
            }
        }

        // Property for FolderScan_FolderPath
        public Setting<string> FolderScan_FolderPath
        {
            get
            {
                return m_folderScan_FolderPath;
            }
        }

        // Property for IndexFieldsBarcodeEnable
        public ToggleSetting IndexFieldsBarcodeEnable
        {
            get
            {
                return m_indexFieldsBarcodeEnable;
            }
        }

        // Property for IndexFieldsBarcodeTypeFlags
        public FlagsSetting<BarcodeTypeFlags> IndexFieldsBarcodeTypeFlags
        {
            get
            {
                return m_indexFieldsBarcodeTypeFlags;
            }
        }

        // Property for PatchCodeType
        public DiscreteSetting<PatchCodeType> PatchCodeType
        {
            get
            {
                return m_patchCodeType;
            }
        }
        // Property for IndexFieldsContainsBarcodes
        public ToggleSetting IndexFieldsContainsBarcodes
        {
            get
            {
                return m_indexFieldsContainsBarcodes;
            }
        }

        #region Event Monitors

        /// <summary>
        /// Runs the recomputation only for value or capability changes. Other kinds of change
        /// reported in e.Changes are ignored.
        /// </summary>
        protected void ERawImageColorModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged ||
                e.Changes.CapableChanged)
            {
                Update_EffectiveRawImageColorMode();
            }
        }

        /// <summary>
        /// Turns IndexFieldsBarcodeEnable on exactly when at least one flag bit is set. For
        /// example, Code128 | PDF_417 gives true, and 0 gives false.
        /// </summary>
        private void IndexFieldsBarcodeTypeFlagsAction(object sender, ChangedEventArgs e)
        {
            SetValue(ScanSettingsID.IndexFieldsBarcodeEnable, IndexFieldsBarcodeTypeFlags.Value != 0);

            // Runs after the enable flag has been written, so any read of IndexFieldsBarcodeEnable
            // here sees the new value.
            CheckToSettingsBarcodes();
        }

        private void VrsImageManagerAction(object sender, ChangedEventArgs e)
        {
        }

        private void ScannerSettingsManagerAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// Only capability changes are handled, so a value change on ColorDetect leaves
        /// EColorDetect untouched.
        /// </summary>
        private void ColorDetect_ChangePropagated(object sender, ChangedEventArgs e)
        {
            if (e.Changes.CapableChanged)
            {
                EColorDetect.Capable = ColorDetect.Capable;
                // Enabled needs both ColorDetect capability and an output color mode that can be
                // Color. For example, a scanner that supports color detection but cannot output
                // Color gives EColorDetect Capable true and Enabled false.
                EColorDetect.Enabled = EColorDetect.Capable &&
                    EOutputColorMode.ValueCapable(ColorMode.Color);
            }
        }

        private void PaperJamAction_ChangePropagated(object sender, ChangedEventArgs e)
        {
            UpdateAutoResolveAppSetting(ScanSettingsID.EPaperJamAutoResolve);
        }

        private void OutOfPaperAction_ChangePropagated(object sender, ChangedEventArgs e)
        {
            UpdateAutoResolveAppSetting(ScanSettingsID.EOutOfPaperAutoResolve);
        }

        private void CoverOpenAction_ChangePropagated(object sender, ChangedEventArgs e)
        {
            UpdateAutoResolveAppSetting(ScanSettingsID.ECoverOpenAutoResolve);
        }

        private void MultiFeedActionE_ChangePropagated(object sender, ChangedEventArgs e)
        {
            UpdateAutoResolveAppSetting(ScanSettingsID.EMultiFeedAutoResolve);
        }

        /// <summary>
        /// Maps an application auto-resolve toggle to its scanner ErrorAction setting through
        /// GetBackgroundScanSettingsID, then mirrors that setting. Both explicit casts throw
        /// InvalidCastException if a controller has another type.
        /// </summary>
        private void UpdateAutoResolveAppSetting(ScanSettingsID autoResolveSettingID)
        {
            var controllerAppSetting = (ToggleSetting)GetController(autoResolveSettingID);
            var scanSettingsID = GetBackgroundScanSettingsID(autoResolveSettingID);

            {
                var controllerScanSetting = (DiscreteSetting<ScannerSetting.ErrorAction>)GetController(scanSettingsID);

                // Capable requires the scanner setting to be capable and to offer AutoResolve
                // among its capable values. If the values are only non-AutoResolve actions, the
                // toggle is not capable.
                controllerAppSetting.Capable = (controllerScanSetting.Capable &&
                    controllerScanSetting.CapableValues.Contains(ScannerSetting.ErrorAction.AutoResolve));

                // The value is written even when the toggle is not capable. It is true only when
                // the scanner setting's current value is exactly AutoResolve.
                controllerAppSetting.Value = controllerScanSetting.Value == (ScannerSetting.ErrorAction.AutoResolve);
            }
        }

        /// <summary>
        /// Works out which raw (master) image color modes are allowed, then picks one from the
        /// configured choice. It writes SaveMasterImage and MasterImageColorMode from the result,
        /// or throws when no mode is allowed.
        /// </summary>
        private void Update_EffectiveRawImageColorMode()
        {
            // Starts from the modes the MasterImageColorMode controller reports as capable, in the
            // order it returns them.
            var capableRawImageColorModes = ((DiscreteSetting<ColorMode>)GetController(ScanSettingsID.MasterImageColorMode)).CapableValues;
            var effectiveRawImageColorModes = new List<ColorMode>();
            var effectiveRawImageColorModesOrig = new List<ColorMode>();
            var columnDropout = ScannerSetting.ColorDropout.None;
            ColorMode effectiveRawImageColorMode;
            ColorMode configuredRawImageColorMode;

            foreach (var item in capableRawImageColorModes)
            {
                effectiveRawImageColorModes.Add(item);
                effectiveRawImageColorModesOrig.Add(item);
            }

            // None is added at the front only if it is missing. If the controller already offers
            // None, it keeps its original position.
            if (!effectiveRawImageColorModes.Contains(ColorMode.None))
            {
                effectiveRawImageColorModes.Insert(0, ColorMode.None);
            }

            // With Color output, Grayscale is not allowed as a raw mode.
            if (OutputColorMode.Value == ColorMode.Color &&
                effectiveRawImageColorModes.Contains(ColorMode.Grayscale))
            {
                effectiveRawImageColorModes.Remove(ColorMode.Grayscale);
            }

            // When barcode reading is on, a raw image must be kept, so None is removed.
            if (BarcodeReading.Value &&
                effectiveRawImageColorModes.Contains(ColorMode.None))
            {
                effectiveRawImageColorModes.Remove(ColorMode.None);
            }

            columnDropout = GetEffectiveDropoutColor();

            // Any dropout other than None rules out a Color raw image.
            if (columnDropout != ScannerSetting.ColorDropout.None &&
                effectiveRawImageColorModes.Contains(ColorMode.Color))
            {
                effectiveRawImageColorModes.Remove(ColorMode.Color);
            }

            // Each removal can empty the list. For example, with capable modes {Color}, barcode
            // reading on and a dropout active, None is inserted and then removed and Color is
            // removed. CheckNotInAction runs before the exception is thrown.
            if (effectiveRawImageColorModes.Count == 0)
            {
                CheckNotInAction();

                throw Galtarix.Eclipse.CommonException.ExceptionFactory.CreateException(Galtarix.Eclipse.CommonException.ScanManagementExceptionEnum.SCAN_MANAGEMENT_INVALIDARGUMENT,
                    new Dictionary<ScanManagementExceptionParamEnum, object>() {
                    { ScanManagementExceptionParamEnum.SCAN_MANAGEMENT_INVALIDARGUMENT_PARAM1, 
                        String.Format(Galtarix.Eclipse.EclipseScanManagement.Properties.Resources.EclipseScanManager_Error_NoEffectiveRawColorFormat, EffectiveRawImageColorModeSettingsName)}});
            }

            configuredRawImageColorMode = ERawImageColorMode.Value;

            // A configured mode that survived the filters is kept. Otherwise a fallback is chosen
            // by position in the filtered list.
            if (effectiveRawImageColorModes.Contains(configuredRawImageColorMode))
            {
                effectiveRawImageColorMode = configuredRawImageColorMode;
            }
            else if (configuredRawImageColorMode == ColorMode.None)
            {
                effectiveRawImageColorMode = effectiveRawImageColorModes[0];
            }
            else
            {
                // Any other configured mode that was filtered out falls back to the last entry.
                // For example, capable {Grayscale, Color} becomes {None, Grayscale, Color}. Color
                // output leaves {None, Color}, and barcode reading leaves {Color}. A configured
                // Grayscale then resolves to Color.
                effectiveRawImageColorMode = effectiveRawImageColorModes[effectiveRawImageColorModes.Count - 1];
            }

            // This pairing is what EffectiveRawImageColorMode relies on. It reports
            // MasterImageColorMode only when SaveMasterImage is Always.
            if (effectiveRawImageColorMode == ColorMode.None)
            {
                // if the effective raw image color mode is none, SaveMasterImage should be DoNotSave.
                SetValue(ScanSettingsID.SaveMasterImage, ScannerSetting.SaveMasterImage.Never);
            }
            else
            {
                SetValue(ScanSettingsID.SaveMasterImage, ScannerSetting.SaveMasterImage.Always);
            }


            // Only the scanner-side master mode receives the adjusted value. ERawImageColorMode
            // keeps the configured choice, so a later run can restore it once the constraints no
            // longer exclude it.
            SetValue(ScanSettingsID.MasterImageColorMode, effectiveRawImageColorMode);
        }
        #endregion

        /// <summary>
        /// These settings forward to ScannerSettingsManager each time they are read, so this class
        /// holds no reference of its own to them.
        /// </summary>
        public DiscreteSetting<int> ColorDPI
        {
            get
            {
                return ScannerSettingsManager.ColorDPI;
            }
        }

        public DiscreteSetting<int> NonColorDPI
        {
            get
            {
                return ScannerSettingsManager.NonColorDPI;
            }
        }

        /// <summary>
        /// When this value is Color, Update_EffectiveRawImageColorMode drops Grayscale from the
        /// allowed raw modes.
        /// </summary>
        public DiscreteSetting<ColorMode> OutputColorMode
        {
            get
            {
                return ScannerSettingsManager.OutputColorMode;
            }
        }

        /// <summary>
        /// Unlike Feeder, this reads from RescanScannerSettingsManager, so the rescan feeder can
        /// differ from the normal scan feeder.
        /// </summary>
        public DiscreteSetting<ScannerSetting.Feeder> RescanFeeder
        {
            get
            {
                return RescanScannerSettingsManager.Feeder;
            }
        }

        public DiscreteSetting<int> ActiveDPI
        {
            get
            {
                return ScannerSettingsManager.ActiveDPI;
            }
        }

        public DiscreteSetting<ScannerSetting.Feeder> Feeder
        {
            get
            {
                return ScannerSettingsManager.Feeder;
            }
        }

        public DiscreteSetting<ScannerSetting.PaperSize> PaperSize
        {
            get
            {
                return ScannerSettingsManager.PaperSize;
            }
        }

        public DiscreteSetting<ScannerSetting.Sides> Sides
        {
            get
            {
                return ScannerSettingsManager.Sides;
            }
        }

        public DiscreteSetting<ScannerSetting.Sides> SidesADF
        {
            get
            {
                return ScannerSettingsManager.SidesADF;
            }
        }

        public DiscreteSetting<ScannerSetting.PaperOrientation> PaperOrientation
        {
            get
            {
                return ScannerSettingsManager.PaperOrientation;
            }
        }

        /// <summary>
        /// Read by EffectiveRawImageColorMode when SaveMasterImage is Always.
        /// Update_EffectiveRawImageColorMode writes the chosen raw mode through SetValue with the
        /// MasterImageColorMode ID.
        /// </summary>
        public DiscreteSetting<ColorMode> MasterImageColorMode
        {
            get
            {
                return ScannerSettingsManager.MasterImageColorMode;
            }
        }

        /// <summary>
        /// Only Always makes EffectiveRawImageColorMode report a real color mode. Every other value
        /// reports None.
        /// </summary>
        public DiscreteSetting<ScannerSetting.SaveMasterImage> SaveMasterImage
        {
            get
            {
                return ScannerSettingsManager.SaveMasterImage;
            }
        }

        /// <summary>
        /// An ErrorAction-valued setting. UpdateAutoResolveAppSetting treats an ErrorAction setting
        /// as auto-resolving only when its value equals AutoResolve.
        /// </summary>
        public DiscreteSetting<ScannerSetting.ErrorAction> CoverOpenAction
        {
            get
            {
                return ScannerSettingsManager.CoverOpenAction;
            }
        }

        public DiscreteSetting<ScannerSetting.ErrorAction> OutOfPaperAction
        {
            get
            {
                return ScannerSettingsManager.OutOfPaperAction;
            }
        }

        public DiscreteSetting<ScannerSetting.ErrorAction> PaperJamAction
        {
            get
            {
                return ScannerSettingsManager.PaperJamAction;
            }
        }

        public ToggleSetting MultiFeedDetect
        {
            get
            {
                return ScannerSettingsManager.MultiFeedDetect;
            }
        }

        public DiscreteSetting<ScannerSetting.ErrorAction> MultiFeedAction
        {
            get
            {
                return ScannerSettingsManager.MultiFeedAction;
            }
        }

        /// <summary>
        /// Exposed alongside MultiFeedAction, and also from ScannerSettingsManager.
        /// </summary>
        public DiscreteSetting<ScannerSetting.ErrorAction> MultiFeedActionE
        {
            get
            {
                return ScannerSettingsManager.MultiFeedActionE;
            }
        }

        public RangeSetting MultiFeedSensitivityRange
        {
            get
            {
                return ScannerSettingsManager.MultiFeedSensitivityRange;
            }
        }

        public DiscreteSetting<ScannerSetting.FeederSpeed> FeederSpeed
        {
            get
            {
                return ScannerSettingsManager.FeederSpeed;
            }
        }

        /// <summary>
        /// Dropout settings for black-and-white and grayscale output. When the effective dropout
        /// from GetEffectiveDropoutColor is anything but None, Color is removed from the raw modes.
        /// </summary>
        public DiscreteSetting<ScannerSetting.ColorDropout> BWColorDropout
        {
            get
            {
                return ScannerSettingsManager.BWColorDropout;
            }
        }

        public DiscreteSetting<ScannerSetting.ColorDropout> GrayColorDropout
        {
            get
            {
                return ScannerSettingsManager.GrayColorDropout;
            }
        }

        public ButtonController DisplayDriverDialog
        {
            get
            {
                return ScannerSettingsManager.DisplayDriverDialog;
            }
        }

        public Setting<string> DriverSettings
        {
            get
            {
                return ScannerSettingsManager.DriverSettings;
            }
        }

        public ToggleSetting LongPaper
        {
            get
            {
                return ScannerSettingsManager.LongPaper;
            }
        }

        /// <summary>
        /// From here on, settings forward to VrsImageManager on each read.
        /// </summary>
        public ButtonController PageScanned
        {
            get
            {
                return VrsImageManager.PageScanned;
            }
        }

        public Setting<bool> Visible
        {
            get
            {
                return VrsImageManager.Visible;
            }
        }

        public ToggleSetting AutoDeskew
        {
            get
            {
                return VrsImageManager.AutoDeskew;
            }
        }

        public ToggleSetting AutoCrop
        {
            get
            {
                return VrsImageManager.AutoCrop;
            }
        }

        public ToggleSetting DeskewContent
        {
            get
            {
                return VrsImageManager.DeskewContent;
            }
        }

        public ToggleSetting DeskewEdges
        {
            get
            {
                return VrsImageManager.DeskewEdges;
            }
        }

        public ToggleSetting MergeSides
        {
            get
            {
                return VrsImageManager.MergeSides;
            }
        }

        public ToggleSetting EdgeFill
        {
            get
            {
                return VrsImageManager.EdgeFill;
            }
        }

        public ToggleSetting EdgeCleanup
        {
            get
            {
                return VrsImageManager.EdgeCleanup;
            }
        }

        public ToggleSetting FillHoles
        {
            get
            {
                return VrsImageManager.FillHoles;
            }
        }

        public ToggleSetting BlankPageDetection
        {
            get
            {
                return VrsImageManager.BlankPageDetection;
            }
        }

        public RangeSetting BlankPageContentSensitivity
        {
            get
            {
                return VrsImageManager.BlankPageContentSensitivity;
            }
        }

        public ToggleSetting BlankPageIgnoreHoles
        {
            get
            {
                return VrsImageManager.BlankPageIgnoreHoles;
            }
        }

        public ToggleSetting AutoOrientation
        {
            get
            {
                return VrsImageManager.AutoOrientation;
            }
        }

        public DiscreteSetting<Rotation> RotateFront
        {
            get
            {
                return VrsImageManager.RotateFront;
            }
        }

        public DiscreteSetting<Rotation> RotateBack
        {
            get
            {
                return VrsImageManager.RotateBack;
            }
        }

        public ButtonController Rotate090
        {
            get
            {
                return VrsImageManager.Rotate090;
            }
        }

        public ButtonController Rotate180
        {
            get
            {
                return VrsImageManager.Rotate180;
            }
        }

        public ButtonController Rotate270
        {
            get
            {
                return VrsImageManager.Rotate270;
            }
        }

        public RangeSetting BrightnessOutput
        {
            get
            {
                return VrsImageManager.BrightnessOutput;
            }
        }

        public RangeSetting BrightnessBW
        {
            get
            {
                return VrsImageManager.BrightnessBW;
            }
        }

        public RangeSetting BrightnessGray
        {
            get
            {
                return VrsImageManager.BrightnessGray;
            }
        }

        public RangeSetting BrightnessColor
        {
            get
            {
                return VrsImageManager.BrightnessColor;
            }
        }

        public ToggleSetting Halftone
        {
            get
            {
                return VrsImageManager.Halftone;
            }
        }

        public RangeSetting HalftoneDensity
        {
            get
            {
                return VrsImageManager.HalftoneDensity;
            }
        }

        public RangeSetting ContrastOutput
        {
            get
            {
                return VrsImageManager.ContrastOutput;
            }
        }

        public RangeSetting ContrastBW
        {
            get
            {
                return VrsImageManager.ContrastBW;
            }
        }

        public RangeSetting ContrastGray
        {
            get
            {
                return VrsImageManager.ContrastGray;
            }
        }

        public RangeSetting ContrastColor
        {
            get
            {
                return VrsImageManager.ContrastColor;
            }
        }

        public RangeSetting GammaRaw
        {
            get
            {
                return VrsImageManager.GammaRaw;
            }
        }

        public RangeSetting GammaGray
        {
            get
            {
                return VrsImageManager.GammaGray;
            }
        }

        public RangeSetting GammaColor
        {
            get
            {
                return VrsImageManager.GammaColor;
            }
        }

        public ToggleSetting AutoBrightness
        {
            get
            {
                return VrsImageManager.AutoBrightness;
            }
        }

        public ToggleSetting AdvancedClarity
        {
            get
            {
                return VrsImageManager.AdvancedClarity;
            }
        }

        public RangeSetting AdvancedClarityQuality
        {
            get
            {
                return VrsImageManager.AdvancedClarityQuality;
            }
        }

        public ToggleSetting IgnorePictures
        {
            get
            {
                return VrsImageManager.IgnorePictures;
            }
        }

        public ToggleSetting AnalyzeColor
        {
            get
            {
                return VrsImageManager.AnalyzeColor;
            }
        }

        public RangeSetting LineWeight
        {
            get
            {
                return VrsImageManager.LineWeight;
            }
        }

        public RangeSetting DespeckleSize
        {
            get
            {
                return VrsImageManager.DespeckleSize;
            }
        }

        /// <summary>
        /// ColorDetect_ChangePropagated copies this controller's capability into EColorDetect, and
        /// also uses it to decide whether EColorDetect is enabled.
        /// </summary>
        public ToggleSetting ColorDetect
        {
            get
            {
                return VrsImageManager.ColorDetect;
            }
        }

        public ToggleSetting ColorDetectObject
        {
            get
            {
                return VrsImageManager.ColorDetectObject;
            }
        }

        public ToggleSetting ColorDetectIgnoreBGColor
        {
            get
            {
                return VrsImageManager.ColorDetectIgnoreBGColor;
            }
        }

        public RangeSetting ColorDetectContentSensitivity
        {
            get
            {
                return VrsImageManager.ColorDetectContentSensitivity;
            }
        }

        /// <summary>
        /// The last VrsImageManager pass-through. Like the others, it returns whatever
        /// VrsImageManager exposes at the time of the read.
        /// </summary>
        public RangeSetting ColorDetectObjectSensitivity
        {
            get
            {
                return VrsImageManager.ColorDetectObjectSensitivity;
            }
        }
    }
}
