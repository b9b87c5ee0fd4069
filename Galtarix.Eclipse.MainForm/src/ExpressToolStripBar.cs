/*
 * Hosts one DevExpress toolbar that shows either scan-profile and scanner commands or
 * document-navigation commands, and switches between the two sets when the host enters or leaves
 * indexing mode. The constructor builds the bar, applies right-to-left settings and copies
 * translated captions and descriptions from the main form's resources. The Load handler then
 * applies the non-indexing layout. SetCommandVisible only stores per-item flags in a
 * ToolStripItemsVisibility instance. ShowCommands reads those flags later, so a recorded change
 * shows only after Load or a mode change. GetBarItem exposes individual items to the host,
 * UpdateLookAndFeel recolours text and background from the active skin, and Dispose releases the
 * bar objects once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// Toolstrip.
    /// </summary>
    public class ExpressToolStripBar : XtraUserControl
    {
        // Instance that represents which toolstrip items to show
        private ToolStripItemsVisibility m_oItemsVisibility;

        // disposed flag
        private bool m_bDisposed;

        /// <summary>
        /// Shared container given to the bar manager and the tooltip controller. Dispose requires
        /// it to be non-null and sets it to null at the end, so a second call skips the explicit
        /// teardown even without the disposed flag.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owns the bar, all fifteen items, the combo repository item and the four dock controls,
        /// and is bound to this control through its Form property. Customization and the Alt and
        /// F10 menu keys are switched off in InitializeComponent.
        /// </summary>
        private BarManager ExpressBarManager;
        /// <summary>
        /// The only bar. It is docked at the top, can dock only there, is set as the manager's main
        /// menu and holds one link per item in on-screen order.
        /// </summary>
        private Bar ToolsBar;
        /// <summary>
        /// The four dock controls are attached to the manager and added to this control's Controls.
        /// ToolsBar docks to the top one.
        /// </summary>
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        /// <summary>
        /// Opens the bar with a one-space caption. ShowCommands, GetBarItem and SetCommandVisible
        /// never touch it, so nothing in this class changes its visibility.
        /// </summary>
        private BarStaticItem barStaticItemDummy;
        /// <summary>
        /// Starts with Visibility Never and a caption that the constructor may replace from
        /// resources. Outside this class it is reachable only through GetBarItem with
        /// ID_SCAN_IMAGES_DISPLAYNAME.
        /// </summary>
        private BarStaticItem barStaticItemScannerName;
        /// <summary>
        /// Starts both disabled and hidden. Nothing in this class enables it, and ShowCommands
        /// changes only its Visibility.
        /// </summary>
        private BarButtonItem barButtonItemScannerDriverSetup;
        /// <summary>
        /// Right-aligned, caption-style editor whose editor is
        /// repositoryItemComboBoxCurrentScanProfile. That combo has its text editor disabled, so a
        /// value can only be picked from its list, and this class never fills that list.
        /// </summary>
        private BarEditItem barEditItemCurrentScanProfile;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxCurrentScanProfile;
        /// <summary>
        /// Right-aligned with both small and large images. The three New, Save and Save As items
        /// are reached through GetBarItem only by their _TOOLSTRIP IDs.
        /// </summary>
        private BarButtonItem barToolsButtonItemNewScanProfile;
        private BarButtonItem barToolsButtonItemSaveScanProfile;
        private BarButtonItem barToolsButtonItemSaveScanProfileAs;
        private BarButtonItem barButtonItemRenameScanProfile;
        private BarButtonItem barButtonItemDeleteScanProfile;
        private BarButtonItem barButtonItemPublishScanProfile;
        /// <summary>
        /// First of the five navigation items. Its link starts a new group on ToolsBar, which
        /// separates navigation from the profile items. All five are shown only in indexing mode.
        /// </summary>
        private BarButtonItem barButtonItemKFIFirstDocument;
        private BarButtonItem barButtonItemKFIPreviousDocument;
        private BarButtonItem barButtonItemKFINextDocument;
        private BarButtonItem barButtonItemKFILastDocument;
        private BarButtonItem barButtonItemKFINextIncompleteIndexField;
        /// <summary>
        /// Created inside components and set as the manager's tooltip controller. Dispose also
        /// disposes it explicitly, before the dock controls.
        /// </summary>
        private DevExpress.Utils.ToolTipController ToolBarToolTipController;

        #region Designer generated code

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExpressToolStripBar()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Both items start with blank captions; translations are applied below
            barStaticItemDummy.Caption = " ";
            // The scanner name starts empty, so only a translated caption or a later assignment
            // gives it text.
            barStaticItemScannerName.Caption = "";

            // This must exist before Load fires, because the Load handler reads it through
            // ShowCommands.
            m_oItemsVisibility = new ToolStripItemsVisibility();

            // Layout is held while the RTL settings and captions change, then released once at the
            // end of the constructor.
            SuspendLayout();

            // In a right-to-left layout the bar is mirrored as well and the profile caption is aligned to the far side
            if (DevExpress.XtraEditors.WindowsFormsSettings.RightToLeftLayout == DevExpress.Utils.DefaultBoolean.True)
            {
                // RTL is applied to the whole bar manager, so every bar and link is mirrored, not
                // only the profile item.
                ExpressBarManager.RightToLeft = DevExpress.Utils.DefaultBoolean.True;
                // Only the profile editor's caption alignment changes here. The other items keep
                // the alignment set in InitializeComponent under the mirrored manager.
                barEditItemCurrentScanProfile.CaptionAlignment = DevExpress.Utils.HorzAlignment.Far;
            }

            // We fetch translations
            var resources = new System.Resources.ResourceManager("Galtarix.Eclipse.MainForm.MainForm", typeof(MainForm).Assembly);
            // The lookup uses the main form's resource set, not this control's, so these keys must
            // exist in MainForm's resources. For a key absent from that set,
            // ResourceManager.GetString returns null, and the check below treats null like an
            // empty string.
            var sTranslatedCaption = resources.GetString("barStaticItemScannerName.Caption");
            // A missing or empty resource leaves the current caption in place. For the scanner
            // name, that caption is the empty one set above.
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                // Example: a non-empty "barStaticItemScannerName.Caption" replaces the empty
                // caption. A missing key leaves the label blank until code using GetBarItem sets
                // one.
                barStaticItemScannerName.Caption = sTranslatedCaption;
            }
            // Caption and Description are looked up independently. An item can get a translated
            // caption while keeping its designer description, or the reverse.
            var translatedDescription = resources.GetString("barStaticItemScannerName.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barStaticItemScannerName.Description = translatedDescription;
            }

            // Each remaining block repeats one pattern for one item: read the Caption and
            // Description keys named after that item, and assign each value only when it is
            // non-empty.
            sTranslatedCaption = resources.GetString("barButtonItemScannerDriverSetup.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemScannerDriverSetup.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemScannerDriverSetup.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemScannerDriverSetup.Description = translatedDescription;
            }

            // The profile caption is translated after the RTL block has run. Changing its text
            // does not reset the far alignment set there.
            sTranslatedCaption = resources.GetString("barEditItemCurrentScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                // Because the item's PaintStyle is Caption, this text is painted as the label of
                // the combo.
                barEditItemCurrentScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barEditItemCurrentScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barEditItemCurrentScanProfile.Description = translatedDescription;
            }

            // The resource keys say "barButtonItem..." while the field is barToolsButtonItem...,
            // so keep the key spellings when renaming fields.
            sTranslatedCaption = resources.GetString("barButtonItemNewScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barToolsButtonItemNewScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemNewScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barToolsButtonItemNewScanProfile.Description = translatedDescription;
            }

            // As with New, the Save key uses the "barButtonItem" spelling while the field uses
            // "barToolsButtonItem".
            sTranslatedCaption = resources.GetString("barButtonItemSaveScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barToolsButtonItemSaveScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemSaveScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barToolsButtonItemSaveScanProfile.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemSaveScanProfileAs.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barToolsButtonItemSaveScanProfileAs.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemSaveScanProfileAs.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barToolsButtonItemSaveScanProfileAs.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemRenameScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemRenameScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemRenameScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemRenameScanProfile.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemDeleteScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemDeleteScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemDeleteScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemDeleteScanProfile.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemPublishScanProfile.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemPublishScanProfile.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemPublishScanProfile.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemPublishScanProfile.Description = translatedDescription;
            }

            // In the four navigation blocks that follow, the resource keys match the field names
            // exactly.
            sTranslatedCaption = resources.GetString("barButtonItemKFIFirstDocument.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemKFIFirstDocument.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemKFIFirstDocument.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemKFIFirstDocument.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemKFIPreviousDocument.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemKFIPreviousDocument.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemKFIPreviousDocument.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemKFIPreviousDocument.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemKFINextDocument.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemKFINextDocument.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemKFINextDocument.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemKFINextDocument.Description = translatedDescription;
            }

            sTranslatedCaption = resources.GetString("barButtonItemKFILastDocument.Caption");
            if (!string.IsNullOrEmpty(sTranslatedCaption))
            {
                barButtonItemKFILastDocument.Caption = sTranslatedCaption;
            }
            translatedDescription = resources.GetString("barButtonItemKFILastDocument.Description");
            if (!string.IsNullOrEmpty(translatedDescription))
            {
                barButtonItemKFILastDocument.Description = translatedDescription;
            }

            // The next-incomplete-index-field item is never looked up here, so it keeps the
            // caption set by InitializeComponent.
            ResumeLayout(false);
            // Caption texts change item widths, so the bar is laid out once here with every new
            // text in place.
            PerformLayout();

            // We are adding a 'Load' event handler since currently there is no such a handler 
            // but we just would like to show the ugly empty toolstrip only once the pane is docked 
            // (like it is in RV and KFI).
            Load += ExpressToolStripBar_Load;
        }

        /// <summary>
        /// Called after we load the pane.
        /// </summary>
        /// <param name="sender">The object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void ExpressToolStripBar_Load(object sender, EventArgs e)
        {
            // The control always starts in non-indexing mode. Flags recorded through
            // SetCommandVisible before this point take effect here.
            ShowCommands(false);
        }

        #endregion // Designer generated code

        #region Public methods

        /// <summary>
        /// Enters indexing mode by making the document navigation commands visible.
        /// </summary>
        public void EnterIndexingMode()
        {
            // Hides every scanner and profile item and shows all five navigation items. It ignores
            // every flag stored through SetCommandVisible, and those flags remain stored.
            ShowCommands(true);
        }

        /// <summary>
        /// Exits indexing mode by making batch-related commands invisible.
        /// </summary>
        public void ExitIndexingMode()
        {
            // Re-reads the stored flags, so the profile and scanner items return exactly as last
            // recorded. All five navigation items are hidden.
            ShowCommands(false);
        }

        /// <summary>
        /// Makes a specific command visible or invisible regardless the application mode.
        /// </summary>
        /// <param name="eclipseRibbonItemID">Command ID.</param>
        /// <param name="bVisible">True for visible, false for invisible.</param>
        public void SetCommandVisible(EclipseRibbonItemID eclipseRibbonItemID, bool bVisible)
        {
            // This only records the wanted visibility. Nothing changes on screen until
            // ShowCommands runs again, through Load, EnterIndexingMode or ExitIndexingMode. IDs
            // not listed here are ignored. The KFI flags recorded here are not read by
            // ShowCommands, which decides those items by mode alone.
            switch (eclipseRibbonItemID)
            {
                // Driver setup
                case EclipseRibbonItemID.ID_SCAN_IMAGES_DEVICESETTINGS:
                    // Example: SetCommandVisible(ID_SCAN_IMAGES_DEVICESETTINGS, true) before Load
                    // sets this flag, and the Load handler's ShowCommands(false) then gives the
                    // driver setup item Visibility Always. It stays disabled, because only
                    // Visibility is changed.
                    m_oItemsVisibility.BarButtonItemScannerDriverSetup = bVisible;
                    break;

                // Expose profile name
                case EclipseRibbonItemID.ID_SCAN_IMAGES_PROFILENAME:
                    // A later call with false overwrites an earlier true, because each flag holds
                    // only the last value passed.
                    m_oItemsVisibility.BarEditItemCurrentScanProfile = bVisible;
                    break;

                // KFI document management
                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_FIRST:
                    // Recorded, but ShowCommands uses a fixed value for this item in both modes,
                    // so the flag has no visible effect.
                    m_oItemsVisibility.BarButtonItemKFIFirstDocument = bVisible;
                    break;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_PREVIOUS:
                    m_oItemsVisibility.BarButtonItemKFIPreviousDocument = bVisible;
                    break;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_NEXT:
                    m_oItemsVisibility.BarButtonItemKFINextDocument = bVisible;
                    break;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_LAST:
                    m_oItemsVisibility.BarButtonItemKFILastDocument = bVisible;
                    break;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_NEXTINDEXFIELD:
                    m_oItemsVisibility.BarButtonItemKFINextIncompleteIndexField = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCAN_IMAGES_DISPLAYNAME:
                    // The display-name ID controls the scanner name label. That label starts as
                    // Never in InitializeComponent, so it stays hidden outside indexing mode
                    // unless this flag is true.
                    m_oItemsVisibility.BarStaticItemScannerName = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCANPROFILE_NEW:
                    m_oItemsVisibility.BarToolsButtonItemNewScanProfile = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCANPROFILE_SAVE:
                    m_oItemsVisibility.BarToolsButtonItemSaveScanProfile = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCANPROFILE_SAVE_AS:
                    m_oItemsVisibility.BarToolsButtonItemSaveScanProfileAs = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCANPROFILE_RENAME:
                    m_oItemsVisibility.BarButtonItemRenameScanProfile = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCANPROFILE_DELETE:
                    m_oItemsVisibility.BarButtonItemDeleteScanProfile = bVisible;
                    break;

                case EclipseRibbonItemID.ID_SCAN_IMAGES_RELOADANDPUBLISH:
                    // The reload-and-publish ID controls the publish item. GetBarItem uses the
                    // same ID for that item.
                    m_oItemsVisibility.BarButtonItemPublishScanProfile = bVisible;
                    break;
            }
        }

        /// <summary>
        /// Ensures bar item visibility. If bar item is being hidden then also the bar item link will be hidden.
        /// </summary>
        /// <param name="barItem">The bar item which supposed to be shown or hidden.</param>
        /// <param name="itemVisibility">Visiblity of the item.</param>
        private void EnsureBarItemVisibility(BarItem barItem, BarItemVisibility itemVisibility)
        {
            // If bar item exists
            if (barItem != null)
            {
                // The value written here is read back below to set the link's Visible, so the item
                // and its link always end up agreeing.
                barItem.Visibility = itemVisibility;
                BarItemLink barItemLink = null;

                // Each item gets exactly one link, on ToolsBar, in InitializeComponent, so index 0
                // is that link.
                barItemLink = barItem.Links[0];

                // If bar item link exists
                if (barItemLink != null)
                {
                    // The link follows the item, so Never hides both the item and its place on the
                    // bar, and Always shows both.
                    barItemLink.Visible = (barItem.Visibility == BarItemVisibility.Always);
                }
            }
        }

        /// <summary>
        /// Makes each command visible or invisible depending on desired mode (indexing or not indexing).
        /// </summary>
        /// <param name="bIndexMode">True - indexing mode, false - not indexing mode.</param>
        private void ShowCommands(bool bIndexMode)
        {
            // Suspending layout around the fourteen visibility changes means the control lays
            // itself out once, not after each change.
            SuspendLayout();

            // Indexing mode is much simpler since we simply hide all scan profile related items and the ScannerDriverSetup item
            // and show the KFI document items
            if (bIndexMode)
            {
                // Hidden in indexing mode even when its flag is true. The flag is kept and takes
                // effect again on the next ShowCommands(false).
                EnsureBarItemVisibility(barStaticItemScannerName, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemScannerDriverSetup, BarItemVisibility.Never);
                EnsureBarItemVisibility(barEditItemCurrentScanProfile, BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemNewScanProfile, BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemSaveScanProfile, BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemSaveScanProfileAs, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemRenameScanProfile, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemDeleteScanProfile, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemPublishScanProfile, BarItemVisibility.Never);
                // Always makes EnsureBarItemVisibility set each navigation link's Visible to true
                // as well.
                EnsureBarItemVisibility(barButtonItemKFIFirstDocument, BarItemVisibility.Always);
                EnsureBarItemVisibility(barButtonItemKFIPreviousDocument, BarItemVisibility.Always);
                EnsureBarItemVisibility(barButtonItemKFINextDocument, BarItemVisibility.Always);
                EnsureBarItemVisibility(barButtonItemKFILastDocument, BarItemVisibility.Always);
                EnsureBarItemVisibility(barButtonItemKFINextIncompleteIndexField, BarItemVisibility.Always);
            }
            else // Not an indexing mode
            {
                // We need to apply the border condition for all toolstrip commands
                // Default value for all visibilities is false thus if the application doesn't set a specific command visibility explicitly
                // both buttons will be simply hidden (= this is a mode-independent implementation)
                EnsureBarItemVisibility(barStaticItemScannerName, m_oItemsVisibility.BarStaticItemScannerName ? BarItemVisibility.Always : BarItemVisibility.Never);
                // Example: with the driver setup flag false, this passes Never, and
                // EnsureBarItemVisibility then hides the link too, so the item leaves no gap on
                // the bar.
                EnsureBarItemVisibility(barButtonItemScannerDriverSetup, m_oItemsVisibility.BarButtonItemScannerDriverSetup ? BarItemVisibility.Always : BarItemVisibility.Never);
                // Example: if only this flag was recorded as true, this line gives Always and each
                // other line in this branch gives Never. The profile combo is then the only one of
                // the fourteen items shown.
                EnsureBarItemVisibility(barEditItemCurrentScanProfile, m_oItemsVisibility.BarEditItemCurrentScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemNewScanProfile, m_oItemsVisibility.BarToolsButtonItemNewScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemSaveScanProfile, m_oItemsVisibility.BarToolsButtonItemSaveScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barToolsButtonItemSaveScanProfileAs, m_oItemsVisibility.BarToolsButtonItemSaveScanProfileAs ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemRenameScanProfile, m_oItemsVisibility.BarButtonItemRenameScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemDeleteScanProfile, m_oItemsVisibility.BarButtonItemDeleteScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemPublishScanProfile, m_oItemsVisibility.BarButtonItemPublishScanProfile ? BarItemVisibility.Always : BarItemVisibility.Never);
                // These five lines take no flag, so outside indexing mode this class offers no way
                // to show the navigation items.
                EnsureBarItemVisibility(barButtonItemKFIFirstDocument, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemKFIPreviousDocument, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemKFINextDocument, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemKFILastDocument, BarItemVisibility.Never);
                EnsureBarItemVisibility(barButtonItemKFINextIncompleteIndexField, BarItemVisibility.Never);
            }

            // Each item is refreshed so that its new visibility is repainted.
            barStaticItemScannerName.Refresh();
            // This list mirrors the fourteen items handled above. An item added to the visibility
            // code needs a matching Refresh here to be repainted.
            barButtonItemScannerDriverSetup.Refresh();
            barEditItemCurrentScanProfile.Refresh();
            barToolsButtonItemNewScanProfile.Refresh();
            barToolsButtonItemSaveScanProfile.Refresh();
            barToolsButtonItemSaveScanProfileAs.Refresh();
            barButtonItemRenameScanProfile.Refresh();
            barButtonItemDeleteScanProfile.Refresh();
            barButtonItemPublishScanProfile.Refresh();
            barButtonItemKFIFirstDocument.Refresh();
            barButtonItemKFIPreviousDocument.Refresh();
            barButtonItemKFINextDocument.Refresh();
            barButtonItemKFILastDocument.Refresh();
            barButtonItemKFINextIncompleteIndexField.Refresh();

            // PerformLayout after ResumeLayout(false) forces the single layout pass that was held
            // back above.
            ResumeLayout(false);
            // Runs after the refreshes, so the single layout pass sees the final visibility of
            // every link.
            PerformLayout();
        }

        #endregion // Public methods

        #region // BarItems custom code

        /// <summary>
        /// m_bDisposed keeps the items from being disposed a second time on a repeated call.
        /// base.Dispose still runs on every call. The items are disposed one by one before
        /// components, and components is cleared afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any failing condition skips straight to base.Dispose. These are a call with
            // disposing false, a null container, or a repeated call.
            if ((disposing) && (components != null) && (!m_bDisposed))
            {
                // The items are released first, then the tooltip controller, the dock controls,
                // the bar and finally the manager that owns them all.
                barStaticItemScannerName.Dispose();
                barButtonItemScannerDriverSetup.Dispose();
                barEditItemCurrentScanProfile.Dispose();
                // The combo repository item is disposed right after the edit item that uses it as
                // its editor.
                repositoryItemComboBoxCurrentScanProfile.Dispose();
                barToolsButtonItemNewScanProfile.Dispose();
                barToolsButtonItemSaveScanProfile.Dispose();
                barToolsButtonItemSaveScanProfileAs.Dispose();
                barButtonItemRenameScanProfile.Dispose();
                barButtonItemDeleteScanProfile.Dispose();
                barButtonItemPublishScanProfile.Dispose();
                barButtonItemKFIFirstDocument.Dispose();
                barButtonItemKFIPreviousDocument.Dispose();
                barButtonItemKFINextDocument.Dispose();
                barButtonItemKFILastDocument.Dispose();
                barButtonItemKFINextIncompleteIndexField.Dispose();
                ToolBarToolTipController.Dispose();
                barDockControlTop.Dispose();
                barDockControlBottom.Dispose();
                barDockControlLeft.Dispose();
                barDockControlRight.Dispose();
                ToolsBar.Dispose();
                // The manager comes last among the bar objects, after the bar and the dock
                // controls attached to it.
                ExpressBarManager.Dispose();
                // Load is unhooked so that a disposed control cannot run ShowCommands on disposed
                // items.
                Load -= ExpressToolStripBar_Load;

                // The container is disposed after the explicit calls. Setting it to null also
                // makes the guard above false on any later call.
                components.Dispose();
                components = null;
                // GetBarItem reads this flag and throws once it is set.
                m_bDisposed = true;
            }
            base.Dispose(disposing);
        }

        #region Public methods

        /// <summary>
        /// Gets the BarItem representation of an EclipseRibbonItem of the main form.
        /// </summary>
        /// <param name="eclipseRibbonItemID">The ID of the EclipseRibbonItem for which the BarItem
        /// object shall be returned.</param>
        /// <returns></returns>
        public BarItem GetBarItem(EclipseRibbonItemID eclipseRibbonItemID)
        {
            // Once disposed, no item is handed out, because callers would get disposed objects.
            if (m_bDisposed)
            {
                // The check comes before the switch, so after disposal even an unknown ID throws
                // instead of returning null.
                throw new ObjectDisposedException("ExpressToolStripBar");
            }

            // Any ID not matched below returns null, so callers must check the result.
            switch (eclipseRibbonItemID)
            {
                case EclipseRibbonItemID.ID_SCAN_IMAGES_DEVICESETTINGS:
                    // Returns the live field, not a copy. A caller that sets Enabled, Caption or a
                    // click handler changes this bar directly.
                    return barButtonItemScannerDriverSetup;

                case EclipseRibbonItemID.ID_SCAN_IMAGES_PROFILENAME:
                    // The combo is reachable through this item's Edit property. The items it
                    // offers come from code outside this class.
                    return barEditItemCurrentScanProfile;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_FIRST:
                    // The navigation items are handed out even while hidden, and changes made
                    // through the returned item survive later ShowCommands calls, apart from
                    // Visibility.
                    return barButtonItemKFIFirstDocument;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_PREVIOUS:
                    return barButtonItemKFIPreviousDocument;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_NEXT:
                    return barButtonItemKFINextDocument;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_LAST:
                    return barButtonItemKFILastDocument;

                case EclipseRibbonItemID.ID_KOFAXFRAMEWORK_KFI_DOCUMENT_NEXTINDEXFIELD:
                    return barButtonItemKFINextIncompleteIndexField;

                case EclipseRibbonItemID.ID_SCAN_IMAGES_DISPLAYNAME:
                    // For the scanner name, this is the way outside code can set the label text at
                    // run time.
                    return barStaticItemScannerName;

                // New, save and save-as are matched here through their _TOOLSTRIP IDs.
                // ID_SCANPROFILE_NEW, ID_SCANPROFILE_SAVE and ID_SCANPROFILE_SAVE_AS return null
                // from this method, while SetCommandVisible accepts only those plain IDs.
                case EclipseRibbonItemID.ID_SCANPROFILE_NEW_TOOLSTRIP:
                    return barToolsButtonItemNewScanProfile;

                case EclipseRibbonItemID.ID_SCANPROFILE_SAVE_TOOLSTRIP:
                    return barToolsButtonItemSaveScanProfile;

                case EclipseRibbonItemID.ID_SCANPROFILE_SAVE_AS_TOOLSTRIP:
                    return barToolsButtonItemSaveScanProfileAs;

                case EclipseRibbonItemID.ID_SCANPROFILE_RENAME:
                    // Rename, delete and publish use the same IDs here as in SetCommandVisible,
                    // unlike new, save and save-as.
                    return barButtonItemRenameScanProfile;

                case EclipseRibbonItemID.ID_SCANPROFILE_DELETE:
                    return barButtonItemDeleteScanProfile;

                case EclipseRibbonItemID.ID_SCAN_IMAGES_RELOADANDPUBLISH:
                    return barButtonItemPublishScanProfile;

            }
            // Reached for every ID without a case above, including every ID for which this bar has
            // no item.
            return null;
        }

        #endregion // Public methods

        /// <summary>
        /// Updates the Toolstripbar's LookAndFeel to the selected Skin.
        /// </summary>
        public void UpdateLookAndFeel()
        {
            // The skin is found by the name of the active look and feel. If no container matches
            // that name, every colour stays unchanged.
            string skinName = DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel.ActiveSkinName;
            // Example: with "The Bezier" active, this finds that skin's container and the
            // WhiteSmoke branch below runs. An unregistered name yields null and the method does
            // nothing.
            DevExpress.Skins.SkinContainer container = DevExpress.Skins.SkinManager.Default.Skins[skinName];

            if (container != null)
            {
                // Both colours read below, ControlText and Control, come from the common part of
                // the skin.
                DevExpress.Skins.Skin skin = container.CommonSkin;

                //the dark "Bezier" skin has no "ControlText" skin element so we use WhiteSmoke
                if (string.Compare("The Bezier", skinName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Only the two text-bearing items are recoloured. The buttons keep the colours
                    // from InitializeComponent.
                    this.barStaticItemScannerName.ItemAppearance.Normal.ForeColor = System.Drawing.Color.WhiteSmoke;
                    // The comparison ignores case, so a skin name that differs only in case also
                    // takes this branch.
                    this.barEditItemCurrentScanProfile.ItemAppearance.Normal.ForeColor = System.Drawing.Color.WhiteSmoke;
                }
                else
                {
                    // An Empty ControlText colour leaves the previous fore colours in place
                    // instead of clearing them.
                    System.Drawing.Color controlTextColor = skin.Colors[DevExpress.Skins.CommonColors.ControlText];
                    if (controlTextColor != System.Drawing.Color.Empty)
                    {
                        // The label and the profile caption get the same colour, so the two text
                        // items match.
                        this.barStaticItemScannerName.ItemAppearance.Normal.ForeColor = controlTextColor;
                        this.barEditItemCurrentScanProfile.ItemAppearance.Normal.ForeColor = controlTextColor;
                    }
                }

                // The bar falls back to the Windows Forms default back colour when the skin has no
                // Control colour. This resets any colour left by an earlier skin.
                if (skin.Colors.Contains(DevExpress.Skins.CommonColors.Control))
                {
                    // The colour is set on the whole bar, and UseWholeRow makes it cover the full
                    // row behind the items, whose back colours are transparent.
                    this.ToolsBar.Appearance.BackColor = skin.Colors[DevExpress.Skins.CommonColors.Control];
                }
                else
                {
                    // Control.DefaultBackColor is the static Windows Forms default, not the colour
                    // of any parent control.
                    this.ToolsBar.Appearance.BackColor = System.Windows.Forms.Control.DefaultBackColor;
                }
            }
        }

        #endregion //Constructor and public methods

        #region Component Designer generated code

        /// <summary>
        /// Every item is linked to ToolsBar exactly once, which EnsureBarItemVisibility relies on
        /// when it reads Links[0]. The scanner name and driver setup items start as Never, so they
        /// stay hidden until ShowCommands runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpressToolStripBar));
            this.ExpressBarManager = new BarManager(this.components);
            this.ToolsBar = new Bar();
            this.barStaticItemDummy = new BarStaticItem();
            this.barStaticItemScannerName = new BarStaticItem();
            this.barButtonItemScannerDriverSetup = new BarButtonItem();
            this.barEditItemCurrentScanProfile = new BarEditItem();
            this.repositoryItemComboBoxCurrentScanProfile = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.barToolsButtonItemNewScanProfile = new BarButtonItem();
            this.barToolsButtonItemSaveScanProfile = new BarButtonItem();
            this.barToolsButtonItemSaveScanProfileAs = new BarButtonItem();
            this.barButtonItemRenameScanProfile = new BarButtonItem();
            this.barButtonItemDeleteScanProfile = new BarButtonItem();
            this.barButtonItemPublishScanProfile = new BarButtonItem();
            this.barButtonItemKFIFirstDocument = new BarButtonItem();
            this.barButtonItemKFIPreviousDocument = new BarButtonItem();
            this.barButtonItemKFINextDocument = new BarButtonItem();
            this.barButtonItemKFILastDocument = new BarButtonItem();
            this.barButtonItemKFINextIncompleteIndexField = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.ToolBarToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ExpressBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentScanProfile)).BeginInit();
            this.SuspendLayout();
            // 
            // ExpressBarManager
            // 
            this.ExpressBarManager.AllowCustomization = false;
            this.ExpressBarManager.Bars.AddRange(new Bar[] {
            this.ToolsBar});
            this.ExpressBarManager.DockControls.Add(this.barDockControlTop);
            this.ExpressBarManager.DockControls.Add(this.barDockControlBottom);
            this.ExpressBarManager.DockControls.Add(this.barDockControlLeft);
            this.ExpressBarManager.DockControls.Add(this.barDockControlRight);
            this.ExpressBarManager.Form = this;
            this.ExpressBarManager.Items.AddRange(new BarItem[] {
            this.barStaticItemDummy,
            this.barStaticItemScannerName,
            this.barButtonItemScannerDriverSetup,
            this.barEditItemCurrentScanProfile,
            this.barToolsButtonItemNewScanProfile,
            this.barToolsButtonItemSaveScanProfile,
            this.barToolsButtonItemSaveScanProfileAs,
            this.barButtonItemRenameScanProfile,
            this.barButtonItemDeleteScanProfile,
            this.barButtonItemPublishScanProfile,
            this.barButtonItemKFIFirstDocument,
            this.barButtonItemKFIPreviousDocument,
            this.barButtonItemKFINextDocument,
            this.barButtonItemKFILastDocument,
            this.barButtonItemKFINextIncompleteIndexField});
            this.ExpressBarManager.MainMenu = this.ToolsBar;
            this.ExpressBarManager.MaxItemId = 15;
            this.ExpressBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxCurrentScanProfile});
            this.ExpressBarManager.ToolTipController = this.ToolBarToolTipController;
            this.ExpressBarManager.UseAltKeyForMenu = false;
            this.ExpressBarManager.UseF10KeyForMenu = false;
            // 
            // ToolsBar
            // 
            this.ToolsBar.BarName = "Tools";
            this.ToolsBar.CanDockStyle = BarCanDockStyle.Top;
            this.ToolsBar.DockCol = 0;
            this.ToolsBar.DockRow = 0;
            this.ToolsBar.DockStyle = BarDockStyle.Top;
            this.ToolsBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barStaticItemDummy, true),
            new LinkPersistInfo(this.barStaticItemScannerName),
            new LinkPersistInfo(this.barButtonItemScannerDriverSetup),
            new LinkPersistInfo(this.barEditItemCurrentScanProfile),
            new LinkPersistInfo(this.barToolsButtonItemNewScanProfile),
            new LinkPersistInfo(this.barToolsButtonItemSaveScanProfile),
            new LinkPersistInfo(this.barToolsButtonItemSaveScanProfileAs),
            new LinkPersistInfo(this.barButtonItemRenameScanProfile),
            new LinkPersistInfo(this.barButtonItemDeleteScanProfile),
            new LinkPersistInfo(this.barButtonItemPublishScanProfile),
            new LinkPersistInfo(this.barButtonItemKFIFirstDocument, true),
            new LinkPersistInfo(this.barButtonItemKFIPreviousDocument),
            new LinkPersistInfo(this.barButtonItemKFINextDocument),
            new LinkPersistInfo(this.barButtonItemKFILastDocument),
            new LinkPersistInfo(this.barButtonItemKFINextIncompleteIndexField)});
            this.ToolsBar.OptionsBar.AllowQuickCustomization = false;
            this.ToolsBar.OptionsBar.AutoPopupMode = BarAutoPopupMode.OnlyMenu;
            this.ToolsBar.OptionsBar.DisableClose = true;
            this.ToolsBar.OptionsBar.DisableCustomization = true;
            this.ToolsBar.OptionsBar.DrawDragBorder = false;
            this.ToolsBar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.ToolsBar, "ToolsBar");
            // 
            // barStaticItemDummy
            // 
            resources.ApplyResources(this.barStaticItemDummy, "barStaticItemDummy");
            this.barStaticItemDummy.Id = 14;
            this.barStaticItemDummy.Name = "barStaticItemDummy";
            this.barStaticItemDummy.PaintStyle = BarItemPaintStyle.Caption;
            // 
            // barStaticItemScannerName
            // 
            resources.ApplyResources(this.barStaticItemScannerName, "barStaticItemScannerName");
            this.barStaticItemScannerName.Id = 0;
            this.barStaticItemScannerName.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barStaticItemScannerName.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barStaticItemScannerName.ItemAppearance.Hovered.BackColor = System.Drawing.Color.Transparent;
            this.barStaticItemScannerName.ItemAppearance.Hovered.Options.UseBackColor = true;
            this.barStaticItemScannerName.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barStaticItemScannerName.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barStaticItemScannerName.ItemAppearance.Pressed.BackColor = System.Drawing.Color.Transparent;
            this.barStaticItemScannerName.ItemAppearance.Pressed.Options.UseBackColor = true;
            this.barStaticItemScannerName.Name = "barStaticItemScannerName";
            this.barStaticItemScannerName.PaintStyle = BarItemPaintStyle.Caption;
            this.barStaticItemScannerName.Visibility = BarItemVisibility.Never;
            // 
            // barButtonItemScannerDriverSetup
            // 
            resources.ApplyResources(this.barButtonItemScannerDriverSetup, "barButtonItemScannerDriverSetup");
            this.barButtonItemScannerDriverSetup.Enabled = false;
            this.barButtonItemScannerDriverSetup.Id = 1;
            this.barButtonItemScannerDriverSetup.ImageOptions.Image = Properties.Resources.setup_16x16;
            this.barButtonItemScannerDriverSetup.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemScannerDriverSetup.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemScannerDriverSetup.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemScannerDriverSetup.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemScannerDriverSetup.Name = "barButtonItemScannerDriverSetup";
            this.barButtonItemScannerDriverSetup.Visibility = BarItemVisibility.Never;
            // 
            // barEditItemCurrentScanProfile
            // 
            this.barEditItemCurrentScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barEditItemCurrentScanProfile, "barEditItemCurrentScanProfile");
            this.barEditItemCurrentScanProfile.Edit = this.repositoryItemComboBoxCurrentScanProfile;
            this.barEditItemCurrentScanProfile.Id = 2;
            this.barEditItemCurrentScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barEditItemCurrentScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barEditItemCurrentScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barEditItemCurrentScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barEditItemCurrentScanProfile.Name = "barEditItemCurrentScanProfile";
            this.barEditItemCurrentScanProfile.PaintStyle = BarItemPaintStyle.Caption;
            // 
            // repositoryItemComboBoxCurrentScanProfile
            // 
            resources.ApplyResources(this.repositoryItemComboBoxCurrentScanProfile, "repositoryItemComboBoxCurrentScanProfile");
            this.repositoryItemComboBoxCurrentScanProfile.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxCurrentScanProfile.Buttons"))))});
            this.repositoryItemComboBoxCurrentScanProfile.Name = "repositoryItemComboBoxCurrentScanProfile";
            this.repositoryItemComboBoxCurrentScanProfile.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // barToolsButtonItemNewScanProfile
            // 
            this.barToolsButtonItemNewScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barToolsButtonItemNewScanProfile, "barToolsButtonItemNewScanProfile");
            this.barToolsButtonItemNewScanProfile.Id = 3;
            this.barToolsButtonItemNewScanProfile.ImageOptions.Image = Properties.Resources.new_scan_profile_16x16;
            this.barToolsButtonItemNewScanProfile.ImageOptions.LargeImage = Properties.Resources.new_scan_profile_32x32;
            this.barToolsButtonItemNewScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemNewScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barToolsButtonItemNewScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemNewScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barToolsButtonItemNewScanProfile.Name = "barToolsButtonItemNewScanProfile";
            // 
            // barToolsButtonItemSaveScanProfile
            // 
            this.barToolsButtonItemSaveScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barToolsButtonItemSaveScanProfile, "barToolsButtonItemSaveScanProfile");
            this.barToolsButtonItemSaveScanProfile.Id = 4;
            this.barToolsButtonItemSaveScanProfile.ImageOptions.Image = Properties.Resources.save_scan_profile_16x16;
            this.barToolsButtonItemSaveScanProfile.ImageOptions.LargeImage = Properties.Resources.save_scan_profile_32x32;
            this.barToolsButtonItemSaveScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemSaveScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barToolsButtonItemSaveScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemSaveScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barToolsButtonItemSaveScanProfile.Name = "barToolsButtonItemSaveScanProfile";
            // 
            // barToolsButtonItemSaveScanProfileAs
            // 
            this.barToolsButtonItemSaveScanProfileAs.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barToolsButtonItemSaveScanProfileAs, "barToolsButtonItemSaveScanProfileAs");
            this.barToolsButtonItemSaveScanProfileAs.Id = 5;
            this.barToolsButtonItemSaveScanProfileAs.ImageOptions.Image = Properties.Resources.save_scan_profile_as_16x16;
            this.barToolsButtonItemSaveScanProfileAs.ImageOptions.LargeImage = Properties.Resources.save_scan_profile_as_32x32;
            this.barToolsButtonItemSaveScanProfileAs.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemSaveScanProfileAs.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barToolsButtonItemSaveScanProfileAs.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barToolsButtonItemSaveScanProfileAs.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barToolsButtonItemSaveScanProfileAs.Name = "barToolsButtonItemSaveScanProfileAs";
            // 
            // barButtonItemRenameScanProfile
            // 
            this.barButtonItemRenameScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemRenameScanProfile, "barButtonItemRenameScanProfile");
            this.barButtonItemRenameScanProfile.Id = 6;
            this.barButtonItemRenameScanProfile.ImageOptions.Image = Properties.Resources.rename_16x16;
            this.barButtonItemRenameScanProfile.ImageOptions.LargeImage = Properties.Resources.rename_32x32;
            this.barButtonItemRenameScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemRenameScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemRenameScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemRenameScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemRenameScanProfile.Name = "barButtonItemRenameScanProfile";
            // 
            // barButtonItemDeleteScanProfile
            // 
            this.barButtonItemDeleteScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemDeleteScanProfile, "barButtonItemDeleteScanProfile");
            this.barButtonItemDeleteScanProfile.Id = 7;
            this.barButtonItemDeleteScanProfile.ImageOptions.Image = Properties.Resources.delete_object_16x16;
            this.barButtonItemDeleteScanProfile.ImageOptions.LargeImage = Properties.Resources.delete_object_32x32;
            this.barButtonItemDeleteScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemDeleteScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemDeleteScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemDeleteScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemDeleteScanProfile.Name = "barButtonItemDeleteScanProfile";
            // 
            // barButtonItemPublishScanProfile
            // 
            this.barButtonItemPublishScanProfile.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemPublishScanProfile, "barButtonItemPublishScanProfile");
            this.barButtonItemPublishScanProfile.Id = 8;
            this.barButtonItemPublishScanProfile.ImageOptions.Image = Properties.Resources.publishscanprofile_16x16;
            this.barButtonItemPublishScanProfile.ImageOptions.LargeImage = Properties.Resources.publish_scan_profile_32x32;
            this.barButtonItemPublishScanProfile.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemPublishScanProfile.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemPublishScanProfile.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemPublishScanProfile.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemPublishScanProfile.Name = "barButtonItemPublishScanProfile";
            // 
            // barButtonItemKFIFirstDocument
            // 
            this.barButtonItemKFIFirstDocument.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemKFIFirstDocument, "barButtonItemKFIFirstDocument");
            this.barButtonItemKFIFirstDocument.Id = 9;
            this.barButtonItemKFIFirstDocument.ImageOptions.Image = Properties.Resources.first_16x16;
            this.barButtonItemKFIFirstDocument.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFIFirstDocument.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemKFIFirstDocument.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFIFirstDocument.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemKFIFirstDocument.Name = "barButtonItemKFIFirstDocument";
            // 
            // barButtonItemKFIPreviousDocument
            // 
            this.barButtonItemKFIPreviousDocument.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemKFIPreviousDocument, "barButtonItemKFIPreviousDocument");
            this.barButtonItemKFIPreviousDocument.Id = 10;
            this.barButtonItemKFIPreviousDocument.ImageOptions.Image = Properties.Resources.previous_16x16;
            this.barButtonItemKFIPreviousDocument.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFIPreviousDocument.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemKFIPreviousDocument.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFIPreviousDocument.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemKFIPreviousDocument.Name = "barButtonItemKFIPreviousDocument";
            // 
            // barButtonItemKFINextDocument
            // 
            this.barButtonItemKFINextDocument.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemKFINextDocument, "barButtonItemKFINextDocument");
            this.barButtonItemKFINextDocument.Id = 11;
            this.barButtonItemKFINextDocument.ImageOptions.Image = Properties.Resources.next_16x16;
            this.barButtonItemKFINextDocument.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFINextDocument.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemKFINextDocument.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFINextDocument.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemKFINextDocument.Name = "barButtonItemKFINextDocument";
            // 
            // barButtonItemKFILastDocument
            // 
            this.barButtonItemKFILastDocument.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemKFILastDocument, "barButtonItemKFILastDocument");
            this.barButtonItemKFILastDocument.Id = 12;
            this.barButtonItemKFILastDocument.ImageOptions.Image = Properties.Resources.last_16x16;
            this.barButtonItemKFILastDocument.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFILastDocument.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemKFILastDocument.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFILastDocument.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemKFILastDocument.Name = "barButtonItemKFILastDocument";
            // 
            // barButtonItemKFINextIncompleteIndexField
            // 
            this.barButtonItemKFINextIncompleteIndexField.Alignment = BarItemLinkAlignment.Right;
            resources.ApplyResources(this.barButtonItemKFINextIncompleteIndexField, "barButtonItemKFINextIncompleteIndexField");
            this.barButtonItemKFINextIncompleteIndexField.Id = 13;
            this.barButtonItemKFINextIncompleteIndexField.ImageOptions.Image = Properties.Resources.next_incomplete_16x16;
            this.barButtonItemKFINextIncompleteIndexField.ItemAppearance.Disabled.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFINextIncompleteIndexField.ItemAppearance.Disabled.Options.UseBackColor = true;
            this.barButtonItemKFINextIncompleteIndexField.ItemAppearance.Normal.BackColor = System.Drawing.Color.Transparent;
            this.barButtonItemKFINextIncompleteIndexField.ItemAppearance.Normal.Options.UseBackColor = true;
            this.barButtonItemKFINextIncompleteIndexField.Name = "barButtonItemKFINextIncompleteIndexField";
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.ExpressBarManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.ExpressBarManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.ExpressBarManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.ExpressBarManager;
            // 
            // ExpressToolStripBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ExpressToolStripBar";
            ((System.ComponentModel.ISupportInitialize)(this.ExpressBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentScanProfile)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Component Designer generated code
    }
}
