using System;
using System.Runtime.InteropServices;

namespace Galtarix.PDFCompression
{
    /// <summary>
    /// Dual COM interface exposed to scripting and native callers; the GUID identifies it to COM,
    /// so changing it or reordering members breaks clients already built against it.
    /// </summary>
    [Guid("7D1328AC-65BF-475E-B00C-5BCE6FE0DDA4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IPDFCompressionSettings
    {
        /// <summary>
        /// Determines whether or not we are using picture detection when doing the compression.
        /// In general this should be set to false.
        /// The traditional PDF viewers must use as much color information to blend things and when you take a photo of a black page
        /// it will look grey when we break it up into pictures and black white.
        /// </summary>
        bool PictureDetection { get; set; }
        /// <summary>
        /// Determines the compression of JP2 for better quality (lower compression)
        /// Valid values [1, 5]
        /// </summary>
        int PictureQuality { get; set; }
        /// <summary>
        /// Determines the compression of JP2 for better quality (lower compression)
        /// Valid values [1, 5]
        /// </summary>
        int BackgroundQuality { get; set; }
        /// <summary>
        /// Determines level of detection of dots and noise.   The higher the number, the more dot**specks** you will detect but also the more real text you will throw away.  
        /// In general, the higher the number, the larger the picture file that is put out.  1 is almost no speck detection and 5 is lots.
        /// Valid values [1, 5]
        /// </summary>
        int Sensitivity { get; set; }
        /// <summary>
        /// Determines whether or not white background is forced to be more white on bitonal images.
        /// If images have dirty white backgrounds then it is good to turn this on (set to true).
        /// In general this should be set to true.
        /// </summary>
        bool WhiteBalance { get; set; }
        /// <summary>
        /// Determines the JBIG2 symbol match threshold.  
        /// SmartCopy actually uses 2 threshold - one on the page and one when merging pages.  
        /// When running SmartCopy in the PDF processor, it is running the equiv of a 0.76428.  
        /// The concern with this threshold is that it is a tradeoff between size and quality.  
        /// As the number gets lower, more Letter matching will occur on different pages.  
        /// The number 0.82 is very popular because it does a lot of compression without having to think about upsampling.  
        /// </summary>
        double Jbig2Quality { get; set; }
        /// <summary>
        /// When running SmartCopy, we can use a number to say how often this page is referenced (used).  
        /// The number is upped by **1 exactly** when SmartCopy finds it again.  
        /// Examples of these words are - CHECK, DRAFT, PAY, etc…
        /// </summary>
        double Jbig2Weight { get; set; }
        /// <summary>
        /// Determines whether or not JBIG2 compression is used.
        /// In general this should be set to true.
        /// </summary>
        bool UseJbig2 { get; set; }
        /// <summary>
        /// Determines whether or not long runs of rectangles will be forced into consecutive JP2 images.
        /// In general this should be set to true.
        /// </summary>
        bool UseJp2ForLr { get; set; }
        /// <summary>
        /// Determines whether or not we use the more powerful JP2 when in image_detection mode.
        /// In general this should be set to true.
        /// </summary>
        bool UseJp2ForPictures { get; set; }
        /// <summary>
        /// Determines whether or not we do a transparent layer for 2-tone compression.
        /// In general this should be set to true.
        /// </summary>
        bool TextUnderImage { get; set; }
        /// <summary>
        /// Determines whether or not the original pages will be saved to the IntermediateDataFolderPath before compression.
        /// If true, then IntermediateDataFolderPath must be set to a valid folder path.
        /// </summary>
        bool SaveOriginalPages { get; set; }
        /// <summary>
        /// Determines whether or not the intermediate composite images will be saved to the IntermediateDataFolderPath.
        /// If true, then IntermediateDataFolderPath must be set to a valid folder path.
        /// </summary>
        bool SaveCompositeImages { get; set; }
        /// <summary>
        /// Determines whether or not the compressed pages will be saved to the IntermediateDataFolderPath before we stuff them back into the Acrobat PDF.
        /// If true, then IntermediateDataFolderPath must be set to a valid folder path.
        /// </summary>
        bool SaveCompressedPages { get; set; }
        /// <summary>
        /// The path of the folder to which we will save the intermediate images like the composite images and original bitmap page images.
        /// </summary>
        string IntermediateDataFolderPath { get; set; }
        /// <summary>
        /// The max size of the larger of width and height of the composite image.
        /// For example, if an image was square and was 4000 pixels tall and 4000 pixels wide, the max dimension is 4000 (larger of the 2 dimensions).
        /// If we receive a requested width and height that are each smaller than MaxCompositeImageSize, then we use the requested width and height too it.
        /// If the larger value of the requested width and height is larger than MaxCompositeImageSize, then we downsample so that the larger dimension is at max the value.
        /// </summary>
        int MaxCompositeImageSize { get; set; }
        /// <summary>
        /// The maximum resolution of the composite image that we generate while processing the PDF.
        /// God, it better not get bigger than 600!
        /// </summary>
        int MaxDPI { get; set; }
    }
}
