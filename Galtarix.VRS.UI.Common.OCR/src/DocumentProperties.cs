/*
 * Holds the OCR and PDF-export settings for one document as XML-serializable properties, most of
 * them plain get/set pairs over fields that carry their own defaults. The three picture-format
 * setters read the current Compliance and Version and store the Auto format when the requested
 * value is ruled out, so those two must be set first for a requested format to stick.
 * PredefinedProfile accepts a three-letter code or a full profile name and stores the full name,
 * or null when nothing matches. Clone builds a new instance through the same setters, so the
 * checks and the profile mapping run again on the copied values.
 */
namespace Galtarix.VRS.UI.Common.OCR
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    using FREngine;

    /// <summary>
    /// XmlSerializer writes the public read/write properties as elements in this namespace and
    /// fills them back through the setters on load, so deserialized values also pass through the
    /// picture-format checks and the profile mapping.
    /// </summary>
    [XmlRoot(Namespace = "http://tempuri.org/Galtarix.xsd", IsNullable = false)]
    [XmlType(AnonymousType = true, Namespace = "http://tempuri.org/Galtarix.xsd")]
    [Serializable, DebuggerStepThrough, DesignerCategory("code"), GeneratedCode("xsd", "2.0.50727.42")]
    public class DocumentProperties : ICloneable
    {
        private int m_UseDefaultsOfVersion;

        /// <summary>
        /// Both lists start empty from the constructor, but their setters accept any reference,
        /// including null, and the getters hand out the live list rather than a copy.
        /// </summary>
        private List<OCRLanguage> languages;
        private PrintTypeEnum printtype;
        private List<int> keepAsImagePages;
        private bool m_FastMode;
        //CXCORE-8210
        private bool m_bMaximizePerformance;

        private bool m_bDoingZonalOCR = false;
        //CXCORE-8208
        private OCRContentType m_OCRContentType;
        /// <summary>
        /// Defaults to 70; the setter stores any int without a range check.
        /// </summary>
        private int m_JpegQualityForExportPDF = 70;
        private bool m_ICR;

        //CXCORE-8244 
        private FREngine.FieldMarkingTypeEnum m_ICRFieldMarkingTypeEnum;
        
        //CXCORE-8384 
        private bool m_MICR_E13B;
        private bool m_MICR_CMC7;
        private bool m_bImageOverText = true;
        private bool m_bCorrectSkewByBlackSquaresVertically = true;
        /// <summary>
        /// Defaults to PDF/A-1a, so on a fresh instance the gray and color setters turn J2K into
        /// Auto until Compliance or Version is changed to something the checks allow.
        /// </summary>
        private ComplianceModeEnum m_Compliance = ComplianceModeEnum.PCM_Pdfa_1a;
        /// <summary>
        /// Read by all three picture-format setters; at its default PDFVER_Auto the black-and-white
        /// check never fires, and the gray and color checks fire only because of Compliance.
        /// </summary>
        private PDFVersionEnum m_Version = PDFVersionEnum.PDFVER_Auto;
        private BwPictureFormatsEnum m_BwPictureFormat = BwPictureFormatsEnum.BWPF_Auto;
        private GrayPictureFormatsEnum m_GrayPictureFormat = GrayPictureFormatsEnum.GPF_Auto;
        private ColorPictureFormatsEnum m_ColorPictureFormat = ColorPictureFormatsEnum.CPF_Auto;

        private bool m_bPDFCorrectSkew = true;

        // PDF Correct Skew xml token type
        private string[] m_strPDFCorrectSkewModes = new string[] {};

        /// <summary>
        /// Set by the initializer and not through the property, so it skips MapPredefinedProfile;
        /// it is already a full name that the mapping returns unchanged.
        /// </summary>
        private string m_strPredefinedProfile = "DocumentConversion_Speed"; // Default per FREngine Help

        //Indexing
        private bool m_OCRAutoDetect = true;
        /// <summary>
        /// Defaults of 1 and 75; like the other numeric settings, their setters store any value
        /// unchecked.
        /// </summary>
        private int m_ICRCellCount = 1;
        private int m_IndexFieldThresholdSetting = 75;

        /// <summary>
        /// Only the two lists and the print type are set here; every other field keeps its
        /// initializer or the language default (false, 0, or the enum's zero value).
        /// </summary>
        public DocumentProperties()
        {
            this.languages = new List<OCRLanguage>();
            this.printtype = PrintTypeEnum.Normal;
            this.keepAsImagePages = new List<int>();
        }

        public int UseDefaultsOfFRVersion
        {
            get { return m_UseDefaultsOfVersion; }
            set {m_UseDefaultsOfVersion = value;}
        }

        public int JpegQualityForExportPDF
        {
            get { return this.m_JpegQualityForExportPDF; }
            set { this.m_JpegQualityForExportPDF = value; }
        }

        public bool ImageOverText
        {
            get { return this.m_bImageOverText; }
            set { this.m_bImageOverText = value; }
        }

        public bool FastMode
        {
            get { return this.m_FastMode; }
            set { this.m_FastMode = value; }
        }

        /// <summary>
        /// Returns the stored list itself, so adding or removing languages through it changes this
        /// instance, and any clone, since Clone shares the same list.
        /// </summary>
        public List<OCRLanguage> Languages
        {
            get { return this.languages; }
            set { this.languages = value; }
        }

        public PrintTypeEnum PrintType
        {
            get { return this.printtype; }
            set { this.printtype = value; }
        }

        /// <summary>
        /// Same sharing rule as Languages: the list object is passed along by reference, never
        /// duplicated.
        /// </summary>
        public List<int> KeepAsImagePages
        {
            get { return this.keepAsImagePages; }
            set { this.keepAsImagePages = value; }
        }

        //CXCORE-8210
        public bool MaximizePerformance
        {
            get {return this.m_bMaximizePerformance; }
            set { this.m_bMaximizePerformance = value; }
        }

        //Indexing
        public bool OCRAutoDetect
        {
            get { return this.m_OCRAutoDetect; }
            set { this.m_OCRAutoDetect = value; }
        }

        //CXCORE-8208  
        public OCRContentType OCRContent
        {
            get { return this.m_OCRContentType; }
            set { this.m_OCRContentType = value; }
        }

        //CXCORE-8243 
        public bool ICR
        {
            get { return this.m_ICR; }
            set { this.m_ICR = value; }
        }

        //Indexing
        public int ICRCellCount
        {
            get { return this.m_ICRCellCount; }
            set { this.m_ICRCellCount = value; }
        }

        //CXCORE-8244
        public FREngine.FieldMarkingTypeEnum ICRFieldMarkingTypeEnum
        {
            get { return this.m_ICRFieldMarkingTypeEnum; }
            set { this.m_ICRFieldMarkingTypeEnum = value; }
        }

        //CXCORE-8384
        public bool MICR_E13B
        {
            get { return this.m_MICR_E13B; }
            set { this.m_MICR_E13B = value; }
        }

        //CXCORE-8384 
        public bool MICR_CMC7
        {
            get { return this.m_MICR_CMC7; }
            set { this.m_MICR_CMC7 = value; }
        }


        //Indexing
        public int IndexFieldThresholdSetting
        {
            get { return m_IndexFieldThresholdSetting; }
            set { m_IndexFieldThresholdSetting = value; }
        }

        public bool DoingZonalOCR
        {
            get { return this.m_bDoingZonalOCR; }
            set { this.m_bDoingZonalOCR = value; }
        }

        public bool CorrectSkewByBlackSquaresVertically
        {
            get { return this.m_bCorrectSkewByBlackSquaresVertically; }
            set { this.m_bCorrectSkewByBlackSquaresVertically = value; }
        }

        public ComplianceModeEnum Compliance
        {
            get { return this.m_Compliance; }
            set { this.m_Compliance = value; }
        }

        public PDFVersionEnum Version
        {
            get { return this.m_Version; }
            set { this.m_Version = value; }
        }

        public BwPictureFormatsEnum BwPictureFormat
        {
            get
            {
                return this.m_BwPictureFormat;
            }
            set
            {
                // The check uses Version as it is at this moment; changing Version later does not
                // revisit a format stored earlier. Example: with Version PDFVER_1_3, assigning
                // BWPF_CCITT4 or BWPF_Auto is kept, while any other format is stored as BWPF_Auto.
                if (this.Version == PDFVersionEnum.PDFVER_1_3 &&
                    value != BwPictureFormatsEnum.BWPF_Auto && value != BwPictureFormatsEnum.BWPF_CCITT4)
                {
                    this.m_BwPictureFormat = BwPictureFormatsEnum.BWPF_Auto;
                }
                else
                {
                    this.m_BwPictureFormat = value;
                }
            }
        }
        /// <summary>
        /// J2K is refused when Compliance is PDF/A-1a or PDF/A-1b or when Version is 1.3 or 1.4;
        /// other formats are stored as given whatever the settings.
        /// </summary>
        public GrayPictureFormatsEnum GrayPictureFormat
        {
            get
            {
                return this.m_GrayPictureFormat;
            }
            set
            {
                // Example: on a fresh instance Compliance is PCM_Pdfa_1a, so assigning GPF_J2K
                // stores GPF_Auto; after Compliance is changed to a mode other than the two
                // PDF/A-1 modes, with Version left at Auto, the same assignment keeps GPF_J2K.
                if (value == GrayPictureFormatsEnum.GPF_J2K &&
                    (this.Compliance == ComplianceModeEnum.PCM_Pdfa_1a || this.Compliance == ComplianceModeEnum.PCM_Pdfa_1b || this.Version == PDFVersionEnum.PDFVER_1_3 || this.Version == PDFVersionEnum.PDFVER_1_4))
                {
                    this.m_GrayPictureFormat = GrayPictureFormatsEnum.GPF_Auto;
                }
                else
                {
                    this.m_GrayPictureFormat = value;
                }
            }
        }

        public ColorPictureFormatsEnum ColorPictureFormat
        {
            get
            {
                return this.m_ColorPictureFormat;
            }
            set
            {
                // Same rule as the gray setter, applied to CPF_J2K; as there, only the state of
                // Compliance and Version at assignment time matters.
                if (value == ColorPictureFormatsEnum.CPF_J2K &&
                    (this.Compliance == ComplianceModeEnum.PCM_Pdfa_1a || this.Compliance == ComplianceModeEnum.PCM_Pdfa_1b || this.Version == PDFVersionEnum.PDFVER_1_3 || this.Version == PDFVersionEnum.PDFVER_1_4))
                {
                    this.m_ColorPictureFormat = ColorPictureFormatsEnum.CPF_Auto;
                }
                else
                {
                    this.m_ColorPictureFormat = value;
                }
            }
        }

        public bool PDFCorrectSkew
        {
            get
            {
                return this.m_bPDFCorrectSkew;
            }
            set
            {
                this.m_bPDFCorrectSkew = value;
            }
        }

        /// <summary>
        /// Defaults to an empty array rather than null; the getter returns the stored array, so
        /// changing its elements changes this instance and any clone that shares it.
        /// </summary>
        public string[] PDFCorrectSkewModes
        {
            get
            {
                return this.m_strPDFCorrectSkewModes;
            }
            set
            {
                this.m_strPDFCorrectSkewModes = value;
            }
        }
        
        public string PredefinedProfile
        {
            get { return m_strPredefinedProfile; }
            // Input is normalized through the In mapping, so "dca" or
            // "DocumentConversion_Accuracy" both store "DocumentConversion_Accuracy", while an
            // unknown string, "" or null stores null; the getter always returns the stored form.
            set { m_strPredefinedProfile = MapPredefinedProfile(value, MapProfileDirection.In); }
        }

        /// <summary>
        /// This will map the three character string represent the XML config file predefined
        /// profile type to the full string representation.
        /// </summary>
        /// <param name="strProfile">predefined OCR profile string</param>
        /// <param name="direction"></param>
        /// <returns>Full profile string if input strProfile string is valid, null 
        /// otherwise.</returns>
        private string MapPredefinedProfile(string strProfile, MapProfileDirection direction)
        {
            // Every branch below assigns strResult, so this initial empty string is never what the
            // method returns.
            string strResult = "";
            // In turns a code or full name into the full name; Out and any other value turn a full
            // name into its three-letter code.
            switch (direction)
            {
                case MapProfileDirection.In:
                    {
                        // Comparisons are ordinal and ignore case, so "edp" and "Edp" match, but
                        // nothing is trimmed, so " EDP" with a leading space matches nothing and
                        // falls through to null.
                        if (// XML 3-char string (e.g., "EDP")
                            String.Compare("EDP", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "EngineeringDrawingsProcessing")
                            String.Compare("EngineeringDrawingsProcessing", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "EngineeringDrawingsProcessing";
                        }
                        else if ( // XML 3-char string (e.g., "DCA")
                            String.Compare("DCA", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "DocumentConversion_Accuracy")
                            String.Compare("DocumentConversion_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DocumentConversion_Accuracy";
                        }
                        else if ( // XML 3-char string (e.g., "DCS")
                            String.Compare("DCS", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "DocumentConversion_Speed")
                            String.Compare("DocumentConversion_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DocumentConversion_Speed";
                        }
                        else if ( // XML 3-char string (e.g., "DAA")
                            String.Compare("DAA", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "DocumentArchiving_Accuracy")
                            String.Compare("DocumentArchiving_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DocumentArchiving_Accuracy";
                        }
                        else if ( // XML 3-char string (e.g., "DAS")
                            String.Compare("DAS", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "DocumentArchiving_Speed")
                            String.Compare("DocumentArchiving_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DocumentArchiving_Speed";
                        }
                        else if ( // XML 3-char string (e.g., "BAA")
                            String.Compare("BAA", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "BookArchiving_Accuracy")
                            String.Compare("BookArchiving_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "BookArchiving_Accuracy";
                        }
                        else if ( // XML 3-char string (e.g., "BAS")
                            String.Compare("BAS", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "BookArchiving_Speed")
                            String.Compare("BookArchiving_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "BookArchiving_Speed";
                        }
                        else if ( // XML 3-char string (e.g., "TEA")
                            String.Compare("TEA", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "TextExtraction_Accuracy")
                            String.Compare("TextExtraction_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "TextExtraction_Accuracy";
                        }
                        else if ( // XML 3-char string (e.g., "TES")
                            String.Compare("TES", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "TextExtraction_Speed")
                            String.Compare("TextExtraction_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "TextExtraction_Speed";
                        }
                        else if ( // XML 3-char string (e.g., "NON")
                            String.Compare("NON", strProfile, StringComparison.OrdinalIgnoreCase) == 0 ||
                            // XML full string (e.g., "None")
                            String.Compare("None", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "None";
                        }
                        else
                        {
                            // Reached for any unmatched input; a null strProfile also lands here,
                            // since String.Compare treats null as less than any string instead of
                            // throwing.
                            strResult = null;
                        }
                        break;
                    }
                case MapProfileDirection.Out:
                // The default label shares this branch, so an out-of-range direction value is
                // handled as Out.
                default:
                    {
                        // Only full names are accepted here; three-letter codes, "None",
                        // "EngineeringDrawingsProcessing" and null all fall through to "Default".
                        if (String.Compare("DocumentConversion_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DCA";
                        }
                        else if (String.Compare("DocumentConversion_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DCS";
                        }
                        else if (String.Compare("DocumentArchiving_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DAA";
                        }
                        else if (String.Compare("DocumentArchiving_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "DAS";
                        }
                        else if (String.Compare("BookArchiving_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "BAA";
                        }
                        else if (String.Compare("BookArchiving_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "BAS";
                        }
                        else if (String.Compare("TextExtraction_Accuracy", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "TEA";
                        }
                        else if (String.Compare("TextExtraction_Speed", strProfile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            strResult = "TES";
                        }
                        else
                        {
                            // "Default" is not among the names the In branch knows, so passing
                            // this result back through the In mapping yields null.
                            strResult = "Default";
                        }
                        break;
                    }
            }

            return strResult;
        }

        /// <summary>
        /// Every field is copied, but Languages, KeepAsImagePages and PDFCorrectSkewModes are
        /// assigned by reference, so the copy and the original share those objects. Because the
        /// picture formats pass through their setters again, a format stored before Compliance or
        /// Version changed can come out as Auto in the copy; for example, a black-and-white format
        /// other than CCITT4 set under Version Auto, followed by Version PDFVER_1_3, is copied as
        /// BWPF_Auto.
        /// </summary>
        public object Clone()
        {
            // Initializer assignments run in the order written. Compliance and Version are set
            // before the picture formats so the copies pass the same checks.
            return new DocumentProperties()
            {
                JpegQualityForExportPDF = this.JpegQualityForExportPDF,
                UseDefaultsOfFRVersion=this.UseDefaultsOfFRVersion,
                Languages = this.Languages,
                Compliance = this.Compliance,
                Version = this.Version,
                CorrectSkewByBlackSquaresVertically = this.CorrectSkewByBlackSquaresVertically,
                BwPictureFormat = this.BwPictureFormat,
                GrayPictureFormat = this.GrayPictureFormat,
                ColorPictureFormat = this.ColorPictureFormat,
                PrintType = this.PrintType,
                KeepAsImagePages = this.KeepAsImagePages,
                FastMode = this.FastMode,
                ImageOverText = this.ImageOverText,
                MaximizePerformance = this.MaximizePerformance,
                ICR = this.ICR,
                ICRCellCount = this.ICRCellCount,
                ICRFieldMarkingTypeEnum = this.ICRFieldMarkingTypeEnum,
                MICR_CMC7 = this.MICR_CMC7,
                MICR_E13B = this.m_MICR_E13B,
                OCRAutoDetect = this.m_OCRAutoDetect,
                OCRContent = this.m_OCRContentType,
                DoingZonalOCR = this.m_bDoingZonalOCR,
                IndexFieldThresholdSetting = this.m_IndexFieldThresholdSetting,
                PDFCorrectSkew = this.PDFCorrectSkew,
                PDFCorrectSkewModes = this.PDFCorrectSkewModes,
                PredefinedProfile = this.PredefinedProfile
            };
        }

        /// <summary>
        /// Explicit interface implementation with the same body as the public Clone: a caller
        /// holding an ICloneable reference reaches this one, and a caller holding a
        /// DocumentProperties reaches the public one, so any new setting has to be added to both
        /// initializers.
        /// </summary>
        object ICloneable.Clone()
        {
            return new DocumentProperties()
            {
                JpegQualityForExportPDF = this.JpegQualityForExportPDF,
                UseDefaultsOfFRVersion = this.UseDefaultsOfFRVersion,
                Languages = this.Languages,
                Compliance = this.Compliance,
                Version = this.Version,
                CorrectSkewByBlackSquaresVertically = this.CorrectSkewByBlackSquaresVertically,
                BwPictureFormat = this.BwPictureFormat,
                GrayPictureFormat = this.GrayPictureFormat,
                ColorPictureFormat = this.ColorPictureFormat,
                PrintType = this.PrintType,
                KeepAsImagePages = this.KeepAsImagePages,
                FastMode = this.FastMode,
                ImageOverText = this.ImageOverText,
                MaximizePerformance = this.MaximizePerformance,
                ICR = this.ICR,
                ICRCellCount = this.ICRCellCount,
                ICRFieldMarkingTypeEnum = this.ICRFieldMarkingTypeEnum,
                MICR_CMC7 = this.MICR_CMC7,
                MICR_E13B = this.m_MICR_E13B,
                OCRAutoDetect = this.m_OCRAutoDetect,
                OCRContent = this.m_OCRContentType,
                DoingZonalOCR = this.m_bDoingZonalOCR,
                IndexFieldThresholdSetting = this.m_IndexFieldThresholdSetting,
                PDFCorrectSkew = this.PDFCorrectSkew,
                PDFCorrectSkewModes = this.PDFCorrectSkewModes,
                PredefinedProfile = this.PredefinedProfile
            };
        }

        /// <summary>
        /// Selects which table MapPredefinedProfile applies; the value is only ever passed in from
        /// inside this class.
        /// </summary>
        private enum MapProfileDirection
        {
            In = 0,
            Out = 1,
        }
    }
}
