using System;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.Tools;

namespace Galtarix.Eclipse.EclipseTools
{
    #region IRibbonForm

    /// <summary>
    /// Represents the ribbon main form which including ribbon bar, viewers, panels, ribbon status bar, ribbon progress panel etc.
    /// </summary>
    public interface IRibbonForm : IMainForm
	{
		/// <summary>
		/// Occurs when a ribbon item is clicked.
		/// </summary>
		event EventHandler<DevExpress.XtraBars.ItemClickEventArgs> RibbonItemClick;

		/// <summary>
		/// Occurs when the down state of a ribbon item changes.
		/// </summary>
		event EventHandler<DevExpress.XtraBars.ItemClickEventArgs> RibbonItemDownChanged;

		/// <summary>
		/// Occurs when the edit value of a ribbon edit item has changed.
		/// </summary>
		event EventHandler<EventArgs> RibbonEditItemEditValueChanged;

		/// <summary>
		/// Occurs when the edit value of a ribbon edit item is changing.
		/// </summary>
		event EventHandler<DevExpress.XtraEditors.Controls.ChangingEventArgs> RibbonEditItemEditValueChanging;

		/// <summary>
		/// Occurs when the selected ribbon tab changes.
		/// </summary>
		event EventHandler<EventArgs> SelectedRibbonTabChanged;

		/// <summary>
		/// Occurs when the mouse button is released over a bar edit item.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler BarEditItemMouseUp;

		/// <summary>
		/// Gets the singleton instance of RibbonControl.
		/// </summary>
		/// <returns></returns>
		DevExpress.XtraBars.Ribbon.RibbonControl GetRibbonControl();

        /// <summary>
		/// Sets the caption of ribbon bar.
		/// Set it null or "" will only show the executable's title.
		/// </summary>
		/// <param name="strTitle">Title</param>
		void SetRibbonBarTitle(string strTitle);

		/// <summary>
		/// Gets the dock panel instance with a panel ID.
		/// </summary>
		/// <param name="panelID">EclipseDockPanelID.</param>
		/// <returns></returns>
		DevExpress.XtraBars.Docking.DockPanel GetDockPanel(EclipseDockPanelID panelID);

		/// <summary>
		/// If the ribbon bar is on minimized mode.
		/// </summary>
		/// <returns></returns>
		bool IsRibbonMinimized();

		/// <summary>
		/// Gets the application menu object.
		/// </summary>
		/// <returns></returns>
		DevExpress.XtraBars.Ribbon.ApplicationMenu GetApplicationMenu();

		/// <summary>
		/// Gets the timer object of operation progress bar.
		/// </summary>
		/// <returns></returns>
		System.Windows.Forms.Timer GetOperationProgressTimer();

		/// <summary>
		/// Updates the visibility of profiles combobox and manage scan/rescan button.
		/// Generally it should be used only in Scan Settings UI mode.
		/// </summary>
		/// <param name="bShowCombobox">True to show scan profiles comboboxes. False to hide it.</param>
		/// <param name="bShowButtons">True to show buttons of scanner management. False to hide them.</param>
		void UpdateUI_ShowScanProfileItems(bool bShowCombobox, bool bShowButtons);

        /// <summary>
        /// Set the lock quick access toolbar UI behavior.
        /// </summary>
        /// <param name="bLock">True to lock QAT.  False to unlock QAT.</param>
        void SetLockQAT(bool bLock);

        /// <summary>
        /// Gets the color of tex on current UI skin.
        /// </summary>
        /// <returns></returns>
        System.Drawing.Color GetSkinTextColor();

		/// <summary>
		/// Gets the ribbon tab object.
		/// </summary>
		/// <param name="ribbonTabID">Tab ID.</param>
		/// <returns>RibbonPage object.</returns>
		DevExpress.XtraBars.Ribbon.RibbonPage GetRibbonTab(EclipseRibbonTabID ribbonTabID);

		/// <summary>
		/// Gets the ribbon id of current selected tab. It will be same as EclipseWorkingMode checked.
		/// </summary>
		/// <returns>EclipseRibbonTabID.</returns>
		EclipseRibbonTabID GetSelectedRibbonTab();

		/// <summary>
		/// Sets/Switches to the specific ribbon tab.
		/// </summary>
		/// <param name="ribbonTabID">EclipseRibbonTabID.</param>
		void SetSelectedRibbonTab(EclipseRibbonTabID ribbonTabID);

