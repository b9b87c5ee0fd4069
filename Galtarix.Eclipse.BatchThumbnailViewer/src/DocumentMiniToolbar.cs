/*
 * A borderless form without a control box or taskbar entry that holds one DevExpress bar of
 * document actions, built in InitializeComponent. UpdateUI_UpdateTooltips sets each button's
 * tooltip from resource text and, for some buttons, the shortcut currently bound to that action.
 * Each time the form is activated, UpdateControlsAccessibility disables the buttons that the
 * current role does not allow. ProcessCmdKey closes the form on Escape or on the key mapped to
 * Help, opening the help topic in the second case.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using Galtarix.Eclipse.BatchThumbnailViewer.Properties;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using Properties = Galtarix.Eclipse.BatchThumbnailViewer.Properties;

namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    public partial class DocumentMiniToolbar : XtraForm
    {
        #region Constructors

        /// <summary>
        /// Only builds the controls; tooltips are not set here, so UpdateUI_UpdateTooltips has to
        /// be called separately before they show.
        /// </summary>
        public DocumentMiniToolbar()
        {
            InitializeComponent();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Each tooltip is resource text, followed for Copy, Cut, Delete, Paste and KFI by the
        /// bracketed shortcut string from ShortcutKeysManager. Because the shortcut is read at call
        /// time, calling this again picks up rebound keys.
        /// </summary>
        internal void UpdateUI_UpdateTooltips()
        {
            // Overwritten by each block below; the empty start value is never used.
            string text = string.Empty;
            ShortcutKeysManager shortcutManager = ShortcutKeysManager.GetInstance();

            // Copy
            text = Properties.Resources.Tooltip_DocMiniToolbar_Copy +
                shortcutManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.BatchExplorer,
                    EclipseKeysAction.EditCopy, EclipseKeysAction.None);
            // Copy, Cut, Delete and Paste look up their shortcuts in the BatchExplorer scope, each
            // passing EditX with None as a single-key pair.
            EclipseToolsManager.SetSuperTip(Copy, text);

            // Cut
            text = Properties.Resources.Tooltip_DocMiniToolbar_Cut +
                shortcutManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.BatchExplorer,
                    EclipseKeysAction.EditCut, EclipseKeysAction.None);
            EclipseToolsManager.SetSuperTip(Cut, text);

            // Delete
            text = Properties.Resources.Tooltip_DocMiniToolbar_Delete +
                shortcutManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.BatchExplorer,
                    EclipseKeysAction.EditDelete, EclipseKeysAction.None);
            EclipseToolsManager.SetSuperTip(Delete, text);

            // Paste
            text = Properties.Resources.Tooltip_DocMiniToolbar_Paste +
                shortcutManager.GetStringShortcutKeysWithBrackets(EclipseKeysActionScope.BatchExplorer,
                    EclipseKeysAction.EditPaste, EclipseKeysAction.None);
            EclipseToolsManager.SetSuperTip(Paste, text);

            // KFI
            text = Properties.Resources.Tooltip_PageMiniToolbar_KFI +
                shortcutManager.GetStringShortcutKeysWithBrackets(
                    EclipseKeysActionScope.Global,
                    EclipseKeysAction.PageKeyFromImage,
                    EclipseKeysAction.None);
            // KFI is the one button looked up in the Global scope, and it uses the page mini
            // toolbar's tooltip text rather than a document one.
            EclipseToolsManager.SetSuperTip(KFI, text);

            // Insert
            EclipseToolsManager.SetSuperTip(Insert, Properties.Resources.Tooltip_DocMiniToolbar_InsertScan);

            // Insert doc
            EclipseToolsManager.SetSuperTip(NewDocBefore, Properties.Resources.Tooltip_DocMiniToolbar_InsertDoc);

            // Merge Selected
            EclipseToolsManager.SetSuperTip(MergeSelected, Properties.Resources.Tooltip_DocMiniToolbar_MergeSelected);

            // Merge With Next
            EclipseToolsManager.SetSuperTip(MergeWithNext, Properties.Resources.Tooltip_DocMiniToolbar_MergeWithNext);

            // Merge With Previous
            EclipseToolsManager.SetSuperTip(MergeWithPrev, Properties.Resources.Tooltip_DocMiniToolbar_MergeWithPrev);

            // Save
            EclipseToolsManager.SetSuperTip(Save, Properties.Resources.Tooltip_DocMiniToolbar_Save);

            // Delete End of the Document
            EclipseToolsManager.SetSuperTip(DeleteEndOfDoc, Properties.Resources.Tooltip_DocMiniToolbar_DeleteToEnd);

            // Split document
            EclipseToolsManager.SetSuperTip(SplitDoc, Properties.Resources.Tooltip_DocMiniToolbar_Split);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Escape and the Help key are consumed here and return true so no other handler sees them;
        /// all other keys go to the base form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape is checked before any shortcut lookup, so it closes the toolbar even if
            // Escape is also bound to an action.
            if (Keys.Escape == keyData)
            {
                Close();
                return true;
            }

            try
            {
                ShortcutKeysManager shortcutManager = ShortcutKeysManager.GetInstance();

                EclipseKeysAction actionFromKey = EclipseKeysAction.None;

                // The lookup's boolean result is ignored; only an out value equal to Help changes
                // behaviour. The key is passed as a single key, with Keys.None as the second half
                // of the pair.
                shortcutManager.TryGetKeysAction(
                    EclipseKeysActionScope.Global,
                    out actionFromKey,
                    new EclipseKeysPair(keyData, Keys.None));

                if (EclipseKeysAction.Help == actionFromKey)
                {
                    // The toolbar is closed before the DocMiniToolbar help topic is opened.
                    Close();
                    HelpManager.GetInstance().ShowHelp(HelpID.DocMiniToolbar);
                    return true;
                }
            }
            catch (EclipseException exception)
            {
                // Only EclipseException is caught; after logging and showing it, the key still
                // falls through to the base handler.
                LogManager.GetInstance().Log(this, exception.Message, LogLevel2.Error);
                EclipseMessageBox.ShowException(this, exception);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the controls accessibility.
        /// </summary>
        private void UpdateControlsAccessibility()
        {
            // The method only disables buttons and never re-enables them, so a button turned off
            // on one activation stays off for the life of the form. Copy and Paste share the
            // single QATCopyPaste flag.
            if (!AppSettingsManager.GetInstance().Role.QATCut)
            {
                Cut.Enabled = false;
            }
            if (!AppSettingsManager.GetInstance().Role.QATCopyPaste)
            {
                Copy.Enabled = false;
                Paste.Enabled = false;
            }

            if (!AppSettingsManager.GetInstance().Role.MiniToolbarsSave)
            {
                Save.Enabled = false;
            }

            // Insert
            if (!IsItemAccessible("tabRescan") || !IsItemAccessible("groupRescan_Rescan"))
            {
                // Ribbon-linked buttons stay enabled only when both the tab and the group are
                // visible for the role. For example, if tabHome is visible but groupHome_Document
                // is not, Split, the three Merge buttons and NewDocBefore are all disabled.
                this.Insert.Enabled = false;
            }

            // Split Document
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Document"))
            {
                this.SplitDoc.Enabled = false;
            }

            // Merge With Previous
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Document"))
            {
                this.MergeWithPrev.Enabled = false;
            }

            // Merge With Next
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Document"))
            {
                this.MergeWithNext.Enabled = false;
            }

            //Merge Selected
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Document"))
            {
                this.MergeSelected.Enabled = false;
            }

            // Add Empty Document
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Document"))
            {
                this.NewDocBefore.Enabled = false;
            }

            //Delete
            if (!IsItemAccessible("tabDocument") || !IsItemAccessible("groupDocument_Corrections"))
            {
                this.Delete.Enabled = false;
            }

            // Delete To End
            if (!IsItemAccessible("tabDocument") || !IsItemAccessible("groupDocument_Corrections"))
            {
                this.DeleteEndOfDoc.Enabled = false;
            }

            // KFI - Key From Image
            if (!IsItemAccessible("tabHome") || !IsItemAccessible("groupHome_Index"))
            {
                KFI.Enabled = false;
            }
        }

        /// <summary>
        /// Visibility of the named ribbon tab or group, read from the current role, serves as the
        /// permission check.
        /// </summary>
        private bool IsItemAccessible(string name)
        {
            return AppSettingsManager.GetInstance().Role.GetVisible(name);
        }

        /// <summary>
        /// Re-checked on every activation, so role settings are read each time the toolbar comes to
        /// the front.
        /// </summary>
        private void DocumentMiniToolbar_Activated(object sender, EventArgs e)
        {
            UpdateControlsAccessibility();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;

        /// <summary>
        /// Customization, bar moving and the toolbars popup are turned off in InitializeComponent.
        /// MaxItemId is 17, one above the highest item Id (16).
        /// </summary>
        protected internal MiniToolbarBarManager barManager;

        protected internal BarButtonItem MergeWithPrev;
        protected internal BarButtonItem MergeWithNext;
        protected internal BarButtonItem Save;
        protected internal BarButtonItem Delete;
        protected internal BarButtonItem Copy;
        protected internal BarButtonItem Cut;
        protected internal BarButtonItem Paste;
        protected internal BarButtonItem MergeSelected;
        protected internal BarButtonItem Insert;
        protected internal BarButtonItem NewDocBefore;
        protected internal BarButtonItem KFI;
        protected internal Bar Main;
        /// <summary>
        /// A disabled, borderless static item placed right after Insert in Main's link list. Its
        /// text and size come from the form resources.
        /// </summary>
        private BarStaticItem barStaticDummy;
        protected internal BarButtonItem DeleteEndOfDoc;
        protected internal BarButtonItem SplitDoc;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, but the
            // Activated handler is removed in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            Activated -= DocumentMiniToolbar_Activated;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentMiniToolbar));
            barManager = new MiniToolbarBarManager(components);
            Main = new Bar();
            NewDocBefore = new BarButtonItem();
            MergeWithPrev = new BarButtonItem();
            MergeWithNext = new BarButtonItem();
            MergeSelected = new BarButtonItem();
            Insert = new BarButtonItem();
            barStaticDummy = new BarStaticItem();
            Save = new BarButtonItem();
            KFI = new BarButtonItem();
            Cut = new BarButtonItem();
            Copy = new BarButtonItem();
            Paste = new BarButtonItem();
            Delete = new BarButtonItem();
            DeleteEndOfDoc = new BarButtonItem();
            SplitDoc = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((ISupportInitialize)(barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            barManager.AllowCustomization = false;
            barManager.AllowMoveBarOnToolbar = false;
            barManager.AllowQuickCustomization = false;
            barManager.AllowShowToolbarsPopup = false;
            barManager.Bars.AddRange(new Bar[] {
            Main});
            barManager.DockControls.Add(this.barDockControlTop);
            barManager.DockControls.Add(this.barDockControlBottom);
            barManager.DockControls.Add(this.barDockControlLeft);
            barManager.DockControls.Add(this.barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] {
            Delete,
            MergeWithPrev,
            MergeWithNext,
            Save,
            Copy,
            Paste,
            Cut,
            MergeSelected,
            Insert,
            NewDocBefore,
            KFI,
            barStaticDummy,
            DeleteEndOfDoc,
            SplitDoc});
            barManager.MaxItemId = 17;
            // 
            // Main
            // 
            Main.BarName = "Main";
            Main.DockCol = 0;
            Main.DockRow = 0;
            Main.DockStyle = BarDockStyle.Top;
            Main.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(NewDocBefore, true),
            new LinkPersistInfo(MergeWithPrev, true),
            new LinkPersistInfo(MergeWithNext),
            new LinkPersistInfo(MergeSelected),
            new LinkPersistInfo(Insert, true),
            new LinkPersistInfo(barStaticDummy),
            new LinkPersistInfo(Save, true),
            new LinkPersistInfo(KFI, true),
            new LinkPersistInfo(Cut, true),
            new LinkPersistInfo(Copy),
            new LinkPersistInfo(Paste),
            new LinkPersistInfo(Delete),
            new LinkPersistInfo(DeleteEndOfDoc, true),
            new LinkPersistInfo(SplitDoc)});
            Main.OptionsBar.AllowQuickCustomization = false;
            Main.OptionsBar.DisableClose = true;
            Main.OptionsBar.DisableCustomization = true;
            Main.OptionsBar.DrawDragBorder = false;
            Main.OptionsBar.MultiLine = true;
            Main.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(Main, "Main");
            // 
            // NewDocBefore
            // 
            NewDocBefore.Id = 11;
            NewDocBefore.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.new_document_16x16;
            NewDocBefore.Name = "NewDocBefore";
            // 
            // MergeWithPrev
            // 
            MergeWithPrev.Id = 3;
            MergeWithPrev.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.merge_with_previous_16X16;
            MergeWithPrev.Name = "MergeWithPrev";
            // 
            // MergeWithNext
            // 
            MergeWithNext.Id = 4;
            MergeWithNext.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.merge_with_next_16X16;
            MergeWithNext.Name = "MergeWithNext";
            // 
            // MergeSelected
            // 
            MergeSelected.Id = 9;
            MergeSelected.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.merge_documents_16x16;
            MergeSelected.Name = "MergeSelected";
            // 
            // Insert
            // 
            Insert.Id = 10;
            Insert.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.insert_scan_multi_16x16;
            Insert.Name = "Insert";
            // 
            // barStaticDummy
            // 
            barStaticDummy.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(barStaticDummy, "barStaticDummy");
            barStaticDummy.Enabled = false;
            barStaticDummy.Id = 14;
            barStaticDummy.Name = "barStaticDummy";
            // 
            // Save
            // 
            Save.Id = 5;
            Save.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.save_16x16;
            Save.Name = "Save";
            // 
            // KFI
            // 
            KFI.Id = 13;
            KFI.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.key_from_image_16x16;
            KFI.Name = "KFI";
            // 
            // Cut
            // 
            Cut.Id = 8;
            Cut.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.cut_16x16;
            Cut.Name = "Cut";
            // 
            // Copy
            // 
            Copy.Id = 6;
            Copy.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.copy_16x16;
            Copy.Name = "Copy";
            // 
            // Paste
            // 
            Paste.Id = 7;
            Paste.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.paste_16x16;
            Paste.Name = "Paste";
            // 
            // Delete
            // 
            Delete.Id = 2;
            Delete.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.delete_16x16;
            Delete.Name = "Delete";
            // 
            // DeleteEndOfDoc
            // 
            DeleteEndOfDoc.Id = 15;
            DeleteEndOfDoc.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.delete_end_of_document_16x16;
            DeleteEndOfDoc.Name = "DeleteEndOfDoc";
            // 
            // SplitDoc
            // 
            SplitDoc.Id = 16;
            SplitDoc.ImageOptions.Image = global::Galtarix.Eclipse.BatchThumbnailViewer.Properties.Resources.split_document_16x16;
            SplitDoc.Name = "SplitDoc";
            // 
            // barDockControlTop
            // 
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Manager = barManager;
            // 
            // barDockControlBottom
            // 
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Manager = barManager;
            // 
            // barDockControlLeft
            // 
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Manager = barManager;
            // 
            // barDockControlRight
            // 
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Manager = barManager;
            // 
            // DocumentMiniToolbar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IconOptions.ShowIcon = false;
            this.Name = "DocumentMiniToolbar";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(DocumentMiniToolbar_Activated);
            ((ISupportInitialize)(barManager)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
