using System;

namespace EvvoNor.IPDFCompressionRemoteObject
{
    /// <summary>
    /// Passed by value to the compression process, so every field must stay serializable and both
    /// sides must share this assembly version.
    /// </summary>
    [Serializable()]
    public class PDFCompressionRemoteSettings
    {
        /// <summary>
        /// A parameterless constructor is kept so the type can be created before its properties are
        /// set; all values start at their type defaults.
        /// </summary>
        public PDFCompressionRemoteSettings()
        {
          
        }

        /// <summary>
        /// PictureDetection
        /// </summary>
        public bool PictureDetection { get; set; }

        /// <summary>
        /// PictureQuality
        /// </summary>
        public Int32 PictureQuality { get; set; }

        /// <summary>
        /// BackgroundQuality
        /// </summary>
        public Int32 BackgroundQuality { get; set; }

        /// <summary>
        /// Sensitivity
        /// </summary>
        public Int32 Sensitivity { get; set; }

        /// <summary>
        /// WhiteBalance
        /// </summary>
        public bool WhiteBalance { get; set; }

        /// <summary>
        /// JBIG2Quality
        /// </summary>
        public Double Jbig2Quality { get; set; }

        /// <summary>
        /// JBIG2Weight
        /// </summary>
        public Double Jbig2Weight { get; set; }

        /// <summary>
        /// UseJBIG2
        /// </summary>
        public bool UseJbig2 { get; set; }

        /// <summary>
        /// UseJP2ForLR
        /// </summary>
        public bool UseJp2ForLr { get; set; }

        /// <summary>
        /// UseJP2ForPictures
        /// </summary>
        public bool UseJp2ForPictures { get; set; }

        /// <summary>
        /// TextUnderImage
        /// </summary>
        public bool TextUnderImage { get; set; }

        /// <summary>
        /// Save Original Pages
        /// </summary>
        public bool SaveOriginalPages { get; set; }

        /// <summary>
        /// Save Composite Images
        /// </summary>
        public bool SaveCompositeImages { get; set; }

        /// <summary>
        /// Save Compressed Pages
        /// </summary>
        public bool SaveCompressedPages { get; set; }
        /// <summary>
        /// IntermediateDataFolderPath
        /// </summary>
        public String IntermediateDataFolderPath { get; set; }
    }
}