		/// <summary>
		/// Force refresh tab's UI.
		/// </summary>
		/// <param name="tab">Tab ID.</param>
		void ForceTabRefresh(EclipseRibbonTabID tab);

		/// <summary>
		/// Sets the visibility of ribbon tab.
		/// </summary>
		/// <param name="ribbonTabID">EclipseRibbonTabID.</param>
		/// <param name="bVisible">True to be visible, false to be not visible.</param>
		void SetVisible(EclipseRibbonTabID ribbonTabID, bool bVisible);

		/// <summary>
		/// Gets the visibility of the ribbon tab.
		/// </summary>
		/// <param name="ribbonTabID">EclipseRibbonTabID.</param>
		/// <returns>True means the tab is visible. False means it's not visible.</returns>
		bool IsVisible(EclipseRibbonTabID ribbonTabID);

		/// <summary>
		/// Gets ribbon page group obejct.
		/// </summary>
		/// <param name="ribbonPageGroupID">EclipseRibbonTabGroupID.</param>
		/// <returns>RibbonPageGroup.</returns>
		DevExpress.XtraBars.Ribbon.RibbonPageGroup GetRibbonTabGroup(EclipseRibbonTabGroupID ribbonPageGroupID);

		/// <summary>
		/// Gets ribbon item by group type.
		/// This function mainly used to show Scan Profile in Ribbon Chooser dialog.
		/// Other functions should use ribbon ID directly.
		/// At the moment, it only support GroupFile.
		/// </summary>
		/// <param name="ribbonGroupType">ribbon group type</param>
		/// <returns>BarButtonItem</returns>
		DevExpress.XtraBars.BarButtonItem GetRibbonGroupType(EclipseRibbonGroupType ribbonGroupType);

		/// <summary>
		/// Sets the visibility of ribbon tab group.
		/// </summary>
		/// <param name="ribbonTabGroupID">EclipseRibbonTabGroupID.</param>
		/// <param name="bVisible">True to be visible, false to be not visible.</param>
		void SetVisible(EclipseRibbonTabGroupID ribbonTabGroupID, bool bVisible);

		/// <summary>
		/// Gets the visibility of the ribbon tab group.
		/// </summary>
		/// <param name="ribbonTabGroupID">EclipseRibbonTabGroupID.</param>
		/// <returns>True means the tab group is visible. False means it's not visible.</returns>
		bool IsVisible(EclipseRibbonTabGroupID ribbonTabGroupID);

		/// <summary>
		/// Gets ribbon tab group ids by group type.
		/// This function mainly used to show Scan Profile in Ribbon Chooser dialog.
		/// Other functions should use ribbon ID directly.
		/// </summary>
		/// <param name="ribbonGroupType">ribbon group type</param>
		/// <returns>BarButtonItem</returns>
		EclipseRibbonTabGroupID[] GetRibbonTabGroupIDs(EclipseRibbonGroupType ribbonGroupType);

		/// <summary>
		/// Gets the ribbon item object.
		/// </summary>
		/// <param name="ribbonToolID">EclipseRibbonItemID.</param>
		/// <returns>Ribbon item (Bar item) object.</returns>
		DevExpress.XtraBars.BarItem GetRibbonItem(EclipseRibbonItemID ribbonToolID);


		/// <summary>
		/// Gets the value object from a ribbon item.
		/// </summary>
		/// <param name="ribbonToolID">EclipseRibbonItemID for a edit item.</param>
		/// <returns>Object of bar edit item's edit value.</returns>
		object GetValue(EclipseRibbonItemID ribbonToolID);

		/// <summary>
		/// Sets the value and text to a ribbon item.
		/// </summary>
		/// <param name="ribbonToolID">Ribbon item ID.</param>
		/// <param name="oValue">Value of this object.</param>
		void SetValue(EclipseRibbonItemID ribbonToolID, Object oValue);

		/// <summary>
		/// Sets the text for a ribbon item.
		/// </summary>
		/// <param name="strText">Text for the ribbon item.</param>
		void SetText(EclipseRibbonItemID ribbonItemID,string strText);

