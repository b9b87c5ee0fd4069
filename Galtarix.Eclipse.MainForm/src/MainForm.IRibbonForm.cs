/*
 * Gives the main ribbon form test hooks, a lookup from control IDs to its own fields, and a search
 * for ribbon links by tag. The Test_ combo box methods turn a bar item into its ribbon item ID and
 * then call the ID-based combo box helpers. GetControl and GetBarItemLink both return null when
 * nothing matches.
 */
using System;
using System.Windows.Forms;

using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.OEMBase;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;

using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {
        #region IRibbonForm Members
        public System.Object Test_ComboBox_GetItem(BarItem barItem, int nItemIndex)
        {
            // The bar item is mapped to its ribbon item ID first; nItemIndex is passed on
            // unchanged to the ID-based getter.
            return this.ComboBox_GetItem(Test_ComboBox_GetRibbonItemID(barItem), nItemIndex);
        }

        public void Test_ComboBox_SetSelectedItem(BarItem barItem, System.Object objItem)
        {
            this.ComboBox_SetSelectedItem(Test_ComboBox_GetRibbonItemID(barItem), objItem);
        }

        public UserControl Test_CreateControl(string name)
        {
            // The new control is not added to any container, so placing and disposing it is left
            // to the caller.
            UserControl usercontrol = new UserControl();
            usercontrol.Name = name;
            return usercontrol;
        }

        public string Test_GetDefaultFolderScanFolderPath()
        {
            // The path comes from the Utilities My Pictures special folder lookup each time this
            // is called.
            return Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.MyPictures);
        }
        #endregion // IRibbonForm Members

        #region IControlForm Members
        public System.Object GetControl(EclipseControlID controlID)
        {
            System.Object objControl = null;
            // Each recognised ID maps to exactly one field of this form. Any other ID returns
            // null, so callers must check for null.
            switch (controlID)
            {
                case EclipseControlID.EclipseControlID_RibbonForm_Toolbar:
                    objControl = this.ribbonControlMain.Toolbar;
                    break;

                case EclipseControlID.EclipseControlID_IndexingUI_IndexSetupFields_DragDropList:
                    objControl = this.dragDropListIndexSetupFields;
                    break;

                case EclipseControlID.EclipseControlID_SettingsUI_OCRLanguages_CheckedListBox:
                    objControl = this.checkedListBoxOCRLanguages;
                    break;

                case EclipseControlID.EclipseControlID_SettingsUI_Deleteblank_ContextMenu:
                    objControl = this.menuVRSScanSettingsDeleteBlank;
                    break;

                case EclipseControlID.EclipseControlID_BatchesListUI:
                    objControl = this.batchesListUI;
                    break;

                case EclipseControlID.popupControlContainerChoiceDefaultItems:
                    objControl = this.popupControlContainerChoiceDefaultItems;
                    break;

                default:
                    objControl = null;
                    break;
            }

            return objControl;
        }
        #endregion // IControlForm Members

        #region Local methods
        private BarItemLink GetBarItemLink(EclipseRibbonItemID ribbonItemID, BarItemLinkCollection fromCollection)
        {
            // Only this collection is scanned, not nested links. The first link whose item Tag
            // equals the ID is returned, so with duplicate tags the earlier link wins.
            foreach (BarItemLink link in fromCollection)
            {
                // The type test before the cast skips links with no item or with a Tag of another
                // type, which would otherwise throw when unboxed.
                if (link.Item != null && link.Item.Tag is EclipseRibbonItemID)
                {
                    if ((EclipseRibbonItemID)link.Item.Tag == ribbonItemID)
                    {
                        return link;
                    }
                }
            }

            // Returned for an empty collection or when no tag matches.
            return null;
        }
        #endregion // Local methods
    }
}
