/*
 * Holds the undo records JobsManager keeps for batch edits, plus the snapshot, event-argument and
 * work-item types used around batch operations. Each action passes its values to
 * UndoableBatchAction as one object array and reads them back by fixed index, so constructor order
 * and getter indices must agree. Most actions put a BatchState at slot 0 and the viewer state
 * after their own values. CreateDescription builds the undo caption from resource texts: a plural
 * text with the item count when more than one item is involved, otherwise a singular text naming
 * the first page or document. BatchState freezes a DiskBatch's position, selection and marks, and
 * work items pair a batch with one operation's parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Tools;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager : IUndoableManager
    {
        #region Undoable actions

        private partial class SplitDocumentsAction : UndoableBatchAction
        {
            /// <summary>
            /// Captions a group of split steps by reusing a lone child's description or by
            /// formatting the plural text with the child count; for example, three child actions
            /// give the plural text formatted with 3.
            /// </summary>
            protected override string CreateDescription()
            {
                var count = Actions.Count;

                // A count of 0 also takes this branch, so Actions must hold at least one entry or
                // the Actions[0] index throws.
                if (count <= 1)
                    return Actions[0].Description;

                return String.Format(Properties.Resources.UndoableAction_SplitDocuments, count);
            }
        }

        /// <summary>
        /// Records an output color change over pages in several documents. Slot 0 holds the
        /// BatchState, slot 1 the page map, slot 2 the new color and slot 3 the viewer state, and
        /// the getters below read exactly those positions.
        /// </summary>
        private class ChangePagesOutputColorAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Pages
            public SortedList<ColorMode, SortedList<int, List<int>>> PageIDs
            {
                // The outer key is a ColorMode, the middle key is a document number and the inner
                // lists hold page numbers. The as cast yields null rather than throwing if slot 1
                // holds some other type.
                get { return m_data[1] as SortedList<ColorMode, SortedList<int, List<int>>>; }
            }
            /// The new color
            public ColorMode NewColor
            {
                // This is an unboxing cast, so a slot holding anything other than a ColorMode
                // throws InvalidCastException instead of returning null.
                get { return (ColorMode)m_data[2]; }
            }

            #endregion
            
            #region Constructors
            public ChangePagesOutputColorAction(BatchState state, SortedList<ColorMode, SortedList<int, List<int>>> pages, ColorMode color, EclipseViewerState viewerState) :
                base(new object[] { state, pages, color, viewerState })
            {
            }
            #endregion
            
            protected override string CreateDescription()
            {
                // Any ColorMode other than BW, Grayscale and Color leaves this empty, and the
                // caption is then formatted with an empty color name.
                var color = string.Empty;
                if (NewColor == ColorMode.BW)
                    color = Properties.Resources.OutputColor_BW;
                else if (NewColor == ColorMode.Grayscale)
                    color = Properties.Resources.OutputColor_Grayscale;
                else if (NewColor == ColorMode.Color)
                    color = Properties.Resources.OutputColor_Color;

                // Pages are summed over every color group and every document; for example, {BW:
                // {1: [2, 4]}, Color: {3: [1]}} gives 3, which selects the plural text.
                var pageCount = 0;
                foreach (var docKp in PageIDs)
                {
                    foreach (var kp in docKp.Value)
                        pageCount += kp.Value.Count;
                }

                if (pageCount > 1)
                    return String.Format(Properties.Resources.UndoableAction_SetPagesOutputColor, pageCount, color);

                // With a single page, the page number and document number come from the first
                // color group's first document. For example, {Grayscale: {5: [7]}} formats 7, 5
                // and the grayscale name. A map with no pages also reaches this line, and the
                // indexing then throws.
                return String.Format(Properties.Resources.UndoableAction_SetPageOutputColor, PageIDs.Values[0].Values[0][0], PageIDs.Values[0].Keys[0], color);
            }


        }

        /// <summary>
        /// Records automatic rotation. Slot 1 maps each document number to pairs of page number and
        /// VrsCorrectionData, and slot 2 holds the viewer state.
        /// </summary>
        private class AutoRotatePagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Pages
            public SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>> PageIDs
            {
                get { return m_data[1] as SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>>; }
            }

            #endregion
            
            #region Constructors
            public AutoRotatePagesAction(BatchState state, SortedList<int, List<KeyValuePair<int, VrsCorrectionData>>> pages, EclipseViewerState viewerState) :
                base(new object[] { state, pages, viewerState })
            {
            }
            #endregion
            
            /// <summary>
            /// Counts the pairs across all documents. More than one selects the plural text with
            /// the count. Otherwise the first pair's page number and its document key are used, so
            /// {2: [(6, data)]} formats 6 and 2.
            /// </summary>
            protected override string CreateDescription()
            {
                var cnt = 0;
                foreach (var docKp in PageIDs)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(Properties.Resources.UndoableAction_AutoRotatePages, cnt);
                
                return String.Format(Properties.Resources.UndoableAction_AutoRotatePage, PageIDs.Values[0][0].Key, PageIDs.Keys[0]);
            }


        }

        /// <summary>
        /// Records a fixed-angle rotation. The CorrectionsSettingsID at slot 2 selects which pair
        /// of resource texts builds the caption.
        /// </summary>
        private class RotatePagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Pages
            public SortedList<int, List<int>> PageIDs
            {
                get { return m_data[1] as SortedList<int, List<int>>; }
            }
            /// The rotation type
            public CorrectionsSettingsID RotateType
            {
                get { return (CorrectionsSettingsID)m_data[2]; }
            }

            #endregion
            
            #region Constructors
            public RotatePagesAction(BatchState state, SortedList<int, List<int>> pages, CorrectionsSettingsID rotateType, EclipseViewerState viewerState) :
                base(new object[] { state, pages, rotateType, viewerState })
            {
            }
            #endregion
            
            protected override string CreateDescription()
            {
                var cnt = 0;
                foreach (var docKp in PageIDs)
                    cnt += docKp.Value.Count;

                // Each of the three handled angles has a singular and a plural text. Any other
                // RotateType leaves this empty, and String.Format with an empty format string
                // returns an empty caption.
                var rotation = String.Empty;
                if (RotateType == CorrectionsSettingsID.Rotate090)
                {
                    if (cnt > 1)
                        rotation = Properties.Resources.UndoableAction_RotatePages90;
                    else
                        rotation = Properties.Resources.UndoableAction_RotatePage90;
                }
                else if (RotateType == CorrectionsSettingsID.Rotate180)
                {
                    if (cnt > 1)
                        rotation = Properties.Resources.UndoableAction_RotatePages180;
                    else
                        rotation = Properties.Resources.UndoableAction_RotatePage180;
                }
                else if (RotateType == CorrectionsSettingsID.Rotate270)
                {
                    if (cnt > 1)
                        rotation = Properties.Resources.UndoableAction_RotatePages270;
                    else
                        rotation = Properties.Resources.UndoableAction_RotatePage270;
                }

                // The plural texts take only the count, while the singular ones take the page
                // number and then the document number. For example, {4: [9]} with Rotate180
                // formats 9 and 4 into the single-page 180 text.
                if (cnt > 1)
                    return String.Format(rotation, cnt);

                return String.Format(rotation, PageIDs.Values[0][0], PageIDs.Keys[0]);
            }


        }

        /// <summary>
        /// Records moving pages. Slot 1 holds a MovingPages and slot 2 a MovedPages, each read back
        /// with an as cast.
        /// </summary>
        private class MovePagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Source
            public MovingPages Source
            {
                get { return m_data[1] as MovingPages; }
            }
            /// The Destination
            public MovedPages Destination
            {
                get { return m_data[2] as MovedPages; }
            }

            #endregion

            #region Constructors
            public MovePagesAction(BatchState state, MovingPages source, MovedPages destination, EclipseViewerState viewerState) :
                base(new object[] { state, source, destination, viewerState })
            {
            }
            #endregion
            
            protected override string CreateDescription()
            {
                // Counts the pages listed in Source.Sources across all source documents. For both
                // texts the target document number is read from Source.Destination, not from the
                // Destination property at slot 2.
                var cnt = 0;
                foreach (var docKp in Source.Sources)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(Properties.Resources.UndoableAction_MovePages, cnt, Source.Destination.DocumentNumber);
                
                // For a single page, the caption uses the first source document's first page, that
                // document's number and the target number. For example, Sources {1: [3]} moved
                // into document 4 formats 3, 1 and 4.
                return String.Format(Properties.Resources.UndoableAction_MovePage, Source.Sources.Values[0][0], Source.Sources.Keys[0], Source.Destination.DocumentNumber);
            }


        }

        /// <summary>
        /// Records a swap of sheet sides. SheetNumbers maps document numbers to lists of numbers,
        /// and Pages adds an inner level whose lists hold the page numbers used in the caption.
        /// </summary>
        private class SwapSidesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The sheet numbers
            public SortedList<int, List<int>> SheetNumbers
            {
                get { return m_data[1] as SortedList<int, List<int>>; }
            }
            /// The Pages
            public SortedList<int, SortedList<int, List<int> >> Pages
            {
                get { return m_data[2] as SortedList<int, SortedList<int, List<int> >>; }
            }

            #endregion
            
            #region Constructors
            public SwapSidesAction(BatchState state, SortedList<int, List<int>> sheets, SortedList<int, SortedList<int, List<int> >> pages, EclipseViewerState viewerState) :
                base(new object[] { state, sheets, pages, viewerState })
            {
            }
            #endregion
            
            protected override string CreateDescription()
            {
                // Entries of SheetNumbers are counted, not pages, so one entry with two pages
                // still takes the singular text.
                var cnt = 0;
                foreach (var docKp in SheetNumbers)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(Properties.Resources.UndoableAction_SwapSheetsSides, cnt);

                // The singular text reads the first two items of the first inner list, so that
                // list needs at least two entries. For example, Pages {2: {1: [1, 2]}} with
                // SheetNumbers {2: [1]} formats 1, 2 and 2.
                return String.Format(Properties.Resources.UndoableAction_SwapSheetSides, Pages.Values[0].Values[0][0], Pages.Values[0].Values[0][1], SheetNumbers.Keys[0]);
            }


        }

        /// <summary>
        /// Records filling the clipboard with documents. Slot 1 holds the new clipboard documents,
        /// slot 2 the previous clipboard content as a plain object, slot 3 the prevClipCopied flag,
        /// slot 4 the isCopied flag, slot 5 the document numbers and slot 6 the viewer state.
        /// </summary>
        private class CopyDocumentsAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The new clipboard
            public List<DiskDocument> NewClipboard
            {
                get { return m_data[1] as List<DiskDocument>; }
            }

            /// The previous clipboard
            public Object PreviousClipboard
            {
                get { return m_data[2] as Object; }
            }

            public bool PreviousClipboardCopied
            {
                // Slots 3 and 4 are unboxed to bool, so both must hold real bool values; a null
                // there throws.
                get { return (bool) m_data[3]; }
            }

            public bool IsCopied
            {
                get { return (bool) m_data[4]; }
            }

            /// The copied documents
            public List<int> CopiedDocuments
            {
                get { return m_data[5] as List<int>; }
            }

            #endregion

            #region Constructors
            public CopyDocumentsAction(BatchState state, List<DiskDocument> docs, Object prevClip, bool prevClipCopied, bool isCopied, List<int> docNumbers, EclipseViewerState viewerState) :
                base(new object[] { state, docs, prevClip, prevClipCopied, isCopied, docNumbers, viewerState })
            {
            }
            #endregion


            protected override string CreateDescription()
            {
                // IsCopied chooses between the copy and cut wording for both forms. The singular
                // form reads the Number of the only clipboard document, so the list must not be
                // empty.
                if (NewClipboard.Count > 1)
                    return String.Format(IsCopied ? Properties.Resources.UndoableAction_CopyDocuments : Properties.Resources.UndoableAction_CutDocuments, NewClipboard.Count);

                return String.Format(IsCopied ? Properties.Resources.UndoableAction_CopyDocument : Properties.Resources.UndoableAction_CutDocument, NewClipboard[0].Number);
            }
        }

        /// <summary>
        /// Records removal of documents. Slot 1 maps keys to the removed DiskDocument objects and
        /// slot 2 lists document numbers. The create, cut and paste subclasses reuse these four
        /// slots.
        /// </summary>
        private class DeleteDocumentsAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Documents
            public SortedList<int, DiskDocument> Documents
            {
                get { return m_data[1] as SortedList<int, DiskDocument>; }
            }

            /// The Document numbers
            public List<int> DocumentNumbers
            {
                get { return m_data[2] as List<int>; }
            }

            #endregion

            #region Constructors
            public DeleteDocumentsAction(BatchState state, SortedList<int, DiskDocument> docs, List<int> docNumbers, EclipseViewerState viewerState) :
                base(new object[] { state, docs, docNumbers, viewerState })
            {
            }
            #endregion


            protected override string CreateDescription()
            {
                // Here the plural choice follows the Documents map, whereas the cut and paste
                // subclasses decide by DocumentNumbers.
                if (Documents.Count > 1)
                    return String.Format(Properties.Resources.UndoableAction_DeleteDocuments, Documents.Count);

                return String.Format(Properties.Resources.UndoableAction_DeleteDocument, Documents.Values[0].Number);
            }


        }

        // Used while creating a new document.
        private class CreateDocumentAction : DeleteDocumentsAction
        {
            public CreateDocumentAction(BatchState state, SortedList<int, DiskDocument> docs, List<int> docNumbers, EclipseViewerState viewerState) :
                base(state, docs, docNumbers, viewerState)
            {
            }

            /// <summary>
            /// Gives the singular create text with the first document's Number whatever the count,
            /// so Documents must hold at least one entry.
            /// </summary>
            protected override string CreateDescription()
            {
                return String.Format(Properties.Resources.UndoableAction_CreateDocument, Documents.Values[0].Number);
            }
        }

        /// <summary>
        /// Extends the four-slot delete layout by appending the new clipboard, the previous
        /// clipboard content and the prevClipCopied flag after the viewer state.
        /// </summary>
        private class CutDocumentsAction : DeleteDocumentsAction
        {
            #region Public/Internal attributes

            /// The new clipboard
            public List<DiskDocument> NewClipboard
            {
                // Slot 4 exists only because this constructor appended it; the inherited getters
                // keep reading slots 1 and 2.
                get { return m_data[4] as List<DiskDocument>; }
            }

            /// The previous clipboard
            public Object PreviousClipboard
            {
                get { return m_data[5] as Object; }
            }

            public bool PreviousClipboardCopied
            {
                get { return (bool)m_data[6]; }
            }
            #endregion

            #region Constructors
            public CutDocumentsAction(BatchState state, SortedList<int, DiskDocument> docs, List<int> docNumbers, List<DiskDocument> newClip, Object prevClip, bool prevClipCopied, EclipseViewerState viewerState) :
                base(state, docs, docNumbers, viewerState)
            {
                // The base constructor fills slots 0 to 3 with state, docs, docNumbers and
                // viewerState, so these three values land at 4, 5 and 6, where the getters read
                // them.
                m_data.Add(newClip);
                m_data.Add(prevClip);
                m_data.Add(prevClipCopied);
            }
            #endregion


            protected override string CreateDescription()
            {
                // Counts DocumentNumbers instead of Documents. The singular text shows the stored
                // number itself, so [5] yields the single-document text for 5.
                if (DocumentNumbers.Count > 1)
                    return String.Format(Properties.Resources.UndoableAction_CutDocuments, DocumentNumbers.Count);

                return String.Format(Properties.Resources.UndoableAction_CutDocument, DocumentNumbers[0]);
            }
        }

        /// <summary>
        /// Paste keeps its extra values in readonly fields rather than appending to m_data, so the
        /// base four-slot layout stays unchanged. It also holds a DeleteDocumentsAction handed in
        /// by the caller.
        /// </summary>
        private class PasteDocumentsAction : DeleteDocumentsAction
        {
            #region Public/Internal attributes

            public readonly object PreviousClipboard;

            public readonly bool PreviousClipboardCopied;

            public readonly DeleteDocumentsAction DeleteDocumentsAction;

            #endregion

            #region Constructors
            public PasteDocumentsAction(BatchState state, SortedList<int, DiskDocument> docs, List<int> docNumbers
                , object prevClip, bool prevClipCopied, DeleteDocumentsAction deleteDocumentsAction, EclipseViewerState viewerState) :
                base(state, docs, docNumbers, viewerState)
            {
                // These fields are assigned only after the base constructor has stored state,
                // docs, docNumbers and viewerState, and as readonly fields they cannot change
                // afterwards.
                DeleteDocumentsAction = deleteDocumentsAction;
                PreviousClipboard = prevClip;
                PreviousClipboardCopied = prevClipCopied;
            }
            #endregion


            protected override string CreateDescription()
            {
                // As in the cut variant, the count comes from DocumentNumbers, and the singular
                // text uses its first number.
                if (DocumentNumbers.Count > 1)
                    return String.Format(Properties.Resources.UndoableAction_PasteDocuments, DocumentNumbers.Count);

                return String.Format(Properties.Resources.UndoableAction_PasteDocument, DocumentNumbers[0]);
            }
        }

        /// <summary>
        /// Page counterpart of CopyDocumentsAction with the same slot order. The clipboard maps
        /// document keys to DiskPage lists, and slot 5 maps document numbers to page numbers.
        /// </summary>
        private class CopyPagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The new clipboard
            public SortedList<int, List<DiskPage>> NewClipboard
            {
                get { return m_data[1] as SortedList<int, List<DiskPage>>; }
            }

            /// The previous clipboard
            public Object PreviousClipboard
            {
                // Returns the raw slot with no cast, so any object stored as previous clipboard
                // content comes back as is, null included.
                get { return m_data[2]; }
            }

            public bool PreviousClipboardCopied
            {
                get { return (bool) m_data[3]; }
            }

            public bool IsCopied
            {
                get { return (bool) m_data[4]; }
            }

            /// The copied pages
            public SortedList<int, List<int>> CopiedPages
            {
                get { return m_data[5] as SortedList<int, List<int>>; }
            }

            #endregion

            #region Constructors
            public CopyPagesAction(BatchState state, SortedList<int, List<DiskPage>> pages, Object prevClip, bool prevClipCopied, bool isCopied, SortedList<int, List<int>> pageNumbers, EclipseViewerState viewerState) :
                base(new object[] { state, pages, prevClip, prevClipCopied, isCopied, pageNumbers, viewerState } )
            {
            }
            #endregion


            protected override string CreateDescription()
            {
                // Counts clipboard pages in all documents. The singular text takes the first
                // page's Number and its document key; for example, {3: [page 8]} gives 8 and 3
                // with copy or cut wording chosen by IsCopied.
                var cnt = 0;
                foreach (var docKp in NewClipboard)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(IsCopied ? Properties.Resources.UndoableAction_CopyPages : Properties.Resources.UndoableAction_CutPages, cnt);

                return String.Format(IsCopied ? Properties.Resources.UndoableAction_CopyPage : Properties.Resources.UndoableAction_CutPage, NewClipboard.Values[0][0].Number, NewClipboard.Keys[0]);
            }
        }

        /// <summary>
        /// Records removal of pages. Slot 1 maps document keys to the removed DiskPage objects and
        /// slot 2 maps them to page numbers. ScanPagesAction and CutPagesAction build on this
        /// layout.
        /// </summary>
        private class DeletePagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            /// The Pages
            public SortedList<int, List<DiskPage>> Pages
            {
                get { return m_data[1] as SortedList<int, List<DiskPage>>; }
            }

            /// The Page numbers
            public SortedList<int, List<int>> PageNumbers
            {
                get { return m_data[2] as SortedList<int, List<int>>; }
            }

            #endregion

            #region Constructors
            public DeletePagesAction(BatchState state, SortedList<int, List<DiskPage>> pages, SortedList<int, List<int>> pageNumbers, EclipseViewerState viewerState) :
                base(new object[] { state, pages, pageNumbers, viewerState } )
            {
            }
            #endregion


            protected override string CreateDescription()
            {
                var cnt = 0;
                // Pages is counted over every document; two documents with one page each give 2
                // and the plural text.
                foreach (var docKp in Pages)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(Properties.Resources.UndoableAction_DeletePages, cnt);
                
                // A single page is named by the first DiskPage's Number and the first key; an
                // empty map reaches this line and the indexing throws.
                return String.Format(Properties.Resources.UndoableAction_DeletePage, Pages.Values[0][0].Number, Pages.Keys[0]);
            }
        }
        
        // Used when scanned - used to undo if Rescan failes.
        private class ScanPagesAction : DeletePagesAction
        {
            public ScanPagesAction(BatchState state, SortedList<int, List<DiskPage>> pages, SortedList<int, List<int>> pageNumbers, EclipseViewerState viewerState) :
                base(state, pages, pageNumbers, viewerState)
            {
            }

            //This is for VRS Undo, where we need to know, how many pages were deleted in VRS
            public int VRSDeletePageCount { get; set; }

            /// <summary>
            /// Returns null rather than a caption, which sets this entry apart from the delete
            /// action it extends.
            /// </summary>
            protected override string CreateDescription()
            {
                return null;
            }
        }

        /// <summary>
        /// Records a crop of one page. Slots 1 to 4 hold the page before, the page after, the crop
        /// Rectangle and the earlier Size. The two structs are stored boxed and unboxed by their
        /// getters.
        /// </summary>
        private class CropPagesAction : UndoableBatchAction
        {
            #region Public/Internal attributes

            // The DiskPage
            public DiskPage OldPage
            {
                get { return m_data[1] as DiskPage; }
            }

            // The DiskPage
            public DiskPage NewPage
            {
                get { return m_data[2] as DiskPage; }
            }

            // The Rect
            public Rectangle Rect
            {
                get { return (Rectangle) m_data[3]; }
            }

            // The Size
            public Size OldSize
            {
                get { return (Size) m_data[4]; }
            }

            #endregion

            #region Constructors
            public CropPagesAction(BatchState state, DiskPage oldPage, DiskPage newPage, Rectangle rc, Size szOldSize, EclipseViewerState viewerState) :
                base(new object[] { state, oldPage, newPage, rc, szOldSize, viewerState } )
            {
            }
            #endregion


            protected override string CreateDescription()
            {
                // Only OldPage's Number is used, so slot 1 must hold a DiskPage; a null there
                // makes this line throw.
                return String.Format(Properties.Resources.UndoableAction_CropPage, OldPage.Number);
            }
        }

        /// <summary>
        /// Records a rescan of one page with before and after values across ten slots plus the
        /// viewer state at slot 10. Slot 0 is null because no BatchState is captured.
        /// </summary>
        private class RescanPagesAction : UndoableBatchAction
		{
            #region Public/Internal attributes
			// The DiskPage
			public DiskPage DiskPage
			{
				get { return m_data[1] as DiskPage; }
			}
			// The Page
			public Page OldPage
			{
				get { return m_data[2] as Page; }
			}
			// The sequence number
			public int OldSeqNumber
			{
				get { return (int)m_data[3]; }
			}
            // Store the old bar code result
			public IList<BarCodeResult> OldResult
			{
				// The old results are typed IList<BarCodeResult>, while the new results at slot 8
				// are a List<BarcodeDetected>, so the two sides cannot be swapped directly.
				get { return m_data[4] as IList<BarCodeResult>; }
			}
			// Store the old indexing profile
			public string OldProfile
			{
				get { return m_data[5] as string; }
			}
			// The Page
			public Page NewPage
			{
				get { return m_data[6] as Page; }
			}
			// The sequence number
			public int NewSeqNumber
			{
				get { return (int)m_data[7]; }
			}
			// Store the new bar code result
			public List<BarcodeDetected> NewResult
			{
				get { return m_data[8] as List<BarcodeDetected>; }
			}
			// Store the new indexing profile
			public string NewProfile
			{
				get { return m_data[9] as string; }
			}

            #endregion

			#region Constructors
			public RescanPagesAction(DiskPage diskPage, Page oldPage, int oldSeqNumber, IList<BarCodeResult> oldResult, string oldProfile, Page newPage, int newSeqNumber, List<BarcodeDetected> newResult, string newProfile, EclipseViewerState viewerState) :
                base(new object[] { null, diskPage, oldPage, oldSeqNumber, oldResult, oldProfile, newPage, newSeqNumber, newResult, newProfile, viewerState } ) 
            {
				// Replaces the caller's list references with new lists holding the same elements,
				// so adding or removing items in the caller's lists later does not change what is
				// kept; the elements themselves are shared. A null list here makes the List
				// constructor throw ArgumentNullException.
				m_data[4] = new List<BarCodeResult>(oldResult);
				m_data[8] = new List<BarcodeDetected>(newResult);
            }
			#endregion

			protected override string CreateDescription()
			{
				// Like ScanPagesAction, a rescan yields no caption.
				return null;
			}
		}

        /// <summary>
        /// Cut of pages extends the four-slot delete layout, appending the new clipboard, the
        /// previous clipboard content and the prevClipCopied flag at slots 4 to 6.
        /// </summary>
        private class CutPagesAction : DeletePagesAction
        {
            #region Public/Internal attributes

            /// The new clipboard
            public SortedList<int, List<DiskPage>> NewClipboard
            {
                get { return m_data[4] as SortedList<int, List<DiskPage>>; }
            }

            /// The previous clipboard
            public Object PreviousClipboard
            {
                get { return m_data[5] as Object; }
            }

            public bool PreviousClipboardCopied
            {
                get { return (bool) m_data[6]; }
            }

            #endregion

            #region Constructors
            public CutPagesAction(BatchState state, SortedList<int, List<DiskPage>> pages, SortedList<int, List<int>> pageNumbers, SortedList<int, List<DiskPage>> newClip, Object prevClip, bool prevClipCopied, EclipseViewerState viewerState) :
                base(state, pages, pageNumbers, viewerState)
            {
                // The base constructor fills slots 0 to 3 with state, pages, pageNumbers and
                // viewerState, so these three values land at 4, 5 and 6, where the getters read
                // them.
                m_data.Add(newClip);
                m_data.Add(prevClip);
                m_data.Add(prevClipCopied);
            }
            #endregion


            protected override string CreateDescription()
            {
                // Counts the removed DiskPage lists at slot 1, not the clipboard at slot 4. The
                // caption therefore follows what left the batch, and {1: [page 2]} gives 2 and 1.
                var cnt = 0;
                foreach (var docKp in Pages)
                    cnt += docKp.Value.Count;

                if (cnt > 1)
                    return String.Format(Properties.Resources.UndoableAction_CutPages, cnt);
                
                return String.Format(Properties.Resources.UndoableAction_CutPage, Pages.Values[0][0].Number, Pages.Keys[0]);
            }
        }

        #endregion

        #region Batch Events

        /// Used to store the Batch event data
        public class BatchState
        {
            #region Public attributes

            /// The the selected Pages
            public readonly SortedList<int, List<int>> SelectedPages;
            /// The the selected Documents
            public readonly List<int> SelectedDocuments;
            /// The current Document number
            public readonly int CurrentDocumentNumber;
            /// The current Page number
            public readonly int CurrentPageNumber;
            /// The CurrentIndexField id
            public readonly Guid CurrentIndexFieldId;
            /// The marked documents
            public readonly List<int> MarkedDocuments;
            /// The marked pages
            public readonly SortedList<int, List<int>> MarkedPages;

            #endregion
            
            #region Constructors

            // Copy constructor
            public BatchState(DiskBatch theBatch)
            {
                // Takes the position and selection from the batch once, at construction. The two
                // numbers are ints, so later moves in the batch do not change them.
                CurrentDocumentNumber = theBatch.CurrentDocumentNumber;
                CurrentPageNumber = theBatch.CurrentPageNumber;
                SelectedDocuments = theBatch.SelectedDocuments();
                SelectedPages = theBatch.SelectedPages();
                // A job with no current index field records Guid.Empty instead of an id.
                CurrentIndexFieldId = theBatch.OfJob.CurrentIndexField == null ? Guid.Empty : theBatch.OfJob.CurrentIndexField.Id;

                // Marks are rebuilt by walking every document and page. MarkedPages gets a key
                // only for documents with a marked page; for example, document 2 with pages 1 and
                // 3 marked and document 4 with none yields {2: [1, 3]}. A document may be in
                // MarkedDocuments without a MarkedPages entry, and the reverse.
                MarkedDocuments = new List<int>();
                MarkedPages = new SortedList<int, List<int>>();
                foreach (var d in theBatch.Documents)
                {
                    if (d.Marked)
                        MarkedDocuments.Add(d.Number);
                    foreach (var p in d.Pages)
                    {
                        if (p.Marked)
                        {
                            // Creates the document's list on its first marked page, so that later
                            // marked pages of the same document append to that list.
                            if (!MarkedPages.ContainsKey(d.Number)) MarkedPages.Add(d.Number, new List<int>());
                            MarkedPages[d.Number].Add(p.Number);
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Batch event arguments
        /// </summary>
        public class BatchWorkItemEventArgs : EventArgs
        {
            #region Public/Internal attributes

            /// The Job
            public readonly DiskJob OfJob;
            /// The Batch name
            public readonly String BatchName;

            #endregion

            #region Constructor
            /// <summary>
            /// Constructs a event for a batch
            /// </summary>
            /// <param name="aBatch">The batch</param>
            public BatchWorkItemEventArgs(DiskBatch aBatch)
            {
                // A null batch is accepted and leaves OfJob and BatchName null rather than
                // throwing.
                if (aBatch != null)
                {
                    OfJob = aBatch.OfJob;
                    BatchName = aBatch.Name;
                }
            }
            #endregion
        }

        public class BatchWorkItemStoppedEventArgs : BatchWorkItemEventArgs
        {
            public readonly Exception Exception;

            public BatchWorkItemStoppedEventArgs(DiskBatch aBatch, Exception exception)
                : base(aBatch)
            {
                // Stores the exception alongside the job and batch name set by the base
                // constructor; no check is made on its value.
                Exception = exception;
            }
        }
        #endregion

        #region BatchWorkItem
        /// BatchWorkItem
        public class BatchWorkItem
        {
            #region "Public Properties"

            //the batch in the batchWorkItem
            public readonly DiskBatch TheBatch;

            #endregion
            #region "Constructor"

            //Constructs a BatchWorkItem
            public BatchWorkItem(DiskBatch theBatch)
            {
                // Work items pair the batch with the parameters of one operation. Each subclass
                // sets its readonly fields once in its constructor.
                TheBatch = theBatch;
            }
            #endregion
        }

        /// OpenBatchWorkItem
        public class OpenBatchWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //SendUpdates. 
            public readonly bool SendUpdates;

            //Cleanup
            public readonly bool Cleanup;

            #endregion

            #region "Constructor"

            //Constructs an OpenBatchWorkItem
            public OpenBatchWorkItem(DiskBatch theBatch, bool cleanup, bool sendUpdates)
                : base(theBatch)
            {
                // The constructor takes cleanup before sendUpdates, so callers must pass the flags
                // in that order even though the fields are listed the other way.
                SendUpdates = sendUpdates;
                Cleanup = cleanup;
            }

            #endregion
        }

        /// RenameBatchWorkItem
        public class RenameBatchWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //the current and the new batch name
            public readonly string CurrentName;
            public readonly string NewName;

            #endregion

            #region "Constructor"

            //Constructs a RenameBatchWorkItem
            public RenameBatchWorkItem(DiskBatch theBatch, string currentName, string newName) : base(theBatch)
            {
                // Both names are stored as given; nothing here checks that they differ or are
                // non-empty.
                CurrentName = currentName;
                NewName = newName;
            }

            #endregion
        }

        /// SetOutputColorWorkItem
        public class SetOutputColorWorkItem : BatchWorkItem
        {
            #region "Public Properties"
            //the Pages
            public readonly SortedList<int, List<int>> Pages;
            //the new color
            public readonly ColorMode NewColorMode;
            //Undoable?
            public readonly bool Undoable;
            #endregion

            #region "Constructor"

            //Constructs a SetOutputColorWorkItem
            public SetOutputColorWorkItem(DiskBatch theBatch, SortedList<int, List<int> > pages, ColorMode newColorMode, bool bUndoable) : base(theBatch)
            {
                // Pages uses the same document-number-to-page-numbers shape that BatchState
                // builds. Undoable carries the bUndoable argument for whatever processes the item.
                Pages = pages;
                NewColorMode = newColorMode;
                Undoable = bUndoable;
            }

            #endregion
        }

        ///RotatePagesWorkItem
        public class RotatePagesWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //the Pages
            public readonly SortedList<int, List<int>> Pages;
            //the new rotation
            public readonly CorrectionsSettingsID RotateAngle;
            //Undoable?
            public readonly bool Undoable;

            #endregion

            #region "Constructor"

            //Constructs an RotatePagesItem
            public RotatePagesWorkItem(DiskBatch theBatch, SortedList<int, List<int> > pages, CorrectionsSettingsID rotateAngle, bool bUndoable) : base(theBatch)
            {
                // Stores the pages, the CorrectionsSettingsID angle and the undo flag as passed,
                // with no validation of the angle.
                Pages = pages;
                RotateAngle = rotateAngle;
                Undoable = bUndoable;
            }

            #endregion
        }

        /// AutoRotatePagesWorkItem
        public class AutoRotatePagesWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //the Pages
            public readonly SortedList<int, List<KeyValuePair<int, VrsCorrectionData> >> Pages;

            //Undoable?
            public readonly bool Undoable;

            #endregion

            #region "Constructor"

            //Constructs an AutoRotatePagesItem
            public AutoRotatePagesWorkItem(DiskBatch theBatch, SortedList<int, List<KeyValuePair<int, VrsCorrectionData> > > pages, bool bUndoable) : base(theBatch)
            {
                // Stores the pairs of page number and VrsCorrectionData per document, the same
                // shape AutoRotatePagesAction keeps at slot 1.
                Pages = pages;
                Undoable = bUndoable;
            }

            #endregion
        }
        
        /// SwapPagesWorkItem
        public class SwapPagesWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //the Pages
            public readonly SortedList<int, List<int> > Sheets;
            //Undoable?
            public readonly bool Undoable;

            #endregion

            #region "Constructor"

            //Constructs an SwapPagesItem
            public SwapPagesWorkItem(DiskBatch theBatch, SortedList<int, List<int> > sheets, bool bUndoable) : base(theBatch)
            {
                // Sheets has the same shape as SwapSidesAction.SheetNumbers, mapping document
                // numbers to lists of numbers.
                Sheets = sheets;
                Undoable = bUndoable;
            }

            #endregion
        }
        
        /// CutPagesWorkItem
        public class CutPagesWorkItem : BatchWorkItem
        {
            #region "Public Properties"

            //the Pages
            public readonly SortedList<int, List<int> > Pages;
            //Undoable?
            public readonly bool Undoable;

            #endregion

            #region "Constructor"

            //Constructs an CutPagesItem
            public CutPagesWorkItem(DiskBatch theBatch, SortedList<int, List<int> > pages, bool bUndoable) : base(theBatch)
            {
                // Stores the document-to-page-number map and the undo flag; the page objects
                // themselves are not captured here.
                Pages = pages;
                Undoable = bUndoable;
            }

            #endregion
        }
        
        
        #endregion
    }
}
