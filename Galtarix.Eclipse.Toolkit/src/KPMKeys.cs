using System;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// The message, method and setting IDs of the private protocol under the names the scanner
	/// code uses. Where KPM holds the ID, the value is KPM's.
	/// </summary>
	public static class KPMKeys
	{
		public const int KPM_SM_BEGIN_PAGE = 0x1001;
		public const int KPM_SM_ABORT_PAGE = KPM.METHOD_ABORT;
		public const int KPM_PM_IO_EXECUTE = KPM.METHOD_EXECUTE;
		public const int KPM_PM_STOP = KPM.METHOD_STOP;
		public const int KPM_PM_BATCH_START = KPM.METHOD_BATCHSTART;
		public const int KPM_PM_BATCH_END = KPM.METHOD_BATCHEND;
		public const int KPM_PM_RESERVE = KPM.METHOD_IOUNRESERVE - 1;
		public const int KPM_PM_UNRESERVE = KPM.METHOD_IOUNRESERVE;

		public const int KPM_SET_bSCANBATCH = KPM.SET_bSCANBATCH;
		public const int KPM_SET_szSRCCONFIGSTR = KPM.SET_szSRCCONFIGSTR;
		public const int KPM_SET_nSCANNERSTATUS = KPM.KPM_SET_nSCANNERSTATUS;
		public const int KPM_SET_hIMAGE = KPM.SET_hIMAGE;
		public const int KPM_SET_bSOURCE = KPM.KPM_SET_bSCANFRONTSIDE;
		public const int KPM_SET_bRESCAN = KPM.KPM_SET_bRESCAN;
		public const int KPM_SET_bNoVRSProcessing = KPM.KPM_SET_bNoVRSProcessing;
		public const int KPM_SET_bEclipsePresent = KPM.KPM_SET_bEclipsePresent;
		public const int KPM_SET_bEvvoNorPresent = KPM.KPM_SET_bEvvoNorPresent;
		public const int KPM_SET_dwCOUNTERSTARTNUMDIGIT = KPM.KPM_SET_dwCOUNTERSTARTNUMDIGIT;
		public const int KPM_SET_hHVRS_Scanning_Result_PB_Front = KPM.KPM_SET_szHVRS_ScanResult_Front_Persistent;
		public const int KPM_SET_hHVRS_Scanning_Result_PB_Back = KPM.KPM_SET_szHVRS_ScanResult_Back_Persistent;
	}

	/// <summary>The endorser and counter settings of the scanner.</summary>
	public enum KPM_SCANNER_SETTINGS
	{
		KPM_SET_bAUTOEAENDORSE = KPM.KPM_SET_bAUTOEAENDORSE,
		KPM_SET_dwfCOUNTERINCMODE = KPM.KPM_SET_dwfCOUNTERINCMODE,
		KPM_SET_lCOUNTERSTARTNUMBER = KPM.KPM_SET_lCOUNTERSTARTNUMBER,
		KPM_SET_lCOUNTERINCVALUE = KPM.KPM_SET_lCOUNTERINCVALUE,
	}

	/// <summary>The status codes of the scanner module.</summary>
	public class KPMErrorCodes
	{
		public enum ErrorCode
		{
			KERR_NO_ERROR = 0,
			KPME_SC_SUCCESS = 0,
			KPME_SM_SUCCESS = 0,
			KPME_SM_BUSY = -210,
			KPME_SM_ABORT_REQD = KPM.KER_NOPAPER,
			KPME_SM_THE_END = -212,
			KPME_SM_SCANNER_NOT_READY = -213,
			KPME_SM_DO_RESUME_SCAN = -214,
			KPME_SM_DO_RESUME_SCAN_2 = -215,
			KPME_SM_STOP_FROM_REALTIME_CHECK = -216,
			KPME_DM_SCANNER_NOT_INITIALIZED = -217,
			KPME_SM_SET_REFERENCE_SEQ = -218,
			KPME_SM_MULTIPROCESSED_SCANNING = -219,
			KPME_DM_SCANNER_BUSY = -220,
			KPME_DM_NOT_AUTHORIZED = -221,
			KPME_DM_MULTIPROCESSED_IMAGE_STATUS = -222,
			KPME_DM_HAVE_BACKUPED_IMAGES = -223,
			KPME_DM_SET_RESUME_SCAN_FAIL = -224,
			KPME_DM_INVALID_IMAGE = -225,
			KPME_FM_IP_BAG_NOT_EXIST = -226,
			KPME_INTERNAL = -227,
		}
	}

	/// <summary>
	/// The scanner module's status codes that the folder scan gives; it asks to abort when it has
	/// no more files, as a scanner out of paper does.
	/// </summary>
	public enum KPM_PM
	{
		KPME_SM_SUCCESS = KPMErrorCodes.ErrorCode.KPME_SM_SUCCESS,
		KPME_SM_ABORT_REQD = KPMErrorCodes.ErrorCode.KPME_SM_ABORT_REQD,
	}

	/// <summary>The status codes of the image services; each is the matching KER code.</summary>
	public enum ReturnCode
	{
		None = KPM.KER_OK,
		KPM_ERROR_NO_PAGES = KPM.KER_NOIMAGE,
		KPM_ERROR_SET_INCORRECT_LENGTH = KPM.KER_BADFILESPEC,
		KPM_ERROR_OPEN_FILE = KPM.KER_FILENOTFOUND,
	}

	/// <summary>The kinds of scanner source the scanner search looks for.</summary>
	[Flags]
	public enum FindConnectedScannerSourceFlags
	{
		ISIS = 1,
		TWAIN = 2,
		HVRS = 4,
		TWAIN_EX = 8,
	}

	/// <summary>
	/// The names in the attribute store (KAS) of the values the scanner leaves for each page. A
	/// name ending in "Prefix" is followed by a two-digit barcode index.
	/// </summary>
	public static class SettingTags
	{
		public const string Attribute_Value = "Attribute.Value";
		public const string DorvolinScsiCurrentScanningColorMode = KPM.kas_KFXSCSI_CURRENT_SCANNING_COLOR_MODE;
		public const string EA_Text = "Endorser.EA.Text";
		public const string Patch_Enable = "Patch.Enable";
		public const string Patch_Code = "Patch.Code";
		public const string Patch_FoundOrientation = "Patch.Found.Orientation";
		public const string Barcode_Switch_Enable = "Barcode.Switch.Enable";
		public const string Barcode_Num_Found = "Barcode.Num.Found";
		public const string Barcode_Coordinates_Found = "Barcode.Coordinates.Found";
		public const string BarcodeTypePrefix = "Barcode.Type";
		public const string BarcodeOrientationPrefix = "Barcode.Orientation";
		public const string BarcodeTextPrefix = "Barcode.Text";
		public const string BarcodeXTopmost = "Barcode.X.Topmost";
		public const string BarcodeYTopmost = "Barcode.Y.Topmost";
		public const string BarcodeXLeftmost = "Barcode.X.Leftmost";
		public const string BarcodeYLeftmost = "Barcode.Y.Leftmost";
		public const string BarcodeXBottommost = "Barcode.X.Bottommost";
		public const string BarcodeYBottommost = "Barcode.Y.Bottommost";
		public const string BarcodeXRightmost = "Barcode.X.Rightmost";
		public const string BarcodeYRightmost = "Barcode.Y.Rightmost";
		public const string BarcodeXPosition = "Barcode.X.Position";
		public const string BarcodeYPosition = "Barcode.Y.Position";
	}

	/// <summary>What the security manager's state query returns.</summary>
	public enum SMGetStateFlag
	{
		SM_GET_FULL_STATE_FIRST = 1,
	}

	/// <summary>The form of the scanner name the security manager returns.</summary>
	public enum SMGetNameFlag
	{
		SMGETNAME_FULL = 1,
	}
}
