/*
 * Maps compression settings field by field between the remote settings type and the compressor's
 * IPDFCompressionSettings, in both directions. It also appends one PDF file onto another with the
 * Datalogics PDF library. The two Convert overloads copy the same fifteen properties. A setting
 * added to one type must be added to both mappings, or it stays at its default on the other side.
 * AppendPDF either copies the source to a missing destination, or inserts the source's pages into
 * the existing destination and saves it.
 */
using System;
using System.IO;

using Datalogics.PDFL;

using EvvoNor.IPDFCompressionRemoteObject;
using Galtarix.PDFCompression;

namespace EvvoNor.PDFCompressionRemoteObject
{
    public class Utilities
    {
        /// <summary>
        /// Builds a new PDFCompressionSettings from the remote settings. A null argument throws
        /// NullReferenceException on the first property read, and PDFRemoteObject.CompressPDF
        /// reports that as a failure.
        /// </summary>
        public static IPDFCompressionSettings Convert(PDFCompressionRemoteSettings pdfCompressionRemoteSettings)
        {
            PDFCompressionRemoteSettings oPDFCompressionRemoteSettings = pdfCompressionRemoteSettings;

            return new PDFCompressionSettings
            {
                BackgroundQuality = oPDFCompressionRemoteSettings.BackgroundQuality,
                IntermediateDataFolderPath = oPDFCompressionRemoteSettings.IntermediateDataFolderPath,
                Jbig2Quality = oPDFCompressionRemoteSettings.Jbig2Quality,
                Jbig2Weight = oPDFCompressionRemoteSettings.Jbig2Weight,
                PictureDetection = oPDFCompressionRemoteSettings.PictureDetection,
                PictureQuality = oPDFCompressionRemoteSettings.PictureQuality,
                SaveCompositeImages = oPDFCompressionRemoteSettings.SaveCompositeImages,
                SaveCompressedPages = oPDFCompressionRemoteSettings.SaveCompressedPages,
                SaveOriginalPages = oPDFCompressionRemoteSettings.SaveOriginalPages,
                Sensitivity = oPDFCompressionRemoteSettings.Sensitivity,
                TextUnderImage = oPDFCompressionRemoteSettings.TextUnderImage,
                UseJbig2 = oPDFCompressionRemoteSettings.UseJbig2,
                UseJp2ForLr = oPDFCompressionRemoteSettings.UseJp2ForLr,
                UseJp2ForPictures = oPDFCompressionRemoteSettings.UseJp2ForPictures,
                WhiteBalance = oPDFCompressionRemoteSettings.WhiteBalance
            };
        }

        /// <summary>
        /// Reverse of the other overload: it produces a remote settings object from the
        /// compressor's settings so the result can be returned to the caller.
        /// </summary>
        public static PDFCompressionRemoteSettings Convert(IPDFCompressionSettings pdfCompressionSettings)
        {
            IPDFCompressionSettings oPDFCompressionSettings = pdfCompressionSettings;

            return new PDFCompressionRemoteSettings
            {
                BackgroundQuality = oPDFCompressionSettings.BackgroundQuality,
                IntermediateDataFolderPath = oPDFCompressionSettings.IntermediateDataFolderPath,
                Jbig2Quality = oPDFCompressionSettings.Jbig2Quality,
                Jbig2Weight = oPDFCompressionSettings.Jbig2Weight,
                PictureDetection = oPDFCompressionSettings.PictureDetection,
                PictureQuality = oPDFCompressionSettings.PictureQuality,
                SaveCompositeImages = oPDFCompressionSettings.SaveCompositeImages,
                SaveCompressedPages = oPDFCompressionSettings.SaveCompressedPages,
                SaveOriginalPages = oPDFCompressionSettings.SaveOriginalPages,
                Sensitivity = oPDFCompressionSettings.Sensitivity,
                TextUnderImage = oPDFCompressionSettings.TextUnderImage,
                UseJbig2 = oPDFCompressionSettings.UseJbig2,
                UseJp2ForLr = oPDFCompressionSettings.UseJp2ForLr,
                UseJp2ForPictures = oPDFCompressionSettings.UseJp2ForPictures,
                WhiteBalance = oPDFCompressionSettings.WhiteBalance
            };
        }

        public static int AppendPDF(string strSourcePDFPath, string strDestPDFPath)
        {
            int iAppendedPageCount = 0;

            // The Library is created before the destination check and disposed last, so both
            // Document objects live entirely within its lifetime.
            using (Library lib = new Library())
            {
                string tempDestPath = strSourcePDFPath;
                // When the destination does not exist yet, the source is copied there unchanged
                // and 0 is returned, not the source page count.
                if (!File.Exists(strDestPDFPath))
                {
                    File.Copy(strSourcePDFPath, strDestPDFPath);
                    return iAppendedPageCount;
                }

                using (Document sourcePDFDoc = new Document(tempDestPath))
                {
                    tempDestPath = strDestPDFPath;
                    using (Document destPDFDoc = new Document(tempDestPath))
                    {
                        // The source's pages go into the destination document with all insert
                        // flags. The source document stays open until after the destination is
                        // saved.
                        destPDFDoc.InsertPages(-2, sourcePDFDoc, 0, -3, PageInsertFlags.All);
                        // This reads the source document's page count, so the return value is how
                        // many pages were appended, not the destination's new total.
                        iAppendedPageCount = sourcePDFDoc.NumPages;
                        // A full save with linearization rewrites the whole destination document
                        // rather than appending an incremental update.
                        destPDFDoc.Save(SaveFlags.Full | SaveFlags.Linearized);
                    }
                }
            }

            return iAppendedPageCount;
        }
    }
}
