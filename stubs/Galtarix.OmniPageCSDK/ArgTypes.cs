// Stand-in for the OCR engine SDK's argument types: the enums, structs and callback base that the OCR plug-in uses.
namespace Galtarix.OmniPageCSDK.ArgTypes
{
    public enum RECERR
    {
        OK = 0,
        RCE_OK = 0,
        SUCCESS = 0,
        API_ERR = 1
    }

    public enum RETCODEINFO { RETURN_UNKNOWN = 0 }

    public enum FILEOPENMODE { READING = 0, WRITING = 1 }

    public enum IMF_FORMAT { TIFF = 0, PDF = 1 }

    public enum IMAGEINDEX { IALL = 0, II_CURRENT = 1 }

    public enum IMF_PDFCOMPATIBILITY { PDF_COMPATIBILITY_AUTO = 0, PDF_COMPATIBILITY_PDFA = 1 }

    public enum IMF_IMAGEQUALITY { IMF_IMAGEQUALITY_SUPERB = 0 }

    public enum COMPRESSION_TRADEOFF
    {
        COMPR_TO_BALANCED = 0,
        COMPTRADEOFF_SIZE = 1,
        COMPTRADEOFF_QUALITY = 2,
        IMAGE = 3,
        QUALITY = COMPTRADEOFF_QUALITY
    }

    public enum TColorQValues { QUALITY_LOW = 0, QUALITY_MEDIUM = 1, QUALITY_HIGH = 2 }

    public enum RETAINCOLOR { RC_AUTO = 0 }

    public enum DTXTOUTPUTFORMATS { DTXT_IOTPDF = 0 }

    public enum FILLINGMETHOD { FM_OMNIFONT, FM_HANDPRINT, FM_CMC7, FM_MICR, FM_NO_OCR }

    public enum RECOGNITIONMODULE { RM_HNR, RM_RER, RM_MAT }

    public enum RMTRADEOFF { TO_ACCURATE, TO_BALANCED, TO_FAST }

    public enum IMG_DECOMP { DCM_STANDARD, DCM_FAST }

    public enum IMG_DESKEW { DSK_NO, DSK_AUTO, DSK_2D }

    public enum IMG_ROTATE { ROT_NO, ROT_AUTO }

    [System.Flags]
    public enum PAGEDESCRIPTION
    {
        PG_AUTO_ZONES = 0x1,
        PG_CLEAN_INVERSE = 0x2,
        PG_COMPRESS_IMAGE = 0x4,
        PG_SUP_OW = 0x8,
        PG_AUTO_ZONES_DBCS = 0x10,
        PG_CLEAN_INVERSE_DBCS = 0x20,
        LZ_GRAPHICS_ONE = 0x40
    }

    public enum LANG_ENA { LANG_DISABLED = 0, LANG_ENABLED = 1 }

    /// <summary>Recognition languages: indexes into the 127-entry language arrays.</summary>
    public enum LANGUAGES
    {
        LANG_ENG = 0, LANG_GER, LANG_FRE, LANG_DUT, LANG_NOR, LANG_SWE, LANG_FIN, LANG_DAN, LANG_ICE, LANG_POR,
        LANG_SPA, LANG_CAT, LANG_ITA, LANG_POL, LANG_CZH, LANG_HUN, LANG_RUS, LANG_GRE, LANG_TUR,
        LANG_JAPANESE = 100, LANG_CHNSIMP, LANG_CHNTRAD, LANG_KOREAN
    }

    /// <summary>One recognised character and its error level (0 = certain, 100 = unsure).</summary>
    public struct LETTER
    {
        public char code;
        public int err;
    }

    /// <summary>Callback that hands the engine its input files one at a time.</summary>
    public abstract class ONETOUCH_CB
    {
        public abstract bool CallBack(bool bMore, out string imageFile);
    }
}
