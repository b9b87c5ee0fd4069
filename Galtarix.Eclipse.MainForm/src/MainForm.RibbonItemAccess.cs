/*
 * Gives the main window's ribbon a single access layer, covering images, captions, visibility,
 * enabled state, check state and edit values of DevExpress bar items, plus balloon tooltips,
 * keyboard focus cycling and helpers for automated tests. Most ribbon calls look an item up by
 * EclipseRibbonItemID and then branch on its concrete DevExpress type, throwing an
 * InitNotValidRibbonItem exception when the type does not fit. The combo box members send the
 * IndexSetupFields ID to the drag-and-drop field list and every other ID to the combo repository
 * of a BarEditItem. Edit values pass through SetValue, which raises
 * RibbonBarManager.EditValueChangedByExpress for the length of the write. Balloon calls are
 * marshaled to the UI thread, and MarkedRibbonItemIDForShowingBalloon links a balloon tied to an
 * item with the later IsHideBalloon check. ProcessCmdKey handles Tab and Shift+Tab itself and
 * turns every other key into a command for RibbonBarManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.Events;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.Tools.Events;
using TaskEvents = Galtarix.Eclipse.EclipseTools.Events.TaskEvents;


namespace Galtarix.Eclipse.MainForm
{
	public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {
        #region IMainForm Members

        #region RibbonBarManager - RibbonItems

        /// <summary>
        /// Copies the glyphs and/or caption of one ribbon item onto a popup menu item, with the two
        /// flags choosing which parts are touched. A source of Undefined clears the chosen parts:
        /// images become null and the caption becomes an empty string. For example, bSetImage true
        /// and bSetText false replaces the icons and leaves the popup's caption as it was.
        /// </summary>
        public void SetImageAndTextFromRibbonItem(EclipseRibbonItemID popupMenuRibbonItemID, EclipseRibbonItemID ribbonItemID, bool bSetImage, bool bSetText)
        {
            BarItem popupMenuItem = GetRibbonItem(popupMenuRibbonItemID);
            BarItem ribbonItem = null;
            // Only look the source up for a real ID, so that Undefined leaves ribbonItem null and
            // takes the clearing branches below.
            if (ribbonItemID != EclipseRibbonItemID.Undefined)
            {
                ribbonItem = GetRibbonItem(ribbonItemID);
            }

            if (bSetImage)
            {
                if (ribbonItem != null)
                {
                    popupMenuItem.Glyph = ribbonItem.Glyph;
                    popupMenuItem.LargeGlyph = ribbonItem.LargeGlyph;
                }
                else
                {
                    popupMenuItem.Glyph = null;
                    popupMenuItem.LargeGlyph = null;
                }
            }

            if (bSetText)
            {
                if (ribbonItem != null)
                {
                    popupMenuItem.Caption = ribbonItem.Caption;
                }
                else
                {
                    popupMenuItem.Caption = String.Empty;
                }
            }
        }

        /// <summary>
        /// Chooses the icons for the bar-code indexing item from the number of selected items. A
        /// count of 0 or less gives the bar-code icons, exactly 1 copies the icons of the item
        /// named by ribbonItemIDFrom, and 2 or more gives the index-bar-code-types icons. For any
        /// other ribbonItemID both locals stay null, so the item's images are cleared.
        /// </summary>
        public void SetImageSpecialRibbonItem(EclipseRibbonItemID ribbonItemID, EclipseRibbonItemID ribbonItemIDFrom, int selectedItemCount)
        {
            BarItem ribbonItem = GetRibbonItem(ribbonItemID);
            BarItem ribbonItemFrom = null;

            System.Drawing.Image glyph = null;
            System.Drawing.Image largeGlyph = null;


            if (ribbonItemID == EclipseRibbonItemID.DocumentsOrPages_Or_AllDocumentsOrPages_Or_DocumentsOrPages_Using_IndexingBarCodes)
            {
                if (selectedItemCount < 1)
                {
                    glyph = Eclipse.MainForm.Properties.Resources.bar_code_16x16;
                    largeGlyph = Eclipse.MainForm.Properties.Resources.bar_code_32x32;
                }
                else if (selectedItemCount == 1)
                {
                    if (ribbonItemID != EclipseRibbonItemID.Undefined)
                    {
                        ribbonItemFrom = GetRibbonItem(ribbonItemIDFrom);
                    }

                    glyph = ribbonItemFrom.Glyph;
                    largeGlyph = ribbonItemFrom.LargeGlyph;
                }
                else
                {
                    glyph = Eclipse.MainForm.Properties.Resources.index_bar_code_types_16x16;
                    largeGlyph = Eclipse.MainForm.Properties.Resources.index_bar_code_types_32x32;
                }
            }

            // Both image sizes are written together at the end, so the small and large glyph
            // always come from the same branch.
            ribbonItem.Glyph = glyph;
            ribbonItem.LargeGlyph = largeGlyph;
        }

        #endregion

        #region ShowException

        /// <summary>
        /// Passes the exception to EclipseMessageBox, which shows it, and returns the button the
        /// user chose.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowException(object source, Exception exp)
        {
            return EclipseMessageBox.ShowException(source, exp);
        }

        #endregion


        #region RibbonBarManager - RibbonItems - ComboBox

        // BarEditItem/RepositoryItemComboBox support

        public object ComboBox_GetSelectedItem(EclipseRibbonItemID ribbonItemID)
        {
            // IndexSetupFields is not a ribbon combo. It maps to the drag-and-drop field list, so
            // each ComboBox_ member checks for it first and only uses the BarEditItem repository
            // for other IDs.
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                return dragDropListIndexSetupFields.GetItemText(dragDropListIndexSetupFields.SelectedIndex);
            }

            // For a ribbon combo the selected item is the edit value of the BarEditItem, read
            // through the GetValue overload that takes an ID.
            return GetValue(ribbonItemID);
        }

        public int ComboBox_GetSelectedItemIndex(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                return dragDropListIndexSetupFields.SelectedIndex;
            }

            int nItemIndex;
            RepositoryItemComboBox comboBoxEdit = ComboBox_GetComboBoxRepository(ribbonItemID);
            // The index comes from searching the repository's items for the current edit value, so
            // a value that is not in the list gives -1.
            nItemIndex = comboBoxEdit.Items.IndexOf(ComboBox_GetSelectedItem(ribbonItemID));
            return nItemIndex;
        }

        public object ComboBox_GetItem(EclipseRibbonItemID ribbonItemID, int nItemIndex)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                return dragDropListIndexSetupFields.GetItemText(nItemIndex);
            }

            object item;
            RepositoryItemComboBox comboBoxEdit = ComboBox_GetComboBoxRepository(ribbonItemID);
            // nItemIndex is used directly as a position in the repository's item collection, with
            // no range check here.
            item = comboBoxEdit.Items[nItemIndex];
            return item;
        }

        public void ComboBox_SetSelectedItem(EclipseRibbonItemID ribbonItemID, object oItem)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                // The drag-and-drop list is selected by text, so any non-string item becomes null
                // through the as-cast.
                dragDropListIndexSetupFields.SetSelectedItem(oItem as string);
                return;
            }

            SetValue(ribbonItemID, oItem);
        }

        public void ComboBox_SetSelectedItemByIndex(EclipseRibbonItemID ribbonItemID, int nItemIndex)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                dragDropListIndexSetupFields.SelectedIndex = nItemIndex;
                return;
            }

            // Goes from index to item and then through ComboBox_SetSelectedItem, so the new
            // selection is written by SetValue with its change-suppression flag, just as when
            // selecting by value.
            ComboBox_SetSelectedItem(ribbonItemID, ComboBox_GetItem(ribbonItemID, nItemIndex));
        }

        public int ComboBox_GetItemsCount(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                return dragDropListIndexSetupFields.ItemCount;
            }

            int nCount;
            RepositoryItemComboBox comboBoxEdit = ComboBox_GetComboBoxRepository(ribbonItemID);
            nCount = comboBoxEdit.Items.Count;
            return nCount;
        }
        
        public void ComboBox_ClearItems(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                dragDropListIndexSetupFields.RemoveAllItems();
                return;
            }

            RepositoryItemComboBox comboBoxEdit = ComboBox_GetComboBoxRepository(ribbonItemID);
            comboBoxEdit.Items.Clear();
        }
        
        public void ComboBox_SetItems(EclipseRibbonItemID ribbonItemID, object[] oItems)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                // The list takes strings only. An object[] that is not really a string[] arrives
                // as null through the as-cast.
                dragDropListIndexSetupFields.SetItems(oItems as string[]);
                return;
            }

            RepositoryItemComboBox comboBoxEdit = ComboBox_GetComboBoxRepository(ribbonItemID);

            // The clear and add are queued with BeginInvoke and run later on the UI thread, so a
            // read of the items right after this call returns may still see the old list.
            BeginInvoke((MethodInvoker)delegate()
            {
                comboBoxEdit.Items.Clear();
                comboBoxEdit.Items.AddRange(oItems);
            });
        }

        /// <summary>
        /// Returns the combo box editor behind a ribbon BarEditItem, and null for IndexSetupFields,
        /// whose items live in the drag-and-drop list. If the item found is not a BarEditItem, the
        /// as-cast gives null and reading Edit throws. If the editor is of another kind, the method
        /// returns null.
        /// </summary>
        private RepositoryItemComboBox ComboBox_GetComboBoxRepository(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.IndexSetupFields)
            {
                return null;
            }

            BarEditItem barEditItem = GetRibbonItem(ribbonItemID) as BarEditItem;
            RepositoryItemComboBox comboBoxEdit = barEditItem.Edit as RepositoryItemComboBox;
            return comboBoxEdit;
        }

        #endregion


        #region RibbonBarManager - RibbonItems - Visibility

        /// <summary>
        /// Accepts a bar item, a ribbon page or a page group, since each of these uses its own
        /// visibility property. Any other type, null included, raises the InitNotValidRibbonItem
        /// exception.
        /// </summary>
        public void SetVisible(object ribbonItem, bool bVisible)
        {
            if (ribbonItem is BarItem)
            {
                BarItem barItem = (BarItem)ribbonItem;

                if (bVisible)
                {
                    // A bar item only ever gets Always or Never from here. IsVisible also reads
                    // OnlyInRuntime as visible, because items may have been set up that way
                    // elsewhere.
                    barItem.Visibility = BarItemVisibility.Always;
                }
                else
                {
                    barItem.Visibility = BarItemVisibility.Never;
                }
            }
            else if (ribbonItem is RibbonPage)
            {
                RibbonPage ribbonPage = (RibbonPage)ribbonItem;
                ribbonPage.Visible = bVisible;
            }
            else if (ribbonItem is RibbonPageGroup)
            {
                RibbonPageGroup ribbonPageGroup = (RibbonPageGroup)ribbonItem;
                ribbonPageGroup.Visible = bVisible;
            }
            else
            {
                throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                    new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_TheInputParamaterTypeIsNotSupported } });
            }
        }

        public bool IsVisible(object ribbonItem)
        {
            if (ribbonItem is BarItem)
            {
                BarItem barItem = (BarItem)ribbonItem;

                // OnlyInDesigntime and Never both report false. At run time only Always and
                // OnlyInRuntime items are shown.
                if ((barItem.Visibility == BarItemVisibility.Always) ||
                    (barItem.Visibility == BarItemVisibility.OnlyInRuntime))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (ribbonItem is RibbonPage)
            {
                RibbonPage ribbonPage = (RibbonPage)ribbonItem;
                return ribbonPage.Visible;
            }
            else if (ribbonItem is RibbonPageGroup)
            {
                RibbonPageGroup ribbonPageGroup = (RibbonPageGroup)ribbonItem;
                return ribbonPageGroup.Visible;
            }
            else
            {
                throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                    new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_TheInputParamaterTypeIsNotSupported } });
            }
        }

        #endregion


        #region RibbonBarManager - RibbonItems - Enable

        public void SetEnable(BarItem barItem, bool bEnable)
        {
            // The options button of the application menu is matched by name and can be enabled
            // only when the current user is an administrator. A request to enable it is denied
            // otherwise.
            if (barItem.Name == buttonApplicationMenuOptions.Name)
            {
                barItem.Enabled = (bEnable && Utilities.IsUserAdministrator());
            }
            else
            {
                barItem.Enabled = bEnable;
            }
        }
        public bool IsEnable(System.Windows.Forms.Control control)
        {
            return control.Enabled;
        }
        /// <summary>
        /// Unlike IsEnable(Control), a null item is accepted here and gives false rather than an
        /// exception.
        /// </summary>
        public bool IsEnable(BarItem barItem)
        {
            // An ID this ribbon has no item for (another version's mirrored items) is not enabled.
            return barItem != null && barItem.Enabled;
        }

        #endregion


        #region RibbonBarManager - MainForm Items - Enable

        /// <summary>
        /// Same administrator rule as SetEnable(BarItem) for the setup entry. IDs other than the
        /// two handled here are ignored.
        /// </summary>
        public void SetEnable(EclipseMainFormItemID mainFormItemID, bool bEnable)
        {
            if (mainFormItemID == EclipseMainFormItemID.RibbonApplicationMenuSetup)
            {
                buttonApplicationMenuOptions.Enabled = (bEnable && Utilities.IsUserAdministrator());
            }
            else if (mainFormItemID == EclipseMainFormItemID.RibbonApplicationMenuExit)
            {
                buttonApplicationMenuExit.Enabled = bEnable;
            }
        }

        #endregion


        #region RibbonBarManager - RibbonItems - Text

        /// <summary>
        /// Edit items take their text as an edit value through SetValue. Other items get it as a
        /// caption, after Utilities.DoubleValue is applied with "&amp;", because a single &amp; in
        /// a caption marks a mnemonic.
        /// </summary>
        public void SetText(BarItem barItem, string strText)
        {
            if (barItem is BarEditItem)
            {
                SetValue(barItem, strText);
            }
            else
            {
                strText = Utilities.DoubleValue("&", strText);
                barItem.Caption = strText;
            }
        }

        public string GetText(BarItem barItem)
        {
            string strText;

            if (barItem is BarEditItem)
            {
                // A non-string edit value turns into null through the as-cast, so GetText returns
                // null for it.
                strText = GetValue(barItem) as string;
            }
            else
            {
                strText = barItem.Caption;
            }

            if (strText != null)
            {
                // Surrounding spaces are removed, so an edit value " Batch 1 " is returned as
                // "Batch 1".
                return strText.Trim();
            }
            else
            {
                return null;
            }
        }

        #endregion


        #region RibbonBarManager - RibbonItems - IsChecked

        /// <summary>
        /// Sets the checked state of whichever checkable item type is passed, trying in order a
        /// check-style or drop-down-style button, a check-edit BarEditItem, a BarCheckItem and a
        /// check-drop-down button. Each branch only writes when the state differs and returns at
        /// once. Any other item reaches the exception at the end.
        /// </summary>
        public void SetCheck(BarItem barItem, bool bCheck)
        {
            if (barItem is BarButtonItem)
            {
                BarButtonItem barButtonItem = (BarButtonItem)barItem;
                if (barButtonItem.ButtonStyle == BarButtonStyle.Check)
                {
                    if (barButtonItem.Down != bCheck)
                    {
                        barButtonItem.Down = bCheck;
                    }
                    // Checking the Tools button also enables the ToolsAccess item, and unchecking
                    // it disables that item, so the two stay in step.
                    if (barButtonItem.Name == EclipseRibbonItemID.Tools.ToString())
                    {
                        GetRibbonItem(EclipseRibbonItemID.ToolsAccess).Enabled = bCheck;
                    }
                    return;
                }
                else if (barButtonItem.ButtonStyle == BarButtonStyle.DropDown)
                {
                    if (barButtonItem.Down != bCheck)
                    {
                        barButtonItem.Down = bCheck;
                    }
                    return;
                }
            }
            if (barItem is BarEditItem)
            {
                BarEditItem barEditItem = (BarEditItem)barItem;

                if (barEditItem.Edit is RepositoryItemCheckEdit)
                {
                    RepositoryItemCheckEdit repositoryItemCheckEdit = barEditItem.Edit as RepositoryItemCheckEdit;

                    // A check editor stores its own checked and unchecked values, so the edit
                    // value is set to those values and not to a plain bool.
                    if (bCheck == true)
                    {
                        if (barEditItem.EditValue != repositoryItemCheckEdit.ValueChecked)
                        {
                            barEditItem.EditValue = repositoryItemCheckEdit.ValueChecked;
                        }
                    }
                    else
                    {
                        if (barEditItem.EditValue != repositoryItemCheckEdit.ValueUnchecked)
                        {
                            barEditItem.EditValue = repositoryItemCheckEdit.ValueUnchecked;
                        }
                    }
                    return;
                }
            }
            if (barItem is BarCheckItem)
            {
                BarCheckItem barCheckItem = (barItem as BarCheckItem);
                if (barCheckItem.Checked != bCheck)
                {
                    barCheckItem.Checked = bCheck;
                }
                return;
            }
            if (barItem is BarButtonItem)
            {
                BarButtonItem barButtonItem = (barItem as BarButtonItem);
                if (barButtonItem.ButtonStyle == BarButtonStyle.CheckDropDown)
                {
                    if (barButtonItem.Down != bCheck)
                    {
                        barButtonItem.Down = bCheck;
                    }
                    return;
                }
            }

            throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_ControlIsNotCheckable } });
        }

        /// <summary>
        /// Reads the state that SetCheck writes, testing the item types in the same order and
        /// throwing for any item it cannot read.
        /// </summary>
        public bool IsChecked(BarItem barItem)
        {
            if (barItem is BarButtonItem)
            {
                BarButtonItem barButtonItem = (BarButtonItem)barItem;
                if (barButtonItem.ButtonStyle == BarButtonStyle.Check)
                {
                    return barButtonItem.Down;
                }
            }
            if (barItem is BarEditItem)
            {
                BarEditItem barEditItem = (BarEditItem)barItem;

                if (barEditItem.Edit is RepositoryItemCheckEdit)
                {
                    RepositoryItemCheckEdit repositoryItemCheckEdit = barEditItem.Edit as RepositoryItemCheckEdit;
                    // object.Equals compares the boxed values by content, so a stored value equal
                    // to ValueChecked counts as checked even when it is a different boxed
                    // instance.
                    return object.Equals(barEditItem.EditValue, repositoryItemCheckEdit.ValueChecked);
                }
            }
            if (barItem is BarCheckItem)
            {
                BarCheckItem barCheckItem = (barItem as BarCheckItem);
                return barCheckItem.Checked;
            }
            if (barItem is BarButtonItem)
            {
                BarButtonItem barButtonItem = (barItem as BarButtonItem);
                if (barButtonItem.ButtonStyle == BarButtonStyle.CheckDropDown)
                {
                    return barButtonItem.Down;
                }
            }

            throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_ControlIsNotCheckable } });
        }

        #endregion


        #region RibbonBarManager - RibbonItems - GetSetValue

        /// <summary>
        /// Sets a BarEditItem's edit value while RibbonBarManager.EditValueChangedByExpress is
        /// true, so change handlers can tell this write from a user edit. The finally block resets
        /// the flag even when the assignment throws. Any other item type raises the
        /// ToolNotOfTypeBarEditItem exception.
        /// </summary>
        public void SetValue(BarItem barItem, object oValue)
        {
            if (barItem is BarEditItem)
            {
                if (RibbonBarManager != null)
                {
                    RibbonBarManager.EditValueChangedByExpress = true;
                }
                try
                {
                    string item1 = "";
                    string item2 = "";
                    if ((barItem as BarEditItem).EditValue != null)
                    {
                        item1 = (barItem as BarEditItem).EditValue.ToString();
                    }
                    if (oValue != null)
                    {
                        item2 = oValue.ToString();
                    }

                    // The values are compared by their string forms, so an int 5 already in the
                    // editor and a new "5" count as equal and nothing is written. Likewise null
                    // and "" both become "", so neither replaces the other.
                    if (item1 != item2)
                    {
                        (barItem as BarEditItem).EditValue = oValue;
                    }
                }
                finally
                {
                    if (RibbonBarManager != null)
                    {
                        RibbonBarManager.EditValueChangedByExpress = false;
                    }
                }
            }
            else
            {
                throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                    new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_ToolNotOfTypeBarEditItem } });
            }
        }

        /// <summary>
        /// Only BarEditItems carry a value. Other items throw the same exception as SetValue.
        /// </summary>
        public object GetValue(BarItem barItem)
        {
            if (barItem is BarEditItem)
            {
                return (barItem as BarEditItem).EditValue;
            }
            else
            {
                throw CommonException.ExceptionFactory.CreateException(UIExceptionEnum.InitNotValidRibbonItem,
                    new Dictionary<UIExceptionParamEnum, Object> { { UIExceptionParamEnum.Message, Eclipse.MainForm.Properties.Resources.MainForm_ToolNotOfTypeBarEditItem } });
            }
        }

        #endregion
        
        #endregion


        #region IRibbonForm Members

        public ApplicationMenu GetApplicationMenu()
        {
            return menuApplication;
        }
        
        #region IRibbonForm Members - Balloon Controller

        public DevExpress.Utils.ToolTipController GetBalloonController()
        {
            return m_balloonToolTipController;
        }

        /// <summary>
        /// Builds the shared balloon controller, which uses rounded hints with a beak and hides
        /// them after the delay from AppSettingsManager.BalloonDelay.
        /// </summary>
        private static ToolTipController CreateBalloonToolTipController()
        {
            ToolTipController toolTipController = new ToolTipController();
            toolTipController.AutoPopDelay = AppSettingsManager.BalloonDelay;
            toolTipController.Rounded = true;
            toolTipController.ShowBeak = true;
            return toolTipController;
        }

        #endregion

        #region IRibbonForm Members - Balloons
                
        /// <summary>
        /// cursorPosition is taken as a screen point. ShowBalloonEx turns form coordinates into
        /// screen coordinates before it calls here.
        /// </summary>
        public void ShowBalloon(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, Point cursorPosition)
        {
            // may be called from another thread, so have to use Control.Invoke()
            if (InvokeRequired)
            {
                ShowBalloonCallBack showBalloonCallBack = ShowBalloon;
                // Invoke is synchronous, so a worker thread waits here until the hint has been
                // shown on the UI thread.
                Invoke(showBalloonCallBack, new object[] { message, tooltipLocation, cursorPosition });
                return;
            }

            m_balloonToolTipController.ShowHint(EclipseToolsManager.BuildMessageWithoutErrorNumber(message), tooltipLocation, cursorPosition);
        }

        
        /// <summary>
        /// Records which ribbon item the balloon belongs to before showing it. IsHideBalloon later
        /// reads and clears that mark.
        /// </summary>
        public void ShowBalloon(string message, DevExpress.Utils.ToolTipLocation tooltipLocation, Point cursorPosition, EclipseRibbonItemID ribbonItemID)
        {
            MarkedRibbonItemIDForShowingBalloon = ribbonItemID;

            ShowBalloon(message, tooltipLocation, cursorPosition);
        }

        public void HideBalloon()
        {
            // may be called from another thread, so have to use Control.Invoke()
            if (InvokeRequired)
            {
                HideBalloonCallBack hideBalloonCallBack = HideBalloon;
                Invoke(hideBalloonCallBack);
                return;
            }

            m_balloonToolTipController.HideHint();
        }


        /// <summary>
        /// Places a balloon at a fixed spot on the form given by the PlaceID, then raises a task
        /// status text event with the same message. A PlaceID with no case here returns with no
        /// balloon and no event.
        /// </summary>
        public void ShowBalloonEx(string message, DevExpress.Utils.ToolTipLocation location, PlaceID id)
        {
            ToolTipControllerShowEventArgs arg = CreateBalloonArg(EclipseToolsManager.BuildMessageWithoutErrorNumber(message), location);
            if (arg == null)
            {
                return;
            }


            Point point;
            switch (id)
            {
                case PlaceID.Status:
                    // Status: 30 pixels to the right of the status bar's left edge, level with its
                    // top.
                    point = new Point(StatusBar.Location.X + 30, StatusBar.Location.Y); // in-process indicator
                    break;
                case PlaceID.ExpressScan:
                    // ExpressScan: 10 pixels to the left of the express scan toolbar's right edge,
                    // level with its top.
                    point = new Point(expressScanProfileToolbar.Width + expressScanProfileToolbar.Location.X - 10, expressScanProfileToolbar.Location.Y);
                    break;
                default:
                    return;
            }
            
            // The point is in form client coordinates and is converted with PointToScreen, because
            // ShowBalloon expects screen coordinates.
            ShowBalloon(arg.ToolTip, arg.ToolTipLocation, this.PointToScreen(new Point(point.X, point.Y)));

            // fire event
            TaskEvents.TaskStatusTextEventArgs eventArgs = new TaskEvents.TaskStatusTextEventArgs(arg.ToolTip);
            TaskEvents.FireTaskStatusTextEvent(this, eventArgs);
        }

        public void HideBalloonEx()
        {
            HideBalloon();

            // fire event
            TaskEvents.TaskStatusTextEventArgs eventArgs = new TaskEvents.TaskStatusTextEventArgs(String.Empty);
            // The empty text tells status listeners to clear the message they got from
            // ShowBalloonEx.
            TaskEvents.FireTaskStatusTextEvent(this, eventArgs);
        }

        private ToolTipControllerShowEventArgs CreateBalloonArg(string toolTip, DevExpress.Utils.ToolTipLocation location)
        {
            ToolTipControllerShowEventArgs arg = new ToolTipControllerShowEventArgs();
            arg.ShowBeak = true;
            arg.Rounded = true;
            arg.AutoHide = true;
            arg.IconType = ToolTipIconType.WindLogo;
            arg.ToolTip = toolTip;
            arg.ToolTipLocation = location;

            return arg;
        }

        /// <summary>
        /// Returns true only once after a balloon was shown for a ribbon item, clearing the mark as
        /// it does so. A second call returns false until ShowBalloon marks an item again.
        /// </summary>
        private bool IsHideBalloon()
        {
            bool bResult = false;
            if (MarkedRibbonItemIDForShowingBalloon != EclipseRibbonItemID.Undefined)
            {
                MarkedRibbonItemIDForShowingBalloon = EclipseRibbonItemID.Undefined;
                bResult = true;
            }
            return bResult;
        }

        #endregion

        #region IRibbonForm Members - BarEditItem

        /// <summary>
        /// IDs that have no item, or whose item is not an edit item, are ignored without an error.
        /// </summary>
        public void SetEditForeColor(EclipseRibbonItemID ribbonItemID, System.Drawing.Color color)
        {
            BarItem barItem = GetRibbonItem(ribbonItemID);

            if (barItem != null && barItem is BarEditItem)
            {
                (barItem as BarEditItem).Edit.Appearance.ForeColor = color;
            }
        }

        #endregion

        #endregion



        /// <summary>
        /// Actives next control.
        /// </summary>
        private void NextControlFocus()
        {
            // The forward cycle is batches list, performance panel, current image viewer, then
            // back to batches list. If the current viewer ID is none of the three listed, focus
            // stays in the performance panel. If none of these controls holds focus, nothing
            // moves.
            // In the index pane focus moves from field to field.
            if (KeyFromImageManager != null && KeyFromImageManager.SelectNextField(true))
            {
                // The index pane used this Tab, so the panel cycle below is skipped.
                return;
            }
            if (BatchesListManager.ContainsFocus)
            {
                PerformanceManager.Focus();
            }
            else if (PerformanceManager.ContainsFocus)
            {
                // Which control is next after the performance panel depends on the viewer on show:
                // the single image viewer for the tool viewer, or the thumbnail viewer for either
                // thumbnail viewer.
                if (this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.ToolImageViewer)
                {
                    SingleImageViewerManager.Focus();
                }
                else if (this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.StatusToolThumbViewer || this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.ExpressScanThumbViewer)
                {
                    BatchThumbnailViewerManager.Focus();
                }

            }
            else if (SingleImageViewerManager.ContainsFocus || BatchThumbnailViewerManager.ContainsFocus)
            {
                BatchesListManager.Focus();
            }
        }

        /// <summary>
        /// Actives previous control.
        /// </summary>
        private void PreviourControlFocus()
        {
            // This is the reverse of NextControlFocus, with the same rules when the viewer ID is
            // unlisted or no control holds focus.
            // In the index pane focus moves from field to field.
            if (KeyFromImageManager != null && KeyFromImageManager.SelectNextField(false))
            {
                return;
            }
            if (BatchesListManager.ContainsFocus)
            {
                if (this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.ToolImageViewer)
                {
                    SingleImageViewerManager.Focus();
                }
                else if (this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.StatusToolThumbViewer || this.ViewersManager.CurrentImageViewerID == EclipseImageViewerID.ExpressScanThumbViewer)
                {
                    BatchThumbnailViewerManager.Focus();
                }
            }
            else if (PerformanceManager.ContainsFocus)
            {
                BatchesListManager.Focus();
            }
            else if (SingleImageViewerManager.ContainsFocus || BatchThumbnailViewerManager.ContainsFocus)
            {
                PerformanceManager.Focus();
            }
        }

        /// <summary>
        ///   Create overriden method ProcessCmdKey.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            bool bResult = false;

            EclipseKeysAction eclipseKeysAction = EclipseKeysAction.Undefined;
            if (ShortcutKeysManager != null)
            {
                // The action is looked up before the Tab check, but only keys other than Tab and
                // Shift+Tab use it. With no manager, or no mapping for the key, the action stays
                // Undefined and is still passed to ExecuteCommand.
                ShortcutKeysManager.TryGetKeysAction(EclipseKeysActionScope.MainForm, out eclipseKeysAction, new EclipseKeysPair(keyData, Keys.None));
            }

            try
            {
                if (keyData == Keys.Tab)
                {
                    NextControlFocus();
                    // Tab and Shift+Tab are always consumed, even when focus does not move, so the
                    // form's default Tab navigation never runs.
                    return true;
                }
                else if (keyData == (Keys.Shift | Keys.Tab))
                {
                    PreviourControlFocus();
                    return true;
                }

                if (RibbonBarManager != null)
                {
                    bResult = RibbonBarManager.ExecuteCommand(new EclipseCommand(eclipseKeysAction));
                }
            }
            catch (EclipseException exp)
            {
                // Only EclipseException is caught and shown here. bResult is still false
                // afterwards, so the key then goes to the base handling. Other exception types
                // propagate.
                LogManager.Log(this, exp.Message, LogLevel2.Error);
                EclipseMessageBox.ShowException(this, exp);
            }

            if (bResult == false)
            {
                // Keys that no command handled are passed to the normal WinForms command-key
                // processing.
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else
            {
                return true;
            }
        }

        private void Test()
        {
            SingleImageViewerManager.Test();
        }

        /// <summary>
        /// Clicks the item's first link through the bar manager's BarSelectionInfo service. An item
        /// with no links, or a manager that does not provide the service, results in nothing
        /// happening.
        /// </summary>
        public void PerformClick(BarItem ribbonItem)
        {
            if (ribbonItem.Links.Count > 0)
            {
                BarSelectionInfo barSelectionInfo = ribbonItem.Manager.InternalGetService(typeof(BarSelectionInfo)) as BarSelectionInfo;
                if (barSelectionInfo != null)
                {
                    barSelectionInfo.ClickLink(ribbonItem.Links[0]);
                }
            }
        }


        #region Test

        /// <summary>
        /// Polls every 100 ms with no timeout, blocking the calling thread until the application
        /// status becomes Initialized.
        /// </summary>
        public void TestWaitInitialized()
        {
            while (ApplicationStatus != InitStatus.Initialized)
            {
                System.Threading.Thread.Sleep(100);
            }
        }


        /// <summary>
        /// Returns the page from the current batch, or null when there is no current batch or the
        /// document is not found. The numbers are passed unchanged to GetDocument and GetPage.
        /// </summary>
        public DiskPage TestGetDiskPage(int documentNumber, int pageNumber)
        {
            DiskBatch currentBatch = JobsManager.CurrentBatch;
            if (currentBatch != null)
            {
                DiskDocument document = currentBatch.GetDocument(documentNumber);
                if (document != null)
                {
                    return document.GetPage(pageNumber);
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the size of the page's output file, or -1 when the page is not found.
        /// FileInfo.Length throws when the file does not exist, and the cast to int wraps sizes
        /// above int.MaxValue in the default unchecked context.
        /// </summary>
        public int TestOutputImageFileSizeInBytes(int documentNumber, int pageNumber)
        {
            DiskPage page = TestGetDiskPage(documentNumber, pageNumber);
            if (page != null)
            {
                System.IO.FileInfo file = new System.IO.FileInfo(page.OutputFileName);
                return (int)file.Length;
            }

            return -1;
        }


        public string TestGetCellValue(TreeList control, int line, int column)
        {
            if (line >= 1 && line <= control.Nodes.Count && column >= 1 && column <= control.Columns.Count)
            {
                return control.Nodes[line - 1][column - 1].ToString();
            }

            return null;
        }


        # region "ComboBox"

        /// <summary>
        /// Combo items are expected to carry their EclipseRibbonItemID boxed in Tag. Any other Tag
        /// causes an ArgumentException.
        /// </summary>
        public EclipseRibbonItemID Test_ComboBox_GetRibbonItemID(BarItem barItem)
        {
            if (barItem.Tag != null && barItem.Tag is EclipseRibbonItemID)
            {
                return (EclipseRibbonItemID)barItem.Tag;
            }

            throw new ArgumentException();
        }

        public int Test_ComboBox_GetItemsCount(BarItem barItem)
        {
            return ComboBox_GetItemsCount(Test_ComboBox_GetRibbonItemID(barItem));
        }

        # endregion "ComboBox"

        # endregion "Test"
    }
}
