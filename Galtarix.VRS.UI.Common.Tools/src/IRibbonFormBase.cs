using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.Utils;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum QATID

    /// <summary>
    /// Enum defining QuickAccessToolbar (QAT) position
    /// </summary>
    public enum QATID
    {
        /// <summary>
        /// Default
        /// </summary>
        Default,
        /// <summary>
        /// Title Bar
        /// </summary>
        Above,
        /// <summary>
        /// Ribbon Bar
        /// </summary>
        Below,
        /// <summary>
        /// Hide the toolbar
        /// </summary>
        Hidden    // Ribbon version only
    }
    # endregion


    # region public enum PlaceID

    /// <summary>
    /// Enum defining additional places for balloontip display on MainForm
    /// </summary>
    public enum PlaceID
    {
        /// <summary>
        /// Statusbar
        /// </summary>
        StatusBar,
        /// <summary>
        /// Invalid KFI button
        /// </summary>
        InvalidKFIButton,
        /// <summary>
        /// Express scan profile toolbar
        /// </summary>
        ExpressScan = 2,
        /// <summary>
        /// No place: the balloon is not shown
        /// </summary>
        None = 3,
        /// <summary>
        /// Status bar (second name of StatusBar)
        /// </summary>
        Status = StatusBar,
    }

    # endregion


    #region public enum MainFormItemID

    /// <summary>
    /// Enum defining interactive MainForm controls
    /// 
    /// These ID's are used i.e. when enabling/disabling controls from within the UI.Common assembly
    /// </summary>
    public enum MainFormItemID
    {
        /// <summary>
        /// Application menu Options button
        /// </summary>
        buttonApplicationMenuOptions = 0,
        /// <summary>
        /// Application menu Exit button
        /// </summary>
        buttonApplicationMenuExit = 1,
    }
    # endregion

    #region public enum RibbonTabID

    /// <summary>
    /// Enum defining Ribbon bar tabs
    /// </summary>
    public enum RibbonTabID
    {
        /// <summary>
        /// No tab
        /// </summary>
        tabNone = 0,
        /// <summary>
        /// Home tab
        /// </summary>
        tabHome = 1,
        /// <summary>
        /// Scan settings
        /// </summary>
        tabScanSettings = 2,
        /// <summary>
        /// VRS corrections
        /// </summary>
        tabVrsCorrections = 3,
        /// <summary>
        /// Server setup
        /// </summary>
        tabServerSetup = 4,
        /// <summary>
        /// Help
        /// </summary>
        tabHelp = 5
    };
    # endregion
    
    # region public enum PopupID

    /// <summary>
    /// Enum defining popup controls to be used in the RibbonPopupItem
    /// </summary>
    public enum PopupID
    {
        /// <summary>
        /// The numeric values are fixed so they can be used as stable keys when looking up popup
        /// containers.
        /// </summary>
        Undo = 0,
        Redo = 1
    }

    # endregion

    #region public interface IRibbonFormBase

    // Derived from IMainForm
    public interface IRibbonFormBase : IMainForm
    {

        // -----------
        // Events
        // -----------

        event EventHandler<ItemClickEventArgs> RibbonItemClick;

        /// <summary>
        /// Raised when a check-style ribbon item changes its down (pressed) state, separately from
        /// a plain click.
        /// </summary>
        event EventHandler<ItemClickEventArgs> RibbonItemDownChanged;

        event EventHandler<EventArgs> RibbonEditItemEditValueChanged;

        /// <summary>
        /// Raised before an edit item's value changes; handlers can cancel the change through
        /// ChangingEventArgs.
        /// </summary>
        event EventHandler<DevExpress.XtraEditors.Controls.ChangingEventArgs> RibbonEditItemEditValueChanging;

        event EventHandler<EventArgs> SelectedRibbonTabChanged;

        /// <summary>
        /// Gives access to mouse-up on bar edit items, which the click events above do not report.
        /// </summary>
        event MouseEventHandler BarEditItemMouseUp;

        // --------------------
        // Methods
        // --------------------

        RibbonControl GetRibbonControl();

        void SetRibbonBarTitle(String strTitle);

        Boolean IsRibbonMinimized();

        ApplicationMenu GetApplicationMenu();

        /// <summary>
        /// Callers share this one timer for operation progress instead of creating their own.
        /// </summary>
        Timer GetOperationProgressTimer();

        /// <summary>
        /// The profile combobox and its buttons are shown or hidden independently.
        /// </summary>
        void UpdateUI_ShowVRSProfileItems(bool bShowCombobox, bool bShowButtons);

        /// <summary>
        /// Locks/Unlocks QAT barEditItemScale
        /// </summary>
        /// <param name="bLock">true if QAT zoom scale is locked</param>
        void SetLockQAT(bool bLock);

        /// <summary>
        /// Ribbon Tabs
        /// </summary>
        RibbonPage GetRibbonTab(RibbonTabID ribbonTabID);
        /// <summary>
        /// Returns tabNone when no known tab is selected.
        /// </summary>
        RibbonTabID GetSelectedRibbonTab();
        void SetSelectedRibbonTab(RibbonTabID ribbonTabID);
        /// <summary>
        /// Hiding a tab does not remove it; IsVisible reports the current state.
        /// </summary>
        void SetVisible(RibbonTabID ribbonTabID, Boolean bVisible);
        Boolean IsVisible(RibbonTabID ribbonTabID);

        /// <summary>
        /// UI controls
        /// </summary>
        object GetControl(ControlID controlID);

        /// <summary>
        /// Undo/Redo buttons and popup controls
        /// </summary>
        UndoRedoMenu GetUndoRedoMenu(Boolean undo);
        /// <summary>
        /// Builds the text for the undo or redo button from the number of actions, so the label can
        /// reflect how many steps will be undone or redone.
        /// </summary>
        string GetUndoRedoLabel(Boolean isUndoLabel, int actionCounts);
        /// <summary>
        /// Each PopupID maps to one container attached to the matching undo or redo ribbon item.
        /// </summary>
        PopupControlContainer GetPopupControlContainer(PopupID id);
        
        /// <summary>
        /// Enable/disable named controls
        /// </summary>
        void SetEnable(MainFormItemID mainFormItemID, Boolean bEnable);

        /// <summary>
        /// Display of balloontip attached to controls on the MainForm
        /// </summary>
        ToolTipController GetBalloonController();
        /// <summary>
        /// Shows a balloon at an explicit screen position; HideBalloon closes it.
        /// </summary>
        void ShowBalloon(String message, ToolTipLocation tooltipLocation, Point screenPoint);
        void HideBalloon();
        /// <summary>
        /// Places the balloon at a named MainForm location instead of a point; close it with
        /// HideBalloonEx.
        /// </summary>
        void ShowBalloonEx(String message, ToolTipLocation tooltipLocation, PlaceID placeID);
        void HideBalloonEx();
    }

    # endregion

}
