/*
 * Holds the tuning values for one compression run behind the COM-visible settings interface. Each
 * property reads and writes one private field that starts at its default, so a new instance
 * carries every default until a caller overrides it.
 */
namespace Galtarix.PDFCompression
{
    public class PDFCompressionSettings : IPDFCompressionSettings
    {
        private bool m_bPictureDetection = false;
        public bool PictureDetection { get { return m_bPictureDetection; } set { m_bPictureDetection = value; } }
        /// <summary>
        /// The three [1, 5] settings, PictureQuality, BackgroundQuality and Sensitivity, all start
        /// at 3, the middle of that range. Their setters store whatever value they are given and do
        /// not clamp it to [1, 5].
        /// </summary>
        private int m_nPictureQuality = 3;
        public int PictureQuality { get { return m_nPictureQuality; } set { m_nPictureQuality = value; } }
        private int m_nBackgroundQuality = 3;
        public int BackgroundQuality { get { return m_nBackgroundQuality; } set { m_nBackgroundQuality = value; } }
        private int m_nSensitivity = 3;
        public int Sensitivity { get { return m_nSensitivity; } set { m_nSensitivity = value; } }
        private bool m_bWhiteBalance = true;
        public bool WhiteBalance { get { return m_bWhiteBalance; } set { m_bWhiteBalance = value; } }
        /// <summary>
        /// The symbol match threshold starts at 0.82. The match weight starts at 1.
        /// </summary>
        private double m_dJbig2Quality = 0.82;
        public double Jbig2Quality { get { return m_dJbig2Quality; } set { m_dJbig2Quality = value; } }
        private double m_dJbig2Weight = 1;
        public double Jbig2Weight { get { return m_dJbig2Weight; } set { m_dJbig2Weight = value; } }
        private bool m_bUseJbig2 = true;
        public bool UseJbig2 { get { return m_bUseJbig2; } set { m_bUseJbig2 = value; } }
        private bool m_bUseJp2ForLr = true;
        public bool UseJp2ForLr { get { return m_bUseJp2ForLr; } set { m_bUseJp2ForLr = value; } }
        private bool m_bUseJp2ForPictures = true;
        public bool UseJp2ForPictures { get { return m_bUseJp2ForPictures; } set { m_bUseJp2ForPictures = value; } }
        private bool m_bTextUnderImage = true;
        public bool TextUnderImage { get { return m_bTextUnderImage; } set { m_bTextUnderImage = value; } }
        /// <summary>
        /// All three intermediate-save flags start false. The folder path starts as an empty
        /// string, so a caller who turns on any of those flags must also set the path.
        /// </summary>
        private bool m_bSaveOriginalPages = false;
        public bool SaveOriginalPages { get { return m_bSaveOriginalPages; } set { m_bSaveOriginalPages = value; } }
        private bool m_bSaveCompositeImages = false;
        public bool SaveCompositeImages { get { return m_bSaveCompositeImages; } set { m_bSaveCompositeImages = value; } }
        private bool m_bSaveCompressedPages = false;
        public bool SaveCompressedPages { get { return m_bSaveCompressedPages; } set { m_bSaveCompressedPages = value; } }
        private string m_strIntermediateDataFolderPath = "";
        public string IntermediateDataFolderPath { get { return m_strIntermediateDataFolderPath; } set { m_strIntermediateDataFolderPath = value; } }
        /// <summary>
        /// By the interface's contract, a request for 14000 x 7000 pixels would be cut to 7000 x
        /// 3500, because the larger side may be at most this value.
        /// </summary>
        private int m_nMaxCompositeImageSize = 7000;
        public int MaxCompositeImageSize { get { return m_nMaxCompositeImageSize; } set { m_nMaxCompositeImageSize = value; } }
        private int m_nMaxDPI = 600;
        public int MaxDPI { get { return m_nMaxDPI; } set { m_nMaxDPI = value; } }
    }
}
