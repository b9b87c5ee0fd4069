/*
 * Wraps the native scanner-processing interface in Kpm310.dll, Kcl310.dll and KAS.dll: constants
 * hold the message, method and setting IDs, status codes and string keys, and P/Invoke
 * declarations reach the native entry points. Most traffic goes through KPM_CallProcessProc, where
 * a message (get, set, execute method, dialog) plus an ID selects the operation, and the overload
 * chosen decides whether an int, a string, a StringBuilder buffer or an int reference is passed.
 * The helper methods wrap these calls and turn non-OK statuses into exceptions via CheckStatus,
 * KPMAPIException or KPMError. One source process handle is created lazily by SourceKPM and shared
 * through static state, along with cached global and UI bag handles that are cleared whenever the
 * process is created anew.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using ZalnoNo;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// This class defines the Galtarix Private protocol.
	///
	/// Galtarix Private Protocol definitions are copied from
	/// Scsiprbi_cpp\Include\Kpm.hpp
	/// </summary>
	public class KPM
	{
		#region class constants

		/// <summary>
		/// Message codes go in the msg argument of KPM_CallProcessProc: MSG_GET and MSG_SET are
		/// used by the setting helpers, MSG_EXECUTEMETHOD by CallMethod and
		/// CallMethodWithStringParam, and MSG_DIALOG by the dialog helpers.
		/// </summary>
		public const int MSG_DIALOG         = 0x100A;
		public const int MSG_GET            = 0x100B;
		public const int MSG_SET            = 0x100C;
		public const int MSG_EXECUTEMETHOD  = 0x1020;

		/// <summary>
		/// Method numbers go in the index argument together with MSG_EXECUTEMETHOD; SourceKPM runs
		/// METHOD_DESERIALIZE right after the process is created and configured.
		/// </summary>
		public const int METHOD_EXECUTE     = 1;
		public const int METHOD_ABORT       = 2;
		public const int METHOD_DESERIALIZE = 5;
		public const int METHOD_STOP        = 6;
		public const int METHOD_BATCHSTART  = 11;
		public const int METHOD_BATCHEND    = 12;
		/// <summary>
		/// Private base for the I/O method numbers, so METHOD_IOUNRESERVE is 52,
		/// METHOD_IOSETSETTINGS 53, METHOD_IORESERVE_ONETIME 56, METHOD_IOSCANNERSERIALIZE 57,
		/// METHOD_IOSCANNERDESERIALIZE 58 and METHOD_IOCLEARERROR 59.
		/// </summary>
		const int KPM_METHOD_IOSTART        = 50;
		public const int METHOD_IOUNRESERVE     = KPM_METHOD_IOSTART + 2;
		public const int METHOD_IOSETSETTINGS   = KPM_METHOD_IOSTART + 3;
		public const int METHOD_IORESERVE_ONETIME = KPM_METHOD_IOSTART + 6;
		public const int METHOD_IOSCANNERSERIALIZE = KPM_METHOD_IOSTART + 7;
		public const int METHOD_IOSCANNERDESERIALIZE = KPM_METHOD_IOSTART + 8;
		public const int METHOD_IOCLEARERROR = KPM_METHOD_IOSTART + 9;
		/// From Kfl_Mp.cpp:
		public const int METHOD_SAVE_MULTIFEED_PATTERN = 62;
		public const int METHOD_IGNORE_MULTIFEED_PATTERN = 63;
		public const int METHOD_CANCEL_MULTIFEED_PATTERN = 64;

		/// <summary>
		/// Setting IDs from here on are sent as the index argument with MSG_SET or MSG_GET; the
		/// value travels in the param argument and its byte count in size.
		/// </summary>
		public const int SET_bSCANDUPLEX        = 1;
		public const int SET_dwSCANDPI          = 2;
		public const int SET_dwSCANPAPERSIZE    = 3;
		public const int SET_wSCANPAPERSOURCE   = 4;
		public const int SET_wSCANORIENTATION   = 6;
		public const int SET_uSCANPRESCAN       = 10;
		public const int SET_bSCANBATCH         = 12;
		public const int SET_dwSCANBITSPERSAMPLE    = 13;
		public const int SET_dwSCANSAMPLESPERPIXEL  = 14;
		public const int SET_bSCANSAMPLECOLOR       = 15;
		public const int SET_wSCANCOMPRESSION       = 16;
		/// <summary>
		/// SET_szSRCCONFIGSTR (23) sits in the same numeric space as the GET_ IDs that follow, so
		/// 24 and 25 are read-only queries rather than settings.
		/// </summary>
		public const int SET_szSRCCONFIGSTR     = 23;
		public const int GET_dwSCANPAPERWIDTH   = 24;
		public const int GET_dwSCANPAPERLENGTH  = 25;
		public const int SET_dwfSCANDPICOLOR    = 33;
		public const int SET_dwfSCANDPIBITONAL  = 34;
		public const int SET_dwfSCANCOLORMODE   = 35;
		public const int KPM_SET_nSCANNERSTATUS = 37;
		public const int SET_bFORCEPREVIEW          = 38;
        /// <summary>
        /// Equal to KPM_METHOD_IOSTART, so this setting ID is 50; the UIBag property sends it with
        /// MSG_GET to obtain the UI bag handle.
        /// </summary>
        public const int SET_hUIBAG = KPM_METHOD_IOSTART;
		/// <summary>
		/// SourceKPM sets SET_szALIASSOURCE to the disk-source name when IsDiskSource is true.
		/// </summary>
		public const int SET_szALIASSOURCE          = 54;
		public const int SET_bCONTINUOUS            = 55;
		public const int SET_dwfSCANDPIGRAY         = 58;
		public const int SET_szQCLATER_CONTEXT      = 70;
		public const int SET_szQCLATER_STATUS_STRING= 71;
		public const int SET_hDualStream            = 76;
		public const int KPM_SET_bVRSProScanAppPresent = 80;
		public const int KPM_SET_bUSE_NATIVE_SCAN_UI = 87;
		public const int SET_wHARDWARE_MASTER_IMAGE_WIDTH   = 202;
		public const int SET_wHARDWARE_MASTER_IMAGE_LENGTH  = 203;
		public const int SET_wHARDWARE_MASTER_IMAGE_COMPFMT = 204;
		public const int SET_dwHARDWARE_MASTER_IMAGE_DATASIZE= 205;
        public const int KPM_SET_bNoVRSProcessing = 206;
        public const int SET_bSCAN_IMAGE_IN_ONE_TRIP = 207;
        public const int KPM_SET_bEclipsePresent = 208;
        public const int KPM_SET_szHVRS_ScanResult_Front_Persistent = 209;
        public const int KPM_SET_szHVRS_ScanResult_Back_Persistent = 210;
		public const int KPM_SET_bScanner_Supports_MultifeedDetection = 211;
		public const int KPM_SET_bScanner_Enable_Multifeed  = 212;
		public const int KPM_SET_bScanner_Supports_ScanningSpeed = 213;
		public const int KPM_SET_dwScanningSpeed  = 214;
		public const int KPM_SET_bScanner_Supports_FeederSensitivity  = 215;
		public const int KPM_SET_dwFeederSensitivity  = 216;
		public const int KPM_SET_bScanner_Supports_ScannerMultiFeedAction  = 217;
		public const int KPM_SET_dwScannerMultiFeedAction  = 218;
		public const int KPM_SET_bScanner_Supports_ColorDropOut  = 219;
		public const int KPM_SET_dwScannerColorDropOut  = 220;
        public const int KPM_SET_bEvvoNorPresent = 221;
        public const int KPM_SET_bSuppressVRS = 234;
        /// <summary>
        /// Base for the endorsement and annotation IDs: KPM_SET_bAUTOEAENDORSE is 2401 and
        /// KPM_SET_lCOUNTERINCVALUE is 2414, and offset 11 is not assigned in this list.
        /// </summary>
        public const int KPM_ANNOENDO_OFFSET                = 2400;
        public const int KPM_SET_bAUTOEAENDORSE             = KPM_ANNOENDO_OFFSET + 1;
        public const int KPM_SET_bAUTOEAANNOTATE            = KPM_ANNOENDO_OFFSET + 2;
        public const int KPM_SET_dwAUTOEATEXTOFFSETTOP      = KPM_ANNOENDO_OFFSET + 3;
        public const int KPM_SET_dwAUTOEATEXTOFFSETLEFT     = KPM_ANNOENDO_OFFSET + 4;
        public const int KPM_SET_dwAUTOEAFONTTYPE           = KPM_ANNOENDO_OFFSET + 5;
        public const int KPM_SET_dwfAUTOEAFONTORIENT        = KPM_ANNOENDO_OFFSET + 6;
        public const int KPM_SET_szAUTOEATEXTPREFIX         = KPM_ANNOENDO_OFFSET + 7;
        public const int KPM_SET_szAUTOEATEXT               = KPM_ANNOENDO_OFFSET + 8;
        public const int KPM_SET_dwAUTOEATEXTLENGTH         = KPM_ANNOENDO_OFFSET + 9;
        public const int KPM_SET_dwfCOUNTERINCMODE          = KPM_ANNOENDO_OFFSET + 10;
        public const int KPM_SET_lCOUNTERSTARTNUMBER        = KPM_ANNOENDO_OFFSET + 12;
        public const int KPM_SET_dwCOUNTERSTARTNUMDIGIT     = KPM_ANNOENDO_OFFSET + 13;
        public const int KPM_SET_lCOUNTERINCVALUE           = KPM_ANNOENDO_OFFSET + 14;
        /// <summary>
        /// Length limit for annotation text; KRQ_MAX_ENDORSE_STRING below holds the same 256.
        /// </summary>
        public const int ANNOTATION_MAX_STRING_LEN          = 256;
        /// <summary>
        /// Private base 0x8000 (32768) for the common settings, giving SET_uACTIVEDIALOG 32778,
        /// SET_hIMAGE 32779, SET_szINIFILENAME 32788 and SET_hATTRIBUTESTORE 32824.
        /// </summary>
        private const int KPM_SET_COMMONSTART = 0x8000;
        /// <summary>
        /// The dialog helpers set SET_uACTIVEDIALOG to DIALOGMORESETTINGS or DIALOGADVANCEDSETTINGS
        /// before sending MSG_DIALOG, which picks the dialog shown.
        /// </summary>
        public const int SET_uACTIVEDIALOG              = KPM_SET_COMMONSTART + 10;
        public const int SET_hIMAGE                     = KPM_SET_COMMONSTART + 11;
        /// <summary>
        /// SourceKPM sets this to kpmsrscn.ini before running METHOD_DESERIALIZE.
        /// </summary>
        public const int SET_szINIFILENAME              = KPM_SET_COMMONSTART + 20;
        /// <summary>
        /// GlobalBag sends this ID with MSG_GET and an int reference to fetch the attribute store
        /// handle.
        /// </summary>
        public const int SET_hATTRIBUTESTORE            = KPM_SET_COMMONSTART + 56;

        // error status:
        public const int KER_OK = (0);
        /// <summary>
        /// Every status other than KER_OK (0) counts as failure in CheckStatus, CallMethod,
        /// SetSimpleSetting and KASSetSetting; the status codes here are negative.
        /// </summary>
        public const int KER_FAIL = (-1);
        public const int KER_ACCESS = (-3);
        public const int KER_NOIMAGE = (-7);
        public const int KER_NOMEMORY = (-9);
        public const int KER_READFAIL = (-12);
        public const int KER_BADHANDLE = (-16);
        /// <summary>
        /// GetSimpleSetting and GetSettingStringFromKPM accept KER_PARAMID as well as KER_OK, so
        /// reading an ID the process does not know raises no error.
        /// </summary>
        public const int KER_PARAMID = (-25);
        /// <summary>
        /// The expression evaluates at compile time to -297; codes built this way are plain
        /// negative integers like the rest.
        /// </summary>
        public const int KER_PAGENOTDETECTED = ((-0) - 293 - 4);
        public const int KER_NOTCAPABLE = (-33);
        public const int KER_NOTREADY = (-35);
        public const int KER_NOPAPER = (-37);
        public const int KER_PAPERJAM = (-38);
        public const int KER_DEVICESTOP = (-39);
        public const int KER_RESERVED = (-41);
        public const int KER_UNDERRUN = (-44);
        public const int KER_PERIPHERALBUSY = (-46);
        public const int KER_BADIMAGEWIDTH = (-49);
        /// <summary>
        /// DisplayScannerDialog accepts this status as well as KER_OK, so cancelling the scanner
        /// dialog raises no error.
        /// </summary>
        public const int KER_USER_CANCELLED = (-52);
        public const int KER_ABORTED = (-53);
        public const int KER_DISKORDIRFULL = (-58);
        public const int KER_BADDPI = (-67);
        public const int KER_EOF = (-83);
        public const int KER_NOMAIL = (-115);
        public const int KER_COVEROPEN = (-122);
        public const int KER_NOTDONE = (-155);
        public const int KER_SCNNOTREADY = (-165);
        public const int KER_UNSUPPORTEDCOLORFMT = (-157);
        /// KER_ISISSCANDRIVERERROR is returned if the ISIS scanner driver signals an error condition other than jam, multi-feed or
        /// out of paper.
        public const int KER_ISISSCANDRIVERERROR = (-210);
        /// KER_ISISUNKNOWNERROR is returned if either the ISIS 310 scanner driver or the VRS black box returned
        /// an unknown error condition. Error condition may not be listed in the current _imgservice.h file.
        public const int KER_ISISUNKNOWNERROR = ((-0) - 125 - 92);

        public const int KER_BADFILESPEC = (-134);
        public const int KER_FILENOTFOUND = (-135);
        public const int KER_UNKNOWNFILEFORMAT = (-136);
        public const int KER_BADUSERLICENSE = (-255);
        /// <summary>
        /// Evaluates to -289.
        /// </summary>
        public const int KER_PROCESSOR_EXCEPTION = ((-0) - 233 - 56);
        /// <summary>
        /// Evaluates to -306.
        /// </summary>
        public const int KER_MULTIFEED = ((-0) - 36 - 270);
        /// <summary>
        /// Evaluates to -312.
        /// </summary>
        public const int KER_LOSTPAGES = ((-0) - 156 - 156);
        public const int KER_NODISKVRSDONGLE            = (-314);


		public const int KER_OPERATOR_WAIT              = (-356);
		public const int KER_ACCEPT_MULTIFEED_IMAGE     = (-366);
		public const int KER_CANONMULTIFEED             = (-367);


        /// <summary>
        /// The EX_ codes sit at -1001 and below, apart from the range of the KER codes listed
        /// above.
        /// </summary>
        public const int EX_KER_FAIL_CREATE_SUBDIR      = (-1001);
        public const int EX_KER_PARTIAL_SUCCESS         = (-1002);
        public const int EX_KER_NO_INPUT_FILE           = (-1003);

        /// <summary>
        /// Base for the Quail settings: KPM_SET_bRESCAN is 2061 and KPM_SET_bSCANFRONTSIDE is 2075.
        /// </summary>
        public const int KPMIO_QuailStart = 2048;
        public const int KPMIO_Start = 0;
        public const int KPM_SET_bRESCAN                = KPMIO_QuailStart + 13;
        public const int KPM_SET_bSCANFRONTSIDE         = KPMIO_QuailStart + 27;

        // Despeckle settings:
        public const int KPM_SET_DESPECSTART = ((int)(20 * 1024)); // 0x00005000L
        /// <summary>
        /// The despeckle base is 20 * 1024 = 20480, so the enable flag is 20481, width 20482,
        /// height 20483 and the removed count 20484.
        /// </summary>
        public const int KPM_SET_bDESPECENABLE          = KPM_SET_DESPECSTART + 1;
        public const int KPM_SET_nDESPECWIDTH           = KPM_SET_DESPECSTART + 2;
        public const int KPM_SET_nDESPECHEIGHT          = KPM_SET_DESPECSTART + 3;
        public const int KPM_SET_dwDESPECREMOVED        = KPM_SET_DESPECSTART + 4;

        // Lowpass filter settings:
        public const int KPM_SET_FILTERSTART            = 39320 + 1;
        /// <summary>
        /// The filter base is 39321 and the enable flag uses offset 0, so it shares that value; the
        /// algorithm ID is 39322.
        /// </summary>
        public const int KPM_SET_bFILTERENABLE          = KPM_SET_FILTERSTART + 0;
        public const int KPM_SET_dwfFILTERALGORITHM     = KPM_SET_FILTERSTART + 1;

        // Scanner setting
        public const int KPM_GET_QUAIL_bFILL_HOLES_ENABLE               = KPMIO_QuailStart + 0x99;
        /// <summary>
        /// Offsets given in hex: 0x99 is 153 and 0x9A is 154, so the fill-holes and ignore-holes
        /// IDs are 2201 and 2202.
        /// </summary>
        public const int KPM_GET_QUAIL_bIGNORE_HOLES_ENABLE             = KPMIO_QuailStart + 0x9A;


        /// <summary>
        /// The brightness IDs are offsets from 2048, e.g. KPM_SET_QUAIL_dwBRIGHTNESS is 2060 and
        /// KPM_SET_QUAIL_bAUTOBRIGHTNESS 2079.
        /// </summary>
        public const int KPM_SET_QUAIL_bAUTOBRIGHTNESS      = KPMIO_QuailStart + 31;
        public const int KPM_GET_QUAIL_dwBRIGHTNESSDETECTED = KPMIO_QuailStart + 21;
        public const int KPM_SET_QUAIL_dwBRIGHTNESS         = KPMIO_QuailStart + 12;
        public const int KPM_SET_QUAIL_dwGLUT_BRIGHTNESS    = KPMIO_QuailStart + 92;
        public const int KPM_SET_QUAIL_dwCLUT_BRIGHTNESS    = KPMIO_QuailStart + 103;

        /// <summary>
        /// The contrast IDs follow the same pattern, e.g. KPM_SET_QUAIL_dwCONTRAST is 2059 and
        /// KPM_GET_QUAIL_dwCONTRASTDETECTED 2070.
        /// </summary>
        public const int KPM_GET_QUAIL_dwCONTRASTDETECTED   = KPMIO_QuailStart + 22;
        public const int KPM_SET_QUAIL_dwCONTRAST           = KPMIO_QuailStart + 11;
        public const int KPM_SET_QUAIL_dwGLUT_CONTRAST      = KPMIO_QuailStart + 93;
        public const int KPM_SET_QUAIL_dwCLUT_CONTRAST      = KPMIO_QuailStart + 104;

        public const int KPM_SET_QUAIL_bADVANCEDTHRESHOLD            = KPMIO_QuailStart + 149;
        public const int KPM_SET_QUAIL_bANALYZE_COLOR_ENABLE         = KPMIO_QuailStart + 174;
        public const int KPM_SET_QUAIL_bIGNORE_PICTURES_ENABLE       = KPMIO_QuailStart + 175;
        public const int KPM_SET_QUAIL_bADVANCEDTHRESHOLDPERFORMANCE = KPMIO_QuailStart + 150;
        public const int KPM_SET_QUAIL_bHW_AVAIL                    = KPMIO_QuailStart + 151;
        public const int KPM_SET_QUAIL_dwGLUT_GAMMA                 = KPMIO_QuailStart + 94;
        public const int KPM_SET_QUAIL_dwCLUT_GAMMA                 = KPMIO_QuailStart + 105;
        /// <summary>
        /// KPM_SET_QUAIL_bGRAYSCALEDESKEW (2051) and KPM_SET_QUAIL_bAUTOPAGESIZE (2052) have the
        /// same values as SET_QUAIL_bGRAYSCALEDESKEW and SET_QUAIL_bAUTOPAGESIZE further down, so
        /// either name sends the same ID.
        /// </summary>
        public const int KPM_SET_QUAIL_bGRAYSCALEDESKEW             = KPMIO_QuailStart + 3;
        public const int KPM_SET_QUAIL_bAUTOPAGESIZE                = KPMIO_QuailStart + 4;

        public const int KPM_SET_bBLACKBACKGROUND           = KPMIO_QuailStart + 106;

        // Edge cleanup settings

        public const int EdgeCleanUpStart                   = 24 * 1024; //0x00006000L;

		/// <summary>
		/// The edge cleanup base is 24 * 1024 = 24576, so the enable flag is 24577.
		/// </summary>
		public const int KPM_SET_bEDGECLEANUPENABLE     = EdgeCleanUpStart + 1;
        public const int KPM_SET_QUAIL_bDETECT_ORIENTATION_ENABLE = KPMIO_QuailStart + 134;

        public const int KPM_SET_QUAIL_bROTATEENABLE        = KPMIO_QuailStart + 15;
        /// <summary>
        /// These two are absolute IDs, not offsets from any base.
        /// </summary>
        public const int KPM_SET_bSCANROTATEENABLE          = 1054;  // SCN.v4.10
        public const int KPM_SET_dwfSCANROTATEANGLE         = 1053;  // SCN.v4.10

        public const int KPM_SET_QUAIL_nROTATEANGLE         = KPMIO_QuailStart + 14;

        /// <summary>
        /// Blank-page IDs: deletion enable 2184, content sensitivity 2185, detect-only 2208.
        /// </summary>
        public const int KPM_SET_QUAIL_bBLANK_PAGE_DELETION_ENABLE      = KPMIO_QuailStart + 136;
        public const int KPM_SET_QUAIL_bBLANK_PAGE_DETECT_ONLY          = KPMIO_QuailStart + 160;
        public const int KPM_SET_QUAIL_dwBLANK_PAGE_CONTENT_SENSITIVITY = KPMIO_QuailStart + 137;

        public const int KPM_SET_QUAIL_dwBACKGROUND_BLEACH_AGGRESSIVENESS   = KPMIO_QuailStart + 143;
        public const int KPM_SET_QUAIL_dwBACKGROUND_BLEACH_CHOICE           = KPMIO_QuailStart + 141;
        public const int KPM_SET_QUAIL_bBACKGROUND_BLEACH_ENABLE            = KPMIO_QuailStart + 140;

        public const int KPM_SET_QUAIL_bCOLORSATURATION         = KPMIO_QuailStart + 111;
        public const int KPM_SET_QUAIL_dwBACKGROUNDCHOICE       = KPMIO_QuailStart + 115;
        public const int KPM_SET_QUAIL_dwSATURATIONAGGRESSIVENESS   = KPMIO_QuailStart + 117;
        public const int KPM_SET_QUAIL_bSNAPTOWHITE             = KPMIO_QuailStart + 116;
        public const int KPM_SET_QUAIL_dwCOLORSELECTIONCHOICE   = KPMIO_QuailStart + 118;

        public const int KPM_SET_QUAIL_dwCOLORAGGRESIVENESS     = KPMIO_QuailStart + 113;
        public const int KPM_SET_QUAIL_bSMALLOBJECTDETECT       = KPMIO_QuailStart + 112;
        public const int KPM_SET_QUAIL_dwSMALLOBJAGGRESSIVENESS = KPMIO_QuailStart + 114;
        public const int KPM_SET_QUAIL_bCOLORSWITCHING          = KPMIO_QuailStart + 110;
        public const int KPM_SET_QUAIL_bDROP_BG_COLOR_FOR_BITONAL_FG = KPMIO_QuailStart + 135;

        public const int KPM_SET_QUAIL_dwCOLORDETCOLORSELECTIONCHOICE   = KPMIO_QuailStart + 130;
        public const int KPM_SET_QUAIL_COLORDETCONTENTAGGRESSIVENESS    = KPMIO_QuailStart + 125;
        public const int KPM_SET_QUAIL_bCOLORDETENABLE                  = KPMIO_QuailStart + 124;
        public const int KPM_SET_QUAIL_COLORDETSMALLOBJAGGRESSIVENESS   = KPMIO_QuailStart + 127;
        public const int KPM_SET_QUAIL_bCOLORDETSMALLOBJENABLE          = KPMIO_QuailStart + 126;

        /// <summary>
        /// Zero marks a setting with no ID.
        /// </summary>
        public const int KPM_SET_NO_ID                          = 0;
        /// <summary>
        /// SET_QUAIL_bECLIPSE is 2248 and SET_QUAIL_nOUTPUTIMGCOLORMODE is 2105.
        /// </summary>
        public const int SET_QUAIL_bECLIPSE                     = KPMIO_QuailStart + 200;
        public const int SET_QUAIL_bAUTOPAGESIZE                = KPMIO_QuailStart + 4;
        public const int SET_QUAIL_bGRAYSCALEDESKEW             = KPMIO_QuailStart + 3;
        public const int SET_QUAIL_nOUTPUTIMGCOLORMODE          = KPMIO_QuailStart + 57;
        public const int KPM_GET_QUAIL_VRS_LICENSE_LEVEL        = KPMIO_QuailStart + 144;

        /// <summary>
        /// The hardware-rotation capability query (2212) precedes the front and back rotation
        /// settings (2213 and 2214).
        /// </summary>
        public const int KPM_GET_QUAIL_bHWROTATIONCAPABLE       = KPMIO_QuailStart + 164;
        public const int KPM_SET_QUAIL_HW_ROTATION_FRONT        = KPMIO_QuailStart + 165;
        public const int KPM_SET_QUAIL_HW_ROTATION_BACK         = KPMIO_QuailStart + 166;


        /// <summary>
        /// KPM_GET_szUNIQUESCANNERERROR is a string query; a StringBuilder overload of
        /// KPM_CallProcessProc can receive it.
        /// </summary>
        public const int KPM_GET_szUNIQUESCANNERERROR           = 75;
		/// <summary>
		/// Byte size of an int parameter, passed as size by SetSimpleSetting and GetSimpleSetting;
		/// GlobalBag and UIBag pass the literal 4 for the same purpose.
		/// </summary>
		public const int DWORDSIZE                              = 4;

        // These are indices used when retrieving image chain (KPM_SET_hIMAGE):
        public const int IDX_IMAGE_MASTER                       = 1;
        /// <summary>
        /// Index values for image chain retrieval, as the comment above states.
        /// </summary>
        public const int IDX_IMAGE_MASTER_REMOVE                = 2;

        /// <summary>
        /// IDX_SETTING is 0 and the descriptive indices count down from -1 to -11.
        /// </summary>
        public const int IDX_SETTING                            = 0;
        public const int IDX_CAP                                = -1;
        public const int IDX_RESTRICT                           = -2;
        public const int IDX_MIN                                = -3;
        public const int IDX_MAX                                = -4;
        public const int IDX_COUNT                              = -5;
        public const int IDX_DESCRIPT                           = -6;
        public const int IDX_TYPE                               = -7;
        public const int IDX_SIZEOF                             = -8;
        public const int IDX_SIGNED                             = -9;
        public const int IDX_FLAGS                              = -10;
        public const int IDX_IDENT                              = -11;

        // Compression
        public const int SCN_COMP_RAW                           = 0;
        /// <summary>
        /// Compression values: raw is 0 and the others are separate bits (4 and 0x1000).
        /// </summary>
        public const int SCN_COMP_G42D                          = 0x00000004;
        public const int SCN_COMP_JPEG                          = 0x00001000;

        // Bit depth (black and white, color)
        public const int SET_dwBITSPERSAMPLE_1                  = 0x01;
        /// <summary>
        /// Each bit depth has its own bit: 1 bit is 0x01, 4 bits 0x02, 8 bits 0x04, so several can
        /// be combined in a mask.
        /// </summary>
        public const int SET_dwBITSPERSAMPLE_4                  = 0x02;
        public const int SET_dwBITSPERSAMPLE_8                  = 0x04;

        /// <summary>
        /// Samples per pixel uses the same bit scheme: one sample is 0x01 and three samples 0x02.
        /// </summary>
        public const int SET_dwSAMPLESPERPIXEL_1                = 0x01;
        public const int SET_dwSAMPLESPERPIXEL_3                = 0x02;
        // Pixel colors to scan
        public const int SCN_DATA_BLACK_WHITE                   = 0x00000001;
        /// <summary>
        /// Black-and-white, grayscale and color each take one bit, 1, 2 and 4.
        /// </summary>
        public const int SCN_DATA_GRAYSCALE                     = 0x00000002;
        public const int SCN_DATA_COLOR                         = 0x00000004;

		// Multi feed action sensitivity
		public const int KPM_SET_dwMULTIFEED_SENSITIVITY_LOW           =  0x00000001;
		/// <summary>
		/// Sensitivity, speed and action values reuse 1, 2 and 4, so a value means something only
		/// together with the setting ID it is sent with.
		/// </summary>
		public const int KPM_SET_dwMULTIFEED_SENSITIVITY_NORMAL        =  0x00000002;
		public const int KPM_SET_dwMULTIFEED_SENSITIVITY_HIGH          =  0x00000004;
		public const int KPM_SET_dwMULTIFEED_FEEDING_SPEED_SLOW        =	0x00000001;
		public const int KPM_SET_dwMULTIFEED_FEEDING_SPEED_FAST        =	0x00000002;
		public const int KPM_SET_dwSCANNER_MULTIFEED_ACTION_STOP       =  0x00000001;
		public const int KPM_SET_dwSCANNER_MULTIFEED_ACTION_CONTINUE   = 0x00000002;

        // ColorDropout
		public const int KPM_SET_ScannerColorDropout_None               = 0x00000000;
		/// <summary>
		/// None is 0 and each dropout color is a separate bit, 1, 2 or 4.
		/// </summary>
		public const int KPM_SET_ScannerColorDropout_Red                = 0x00000001;
		public const int KPM_SET_ScannerColorDropout_Green              = 0x00000002;
		public const int KPM_SET_ScannerColorDropout_Blue               = 0x00000004;

		/// <summary>
		/// Values for SET_uACTIVEDIALOG; the matching strings below are passed to SetSimpleSetting
		/// as the setting name used in error text.
		/// </summary>
		public const int DIALOGADVANCEDSETTINGS	= 2;
		public const int DIALOGMORESETTINGS		= 5;
		public const string c_DIALOGADVANCEDSETTINGS    = "DIALOGADVANCEDSETTINGS";
		public const string c_DIALOGMORESETTINGS        = "DIALOGMORESETTINGS";

		/// <summary>
		/// ColorMode2Int returns these: 1 for color, 2 for grayscale, 3 for bitonal.
		/// </summary>
		public const int c_kas_CONST_COLOR_FORMAT_n16MCOLOR  = 1;
		public const int c_kas_CONST_COLOR_FORMAT_n256GRAY   = 2;
		public const int c_kas_CONST_COLOR_FORMAT_nBITONAL   = 3;
		/// <summary>
		/// Values stored under the TIFF_JPEG_Style key defined below.
		/// </summary>
		public const int c_kcl_TIFF_JPEG_STYLE_KFCLASSIC    = 1;
		public const int c_kcl_TIFF_JPEG_STYLE_TTN2         = 2;

		public const string c_szKRQSOURCESTGFLTTIFFJPEGSTYLE = "TIFF_JPEG_Style";

		/// <summary>
		/// Keys for settings held in an attribute store or bag, read and written by name through
		/// the KAS functions.
		/// </summary>
		public const string kas_KFXSCSI_MULTIFEED_RESOLVE_ACTION     = "DorvolinSCSI.Multifeed.Resolve.Action";
		public const string kas_KFXSCSI_CURRENT_SCANNING_COLOR_MODE  = "DorvolinScsi.Current.Scanning.Color.Mode";
		public const string kas_SCAN_BACKSIDE                        = "scan_backside";
		public const string kas_KFXSCSI_ERROR_RECOVERY_ENABLE        = "Kfxscsi.Error.Recovery.Enable";
		public const string kas_KFXSCSI_ERROR_RECOVERY_CAPABLE       = "Kfxscsi.Error.Recovery.Capable";
		public const string kas_UI_BAG                               = "ui.bag";

		/// <summary>
		/// Trap actions are single bits, 2, 4, 8 and 16, so they can be ORed together.
		/// </summary>
		public const int Condor_TrapAction_Return			= 0x0002;
        public const int Condor_TrapAction_Interactive		= 0x0004;
        public const int Condor_TrapAction_AutoResolve      = 0x0008;
        public const int Condor_TrapAction_Intervention		= 0x0010;

        /// <summary>
        /// Dual-stream options are plain values 1 to 3, not bits.
        /// </summary>
        public const int c_dualStreamOption_Always = 1;
        public const int c_dualStreamOption_OnTrap = 2;
        public const int c_dualStreamOption_Never = 3;

		/// <summary>
		/// CheckDefaultSource reads and writes the DefaultSource32 key in the Defaults section of
		/// galtarix200.ini using these names.
		/// </summary>
		public const string szDEFAULTS		            = "Defaults";
		public const string szDEFAULTSTRING	            = "";
		public const string szGALTARIX200		            = "galtarix200.ini";
		public const string szKPMPATH		            = "KPMPath";
		public const string szDEFAULTSOURCE	            = "DefaultSource32";
		public const string szSOURCEINFO	            = "Sources32_200";
		public const string szTAURUSISISPREPEND			= "SVRSISISNIP|Condor.KPM|";
		public const string szTAURUSISISAPPEND			= " CERTIFIED||";
		
		/// <summary>
		/// SourceKPM writes the with-UI name to SET_szALIASSOURCE when IsDiskSource is set.
		/// </summary>
		public const string IO_szDISKSOURCE_WITH_UI		= "_VirtualReScan Disk Source with UI";
		public const string IO_szDISKSOURCE_WITHOUT_UI	= "_VirtualReScan Disk Source without UI";
		public const string IO_VRS_szSECTION            = "VirtualRescan";
		public const string IO_VRS_szALIASSRC           = "AliasSource";

		/// <summary>
		/// Module ID passed to every KPMError built in this class.
		/// </summary>
		private const string c_strModuleIDKPMAPI		= "KPMAPI";
		private const int c_nErrorIDSetString			= 30;
		private const int c_nErrorIDCreateKPM			= 31;

		// Based on the definitions in common\endorser.h
		public const string c_KER_NOPAPER					= "Error.ImageService.OutOfPaper";
		/// <summary>
		/// Error text keys for the matching KER codes.
		/// </summary>
		public const string c_KER_COVEROPEN					= "Error.ImageService.CoverOpen";
		public const string c_KER_PAPERJAM					= "Error.ImageService.PaperJam";
		public const string c_KER_MULTIFEED					= "Error.ImageService.MultifeedDetected";
		public const string c_KER_Other						= "Error.ImageService.OtherError";


        // see $/qlscan32/kpmsrscn32.c
        // Native scanner settings
		public const string c_SET_szINIFILENAME								= "SET_szINIFILENAME";
		/// <summary>
		/// Setting names used when formatting error messages; SourceKPM uses c_SET_szINIFILENAME in
		/// the text it passes to SetSettingStringToKPM.
		/// </summary>
		public const string c_SET_bSCANBATCH								= "SET_bSCANBATCH";
		public const string c_SET_uSCANPRESCAN								= "SET_uSCANPRESCAN";
		public const string c_SET_dwSCANDPI									= "SET_dwSCANDPI";
		public const string c_SET_wSCANORIENTATION							= "SET_wSCANORIENTATION";
		public const string c_SET_bSCANDUPLEX								= "SET_bSCANDUPLEX";
		public const string c_SET_wSCANPAPERSOURCE							= "SET_wSCANPAPERSOURCE";
		public const string c_SET_dwSCANPAPERSIZE							= "SET_dwSCANPAPERSIZE";
		public const string c_SET_wSCANCOMPRESSION							= "SET_wSCANCOMPRESSION";
		public const string c_SET_dwSCANBITSPERSAMPLE						= "SET_dwSCANBITSPERSAMPLE";
		public const string c_SET_dwSCANSAMPLESPERPIXEL						= "SET_dwSCANSAMPLESPERPIXEL";
		public const string c_SET_dwfSCANCOLORMODE							= "SET_dwfSCANCOLORMODE";
		public const string c_SET_PaperSource								= "SET_PaperSource";
		public const string c_SET_bSCANSAMPLECOLOR							= "SET_bSCANSAMPLECOLOR";
		public const string c_SET_dwfSCANDPICOLOR							= "SET_dwfSCANDPICOLOR";
		public const string c_SET_PAPERSIZE									= "SET_PAPERSIZE";
		public const string c_SET_SCANORIENTATION							= "SET_SCANORIENTATION";
        public const string c_GET_QUAIL_bHWROTATIONCAPABLE                  = "GET_QUAIL_bHWROTATIONCAPABLE";
        public const string c_SET_QUAIL_bHW_AVAIL                           = "SET_QUAIL_bHW_AVAIL";
        public const string c_SET_QUAIL_bCOLORSWITCHING                     = "SET_QUAIL_bCOLORSWITCHING";
        public const string c_SET_QUAIL_bCOLORSATURATION                    = "SET_QUAIL_bCOLORSATURATION";

		// KPM Settings
		public const string c_KPM_SET_szSRCCONFIGSTR						= "KPM_SET_szSRCCONFIGSTR";
		/// <summary>
		/// Names for the KPM_ settings, used as error and lookup text, not as the numeric IDs sent
		/// to the process.
		/// </summary>
		public const string c_KPM_SET_nSCANNERSTATUS						= "KPM_SET_nSCANNERSTATUS"; 
		public const string c_KPM_SET_bRESCAN								= "KPM_SET_bRESCAN";
        public const string c_KPM_SET_bNoVRSProcessing                      = "KPM_SET_bNoVRSProcessing";
		public const string c_KPM_SET_bDESPECENABLE							= "KPM_SET_bDESPECENABLE";
		public const string c_KPM_SET_nDESPECHEIGHT							= "KPM_SET_nDESPECHEIGHT";
		public const string c_KPM_SET_nDESPECWIDTH							= "KPM_SET_nDESPECWIDTH";
		public const string c_KPM_SET_bEDGECLEANUPENABLE					= "KPM_SET_bEDGECLEANUPENABLE";
		public const string c_KPM_SET_bFILTERENABLE							= "KPM_SET_bFILTERENABLE";
		public const string c_KPM_SET_dwfFILTERALGORITHM					= "KPM_SET_dwfFILTERALGORITHM";
		public const string c_KPM_SET_bScanner_Enable_MultiFeed				= "KPM_SET_bScanner_Enable_MultiFeed";    
		public const string c_KPM_SET_dwScannerMultiFeedAction				= "KPM_SET_dwScannerMultiFeedAction";
		public const string c_KPM_SET_dwScanningSpeed						= "KPM_SET_dwScanningSpeed";
		public const string c_KPM_SET_dwFeederSensitivity					= "KPM_SET_dwFeederSensitivity";
		public const string c_KPM_SET_dwScannerColorDropOut					= "KPM_SET_dwScannerColorDropOut";
		public const string c_KPM_SET_bScanner_Supports_ColorDropOut		= "KPM_SET_bScanner_Supports_ColorDropOut";		
		public const string c_KPM_SET_bScanner_Supports_ScannerMultiFeedAction	= "KPM_SET_bScanner_Supports_ScannerMultiFeedAction";		
		public const string c_KPM_SET_bScanner_Supports_FeederSensitivity	= "KPM_SET_bScanner_Supports_FeederSensitivity";		
		public const string c_KPM_SET_bScanner_Supports_ScanningSpeed		= "KPM_SET_bScanner_Supports_ScanningSpeed";		
		public const string c_KPM_SET_bScanner_Supports_MultifeedDetection	= "KPM_SET_bScanner_Supports_MultifeedDetection";		
		public const string c_KPM_SET_dwSCANDPI								= "KPM_SET_dwSCANDPI";
		public const string c_KPM_SET_dwSCANPAPERSIZE						= "KPM_SET_dwSCANPAPERSIZE";
		public const string c_KPM_SET_wSCANORIENTATION						= "KPM_SET_wSCANORIENTATION";
		public const string c_KPM_SET_bCONTINUOUS							= "KPM_SET_bCONTINUOUS";
		public const string c_KPM_GET_dwSCANPAPERWIDTH						= "KPM_GET_dwSCANPAPERWIDTH";
		public const string c_KPM_GET_dwSCANPAPERLENGTH						= "KPM_GET_dwSCANPAPERLENGTH";
		public const string c_KPM_SET_bSuppressVRS							= "KPM_SET_bSuppressVRS";
        public const string c_KPM_GET_QUAIL_bIGNORE_HOLES_ENABLE            = "KPM_GET_QUAIL_bIGNORE_HOLES_ENABLE";
        public const string c_KPM_GET_QUAIL_bFILL_HOLES_ENABLE              = "KPM_GET_QUAIL_bFILL_HOLES_ENABLE";
        public const string c_KPM_SET_QUAIL_bADVANCEDTHRESHOLD              = "KPM_SET_QUAIL_bADVANCEDTHRESHOLD";
        public const string c_KPM_SET_QUAIL_bANALYZE_COLOR_ENABLE           = "c_KPM_SET_QUAIL_bANALYZE_COLOR_ENABLE";
        public const string c_KPM_SET_QUAIL_bIGNORE_PICTURES_ENABLE         = "c_KPM_SET_QUAIL_bIGNORE_PICTURES_ENABLE";
        public const string c_KPM_SET_QUAIL_bADVANCEDTHRESHOLDPERFORMANCE   = "KPM_SET_QUAIL_bADVANCEDTHRESHOLDPERFORMANCE";
        public const string c_KPM_SET_QUAIL_bAUTOBRIGHTNESS                 = "KPM_SET_QUAIL_bAUTOBRIGHTNESS";
        public const string c_KPM_SET_QUAIL_bAUTOPAGESIZE                   = "KPM_SET_QUAIL_bAUTOPAGESIZE";
        public const string c_KPM_SET_QUAIL_bGRAYSCALEDESKEW                = "KPM_SET_QUAIL_bGRAYSCALEDESKEW";
        public const string c_KPM_SET_QUAIL_bDETECT_ORIENTATION_ENABLE      = "KPM_SET_QUAIL_bDETECT_ORIENTATION_ENABLE";
        public const string c_KPM_SET_QUAIL_bBACKGROUND_BLEACH_ENABLE       = "KPM_SET_QUAIL_bBACKGROUND_BLEACH_ENABLE";
        public const string c_KPM_SET_QUAIL_bCOLORSATURATION                = "KPM_SET_QUAIL_bCOLORSATURATION";
        public const string c_KPM_SET_QUAIL_dwBACKGROUND_BLEACH_AGGRESSIVENESS  = "KPM_SET_QUAIL_dwBACKGROUND_BLEACH_AGGRESSIVENESS";
        public const string c_KPM_SET_QUAIL_dwSATURATIONAGGRESSIVENESS          = "KPM_SET_QUAIL_dwSATURATIONAGGRESSIVENESS";
        public const string c_KPM_SET_QUAIL_dwBACKGROUND_BLEACH_CHOICE          = "KPM_SET_QUAIL_dwBACKGROUND_BLEACH_CHOICE";
        public const string c_KPM_SET_QUAIL_dwBACKGROUNDCHOICE                  = "KPM_SET_QUAIL_dwBACKGROUNDCHOICE";
        public const string c_KPM_SET_QUAIL_bSNAPTOWHITE                        = "KPM_SET_QUAIL_bSNAPTOWHITE";
        public const string c_KPM_SET_QUAIL_dwBLANK_PAGE_CONTENT_SENSITIVITY    = "KPM_SET_QUAIL_dwBLANK_PAGE_CONTENT_SENSITIVITY";
        public const string c_KPM_SET_QUAIL_bBLANK_PAGE_DELETION_ENABLE         = "KPM_SET_QUAIL_bBLANK_PAGE_DELETION_ENABLE";
        public const string c_KPM_SET_QUAIL_bBLANK_PAGE_DETECT_ONLY             = "KPM_SET_QUAIL_bBLANK_PAGE_DETECT_ONLY";
        public const string c_KPM_SET_QUAIL_dwBRIGHTNESS                        = "KPM_SET_QUAIL_dwBRIGHTNESS";
        public const string c_KPM_SET_QUAIL_dwCONTRAST                          = "KPM_SET_QUAIL_dwCONTRAST";
        public const string c_KPM_SET_QUAIL_bCOLORDETSMALLOBJENABLE             = "KPM_SET_QUAIL_bCOLORDETSMALLOBJENABLE";
        public const string c_KPM_SET_QUAIL_bSMALLOBJECTDETECT                  = "KPM_SET_QUAIL_bSMALLOBJECTDETECT";
        public const string c_KPM_SET_QUAIL_COLORDETSMALLOBJAGGRESSIVENESS      = "KPM_SET_QUAIL_COLORDETSMALLOBJAGGRESSIVENESS";
        public const string c_KPM_SET_QUAIL_dwSMALLOBJAGGRESSIVENESS            = "KPM_SET_QUAIL_dwSMALLOBJAGGRESSIVENESS";
        public const string c_KPM_SET_QUAIL_dwCLUT_BRIGHTNESS                   = "KPM_SET_QUAIL_dwCLUT_BRIGHTNESS";
        public const string c_KPM_SET_QUAIL_dwCLUT_CONTRAST                     = "KPM_SET_QUAIL_dwCLUT_CONTRAST";
        public const string c_KPM_SET_QUAIL_bCOLORDETENABLE                     = "KPM_SET_QUAIL_bCOLORDETENABLE";
        public const string c_KPM_SET_QUAIL_bCOLORSWITCHING                     = "KPM_SET_QUAIL_bCOLORSWITCHING";
        public const string c_KPM_SET_QUAIL_COLORDETCONTENTAGGRESSIVENESS       = "KPM_SET_QUAIL_COLORDETCONTENTAGGRESSIVENESS";
        public const string c_KPM_SET_QUAIL_dwCOLORAGGRESIVENESS                = "KPM_SET_QUAIL_dwCOLORAGGRESIVENESS";
        public const string c_KPM_SET_QUAIL_dwCOLORDETCOLORSELECTIONCHOICE      = "KPM_SET_QUAIL_dwCOLORDETCOLORSELECTIONCHOICE";
        public const string c_KPM_SET_QUAIL_dwCOLORSELECTIONCHOICE              = "KPM_SET_QUAIL_dwCOLORSELECTIONCHOICE";
        public const string c_KPM_SET_QUAIL_dwCLUT_GAMMA                        = "KPM_SET_QUAIL_dwCLUT_GAMMA";
        public const string c_KPM_SET_QUAIL_bDROP_BG_COLOR_FOR_BITONAL_FG       = "KPM_SET_QUAIL_bDROP_BG_COLOR_FOR_BITONAL_FG";
        public const string c_KPM_SET_QUAIL_dwGLUT_BRIGHTNESS                   = "KPM_SET_QUAIL_dwGLUT_BRIGHTNESS";
        public const string c_KPM_SET_QUAIL_dwGLUT_CONTRAST                     = "KPM_SET_QUAIL_dwGLUT_CONTRAST";
        public const string c_KPM_SET_QUAIL_dwGLUT_GAMMA                        = "KPM_SET_QUAIL_dwGLUT_GAMMA";
        public const string c_KPM_SET_QUAIL_HW_ROTATION_FRONT                   = "KPM_SET_QUAIL_HW_ROTATION_FRONT";
        public const string c_KPM_SET_QUAIL_HW_ROTATION_BACK                    = "KPM_SET_QUAIL_HW_ROTATION_BACK";
        public const string c_KPM_SET_QUAIL_nOUTPUTIMGCOLORMODE                 = "KPM_SET_QUAIL_nOUTPUTIMGCOLORMODE";
		public const string c_EvvoNorPresent							= "KPM_SET_bEvvoNorPresent";
        public const string c_SET_bUSE_NATIVE_SCAN_UI                           = "KPM_SET_bUSE_NATIVE_SCAN_UI";

        // kas constants
		public const string c_EclipsePresent							= "EclipsePresent";
		/// <summary>
		/// Names used as store keys and text, separate from the numeric IDs above.
		/// </summary>
		public const string c_VrsLicense								= "VrsLicense";
		public const string c_ScannerSource								= "ScannerSource";
		public const string c_ScanImageInOneTrip						= "ScanImageInOneTrip";
		public const string c_KPM_SET_bSCANFRONTSIDE					= "ScanFrontSide";
        // Endorsement constants
        public const string c_KPM_SET_bAUTOEAENDORSE                    = "KPM_SET_bAUTOEAENDORSE";
        /// <summary>
        /// Names for the endorsement settings whose numeric IDs lie at KPM_ANNOENDO_OFFSET and
        /// above.
        /// </summary>
        public const string c_KPM_SET_bAUTOEAANNOTATE                   = "KPM_SET_bAUTOEAANNOTATE";
        public const string c_KPM_SET_dwAUTOEATEXTOFFSETTOP             = "KPM_SET_dwAUTOEATEXTOFFSETTOP";
        public const string c_KPM_SET_dwAUTOEATEXTOFFSETLEFT            = "KPM_SET_dwAUTOEATEXTOFFSETLEFT";
        public const string c_KPM_SET_dwAUTOEAFONTTYPE                  = "KPM_SET_dwAUTOEAFONTTYPE";
        public const string c_KPM_SET_dwfAUTOEAFONTORIENT               = "KPM_SET_dwfAUTOEAFONTORIENT";
        public const string c_KPM_SET_szAUTOEATEXTPREFIX                = "KPM_SET_szAUTOEATEXTPREFIX";
        public const string c_KPM_SET_dwAUTOEATEXTLENGTH                = "KPM_SET_dwAUTOEATEXTLENGTH";
        public const string c_KPM_SET_dwfCOUNTERINCMODE                 = "KPM_SET_dwfCOUNTERINCMODE";
        public const string c_KPM_SET_szAUTOEATEXT                      = "KPM_SET_szAUTOEATEXT";
        public const string c_KPM_SET_lCOUNTERSTARTNUMBER               = "KPM_SET_lCOUNTERSTARTNUMBER";
        public const string c_KPM_SET_dwCOUNTERSTARTNUMDIGIT            = "KPM_SET_dwCOUNTERSTARTNUMDIGIT";
        public const string c_KPM_SET_lCOUNTERINCVALUE                  = "KPM_SET_lCOUNTERINCVALUE";
        /// <summary>
        /// The counter limit has nine digits, matching ENDORSE_MAX_NUMDIGITS; the X and Y offsets
        /// are limited to 0..1169 and 0..1654.
        /// </summary>
        public const int ENDORSE_MAX_COUNTER                            = 999999999;
        public const int ENDORSE_MIN_COUNTER                            = 0;
        public const int ENDORSE_MAX_NUMDIGITS                          = 9;
        public const int ENDORSE_MIN_NUMDIGITS                          = 1;
        public const int ENDORSE_MAXXOFFSET                             = 1169;
        public const int ENDORSE_MINXOFFSET                             = 0;
        public const int ENDORSE_MAXYOFFSET                             = 1654;
        public const int ENDORSE_MINYOFFSET                             = 0;

        /// <summary>
        /// Counter increment modes are bits 1, 2 and 4; KRQ_COUNTER_INCALL combines them into 7.
        /// </summary>
        public const int KRQ_COUNTER_INCOFF                             = 0x0001;
        public const int KRQ_COUNTER_INCONPAGE                          = 0x0002;
        public const int KRQ_COUNTER_INCONPATCH                         = 0x0004;
        public const int KRQ_COUNTER_INCALL     = KRQ_COUNTER_INCOFF | KRQ_COUNTER_INCONPAGE | KRQ_COUNTER_INCONPATCH;
        public const int KRQ_MAX_ENDORSE_STRING = 256;	// same as ANNOTATION_MAX_STR_LEN
        /// <summary>
        /// The text prefix limit (97) is separate from the 256 limit on the full endorsement
        /// string.
        /// </summary>
        public const int KRQ_MAX_TEXTPREFIX = 97;
        /// <summary>
        /// Direction flags; the rotation and per-direction values below can be combined with them.
        /// </summary>
        public const int KRQ_FONT_DIREC_VERT = 0x0001;
        public const int KRQ_FONT_DIREC_HORZ = 0x0002;
        public const int KRQ_FONT_ROTAT_0            =    0x0001;
        public const int KRQ_FONT_ROTAT_90           =    0x0002;
        public const int KRQ_FONT_ROTAT_180          =    0x0004;
        public const int KRQ_FONT_ROTAT_270          =    0x0008;
        /// <summary>
        /// The mask ORs the four rotation bits into 0x0F.
        /// </summary>
        public const int KRQ_FONT_ROTAT_MASK = (KRQ_FONT_ROTAT_0 | KRQ_FONT_ROTAT_90 | KRQ_FONT_ROTAT_180 | KRQ_FONT_ROTAT_270);
        // These can be ORed to KRQ_FONT_DIREC_VERT
        public const int KRQ_FONT_VERT0              =    0x0010;
        /// <summary>
        /// The vertical values use bits 0x10 to 0x80, so KRQ_FONT_DIREC_VERTMASK is 0xF0 and none
        /// of them equals KRQ_FONT_DIREC_VERT (0x0001).
        /// </summary>
        public const int KRQ_FONT_VERT90             =    0x0020;
        public const int KRQ_FONT_VERT180            =    0x0040;
        public const int KRQ_FONT_VERT270            =    0x0080;
        public const int KRQ_FONT_DIREC_VERTMASK = (KRQ_FONT_VERT0 | KRQ_FONT_VERT90 | KRQ_FONT_VERT180 | KRQ_FONT_VERT270);
         // These can be ORed to KRQ_FONT_DIREC_HORZ
        public const int KRQ_FONT_HORZ0              =    0x0001;
        /// <summary>
        /// The horizontal values use bits 0x01 to 0x08, so KRQ_FONT_DIREC_HORZMASK is 0x0F, the
        /// same as KRQ_FONT_ROTAT_MASK.
        /// </summary>
        public const int KRQ_FONT_HORZ90             =    0x0002;
        public const int KRQ_FONT_HORZ180            =    0x0004;
        public const int KRQ_FONT_HORZ270            =    0x0008;
        public const int KRQ_FONT_DIREC_HORZMASK = (KRQ_FONT_HORZ0 | KRQ_FONT_HORZ90 | KRQ_FONT_HORZ180 | KRQ_FONT_HORZ270);

        // INTERNAL USE - LEAVE UNCHANGED
    public const int c_AutoTextBufCount = 999; // this array iterates from 0 - 998
    // For the autogenerated text function. Note: no increment values will
    // be generated at or past the array border of 999 (c_AutoTextBufCount)


		public const string c_ResolveINIFile					= "ResolveINIFile";

		/// <summary>
		/// Attribute names for a value and for the front and back side entries in a bag.
		/// </summary>
		public const string kas_ATTR_VALUE						= "Attribute.Value";
		public const string kas_ATTR_FRONT_SIDE					= "Attribute.Front_Side";
		public const string kas_ATTR_BACK_SIDE					= "Attribute.Back_Side";

		// endorsement keyword strings
		public const string kas_EA_ENDORSE_ENABLE				= "EA.Endorse.enable";
		/// <summary>
		/// Endorsement keys are dotted names, like the other kas_ strings.
		/// </summary>
		public const string kas_EA_TEXT							= "EA.text"; 

        // kas_PATCH_SW_ENABLE is the new name for kas_PATCH_ENABLE.  It indicates whether to use 
        // the software patch detection function instead of the hardware option.
        public const string kas_PATCH_SW_ENABLE					= "Patch.enable";
        // kas_PATCH_ENABLE was renamed to kas_PATCH_SW_ENABLE after version 1.01 of the KPM. 
		public const string kas_PATCH_CODE						= "Patch.code"; 
		/// <summary>
		/// Names ending in a dot (Barcode.x.pos. and so on) are prefixes meant to have an index
		/// appended per barcode found.
		/// </summary>
		public const string kas_PATCH_DIRECTIONS_FLAG			= "Patch.search_direction"; 
        public const string kas_PATCH_FOUND_ORIENTATION         = "Patch.found_orientation";
		public const string kas_BAR_SW_ENABLE					= "Barcode.sw.enable";
		public const string kas_BAR_TYPE						= "Barcode.type";
		public const string kas_BAR_SW_ALGORITHM				= "Barcode.sw.algorithm";
		public const string kas_BAR_WIDTH						= "Barcode.width";
		public const string kas_BAR_LENGTH						= "Barcode.length";
		public const string kas_BAR_TIMEOUT						= "Barcode.timeout";
		public const string kas_BAR_HEIGHT						= "Barcode.height";
		public const string kas_BAR_ANGLE						= "Barcode.angle";
		public const string kas_BAR_PERPAGEMAX					= "Barcode.per.page.max";
		public const string kas_BAR_PERLINEMAX					= "Barcode.per.line.max";
		public const string kas_BAR_QUALIFIERS					= "Barcode.qualifiers";
		public const string kas_BAR_NUMFOUND					= "Barcode.num.found";
		public const string kas_BAR_XPOSXX						= "Barcode.x.pos.";
		public const string kas_BAR_YPOSXX						= "Barcode.y.pos.";
		public const string kas_BAR_CODETYPEXX					= "Barcode.type.";
		public const string kas_BAR_CODEANGLEXX					= "Barcode.angle.";
		public const string kas_BAR_CODETEXTXX					= "Barcode.text.";
		public const string kas_BAR_COORDINATESFOUND			= "Barcode.coordinates.found";
		public const string kas_BAR_XTOPMOSTXX					= "Barcode.x.topmost.";
		public const string kas_BAR_YTOPMOSTXX					= "Barcode.y.topmost.";
		public const string kas_BAR_XLEFTMOSTXX					= "Barcode.x.leftmost.";
		public const string kas_BAR_YLEFTMOSTXX					= "Barcode.y.leftmost.";
		public const string kas_BAR_XBOTTOMMOSTXX				= "Barcode.x.bottommost.";
		public const string kas_BAR_YBOTTOMMOSTXX				= "Barcode.y.bottommost.";
		public const string kas_BAR_XRIGHTMOSTXX				= "Barcode.x.rightmost.";
		public const string kas_BAR_YRIGHTMOSTXX				= "Barcode.y.rightmost.";
		public const string kas_KFXSCSI_CAMERA_ICC_PROFILE_DATA	= "DorvolinScsi.Camera.ICC.Profile.Data";
		public const string kas_CSKEWDETECT_MAX_MEDIAN_DIFF		= "CSkewDetect.max_median_diff";
		/// <summary>
		/// Default used with the CSkewDetect.max_median_diff key.
		/// </summary>
		public const int kas_DEFAULT_CSKEWDETECT_MAX_MEDIAN_DIFF = 18;
		public const string kas_CSKWCOR_DO_FAST_ROTATION		= "CSkwCor.Do_Fast_Rotation.Bool";
		/// <summary>
		/// Off and on values for the fast rotation flag.
		/// </summary>
		public const int kas_CSKWCOR_DO_FAST_ROTATION_OFF		= 0;
		public const int kas_CSKWCOR_DO_FAST_ROTATION_ON		= 1;

		// password key section name
		public const string c_BarcodesEnabled					= "BarEnable=1";
		/// <summary>
		/// Key/value text in the form Name=1.
		/// </summary>
		public const string c_ColorOutput						= "ColorMode=1";
		public const string c_ColorDetect						= "ColorDetect=1";

		/// <summary>
		/// Error text passed to KPMError when KASSetSetting fails.
		/// </summary>
		public const string c_KASSetSetting						= "KASSetSetting";

		#endregion // class constants

		#region class data

		/// <summary>
		/// Handle of the shared source process; 0 means none exists, which makes the SourceKPM
		/// getter create one.
		/// </summary>
		private static int m_SourceKPM = 0;
		/// <summary>
		/// Read only while SourceKPM creates the process, so a later change takes effect only after
		/// the handle is cleared and rebuilt.
		/// </summary>
		public static bool IsDiskSource = false;
		/// <summary>
		/// Cached UI bag handle; IntPtr.Zero makes the UIBag getter query the process again.
		/// </summary>
		private static System.IntPtr m_UiBag = System.IntPtr.Zero;

		#endregion // class data

		#region  Galtarix Private Protocol APIs
		/// <summary>
        ///  Create a KPM process: first CreateProcess, then GetProcAddress, call KPMentry
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_ProcessCreate(string strDll, string strDllProc, ref int hKPM);
        /// <summary>
        /// TerminateProcess
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_ProcessDestroy(int hKPM);

        /// <summary>
        /// call the proc of a created process
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_CallProcessProc(int hKPM, int msg, int index,
            int setting, int param, int size);
        /// <summary>
        /// Overload that sends a string as input, marshaled as ANSI text.
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_CallProcessProc(int hKPM, int msg,
            int index, int setting, string param, int size); 
        /// <summary>
        /// Overload with a StringBuilder, used by GetSettingStringFromKPM as an output buffer whose
        /// capacity goes in size.
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_CallProcessProc(int hKPM, int msg, int index, 
			int setting, StringBuilder param, int size); 
        /// <summary>
        /// Overload with an int reference, used to read a DWORD or handle back from the process.
        /// </summary>
        [DllImport("Kpm310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KPM_CallProcessProc(int hKPM, int msg, int index, 
			int setting, ref int param, int size);


        /// <summary>
        /// Writes the localized text for a status into lpReturnedString, at most nBufSize
        /// characters.
        /// </summary>
        [DllImport("Kcl310.dll",CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLGetKERRLocalizedStatusText(int nStat, StringBuilder lpReturnedString,
            int nBufSize, ref int nOutStatus); 

        /// <summary>
        /// Writes a string value to a key of a section in the named INI file.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLSetProfileString(string strSection, string strKey,
            string strValue, string strINIFilename);

        /// <summary>
        /// Reads a string value into lpszBuffer, up to nSize characters, using strDefault when the
        /// key is absent.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLGetProfileString(string strSection, string strKey,
            string strDefault, StringBuilder lpszBuffer, int nSize, string strINIFilename);

        /// <summary>
        /// Same call as KCLGetProfileString with an extra reserved integer.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLGetProfileStringEx(string strSection,
            string strKey, string strDefault, StringBuilder lpszBuffer,
            int nSize, string strINIFilename, int nReserved);
        /// <summary>
        /// Reads an integer into pnValue, using nDefault when the key is absent.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLGetProfileInt(string strSection, string strKey,
            int nDefault, ref int pnValue, string strINIFilename);

        /// <summary>
        /// Writes an integer value to a key in the named INI file.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLSetProfileInt(string strSection, string strKey, int nValue,
            string strINIFilename);

        /// <summary>
        /// ResolveINIFile wraps this call, passing 0 as the reserved argument.
        /// </summary>
        [DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLResolveINIFile(string lpszIniFile,
            StringBuilder lpszResolvedINIFile, int nSize, int nReserved);

		/// <summary>
		/// Open and close calls for the localized resource used by the status text lookup.
		/// </summary>
		[DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLOpenLocalizedResource();
		/// <summary>
		/// Matches KCLOpenLocalizedResource above.
		/// </summary>
		[DllImport("Kcl310.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int KCLCloseLocalizedResource();
		/// <summary>
		/// Writes a DWORD into the named setting and attribute of a bag; KASSetSetting wraps it and
		/// treats any non-zero status as failure.
		/// </summary>
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_SetSettingDword(System.IntPtr hGlobalBag, string szSettingName, string szAttributeName, int value);

		
		/// <summary>
		/// Get a DWORD setting from a store or bag
		/// </summary>      
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_GetSettingDword(System.IntPtr hAttrStore, string szSettingName, string szAttributeName, ref int value);
		
		
		/// <summary>
		/// Determine if currently associated run length pair is from the front or back side of the image
		/// </summary>

		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_UtilIsCurrentFront(System.IntPtr hGlobalBag, ref bool pbFront);

		
		/// <summary>
		/// getting a string setting in common\settingkeyfuncs.cpp
		/// </summary> 
		
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]        
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_GetSettingString(System.IntPtr hAttrStore, string szSettingName, string szAttributeName, 
			StringBuilder value, int size);

		/// <summary>
		/// The bool parameter, like pbFront above, is marshaled by default as a 4-byte Win32 BOOL;
		/// the current bag handle comes back through hCurrentBag.
		/// </summary>
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_UtilGetCurrentBag(System.IntPtr hGlobalBag, bool bMySide, ref System.IntPtr hCurrentBag);
					
		/// <summary>
		///  Get the size of a setting in a store or bag
		/// </summary>
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_GetSettingSize(System.IntPtr hAttrStore, string szSettingName, string szAttributeName, ref int pnSize);
		/// <summary>
		/// pnSize is passed by reference so the native side can read and update it;
		/// KAS_GetSettingSize above can report a size to allocate pValue with.
		/// </summary>
		[DllImport("KAS.dll", CallingConvention=CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int KAS_GetSettingBuffer(System.IntPtr hAttrStore, string szSettingName, string szAttributeName, 
			[MarshalAs(UnmanagedType.LPArray)] byte[] pValue, ref int pnSize);

		#endregion // KPM APIs

		/// <summary>
		/// Converts a ColorMode value to the KAS color format constant
		/// </summary>
        public static int ColorMode2Int( ColorMode cm )
        {
            // Color maps to 1, Grayscale to 2, and every other ColorMode value falls through to 3
            // (bitonal).
            if ( cm == ColorMode.Color )
            {
                return ( KPM.c_kas_CONST_COLOR_FORMAT_n16MCOLOR ); // 1 - Assuming this is "Color" mode, which is 24-bit
            }
            else if ( cm == ColorMode.Grayscale )
            {
			   return (KPM.c_kas_CONST_COLOR_FORMAT_n256GRAY); // 2 - 8-bit grayscale
            }
	        else
            {
			   return (KPM.c_kas_CONST_COLOR_FORMAT_nBITONAL); // 3 - 1-bit bitonal
            }
        }
		#region Support function
		/// <summary>
		/// KPM handler for the source process
		/// </summary>
		public static int SourceKPM
		{
			// The first read creates and configures the process; later reads return the cached
			// handle until it is cleared.
			get
			{
				// Zero means no process yet, either at start-up or after CleanupSourceKPM or a
				// setter call with 0.
				if ( m_SourceKPM == 0 )
				{
					//
					// Retrieve path where Condor is installed
					//
					string strSourcePath;
					// Looked up through the configuration helper rather than read from the
					// registry directly.
					string RegistryPath = "KFXREGISTRY\\Registry\\HKEY_LOCAL_MACHINE\\Software\\Galtarix\\Condor";
					ZalnoNo.KCIOConfigParam.GetConfigParamStr( RegistryPath, "Path", out strSourcePath );
					// The path is the configured Path plus bin\Condor.kpm in Condor mode and
					// bin\swrscn32.kpm otherwise.
					string strKPMFullName = System.IO.Path.Combine( strSourcePath, @"bin\" + 
                        ( ToolkitManager.CondorMode ? "Condor.kpm" :"swrscn32.kpm" ) );

					// On failure CheckStatus throws, so the getter stops here and m_SourceKPM
					// keeps whatever the native call wrote to it.
					CreateKPM( strKPMFullName, ref KPM.m_SourceKPM,
						Galtarix.Eclipse.Toolkit.Resources.KPMProcessCreateException );

					// Either the alias source is pointed at the disk source with UI, or a default
					// source is ensured in galtarix200.ini.
					if (IsDiskSource)
					{
						SetSettingStringToKPM(m_SourceKPM, SET_szALIASSOURCE,
							IO_szDISKSOURCE_WITH_UI, @"Cannot set: IO_szDISKSOURCE_WITH_UI to " + IO_szDISKSOURCE_WITH_UI);
					}
					else
					{
						CheckDefaultSource();
					}

					// The INI file name is set before METHOD_DESERIALIZE, so the deserialize call
					// sees it already in place.
					SetSettingStringToKPM(m_SourceKPM, SET_szINIFILENAME, @"kpmsrscn.ini",
						string.Format( Galtarix.Eclipse.Toolkit.Resources.KPMProcessSetSettingException, 
						    c_SET_szINIFILENAME));

					// Deserialize runs last; a non-OK status raises KPMAPIException with the
					// status text appended.
					CallMethod( m_SourceKPM, METHOD_DESERIALIZE, 
						Galtarix.Eclipse.Toolkit.Resources.KPMProcessDeserializeException );
					// Bag handles belong to the previous process, so both caches are cleared and
					// GlobalBag and UIBag query the new process on their next read.
					m_GlobalBag = 0;
					m_UiBag = IntPtr.Zero;
				}
				return KPM.m_SourceKPM;
			}
			set
			{
				// Replaces the handle without destroying the old process; setting 0 makes the next
				// read create a new one.
				KPM.m_SourceKPM = value;
			}
		}

		public static void CleanupSourceKPM()
		{
			// Only a live handle is destroyed; DestroyKPM sets it back to 0, so the next SourceKPM
			// read builds a new process.
			if ( m_SourceKPM != 0 )
			{
				DestroyKPM(ref KPM.m_SourceKPM,
					Galtarix.Eclipse.Toolkit.Resources.ScannerSourceDestroyException);
			}
		}


		private static void CheckDefaultSource()
		{
			// The buffer capacity is the value of KPM_SET_bVRSProScanAppPresent, 80 characters.
			int nSize = KPM_SET_bVRSProScanAppPresent;
			System.Text.StringBuilder sb = new System.Text.StringBuilder( nSize );

			// The empty string is the default, so a missing key reads back as empty; the return
			// status is not examined.
			KCLGetProfileString( szDEFAULTS, szDEFAULTSOURCE, "", sb, nSize, szGALTARIX200 );

			// Only an empty result writes FolderScan; an existing value is left as it is.
			if ( sb.ToString().Length == 0 )
			{
				KCLSetProfileString( szDEFAULTS, szDEFAULTSOURCE, "FolderScan", szGALTARIX200 );
			}
		}
		/// <summary>
		/// the message KPM_GET + KPM_GET_hATTRIBUTESTORE(=SET_hATTRIBUTESTORE)
		/// can get a non-zero value of hBag from KPM.dll
		/// </summary>
		private static int m_GlobalBag;
		/// <summary>
		/// Lazily fetches the attribute store handle from the source process and caches it.
		/// </summary>
		public static int GlobalBag
		{
			get
			{           
				// need to retrieve & save bag handle
				if ( m_GlobalBag == 0)
				{
					// KPM.SourceKPM is evaluated before the call writes m_GlobalBag, so a process
					// created here clears the cache first and the new handle still lands in it.
					// The status is not examined: if the value stays 0, the next read asks again.
					int Status = KPM.KPM_CallProcessProc( KPM.SourceKPM, KPM.MSG_GET,
                        KPM.SET_hATTRIBUTESTORE, 0, ref m_GlobalBag, 4 );
				}
				return m_GlobalBag;
			}
		}

		/// <summary>
		/// Lazily fetches the UI bag handle; unlike GlobalBag, the result is stored only when the
		/// call returns KER_OK.
		/// </summary>
		public static IntPtr UIBag
		{
			get
			{
                if ( m_UiBag == System.IntPtr.Zero )
				{
					int hui = 0;
					int nStatus = KPM.KPM_CallProcessProc(
						KPM.SourceKPM, KPM.MSG_GET,
                        KPM.SET_hUIBAG,
						0, ref hui, 4 );
					
					// On failure m_UiBag stays IntPtr.Zero, so the handle is requested again on
					// the next read.
					if ( nStatus == KPM.KER_OK )
					{
						// The int handle is widened to IntPtr without further checks.
						m_UiBag = (IntPtr) hui;
					}
				}
				return m_UiBag;
			}
		}


		public static void GetSettingStringFromKPM( int hKPM, int nSettingID,
			StringBuilder strValue, string strSettingName) 
		{
			// The StringBuilder capacity is sent as the buffer size, so the caller sets the
			// maximum length by choosing the capacity.
			int status = KPM.KPM_CallProcessProc( hKPM, 
				KPM.MSG_GET, nSettingID, 0, strValue,
				strValue.Capacity );
			// KER_OK and KER_PARAMID both count as success; any other status goes to KPMError with
			// the setting name in the message.
			if ( status != KPM.KER_OK && KPM.KER_PARAMID != status)
			{
				KPMError error = new KPMError( status,
					c_strModuleIDKPMAPI, string.Format(
					Resources.KPMGetSettingStringFromKPMException, 
					strSettingName) );
				error.Throw();
			}
		}
		/// <summary>
		/// Throws ToolkitException for any status other than KER_OK; with strError "Cannot set" and
		/// status -25 the message is "Cannot set -25".
		/// </summary>
		private static void CheckStatus( int nStatus, string strError ) 
		{
			if ( nStatus != KPM.KER_OK)
			{
				string strFinalError = string.Format( "{0} {1}", strError, nStatus );
				throw new ToolkitException( null, strFinalError );
			}
		}
		/// <summary>
		/// Sends the string with MSG_SET, its character count as size, and throws through
		/// CheckStatus on failure.
		/// </summary>
		public static void SetSettingStringToKPM( int hKPM, int nSettingID, 
			string strValue, string strError)
		{   
			// A null strValue would fail at strValue.Length before the native call.
			int nStatus = KPM.KPM_CallProcessProc( hKPM, MSG_SET, nSettingID,
				0, strValue, strValue.Length );
			CheckStatus( nStatus, strError);
		}

		/// <summary>
		/// Passes null as the entry procedure name; the new handle comes back in hKPM.
		/// </summary>
		public static void CreateKPM( string strKPMFullName, ref int hKPM, string strError ) 
		{	
			int nStatus = KPM.KPM_ProcessCreate( strKPMFullName, null, ref hKPM );
			CheckStatus( nStatus, strError);
		}

		/// <summary>
		/// Destroys the process and always clears the handle.
		/// </summary>
		public static void DestroyKPM( ref int hKPM, string strError )
		{
			// A failed destroy is swallowed, including the exception CheckStatus throws, so the
			// caller never sees strError.
			try
			{
				int nStatus = KPM.KPM_ProcessDestroy( hKPM );
				CheckStatus( nStatus, strError);
			}
			catch {}
			// Runs whether or not destroy succeeded, so the handle is never reused.
			hKPM = 0;
		}

		/// <summary>
		/// Raw form: sends MSG_EXECUTEMETHOD with the method in index and zero parameter and size,
		/// returning the status unchanged.
		/// </summary>
		public static int CallMethod( int hKPM, int nMethod )
		{
			return KPM_CallProcessProc( hKPM, KPM.MSG_EXECUTEMETHOD,
				nMethod, 0, 0, 0);
		}
		/// <summary>
		/// Checked form: a non-OK status becomes a KPMAPIException whose message is strError, a
		/// newline and the status text from ToolkitManager.StatusToErrorText.
		/// </summary>
		public static void CallMethod( int hKPM, int nMethod, string strError ) 
		{
			int nStatus = CallMethod( hKPM, nMethod );
			if (nStatus != KPM.KER_OK)
			{
                throw new KPMAPIException( nStatus,
                    strError + "\n" + ToolkitManager.StatusToErrorText( nStatus ) );
			}
		}
        /// <summary>
        /// Exception that carries the native status in ErrorCode, so callers can act on the code
        /// rather than parse the message.
        /// </summary>
        public class KPMAPIException : ToolkitException
        {
            private int m_errorCode = 0;

            public int ErrorCode
            {
                get { return m_errorCode; }
                set { m_errorCode = value; }
            }

            /// <summary>
            /// The first base argument is null; the message is passed on as given.
            /// </summary>
            public KPMAPIException( int KPMErrorCode, string str ) :
                base( null, str )
            {
                this.ErrorCode = KPMErrorCode;
            }
        } 

		/// <summary>
		/// Executes a method with a string parameter; size is sent as 0 rather than the string
		/// length, and failures throw through CheckStatus.
		/// </summary>
		public static void CallMethodWithStringParam( int hKPM, int nMethod, 
			string strParam, string strError) 
		{
			int nStatus = KPM_CallProcessProc( hKPM, MSG_EXECUTEMETHOD, 
				nMethod, 0, strParam, 0 );			
			CheckStatus( nStatus, strError);			
		}
		/// <summary>
		/// Writes one int setting, size DWORDSIZE; only KER_OK counts as success, and unlike the
		/// getters KER_PARAMID is also reported.
		/// </summary>
		public static void SetSimpleSetting( int hKPM, int nSetting, 
			int nValue, string strSettingName )
		{
			int status = KPM.KPM_CallProcessProc( hKPM, KPM.MSG_SET, nSetting, 0, nValue,
				KPM.DWORDSIZE );
			if (status != KPM.KER_OK )
			{
				KPMError error = new KPMError( status,
					c_strModuleIDKPMAPI, string.Format(
					Resources.KPMSetSimpleSettingException , 
					strSettingName) );
				error.Throw();
			}
		}

		/// <summary>
		/// Reads one int setting into nValue; KER_PARAMID is accepted like KER_OK, and nValue then
		/// holds whatever the call left in it.
		/// </summary>
		public static void GetSimpleSetting( int hKPM, int nSetting, ref int nValue,
			string strSettingName ) 
		{
			int status = KPM.KPM_CallProcessProc( hKPM, KPM.MSG_GET, nSetting, 0, 
				ref nValue, KPM.DWORDSIZE );
			if (status != KPM.KER_OK  && KPM.KER_PARAMID != status)
			{
				KPMError error = new KPMError( status, 
					KPM.c_strModuleIDKPMAPI, 
					string.Format(Resources.KPMGetSimpleSettingException, 
					strSettingName) );    
				error.Throw();
			}
		}

        /// <summary>
        /// This method is used to invoke dialog in Kpm310.dll driver.
        /// </summary>
        /// <param name="hKPM"></param>
        /// <param name="hwnd"></param>
        public static void DisplayScannerDialog( int hKPM, int hwnd )
        {
            // The probe also sets the active dialog to DIALOGMORESETTINGS, so the MSG_DIALOG that
            // follows opens that dialog.
            if ( HasScannerDriverDialog( hKPM ) )
            {
                // The window handle travels in the param argument; index, setting and size are 0.
                int status = KPM_CallProcessProc( hKPM, KPM.MSG_DIALOG, 0, 0,
                    hwnd, 0 );
                // OK and user cancel are both accepted; any other status goes to KPMError with the
                // more-settings dialog message.
                if ( status != KPM.KER_OK && status != KPM.KER_USER_CANCELLED )
                {
                    KPMError error = new KPMError( status,
                        c_strModuleIDKPMAPI,
                        Resources.KPMPopMoreDialogException );
                    error.Throw();
                }
            }
        }
		/// <summary>
		/// Probes for a driver dialog by trying to set the active dialog; any exception from
		/// SetSimpleSetting counts as no dialog.
		/// </summary>
		public static bool HasScannerDriverDialog( int hKPM ) 
		{
			bool bHas = true;
			try
			{
				// Side effect: on success the active dialog stays set to DIALOGMORESETTINGS.
				SetSimpleSetting( hKPM, KPM.SET_uACTIVEDIALOG, KPM.DIALOGMORESETTINGS, 
					KPM.c_DIALOGMORESETTINGS );
			}
			catch {bHas = false;}
			return bHas;
		}

		public static void DisplayVrsSettings( int hKPM, int hwnd )
		{		
			// Selects the advanced settings dialog, then shows it with the window handle as
			// parameter; a failed selection throws here.
			SetSimpleSetting( hKPM, KPM.SET_uACTIVEDIALOG, KPM.DIALOGADVANCEDSETTINGS, 
				KPM.c_DIALOGADVANCEDSETTINGS );
			// The status of the dialog call is not examined, so a cancel or failure returns
			// silently.
			KPM.KPM_CallProcessProc( hKPM, KPM.MSG_DIALOG, 0, 0,
				hwnd, 0 );
		}

		/// <summary>
		/// Resolves an INI file name into the caller's buffer of nSize characters; any non-OK
		/// status goes to KPMError with the text ResolveINIFile.
		/// </summary>
		public static void ResolveINIFile( string lpszIniFile,
			StringBuilder lpszResolvedINIFile, int nSize )
		{
			int status = KCLResolveINIFile( lpszIniFile,
				lpszResolvedINIFile, nSize , 0 );   
			if ( status != KPM.KER_OK )
			{
				KPMError error = new KPMError( status,
					c_strModuleIDKPMAPI, c_ResolveINIFile );
				error.Throw();	     			
			}
		}
		/// <summary>
		/// KAS statuses below 0 are errors, above 0 warnings, and 0 is neither.
		/// </summary>
		public static bool KAS_IsError( int kasStatus )
		{
			return kasStatus < 0 ;
		}

		public static bool KAS_IsWarning( int kasStatus )
		{
			return kasStatus > 0;
		}

		/// <summary>
		/// Writes one DWORD into a bag; any non-zero status, a positive warning included, goes to
		/// KPMError with the text KASSetSetting.
		/// </summary>
		public static void KASSetSetting( System.IntPtr bag, string setting,
			string type, int val )
		{
			int status = KAS_SetSettingDword( bag, setting, type, val );

			if ( status != KPM.KER_OK )
			{
				KPMError error = new KPMError( status,
					c_strModuleIDKPMAPI, c_KASSetSetting );
				error.Throw();
			}
		}
		#endregion // support function
	}
}
