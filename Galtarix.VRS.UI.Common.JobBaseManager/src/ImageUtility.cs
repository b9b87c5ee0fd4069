/*
 * Builds thumbnails and full images through the native ifimage.dll functions or through GDI+, and
 * fronts a shared ImageDecompressor cache. Native calls share one display device context, created
 * lazily by Initialize and released by Close. Each native call path runs FreeBitmap in a finally
 * block. IFCreateThumbnailBuffer renders a file to JPEG bytes through a named memory file under
 * m_oThumbGenLock, and falls back to GDICreateThumbnailBuffer when that file comes back empty. The
 * static constructor chooses which builder CreateThumbnailBuffer points to.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using Galtarix.VRS.UI.Common.Tools.Exceptions;
using Galtarix.VRS.UI.Common.JobBaseManager.Exceptions;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	public sealed class ImageUtility
	{
		/// <summary>
		/// Takes a file name and returns an encoded thumbnail as bytes.
		/// </summary>
		public delegate byte[] CreateThumbnailBufferDelegate(string fileName);
		private static bool m_initialized;
		/// <summary>
		/// Set together with m_initialized by Initialize; Close deletes it and clears the flag.
		/// </summary>
		private static IntPtr m_hDC;

		[DllImport("gdi32.dll", EntryPoint = "CreateDC", CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		static extern IntPtr CreateDC(string driver, string device, string output, IntPtr pInitData);

		[DllImport("gdi32.dll", EntryPoint = "DeleteDC", CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		static extern bool DeleteDC(IntPtr hdc);

		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow", CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		static extern int GetDesktopWindow();

		[DllImport("user32.dll", EntryPoint = "ReleaseDC", CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
		static extern long ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("ifimage.dll", EntryPoint = "IFSaveBitmap", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern int IFSaveBitmap(IntPtr hBmp, [MarshalAs(UnmanagedType.LPStr)] string filename, int image_type, IntPtr parameters);

		[DllImport("ifimage.dll", EntryPoint = "IFFreeBitmap", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern int IFFreeBitmap();

		[DllImport("ifimage.dll", EntryPoint = "IFThreadDone", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern void IFThreadDone();

		[DllImport("ifimage.dll", EntryPoint = "IFGetLastError", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern IntPtr IFGetLastError();

		[DllImport("ifimage.dll", EntryPoint = "IFLoadBitmapPage", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern IntPtr IFLoadBitmapPage(IntPtr hdc, [MarshalAs(UnmanagedType.LPStr)] string filename, int pagenum);

		[DllImport("ifimage.dll", EntryPoint = "IFLoadThumbnail", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern IntPtr IFLoadThumbnail(IntPtr hdc, [MarshalAs(UnmanagedType.LPStr)] string filename, int pagenum, int target_width, int target_height);
		
		[DllImport("ifimage.dll", EntryPoint = "IFLoadSnippetPage", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern IntPtr IFLoadSnippetPage(IntPtr hdc, [MarshalAs(UnmanagedType.LPStr)] string filename, int x1, int y1, int x2, int y2, int pagenum);

		[DllImport("ifimage.dll", EntryPoint = "IFGetNumberOfPages", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern int IFGetNumberOfPages([MarshalAs(UnmanagedType.LPStr)] string filename);

		[DllImport("ifimage.dll", EntryPoint = "IFCreateMemoryFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern int IFCreateMemoryFile([MarshalAs(UnmanagedType.LPStr)] string filename, [MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int bufflen);

		[DllImport("ifimage.dll", EntryPoint = "IFGetMemoryFile", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		static extern int IFGetMemoryFile([MarshalAs(UnmanagedType.LPStr)] string filename, [MarshalAs(UnmanagedType.LPArray)] byte[] buffer, int bufflen, ref int filelen);

		[DllImport("ifimage.dll", EntryPoint="IFFreeMemoryFile", SetLastError=true, CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int IFFreeMemoryFile([MarshalAs(UnmanagedType.LPStr)] string filename);

		/// <summary>
		/// Passed as both target width and height to the native thumbnail loader, so results fit a
		/// 320 by 320 box.
		/// </summary>
		public static readonly int FullThumbnailSize = 320;

		#region Static Members
        /// <summary>
        /// Set by the static constructor; it is a public field, so callers can replace it.
        /// </summary>
        public static CreateThumbnailBufferDelegate CreateThumbnailBuffer;

        /// <summary>
        /// Only IFCreateThumbnailBuffer takes this lock; the other native paths run unlocked.
        /// </summary>
        private static object m_oThumbGenLock = new object();

		public static bool Initialized { get { return m_initialized; } }

		/// <summary>
		/// Method to initialze image utility
		/// </summary>
		private static void Initialize()
		{
			// Repeated calls do nothing until Close resets the flag; the next loader call then
			// creates a new display context.
			if(!m_initialized)
			{
				m_hDC = CreateDC("DISPLAY", null, null, IntPtr.Zero);
				m_initialized = true;

				FreeBitmap();
			}
		}

        public static void Close()
        {
            FreeBitmap();
            IFThreadDone();

            m_initialized = false;

            DeleteDC(m_hDC);
        }

        private static void FreeBitmap()
        {
            IFFreeBitmap();
        }

        private static string GetLastError()
        {
            return Marshal.PtrToStringAnsi(IFGetLastError());
        }


        public static Bitmap IFGetThumbnail(byte[] buffer, int size)
        {
            Initialize();
            // A new GUID per call gives each call its own memory file name.
            string memFile = ">" + Guid.NewGuid();

            try
            {
                // -1 marks failure; the exception carries the library's own error text.
                if (IFCreateMemoryFile(memFile, buffer, buffer.Length) == -1)
                    throw new ThumbnailCreateFailedException(GetLastError());

                // Loads page 1, fitted to a size by size box.
                IntPtr hBmp = IFLoadThumbnail(m_hDC, memFile, 1, size, size);
                if (hBmp == IntPtr.Zero)
                    throw new ThumbnailLoadFailedException(GetLastError());

                // FromHbitmap copies the pixels into a GDI+ Bitmap that the caller owns and must
                // dispose.
                Bitmap result = Bitmap.FromHbitmap(hBmp);
                return result;
            }
            finally
            {
                // Runs on success and on throw, so the memory file is freed either way.
                FreeBitmap();
                IFFreeMemoryFile(memFile);
            }
        }

		/// <summary>
		/// Creates a thumbnail(Returns a GDI+ bitmap).
		/// </summary>
		public static Bitmap GetThumbnail(byte[] buffer, int size)
		{
			double resizer = 0d;
            int w = 0;
            int h = 0;
            using(MemoryStream ms = new MemoryStream(buffer))
			using(Bitmap img = (Bitmap)Image.FromStream(ms))
            {
                // The longer side is scaled to size: 1000x500 at size 320 gives 0.32 and so
                // 320x160.
                resizer = (double)size / (double)Math.Max(img.Width, img.Height);
                // Each side is at least 16: 2000x50 at 320 would give a height of 8, which becomes
                // 16.
                w = (int)Math.Max((double)(img.Width) * resizer, 16);
                h = (int)Math.Max((double)(img.Height) * resizer, 16);

                // The new bitmap is independent of img, so it stays valid after img and the stream
                // are disposed.
                Bitmap bmp = new Bitmap(w, h, ThumbnailPixelFormat(img.PixelFormat));
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(img, 0, 0, bmp.Width, bmp.Height);
                }
                return bmp;
            }
		}

		/// <summary>
		/// The image's own pixel format, or 32-bit colour for an indexed format, which would make
		/// Graphics.FromImage throw.
		/// </summary>
		private static System.Drawing.Imaging.PixelFormat ThumbnailPixelFormat(System.Drawing.Imaging.PixelFormat format)
		{
			return (format & System.Drawing.Imaging.PixelFormat.Indexed) != 0 ? System.Drawing.Imaging.PixelFormat.Format32bppArgb : format;
		}

		/// <summary>
		/// Creates a thumbnail(Returns a GDI+ bitmap).
		/// </summary>
		public static Bitmap GetThumbnail(Bitmap aBitmap, int size)
		{
			// A null source gives null; the source is not disposed and stays with the caller.
			if (aBitmap == null) return null;

			double resizer = (double)size / (double)Math.Max(aBitmap.Width, aBitmap.Height);

			int w = 0;
			int h = 0;

			w = (int)Math.Max((double)(aBitmap.Width) * resizer, 16);
			h = (int)Math.Max((double)(aBitmap.Height) * resizer, 16);

            Bitmap bmp = new Bitmap(w, h, ThumbnailPixelFormat(aBitmap.PixelFormat));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(aBitmap, 0, 0, bmp.Width, bmp.Height);
            }

            return bmp;
		}

		public static byte[] IFCreateThumbnailBuffer(string fileName)
		{
            lock (m_oThumbGenLock)
            {
                Initialize();
                // The memory file is named after the source file; the lock keeps two calls from
                // using the same name at once.
                string memFile = ">" + fileName;
                int bufferLength = -1;

                try
                {
                    IntPtr hBmp = IFLoadThumbnail(m_hDC, fileName, 1, FullThumbnailSize, FullThumbnailSize);
                    if (hBmp == IntPtr.Zero)
                        throw new ThumbnailLoadFailedException(GetLastError());

                    // Save it to the memory file.
                    IFSaveBitmap(hBmp, memFile, (int)ImageTypeEnum.JPEG, IntPtr.Zero);

                    // Get the length of the file
                    int fileLen = 0;
                    // A null buffer with length 0 only asks for the size, which arrives in
                    // fileLen. The return value is kept to decide on IFThreadDone.
                    bufferLength = IFGetMemoryFile(memFile, null, 0, ref fileLen);

                    if (fileLen == 0)
                        return GDICreateThumbnailBuffer(fileName);

                    byte[] buffer = new byte[fileLen];
                    // The second call copies the JPEG bytes into a buffer of exactly the reported
                    // length.
                    IFGetMemoryFile(memFile, buffer, buffer.Length, ref fileLen);

                    return buffer;
                }
                finally
                {
                    FreeBitmap();
                    IFFreeMemoryFile(memFile);
                    // bufferLength stays -1 if anything throws before the size query, so
                    // IFThreadDone is skipped then, and also when that query returns a negative
                    // value.
                    if (bufferLength >= 0) IFThreadDone();
                }
            }
		}

		public static byte[] GDICreateThumbnailBuffer(String fileName)
		{
            // Loads through the native thumbnail loader, then encodes the bitmap as JPEG with
            // GDI+; the bitmap is disposed after the bytes are copied out.
            using (Bitmap thumbBmp = IFCreateThumbnail(fileName))
            {
            using (MemoryStream ms = new MemoryStream())
            {
                thumbBmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
			}
		}
		
		public static Bitmap IFCreateThumbnail(string fileName)
		{
			Initialize();

			try
			{
				// Same 320 by 320 native load as the buffer path, but with no memory file and no
				// lock.
				IntPtr hBmp = IFLoadThumbnail(m_hDC, fileName, 1, FullThumbnailSize, FullThumbnailSize);
				if (hBmp == IntPtr.Zero)
					throw new ThumbnailLoadFailedException(GetLastError());

				return Bitmap.FromHbitmap(hBmp);
			}
			finally
			{
				FreeBitmap();
			}
		}

        public static Image IFLoadImage(string fileName)
        {
			Initialize();

            try
            {
                // The path goes through Utilities.ToShortPathName before the native call.
                fileName = Utilities.ToShortPathName(fileName);
                // Loads the first page at full size; a failure is still reported as
                // ThumbnailLoadFailedException.
                IntPtr hBmp = IFLoadBitmapPage(m_hDC, fileName, 1);
                if (hBmp == IntPtr.Zero)
                    throw new ThumbnailLoadFailedException(GetLastError());

                return Bitmap.FromHbitmap(hBmp);
            }
            finally
            {
                FreeBitmap();
            }
        }

        /// <summary>
        /// With ready and query capacities of 500 and 200, at most 499 thumbnails stay cached and
        /// 199 requests stay pending.
        /// </summary>
        private static readonly ImageDecompressor decompressor = new ImageDecompressor(500, 200);

        public static Bitmap QueryThumbnail(byte[] buffer, string fileName, int size, bool async)
        {
            return decompressor.Query(buffer, fileName, size, async);
        }

        public static Bitmap QueryThumbnail(byte[] buffer, string fileName, int size)
        {
            // This overload always decodes on the thread pool.
            return decompressor.Query(buffer, fileName, size, true);
        }

        public static void ClearThumbnails()
        {
            if (decompressor != null) decompressor.Clear(true);
        }

        public static void DiscardThumbnail(string fileName)
        {
            if (decompressor != null) decompressor.Eject(fileName);
        }

        public static void BeginBatchProcess()
        {
            if (decompressor != null) decompressor.BeginBatchProcess();
        }

        public static void EndBatchProcess()
        {
            if (decompressor != null) decompressor.EndBatchProcess();
        }

		#endregion

        static ImageUtility()
        {
            OperatingSystem os = Environment.OSVersion;
            // Only Windows NT version 5.0 exactly uses the GDI+ encoder path; every other system
            // gets the native buffer path. Static field initializers such as decompressor have
            // already run before this body.
            if (os.Platform == PlatformID.Win32NT && os.Version.Major == 5 && os.Version.Minor == 0)
            {
                CreateThumbnailBuffer = GDICreateThumbnailBuffer;
            }
            else
            {
                CreateThumbnailBuffer = IFCreateThumbnailBuffer;
            }
        }
	}
}
