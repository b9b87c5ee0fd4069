/*
 * Manages the ribbon's quick access toolbar (QAT) and several main-window behaviours that sit
 * around it. Toolbar contents are turned into a comma-separated list of extra item IDs and parsed
 * back. Key tips are numbered as links are added, the toolbar position is synced with the
 * settings, and the right-click customization menu is enabled per item. The code also trims the
 * skin gallery to one group, builds the application button tooltip, and forwards key-from-image
 * navigation. It blocks the screen saver and monitor power-off while scanning and handles job
 * manager events on the UI thread. Many manager objects are exposed as plain get/set properties
 * over private fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;


namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {

        #region Properties

        /// <summary>
        /// Static access to the form through m_mainForm. The setter is private, so only this class
        /// can assign it.
        /// </summary>
        internal static MainForm Instance
        {
            get { return m_mainForm; }
            private set { m_mainForm = value; }
        }

        private EclipseRibbonItemID ShownEditorRibbonItemID
        {
            get { return m_ribbonItemIDShownEditor; }
            set { m_ribbonItemIDShownEditor = value; }
        }

        /// <summary>
        /// Nothing is stored on the form: reads and writes go straight to ApplicationInitStatus on
        /// the tools manager, so every form sees the same value.
        /// </summary>
        public static InitStatus ApplicationStatus
        {
            get { return EclipseToolsManager.ApplicationInitStatus; }
            set { EclipseToolsManager.ApplicationInitStatus = value; }
        }

        public bool SaveMainFormSettings
        {
            get { return m_bSaveMainFormSettings; }
            set { m_bSaveMainFormSettings = value; }
        }

        public ThemeSettings Theme
        {
            get { return m_theme; }
            set { m_theme = value; }
        }
        
        public bool CloseApplicationAfterScan
        {
            get { return m_bCloseApplicationAfterScan; }
            set { m_bCloseApplicationAfterScan = value; }
        }

        private EclipseRibbonTabID SelectedRibbonTabID
        {
            get { return m_ribbonPageIDSelectedRibbonPage; }
            set { m_ribbonPageIDSelectedRibbonPage = value; }
        }

        /// <summary>
        /// This and the manager properties below only read or write their backing field, with no
        /// null check. Code in this file dereferences several of them directly: EclipseScanManager
        /// in PreFilterMessage, ReleaseManager in WndProc and the viewer managers in the navigation
        /// methods. They must therefore be assigned before those paths run.
        /// </summary>
        public EclipseToolsManager EclipseToolsManager
        {
            get { return m_eclipseToolsManager; }
            set { m_eclipseToolsManager = value; }
        }

        public EclipseViewersManager ViewersManager
        {
            get { return m_ViewersManager; }
            set { m_ViewersManager = value; }
        }

        public Galtarix.Eclipse.EclipseTools.ShortcutKey.ShortcutKeysManager ShortcutKeysManager
        {
            get { return m_shortcutKeysManager; }
            set { m_shortcutKeysManager = value; }           
        }

        public JobsManager JobsManager
        {
            get { return m_jobsManager; }
            set { m_jobsManager = value; }
        }

        public ReleaseManager ReleaseManager
        {
            get { return m_releaseManager; }
            set { m_releaseManager = value; }
        }
   
        public ReleaseFormManager ReleaseFormManager
        {
            get { return m_releaseFormManager; }
            set { m_releaseFormManager = value; }
        }
		
        public WaitingDialogManager WaitingDialogManager
        {
            get { return m_waitingDialogManager; }
            set { m_waitingDialogManager = value; }
        }

        public EclipseScanManager EclipseScanManager
        {
            get { return m_eclipseScanManager; }
            set { m_eclipseScanManager = value; }
        }


        public UndoRedoManager UndoRedoManager
        {
            get { return m_undoRedoManager; }
            set { m_undoRedoManager = value; }
        }


        public OEMResourceManager OEMResourceManager
        {
            get { return m_OEMResourceManager; }
            set { m_OEMResourceManager = value; }
        }


        public LogManager LogManager
        {
            get { return m_logManager; }
            set { m_logManager = value; } 
        }
        
        public ThemesManager ThemesManager
        {
            get { return m_themesManager; }
            set { m_themesManager = value; }
        }
        
     
        public StatusBarManager StatusBarManager
        {
            get { return m_statusBarManager; }
            set { m_statusBarManager = value; } 
        }


        public HelpManager HelpManager
        {
            get { return m_helpManager; }
            set { m_helpManager = value; } 
        }


        public BatchesListManager BatchesListManager
        {
            get { return m_batchesListManager; }
            set { m_batchesListManager = value; } 
        }

        public PerformanceManager PerformanceManager
        {
            get { return m_performanceManager; }
            set { m_performanceManager = value; }
        }


        public BatchThumbnailViewerManager BatchThumbnailViewerManager
        {
            get { return m_batchThumbnailViewerManager;  }
            set { m_batchThumbnailViewerManager = value; }
        }


        public SingleImageViewerManager SingleImageViewerManager
        {
            get { return m_singleImageViewerManager; }
            set { m_singleImageViewerManager = value; }
        }


        public RecentJobsManager RecentJobsManager
        {
            get { return m_recentJobsManager; }
            set { m_recentJobsManager = value; }
        }

        public KeyFromImageManager KeyFromImageManager
        {
            get { return m_keyFromImageViewerManager; }
            set { m_keyFromImageViewerManager = value; }
        }

        public LookAndFeelProperties LookAndFeelProperties
        {
            get { return m_lookAndFeelProperties; }
            set { m_lookAndFeelProperties = value; }
        }


        public AppSettingsManager AppSettingsManager
        {
            get { return m_appSettingsManager; }
            set { m_appSettingsManager = value; }
        }


        public IOEMSplashStatusManager SplashStatusManager
        {
            get { return m_oSplashStatusManager; }
            set { m_oSplashStatusManager = value; }
        }


        public AppOptionsDialogManager AppOptionsDialogManager
        {
            get { return m_appOptionsDialogManager; }
            set { m_appOptionsDialogManager = value; }
        }

        public ClipboardManager ClipboardManager
        {
            get { return m_clipboardManager; }
            set { m_clipboardManager = value; }
        }

        #endregion

        #region Private Methods
                
        /// <summary>
        /// Collects the EclipseRibbonItemID tags of the links now on the toolbar, in toolbar order.
        /// Links whose item has no tag or another kind of tag are skipped. The static overload then
        /// drops the IDs that belong on the toolbar by default.
        /// </summary>
        private string MakeAdditionalQATRibbonItemIDString()
        {
            List<EclipseRibbonItemID> lstAdditionItems = new List<EclipseRibbonItemID>();
            foreach (BarItemLink biLink in ribbonControlMain.Toolbar.ItemLinks)
            {
                if (biLink.Item.Tag is EclipseRibbonItemID)
                {
                    EclipseRibbonItemID ribbonItemID = (EclipseRibbonItemID)biLink.Item.Tag;
                    lstAdditionItems.Add(ribbonItemID);
                }
            }
            return MakeAdditionalQATRibbonItemIDString(lstAdditionItems);
        }

        /// <summary>
        /// Concatenates the enum name of each ID that IsDefaultButtonInQAT rejects, each followed
        /// by a comma. For example, if only B in [A, B] is non-default, the result is "B,". A
        /// non-empty result therefore always ends with a comma, and an empty list or an all-default
        /// list gives an empty string.
        /// </summary>
        public static string MakeAdditionalQATRibbonItemIDString(List<EclipseRibbonItemID> ribbonItemIDList)
        {
            string result = string.Empty;
            foreach (EclipseRibbonItemID ribbonItemID in ribbonItemIDList)
            {
                if (!RibbonBarManager.IsDefaultButtonInQAT(ribbonItemID))
                    result += ribbonItemID.ToString() + ",";
            }
            return result;
        }

        /// <summary>
        /// Reverses the string format: it splits on commas and maps each piece with
        /// GetRibbonItemIDBy, keeping only IDs not already linked on the toolbar. The argument must
        /// not be null, or Split throws. The trailing comma yields an empty last piece, which is
        /// passed to GetRibbonItemIDBy like any other. Repeats inside the string are checked only
        /// against the toolbar, not against each other, so "B,B," can return B twice.
        /// </summary>
        private List<EclipseRibbonItemID> ParseAdditionalQATRibbonItemIDString(string strRibbonItemIDsSeparatedByComma)
        {
            List<EclipseRibbonItemID> ribbonItemIDList = new List<EclipseRibbonItemID>();
            string[] arItems = strRibbonItemIDsSeparatedByComma.Split(',');
            foreach (string strRibbonItemID in arItems)
            {
                bool bAlreadyInAdditionalQAT = false;
                EclipseRibbonItemID ribbonItemID = RibbonBarManager.GetRibbonItemIDBy(strRibbonItemID);
                // Linear scan of every toolbar link for each parsed piece, comparing only tags
                // that are EclipseRibbonItemIDs.
                foreach (BarItemLink biLink in ribbonControlMain.Toolbar.ItemLinks)
                    if (biLink.Item.Tag is EclipseRibbonItemID && ribbonItemID == (EclipseRibbonItemID)biLink.Item.Tag)
                    {
                        bAlreadyInAdditionalQAT = true;
                        break;
                    }
                if (bAlreadyInAdditionalQAT == false)
                    ribbonItemIDList.Add(ribbonItemID);
            }
            return ribbonItemIDList;
        }
        /// <summary>
        /// Gives a numbered key tip to a link added to the watched collection when its item already
        /// has another link, meaning it appears elsewhere in the ribbon too. Removals never
        /// decrease the counter, so numbers keep rising.
        /// </summary>
        private void ItemLinks_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            BarItemLink barItemLink = e.Element as BarItemLink;
            if (barItemLink != null)
            {
                BarItem barItem = barItemLink.Item;
                if (e.Action == System.ComponentModel.CollectionChangeAction.Add &&
                    barItem.Links.Count > 1)
                {
                    m_LastQATitemKeyTip++;
                    // The "000" format pads to at least three digits: a counter going from 7 to 8
                    // gives "008". From 1000 onward the tip has four digits.
                    barItemLink.KeyTip = String.Format("{0:000}", m_LastQATitemKeyTip);
                }
            }
        }

        /// <summary>
        /// Rebuilds the skin gallery in two passes. First, the two built-in DevExpress styles get a
        /// new caption and hint and an empty description. Then every item not named in
        /// arrSkinsToHide is gathered into one new group, and all other groups are removed.
        /// </summary>
        private void HideAndCustomizeSkinsItems()
        {
            string[] arrSkinsToHide = { "Black", "Blue", "Caramel", "Coffe", "Dark Side", "Foggy", "Glass Oceans", "iMaginary", 
                                          "Lilian", "Liquid Sky", "London Liquid Sky", "Metropolis", "Metropolis Dark", "Money Twins", 
                                          "Sharp", "Sharp Plus", "Stardust", "The Asphalt World", "Office 2007 Black", "Office 2007 Blue", "Office 2007 Green", 
                                          "Office 2007 Pink", "Office 2007 Silver", "Pumpkin", "McSkin", "Springtime", "Summer", "Summer 2008", "Valentine", 
                                          "Xmas (Blue)", "Xmas 2008 Blue", "Coffee", "Blueprint", "Whiteprint" };

            foreach (GalleryItem galleryItem in this.skinRibbonGalleryBarItemMain.Gallery.GetAllItems())
            {
                // An item matches when either its caption or its Value equals the style name,
                // ignoring case, so the rename still works if the caption was already changed.
                if (String.Compare(galleryItem.Caption, "DevExpress Dark Style" ,StringComparison.OrdinalIgnoreCase)== 0
                    || String.Compare((string)galleryItem.Value, "DevExpress Dark Style", StringComparison.OrdinalIgnoreCase) == 0)
                { 
                        galleryItem.Caption = galleryItem.Hint = "Galtarix Dark Style";
                        galleryItem.Description = "";
                        // The tag keeps the original style name, so it stays on the item after the
                        // caption and hint are replaced.
                        galleryItem.Tag = "DevExpress Dark Style";
                }
                else if (String.Compare(galleryItem.Caption, "DevExpress Style", StringComparison.OrdinalIgnoreCase)== 0
                    || String.Compare((string)galleryItem.Value, "DevExpress Style", StringComparison.OrdinalIgnoreCase) == 0)
                { 
                        galleryItem.Caption = galleryItem.Hint = "Galtarix Style";
                        galleryItem.Description = "";
                        galleryItem.Tag = "DevExpress Style";
                }
              }

            // The new group goes in at index 0 before items are collected, because the cleanup
            // loop below keeps only the group at index 0.
            GalleryItemGroup groupAllThemes = new GalleryItemGroup() { Caption = Properties.Resources.MainForm_All_Available_Themes };
            this.skinRibbonGalleryBarItemMain.Gallery.Groups.Insert(0, groupAllThemes);

            int index = -1;
            // Taken after the insert, while the new group is still empty, so the list holds only
            // the items from the original groups.
            List<GalleryItem> galleryItemsOrig = skinRibbonGalleryBarItemMain.Gallery.GetAllItems();
            foreach(GalleryItem galleryItem in galleryItemsOrig)
            {
                ThemeNameSearch themeNameSearch = new ThemeNameSearch(galleryItem.Caption);
                // The caption is checked first and the Value only if the caption didn't match. An
                // item is kept only when neither is found in the hide list (index still below
                // zero).
                index = Array.FindIndex(arrSkinsToHide, 0, arrSkinsToHide.Length, new Predicate<string>(themeNameSearch.ThemeNameEquals));
                if (index == -1)
                {
                    themeNameSearch = new ThemeNameSearch((string)galleryItem.Value);
                    index = Array.FindIndex(arrSkinsToHide, 0, arrSkinsToHide.Length, new Predicate<string>(themeNameSearch.ThemeNameEquals));
                }
                if(index<0)
                     skinRibbonGalleryBarItemMain.Gallery.Groups[0].Items.Add(galleryItem);
          
            }
                 // Removes groups from the end until one is left. Since the new group was inserted
                 // at 0, it is the one that survives, and hidden skins vanish with their old
                 // groups.
                 while ((this.skinRibbonGalleryBarItemMain.Gallery.Groups.Count > 1))
                    this.skinRibbonGalleryBarItemMain.Gallery.Groups.RemoveAt(this.skinRibbonGalleryBarItemMain.Gallery.Groups.Count - 1);
            }

        private void ShowLookAndFeelPanel()
        {
        }

        /// <summary>
        /// The look-and-feel control is hidden and its dock panel is removed from the dock manager,
        /// not just hidden.
        /// </summary>
        private void HideLookAndFeelPanel()
        {

            lookAndFeelControl1.Hide();
            dockManager.RemovePanel(dockPanelLookAndFeel);
        }

        public void ShowKFIViewer()
        {
            dockPanelKeyFromImage.Show();
        }

        public void HideKFIViewer()
        {
            dockPanelKeyFromImage.Hide();
        }

        /// <summary>
        /// When true, IsAllowedToAddorRemoveRibbonItemFromQAT refuses every item, which turns off
        /// the first two customization menu entries for any item that was hit.
        /// </summary>
        public Boolean LockQAT
        {
            get { return m_bLockQAT; }
            set { m_bLockQAT = value; }
        }
               
        public void SetLockQAT(Boolean bLock)
        {
            this.LockQAT = bLock;
        }

     
        #endregion

        #region Private Methods

        /// <summary>
        /// Maps the saved EclipseQATID to the ribbon's toolbar position. Any value besides the
        /// three listed falls back to the control's Default location.
        /// </summary>
        private void UpdateUI_ToolbarLocation()
        {
            switch (AppSettingsManager.ToolbarLocation)
            {
                case EclipseQATID.AboveRibbon:
                    ribbonControlMain.ToolbarLocation = RibbonQuickAccessToolbarLocation.Above;
                    break;
                case EclipseQATID.BelowRibbon:
                    ribbonControlMain.ToolbarLocation = RibbonQuickAccessToolbarLocation.Below;
                    break;
                case EclipseQATID.HiddenRibbon:
                    ribbonControlMain.ToolbarLocation = RibbonQuickAccessToolbarLocation.Hidden;
                    break;
                default:
                    ribbonControlMain.ToolbarLocation = RibbonQuickAccessToolbarLocation.Default;
                    break;
            }
        }

        /// <summary>
        /// Inverse of UpdateUI_ToolbarLocation. When the ribbon is at Default, there is no case, so
        /// the saved setting is left as it was rather than cleared.
        /// </summary>
        private void Save_ToolbarLocation()
        {
            switch (ribbonControlMain.ToolbarLocation)
            {
                case RibbonQuickAccessToolbarLocation.Above:
                    AppSettingsManager.ToolbarLocation = EclipseQATID.AboveRibbon;
                    break;
                case RibbonQuickAccessToolbarLocation.Below:
                    AppSettingsManager.ToolbarLocation = EclipseQATID.BelowRibbon;
                    break;
                case RibbonQuickAccessToolbarLocation.Hidden:
                    AppSettingsManager.ToolbarLocation = EclipseQATID.HiddenRibbon;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Rules are checked in order: a locked toolbar refuses everything; an untagged item, or
        /// one with a tag that isn't an EclipseRibbonItemID, is allowed. Tagged items are allowed
        /// unless their ID is one of the nine listed, which can never be added or removed.
        /// </summary>
        private Boolean IsAllowedToAddorRemoveRibbonItemFromQAT(BarItem barItem)
        {
            if (LockQAT)
                return false;
            else if (barItem.Tag == null)
                return true;
            else if (barItem.Tag is EclipseRibbonItemID)
            {
                EclipseRibbonItemID ribbonItemID = (EclipseRibbonItemID)barItem.Tag;
                switch (ribbonItemID)
                {
                    case EclipseRibbonItemID.Undo:
                    case EclipseRibbonItemID.Redo:
                    case EclipseRibbonItemID.ImportProperties:
                    case EclipseRibbonItemID.AddDocument:
                        return false;
                    case EclipseRibbonItemID.Close:
                    case EclipseRibbonItemID.Exit:
                    case EclipseRibbonItemID.Options:
                    case EclipseRibbonItemID.Help:
                    case EclipseRibbonItemID.About:
                        return false;
                    default:
                        return true;
                }
            }
            else
                return true;
        }

        #endregion

        /// <summary>
        /// Application-wide message filter: returning true swallows the message, and false lets
        /// normal dispatch go on. The low four bits of the WM_SYSCOMMAND wParam are masked off, as
        /// Windows requires, before comparing with SC_SCREENSAVE and SC_MONITORPOWER. Both are
        /// refused with a zero result while any scan mode other than No is active, so the screen
        /// saver and display power-off can't start mid-scan.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (((m.WParam.ToInt32() & 0xFFF0) == SC_SCREENSAVE || (m.WParam.ToInt32() & 0xFFF0) == SC_MONITORPOWER)
                    && EclipseScanManager.CurrentScanMode != ScanMode.No)
                {
                    m.Result = new IntPtr(0);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Default processing runs first. For the message code 8888, the release manager then
        /// refreshes the exported batch status.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            base.WndProc(ref msg);
            if (msg.Msg == 8888)
            {
	               ReleaseManager.UpdateExportedBatchStatus();
            }
        }

        /// <summary>
        /// Enables or disables the first two entries of the customization menu together. The item
        /// must exist and not be a static text item. When the hit is inside the item, the QAT
        /// permission rules must also allow it; a hit outside the item skips that permission check.
        /// </summary>
        private void ribbonControlMain_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            bool isValidItem = (e.HitInfo != null) && (e.HitInfo.Item != null) && 
                               (!(e.HitInfo.Item.Item is BarStaticItem)) &&
                               (!e.HitInfo.InItem || IsAllowedToAddorRemoveRibbonItemFromQAT(e.HitInfo.Item.Item));
            e.CustomizationMenu.ItemLinks[0].Item.Enabled = isValidItem;
            e.CustomizationMenu.ItemLinks[1].Item.Enabled = isValidItem;
        }

        /// <summary>
        /// Builds a new tooltip on each call: two headings, each followed by an indented text, then
        /// a separator and an indented help footer with an icon. Each heading and body format
        /// string receives the OEM application name as argument {0}. Only the first heading gets
        /// the explicit bold font.
        /// </summary>
        private SuperToolTip GetApplicationButtonToolTip()
        {
          
            SuperToolTip sttApplicationIntroduction = new SuperToolTip();
            ToolTipTitleItem ttiSubHeading1 = new ToolTipTitleItem();
            ttiSubHeading1.Appearance.Font = new Font("Tahoma", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            ttiSubHeading1.Text = string.Format(Properties.Resources.MainForm_InfoIntroductionToolTipHeader1, OEMResourceManager.ApplicationName);

            ToolTipItem ttiSubHeading1Content1 = new ToolTipItem();
            ttiSubHeading1Content1.LeftIndent = 6;
            ttiSubHeading1Content1.Text = string.Format(Properties.Resources.MainForm_InfoIntroductionToolTipHeader1Content, OEMResourceManager.ApplicationName);

            ToolTipTitleItem ttiSubHeading2 = new ToolTipTitleItem();
            ttiSubHeading2.Text = string.Format(Properties.Resources.MainForm_InfoIntroductionToolTipHeader2, OEMResourceManager.ApplicationName);

            ToolTipItem ttiSubHeading2Content2 = new ToolTipItem();
            ttiSubHeading2Content2.LeftIndent = 6;
            ttiSubHeading2Content2.Text = string.Format(Properties.Resources.MainForm_InfoIntroductionToolTipHeader2Content, OEMResourceManager.ApplicationName);

            ToolTipSeparatorItem ttiFooterSeparator = new ToolTipSeparatorItem();

            ToolTipTitleItem ttiSubHeading3 = new ToolTipTitleItem();
            ttiSubHeading3.Appearance.Image = Properties.Resources.Help16x16;
            ttiSubHeading3.Appearance.Options.UseImage = true;
            ttiSubHeading3.Image = Properties.Resources.Help16x16;
            ttiSubHeading3.LeftIndent = 6;
            ttiSubHeading3.Text = Properties.Resources.MainForm_InfoIntroductionToolTipFooter;


            sttApplicationIntroduction.Items.Add(ttiSubHeading1);
            sttApplicationIntroduction.Items.Add(ttiSubHeading1Content1);
            sttApplicationIntroduction.Items.Add(ttiSubHeading2);
            sttApplicationIntroduction.Items.Add(ttiSubHeading2Content2);
            sttApplicationIntroduction.Items.Add(ttiFooterSeparator);
            sttApplicationIntroduction.Items.Add(ttiSubHeading3);

            return sttApplicationIntroduction;
        }

        /// <summary>
        /// The balloon is hidden when the mouse isn't over a ribbon element, or when it is over an
        /// item whose tag text differs from the marked item's ID, and IsHideBalloon agrees in both
        /// cases. Items without a tag leave the balloon as it is.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            RibbonHitInfo ribbonHitInfo = ribbonControlMain.CalcHitInfo(e.ControlMousePosition);
            if (ribbonHitInfo == null)
            {
                if (IsHideBalloon())
                    HideBalloon();
            }
            else if (ribbonHitInfo.Item != null &&
                     ribbonHitInfo.Item.Item != null &&
                     ribbonHitInfo.Item.Item.Tag != null &&
                     ribbonHitInfo.Item.Item.Tag.ToString() != MarkedRibbonItemIDForShowingBalloon.ToString() &&
                     IsHideBalloon())
            {
                HideBalloon();
            }
        }

        #region key from image methods
        
        /// <summary>
        /// This and the next three methods forward top, previous, next and bottom navigation in the
        /// key-from-image view to the single image viewer manager.
        /// </summary>
        public void GoToFirstDocumentInKFI()
        {
            this.SingleImageViewerManager.GoToTopInKFI();
        }
        
        public void GoToPreviousDocumentInKFI()
        {
            this.SingleImageViewerManager.GoToPrevDocInKFI();
        }
         
        public void GoToNextDocumentInKFI()
        {
            this.SingleImageViewerManager.GoToNextDocInKFI();
        }

        public void GoToLastDocumentInKFI()
        {
            this.SingleImageViewerManager.GoToBottomInKFI();
        }

        /// <summary>
        /// Passes true, while NextIncompleteIndexField passes false to the same call after
        /// recalculating fields.
        /// </summary>
        public void GoToNextInvalidFieldInBatchInKFI()
        {
            this.KeyFromImageManager.GoToNextInvalidFieldInBatch(true);
        }
        
        /// <summary>
        /// This and the next three methods raise navigation events on the key-from-image manager,
        /// with the form as sender, instead of moving the viewer directly.
        /// </summary>
        public void FirstDocument()
        {
            KeyFromImageManager.RaiseGoToFirstDocument(this, new EventArgs());
        }

        public void PreviousDocument()
        {
            KeyFromImageManager.RaiseGoToPreviousDocument(this, new EventArgs());
        }

        public void NextDocument()
        {
            KeyFromImageManager.RaiseGoToNextDocument(this, new EventArgs());
        }

        public void LastDocument()
        {
            KeyFromImageManager.RaiseGoToLastDocument(this, new EventArgs());
        }

        /// <summary>
        /// Does nothing when no batch is open. Unevaluated index fields are calculated first, so
        /// the search for the next invalid field sees up-to-date results.
        /// </summary>
        public void NextIncompleteIndexField()
        {
            if (m_jobsManager.CurrentBatch != null)
            {
                m_jobsManager.CurrentBatch.CalculateAllUnevaluatedIndexFields();
                KeyFromImageManager.GoToNextInvalidFieldInBatch(false);
            }
        }
        #endregion

        private void dockPanelKeyFromImage_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (this.ViewersManager != null)
            {
                int count = ViewersManager.WorkingModesList.Count;
            }
        }

        /// <summary>
        /// Saves the key-from-image panel width only once working modes exist and the current mode
        /// isn't Main. The stored state is also marked focused and written back through
        /// UpdateWorkingModeState for the KeyFromImage/Main state of the indexing panel.
        /// </summary>
        private void dockPanelKeyFromImage_SizeChanged(object sender, EventArgs e)
        {
           if (this.ViewersManager != null && this.ViewersManager.WorkingModesList.Count > 0 &&
                this.ViewersManager.WorkingMode != EclipseWorkingMode.Main)
           {
                // save the key from image width
                EclipseViewerState kfiViewerState = this.ViewersManager.GetViewerState(EclipseWorkingMode.KeyFromImage,
                                                                                       EclipseWorkingModeStateID.Main);
                kfiViewerState.IndexingPanelState.Width = this.dockPanelKeyFromImage.Width;
                kfiViewerState.IndexingPanelState.Focused = true;
                this.ViewersManager.UpdateWorkingModeState(EclipseWorkingMode.KeyFromImage,
                                                           EclipseWorkingModeStateID.Main,
                                                           EclipseViewerID.IndexingPanel,
                                                           kfiViewerState);
           }
        }

        /// <summary>
        /// Returns the array field kept for each group type. Any other type returns null, so
        /// callers must check for it.
        /// </summary>
        public EclipseRibbonTabGroupID[] GetRibbonTabGroupIDs(EclipseRibbonGroupType ribbonGroupType)
        {
            switch (ribbonGroupType)
            {
                case EclipseRibbonGroupType.StandardScanSettings:
                    return m_ribbonPageGroupIDStandardScanSettings;
                case EclipseRibbonGroupType.VrsScanSettings:
                    return m_ribbonPageGroupIDVrsScanSettings;
                case EclipseRibbonGroupType.VrsScanColorSettings:
                    return m_ribbonPageGroupIDVrsScanColorSettings;
                case EclipseRibbonGroupType.VrsStandardCorrections:
                    return m_ribbonPageGroupIDVrsStandardCorrections;
                case EclipseRibbonGroupType.VrsColorCorrections:
                    return m_ribbonPageGroupIDVrsColorCorrections;
                default:
                    return null;
            } // switch (ribbonGroupType)
        }

        /// <summary>
        /// BeginInvoke posts the call to the message queue, so the focus change runs after the
        /// Popup handler has returned rather than inside it. The undo popup below does the same.
        /// </summary>
        private void redoPopupControlContainer_Popup(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(SetRedoFocus));
        }

        private void undoPopupControlContainer_Popup(object sender, EventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(SetUndoFocus));
        }

        /// <summary>
        /// Focuses the menu and sets both the list selection and the current index to -1, so it
        /// opens with no action chosen.
        /// </summary>
        private void SetUndoFocus()
        {
            undoMenu.Focus();
            undoMenu.UndoRedoActionList.SelectedIndex = -1;
            undoMenu.CurrentIndex = -1;
        }

        private void SetRedoFocus()
        {
            redoMenu.Focus();
            redoMenu.UndoRedoActionList.SelectedIndex = -1;
            redoMenu.CurrentIndex = -1;
        }

        /// <summary>
        /// Invoke is synchronous, so a background caller waits until the job settings are saved on
        /// the UI thread. Nothing is saved when no job is current.
        /// </summary>
        private void JobsManager_CurrentJobClosing(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(JobsManager_CurrentJobClosing), new object[] { sender, e });
                return;
            }

            if (JobsManager.CurrentJob == null)
                return;

            // Save job settings
            SaveJobSettings();
        }

        private void JobsManager_CurrentJobChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(JobsManager_CurrentJobChanged), new object[] { sender, e });
                return;
            }
        }

        /// <summary>
        /// Marshals to the UI thread, then ignores a null argument or one without an exception. A
        /// common exception with the DocumentContainingFilesNotFound code is logged as Information
        /// and shown in ImportedFilesForm. Every other exception, common or not, is logged as Error
        /// and shown in a message box.
        /// </summary>
        private void JobsManager_WorkItemStopped(object sender, JobsManager.BatchWorkItemStoppedEventArgs e)
        {
            // got to happen on UI thread
            if (InvokeRequired)
            {
                Invoke(new EventHandler<JobsManager.BatchWorkItemStoppedEventArgs>(JobsManager_WorkItemStopped), new object[] { sender, e });
                return;
            }

            if (e != null && e.Exception != null)
            {
                if (e.Exception is EclipseCommonException)
                {
                    EclipseCommonException eclipseCommonException = (EclipseCommonException)e.Exception;
                    if (eclipseCommonException.ErrorCode == (int)ImageExceptionEnum.DocumentContainingFilesNotFound)
                    {
                        LogManager.GetInstance().Log(this, e.Exception, LogLevel2.Information);

                        ImportedFilesForm importedFilesForm = new ImportedFilesForm();
                        // The lists and display name come from the exception's Data, keyed by the
                        // enum names. The display name entry must be present, because calling
                        // ToString on a missing entry throws.
                        SortedList<string, string> importFileNames =
                            (SortedList<string, string>)eclipseCommonException.Data[ImageExceptionParamEnum.ImportFileNames.ToString()];
                        SortedList<string, string> missingFileNames =
                            (SortedList<string, string>)eclipseCommonException.Data[ImageExceptionParamEnum.MissingFileNames.ToString()];
                        string documentDisplayName = eclipseCommonException.Data[ImageExceptionParamEnum.DocumentDisplayName.ToString()].ToString();
                        importedFilesForm.Show(importFileNames, missingFileNames, documentDisplayName);
                        // Returning here keeps the missing-files case from also reaching the error
                        // log and message box below.
                        return;
                    }
                    LogManager.GetInstance().Log(this, e.Exception, LogLevel2.Error);

                    EclipseMessageBox.ShowException(this, e.Exception);
                    return;
                }
                LogManager.GetInstance().Log(this, e.Exception, LogLevel2.Error);

                EclipseMessageBox.ShowException(this, e.Exception);
            }
        }
    }
}
