/*
 * Ties image-correction controls to the VRS processing of a single page. The constructor registers
 * each button and setting with a change handler, with extra controls only in Condor mode. Handlers
 * edit the shared VrsCmdSettings or hand a disposition to host-supplied delegates. Each
 * RaiseChanged pass then compares the settings with a snapshot from the previous pass, works out
 * an ImageStatus, picks the page to process (the target page, a clone of it, or the scanner's last
 * page), runs it through VRS or the host delegate, and raises ImageUpdated when the view must be
 * redrawn. Profile controls stay inert until VrsProfileLoaded or a save records a baseline of
 * profile settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Rectangle = System.Drawing.Rectangle;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary> Manages a VrsImage.</summary>
    public class VrsImageManager : VrsSettingsManager
    {
        /// <summary>Called when the Image has been updated. Content should only be rendered when this is called.</summary>
        public event EventHandler ImageUpdated;

        /// <summary>Called when an image has been corrected.</summary>
        public event EventHandler<PageArgs> PageCorrected;

        /// <summary>Called when setting a front page from a scanned back page.</summary>
        public event EventHandler NoRawImageInTargetPage;

        /// <summary>
        /// Copy of VrsCmdSettings taken at the end of every RaiseChanged pass and when a target
        /// page is loaded; ReprocessNeeded compares the live settings against it, so any edit made
        /// between passes causes one reprocess.
        /// </summary>
        protected VrsCmdSettings m_PreviousVrsCmdSettings;
        /// <summary>
        /// Set by manual rotation, OR-ed with ReprocessNeeded in RaiseChanged and cleared only once
        /// the processing block has run, so a request made while disabled, or while hidden in
        /// Scanning mode, is kept until processing can happen.
        /// </summary>
        protected bool m_ReprocessNeeded;

        /// <summary>The page that is currently being displayed, as opposed to TargetPage which is to be displayed.</summary>
        protected Page m_OutputPage;

        /// <summary>
        /// Holds the result of SaveSettings; OriginalSettingsAction reloads it in Scanning mode,
        /// and stays quiet while it is null.
        /// </summary>
        protected SettingValues m_OriginalSettingValues;

        /// <summary>
        /// Clone of VrsCmdSettings taken when a profile is loaded or saved, and used as the
        /// baseline for profile matching; while it is null, UpdateProfiles returns without touching
        /// any profile control.
        /// </summary>
        private VrsCmdSettings m_VrsActiveProfileSettings;
        protected VrsProfileList m_VrsProfileList;
        /// <summary>
        /// Set after the driver dialog is shown, because the dialog can change things ProfileEquals
        /// does not compare; while it is true, the settings never count as matching the active
        /// profile. Loading or saving a profile clears it.
        /// </summary>
        private bool m_DriverDialogUsed;

        #region Associated methods

        /// <summary>
        /// Host callbacks, stored in the fields below and called without a null check, so the host
        /// must assign each one before the buttons that use it can be pushed.
        /// </summary>
        public delegate void ApplySettingsDelegate(Page page);
        public delegate void DisplayDriverDialogDelegate();
        public delegate void SetDispostionDelegate(Disposition disposition);
        public delegate void SettingsUpdateDelegate();

        #endregion

        /// <summary>
        /// Re-entrancy guard for RaiseChanged: a nested call made while a pass is running returns
        /// at once instead of processing the page again.
        /// </summary>
        protected bool m_EnteredRaiseChanged;
        /// <summary>
        /// Offset added to RelativeRotateAngle to form RotateAngle, in the same units as
        /// RotateAngle, where a 90 degree turn is 9000; it is fixed from the detected rotation when
        /// the user first turns auto-orientation off by hand.
        /// </summary>
        private int m_BaseRotateAngle;
        private SettingsUpdateDelegate m_SettingsUpdateMethod;
        private ApplySettingsDelegate m_ApplySettingsMethod;
        private SetDispostionDelegate m_SetDispositionMethod;
        private DisplayDriverDialogDelegate m_DisplayDriverDialogMethod;

        #region Controllers

        // Buttons
        protected ButtonController m_ApplyToBatch = new ButtonController();
        protected ButtonController m_ApplyToPage = new ButtonController();
        protected ButtonController m_AutoOrient = new ButtonController();
        /// <summary>
        /// Starts as an empty rectangle; its handler does nothing, so the value is only stored for
        /// readers.
        /// </summary>
        protected Setting<Rectangle> m_BrightnessContrastLimits = new Setting<Rectangle>(Rectangle.Empty);
        protected ButtonController m_Cancel = new ButtonController();
        protected Setting<ImageStatus> m_DisplayStatus = new Setting<ImageStatus>(ImageStatus.NoPageProvided);
        protected Setting<Page> m_DisplayPage = new Setting<Page>(null);
        protected ButtonController m_DisplayDriverDialog = new ButtonController();
        /// <summary>
        /// Created through NewToggle, not a constructor, unlike the other controllers here.
        /// </summary>
        protected ToggleSetting m_PageDeleted = NewToggle("PageDeleted");
        protected Setting<Eclipse.Toolkit.ErrorTrap> m_ErrorTrap = new Setting<ErrorTrap>(null);
        protected Setting<Eclipse.Toolkit.ModeType> m_InteractiveMode = new Setting<ModeType>(ModeType.Preview);
        protected ButtonController m_OriginalSettings = new ButtonController();
        protected Setting<bool> m_PageIsBlank = new Setting<bool>(false);
        /// <summary>
        /// Combines paper orientation with content orientation; RotateFrontAction keeps the content
        /// part in step with RotateFront, and PageOrientationAction maps it back.
        /// </summary>
        protected Setting<PageOrientationInfo> m_PageOrientation = new Setting<PageOrientationInfo>(new PageOrientationInfo(PaperOrientation.Landscape, Orientation.Up));
        protected ButtonController m_PageScanned = new ButtonController();
        protected ButtonController m_Rotate090 = new ButtonController();
        protected ButtonController m_Rotate180 = new ButtonController();
        protected ButtonController m_Rotate270 = new ButtonController();
        protected ButtonController m_CropTool = new ButtonController();
        /// <summary>
        /// Angle chosen by the user relative to the orientation VRS detected;
        /// RelativeRotateAngleAction adds m_BaseRotateAngle to it before storing it in RotateAngle.
        /// </summary>
        protected Setting<int> m_RelativeRotateAngle = new Setting<int>(0);
        protected ButtonController m_SaveOriginalSettings = new ButtonController();
        protected ButtonController m_Save = new ButtonController();
        protected ButtonController m_Stop = new ButtonController();
        /// <summary>
        /// Page to be shown; a value change reaches MemberChanged, which reloads settings from it
        /// through LoadTargetPage.
        /// </summary>
        protected Setting<Page> m_TargetPage = new Setting<Page>(null);
        protected ButtonController m_Train = new ButtonController();

        // Other
        protected Setting<bool> m_Visible = new Setting<bool>(true);

        // VRS Profiles.  
        protected Setting<int> m_VrsActiveProfile = new Setting<int>(-1);
        protected ButtonController m_VrsLoadProfile = new ButtonController();
        protected Setting<List<string>> m_VrsProfiles = new Setting<List<string>>();
        protected ButtonController m_VrsProfileSave = new ButtonController();
        protected ButtonController m_VrsProfileSaveAs = new ButtonController();
        protected Setting<bool> m_VrsSettingsMatchActiveProfile = new Setting<bool>(false);
        protected Setting<string> m_VrsProfileName = new Setting<string>();
        /// <summary>
        /// Aggregate of active index, profile list and match flag, rebuilt as a new object on every
        /// UpdateProfiles call; read-only to users.
        /// </summary>
        protected Setting<VrsProfileState> m_VrsProfileState = new Setting<VrsProfileState>(new VrsProfileState());
        #endregion

        /// <summary>
        /// Starts true so the first visible RaiseChanged pass raises ImageUpdated even if nothing
        /// has changed yet.
        /// </summary>
        protected bool m_RedisplayNeeded = true;
        /// <summary>
        /// Last status worked out by GetImageStatus; RaiseChanged may replace it after trying to
        /// fetch or redisplay a page.
        /// </summary>
        protected ImageStatus m_ImageStatus = ImageStatus.NoPageProvided;

        /// <summary>Constructs an instance of VrsImage.</summary>
        public VrsImageManager(SettingsMode settingsMode)
            : base(settingsMode)
        {
            // Controllers are registered inside one action so their setup changes are batched.
            // Outcome, driver dialog and profile controllers exist only in Condor mode.
            Controller.ControllerAction action = () =>
                {
                    // Buttons
                    AddController(AutoOrient, Resources.AutoOrient, AutoOrientAction);
                    AddController(OriginalSettings, Resources.OriginalSettings, OriginalSettingsAction);
                    AddController(PageIsBlank, Resources.PageIsBlank);
                    // Read-only because its value comes only from processing results, in
                    // ApplyResults.
                    m_PageIsBlank.ReadOnly = true;
                    AddController(PageOrientation, Resources.PageOrientation, PageOrientationAction);
                    AddController(PageScanned, Resources.PageScanned, PageScannedAction);
                    AddController(Rotate090, Resources.Rotate090, Rotate090Action);
                    AddController(Rotate180, Resources.Rotate180, Rotate180Action);
                    AddController(Rotate270, Resources.Rotate270, Rotate270Action);
                    AddController(CropTool, Resources.CropTool, CropToolAction);
                    AddController(RelativeRotateAngle, Resources.RotateAngle, RelativeRotateAngleAction);
                    AddController(TargetPage, Resources.TargetPage, TargetPageAction);
                    AddController(SaveOriginalSettings, Resources.SaveOriginalSettings, SaveOriginalSettingsAction);

                    // Other
                    AddController(Visible, "Visible", VisibleAction);

                    // Descriptions.
                    AutoOrient.Description = Resources.AutoOrientationTooltip;
                    // Auto-orient is unavailable while scanning; AutoOrientAction also throws if
                    // the button is pushed from outside in this mode.
                    if (SettingsMode == SettingsMode.Scanning)
                    {
                        AutoOrient.Enabled = false;
                        AutoOrient.DisabledMessage = Resources.AutoOrientDisabledMessage;
                    }
                    OriginalSettings.Description = Resources.OriginalSettingsTooltip;
                    PageIsBlank.Value = false;
                    PageIsBlank.Description = Resources.PageIsBlankTooltip;
                    PageOrientation.Description = Resources.PageOrientationTooltip;
                    PageScanned.Description = "PageScanned Description";
                    Rotate090.Description = Resources.Rotate090Tooltip;
                    Rotate180.Description = Resources.Rotate180Tooltip;
                    Rotate270.Description = Resources.Rotate270Tooltip;
                    RelativeRotateAngle.Description = Resources.RotateAngleTooltip;
                    TargetPage.Value = null;
                    TargetPage.DisabledMessage = Resources.TargetPageDisabledMessage;
                    TargetPage.Description = Resources.TargetPageTooltip;
                    SaveOriginalSettings.Description = Resources.SaveOriginalSettingsTooltip;
                    // Saving original settings only applies to Scanning mode, and
                    // SaveOriginalSettingsAction checks the mode again.
                    if (SettingsMode != SettingsMode.Scanning)
                    {
                        SaveOriginalSettings.Enabled = false;
                    }
                    Visible.Description = "Visible";
                    Visible.Value = true;

                    if (ToolkitManager.CondorMode)
                    {
                        // Buttons
                        AddController(ApplyToBatch, Resources.ApplyToBatch, ApplyToBatchAction);
                        AddController(ApplyToPage, Resources.ApplyToPage, ApplyToPageAction);
                        AddController(BrightnessContrastLimits, Resources.BrightnessContrastLimits, BrightnessContrastLimitsAction);
                        AddController(InteractiveMode, Resources.InteractiveMode, InteractiveModeAction);
                        AddController(Cancel, Resources.Cancel, CancelAction);
                        AddController(ErrorTrap, Resources.ErrorTrap, ErrorTrapAction);
                        AddController(DisplayDriverDialog, Resources.DisplayDriverDialog, DisplayDriverDialogAction);
                        AddController(PageDeleted, Resources.PageDeleted, PageDeletedAction);
                        AddController(Save, Resources.VrsProfileSave, SaveAction);
                        AddController(Stop, Resources.Stop, StopAction);
                        AddController(Train, Resources.Train, TrainAction);

                        // VRS Profiles.
                        AddController(VrsActiveProfile, Resources.VrsActiveProfile, VrsActiveProfileAction);
                        AddController(VrsLoadProfile, Resources.VrsLoadProfile, VrsLoadProfileAction);
                        AddController(VrsProfiles, Resources.VrsProfiles, VrsProfilesAction);
                        AddController(VrsProfileSave, Resources.VrsProfileSave, VrsProfileSaveAction);
                        AddController(VrsProfileSaveAs, Resources.VrsProfileSaveAs, VrsProfileSaveAsAction);
                        AddController(VrsSettingsMatchActiveProfile, VrsSettingsMatchActiveProfileAction);
                        AddController(VrsProfileName);

                        // Other.
                        AddController(VrsProfileState, Resources.VrsActiveProfile);

                        // Descriptions.
                        ApplyToBatch.Description = Resources.ApplyToBatchTooltip;
                        ApplyToPage.Description = Resources.ApplyToPageTooltip;
                        BrightnessContrastLimits.Description = Resources.BrightnessContrastLimitsTooltip;
                        Cancel.Description = Resources.CancelTooltip;
                        DisplayDriverDialog.Description = Resources.DisplayDriverDialogTooltip;
                        PageDeleted.Description = Resources.PageDeletedTooltip;
                        ErrorTrap.Description = Resources.ErrorTrapTooltip;
                        InteractiveMode.Description = Resources.InteractiveModeTooltip;
                        Save.Description = Resources.VrsProfileSaveTooltip;
                        Stop.Description = Resources.StopTooltip;
                        Train.Description = Resources.TrainTooltip;
                        VrsActiveProfile.Description = Resources.VrsActiveProfileTooltip;
                        VrsProfiles.Description = Resources.VrsProfilesTooltip;
                        VrsProfileSave.Description = Resources.VrsProfileSaveTooltip;
                        VrsProfileSaveAs.Description = Resources.VrsProfileSaveAsTooltip;
                        VrsProfileState.Description = Resources.VrsActiveProfileTooltip;
                        // Read-only because UpdateProfiles rebuilds it from the other profile
                        // controls.
                        VrsProfileState.ReadOnly = true;

                        // These messages are shown when the controls are disabled; UpdateProfiles
                        // disables VrsProfiles, VrsLoadProfile and VrsProfileSaveAs while
                        // InteractiveMode is ProfileEditor.
                        VrsActiveProfile.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
                        VrsProfiles.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
                        VrsProfileSave.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
                        VrsProfileSaveAs.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
                        VrsLoadProfile.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
                    }
                };
            // Runs all the registrations as one action, so the setup changes are grouped rather
            // than reported one at a time.
            DoInAction(action);
        }

        #region Accessors

        /// <summary>
        /// Status from the latest RaiseChanged or UpdatePage call; it reads NoPageProvided until
        /// one of them runs.
        /// </summary>
        public ImageStatus ImageStatus
        {
            get { return m_ImageStatus; }
        }

        /// <summary>
        /// Gets or sets the scanner profile original setting values. This field
        /// holds the scanner profile setting values before the start of a scan job.
        /// </summary>
        public SettingValues OriginalSettingValues
        {
            get { return m_OriginalSettingValues; }
            set { m_OriginalSettingValues = value; }
        }

        /// <summary>
        /// Page last chosen for processing and display; in Scanning mode this can be a clone of
        /// TargetPage or the scanner's last page, not TargetPage itself.
        /// </summary>
        public Page OutputPage
        {
            get { return m_OutputPage; }
        }

        /// <summary>
        /// Called by VrsLoadProfileAction after a profile loads successfully, so the host can
        /// refresh its own view of the settings.
        /// </summary>
        public SettingsUpdateDelegate SettingsUpdateMethod
        {
            get { return m_SettingsUpdateMethod; }
            set { m_SettingsUpdateMethod = value; }
        }

        /// <summary>
        /// Used by ProcessPage in Interactive mode in place of the VRS engine.
        /// </summary>
        public ApplySettingsDelegate ApplySettingsMethod
        {
            get { return m_ApplySettingsMethod; }
            set { m_ApplySettingsMethod = value; }
        }

        /// <summary>
        /// Receives the outcome chosen by the ApplyToBatch, ApplyToPage, Cancel, Save, Stop and
        /// Train buttons.
        /// </summary>
        public SetDispostionDelegate SetDispositionMethod
        {
            get { return m_SetDispositionMethod; }
            set { m_SetDispositionMethod = value; }
        }

        /// <summary>
        /// Called only in Interactive mode, by DisplayDriverDialogAction.
        /// </summary>
        public DisplayDriverDialogDelegate DisplayDriverDialogMethod
        {
            get { return m_DisplayDriverDialogMethod; }
            set { m_DisplayDriverDialogMethod = value; }
        }

        /// <summary>
        /// Read without a null check by UpdateProfiles, ProfileSave and VrsProfileSaveAsAction;
        /// only VrsLoadProfileAction tests it for null.
        /// </summary>
        public VrsProfileList VrsProfileList
        {
            get { return m_VrsProfileList; }
            set { m_VrsProfileList = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Notify event manager that target page has been updated and thus needs to reload the target page.
        /// </summary>
        public void PageUpdated()
        {
            // Reloads settings from the current TargetPage even though its value has not changed,
            // and reports an Other change so listeners still run a pass.
            InvokeAction(() =>
            {
                LoadTargetPage();
                return new Changes(ChangeFlags.Other);
            });
        }

        /// <summary>
        /// Order matters: the baseline must be recorded before UpdateProfiles, which does nothing
        /// while the baseline is null, and manual adjustments are cleared first so the previous
        /// page's rotation and crop do not carry over to the new profile.
        /// </summary>
        public void VrsProfileLoaded()
        {
            ResetManualAdjustments();
            m_VrsActiveProfileSettings = VrsCmdSettings.Clone();
            m_DriverDialogUsed = false;
            UpdateProfiles();
        }

        #endregion

        #region Controllers

        public ButtonController ApplyToBatch
        {
            get { return m_ApplyToBatch; }
        }

        public ButtonController ApplyToPage
        {
            get { return m_ApplyToPage; }
        }

        public ButtonController AutoOrient
        {
            get { return m_AutoOrient; }
        }

        public Setting<Rectangle> BrightnessContrastLimits
        {
            get { return m_BrightnessContrastLimits; }
        }

        public ButtonController Cancel
        {
            get { return m_Cancel; }
        }

        public Setting<ModeType> InteractiveMode
        {
            get { return m_InteractiveMode; }
        }

        public Setting<ImageStatus> DisplayStatus
        {
            get { return m_DisplayStatus; }
        }

        public Setting<Page> DisplayPage
        {
            get { return m_DisplayPage; }
        }

        public ButtonController DisplayDriverDialog
        {
            get { return m_DisplayDriverDialog; }
        }

        public Setting<ErrorTrap> ErrorTrap
        {
            get { return m_ErrorTrap; }
        }

        public ToggleSetting PageDeleted
        {
            get { return m_PageDeleted; }
        }

        public ButtonController OriginalSettings
        {
            get { return m_OriginalSettings; }
        }

        public Setting<bool> PageIsBlank
        {
            get { return m_PageIsBlank; }
        }

        public Setting<PageOrientationInfo> PageOrientation
        {
            get { return m_PageOrientation; }
        }

        public ButtonController PageScanned
        {
            get { return m_PageScanned; }
        }

        public Setting<int> RelativeRotateAngle
        {
            get { return m_RelativeRotateAngle; }
        }

        public ButtonController Rotate090
        {
            get { return m_Rotate090; }
        }

        public ButtonController Rotate180
        {
            get { return m_Rotate180; }
        }

        public ButtonController Rotate270
        {
            get { return m_Rotate270; }
        }

        public ButtonController CropTool
        {
            get { return m_CropTool; }
        }

        public ButtonController Save
        {
            get { return m_Save; }
        }

        public ButtonController SaveOriginalSettings
        {
            get { return m_SaveOriginalSettings; }
        }

        public ButtonController Stop
        {
            get { return m_Stop; }
            set { m_Stop = value; }
        }

        public Setting<Page> TargetPage
        {
            get { return m_TargetPage; }
        }

        public ButtonController Train
        {
            get { return m_Train; }
        }

        public Setting<bool> Visible
        {
            get { return m_Visible; }
        }

        public Setting<int> VrsActiveProfile
        {
            get { return m_VrsActiveProfile; }
        }

        public ButtonController VrsLoadProfile
        {
            get { return m_VrsLoadProfile; }
        }

        public Setting<List<string>> VrsProfiles
        {
            get { return m_VrsProfiles; }
        }

        public ButtonController VrsProfileSave
        {
            get { return m_VrsProfileSave; }
        }

        public ButtonController VrsProfileSaveAs
        {
            get { return m_VrsProfileSaveAs; }
        }

        public Setting<string> VrsProfileName
        {
            get { return m_VrsProfileName; }
        }

        public Setting<bool> VrsSettingsMatchActiveProfile
        {
            get { return m_VrsSettingsMatchActiveProfile; }
            set { m_VrsSettingsMatchActiveProfile = value; }
        }

        public Setting<VrsProfileState> VrsProfileState
        {
            get { return m_VrsProfileState; }
        }

        #endregion

        #region Controller actions

        protected void ApplyToBatchAction(object sender, ChangedEventArgs e)
        {
            // Buttons act only on a push; other change kinds, such as enabling, are ignored.
            if (e.Changes.Pushed)
            {
                SetDispositionMethod(Disposition.ApplyToBatch);
            }
        }

        protected void ApplyToPageAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                SetDispositionMethod(Disposition.ApplyToPage);
            }
        }

        /// <summary>
        /// Outside Scanning mode it switches the command settings to auto-orientation, adopts the
        /// rotation VRS detected on the target page and clears the manual angle, so TargetPage must
        /// hold a page. In Scanning mode an external push throws instead.
        /// </summary>
        protected void AutoOrientAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                if (SettingsMode != SettingsMode.Scanning)
                {
                    VrsCmdSettings.AutoOrientation = 1;
                    RotateFront.Value = TargetPage.Value.VrsResults.Rotation;
                    RelativeRotateAngle.Value = 0;
                    return;
                }
                if (e.Changes.IsExternal(ChangeFlags.Value))
                {
                    throw new ToolkitException(this, Resources.AutoOrientButtonController);
                }
            }
        }

        /// <summary>
        /// When auto-orientation is switched on, the manual angle and its base offset are cleared
        /// so a stale manual rotation is not applied on top of the detected one.
        /// </summary>
        protected override void AutoOrientationAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged && AutoOrientation.Value)
            {
                RelativeRotateAngle.Value = 0;
                m_BaseRotateAngle = 0;
            }
        }

        protected void BrightnessContrastLimitsAction(object sender, ChangedEventArgs e)
        {
        }

        protected void CancelAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                SetDispositionMethod(Disposition.Cancel);
            }
        }

        /// <summary>
        /// The flag is set after the dialog returns, and only in Interactive mode; from then on
        /// UpdateProfiles treats the settings as differing from the profile, which disables Train.
        /// </summary>
        protected void DisplayDriverDialogAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed && SettingsMode == SettingsMode.Interactive)
            {
                DisplayDriverDialogMethod();
                m_DriverDialogUsed = true;
            }
        }

        protected void ErrorTrapAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// Maps each mode to the set of disposition buttons it offers; for example, Preview offers
        /// ApplyToBatch, Cancel and DisplayDriverDialog, while ViewerOnly offers none. Any other
        /// mode throws. Profile controls are refreshed afterwards because their enabled state
        /// depends on the ProfileEditor mode.
        /// </summary>
        protected void InteractiveModeAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                switch (InteractiveMode.Value)
                {
                    case ModeType.Preview:
                        ApplyToBatch.Capable = true;
                        ApplyToPage.Capable = false;
                        Cancel.Capable = true;
                        Save.Capable = false;
                        Stop.Capable = false;
                        DisplayDriverDialog.Capable = true;
                        break;

                    case ModeType.AdjustFirstPage:
                        ApplyToBatch.Capable = true;
                        ApplyToPage.Capable = false;
                        Cancel.Capable = false;
                        Save.Capable = false;
                        Stop.Capable = true;
                        DisplayDriverDialog.Capable = false;
                        break;

                    case ModeType.QualityWarning:
                    case ModeType.EditEveryPage:
                        ApplyToBatch.Capable = false;
                        ApplyToPage.Capable = true;
                        Cancel.Capable = false;
                        Save.Capable = false;
                        Stop.Capable = true;
                        DisplayDriverDialog.Capable = false;
                        break;

                    case ModeType.ProfileEditor:
                        ApplyToBatch.Capable = false;
                        ApplyToPage.Capable = false;
                        Cancel.Capable = true;
                        Save.Capable = true;
                        Stop.Capable = false;
                        DisplayDriverDialog.Capable = true;
                        break;

                    case ModeType.ViewerOnly:
                        ApplyToBatch.Capable = false;
                        ApplyToPage.Capable = false;
                        Cancel.Capable = false;
                        Save.Capable = false;
                        Stop.Capable = false;
                        DisplayDriverDialog.Capable = false;
                        break;

                    default:
                        throw new UnexpectedValueException(this, InteractiveMode.Value);
                }
                UpdateProfiles();
            }
        }

        /// <summary>
        /// In Scanning mode it reloads the values captured by SaveOriginalSettings, if any.
        /// Otherwise it replaces the live settings with a clone of the target page's originals and
        /// gives the page that same object, so the page and the manager then share one settings
        /// instance.
        /// </summary>
        protected void OriginalSettingsAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                if (SettingsMode == SettingsMode.Scanning)
                {
                    if (OriginalSettingValues != null)
                    {
                        LoadSettings(OriginalSettingValues);
                    }
                }
                else if (TargetPage.Value != null)
                {
                    VrsCmdSettings = TargetPage.Value.OriginalVrsCmdSettings.Clone();
                    TargetPage.Value.VrsCmdSettings = VrsCmdSettings;
                }
                if (ToolkitManager.CondorMode)
                {
                    ResetManualAdjustments();
                }
            }
        }

        /// <summary>
        /// An external change of the actual output colour, made without HVRS, turns off colour
        /// detection and makes the requested output colour follow it; the base handler runs
        /// afterwards in every case.
        /// </summary>
        protected override void ActualOutputColorAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged && !UseHVRS.Value)
            {
                if (e.Changes.IsExternal(ChangeFlags.Value))
                {
                    ColorDetect.Value = false;
                    OutputColor.Value = ActualOutputColor.Value;
                }
            }
            base.ActualOutputColorAction(sender, e);
        }

        protected void PageDeletedAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// A new orientation always sets the front rotation. In Scanning mode an external change
        /// also derives the back rotation; in other modes an external change throws, so only
        /// changes made internally, such as by RotateFrontAction, are accepted.
        /// </summary>
        protected void PageOrientationAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                SetFrontPageOrientationRotation();
                if (SettingsMode == SettingsMode.Scanning)
                {
                    if (e.Changes.IsExternal(ChangeFlags.Value))
                    {
                        SetBackPageOrientationRotation();
                    }
                }
                else
                {
                    if (e.Changes.IsExternal(ChangeFlags.Value))
                    {
                        throw new ToolkitException(this, Resources.PageOrientationSettingException);
                    }
                }
            }
        }

        /// <summary>
        /// After the base handler, it turns the front rotation into a content orientation and keeps
        /// the paper orientation. Mapping that back gives the same rotation for 0, 90, 180 and 270
        /// (for example, Rotate_90 maps to Left and back to Rotate_90), so the two settings agree.
        /// </summary>
        protected override void RotateFrontAction(object sender, ChangedEventArgs e)
        {
            base.RotateFrontAction(sender, e);
            if (e.Changes.ValueChanged)
            {
                PageOrientation.Value = new PageOrientationInfo(
                    PageOrientation.Value.PaperOrientation,
                    RotationToOrientation(RotateFront.Value));
                if (SettingsMode == SettingsMode.Scanning)
                {
                    if (e.Changes.IsExternal(ChangeFlags.Value))
                    {
                        SetBackPageOrientationRotation();
                    }
                }
            }
        }

        /// <summary>
        /// Orientation.None leaves RotateFront unchanged; FrontRotation would throw on it.
        /// </summary>
        protected void SetFrontPageOrientationRotation()
        {
            if (PageOrientation.Value.ContentOrientation != Orientation.None)
            {
                RotateFront.Value = FrontRotation(PageOrientation.Value.ContentOrientation);
            }
        }

        /// <summary>
        /// Unlike the front, the back rotation also depends on paper orientation; see BackRotation.
        /// </summary>
        protected void SetBackPageOrientationRotation()
        {
            if (PageOrientation.Value.ContentOrientation != Orientation.None)
            {
                RotateBack.Value = BackRotation(
                    PageOrientation.Value.ContentOrientation,
                    PageOrientation.Value.PaperOrientation);
            }
        }

        protected void PageScannedAction(object sender, ChangedEventArgs e)
        {
        }

        protected void Rotate090Action(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                Rotate(Rotation.Rotate_90);
            }
        }

        protected void Rotate180Action(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                Rotate(Rotation.Rotate_180);
            }
        }

        protected void Rotate270Action(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                Rotate(Rotation.Rotate_270);
            }
        }

        protected void CropToolAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// Manual rotation only applies in Correcting mode, and it is added to the side the target
        /// page belongs to, so TargetPage must hold a page. The sum is computed by
        /// VrsCmdSettings.AddRotations.
        /// </summary>
        protected void Rotate(Rotation rotation)
        {
            if (SettingsMode == SettingsMode.Correcting)
            {
                if (TargetPage.Value.TypeOf == Page.Type.Front)
                {
                    RotateFront.Value = VrsCmdSettings.AddRotations(RotateFront.Value, rotation);
                }
                else
                {
                    RotateBack.Value = VrsCmdSettings.AddRotations(RotateBack.Value, rotation);
                }
            }
        }

        /// <summary>
        /// RotateAngle is the manual angle plus a base taken from the detected rotation. For
        /// example, with auto-orientation on and VRS having detected Rotate_90, setting 150 turns
        /// auto-orientation off, sets the base to 9000 and gives RotateAngle 9150; a later change
        /// to 200 keeps the base and gives 9200. Rotate_270 uses a base of -9000.
        /// </summary>
        protected void RelativeRotateAngleAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged && TargetPage.Value != null)
            {
                RotateAngle.Value = RelativeRotateAngle.Value;
                if (AutoOrientation.Value && RelativeRotateAngle.Value != 0)
                {
                    // You are manually changing the rotation angle, so you must disable autoorientation to use this.
                    AutoOrientation.Value = false;
                    switch (TargetPage.Value.VrsResults.Rotation)
                    {
                        case Rotation.Rotate_90:
                            m_BaseRotateAngle = 9000;
                            break;
                        case Rotation.Rotate_180:
                            m_BaseRotateAngle = 18000;
                            break;
                        case Rotation.Rotate_270:
                            m_BaseRotateAngle = -9000;
                            break;
                        default:
                            m_BaseRotateAngle = 0;
                            break;
                    }
                }
                // Runs on every change, not just the first; while auto-orientation stays on, the
                // base is whatever ResetManualAdjustments or AutoOrientationAction last left,
                // normally 0.
                RotateAngle.Value += m_BaseRotateAngle;
                // Forces processing on the next RaiseChanged pass even if the settings comparison
                // alone would not detect the change.
                m_ReprocessNeeded = true;
            }
        }

        /// <summary>
        /// Saves the active profile before reporting the Save outcome, so the host sees the saved
        /// state.
        /// </summary>
        protected void SaveAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                ProfileSave();
                SetDispositionMethod(Disposition.Save);
            }
        }

        protected void SaveOriginalSettingsAction(object sender, ChangedEventArgs e)
        {
            // Tests the button's own change flags rather than the event arguments, and only in
            // Scanning mode.
            if (SaveOriginalSettings.Changes.Pushed && SettingsMode == SettingsMode.Scanning)
            {
                OriginalSettingValues = SaveSettings();
            }
        }

        protected void StopAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                SetDispositionMethod(Disposition.Stop);
            }
        }

        #region TargetPage

        /// <summary>
        /// A null page clears the output page and falls back to Color as the raw colour. In
        /// Correcting and Interactive modes the manager adopts the page's own settings object and
        /// takes the snapshot right away, so switching pages alone does not look like a settings
        /// edit to ReprocessNeeded. In Scanning mode the settings are not taken from the page.
        /// </summary>
        protected void LoadTargetPage()
        {
            if (TargetPage.Value == null)
            {
                m_OutputPage = null;
                RawColor.Value = ColorMode.Color;
            }
            else
            {
                // New target page.  Reset manual adjustments.
                m_BaseRotateAngle = 0;
                // Unlike ResetManualAdjustments, this leaves CropRectangle as it is.
                RelativeRotateAngle.Value = 0;
                if (SettingsMode == SettingsMode.Correcting)
                {
                    // Must run before the settings are adopted, because it may rewrite the page's
                    // rotations and settings mode.
                    SetCorrectionsMode(TargetPage.Value);
                    VrsCmdSettings = TargetPage.Value.VrsCmdSettings;
                    m_PreviousVrsCmdSettings = VrsCmdSettings.Clone();
                    m_ReprocessNeeded = false;
                }
                else if (SettingsMode == SettingsMode.Interactive)
                {
                    VrsCmdSettings = TargetPage.Value.VrsCmdSettings;
                    // Interactive mode records the page's settings as its originals here;
                    // OriginalSettingsAction later restores from this copy.
                    TargetPage.Value.OriginalVrsCmdSettings = VrsCmdSettings.Clone();
                    m_PreviousVrsCmdSettings = VrsCmdSettings.Clone();
                    m_ReprocessNeeded = false;
                }

                if (TargetPage.Value.MasterImage != null)
                {
                    // Raw colour follows the master image when the page has one, and otherwise
                    // keeps its previous value.
                    RawColor.Value = TargetPage.Value.MasterImage.ColorMode;
                }
            }
        }

        protected void TargetPageAction(object sender, ChangedEventArgs e)
        {
        }

        #endregion

        protected void TrainAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                SetDispositionMethod(Disposition.Train);
            }
        }

        protected void VisibleAction(object sender, ChangedEventArgs e)
        {
        }

        protected void VrsActiveProfileAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                UpdateProfiles();
            }
        }

        protected void VrsLoadProfileAction(object sender, ChangedEventArgs e)
        {
            // Loading needs a profile list, a non-negative active index in that list, and a
            // successful LoadProfile for the index held by VrsActiveProfile; only then are manual
            // adjustments cleared and the host told to refresh.
            if (e.Changes.Pushed && m_VrsProfileList != null && m_VrsProfileList.ActiveIndex >= 0 &&
                m_VrsProfileList.LoadProfile(VrsActiveProfile.Value))
            {
                ResetManualAdjustments();
                SettingsUpdateMethod();
            }
        }

        protected void VrsProfilesAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                UpdateProfiles();
            }
        }

        protected void VrsProfileSaveAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                ProfileSave();
            }
        }

        /// <summary>
        /// Saves into the active profile, refreshes the list and takes the current settings as the
        /// new baseline, so the settings match the profile again right after a save.
        /// </summary>
        private void ProfileSave()
        {
            VrsProfileList.Save();
            VrsProfiles.Value = VrsProfileList.Profiles;
            m_VrsActiveProfileSettings = VrsCmdSettings.Clone();
            m_DriverDialogUsed = false;
            UpdateProfiles();
        }

        protected void VrsProfileSaveAsAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                // The new profile's name comes from VrsProfileName, and the active index is read
                // back from the list after the save.
                VrsProfileList.SaveAs(VrsProfileName.Value);
                VrsProfiles.Value = VrsProfileList.Profiles;
                VrsActiveProfile.Value = VrsProfileList.ActiveIndex;
                m_VrsActiveProfileSettings = VrsCmdSettings.Clone();
                m_DriverDialogUsed = false;
                UpdateProfiles();
            }
        }

        protected void VrsSettingsMatchActiveProfileAction(object sender, ChangedEventArgs e)
        {
        }

        /// <summary>
        /// Settings match when ProfileEquals holds against the baseline and the driver dialog has
        /// not been used since; Train is enabled only on a match. Save requires no match, a
        /// non-default active profile, and a mode other than ProfileEditor.
        /// </summary>
        protected void UpdateProfiles()
        {
            if (m_VrsActiveProfileSettings == null)
            {
                return;
            }
            VrsProfiles.Value = VrsProfileList.Profiles;
            VrsSettingsMatchActiveProfile.Value = VrsCmdSettings.ProfileEquals(m_VrsActiveProfileSettings)
                && !m_DriverDialogUsed;
            Train.Enabled = VrsSettingsMatchActiveProfile.Value;
            if (!Train.Enabled)
            {
                Train.DisabledMessage = Resources.TrainDisabledTooltip;
            }
            VrsProfileSave.Enabled = !VrsSettingsMatchActiveProfile.Value && !VrsProfileList.ProfileIsDefault(VrsActiveProfile.Value)
                && (InteractiveMode.Value != ModeType.ProfileEditor);
            // The disabled message for Save is chosen in this order: first by mode, then by match,
            // then by default profile. In ProfileEditor mode with matching settings, for example,
            // it becomes NoChangesToSave; if no condition applies, the previous message is kept.
            if (InteractiveMode.Value != ModeType.ProfileEditor)
            {
                VrsProfileSave.DisabledMessage = Resources.VrsProfileEditingDisabledMessage;
            }
            else  if (VrsSettingsMatchActiveProfile.Value)
            {
                VrsProfileSave.DisabledMessage = Resources.NoChangesToSave;
            }
            else if (VrsProfileList.ProfileIsDefault(VrsActiveProfile.Value))
            {
                VrsProfileSave.DisabledMessage = Resources.ProfileIsReadOnly;
            }
            VrsProfileSaveAs.Enabled = InteractiveMode.Value != ModeType.ProfileEditor;
            VrsLoadProfile.Enabled = InteractiveMode.Value != ModeType.ProfileEditor;
            VrsProfiles.Enabled = InteractiveMode.Value != ModeType.ProfileEditor;
            // Published as a fresh object built from the current values, not by changing the
            // existing one.
            VrsProfileState profileState = new VrsProfileState();
            profileState.ActiveIndex = VrsActiveProfile.Value;
            profileState.Profiles = VrsProfiles.Value;
            profileState.SettingsMatchActive = VrsSettingsMatchActiveProfile.Value;
            VrsProfileState.Value = profileState;

        }

        /// <summary>
        /// A TargetPage value change reloads settings from the new page before the base class
        /// handles the change.
        /// </summary>
        public override void MemberChanged(Controller controller, Changes changes)
        {
            if (controller == TargetPage && changes.ValueChanged)
            {
                DoInAction(() => LoadTargetPage());
            }
            base.MemberChanged(controller, changes);
        }

        #endregion

        #region Set corrections mode

        /// <summary>
        /// Runs only on pages whose settings are not already in Correcting mode, so reloading a
        /// page that has been converted keeps its settings. A page with a saved master image gets
        /// rotations from its VRS results; otherwise the NoRawImageInTargetPage event is raised.
        /// </summary>
        protected void SetCorrectionsMode(Page page)
        {
            if (page.VrsCmdSettings.SettingsMode != SettingsMode.Correcting)
            {
                if (page.MasterImage != null && page.MasterImage.IsSaved)
                {
                    // The page is a valid raw image, but may be out of range or otherwise messed up.

                    if (page.TypeOf == Page.Type.Front)
                    {
                        if (page.VrsCmdSettings.MergeSides == 1)
                        {
                            // In Merge mode, TargetPage is always a front page, with rotate_0. Set this to remind
                            // the user that the back page has a 180 degree rotation.
                            page.VrsCmdSettings.RotateFront = 1;
                        }
                        else
                        {
                            // A front page was acquired, assume the result is right
                            page.VrsCmdSettings.RotateFront = (int)page.VrsResults.Rotation;
                        }
                    }
                    else
                    {
                        // A back page was acquired, assume the result is right
                        page.VrsCmdSettings.RotateBack = (int)page.VrsResults.Rotation;
                    }
                    // The original settings are copied after the rotations are set, so
                    // OriginalSettings later restores them with those rotations.
                    page.VrsCmdSettings.SetCorrectionsMode(page);
                    page.OriginalVrsCmdSettings = page.VrsCmdSettings.Clone();
                }
                else
                {
                    // With no handler attached, the page is left unchanged.
                    if (NoRawImageInTargetPage != null)
                    {
                        NoRawImageInTargetPage(this, null);
                        // Checked again because a handler may have given the page a saved master
                        // image; if it has not, the page is left unchanged.
                        if (page.MasterImage != null && page.MasterImage.IsSaved)
                        {
                            // The target page is a front page from a scanned back.
                            var vrsCmdSettings = new VrsCmdSettings();
                            page.VrsResults.Rotation = Rotation.Rotate_0;
                            if (page.TypeOf == Page.Type.Front)
                            {
                                vrsCmdSettings.RotateFront = 1;
                            }
                            else
                            {
                                vrsCmdSettings.RotateBack = 1;
                            }
                            vrsCmdSettings.RawColor = VrsCmdSettings.ColorModeToInt(page.OutputImage.ColorMode);
                            vrsCmdSettings.ColorMode = vrsCmdSettings.RawColor;
                            vrsCmdSettings.ScanDPI = page.VrsCmdSettings.ScanDPI;
                            vrsCmdSettings.ScannerName = page.VrsCmdSettings.ScannerName;
                            vrsCmdSettings.HvrsResults = page.VrsCmdSettings.HvrsResults;
                            vrsCmdSettings.SettingsMode = page.VrsCmdSettings.SettingsMode;
                            vrsCmdSettings.ScannerCapabilitiesMask = page.VrsCmdSettings.ScannerCapabilitiesMask;
                            page.VrsCmdSettings = vrsCmdSettings;
                            page.VrsCmdSettings.SetCorrectionsMode(page);
                            page.OriginalVrsCmdSettings = page.VrsCmdSettings.Clone();
                            page.MasterImage.SetLicenseValidator(page.EclipseLicenseLevel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets any manual adjustments.  For example, when switching pages, the manual adjustments of the previous
        /// page should not be applied to the second.
        /// </summary>
        protected void ResetManualAdjustments()
        {
            // Also clears CropRectangle, which LoadTargetPage does not do when it resets the
            // rotation.
            m_BaseRotateAngle = 0;
            RelativeRotateAngle.Value = 0;
            CropRectangle.Value = Rectangle.Empty;
        }

        #endregion

        #region Process

        /// <summary>
        /// Reprocesses the current output page only when the status is TargetPage or
        /// LastPageScanned; unlike RaiseChanged, it sets the colour mode in every settings mode,
        /// including Interactive.
        /// </summary>
        public void UpdatePage()
        {
            m_ImageStatus = GetImageStatus();
            if (m_OutputPage != null
                && (m_ImageStatus == ImageStatus.TargetPage || m_ImageStatus == ImageStatus.LastPageScanned))
            {
                m_OutputPage.VrsCmdSettings.ColorMode = VrsCmdSettings.ColorModeToInt(ActualOutputColor.Value);
                ProcessPage(m_OutputPage);
            }
        }

        public override void RaiseChanged()
        {
            if (m_EnteredRaiseChanged)
            {
                return;
            }
            m_EnteredRaiseChanged = true;
            try
            {

            m_ImageStatus = GetImageStatus();
            if (TargetPage.ValueChanged)
            {
                m_OutputPage = TargetPage.Value;
            }
            // Combined with OR so that a request from earlier, for example one made while the
            // manager was disabled, is not lost.
            m_ReprocessNeeded |= ReprocessNeeded(m_ImageStatus);
            // Evaluated after the line above because RedisplayNeeded reads the updated reprocess
            // flag.
            m_RedisplayNeeded |= RedisplayNeeded();

            if (Enabled)
            {
                // In Scanning mode nothing is processed while hidden; the request stays pending
                // until the manager is visible.
                if (m_ReprocessNeeded && (Visible.Value || SettingsMode != SettingsMode.Scanning))
                {
                    // Determine which page to process.
                    if (m_ImageStatus == ImageStatus.TargetPage
                        || m_ImageStatus == ImageStatus.NoRawColorForOutputColor)
                    {
                        if (SettingsMode == SettingsMode.Scanning)
                        {
                            // While scanning, the target page is cloned and given the manager's
                            // settings and an output file in the image folder, so processing
                            // writes there and not to the target page's own output.
                            m_OutputPage = TargetPage.Value.Clone();
                            m_OutputPage.VrsCmdSettings = VrsCmdSettings;
                            m_OutputPage.OutputImage.Filename = Path.Combine(ToolkitManager.ImageFolder, "TestOutput.tif");
                        }
                        else
                        {
                            m_OutputPage = TargetPage.Value;
                        }
                    }
                    else if (m_ImageStatus == ImageStatus.LastPageScanned)
                    {
                        // A missing scanner page, or one whose colour cannot produce the requested
                        // output colour, changes the status, and the page is then not processed.
                        m_OutputPage = GetLastPageScanned();
                        if (m_OutputPage == null)
                        {
                            m_ImageStatus = ImageStatus.NoImageInScanner;
                        }
                        else if (!Utils.IsAvailableFromColor(OutputColor.Value, m_OutputPage.MasterImage.ColorMode))
                        {
                            m_ImageStatus = ImageStatus.NoRawColorForOutputColor;
                        }
                    }
                    else
                    {
                        m_OutputPage = null;
                    }
                    if (m_OutputPage != null)
                    {
                        if (m_ImageStatus == ImageStatus.TargetPage || m_ImageStatus == ImageStatus.LastPageScanned)
                        {
                            // In Interactive mode the page's colour mode is left as the host set
                            // it.
                            if (SettingsMode != SettingsMode.Interactive)
                            {
                                m_OutputPage.VrsCmdSettings.ColorMode = VrsCmdSettings.ColorModeToInt(ActualOutputColor.Value);
                            }
                            ProcessPage(m_OutputPage);
                        }
                    }
                    // Cleared even when no page could be processed, so a missing image does not
                    // cause a retry on every pass.
                    m_ReprocessNeeded = false;
                }
            }
            else
            {
                // The pending flags are kept, so processing resumes when the manager is enabled
                // again.
                m_ImageStatus = ImageStatus.Disabled;
            }

            if (m_RedisplayNeeded && Visible.Value)
            {
                // A page whose status is not Valid is still reported as TargetPage so it is
                // displayed.
                if (m_OutputPage != null && m_OutputPage.Status != Page.StatusType.Valid)
                {
                    m_ImageStatus = ImageStatus.TargetPage;
                }
                if (ImageUpdated != null)
                {
                    ImageUpdated(this, null);
                }
                m_RedisplayNeeded = false;
            }

            // Taken after processing, so settings changed during this pass, including those
            // changed by ApplyResults, do not by themselves trigger another reprocess.
            m_PreviousVrsCmdSettings = VrsCmdSettings.Clone();
            base.RaiseChanged();
            }
            finally
            {
                // Cleared in finally so an exception during processing does not block every later
                // pass.
                m_EnteredRaiseChanged = false;
            }
        }

        /// <summary>
        /// Reprocess when the settings differ from the last snapshot, when the target page changes
        /// while scanning, when Auto Orient is pushed, when PageScanned is pushed while the last
        /// scanned page is in use, or when the HVRS flag changes.
        /// </summary>
        protected bool ReprocessNeeded(ImageStatus imageStatus)
        {
            return
                !VrsCmdSettings.Equals(m_PreviousVrsCmdSettings)
                || (SettingsMode == SettingsMode.Scanning && TargetPage.Changes.ValueChanged)
                || AutoOrient.Changes.Pushed
                || (imageStatus == ImageStatus.LastPageScanned && PageScanned.Changes.Pushed)
                || UseHVRS.Changes.ValueChanged;
        }

        /// <summary>
        /// Redisplay when a reprocess is pending, when the target page or output colour changes,
        /// when the manager becomes visible, or when its own enabled state or message changes.
        /// </summary>
        protected bool RedisplayNeeded()
        {
            return m_ReprocessNeeded
                || TargetPage.Changes.ValueChanged
                || OutputColor.Changes.ValueChanged
                || (Visible.Changes.ValueChanged && Visible.Value)
                || Changes.EnabledChanged
                || Changes.MessageChanged;
        }

        /// <summary>
        /// Interactive mode always reports TargetPage. Scanning with HVRS always uses the scanner's
        /// state. Otherwise a page with a saved master image is TargetPage if its raw colour can
        /// give the output colour, and NoRawColorForOutputColor if not. Without such a page,
        /// Scanning falls back to the scanner and other modes report NoPageProvided or
        /// NoRawImageInPage.
        /// </summary>
        protected ImageStatus GetImageStatus()
        {
            Page page = TargetPage.Value;
            ImageStatus ret;
            if (SettingsMode == SettingsMode.Interactive)
            {
                ret = ImageStatus.TargetPage;
            }
            else if (SettingsMode == SettingsMode.Scanning && UseHVRS.Value)
            {
                ret = LastPageScannedStatus;
            }
            else if (page == null)
            {
                if (SettingsMode == SettingsMode.Scanning)
                {
                    ret = LastPageScannedStatus;
                }
                else
                {
                    ret = ImageStatus.NoPageProvided;
                }
            }
            else if (page.MasterImage != null && page.MasterImage.IsSaved)
            {
                ret = Utils.IsAvailableFromColor(OutputColor.Value, page.MasterImage.ColorMode)
                    ? ImageStatus.TargetPage
                    : ImageStatus.NoRawColorForOutputColor;
            }
            else if (SettingsMode == SettingsMode.Scanning)
            {
                ret = LastPageScannedStatus;
            }
            else
            {
                ret = ImageStatus.NoRawImageInPage;
            }
            return ret;
        }

        /// <summary>
        /// NoImageInScanner unless a current scanner exists, is reserved and has a last scanned
        /// page.
        /// </summary>
        private ImageStatus LastPageScannedStatus
        {
            get
            {
                if (ScannerSource.CurrentScanner == null
                    || !ScannerSource.CurrentScanner.IsReserved()
                    || ScannerSource.CurrentScanner.LastPageScanned == null)
                {
                    return ImageStatus.NoImageInScanner;
                }
                else
                {
                    return ImageStatus.LastPageScanned;
                }
            }
        }

        /// <summary>
        /// With HVRS the last page is rescanned using the current settings; otherwise the existing
        /// page is reused and given the manager's settings object. Either way the page is dropped
        /// when its raw colour cannot give the requested output colour.
        /// </summary>
        protected Page GetLastPageScanned()
        {
            Page page = null;
            if (ScannerSource.CurrentScanner != null
                && ScannerSource.CurrentScanner.IsReserved()
                && ScannerSource.CurrentScanner.LastPageScanned != null)
            {
                if (UseHVRS.Value)
                {
                    page = ScannerSource.CurrentScanner.RescanLastPageScanned(VrsCmdSettings);
                }
                else
                {
                    page = ScannerSource.CurrentScanner.LastPageScanned;
                    if (page != null)
                    {
                        page.VrsCmdSettings = VrsCmdSettings;
                    }
                }
                if (page != null && !Utils.IsAvailableFromColor(OutputColor.Value, page.MasterImage.ColorMode))
                {
                    page = null;
                }
            }

            return page;
        }

        /// <summary>
        /// Outside Interactive mode the page must have a saved master image and an output filename,
        /// or it throws. The page is placed on a sheet on the side that matches its type, then
        /// processed inside one Transaction either by the host delegate or by the VRS engine. Each
        /// page of the sheet then has its results applied and PageCorrected raised.
        /// </summary>
        protected void ProcessPage(Page page)
        {
            if (page == null)
            {
                return;
            }
            if (SettingsMode != SettingsMode.Interactive)
            {
                if (page.MasterImage == null || !page.MasterImage.IsSaved)
                {
                    throw new ToolkitException(this, Resources.ProcessPageMasterImageNotSetupException);
                }
                if (page.OutputImage == null || page.OutputImage.Filename == null)
                {
                    throw new ToolkitException(this, Resources.ProcessPageOutputImageNotSetupException);
                }
            }
            Sheet sheet = new Sheet();
            sheet.Number = page.SheetNumber;
            if (page.TypeOf == Page.Type.Front)
            {
                sheet.Front = page;
            }
            else
            {
                sheet.Back = page;
            }
            Transaction(() =>
            {
                if (SettingsMode == SettingsMode.Interactive)
                {
                    ApplySettingsMethod(page);
                }
                else
                {
                    VRS.Instance.ProcessSheet(sheet);
                }
                foreach (Page pg in sheet.Pages)
                {
                    ApplyResults(pg);
                    if (PageCorrected != null)
                    {
                        PageCorrected(this, new PageArgs(pg));
                    }
                }
            });
        }

        /// <summary>
        /// Copies the blank flag and actual output colour from the processed page. In Correcting
        /// mode it also turns auto-orientation off and fixes the detected rotation on the page's
        /// side, so later passes keep that rotation instead of detecting it again.
        /// </summary>
        public void ApplyResults(Page page)
        {
            Transaction(() =>
            {
                VrsResults results = page.VrsResults;
                PageIsBlank.Value = results.IsBlank;
                ActualOutputColor.Value = page.OutputImage.ColorMode;
                if (SettingsMode == SettingsMode.Correcting)
                {
                    VrsCmdSettings.AutoOrientation = 0;
                    if (page.TypeOf == Page.Type.Front)
                    {
                        RotateFront.Value = page.VrsResults.Rotation;
                    }
                    else
                    {
                        RotateBack.Value = page.VrsResults.Rotation;
                    }
                }
            });
        }

        /// <summary>
        /// True when any controller that implements IVrsSetting reports a value change.
        /// </summary>
        protected bool VrsSettingChanged()
        {
            return TrueForAnyController(controller => controller is IVrsSetting && ((Setting)controller).Changes.ValueChanged, true);
        }

        #endregion

        #region Orientation

        /// <summary>
        /// Gives the rotation that turns content upright on a front page; for example, content
        /// facing Right needs Rotate_270. Orientation.None and other values throw, which is why
        /// callers test for None first.
        /// </summary>
        private static Rotation FrontRotation(Orientation contentOrientation)
        {
            switch (contentOrientation)
            {
                case Orientation.Up:
                    return Rotation.Rotate_0;
                case Orientation.Right:
                    return Rotation.Rotate_270;
                case Orientation.Down:
                    return Rotation.Rotate_180;
                case Orientation.Left:
                    return Rotation.Rotate_90;
                default:
                    throw new UnexpectedValueException(null, contentOrientation);
            }
        }

        /// <summary>
        /// Inverse of FrontRotation, with Rotation.None treated as Rotate_0; any other value
        /// throws.
        /// </summary>
        private Orientation RotationToOrientation(Rotation rotation)
        {
            switch (rotation)
            {
                case Rotation.None:
                case Rotation.Rotate_0:
                    return Orientation.Up;
                case Rotation.Rotate_180:
                    return Orientation.Down;
                case Rotation.Rotate_270:
                    return Orientation.Right;
                case Rotation.Rotate_90:
                    return Orientation.Left;
                default:
                    throw new UnexpectedValueException(this, rotation);
            }
        }

        /// <summary>
        /// Portrait back pages use the same table as front pages. Landscape adds a half turn:
        /// content facing Up needs Rotate_180 and Right needs Rotate_90. An unknown paper or
        /// content orientation throws.
        /// </summary>
        private static Rotation BackRotation(Orientation contentOrientation, PaperOrientation paperOrientation)
        {
            switch (paperOrientation)
            {
                case PaperOrientation.Portrait:
                    switch (contentOrientation)
                    {
                        case Orientation.Up:
                            return Rotation.Rotate_0;
                        case Orientation.Right:
                            return Rotation.Rotate_270;
                        case Orientation.Down:
                            return Rotation.Rotate_180;
                        case Orientation.Left:
                            return Rotation.Rotate_90;
                        default:
                            throw new UnexpectedValueException(null, contentOrientation);
                    }

                case PaperOrientation.Landscape:
                    switch (contentOrientation)
                    {
                        case Orientation.Up:
                            return Rotation.Rotate_180;
                        case Orientation.Right:
                            return Rotation.Rotate_90;
                        case Orientation.Down:
                            return Rotation.Rotate_0;
                        case Orientation.Left:
                            return Rotation.Rotate_270;
                        default:
                            throw new UnexpectedValueException(null, contentOrientation);
                    }

                default:
                    throw new UnexpectedValueException(null, paperOrientation);
            }
        }

        #endregion

    }
}