		/// <summary>
		/// Gets the text from a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">Ribbon item id.</param>
		/// <returns>Text of the ribbon item.</returns>
		string GetText(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Gets the visibility of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">Ribbon item ID.</param>
		/// <returns>True means the tab is visible. False means it's not visible.</returns>
		bool IsVisible(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Sets the visibility of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">ID of the ribbon item.</param>
		/// <param name="bVisible">True to be visible, false to be not visible.</param>
		void SetVisible(EclipseRibbonItemID RibbonItemID, bool bVisible);

		/// <summary>
		/// Gets the enable status of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">Ribbon item ID.</param>
		/// <returns>True means the tab is enabled. False means it's not enabled.</returns>
		bool IsEnable(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Sets the enabled status of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <param name="bEnable">True to be enabled, false to be not enabled.</param>
		void SetEnable(EclipseRibbonItemID ribbonItemID, bool bEnable);

		/// <summary>
		/// Gets the check status of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">Ribbon item ID.</param>
		/// <returns>True means the tab is checked. False means it's not checked.</returns>
		bool IsChecked(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Sets the check status of a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <param name="bCheck">True to be checked, false to be unchecked.</param>
		void SetCheck(EclipseRibbonItemID ribbonItemID, bool bCheck);

		/// <summary>
		/// Gives focus to a ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">Ribbon item ID.</param>
		void SetFocus(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Performs a click event for the specified ribbon item object.
		/// </summary>
		/// <param name="ribbonItem">DevExpress.XtraBars.BarItem object.</param>
		void PerformClick(DevExpress.XtraBars.BarItem ribbonItem);

		/// <summary>
		/// Sets the an item's image and text form another item.
		/// </summary>
		/// <param name="ribbonItemIDTo"></param>
		/// <param name="ribbonItemIDFrom"></param>
		/// <param name="bSetImage">True to set image</param>
		/// <param name="bSetText">True to set text</param>
		void SetImageAndTextFromRibbonItem(EclipseRibbonItemID ribbonItemIDTo, EclipseRibbonItemID ribbonItemIDFrom, bool bSetImage, bool bSetText);

		/// <summary>
		/// Sets the image special ribbon item.
		/// </summary>
		/// <param name="ribbonItemID">The ribbon item ID.</param>
		/// <param name="ribbonItemIDFrom">The ribbon item ID.</param>
		/// <param name="selectedItemCount">The selected item count.</param>
		void SetImageSpecialRibbonItem(
			EclipseRibbonItemID ribbonItemID,
			EclipseRibbonItemID ribbonItemIDFrom,
			int selectedItemCount);

		/// <summary>
		/// Is the editor ribbon item in show editor state.
		/// </summary>
		/// <param name="ribbonItemID">The ribbon item ID.</param>
		/// <returns>If the editor is in show state</returns>
		bool IsRibbonItemShownEditor(EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Gets the common control with a unique ID.
		/// </summary>
		/// <param name="controlID"></param>
		/// <returns></returns>
		object GetControl(EclipseControlID controlID);

		/// <summary>
		/// Gets the common control with type of Galtarix.Eclipse.Tools.UndoRedoMenu.
		/// </summary>
		/// <param name="undo"></param>
		/// <returns></returns>
		Galtarix.Eclipse.Tools.UndoRedoMenu GetUndoRedoMenu(bool undo);

		/// <summary>
		/// To get user-friendly text for menu text
		/// </summary>
		/// <param name="isUndoLabel">true for value, false for name</param>
		/// <param name="actionCounts"></param>
		/// <returns></returns>
		string GetUndoRedoLabel(bool isUndoLabel, int actionCounts);

		/// <summary>
		/// Gets the popup container control object with a popup control ID.
		/// </summary>
		/// <param name="id">EclipsePopupID.</param>
		/// <returns>DevExpress.XtraBars.PopupControlContainer.</returns>
		DevExpress.XtraBars.PopupControlContainer GetPopupControlContainer(EclipsePopupID id);

		/// <summary>
		/// Gets the popup container control for index fields.
		/// </summary>
		/// <returns>DevExpress.XtraEditors.PopupContainerControl.</returns>
		DevExpress.XtraEditors.PopupContainerControl GetPopupContainerControlIndexFields();

		/// <summary>
		/// Sets the enable state of main form items, it contains dock panels, status bar panels and mainmenu items 
		/// </summary>
		/// <param name="mainFormItemID"></param>
		/// <param name="bEnable"></param>
		void SetEnable(EclipseMainFormItemID mainFormItemID, bool bEnable);

		/// <summary>
		/// Gets supertip's contents with a ribbon item ID.
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <returns>If the given ID has a supertip, will return the supertip's contents, otherelse it will return null.</returns>
		string GetSupertip(EclipseRibbonItemID ribbonItemID, SupertipType type);

		/// <summary>
		/// Sets the supertip's contents with a sperated supertip string.
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <param name="strSupertipContents">Seperated supertip string.</param>
		void SetSupertipContents(EclipseRibbonItemID ribbonItemID, string strSupertipContents);

		/// <summary>
		/// Update suepertip contents in ribbon item supertip with head and with the specific tail.
		/// If the tail is "" or null, nothing will be created in supertip's contents.
		/// </summary>
		/// <param name="ribbonItemID"></param>
		/// <param name="SupertipTail"></param>
		void SetSuperTipTail(EclipseRibbonItemID ribbonItemID, string SupertipTail);

		/// <summary>
		/// Updates supertip conents. It will use ocnfigutation ini at the moment.
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <param name="useScope">Use which scope.</param>
		/// <param name="useAction">Use which action.</param>
		void UpdateSuperTipContents(EclipseRibbonItemID ribbonItemID, EclipseKeysActionScope useScope, EclipseKeysAction useAction);

		/// <summary>
		/// Updates supertip conents. 
		/// </summary>
		/// <param name="ribbonItemID">EclipseRibbonItemID.</param>
		/// <param name="useBarItemShortcut">True to use the bar item's shortcut.</param>
		void UpdateSuperTipContents(EclipseRibbonItemID ribbonItemID, bool useBarItemShortcut);

		/// <summary>
		/// Shows KFI viewer.
		/// </summary>
		void ShowKFIViewer();

		/// <summary>
		/// Hides KFI viewer.
		/// </summary>
		void HideKFIViewer();

		/// <summary>
		/// Key From Image viewer. Goes to first document.
		/// </summary>
		void GoToFirstDocumentInKFI();

		/// <summary>
		/// Key From Image viewer. Goes to previous document.
		/// </summary>
		void GoToPreviousDocumentInKFI();

		/// <summary>
		/// Key From Image viewer. Goes to next document.
		/// </summary>
		void GoToNextDocumentInKFI();

		/// <summary>
		/// Key From Image viewer. Goes to last document.
		/// </summary>
		void GoToLastDocumentInKFI();

		/// <summary>
		/// Navigates to next invalid field in batch in KFI.      
		/// </summary>
		void GoToNextInvalidFieldInBatchInKFI();

		/// <summary>
		/// Key From Panel or Viewer. Goes to first document in the batch.
		/// </summary>
		void FirstDocument();

		/// <summary>
		/// Key From Panel or Viewer. Goes to previous document in the batch.
		/// </summary>
		void PreviousDocument();

		/// <summary>
		/// Key From Panel or Viewer. Goes to next document in the batch.
		/// </summary>
		void NextDocument();

		/// <summary>
		/// Key From Panel or Viewer. Goes to last document in the batch.
		/// </summary>
		void LastDocument();

		/// <summary>
		/// Key From Panel or Viewer. Goes to next incomplete index.
		/// </summary>
		void NextIncompleteIndexField();

		/// <summary>
		/// Updates the visibility of KFI items.
		/// </summary>
		void UpdateUI_ShowKFIItems();

		/// <summary>
		/// Gets item count in dropdown combobox list.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <returns></returns>
		int ComboBox_GetItemsCount(EclipseRibbonItemID comboBoxID);

		/// <summary>
		/// Gets currently selected item in dropdown combobox list.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <returns>the selected item in dropdown combobox list. Null means nothing is selected</returns>
		object ComboBox_GetSelectedItem(EclipseRibbonItemID comboBoxID);

		/// <summary>
		/// Gets the index of selected item. -1 means error.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <returns></returns>
		int ComboBox_GetSelectedItemIndex(EclipseRibbonItemID comboBoxID);

		/// <summary>
		/// Gets an item in combobox with specified index.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <param name="nItemIndex">item index.</param>
		/// <returns>the selected item in dropdown combobox list pointed by item index. Null means nothing found. </returns>
		object ComboBox_GetItem(EclipseRibbonItemID comboBoxID, int nItemIndex);

		/// <summary>
		/// Set a selection in combobox with specified item.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <param name="oItem">an object with matched type to the combobox items.</param>
		void ComboBox_SetSelectedItem(EclipseRibbonItemID comboBoxID, object oItem);

		/// <summary>
		/// Set a selection in combobox with specified index.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <param name="nItemIndex">index.</param>
		void ComboBox_SetSelectedItemByIndex(EclipseRibbonItemID comboBoxID, int nItemIndex);

		/// <summary>
		/// Clears all items in dropdown combobox list.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		void ComboBox_ClearItems(EclipseRibbonItemID comboBoxID);

		/// <summary>
		/// Sets dropdown combobox list.
		/// </summary>
		/// <param name="comboBoxID">dropdown combobox control ID.</param>
		/// <param name="oItems">the object array for items.</param>
		void ComboBox_SetItems(EclipseRibbonItemID comboBoxID, object[] oItems);

		/// <summary>
		/// Gets the tooltip controller used in ribbon ballon tooltips.
		/// </summary>
		/// <returns>DevExpress.Utils.ToolTipController object.</returns>
		DevExpress.Utils.ToolTipController GetBalloonController();

		/// <summary>
		/// Shows balloon with message.
		/// When the given message contains "{0}", it will replace to the shortcut string of the given tooltip location (hot key).
		/// If the given tooltip location does not have a bounding ribbon control, it will be same as plain text message.
		/// Also if the message is empty, it will show the supertip of the bounding ribbon control.
		/// </summary>
		/// <param name="message">Message string.</param>
		/// <param name="tooltipLocation">DevExpress.Utils.ToolTipLocation.</param>
		/// <param name="screenPoint">Screen point.</param>
		void ShowBalloon(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, System.Drawing.Point screenPoint);

		/// <summary>
		/// Shows balloon with message and a ribbon item object.
		/// When the given message contains "{0}" and have a ribbonItemID, it will replace to the shortcut string of the ribbon item's shortcut key.
		/// If the ribbon item does not have a shortcut key, the "{0}" will be removed.
		/// </summary>
		/// <param name="message">Message string.</param>
		/// <param name="tooltipLocation">DevExpress.Utils.ToolTipLocation.</param>
		/// <param name="screenPoint">Screen point.</param>
		/// <param name="ribbonItemID">Ribbon Item ID</param>
		void ShowBalloon(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, System.Drawing.Point screenPoint, EclipseRibbonItemID ribbonItemID);

		/// <summary>
		/// Hides balloon tooltips.
		/// </summary>
		void HideBalloon();

		/// <summary>
		/// Shows balloon draged away placeID.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="tooltipLocation"></param>
		/// <param name="placeID"></param>
		void ShowBalloonEx(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, PlaceID placeID);

		/// <summary>
		/// Hides balloon tooltips for draged away placeID.
		/// </summary>
		void HideBalloonEx();

		/// <summary>
		/// Sets the fore color of an edit ribbon item.
		/// </summary>
		/// <param name="ribbonItemID"></param>
		/// <param name="color"></param>
		void SetEditForeColor(EclipseRibbonItemID ribbonItemID, System.Drawing.Color color);

        /// <summary>
        /// There are two overloads. One takes plain strings. The other takes ready-built DevExpress
        /// ImageComboBoxItem objects, which can carry more than the caption.
        /// </summary>
        void ImageComboBox_SetItems(EclipseRibbonItemID eclipseRibbonItemID, string[] newProfileList);

        void ImageComboBox_SetItems(EclipseRibbonItemID eclipseRibbonItemID, DevExpress.XtraEditors.Controls.ImageComboBoxItem[] newProfileList);

        /// <summary>
        /// This is the image combo box version of ComboBox_GetItem. It returns object, so callers
        /// must cast the result to the item type they stored.
        /// </summary>
        object ImageComboBox_GetItem(EclipseRibbonItemID eclipseRibbonItemID, int p);

        /// <summary>
        /// This is the image combo box version of ComboBox_GetItemsCount. Use it to bound the index
        /// passed to ImageComboBox_GetItem.
        /// </summary>
        int ImageComboBox_GetItemsCount(EclipseRibbonItemID eclipseRibbonItemID);

    }

	#endregion
}
