using System;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Image corrections of a page already scanned: the settings of a VRS image manager in
    /// correcting mode, reached by CorrectionsSettingsID. Setting TargetPage loads the page's own
    /// settings; a setting changed while a page is targeted reprocesses the page from its master
    /// image when the change is raised.
    /// </summary>
    public class ECorrectionsManager : ControllerGroupManager
    {
        private readonly VrsImageManager m_vrsImageManager = new VrsImageManager(SettingsMode.Correcting);
        private readonly ControllerAccessor<VrsImageManager, CorrectionsSettingsID> m_controllerAccessor;
        private EclipseScanManager m_eclipseScanManager;

        /// <summary>
        /// Raised for the undo entries of corrections; the job manager records its own entries for
        /// the corrections it makes, so none come from this manager.
        /// </summary>
        public event EventHandler<UndoingEventArgs> BeforeUndoing;
        public event EventHandler<RedoingEventArgs> BeforeRedoing;

        /// <summary>
        /// Raised when SetValue changes a setting, with the target page and the value before.
        /// </summary>
        public event EventHandler<ValueChangedArgs> ValueChanged;

        public ECorrectionsManager()
        {
            DoInAction(() => AddController(VrsImageManager, "VrsImageManager", null));
            // The VRS image manager names its controllers as CorrectionsSettingsID does.
            m_controllerAccessor = new ControllerAccessor<VrsImageManager, CorrectionsSettingsID>(VrsImageManager);
        }

        public VrsImageManager VrsImageManager => m_vrsImageManager;

        public Setting<Page> TargetPage => VrsImageManager.TargetPage;

        public EclipseScanManager EclipseScanManager => m_eclipseScanManager;

        public void Initialize(EclipseScanManager eclipseScanManager)
        {
            m_eclipseScanManager = eclipseScanManager;
            base.Initialize();
        }

        public Controller GetController(CorrectionsSettingsID correctionsSettingsID)
        {
            return m_controllerAccessor[correctionsSettingsID];
        }

        public object GetValue(CorrectionsSettingsID correctionsSettingsID)
        {
            Setting setting = GetController(correctionsSettingsID) as Setting;
            return setting == null ? null : setting.ValueObject;
        }

        /// <summary>
        /// Buttons and IDs without a setting throw ArgumentException, as in EScanSettingsManager.
        /// </summary>
        public void SetValue(CorrectionsSettingsID correctionsSettingsID, object oValue)
        {
            Setting setting = GetController(correctionsSettingsID) as Setting;
            if (setting == null)
            {
                throw new ArgumentException(correctionsSettingsID.ToString());
            }
            object oOldValue = setting.ValueObject;
            setting.ValueObject = oValue;
            if (!Equals(oOldValue, setting.ValueObject) && ValueChanged != null)
            {
                ValueChanged(this, new ValueChangedArgs(correctionsSettingsID, TargetPage.Value, oOldValue));
            }
        }

        /// <summary>
        /// Sets a setting, pushes a button (the value is not used), or, given a ControllerState
        /// taken from State, puts those settings back onto the page now targeted.
        /// </summary>
        public void SeValueEx(CorrectionsSettingsID correctionsSettingsID, object oValue)
        {
            ControllerState state = oValue as ControllerState;
            if (state != null)
            {
                Transaction(() =>
                {
                    var memberStates = ((GroupState)((GroupManagerState)state).BaseState).MemberStates;
                    for (int i = 0; i < VrsImageManager.ControllerList.Count; i++)
                    {
                        // Only the VRS settings: the target page and the view stay as they are.
                        if (VrsImageManager.ControllerList[i] is IVrsSetting)
                        {
                            VrsImageManager.ControllerList[i].State = memberStates[i];
                        }
                    }
                });
            }
            else if (GetController(correctionsSettingsID) is ButtonController)
            {
                ((ButtonController)GetController(correctionsSettingsID)).Push();
            }
            else
            {
                SetValue(correctionsSettingsID, oValue);
            }
        }

        /// <summary>
        /// The settings of the VRS image manager, the target page among them.
        /// </summary>
        public override ControllerState State
        {
            get { return VrsImageManager.State; }
            set { VrsImageManager.State = value; }
        }

        public void SetEnable(bool bEnable, string strDisabledMessage)
        {
            Transaction(delegate
                        {
                            Enabled = bEnable;
                            DisabledMessage = strDisabledMessage;
                        });
        }

        public void SetVisible(bool bVisible)
        {
            VrsImageManager.Visible.Value = bVisible;
        }
    }
}
