/*
 * Keeps one shared in-process clipboard that holds any content object and a copied flag, and
 * copies the first page image of that content onto the Windows clipboard. Set stores the content
 * and raises ClipboardChanged. It then finds a first page in either a list of DiskDocument or a
 * SortedList of page lists, loads that page's output file as an image and puts it on the system
 * clipboard. Get and IsCopied return the stored values, while IsCut reads the system clipboard's
 * drop-effect data instead. Callers reach the instance through GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Galtarix.VRS.UI.Common.JobBaseManager;

namespace Galtarix.Eclipse.JobsManagement
{
    public class ClipboardManager
    {
        public event EventHandler ClipboardChanged;
        private object m_content = null;
        private bool m_isCopied;
        /// <summary>
        /// Shared instance, created on the first GetInstance or CreateInstance call.
        /// </summary>
        private static ClipboardManager m_singleClipBoardManager = null;
        /// <summary>
        /// True only after Set has placed an image on the system clipboard, so clearing with null
        /// content wipes only data that Set put there.
        /// </summary>
        private bool _bIsFirstPageCopiedFromKXP = false;
        /// <summary>
        /// Goes up by one before each attempt to put an image on the system clipboard, whether or
        /// not that attempt succeeds.
        /// </summary>
        private int _clipboardChangedCount = 0;

        public bool IsFirstpageCopiedFromKXP
        {
            get { return _bIsFirstPageCopiedFromKXP; }
            set { _bIsFirstPageCopiedFromKXP = value; }
        }

        internal int ClipboardChangedCount
        {
            get { return _clipboardChangedCount; }
            set { _clipboardChangedCount = value; }
        }

        public static ClipboardManager GetInstance()
        {
            if (m_singleClipBoardManager == null)
            {
                m_singleClipBoardManager = new ClipboardManager();
            }
            return m_singleClipBoardManager;
        }

        [Obsolete("CreateInstance() is now obsoleted.")]
        public static ClipboardManager CreateInstance()
        {
            if (m_singleClipBoardManager == null)
            {
                m_singleClipBoardManager = new ClipboardManager();
            }
            return m_singleClipBoardManager;
        }

        public void Set(Object newContent, bool isCopied)
        {
            this.m_content = newContent;
            this.m_isCopied = isCopied;

            if (ClipboardChanged != null)
            {
                // Handlers run before the system clipboard is updated, so they see the new content
                // while the system clipboard still holds the old data.
                ClipboardChanged(this, EventArgs.Empty);
            }

            if (m_content == null)
            {
                if (_bIsFirstPageCopiedFromKXP == true)
                {
                    _bIsFirstPageCopiedFromKXP = false;
                    Clipboard.Clear();
                }
                return;
            }
            DiskPage pg = null;
            if (m_content is List<DiskDocument>)
            {
                // Uses the first page of the first document that has pages; if every document has
                // zero pages, pg stays null and the system clipboard is cleared.
                foreach (DiskDocument doc in ((List<DiskDocument>)m_content))
                {
                    if (doc.PageCount > 0)
                    {
                        pg = doc.Pages[0];
                        break;
                    }
                }
            }
            else if (m_content is SortedList<int, List<DiskPage>>)
            {
                // SortedList keeps its keys in order, so this takes the first page of the list
                // stored under the smallest key.
                pg = ((SortedList<int, List<DiskPage>>)m_content).Values[0][0];
            }

            // Reset before the load so the flag stays false if loading the image or setting the
            // clipboard fails.
            _bIsFirstPageCopiedFromKXP = false;
            if (pg == null)
            {
                Clipboard.Clear();
                return;
            }

            Image image=null;
            try
            {
                image = ImageUtility.IFLoadImage(pg.OutputFileName);
            }
            catch
            {
                // A load failure counts as no image, and the system clipboard is left as it was.
                image = null;
            }

            if (image != null)
            {
                try
                {
                    ClipboardChangedCount += 1;
                    // Passing true keeps the image on the clipboard after this application exits.
                    Clipboard.SetDataObject(image, true);
                    _bIsFirstPageCopiedFromKXP = true;
                }
                catch
                {
                }
            }
        }
        public Object Get()
        {
            return this.m_content;
        }
        public bool IsCopied()
        {
            return m_isCopied;
        }

        private DragDropEffects GetCurrentDragDropEffects()
        {
            // Shell copy and cut store a four-byte DragDropEffects value under this format; Move
            // (2) means cut.
            object format = Clipboard.GetData("Preferred DropEffect");
            if (format != null)
            {
                MemoryStream memoryStream = (MemoryStream)format;
                BinaryReader binaryReader = new BinaryReader(memoryStream);
                return (DragDropEffects)binaryReader.ReadInt32();
            }
            return DragDropEffects.None;            
        }

        /// <summary>
        /// Reads the system clipboard, not m_isCopied, so it reports cuts made by other
        /// applications.
        /// </summary>
        public bool IsCut()
        {
            return GetCurrentDragDropEffects() == DragDropEffects.Move;
        }

    }
}
