/*
 * Holds several main-form concerns: handling viewer working-mode changes, adding display text for
 * digit and numpad shortcut keys, reacting when the form gains or loses focus, finding the
 * selected ribbon tab, and reading or replacing the items of ribbon image combo boxes. The
 * activation handlers act only once ApplicationStatus reports IS_RUNNING, and they read the same
 * ViewersManager and JobsManager state as the working-mode handler. For combo-box access, the
 * index-setup-fields item id is sent to a drag-and-drop list, and every other id is looked up as a
 * ribbon BarEditItem.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {
        #region ViewersManager event handlers

        private void ViewersManager_WorkingModeChanged(object sender, EclipseWorkingModeChangedEventArgs e)
        {
            // The event can be raised off the UI thread, so the handler re-enters itself through
            // Invoke and stops the original call.
            if (InvokeRequired)
            {
                Invoke(new EventHandler<EclipseWorkingModeChangedEventArgs>(ViewersManager_WorkingModeChanged), new object[] { sender, e });
                return;
            }

            // Nothing more happens while no working mode is set, while no job is loaded, or when
            // the arguments are null.
            if ((ViewersManager.WorkingMode == EclipseWorkingMode.NONE) || (JobsManager.CurrentJob == null))
            {
                return;
            }

            if (e == null)
            {
                return;
            }
        }

        #endregion

        /// <summary>
        /// Always answers false, so this form never claims any key combination.
        /// </summary>
        public bool IsConsumeKeys(Keys keys)
        {
            return false;
        }

        #region Init ribbon methods

        private void ChangeKeyDisplayText()
        {
            // Reads a static, non-public Hashtable from BarShortcut through reflection. Because
            // the table is static and Hashtable.Add throws on a duplicate key, this method may run
            // only once per process.
            FieldInfo keyDisplayTextField = typeof(BarShortcut).GetField("keyDisplayText", BindingFlags.NonPublic | BindingFlags.Static);
            Hashtable keyDisplayText = keyDisplayTextField.GetValue(null) as Hashtable;
            // Top-row digits get their bare character as display text.
            keyDisplayText.Add(Keys.D1, "1");
            keyDisplayText.Add(Keys.D2, "2");
            keyDisplayText.Add(Keys.D3, "3");
            keyDisplayText.Add(Keys.D4, "4");
            keyDisplayText.Add(Keys.D5, "5");
            keyDisplayText.Add(Keys.D6, "6");
            keyDisplayText.Add(Keys.D7, "7");
            keyDisplayText.Add(Keys.D8, "8");
            keyDisplayText.Add(Keys.D9, "9");
            keyDisplayText.Add(Keys.D0, "0");
            // Numpad keys take their text from resources, so the label can be localized.
            keyDisplayText.Add(Keys.NumPad1, Properties.Resources.MainForm_Num1);
            keyDisplayText.Add(Keys.NumPad2, Properties.Resources.MainForm_Num2);
            keyDisplayText.Add(Keys.NumPad3, Properties.Resources.MainForm_Num3);
            keyDisplayText.Add(Keys.NumPad4, Properties.Resources.MainForm_Num4);
            keyDisplayText.Add(Keys.NumPad5, Properties.Resources.MainForm_Num5);
            keyDisplayText.Add(Keys.NumPad6, Properties.Resources.MainForm_Num6);
            keyDisplayText.Add(Keys.NumPad7, Properties.Resources.MainForm_Num7);
            keyDisplayText.Add(Keys.NumPad8, Properties.Resources.MainForm_Num8);
            keyDisplayText.Add(Keys.NumPad9, Properties.Resources.MainForm_Num9);
            keyDisplayText.Add(Keys.NumPad0, Properties.Resources.MainForm_Num0);
        }

        #endregion

        #region Init form events

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // The balloon is hidden only after the tools manager exists, so a Deactivate event
            // that fires during startup is ignored.
            if (EclipseToolsManager != null)
            {
                HideBalloon();
            }

            if (ApplicationStatus == InitStatus.IS_RUNNING)
            {
                // Losing focus drops any half-typed two-key shortcut, so it cannot finish after
                // the user comes back.
                ShortcutKeysManager.ClearSecondKeysShortcutDetection();
            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            if (ApplicationStatus == InitStatus.IS_RUNNING)
            {
                // Paste is enabled only in scanning mode, outside the full image viewer, and when
                // the job manager allows a paste. The && order means CanPaste is called only when
                // the first two checks pass.
                bool bEnable = ViewersManager.WorkingMode == EclipseWorkingMode.SCANNING &&
                               ViewersManager.CurrentImageViewerID != EclipseImageViewerID.FULL_IMAGE_VIEWER &&
                               JobsManager.CanPaste();
                SetEnable(barButtonItemPaste, bEnable);
            }
        }

        #endregion

        #region Utilities

        private void CalcSelectedRibbonTabID()
        {
            // RECENT is the result when no enum value's tab matches the selected page.
            SelectedRibbonTabID = EclipseRibbonTabID.RECENT;

            // Values are tried in enum declaration order, and the first tab that matches wins.
            foreach (EclipseRibbonTabID id in Enum.GetValues(typeof (EclipseRibbonTabID)))
            {
                if (ribbonControlMain.SelectedPage == GetRibbonTab(id))
                {
                    SelectedRibbonTabID = id;
                    return;
                }
            }
        }

        #endregion


        #region Image ComboBox Item methods
        public void ImageComboBox_SetItems(EclipseRibbonItemID ribbonItemID, string[] oItems)
        {
            if (ribbonItemID == EclipseRibbonItemID.RIBBON_COMBOBOX_INDEX_SETUP_FIELDS)
            {
                dragDropListIndexSetupFields.SetItems(oItems);
                return;
            }
            else
            {
                RepositoryItemImageComboBox oComboBox = ImageComboBox_GetComboBoxRepository(ribbonItemID);

                // Clearing before AddRange replaces the list rather than appending to it.
                oComboBox.Items.Clear();
                oComboBox.Items.AddRange(oItems);
            }
        }

        public void ImageComboBox_SetItems(EclipseRibbonItemID ribbonItemID, ImageComboBoxItem[] oItems)
        {
            // Callers must not pass the index-setup-fields id here, because the lookup returns
            // null for that id.
            RepositoryItemImageComboBox oComboBox = ImageComboBox_GetComboBoxRepository(ribbonItemID);

            oComboBox.Items.Clear();
            oComboBox.Items.AddRange(oItems);
        }

        /// <summary>
        /// The result is null for the index-setup-fields id. It is also null when the item's editor
        /// is not an image combo box.
        /// </summary>
        private RepositoryItemImageComboBox ImageComboBox_GetComboBoxRepository(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.RIBBON_COMBOBOX_INDEX_SETUP_FIELDS)
            {
                return null;
            }

            BarEditItem oBarEditItem = GetRibbonItem(ribbonItemID) as BarEditItem;
            RepositoryItemImageComboBox oComboBox = oBarEditItem.Edit as RepositoryItemImageComboBox;

            return oComboBox;
        }

        public object ImageComboBox_GetItem(EclipseRibbonItemID ribbonItemID, int nItemIndex)
        {
            if (ribbonItemID == EclipseRibbonItemID.RIBBON_COMBOBOX_INDEX_SETUP_FIELDS)
            {
                // For the drag-and-drop list, the item's text is returned rather than an item
                // object.
                return dragDropListIndexSetupFields.GetItemText(nItemIndex);
            }

            RepositoryItemImageComboBox oComboBox = ImageComboBox_GetComboBoxRepository(ribbonItemID);

            // nItemIndex must lie within the combo box's current item count.
            return oComboBox.Items[nItemIndex];
        }

        public int ImageComboBox_GetItemsCount(EclipseRibbonItemID ribbonItemID)
        {
            if (ribbonItemID == EclipseRibbonItemID.RIBBON_COMBOBOX_INDEX_SETUP_FIELDS)
            {
                return dragDropListIndexSetupFields.ItemCount;
            }

            // The count comes from a separate ComboBox_ lookup that returns the more general
            // RepositoryItemComboBox type.
            RepositoryItemComboBox oComboBox = ComboBox_GetComboBoxRepository(ribbonItemID);

            return oComboBox.Items.Count;
        }

        #endregion


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            // The base class is disposed in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
