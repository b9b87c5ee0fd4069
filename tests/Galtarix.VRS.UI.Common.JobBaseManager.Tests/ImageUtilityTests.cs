/*
 * Checks ImageUtility's thumbnail and image loading against pictures drawn on the fly, with a
 * black left half and a white right half. The page test follows the viewer's path: it builds the
 * stored thumbnail buffer, queries a display-size thumbnail that the cache hands out once ready,
 * then discards it. Pixel brightness on each side of the midline shows the picture was scaled, not
 * cropped. ImageUtility keeps shared state, so each file-based test calls Close in its finally
 * block.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Galtarix.VRS.UI.Common.JobBaseManager;
using Galtarix.VRS.UI.Common.JobBaseManager.Exceptions;
using Xunit;

namespace Galtarix.VRS.UI.Common.JobBaseManager.Tests
{
    public class ImageUtilityTests
    {
        /// <summary>
        /// A scanned page: 400 by 200, black on its left half.
        /// </summary>
        private static string CreatePage()
        {
            // A random name in the temp folder keeps parallel runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tif");
            using (Bitmap page = new Bitmap(400, 200))
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                // Filling x from 0 to 199 out of 400 puts the black and white boundary at the
                // midline, so it stays at half the width in any scaled thumbnail.
                g.FillRectangle(Brushes.Black, 0, 0, 200, 200);
                page.Save(file, ImageFormat.Tiff);
            }
            return file;
        }

        [Fact]
        public void PageThumbnailIsMadeAndCached()
        {
            string file = CreatePage();
            try
            {
                // The stored thumbnail of the page, then the viewer's query for it, as DiskPage makes it.
                byte[] buffer = ImageUtility.CreateThumbnailBuffer(file);
                using (Bitmap stored = new Bitmap(new MemoryStream(buffer)))
                {
                    // The aspect ratio is kept: a 400 by 200 page gives a stored thumbnail as wide
                    // as FullThumbnailSize and half as high.
                    Assert.Equal(new Size(ImageUtility.FullThumbnailSize, ImageUtility.FullThumbnailSize / 2), stored.Size);
                }
                Bitmap thumbnail = null;
                // QueryThumbnail returns null until the thumbnail is ready. The loop asks up to
                // 100 times, 20 ms apart after the first call, so it waits about two seconds at
                // most. If the thumbnail never arrives, thumbnail.Size below fails the test.
                for (int i = 0; i < 100 && thumbnail == null; i++)
                {
                    thumbnail = ImageUtility.QueryThumbnail(buffer, file, 100);
                    Thread.Sleep(i == 0 ? 0 : 20);
                }

                // A width of 100 is requested, and the height is halved along with the page,
                // giving 100 by 50.
                Assert.Equal(new Size(100, 50), thumbnail.Size);
                // x 20 lies in the black half and x 80 in the white half.
                Assert.True(thumbnail.GetPixel(20, 25).GetBrightness() < 0.2f);
                Assert.True(thumbnail.GetPixel(80, 25).GetBrightness() > 0.8f);
                // The second query returns the same instance, so it comes from the cache.
                Assert.Same(thumbnail, ImageUtility.QueryThumbnail(buffer, file, 100));
                ImageUtility.DiscardThumbnail(file);
                // After DiscardThumbnail, a query passing false answers null.
                Assert.Null(ImageUtility.QueryThumbnail(buffer, file, 100, false));
            }
            finally
            {
                File.Delete(file);
                ImageUtility.Close();
            }
        }

        [Fact]
        public void PaletteImageGetsAThumbnail()
        {
            // A GIF loads as an 8-bit palette image.
            MemoryStream gif = new MemoryStream();
            using (Bitmap image = new Bitmap(400, 200))
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, 200, 200);
                image.Save(gif, ImageFormat.Gif);
            }

            // GetThumbnail works straight from the encoded bytes, with no file or cache involved,
            // and the caller disposes the result.
            using (Bitmap thumbnail = ImageUtility.GetThumbnail(gif.ToArray(), 100))
            {
                Assert.Equal(new Size(100, 50), thumbnail.Size);
                Assert.True(thumbnail.GetPixel(20, 25).GetBrightness() < 0.2f);
            }
        }

        [Fact]
        public void PageImageIsLoadedForTheClipboard()
        {
            string file = CreatePage();
            try
            {
                using (Image image = ImageUtility.IFLoadImage(file))
                {
                    Assert.Equal(new Size(400, 200), image.Size);
                }
                // A missing file surfaces as ThumbnailLoadFailedException, and its message names
                // the path.
                ThumbnailLoadFailedException ex = Assert.Throws<ThumbnailLoadFailedException>(() => ImageUtility.IFLoadImage(file + ".missing"));
                Assert.Contains(file + ".missing", ex.Message);
            }
            finally
            {
                File.Delete(file);
                ImageUtility.Close();
            }
        }
    }
}
