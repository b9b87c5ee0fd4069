using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.IOCR
{
    /// <summary>
    /// Used to set the document properties in the OCREngineBase class or OCRProcessWrapper
    /// </summary>
    [Serializable]
    public class DocumentProperties : ICloneable
    {
        //As property may be obsolete someday ago
#pragma warning disable 0612, 0618

        public DocumentProperties()
        {
            // Starts with an empty list rather than null, so callers can add languages without a
            // null check.
            languages = new List<OCRLanguage>();
            // Normal is the print type unless a caller sets another one.
            printtype = PrintTypeEnum.Normal;
            // Starts with an empty list, so no page is kept as an image unless its number is
            // added.
            keepAsImagePages = new List<int>();
        }

        /// <summary>
        /// Set or return the JPEG quality
        /// </summary>
        public int JpegQualityForExportPDF
        {
            // Defaults to 70. The value is stored as given, with no range check.
            get { return m_JpegQualityForExportPDF; }
            set { m_JpegQualityForExportPDF = value; }
        }

        /// <summary>
        /// Set or return the ImageOverText
        /// </summary>
        public bool ImageOverText
        {
            get { return m_bImageOverText; }
            set { m_bImageOverText = value; }
        }

        /// <summary>
        /// Set or return the fast mode
        /// </summary>
        public bool FastMode
        {
            get { return m_FastMode; }
            set { m_FastMode = value; }
        }

        /// <summary>
        /// Set or return the languages
        /// </summary>
        public List<OCRLanguage> Languages
        {
            // The setter stores the given list itself, and null is accepted, so a later reader
            // must handle a null list.
            get { return languages; }
            set { languages = value; }
        }

        /// <summary>
        /// Set or return the FRE print type
        /// </summary>
        public PrintTypeEnum PrintType
        {
            get { return printtype; }
            set { printtype = value; }
        }

        /// <summary>
        /// Set or return the pages number of  which should be kept as image 
        /// </summary>
        public List<int> KeepAsImagePages
        {
            // The setter stores the given list itself, without copying it.
            get { return keepAsImagePages; }
            set { keepAsImagePages = value; }
        }

        /// <summary>
        /// Set or return the maximize performance option
        /// </summary>
        public bool MaximizePerformance
        {
            get { return m_bMaximizePerformance; }
            set { m_bMaximizePerformance = value; }
        }

        /// <summary>
        /// Set or return the auto-detection of the OCR content
        /// </summary>
        public bool OCRAutoDetect
        {
            // Defaults to true, so auto-detection is on for a new instance.
            get { return m_OCRAutoDetect; }
            set { m_OCRAutoDetect = value; }
        }

        /// <summary>
        /// Set or return the type of OCR content: OCR / MICR / Barcodes
        /// </summary>
        public OCRContentType OCRContent
        {
            get { return m_OCRContentType; }
            set { m_OCRContentType = value; }
        }

        /// <summary>
        /// Indicates whether ICR is turned on or off.
        /// </summary>
        public bool ICR
        {
            get { return m_ICR; }
            set { m_ICR = value; }
        }

        /// <summary>
        /// Set or get the number of cells within a cell-based field.
        /// </summary>
        public int ICRCellCount
        {
            // Defaults to 1. The value is stored as given, so zero or negative counts are not
            // rejected here.
            get { return m_ICRCellCount; }
            set { m_ICRCellCount = value; }
        }

        /// <summary>
        /// Enumerated ICR parameter field separator type values.
        /// </summary>
        public FieldMarkingType ICRFieldMarkingTypeEnum 
        {
            get { return m_ICRFieldMarkingTypeEnum; }
            set { m_ICRFieldMarkingTypeEnum = value; }
        }

        /// <summary>
        /// Enables or disables E13B MICR recognition.
        /// </summary>
        public bool MICR_E13B
        {
            get { return m_MICR_E13B; }
            set { m_MICR_E13B = value; }
        }

        /// <summary>
        /// Enables or disables CMC7 MICR recognition.
        /// </summary>
        public bool MICR_CMC7
        {
            get { return m_MICR_CMC7; }
            set { m_MICR_CMC7 = value; }
        }

        /// <summary>
        /// Gets or sets a threshold coefficient used to determine 
        /// the probability that the data characters are correctly recognized. 
        /// </summary>
        public int IndexFieldThresholdSetting
        {
            // Defaults to 75. The value is stored as given, with no range check.
            get { return m_IndexFieldThresholdSetting; }
            set { m_IndexFieldThresholdSetting = value; }
        }

        /// <summary>
        /// Used to identify Zonal OCR on recognition 
        /// </summary>
        public bool DoingZonalOCR
        {
            get { return m_bDoingZonalOCR; }
            set { m_bDoingZonalOCR = value; }
        }

        /// <summary>
        /// Gets/sets - whether to correct skew by Black Squares analysis even if they are vertical in the image
        /// </summary>
        public bool CorrectSkewByBlackSquaresVertically
        {
            // Defaults to true.
            get { return m_bCorrectSkewByBlackSquaresVertically; }
            set { m_bCorrectSkewByBlackSquaresVertically = value; }
        }

        /// <summary>
        /// PDF compliance level
        /// PDF/A-1a is a default value as the most compatible PDF/A mode
        /// </summary>
        public ComplianceModeEnum Compliance
        {
            // Defaults to PCM_Pdfa_1a.
            get { return m_Compliance; }
            set { m_Compliance = value; }
        }

        /// <summary>
        /// Gets/sets PDF version used to export
        /// </summary>
        public PDFVersion Version
        {
            // Defaults to PDFVN_Auto. That member has the same numeric value, 15, as PDFVN_1_5, so
            // the two cannot be told apart once stored.
            get { return m_Version; }
            set { m_Version = value; }
        }

        /// <summary>
        /// Gets/sets a PDF picture format to convert Black/White colored images
        /// </summary>
        public BwPictureFormatsEnum BwPictureFormat
        {
            // Each of the three picture formats defaults to its Auto member.
            get { return m_BwPictureFormat; }
            set { m_BwPictureFormat = value; }
        }

        /// <summary>
        /// Gets/sets a PDF picture format to convert Gray colored pages
        /// </summary>
        public GrayPictureFormatsEnum GrayPictureFormat
        {
            get { return m_GrayPictureFormat; }
            set { m_GrayPictureFormat = value; }
        }

        /// <summary>
        /// Gets/sets a PDF picture format to convert Color colored images
        /// </summary>
        public ColorPictureFormatsEnum ColorPictureFormat
        {
            get { return m_ColorPictureFormat; }
            set { m_ColorPictureFormat = value; }
        }

        /// <summary>
        /// Returns a copy of the DocumentProperties object
        /// </summary>
        public object Clone()
        {
            // Builds a new instance through the constructor, so every field starts at its declared
            // default before the copied values are assigned.
            DocumentProperties docProps = new DocumentProperties();

            docProps.JpegQualityForExportPDF = JpegQualityForExportPDF;
            // The Languages list is assigned by reference, so the copy and the source share one
            // list; adding a language to either one shows in both.
            docProps.Languages = Languages;
            docProps.Compliance = Compliance;
            docProps.BwPictureFormat = BwPictureFormat;
            docProps.GrayPictureFormat = GrayPictureFormat;
            docProps.ColorPictureFormat = ColorPictureFormat;
            docProps.PrintType = PrintType;
            // KeepAsImagePages is also shared by reference with the source instance.
            docProps.KeepAsImagePages = KeepAsImagePages;
            docProps.FastMode = FastMode;
            docProps.ImageOverText = ImageOverText;
            docProps.MaximizePerformance = MaximizePerformance;
            docProps.ICR = ICR;
            docProps.ICRCellCount = ICRCellCount;
            docProps.ICRFieldMarkingTypeEnum = ICRFieldMarkingTypeEnum;
            docProps.MICR_CMC7 = MICR_CMC7;
            // Some values are read from the backing fields and others through the properties. Both
            // return the same stored value, because the getters do no more than return the field.
            docProps.MICR_E13B = m_MICR_E13B;
            docProps.OCRAutoDetect = m_OCRAutoDetect;
            docProps.OCRContent = m_OCRContentType;
            docProps.DoingZonalOCR = m_bDoingZonalOCR;
            docProps.IndexFieldThresholdSetting = m_IndexFieldThresholdSetting;
            docProps.Version = m_Version;
            docProps.CorrectSkewByBlackSquaresVertically = m_bCorrectSkewByBlackSquaresVertically;

            return docProps;
        }

        #region ICloneable Members

        /// <summary>
        /// The explicit ICloneable implementation repeats the same assignments as the public Clone,
        /// so a change to one must be made to the other as well.
        /// </summary>
        object ICloneable.Clone()
        {
          DocumentProperties docProps = new DocumentProperties();

          docProps.JpegQualityForExportPDF = JpegQualityForExportPDF;
          // As in the public Clone, the language and page lists are shared with the source, not
          // copied.
          docProps.Languages = Languages;
          docProps.Compliance = Compliance;
          docProps.BwPictureFormat = BwPictureFormat;
          docProps.GrayPictureFormat = GrayPictureFormat;
          docProps.ColorPictureFormat = ColorPictureFormat;
          docProps.PrintType = PrintType;
          docProps.KeepAsImagePages = KeepAsImagePages;
          docProps.FastMode = FastMode;
          docProps.ImageOverText = ImageOverText;
          docProps.MaximizePerformance = MaximizePerformance;
          docProps.ICR = ICR;
          docProps.ICRCellCount = ICRCellCount;
          docProps.ICRFieldMarkingTypeEnum = ICRFieldMarkingTypeEnum;
          docProps.MICR_CMC7 = MICR_CMC7;
          docProps.MICR_E13B = m_MICR_E13B;
          docProps.OCRAutoDetect = m_OCRAutoDetect;
          docProps.OCRContent = m_OCRContentType;
          docProps.DoingZonalOCR = m_bDoingZonalOCR;
          docProps.IndexFieldThresholdSetting = m_IndexFieldThresholdSetting;
          docProps.Version = m_Version;
          docProps.CorrectSkewByBlackSquaresVertically = m_bCorrectSkewByBlackSquaresVertically;
          return docProps;
        }

        #endregion

#pragma warning restore 0612, 0618

        private List<OCRLanguage> languages;
        private PrintTypeEnum printtype;
        private List<int> keepAsImagePages;

        private bool m_FastMode;
        private bool m_bMaximizePerformance;
        private bool m_bDoingZonalOCR;
        private OCRContentType m_OCRContentType;

        /// <summary>
        /// These defaults are the values a new instance has and the values a clone starts from.
        /// </summary>
        int m_JpegQualityForExportPDF = 70;
        private bool m_bImageOverText = true;
        private bool m_bCorrectSkewByBlackSquaresVertically = true;
        /// <summary>
        /// PDF/A-1a is the default compliance mode.
        /// </summary>
        ComplianceModeEnum m_Compliance = ComplianceModeEnum.PCM_Pdfa_1a;
        private PDFVersion m_Version = PDFVersion.PDFVN_Auto;
        private BwPictureFormatsEnum m_BwPictureFormat = BwPictureFormatsEnum.BWPF_Auto;
        private GrayPictureFormatsEnum m_GrayPictureFormat = GrayPictureFormatsEnum.GPF_Auto;
        private ColorPictureFormatsEnum m_ColorPictureFormat = ColorPictureFormatsEnum.CPF_Auto;
        private bool m_OCRAutoDetect = true;
        private bool m_ICR;
        /// <summary>
        /// The cell count starts at 1, not 0.
        /// </summary>
        private int m_ICRCellCount = 1;
        private FieldMarkingType m_ICRFieldMarkingTypeEnum;
        private bool m_MICR_E13B;
        private bool m_MICR_CMC7;
        private int m_IndexFieldThresholdSetting = 75;


    }
    #region PDF version stuff

    /// <summary>
    /// Defines PDF/A-1a and PDF/A-1b compliance.
    /// </summary>
    public enum ComplianceModeEnum
    {
        /// <summary>
        /// The PDF file is not a PDF/A file.
        /// </summary>
        PCM_None = 0,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-1a compliance mode.
        /// </summary>
        PCM_Pdfa_1a = 1,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-1b compliance mode.
        /// </summary>
        PCM_Pdfa_1b = 2,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-2a compliance mode.
        /// </summary>
        PCM_Pdfa_2a = 3,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-2u compliance mode.
        /// </summary>
        PCM_Pdfa_2u = 4,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-3a compliance mode.
        /// </summary>
        PCM_Pdfa_3a = 5,

        /// <summary>
        /// The <see cref="IExportPDF"/> and <see cref="IExportPDF2"/> interfaces are generating a searchable PDF file in PDF/A-3u compliance mode.
        /// </summary>
        PCM_Pdfa_3u = 6,

        // Names the PDF settings use for PCM_None.
        ComplianceModeNone = PCM_None,
        None = PCM_None
    };

    /// <summary>
    /// PDFVersion specifies the version of transport format
    /// for exported PDF document.
    /// </summary>
    public enum PDFVersion
    {
        /// <summary>
        /// Obsolete - re-use Auto instead
        /// FRE Generates PDF version 1.0.
        /// </summary>
        [Obsolete("Use Auto instead.")]
        PDFVN_1_0 = 10,

        /// <summary>
        /// FRE Generates PDF version 1.3 (the same as Adobe Acrobat 4.0).
        /// </summary>
        PDFVN_1_3 = 13,

        /// <summary>
        /// Obsolete - re-use Auto instead
        /// FRE Generates PDF version 1.4 (the same as Adobe Acrobat 5.0).
        /// </summary>
        [Obsolete("Use Auto instead.")]
        PDFVN_1_4 = 14,

        /// <summary>
        /// Obsolete - re-use Auto instead
        /// FRE Generates PDF version 1.5 (the same as Adobe Acrobat 6.0).
        /// </summary>
        [Obsolete("Use Auto instead.")]
        PDFVN_1_5 = 15,

        /// <summary>
        /// Obsolete - re-use Auto instead
        /// FRE Generates PDF version 1.6 (the same as Adobe Acrobat 7.0).
        /// </summary>
        [Obsolete("Use Auto instead.")]
        PDFVN_1_6 = 16,

        /// <summary>
        /// FRE Generates PDF version 1.7.
        /// </summary>
        PDFVN_1_7 = 17,

        /// <summary>
        /// FRE automatically selects PDF version. In case if you choose PDF/A as a profile, PDF version will be 1.4.
        /// </summary>
        PDFVN_Auto = 15
    };

    /// <summary>
    /// Represents possible values for picture format which can be used for conversion of Black/White images into PDF
    /// </summary>
    public enum BwPictureFormatsEnum
    {
        /// <summary>
        /// Compression with lossless CCITT4 algorithm
        /// </summary>
        BWPF_CCITT4 = 1,

        /// <summary>
        /// Compression with JBIG2 for Black/White images.
        /// </summary>
        BWPF_JBIG2 = 2,

        /// <summary>
        /// Compression with JBIG2 type Lossless for Black/White images.
        /// </summary>
        BWPF_JBIG2Lossless = 4,

        /// <summary>
        /// Engine chooses value itself depending on PDF profile.
        /// </summary>
        BWPF_Auto = 8,

        // Formats the PDF settings ask for black/white pages too; the engine maps them.
        BwPictureFormatJaiJpeg2000 = 16,
        BwPictureFormatJpeg = 32,
        BwPictureFormatFlate = 64,
    };

    /// <summary>
    /// Represents possible values for picture format which can be used for conversion of Gray images into PDF.
    /// </summary>
    public enum GrayPictureFormatsEnum
    {
        /// <summary>
        /// Compression with JPEG for gray colored images.
        /// </summary>
        GPF_Jpeg = 1,

        /// <summary>
        /// Compression with ZIP for gray colored images.
        /// </summary>
        GPF_Zip = 2,

        /// <summary>
        /// Compression with LZW for gray colored images.
        /// </summary>
        GPF_LZW = 4,

        /// <summary>
        /// Compression with JPEG2000 for grayscale images.
        /// </summary>
        GPF_J2K = 8,

        /// <summary>
        /// Compression with PNG algorithm for gray colored images.
        /// </summary>
        GPF_Png = 16,

        /// <summary>
        /// Engine chooses value itself depending on PDF profile.
        /// </summary>
        GPF_Auto = 32,

        // Names the PDF settings use.
        GrayPictureFormatJaiJpeg2000 = GPF_J2K,
        GrayPictureFormatJpeg = GPF_Jpeg,
        GrayPictureFormatFlate = GPF_Zip,
    };

    /// <summary>
    /// Represents possible values for picture format which can be used for conversion of color images into PDF.
    /// </summary>
    public enum ColorPictureFormatsEnum
    {
        /// <summary>
        /// Compression with JPEG for color images.
        /// </summary>
        CPF_Jpeg = 1,

        /// <summary>
        /// Compression with ZIP for color images.
        /// </summary>
        CPF_Zip = 2,

        /// <summary>
        /// Compression with LZW for color images.
        /// </summary>
        CPF_LZW = 4,

        /// <summary>
        /// Compression with JPEG2000 algorithm.
        /// </summary>
        CPF_J2K = 8,

        /// <summary>
        /// Compression with PNG algorithm for color images.
        /// </summary>
        CPF_Png = 16,

        /// <summary>
        /// Engine chooses value itself depending on PDF profile.
        /// </summary>
        CPF_Auto = 32,

        // Names the PDF settings use.
        ColorPictureFormatJaiJpeg2000 = CPF_J2K,
        ColorPictureFormatJpeg = CPF_Jpeg,
        ColorPictureFormatFlate = CPF_Zip
    };

    #endregion

    /// <summary>
    /// The numeric values are set explicitly, so members can be reordered without changing any
    /// stored or passed value.
    /// </summary>
    public enum FieldMarkingType
    {
        SimpleText = 0,
        UnderlinedText = 1,
        TextInFrame = 2,
        GrayBoxes = 3,
        CharBoxSeries = 4,
        SimpleComb = 5,
        CombInFrame = 6,
        PartitionedFrame = 7,
        /// <summary>
        /// No field marking: set when ICR is off.
        /// </summary>
        FMT_UNKNOWN = -1,
    }

    /// <summary>
    /// UNSPECIFIED is last, at 5, so the real formats keep the values 0 to 4.
    /// </summary>
    public enum FileExportFormatType
    {
        DOCX = 0,
        XLSX = 1,
        PDF = 2,
        PDFA = 3,    
        PPTX = 4,
        UNSPECIFIED = 5,
        PDF_A = PDFA
    }
}
