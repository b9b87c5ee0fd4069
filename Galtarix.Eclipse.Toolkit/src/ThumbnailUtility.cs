/*
 * Loads pages and thumbnails of image files through a native imaging library, and writes a Bitmap
 * out in several file formats. Every loading call first runs Initialize, which creates a display
 * device context once, keeps it in static state and passes it to each native load. Close releases
 * that context and clears the flag, so a later call creates a new one. Each load turns the
 * returned bitmap handle into a managed Bitmap and then, whether it succeeded or failed, asks the
 * library to free its bitmap. A zero handle becomes a ToolkitException carrying the library's own
 * error text, and the save methods write next to the given path under a new extension and return
 * the path they wrote.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;


namespace Galtarix.Eclipse.Toolkit
{
    public sealed class ThumbnailUtility
    {
        [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateDC")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern IntPtr CreateDC(string driver, string device, string output, IntPtr pInitData);

        [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteDC")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern bool DeleteDC(IntPtr hdc);

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetDesktopWindow")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int GetDesktopWindow();

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReleaseDC")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern long ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFSaveBitmap")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int IFSaveBitmap(IntPtr hBmp, string filename, int image_type, IntPtr parameters);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFFreeBitmap")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int IFFreeBitmap();

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFThreadDone")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern void IFThreadDone();

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFGetLastError")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern IntPtr IFGetLastError();

        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DestroyIcon")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFLoadBitmapPage")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern IntPtr IFLoadBitmapPage(IntPtr hdc, string filename, int pagenum);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFLoadThumbnail")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern IntPtr IFLoadThumbnail(IntPtr hdc, string filename, int pagenum, int target_width, int target_height);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFLoadSnippetPage")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern IntPtr IFLoadSnippetPage(IntPtr hdc, string filename, int x1, int y1, int x2, int y2, int pagenum);

        [DllImport("ifimage.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "IFGetNumberOfPages")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int IFGetNumberOfPages(string filename);

        /// <summary>
        /// Display device context shared by the thumbnail and page loads; it is only valid while
        /// m_initialized is true.
        /// </summary>
        private static IntPtr m_hDC;
        private static bool m_initialized = false;

        public static bool Initialized
        {
            get
            {
                return m_initialized;
            }
        }

        /// <summary>
        /// Creates the display DC on first use or after Close, then frees any bitmap the library
        /// still holds; later calls do nothing until Close resets the flag.
        /// </summary>
        private static void Initialize()
        {
            if (!m_initialized)
            {
                m_hDC = CreateDC("DISPLAY", null, null, IntPtr.Zero);
                m_initialized = true;
                FreeBitmap();
            }
        }

        /// <summary>
        /// Undoes Initialize: frees the library's bitmap, signals IFThreadDone, clears the flag and
        /// deletes the shared DC, so the next load starts fresh.
        /// </summary>
        public static void Close()
        {
            FreeBitmap();
            IFThreadDone();
            m_initialized = false;
            DeleteDC(m_hDC);
        }

        /// <summary>
        /// Initializes only so the library is ready; the count comes straight from the native call,
        /// and the DC is not passed.
        /// </summary>
        public static int GetPageCount(string filename)
        {
            Initialize();
            return IFGetNumberOfPages(filename);
        }

        public static Bitmap GetThumbnail(string filename, int page, int width, int height)
        {
            Initialize();
            IntPtr ptrBmp;
            Bitmap bmp;
            try
            {
                // The page number, width and height go to the native call unchanged, with no range
                // checks here.
                ptrBmp = IFLoadThumbnail(m_hDC, filename, page, width, height);
                if (ptrBmp != IntPtr.Zero)
                {
                    // Image.FromHbitmap builds a GDI+ Bitmap from the handle before the finally
                    // block has the library free its bitmap.
                    bmp = Image.FromHbitmap(ptrBmp);
                }
                else
                {
                    // A zero handle means the load failed; the reason is read from the library as
                    // an ANSI string before FreeBitmap runs.
                    string strErr = GetLastError();
                    throw new ToolkitException(null, null, Resources.IFLoadThumbnailException, strErr);
                }
            }
            finally
            {
                // Runs on success and on the thrown error alike, so the library is asked to free
                // its bitmap either way.
                FreeBitmap();
            }
            return bmp;
        }

        /// <summary>
        /// Follows the same path as GetThumbnail, but passes no target size and uses its own error
        /// message.
        /// </summary>
        public static Bitmap GetBitmapPage(string filename, int page)
        {
            Initialize();
            IntPtr ptrBmp;
            Bitmap bmp;
            try
            {
                ptrBmp = IFLoadBitmapPage(m_hDC, filename, page);
                if (ptrBmp != IntPtr.Zero)
                {
                    bmp = Image.FromHbitmap(ptrBmp);
                }
                else
                {
                    string strErr = GetLastError();
                    throw new ToolkitException(null, null, Resources.IFLoadBitmapPageException, strErr);
                }
            }
            finally
            {
                FreeBitmap();
            }
            return bmp;
        }

        public static string SaveThumbnailAsJpeg(Bitmap bmp, string bmpFilename)
        {
            // Path.ChangeExtension swaps or appends the extension, so "scan.bmp" and "scan" both
            // become "scan.jpg"; an existing file of that name is overwritten.
            string jpgFilename = Path.ChangeExtension(bmpFilename, "jpg");
            bmp.Save(jpgFilename, ImageFormat.Jpeg);
            return jpgFilename;
        }

        public static string SaveThumbnailAsGif(Bitmap bmp, string bmpFilename)
        {
            string gifFilename = Path.ChangeExtension(bmpFilename, "gif");
            bmp.Save(gifFilename, ImageFormat.Gif);
            return gifFilename;
        }

        public static string SaveThumbnailAsEmf(Bitmap bmp, string bmpFilename)
        {
            string emfFilename = Path.ChangeExtension(bmpFilename, "emf");
            // The screen's Graphics supplies a reference DC for the metafile; its HDC must be
            // released before that Graphics is disposed, which is why the finally sits inside the
            // using.
            using (Graphics refGraphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                IntPtr refHdc = refGraphics.GetHdc();
                try
                {
                    // The frame is the bitmap's size in pixels and EmfOnly records plain EMF. The
                    // Graphics is disposed before the Metafile, so recording ends before the file
                    // is closed.
                    using (Metafile mf = new Metafile(emfFilename, refHdc, new Rectangle(0, 0, bmp.Width, bmp.Height), MetafileFrameUnit.Pixel, EmfType.EmfOnly))
                    using (Graphics g = Graphics.FromImage(mf))
                    {
                        // Passing the width and height draws at pixel size instead of scaling by
                        // the bitmap's resolution.
                        g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                    }
                }
                finally
                {
                    refGraphics.ReleaseHdc(refHdc);
                }
            }
            return emfFilename;
        }

        public static string SaveThumbnailAsExif(Bitmap bmp, string bmpFilename)
        {
            string exifFilename = Path.ChangeExtension(bmpFilename, "exif");
            // No Exif encoder exists (the save would write PNG data); an Exif file is a JPEG file.
            bmp.Save(exifFilename, ImageFormat.Jpeg);
            return exifFilename;
        }

        public static string SaveThumbnailAsIcon(Bitmap bmp, string bmpFilename)
        {
            string icoFilename = Path.ChangeExtension(bmpFilename, "ico");
            // GetHicon makes a GDI icon that Icon.FromHandle does not own, so DestroyIcon in the
            // finally frees it even if writing the file fails.
            IntPtr hIcon = bmp.GetHicon();
            try
            {
                using (Icon icon = Icon.FromHandle(hIcon))
                using (FileStream fs = new FileStream(icoFilename, FileMode.Create))
                {
                    icon.Save(fs);
                }
            }
            finally
            {
                DestroyIcon(hIcon);
            }
            return icoFilename;
        }

        public static string SaveThumbnailAsPng(Bitmap bmp, string bmpFilename)
        {
            string pngFilename = Path.ChangeExtension(bmpFilename, "png");
            bmp.Save(pngFilename, ImageFormat.Png);
            return pngFilename;
        }

        public static string SaveThumbnailAsTiff(Bitmap bmp, string bmpFilename)
        {
            string tifFilename = Path.ChangeExtension(bmpFilename, "tif");
            bmp.Save(tifFilename, ImageFormat.Tiff);
            return tifFilename;
        }

        public static string SaveThumbnailAsWmf(Bitmap bmp, string bmpFilename)
        {
            string wmfFilename = Path.ChangeExtension(bmpFilename, "wmf");
            // No WMF encoder exists, so the metafile is written here: a placeable header (its
            // checksum the XOR of its first ten words), the metafile header, the window origin
            // and extent, and one StretchDIB record (SRCCOPY) that holds the bitmap as a 24-bit
            // BMP (its rows whole words) less its 14-byte file header, then the end record.
            byte[] dib;
            // Drawing into a new 24-bit bitmap flattens alpha and other pixel formats, so the DIB
            // copied below is always 24-bit.
            using (Bitmap rgb = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb))
            using (Graphics g = Graphics.FromImage(rgb))
            using (MemoryStream stream = new MemoryStream())
            {
                g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                rgb.Save(stream, ImageFormat.Bmp);
                // dib holds the whole BMP file; its first 14 bytes are the file header, which is
                // skipped when writing.
                dib = stream.ToArray();
            }
            // Record size in 16-bit words is 14 words of StretchDIB fields plus the DIB. For a 2x2
            // bitmap each row pads to 8 bytes, making the BMP 54 + 16 = 70 bytes and the DIB 56
            // bytes, or 28 words, so recordWords is 42.
            int recordWords = 14 + (dib.Length - 14) / 2;
            // Metafile size in words, not counting the 11-word placeable header: the 9-word
            // header, two 5-word window records, the StretchDIB record and the 3-word end record.
            // In the 2x2 case that is 9 + 5 + 5 + 42 + 3 = 64.
            int totalWords = 9 + 5 + 5 + recordWords + 3;
            // 32-bit sizes are split into low and high words. The checksum slot at index 10 starts
            // at zero so the loop below can fill it.
            int[] words = { 0xCDD7, 0x9AC6, 0, 0, 0, bmp.Width, bmp.Height, 96, 0, 0, 0,
                            1, 9, 0x300, totalWords & 0xFFFF, totalWords >> 16, 0, recordWords & 0xFFFF, recordWords >> 16, 0,
                            5, 0, 0x20B, 0, 0, 5, 0, 0x20C, bmp.Height, bmp.Width,
                            recordWords & 0xFFFF, recordWords >> 16, 0xF43, 0x20, 0xCC, 0, bmp.Height, bmp.Width, 0, 0, bmp.Height, bmp.Width, 0, 0 };
            for (int i = 0; i < 10; i++)
            {
                words[10] ^= words[i];
            }
            using (BinaryWriter writer = new BinaryWriter(File.Create(wmfFilename)))
            {
                foreach (int word in words)
                {
                    // Each value is written little-endian as a 16-bit short that keeps only its
                    // low 16 bits, so 0xCDD7 goes out as its two bytes unchanged.
                    writer.Write((short)word);
                }
                // Appends the DIB header and pixel rows, leaving out the BMP file header.
                writer.Write(dib, 14, dib.Length - 14);
                // This is the end record: the int 3 writes its size as two words (3, 0), followed
                // by the zero function word.
                writer.Write(3);
                writer.Write((short)0);
            }
            return wmfFilename;
        }

        public static string SaveThumbnailAsBmp(Bitmap bmp, string bmpFilename)
        {
            string bmpOutputFilename = Path.ChangeExtension(bmpFilename, "bmp");
            bmp.Save(bmpOutputFilename, ImageFormat.Bmp);
            return bmpOutputFilename;
        }

        /// <summary>
        /// Asks the native library to free its current bitmap; it takes no handle, and no caller
        /// here checks its result.
        /// </summary>
        private static int FreeBitmap()
        {
            return IFFreeBitmap();
        }

        private static string GetLastError()
        {
            return Marshal.PtrToStringAnsi(IFGetLastError());
        }
    }
}
