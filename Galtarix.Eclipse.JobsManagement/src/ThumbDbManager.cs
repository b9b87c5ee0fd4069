using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.VRS.UI.Common.JobBaseManager;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Thumbnails of the open batch's pages: built from each page's output image, kept in memory
    /// and saved through the image storage as the page's thumbnail file.
    /// </summary>
    public class ThumbDbManager
    {
        private static ThumbDbManager m_instance;
        private static readonly object m_oSingletonLock = new object();

        private readonly Dictionary<string, byte[]> m_buffers = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private DiskBatch m_batch;

        public static ThumbDbManager Instance
        {
            get
            {
                lock (m_oSingletonLock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new ThumbDbManager();
                    }
                    return m_instance;
                }
            }
        }

        /// <summary>
        /// The open batch. Changing it drops the thumbnails kept for the previous one.
        /// </summary>
        public DiskBatch Batch
        {
            get { return m_batch; }
            set
            {
                lock (m_buffers)
                {
                    m_batch = value;
                    m_buffers.Clear();
                }
            }
        }

        /// <summary>
        /// Builds the thumbnail of the page from its output image again.
        /// </summary>
        public void RefreshThumbnail(DiskPage page)
        {
            string path = ThumbnailPath(page);
            if (path != null && !File.Exists(page.OutputFileName))
            {
                FetchImage(page, PageMetaData.Output);
            }
            byte[] buffer = ImageUtility.CreateThumbnailBuffer(page.OutputFileName);
            lock (m_buffers)
            {
                m_buffers[page.OutputFileName] = buffer;
            }
            if (path != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Through the image storage, so that a client's thumbnail reaches the server too.
                Storage.GetImage(StorageMode.KeepOnDisk).SavePageImage(new MemoryStream(buffer), page.OfBatch.Header.JobName,
                    page.OfBatch.BatchPath, Paths.PageFileName(page.PageSeqNumber), true, PageMetaData.Thumbnail);
            }
        }

        /// <summary>
        /// The page's thumbnail: kept in memory, else read from its file (fetched when missing), else built.
        /// </summary>
        public byte[] GetThumbnailBuffer(DiskPage page)
        {
            byte[] buffer;
            lock (m_buffers)
            {
                if (m_buffers.TryGetValue(page.OutputFileName, out buffer))
                {
                    return buffer;
                }
            }
            string path = ThumbnailPath(page);
            if (path != null && !File.Exists(path))
            {
                // A client keeps only the images it fetched: the server's thumbnail, else the output
                // image to build it from (RefreshThumbnail fetches that too).
                FetchImage(page, PageMetaData.Thumbnail);
                if (!File.Exists(path) && !File.Exists(page.OutputFileName))
                {
                    FetchImage(page, PageMetaData.Output);
                }
            }
            if (path != null && File.Exists(path))
            {
                buffer = File.ReadAllBytes(path);
                lock (m_buffers)
                {
                    m_buffers[page.OutputFileName] = buffer;
                }
                return buffer;
            }
            if (!File.Exists(page.OutputFileName))
            {
                return null;
            }
            RefreshThumbnail(page);
            return GetThumbnailBuffer(page);
        }

        /// <summary>
        /// Drops the thumbnails of pages that are no longer in the open batch.
        /// </summary>
        public void CorrectVisualRange()
        {
            DiskBatch batch = m_batch;
            if (batch == null)
            {
                return;
            }
            HashSet<string> outputFiles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DiskDocument document in batch.Documents)
            {
                foreach (DiskPage page in document.Pages)
                {
                    outputFiles.Add(page.OutputFileName);
                }
            }
            lock (m_buffers)
            {
                foreach (string file in new List<string>(m_buffers.Keys))
                {
                    if (!outputFiles.Contains(file))
                    {
                        m_buffers.Remove(file);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the thumbnails at program exit.
        /// </summary>
        public static void Exit()
        {
            lock (m_oSingletonLock)
            {
                m_instance = null;
            }
        }

        private static void FetchImage(DiskPage page, PageMetaData type)
        {
            Storage.GetImage(StorageMode.KeepOnDisk).GetPageImage(page.OfBatch.Header.JobName, page.OfBatch.BatchPath,
                Paths.PageFileName(page.PageSeqNumber), type);
        }

        private static string ThumbnailPath(DiskPage page)
        {
            if (page.OfBatch == null || page.PageSeqNumber == 0)
            {
                return null;
            }
            return Storage.GetImage(StorageMode.KeepOnDisk).GetPageImagePath(page.OfBatch.Header.JobName,
                page.OfBatch.BatchPath, Paths.PageFileName(page.PageSeqNumber), PageMetaData.Thumbnail);
        }
    }
}
