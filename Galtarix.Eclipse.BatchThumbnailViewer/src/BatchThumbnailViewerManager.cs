/*
 * Keeps a thumbnail browser of the current batch in step with the jobs manager, in both
 * directions. Initialize subscribes to the browser, the scroll bar manager and the jobs manager,
 * then builds the view; Exit removes those subscriptions and disposes the toolbars, so the two
 * must be called as a pair. Browser requests become jobs manager calls through Execute, which logs
 * and shows an EclipseException instead of letting it escape. Jobs manager events come back
 * through RunOnUI, which moves the update onto the viewer control's thread. Structural changes
 * rebuild the whole browser, while selection, title and current page changes touch only the
 * affected groups and items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using Properties = Galtarix.Eclipse.BatchThumbnailViewer.Properties;

namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    /// <summary>
    /// Joins the thumbnail pane to the jobs manager. The current batch's documents are the
    /// browser's groups and their pages its items. The browser only asks for selection, focus and
    /// moves; the jobs manager carries them out, and its events update the browser. The page and
    /// document mini toolbars run their commands on the jobs manager's selection.
    /// </summary>
    public class BatchThumbnailViewerManager : EclipseImageViewersManager
    {
        #region Fields

        /// <summary>
        /// Taken from its singleton in Initialize; every handler below calls through it, so none of
        /// them may run before Initialize.
        /// </summary>
        private JobsManager m_jobsManager;
        private EclipseViewersManager m_viewersManager;
        private AppSettingsManager m_appSettingsManager;
        /// <summary>
        /// Created in Initialize and cleared in Exit; Browser_VScrollPropertiesChanged checks it
        /// for null before use.
        /// </summary>
        private BatchViewerScrollbarManager m_scrollbarManager;
        /// <summary>
        /// Created on the first page context request, reused while it is not disposed, and disposed
        /// in Exit.
        /// </summary>
        private PageMiniToolbar m_pageMiniToolbar;
        private DocumentMiniToolbar m_documentMiniToolbar;

        #endregion

        #region Properties

        /// <summary>
        /// A direct cast of the base's viewer control, so it throws InvalidCastException if
        /// Initialize was given a control of another type.
        /// </summary>
        public BatchThumbnailViewerUI BatchThumbnailViewerUI
        {
            get { return (BatchThumbnailViewerUI)ImageViewerUI; }
        }

        /// <summary>
        /// Read through the viewer control on every access, so it works only while ImageViewerUI is
        /// set.
        /// </summary>
        private EclipseImageBrowser Browser
        {
            get { return BatchThumbnailViewerUI.thumbBrowser; }
        }

        public bool ContainsFocus
        {
            get { return ImageViewerUI.ContainsFocus; }
        }

        #endregion

        #region Initialize and exit

        /// <summary>
        /// The three singletons are fetched first because the handlers subscribed below use them.
        /// The subscriptions come after base.Initialize because Browser reads ImageViewerUI.
        /// </summary>
        public override void Initialize(Control imageViewerUI, EclipseImageViewerID imageViewerID, bool bShowView)
        {
            m_jobsManager = JobsManager.GetInstance();
            m_viewersManager = EclipseViewersManager.GetInstance();
            m_appSettingsManager = AppSettingsManager.GetInstance();
            base.Initialize(imageViewerUI, imageViewerID, bShowView);

            // The browser only raises requests here; each handler passes its request to the jobs
            // manager and does not change the browser itself.
            Browser.ItemsSelectionRequested += Browser_ItemsSelectionRequested;
            Browser.ItemsUnselectionRequested += Browser_ItemsUnselectionRequested;
            Browser.GroupsSelectionRequested += Browser_GroupsSelectionRequested;
            Browser.GroupsUnselectionRequested += Browser_GroupsUnselectionRequested;
            Browser.FocusChangeRequested += Browser_FocusChangeRequested;
            Browser.MoveSelectedItemsRequested += Browser_MoveSelectedItemsRequested;
            Browser.ItemContextToolbarRequested += Browser_ItemContextToolbarRequested;
            Browser.GroupContextToolbarRequested += Browser_GroupContextToolbarRequested;
            Browser.ItemDoubleClicked += Browser_ItemDoubleClicked;
            Browser.KeyboardActionRequested += Browser_KeyboardActionRequested;
            Browser.VScrollPropertiesChanged += Browser_VScrollPropertiesChanged;
            Browser.ProcessingMouseDown += Browser_ProcessingMouseDown;

            // The scroll bar manager wraps thumbScrollbar: its events scroll the browser, and the
            // browser's VScrollPropertiesChanged feeds the browser's range back to it.
            m_scrollbarManager = new BatchViewerScrollbarManager(BatchThumbnailViewerUI.thumbScrollbar);
            m_scrollbarManager.ScrollPropertiesChanged += Scrollbar_ScrollPropertiesChanged;
            m_scrollbarManager.GoToTop += Scrollbar_GoToTop;
            m_scrollbarManager.GoToBottom += Scrollbar_GoToBottom;
            m_scrollbarManager.GoToPrevDoc += Scrollbar_GoToPrevDoc;
            m_scrollbarManager.GoToNextDoc += Scrollbar_GoToNextDoc;
            m_scrollbarManager.GoToPrevPage += Scrollbar_GoToPrevPage;
            m_scrollbarManager.GoToNextPage += Scrollbar_GoToNextPage;

            // Every structural event shares one handler that rebuilds everything; PagesChanged and
            // ImageUpdated only repaint, and the current page and current document events share
            // one handler.
            m_jobsManager.CurrentBatchChanged += JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsChanged += JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsCreated += JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsDeleted += JobsManager_BatchStructureChanged;
            m_jobsManager.PageCreated += JobsManager_BatchStructureChanged;
            m_jobsManager.PagesDeleted += JobsManager_BatchStructureChanged;
            m_jobsManager.PagesChanged += JobsManager_PagesChanged;
            m_jobsManager.ImageUpdated += JobsManager_PagesChanged;
            m_jobsManager.PagesSelected += JobsManager_PagesSelected;
            m_jobsManager.PagesUnselected += JobsManager_PagesUnselected;
            m_jobsManager.DocumentsSelected += JobsManager_DocumentsSelected;
            m_jobsManager.DocumentsUnselected += JobsManager_DocumentsUnselected;
            m_jobsManager.CurrentPageChanged += JobsManager_CurrentPageChanged;
            m_jobsManager.CurrentDocumentChanged += JobsManager_CurrentPageChanged;
            m_jobsManager.IndexValueChanged += JobsManager_IndexValueChanged;
            m_jobsManager.CurrentIndexFieldSettingsChanged += JobsManager_CurrentIndexFieldSettingsChanged;

            // Builds the view once at start, so a batch that was already loaded shows before any
            // jobs manager event arrives.
            UpdateUI_Rebuild();
        }

        public override void Exit()
        {
            // Removes exactly the handlers added in Initialize, so the singletons stop calling
            // into this manager after Exit.
            m_jobsManager.CurrentBatchChanged -= JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsChanged -= JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsCreated -= JobsManager_BatchStructureChanged;
            m_jobsManager.DocumentsDeleted -= JobsManager_BatchStructureChanged;
            m_jobsManager.PageCreated -= JobsManager_BatchStructureChanged;
            m_jobsManager.PagesDeleted -= JobsManager_BatchStructureChanged;
            m_jobsManager.PagesChanged -= JobsManager_PagesChanged;
            m_jobsManager.ImageUpdated -= JobsManager_PagesChanged;
            m_jobsManager.PagesSelected -= JobsManager_PagesSelected;
            m_jobsManager.PagesUnselected -= JobsManager_PagesUnselected;
            m_jobsManager.DocumentsSelected -= JobsManager_DocumentsSelected;
            m_jobsManager.DocumentsUnselected -= JobsManager_DocumentsUnselected;
            m_jobsManager.CurrentPageChanged -= JobsManager_CurrentPageChanged;
            m_jobsManager.CurrentDocumentChanged -= JobsManager_CurrentPageChanged;
            m_jobsManager.IndexValueChanged -= JobsManager_IndexValueChanged;
            m_jobsManager.CurrentIndexFieldSettingsChanged -= JobsManager_CurrentIndexFieldSettingsChanged;

            Browser.ItemsSelectionRequested -= Browser_ItemsSelectionRequested;
            Browser.ItemsUnselectionRequested -= Browser_ItemsUnselectionRequested;
            Browser.GroupsSelectionRequested -= Browser_GroupsSelectionRequested;
            Browser.GroupsUnselectionRequested -= Browser_GroupsUnselectionRequested;
            Browser.FocusChangeRequested -= Browser_FocusChangeRequested;
            Browser.MoveSelectedItemsRequested -= Browser_MoveSelectedItemsRequested;
            Browser.ItemContextToolbarRequested -= Browser_ItemContextToolbarRequested;
            Browser.GroupContextToolbarRequested -= Browser_GroupContextToolbarRequested;
            Browser.ItemDoubleClicked -= Browser_ItemDoubleClicked;
            Browser.KeyboardActionRequested -= Browser_KeyboardActionRequested;
            Browser.VScrollPropertiesChanged -= Browser_VScrollPropertiesChanged;
            Browser.ProcessingMouseDown -= Browser_ProcessingMouseDown;
            // Once this is null, a late scroll report from the browser is ignored by the null
            // check in Browser_VScrollPropertiesChanged.
            m_scrollbarManager = null;

            // Hidden before they are disposed; the null checks cover toolbars that were never
            // requested.
            HideMiniToolbars();
            if (m_pageMiniToolbar != null)
            {
                m_pageMiniToolbar.Dispose();
                m_pageMiniToolbar = null;
            }

            if (m_documentMiniToolbar != null)
            {
                m_documentMiniToolbar.Dispose();
                m_documentMiniToolbar = null;
            }

            // The base is left until last, since the unsubscriptions above read Browser through
            // ImageViewerUI.
            base.Exit();
        }

        public override void ShowPackedLayout(bool isPacked)
        {
            // The empty suspend and resume pair makes the browser lay out its groups again with
            // the new setting, and Invalidate repaints them.
            Browser.PackedGroupLayout = isPacked;
            Browser.SuspendCustomLayout();
            Browser.ResumeCustomLayout(true);
            Browser.Invalidate();
        }

        public void Focus()
        {
            Browser.Focus();
        }

        #endregion

        #region Batch to browser

        /// <summary>
        /// Runs the update on the pane's thread; the jobs manager raises some events from its
        /// worker thread.
        /// </summary>
        private void RunOnUI(MethodInvoker update)
        {
            // With no viewer control there is nothing to update, and the update is dropped.
            if (ImageViewerUI == null)
            {
                return;
            }

            // BeginInvoke queues the update and returns at once, so the update runs after the
            // event has returned and reads the jobs manager's state as it is then, not as it was
            // when the event was raised.
            if (ImageViewerUI.InvokeRequired)
            {
                ImageViewerUI.BeginInvoke(update);
            }
            else
            {
                // On the control's own thread the update runs at once, before the event handler
                // returns.
                update();
            }
        }

        /// <summary>
        /// Rebuilds the groups and items from the current batch. The sides of one sheet are linked
        /// items, so selecting one side takes the whole sheet.
        /// </summary>
        internal void UpdateUI_Rebuild()
        {
            EclipseImageBrowser browser = Browser;
            DiskBatch batch = m_jobsManager.CurrentBatch;
            // Layout is suspended for the whole rebuild so the browser lays out once at
            // ResumeCustomLayout rather than after every added item.
            browser.SuspendCustomLayout();
            // Clear drops every group and item and their selection, so the selection is restored
            // below from each page's and document's Selected flag.
            browser.Clear();
            browser.CurrentBatch = batch;
            if (batch != null)
            {
                foreach (DiskDocument document in batch.Documents)
                {
                    // Groups are keyed by document number and items by page number plus sheet
                    // number, the same keys the handlers below convert back to jobs manager
                    // numbers.
                    GroupId groupId = new GroupId(document.Number);
                    string strTitle = DocumentTitle(document);
                    // The singular tooltip is used only when the document has exactly one page; 0
                    // and 3 pages both take the plural one.
                    string strTooltip = string.Format(document.PageCount == 1
                        ? Properties.Resources.ToolTip_Document_Singular
                        : Properties.Resources.ToolTip_Document_Plural, document.Number, document.PageCount);
                    browser.AddGroup(groupId, strTitle,
                        string.Format(Properties.Resources.Title_DocumentBrief, document.Number), strTooltip);

                    // Starting at -1 means the first page of each document is never linked to the
                    // one before. A page whose sheet number equals that of the page just added is
                    // linked: sheets 1, 1, 2 link the second page and not the third.
                    int nLastSheet = -1;
                    foreach (DiskPage page in document.Pages)
                    {
                        // The ratio passed is width over height, for example 2480 by 3508 gives
                        // about 0.707; a height of 0 passes -1 instead of dividing by zero.
                        Size size = page.OutputImageSize;
                        browser.AddItemToGroup(groupId, new ItemId(page.Number, page.SheetNumber), page.SheetNumber == nLastSheet, -1,
                            page.Number.ToString(), string.Format(Properties.Resources.ToolTip_Page, page.Number),
                            size.Height > 0 ? (double)size.Width / size.Height : -1);
                        nLastSheet = page.SheetNumber;
                        // Pages are selected right after being added, and the document's own
                        // selection is applied after all its pages.
                        if (page.Selected)
                        {
                            browser.SelectItem(groupId, new ItemId(page.Number, page.SheetNumber));
                        }
                    }

                    if (document.Selected)
                    {
                        browser.SelectGroup(groupId);
                    }
                }
            }

            // The current page is applied after layout resumes, so ScrollToItem works on the
            // finished layout.
            browser.ResumeCustomLayout(true);
            UpdateUI_CurrentPage();
        }

        /// <summary>
        /// "Document 1 (1 page)", followed by the "label: value" pairs of the fields shown in the
        /// document title that have a value.
        /// </summary>
        private static string DocumentTitle(DiskDocument document)
        {
            // Values keep the order of the job's index fields.
            List<string> values = new List<string>();
            foreach (IndexField field in document.OfBatch.OfJob.IndexFields)
            {
                // Fields not shown in the title give null here and are skipped exactly like fields
                // that are empty.
                string value = field.ShowInDocTitle ? document.GetIndexValueData(field.Id).Value : null;
                if (!string.IsNullOrEmpty(value))
                {
                    values.Add(string.Format(Properties.Resources.Msg_IndexValue, field.Label, value));
                }
            }

            // One of four formats is chosen by whether any value exists and whether the page count
            // is 1. For document 3 with 2 pages and one value, the plural-with-values format gets
            // 3, 2 and that single "label: value" pair; with no values the joined string is empty.
            return string.Format(values.Count == 0
                ? (document.PageCount == 1 ? Properties.Resources.Title_DocumentFull_Singular : Properties.Resources.Title_DocumentFull_Plural)
                : (document.PageCount == 1 ? Properties.Resources.Title_DocumentFullWithValues_Singular : Properties.Resources.Title_DocumentFullWithValues_Plural),
                document.Number, document.PageCount, string.Join(", ", values));
        }

        private void UpdateUI_CurrentPage()
        {
            // The active item is built from the page number with 0 as its sheet number.
            GroupId groupId = new GroupId(m_jobsManager.CurrentDocumentNumber);
            ItemId itemId = new ItemId(m_jobsManager.CurrentPageNumber, 0);
            Browser.SetActiveGroup(groupId);
            Browser.SetActiveItem(itemId);
            // With no current page there is nothing to scroll to, so the view stays where it is.
            if (m_jobsManager.CurrentPage != null)
            {
                Browser.ScrollToItem(groupId, itemId);
            }
        }

        private void JobsManager_BatchStructureChanged(object sender, EventArgs e)
        {
            // Any structural change rebuilds the whole browser rather than patching the affected
            // groups.
            RunOnUI(UpdateUI_Rebuild);
        }

        private void JobsManager_IndexValueChanged(object sender, IndexValueChangedEventArgs e)
        {
            // Only the current document's group gets a new title; the other groups keep theirs.
            RunOnUI(delegate
            {
                DiskDocument document = m_jobsManager.CurrentDocument;
                if (document != null)
                {
                    Browser.SetGroupProperties(new GroupId(document.Number), DocumentTitle(document), null, null);
                }
            });
        }

        private void JobsManager_CurrentIndexFieldSettingsChanged(object sender, IndexFieldSettingChangedEventArgs e)
        {
            // Every group's title is rebuilt, since field settings such as ShowInDocTitle change
            // the titles of all documents.
            RunOnUI(delegate
            {
                DiskBatch batch = m_jobsManager.CurrentBatch;
                if (batch != null)
                {
                    foreach (DiskDocument document in batch.Documents)
                    {
                        Browser.SetGroupProperties(new GroupId(document.Number), DocumentTitle(document), null, null);
                    }
                }
            });
        }

        private void JobsManager_PagesChanged(object sender, EventArgs e)
        {
            // Content changes leave groups and items as they are, so a repaint is enough. Browser
            // is read here, on the calling thread, when the delegate is created.
            RunOnUI(Browser.Invalidate);
        }

        private void JobsManager_PagesSelected(object sender, PagesSelectedEventArgs e)
        {
            RunOnUI(delegate
            {
                // e.Pages maps a document number to its page numbers; each pair becomes one
                // browser item selection.
                foreach (KeyValuePair<int, List<int>> document in e.Pages)
                {
                    foreach (int nPage in document.Value)
                    {
                        Browser.SelectItem(new GroupId(document.Key), new ItemId(nPage, 0));
                    }
                }
            });
        }

        private void JobsManager_PagesUnselected(object sender, PagesUnselectedEventArgs e)
        {
            RunOnUI(delegate
            {
                foreach (KeyValuePair<int, List<int>> document in e.Pages)
                {
                    foreach (int nPage in document.Value)
                    {
                        Browser.DeselectItem(new GroupId(document.Key), new ItemId(nPage, 0));
                    }
                }
            });
        }

        private void JobsManager_DocumentsSelected(object sender, DocumentsSelectedEventArgs e)
        {
            RunOnUI(delegate
            {
                foreach (int nDocument in e.DocumentNumbers)
                {
                    Browser.SelectGroup(new GroupId(nDocument));
                }
            });
        }

        private void JobsManager_DocumentsUnselected(object sender, DocumentsUnselectedEventArgs e)
        {
            RunOnUI(delegate
            {
                foreach (int nDocument in e.DocumentNumbers)
                {
                    Browser.DeselectGroup(new GroupId(nDocument));
                }
            });
        }

        private void JobsManager_CurrentPageChanged(object sender, EventArgs e)
        {
            RunOnUI(UpdateUI_CurrentPage);
        }

        #endregion

        #region Browser to jobs manager

        /// <summary>
        /// Turns browser ids into the jobs manager's form, document number to page numbers,
        /// dropping the sheet numbers. Group 2 with items (3, 2) and (4, 2) becomes 2 mapped to [3,
        /// 4]. Groups with the same document number overwrite each other.
        /// </summary>
        private static SortedList<int, List<int>> ToPages(SortedList<GroupId, List<ItemId>> itemIds)
        {
            SortedList<int, List<int>> pages = new SortedList<int, List<int>>();
            foreach (KeyValuePair<GroupId, List<ItemId>> group in itemIds)
            {
                pages[group.Key.DocNumber] = group.Value.ConvertAll(item => item.PageNumber);
            }

            return pages;
        }

        private static List<int> ToDocuments(List<GroupId> groupIds)
        {
            return groupIds.ConvertAll(group => group.DocNumber);
        }

        private void Browser_ItemsSelectionRequested(object sender, ImageBrowser<GroupId, ItemId>.ItemsEventArgs e)
        {
            // The browser's selection is not changed here; only the jobs manager's selection
            // events change it.
            Execute(() => m_jobsManager.SelectPages(ToPages(e.ItemIds)));
        }

        private void Browser_ItemsUnselectionRequested(object sender, ImageBrowser<GroupId, ItemId>.ItemsEventArgs e)
        {
            Execute(() => m_jobsManager.UnselectPages(ToPages(e.ItemIds)));
        }

        private void Browser_GroupsSelectionRequested(object sender, ImageBrowser<GroupId, ItemId>.GroupsEventArgs e)
        {
            Execute(() => m_jobsManager.SelectDocuments(ToDocuments(e.GroupIds)));
        }

        private void Browser_GroupsUnselectionRequested(object sender, ImageBrowser<GroupId, ItemId>.GroupsEventArgs e)
        {
            Execute(() => m_jobsManager.UnselectDocuments(ToDocuments(e.GroupIds)));
        }

        /// <summary>
        /// A page makes its document and itself current; a group alone makes only its document
        /// current.
        /// </summary>
        private void Browser_FocusChangeRequested(object sender, ImageBrowser<GroupId, ItemId>.ItemEventArgs e)
        {
            // Without a group there is no document to make current, so the request is ignored.
            if (e.GroupId == null)
            {
                return;
            }

            if (e.ItemId == null)
            {
                Execute(() => m_jobsManager.SetCurrentDocument(e.GroupId.DocNumber));
            }
            else
            {
                Execute(() => m_jobsManager.SetCurrent(e.GroupId.DocNumber, e.ItemId.PageNumber));
            }
        }

        /// <summary>
        /// The jobs manager inserts after the destination page number: a drop before page 3 goes
        /// after page 2, a drop on a group's empty space after its last page.
        /// </summary>
        internal static PageID GetDropDestination(int nDocument, int nGroupItemCount, ItemId item, bool bBeforeItem)
        {
            // With no item the destination is the group's item count, so a group of 4 items gives
            // page 4.
            if (item == null)
            {
                return new PageID(nDocument, nGroupItemCount);
            }

            // A drop after page 3 gives 3, and a drop before page 1 gives 0.
            return new PageID(nDocument, bBeforeItem ? item.PageNumber - 1 : item.PageNumber);
        }

        private void Browser_MoveSelectedItemsRequested(object sender, ImageBrowser<GroupId, ItemId>.MouseEventWithItemPositionArgs e)
        {
            // Without a target group, or when the jobs manager does not allow moving pages, the
            // drop is ignored without a message.
            if (e.Group == null || !m_jobsManager.CanMovePages())
            {
                return;
            }

            // The count of the group's items gives the destination of a drop on empty space, not
            // the highest page number.
            PageID destination = GetDropDestination(e.Group.Id.DocNumber, e.Group.ItemCount,
                e.Item == null ? null : e.Item.Id, e.BeforeItem);
            Execute(() => m_jobsManager.MoveSelectedPagesTo(destination));
        }

        private void Browser_ItemDoubleClicked(object sender, ImageBrowser<GroupId, ItemId>.ItemEventArgs e)
        {
            // The page is made current first; if that throws an EclipseException, Execute shows it
            // and the double click is still passed on below.
            Execute(() => m_jobsManager.SetCurrent(e.GroupId.DocNumber, e.ItemId.PageNumber));
            OnPageDblClick(e.GroupId.DocNumber, e.ItemId.PageNumber);
            m_viewersManager.ReceiveDoubleClick();
        }

        private void Browser_KeyboardActionRequested(object sender, ImageBrowser<GroupId, ItemId>.KeyboardActionEventArgs e)
        {
            // Copy and paste both depend on QATCopyPaste, cut on QATCut and delete on
            // AppMenuDelete; the remaining actions always run, and any action not listed is
            // ignored.
            switch (e.Action)
            {
                case ImageBrowser<GroupId, ItemId>.Action.RequestCopy:
                    if (m_appSettingsManager.Role.QATCopyPaste)
                    {
                        Execute(m_jobsManager.Copy);
                    }
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestCut:
                    if (m_appSettingsManager.Role.QATCut)
                    {
                        Execute(m_jobsManager.Cut);
                    }
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestPaste:
                    if (m_appSettingsManager.Role.QATCopyPaste)
                    {
                        // Paste goes to the current page number, the same target the toolbars'
                        // paste uses.
                        Execute(() => m_jobsManager.Paste(m_jobsManager.CurrentPageNumber));
                    }
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestDeleteSelection:
                    if (m_appSettingsManager.Role.AppMenuDelete)
                    {
                        Execute(m_jobsManager.DeleteSelected);
                    }
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestSelectAll:
                    Execute(m_jobsManager.SelectAll);
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestRefreshThumbnails:
                    Execute(m_jobsManager.RefreshAllThumbnails);
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.SwapFrontAndBackSide:
                    Execute(m_jobsManager.SwapPageSidesOfSelectedSheets);
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestMoveToPreviousItem:
                    Execute(m_jobsManager.MoveToPrevPage);
                    break;
                case ImageBrowser<GroupId, ItemId>.Action.RequestMoveToNextItem:
                    Execute(m_jobsManager.MoveToNextPage);
                    break;
            }
        }

        private void Browser_ProcessingMouseDown(object sender, EventArgs e)
        {
            // Any mouse down in the browser hides an open toolbar, so it does not stay after a
            // click elsewhere.
            HideMiniToolbars();
        }

        #endregion

        #region Scroll bar

        private void Browser_VScrollPropertiesChanged(object sender, ImageBrowser<GroupId, ItemId>.SimpleScrollEventArgs e)
        {
            if (m_scrollbarManager != null)
            {
                // LargeChange and SmallChange are raised to at least 1, so a 0 reported for an
                // empty browser becomes 1; minimum, maximum and value pass unchanged.
                m_scrollbarManager.SetScrollProperties(new SimpleScrollProperties
                {
                    Minimum = e.Minimum,
                    Maximum = e.Maximum,
                    LargeChange = Math.Max(e.LargeChange, 1),
                    SmallChange = Math.Max(e.SmallChange, 1),
                    Value = e.Value
                });
            }
        }

        private void Scrollbar_ScrollPropertiesChanged(object sender, BatchViewerScrollbarManager.ScrollPropertiesChangedEventArgs e)
        {
            // The scroll bar's new value scrolls the browser, which in turn reports its properties
            // back through VScrollPropertiesChanged.
            Browser.ScrollToVerticalPosition(e.ScrollProperties.Value);
        }

        private void Scrollbar_GoToTop(object sender, EventArgs e)
        {
            Browser.ScrollToTop();
        }

        private void Scrollbar_GoToBottom(object sender, EventArgs e)
        {
            Browser.ScrollToBottom();
        }

        private void Scrollbar_GoToPrevDoc(object sender, EventArgs e)
        {
            Browser.ScrollGroupUp();
        }

        private void Scrollbar_GoToNextDoc(object sender, EventArgs e)
        {
            Browser.ScrollGroupDown();
        }

        private void Scrollbar_GoToPrevPage(object sender, EventArgs e)
        {
            Browser.ScrollRowUp();
        }

        private void Scrollbar_GoToNextPage(object sender, EventArgs e)
        {
            Browser.ScrollRowDown();
        }

        #endregion

        #region Mini toolbars

        private void Browser_ItemContextToolbarRequested(object sender, ImageBrowser<GroupId, ItemId>.MouseEventWithItemArgs e)
        {
            // Both toolbars are hidden first, so only one is ever shown at a time.
            HideMiniToolbars();
            // A disposed toolbar is replaced, and its click handler is added only on creation, so
            // each instance is subscribed once.
            if (m_pageMiniToolbar == null || m_pageMiniToolbar.IsDisposed)
            {
                m_pageMiniToolbar = new PageMiniToolbar();
                m_pageMiniToolbar.ItemClicked += PageMiniToolbar_ItemClicked;
            }

            // Tooltips are refreshed on every showing, not just on creation.
            m_pageMiniToolbar.UpdateUI_UpdateTooltips();
            ShowMiniToolbar(m_pageMiniToolbar, e.Location);
        }

        private void Browser_GroupContextToolbarRequested(object sender, ImageBrowser<GroupId, ItemId>.MouseEventWithItemPositionArgs e)
        {
            HideMiniToolbars();
            if (m_documentMiniToolbar == null || m_documentMiniToolbar.IsDisposed)
            {
                m_documentMiniToolbar = new DocumentMiniToolbar();
                // The document toolbar's clicks come from its bar manager, the page toolbar's from
                // its own ItemClicked event.
                m_documentMiniToolbar.barManager.ItemClick += DocumentMiniToolbar_ItemClick;
            }

            m_documentMiniToolbar.UpdateUI_UpdateTooltips();
            ShowMiniToolbar(m_documentMiniToolbar, e.Location);
        }

        private void ShowMiniToolbar(Form toolbar, Point location)
        {
            // Manual start position makes Show honour Location, which is converted from browser
            // coordinates to screen coordinates.
            toolbar.StartPosition = FormStartPosition.Manual;
            toolbar.Location = Browser.PointToScreen(location);
            // When the viewer sits in a form, that form owns the toolbar so it stays above it;
            // otherwise the toolbar is shown without an owner.
            Form owner = ImageViewerUI.FindForm();
            if (owner == null)
            {
                toolbar.Show();
            }
            else
            {
                toolbar.Show(owner);
            }
        }

        private void HideMiniToolbars()
        {
            // Toolbars that were never created or are already disposed are skipped.
            if (m_pageMiniToolbar != null && !m_pageMiniToolbar.IsDisposed)
            {
                m_pageMiniToolbar.Hide();
            }

            if (m_documentMiniToolbar != null && !m_documentMiniToolbar.IsDisposed)
            {
                m_documentMiniToolbar.Hide();
            }
        }

        private void PageMiniToolbar_ItemClicked(object sender, ItemClickEventArgs e)
        {
            // The toolbar and item are taken before hiding, and the toolbar is hidden before the
            // command runs, so it is gone while a command or the save dialog runs.
            PageMiniToolbar toolbar = m_pageMiniToolbar;
            BarItem item = e.Item;
            HideMiniToolbars();
            // Left rotates by 270, right by 90 and upside down by 180; each command acts on the
            // jobs manager's selected pages, not on the clicked item.
            if (item == toolbar.RotateLeft)
                Execute(() => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate270));
            else if (item == toolbar.RotateRight)
                Execute(() => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate090));
            else if (item == toolbar.RotateUpsideDown)
                Execute(() => m_jobsManager.RotateSelectedPages(CorrectionsSettingsID.Rotate180));
            else if (item == toolbar.AutoRotate)
                Execute(m_jobsManager.AutoRotateSelectedPages);
            else if (item == toolbar.Swap)
                Execute(m_jobsManager.SwapPageSidesOfSelectedSheets);
            else if (item == toolbar.SwitchToBW)
                Execute(() => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.BW, true));
            else if (item == toolbar.SwitchToGrayscale)
                Execute(() => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.Grayscale, true));
            else if (item == toolbar.SwitchToColor)
                Execute(() => m_jobsManager.SetOutputColorOfSelectedPages(ColorMode.Color, true));
            else if (item == toolbar.SplitDocument)
                Execute(m_jobsManager.SplitFromSelectedPages);
            else if (item == toolbar.DeleteEndOfDoc)
                Execute(m_jobsManager.DeleteEndOfDocuments);
            else if (item == toolbar.Save)
                SaveAs(m_jobsManager.SaveSelectedPagesAs);
            else if (item == toolbar.Rescan)
                Execute(m_jobsManager.Rescan);
            else if (item == toolbar.RescanMultifeed)
                PerformRibbonClick(EclipseRibbonItemID.barButtonItemRescanMultifeed);
            else if (item == toolbar.Insert)
                PerformRibbonClick(EclipseRibbonItemID.barButtonItemRescanInsert);
            else if (item == toolbar.VRS)
            {
                // The view mode is set on the tools manager before the viewers manager switches to
                // correction.
                EclipseToolsManager.GetInstance().VrsViewMode = EclipseVrsViewMode.SingleCorrectionImages;
                m_viewersManager.SwitchToVRSCorrection(true);
            }
            else if (item == toolbar.KFI)
                m_viewersManager.SetCurrentWorkingMode(EclipseWorkingMode.KeyFromImage);
            else
                RunClipboardCommand(item, toolbar.Copy, toolbar.Cut, toolbar.Paste, toolbar.Delete);
        }

        private void DocumentMiniToolbar_ItemClick(object sender, ItemClickEventArgs e)
        {
            DocumentMiniToolbar toolbar = m_documentMiniToolbar;
            BarItem item = e.Item;
            HideMiniToolbars();
            if (item == toolbar.MergeWithPrev)
                Execute(m_jobsManager.MergeWithPreviousDocument);
            else if (item == toolbar.MergeWithNext)
                Execute(m_jobsManager.MergeWithNextDocument);
            else if (item == toolbar.MergeSelected)
                Execute(m_jobsManager.MergeSelectedDocuments);
            else if (item == toolbar.NewDocBefore)
                Execute(m_jobsManager.InsertDocumentBefore);
            else if (item == toolbar.SplitDoc)
                Execute(m_jobsManager.SplitFromSelectedPages);
            else if (item == toolbar.DeleteEndOfDoc)
                Execute(m_jobsManager.DeleteEndOfDocuments);
            else if (item == toolbar.Save)
                SaveAs(m_jobsManager.SaveCurrentDocumentAs);
            else if (item == toolbar.Insert)
                PerformRibbonClick(EclipseRibbonItemID.barButtonItemRescanInsert);
            else if (item == toolbar.KFI)
                m_viewersManager.SetCurrentWorkingMode(EclipseWorkingMode.KeyFromImage);
            else
                RunClipboardCommand(item, toolbar.Copy, toolbar.Cut, toolbar.Paste, toolbar.Delete);
        }

        /// <summary>
        /// Shared by both toolbars, each passing its own items; an item matching none of the four
        /// does nothing.
        /// </summary>
        private void RunClipboardCommand(BarItem item, BarItem copy, BarItem cut, BarItem paste, BarItem delete)
        {
            if (item == copy)
                Execute(m_jobsManager.Copy);
            else if (item == cut)
                Execute(m_jobsManager.Cut);
            else if (item == paste)
                Execute(() => m_jobsManager.Paste(m_jobsManager.CurrentPageNumber));
            else if (item == delete)
                Execute(m_jobsManager.DeleteSelected);
        }

        /// <summary>
        /// Scanning commands belong to the ribbon; the toolbar runs the ribbon's item.
        /// </summary>
        private static void PerformRibbonClick(EclipseRibbonItemID itemID)
        {
            // With no ribbon form or no such ribbon item, the click does nothing.
            IRibbonForm ribbonForm = EclipseToolsManager.GetInstance().RibbonForm;
            BarItem item = ribbonForm == null ? null : ribbonForm.GetRibbonItem(itemID);
            if (item != null)
            {
                item.PerformClick();
            }
        }

        /// <summary>
        /// Asks for a file among the exporters that write documents, then saves with the chosen
        /// one. A name typed without the exporter's extension gets it.
        /// </summary>
        private void SaveAs(Action<IDocumentOutputConverter, string> save)
        {
            // Converters and filters are built in step, so filter n of the dialog matches
            // converters[n - 1]; exporters that are not document converters are left out of both.
            List<IDocumentOutputConverter> converters = new List<IDocumentOutputConverter>();
            List<string> filters = new List<string>();
            foreach (IExporter exporter in m_jobsManager.Exporters)
            {
                if (exporter is IDocumentOutputConverter)
                {
                    converters.Add((IDocumentOutputConverter)exporter);
                    // Each filter is "description (*.ext)|*.ext", with the extension stored
                    // without a dot.
                    filters.Add(string.Format("{0} (*.{1})|*.{1}", exporter.Description, exporter.DefaultExtension));
                }
            }

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = string.Join("|", filters.ToArray());
                dialog.RestoreDirectory = true;
                // With no document converter the dialog is not shown at all; cancelling it also
                // returns without saving.
                if (converters.Count == 0 || dialog.ShowDialog(ImageViewerUI.FindForm()) != DialogResult.OK)
                {
                    return;
                }

                // FilterIndex counts from 1, so the second filter picks converters[1].
                IDocumentOutputConverter converter = converters[dialog.FilterIndex - 1];
                string strFileName = dialog.FileName;
                // The check ignores case: "scan.PDF" is kept as it is, while "scan" becomes
                // "scan.pdf" for an extension of "pdf".
                if (!strFileName.EndsWith(converter.DefaultExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    strFileName += "." + converter.DefaultExtension;
                }

                // The save runs through Execute, so an EclipseException from the converter is
                // logged and shown like any other command error.
                Execute(() => save(converter, strFileName));
            }
        }

        #endregion

        /// <summary>
        /// Runs a jobs manager command; an EclipseException is logged and shown.
        /// </summary>
        private void Execute(Action command)
        {
            try
            {
                // Only EclipseException is caught; any other exception goes on to the event that
                // started the command.
                command();
            }
            catch (EclipseException exception)
            {
                // The error is logged before it is shown, so it is recorded even while the message
                // box is open.
                LogManager.GetInstance().Log(this, exception.Message, LogLevel2.Error);
                EclipseMessageBox.ShowException(this, exception);
            }
        }
    }
}
