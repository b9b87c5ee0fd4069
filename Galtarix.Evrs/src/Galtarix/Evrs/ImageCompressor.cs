// Stand-in for the image compression engine of Galtarix.Evrs (the ImageCompressor over native PdfProcDLL): its licence
// key can't be checked here, so the engine stays unlicensed and refuses to convert. The conversion itself, an image
// into a one-page PDF (JPEG at the background quality, a 1-bit image as it is), is handed on to PDFsharp.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Galtarix.Evrs
{
    public class ImageCompressor
    {
        private bool m_bLicensed = false;

        /// <summary>
        /// Starts the engine with a licence key. This stand-in has no way to check a key, so it accepts none.
        /// </summary>
        public void Init(string licenseKey)
        {
            m_bLicensed = false;
        }

        /// <summary>
        /// Turns an image file (BMP, or any format System.Drawing reads) into a one-page PDF whose page is
        /// the image at its resolution (300 DPI where it has none).
        /// </summary>
        public byte[] ConvertImageStreamToCompressedPdfStream(byte[] imageStream, CompressionSettings settings)
        {
            if (!m_bLicensed)
                throw new InvalidOperationException("The image compression engine has no valid licence.");
            using (Bitmap oBitmap = new Bitmap(new MemoryStream(imageStream)))
            using (MemoryStream oImage = new MemoryStream())
            using (PdfDocument oDocument = new PdfDocument())
            {
                if (oBitmap.PixelFormat == PixelFormat.Format1bppIndexed)
                    oBitmap.Save(oImage, ImageFormat.Bmp);
                else
                {
                    EncoderParameters oParams = new EncoderParameters(1);
                    oParams.Param[0] = new EncoderParameter(Encoder.Quality, 15L + 15L * Math.Max(1, Math.Min(5, settings.BackgroundQuality)));
                    oBitmap.Save(oImage, Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid), oParams);
                }
                oImage.Position = 0;
                PdfPage oPage = oDocument.AddPage();
                oPage.Width = XUnit.FromPoint(oBitmap.Width * 72.0 / (oBitmap.HorizontalResolution > 0 ? oBitmap.HorizontalResolution : 300));
                oPage.Height = XUnit.FromPoint(oBitmap.Height * 72.0 / (oBitmap.VerticalResolution > 0 ? oBitmap.VerticalResolution : 300));
                using (XGraphics g = XGraphics.FromPdfPage(oPage))
                    g.DrawImage(XImage.FromStream(oImage), 0, 0, oPage.Width.Point, oPage.Height.Point);
                using (MemoryStream oPdf = new MemoryStream())
                {
                    oDocument.Save(oPdf, false);
                    return oPdf.ToArray();
                }
            }
        }
    }
}
