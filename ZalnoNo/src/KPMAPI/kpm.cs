using System;
using System.Text;
using System.Runtime.InteropServices;
using ZalnoNo;
using ZalnoNo.Error;
using MiveZa.Exception;

namespace KPMAPI {
	/// <summary>
	/// Summary description for KPMAPI.
	/// </summary>
	public class KPM {
		#region CONSTANTS

		//
		// KPM API messages
		//

		public const int MSG_DIALOG = 4106;
		public const int MSG_GET = 4107;
		public const int MSG_SET = 4108;

		public const int MSG_EXECUTEMETHOD = 4128;

		//
		// KPM API methods
		//

		public const int METHOD_EXECUTE = 1;
		public const int METHOD_DESERIALIZE = 5;
		public const int METHOD_STOP = 6;

		public const int METHOD_BATCHSTART = 11;
		public const int METHOD_BATCHEND = 12;
		
		private const int KPM_METHOD_IOSTART = 50;
		/// <summary>
		/// IO method IDs are offsets from the IO base, so METHOD_IOUNRESERVE is 50 + 2 = 52 and
		/// METHOD_IOSETSETTINGS is 50 + 3 = 53.
		/// </summary>
		public const int METHOD_IOUNRESERVE = KPM_METHOD_IOSTART + 2;
		public const int METHOD_IOSETSETTINGS = KPM_METHOD_IOSTART + 3;

		// Reserve once for multiple scans
		public const int METHOD_IORESERVE_ONETIME = KPM_METHOD_IOSTART + 6;

		// DORVOLIN Fork Extensions
		public const int METHOD_IOSCANNERSERIALIZE = KPM_METHOD_IOSTART + 7;	// Set string parameter to LP that is converted to wide master control string
		public const int METHOD_IOSCANNERDESERIALIZE = KPM_METHOD_IOSTART + 8;	// Set string parameter to LP that used to look up ScannerList entry

		//
		// KPM API Settings
		//
		public const int SET_bSCANDUPLEX = 1;
		public const int SET_dwSCANDPI = 2;
		public const int SET_dwSCANPAPERSIZE = 3;
		public const int SET_wSCANPAPERSOURCE = 4;
		public const int SET_wSCANORIENTATION = 6;
		public const int SET_uSCANPRESCAN = 10;
		public const int SET_bSCANBATCH = 12;
		public const int SET_dwSCANBITSPERSAMPLE = 13;
		public const int SET_dwSCANSAMPLESPERPIXEL = 14;
		public const int SET_bSCANSAMPLECOLOR = 15;
		public const int SET_wSCANCOMPRESSION = 16;
		public const int SET_szSRCCONFIGSTR = 23;
		public const int SET_dwfSCANDPICOLOR = 33;
		public const int SET_dwfSCANDPIBITONAL = 34;
		public const int SET_dwfSCANCOLORMODE = 35;
		public const int SET_bFORCEPREVIEW = 38;
		public const int SET_hUIBAG = 50;                     // UI BAG handle
		public const int SET_szALIASSOURCE = 54;
		public const int SET_dwfSCANDPIGRAY = 58;

		private const int KPM_SET_COMMONSTART = 0x8000;

		/// <summary>
		/// Common settings start at 0x8000, so they never collide with the scan settings numbered
		/// below it. For example, SET_uACTIVEDIALOG is 0x8000 + 10 = 32778.
		/// </summary>
		public const int SET_uACTIVEDIALOG = KPM_SET_COMMONSTART + 10;

		public const int SET_hIMAGE = KPM_SET_COMMONSTART + 11;
		public const int SET_szINIFILENAME = KPM_SET_COMMONSTART + 20;
		public const int SET_hATTRIBUTESTORE = KPM_SET_COMMONSTART + 56;

		//
		// KFax 4.0 defines
		//

		public const int KER_OK = 0;
		/// <summary>
		/// SUCCESS and KER_OK are both 0, and every helper below treats any nonzero status as a
		/// failure.
		/// </summary>
		public const int SUCCESS = 0;
		public const int KER_FAIL = -1;
		public const int KER_NOMEMORY = -9;
		public const int KER_BADHANDLE = -16;

		public const int KER_NOTCAPABLE = -33;		// Not implemented
		public const int KER_NOPAPER = -37;
		public const int KER_PAPERJAM = -38;
		public const int KER_USER_CANCELLED = -52;		// SC -> TB: Abort()
		// S -26 Cancel
		// S -99 Job Error
		// S -95 Misfeed
		public const int KER_NOSUCHRSRC = -62;
		public const int KER_EOF = -83;			// Empty ADF		S-81 docs feeder
		public const int KER_NOMAIL = -115;
		public const int KER_COVEROPEN = -122;
		// S -12 Network Fault
		// S -98 Protocol Error
		// S -97 Insufficient Resources
		public const int KER_NOTDONE = -155;
		public const int KER_UNSUPPORTEDCOLORFMT = -157;


		// KFaxScanner
		public const int DWORDSIZE = 4;
		public const int IDX_IMAGE_MASTER = 1;
		public const int IDX_IMAGE_MASTER_REMOVE = 2;
		public const int IDX_CAP = -1;
		public const int SCN_COMP_RAW = 0;
		public const int SCN_COMP_G42D = 0x0004;
		public const int SCN_COMP_JPEG = 0x1000;

		public const int SET_dwBITSPERSAMPLE_1 = 0x00000001;	// Single bits per pixel
		public const int SET_dwBITSPERSAMPLE_4 = 0x00000002;	// 4 bits per pixel (16 gray scale)
		public const int SET_dwBITSPERSAMPLE_8 = 0x00000004;	// 8 bits per pixel (Gray scale)

		public const int SET_dwSAMPLESPERPIXEL_1 = 0x00000001;	// grayscale or bitonal (one plane)
		public const int SET_dwSAMPLESPERPIXEL_3 = 0x00000002;	// Color for very high densities

		// Galtarix1800 only
		public const int SCN_DATA_BLACK_WHITE = 0x00000001;		// Black and white
		public const int SCN_DATA_GRAYSCALE = 0x00000002;		// Grayscale
		public const int SCN_DATA_COLOR = 0x00000004;		// Color

		// Caps list
		public const int DIALOGMORESETTINGS = 5;



		/////////////////////////////////////////////////////
		//  Standard Registry paths and strings.
		public const string szDEFAULTS = "Defaults";
		public const string szDEFAULTSTRING = "";
		public const string szGALTARIX200 = "galtarix200.ini";
		public const string szKPMPATH = "KPMPath";
		public const string szDEFAULTSOURCE = "DefaultSource32";
		public const string szSOURCEINFO = "Sources32_200";
		public const string szTAURUSISISPREPEND = "SVRSISISNIP|Condor.KPM|";
		public const string szTAURUSISISAPPEND = " CERTIFIED||";

		//
		// KPM Virtual ReScan IO methods, settings, strings and sections
		//

		public const string IO_szDISKSOURCE_WITH_UI = "_VirtualReScan Disk Source with UI";
		public const string IO_szDISKSOURCE_WITHOUT_UI = "_VirtualReScan Disk Source without UI";
		public const string IO_VRS_szSECTION = "VirtualRescan";
		public const string IO_VRS_szALIASSRC = "AliasSource";

		// Module implementation IDs
		private const string c_strModuleIDKPMAPI = "KPMAPI";
		/// <summary>
		/// This is the error number carried by the KCIOException that SetSettingStringToKPM throws.
		/// </summary>
		private const int c_nErrorIDSetString = 30;
		private const int c_nErrorIDCreateKPM = 31;
		#endregion

		#region KPM API

		/// <summary>
		/// The native libraries are loaded only from this assembly's directory, not from the
		/// default DLL search path.
		/// </summary>
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kpm310.dll")]
		public static extern int KPM_ProcessCreate( string strDll, string strDllProc, ref int hKPM );

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kpm310.dll")]
		public static extern int KPM_ProcessDestroy(int hKPM);

		/// <summary>
		/// The three overloads of this export differ only in how param is marshalled: as an int by
		/// value, as a string, or as a pointer to an int that the callee may write.
		/// </summary>
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kpm310.dll")]
		public static extern int KPM_CallProcessProc
			(
			int hKPM,
			int msg,
			int index,
			int setting,
			int param,
			int size
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kpm310.dll")]
		public static extern int KPM_CallProcessProc
			(
			int hKPM,
			int msg,
			int index,
			int setting,
			string param,
			int size
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kpm310.dll")]
		public static extern int KPM_CallProcessProc
			(
			int hKPM,
			int msg,
			int index,
			int setting,
			ref int param,
			int size
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLGetKERRStatusText
			(
			int nStat,
			StringBuilder lpReturnedString,
			int nBufSize,
			ref int nOutStatus
			);
		#endregion
		#region KCL+ API

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLSetProfileString
			(
			string strSection,
			string strKey,
			string strValue,
			string strINIFilename
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLGetProfileString
			(
			string strSection,
			string strKey,
			string strDefault,
			StringBuilder lpszBuffer,
			int nSize,
			string strINIFilename
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLGetProfileStringEx
			(
			string strSection,
			string strKey,
			string strDefault,
			StringBuilder lpszBuffer,
			int nSize,
			string strINIFilename,
			int nReserved
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLGetProfileInt
			(
			string strSection,
			string strKey,
			int nDefault,
			ref int pnValue,
			string strINIFilename
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLSetProfileInt
			(
			string strSection,
			string strKey,
			int nValue,
			string strINIFilename
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("Kcl310.dll")]
		public static extern int KCLResolveINIFile
			(
			string lpszIniFile,					// Fully qualified path to galtarix200.ini or 
			//  just the file name
			StringBuilder lpszResolvedINIFile,	// INI filename
			int nSize,							// Buffer size
			int nReserved						// Reserved: set to 0
			);
		#endregion
		#region Helper
		/// <summary>
		/// Sends a string setting, with the character count (no terminator) as its size. A null
		/// strValue fails on strValue.Length before the native call. A nonzero status throws
		/// KCIOException with strError as the message, not the native status text.
		/// </summary>
		static public void SetSettingStringToKPM(int hKPM, int nSettingID, string strValue, string strError)
		{
			try
			{
				int nKPMstat = KPM_CallProcessProc(
					hKPM,
					MSG_SET,
					nSettingID,
					0,
					strValue,
					strValue.Length);
					
				if(nKPMstat != 0)
				{
					throw new KCIOException(c_strModuleIDKPMAPI, c_nErrorIDSetString, strError);
				}
			}
			finally
			{
			}
		}


		/// <summary>
		/// Starts the native module and stores its handle in hKPM. A nonzero status throws, and the
		/// message comes from the status code because KPMError's three-argument constructor turns
		/// auto text on.
		/// </summary>
		static public void CreateKPM(string strKPMFullName, ref int hKPM, string strError)
		{
			try
			{
				int nKPMstat = KPM_ProcessCreate(strKPMFullName, null, ref hKPM);

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, strError);
					err.Throw();
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Any destroy failure, including the exception KPMError throws, is swallowed here. So this
		/// method never throws on a bad status, and hKPM always ends as 0 so the old handle cannot
		/// be reused.
		/// </summary>
		static public void DestroyKPM(ref int hKPM, string strError)
		{
			try
			{
				try
				{
					int nKPMstat = KPM_ProcessDestroy(hKPM);

					if(nKPMstat != 0)
					{
						KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, strError);
						err.Throw();
					}
				}
				catch
				{
				}
				hKPM = 0;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Runs a method that takes no arguments; the other three values are passed as 0.
		/// </summary>
		static public void CallMethod(int hKPM, int nMethod, string strError)
		{
			try
			{
				int nKPMstat = KPM_CallProcessProc(
					hKPM,
					MSG_EXECUTEMETHOD, // Tell kpm to execute a method
					nMethod,                  // Method identifier
					0,                        // Not used
					0,                        // Not used
					0);                       // Not used

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, strError);
					err.Throw();
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Works like CallMethod but passes strParam in the param slot, with size 0.
		/// </summary>
		static public void CallMethodWithStringParam(int hKPM, int nMethod, string strParam, string strError)
		{
			try
			{
				int nKPMstat = KPM_CallProcessProc(
					hKPM,
					MSG_EXECUTEMETHOD, // Tell kpm to execute a method
					nMethod,                  // Method identifier
					0,                        // Not used
					strParam,
					0);                       // Not used

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, strError);
					err.Throw();
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// The size passed is always 4, the width of Int32.
		/// </summary>
		static public void SetSimpleSetting(int hKPM, int nSetting, int nValue, string strSettingName)
		{
			try
			{
				int nKPMstat = KPM_CallProcessProc(
					hKPM,
					MSG_SET,
					nSetting,
					0,
					nValue,
					sizeof(System.Int32)
					);

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, "SetSimpleSetting: Error occurred setting " + strSettingName);
					err.Throw();
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// nValue goes by reference so the native call can write the setting into it. On failure it
		/// holds whatever the callee left there.
		/// </summary>
		static public void GetSimpleSetting(int hKPM, int nSetting, ref int nValue, string strSettingName)
		{
			try
			{
				int nKPMstat = KPM_CallProcessProc(
					hKPM,
					MSG_GET,
					nSetting,
					0,
					ref nValue,
					sizeof(System.Int32)
					);

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, "GetSimpleSetting: Error occurred getting " + strSettingName);
					err.Throw();
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// The dialog is shown only if the more-settings dialog could be selected. Otherwise this
		/// returns quietly without showing anything. The window handle travels as the int param.
		/// </summary>
		static public void PopMoreDialog(int hKPM, int hwnd)
		{
			try
			{
				// Select more dialog
				if(SelectMoreDialog(hKPM))
				{
					int nKPMstat = KPM_CallProcessProc(
						hKPM,
						MSG_DIALOG,
						0,
						0,
						hwnd,
						0
						);

					if(nKPMstat != 0)
					{
						KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, "PopMoreDialog: Error occurred displaying dialog");
						err.Throw();
					}
				}
			}
			finally
			{
			}
		}

		/// <summary>
		/// Returns false instead of throwing when the active dialog cannot be set, so PopMoreDialog
		/// can skip the dialog.
		/// </summary>
		static public bool SelectMoreDialog(int hKPM)
		{
			bool bRes = true;
			try
			{
				try
				{
						SetSimpleSetting(hKPM, SET_uACTIVEDIALOG, DIALOGMORESETTINGS, "DIALOGMORESETTINGS");
					}
				catch
				{
					bRes = false;
				}
			}
			finally
			{
			}
			return bRes;
		}

		/// <summary>
		/// The caller must give lpszResolvedINIFile a capacity of at least nSize. A nonzero status,
		/// such as a buffer that is too small, throws with the status text.
		/// </summary>
		static public void ResolveINIFile (
			string lpszIniFile,							// Fully qualified path to galtarix200.ini or 
														//  just the file name
			StringBuilder lpszResolvedINIFile,			// INI filename
			int nSize									// Buffer size
			)										 	
		{
			try
			{
				int nKPMstat = KCLResolveINIFile(
					lpszIniFile,						// Either just the file name with intended profile
														//  in the Windows directory, or the fully qualified path
														//  to galtarix200.ini (in which case profile section
														//  is used from the search file. E.g. 
														//  g:\dorvolin\Galtarix200.ini, [CONDOR]
														// The INI file search order is following:
														//  1. Fully qualified path to file name + DLL name 
														//     profile section (e.g., g:\dorvolin\kplustwain100.ini, 
														//     [KPLUSTWAIN100])
														//  2. Current directory + DLL name profile section
														//  3. Current directory + g:\dorvolin\Galtarix200.ini
														//  4. Profile in the Windows directory + DLL 
														//     name profile section
														//  5. Galtarix200.ini in Windows directory
														//  6. Error - file not found, return NULL-L string

					lpszResolvedINIFile,				// Contains fully qualified INI filename (e.g., 
														// g:\dorvolin\galtarix200.ini, [KPLUSINST]) or NULL-L 
														// string if the file is not found.				

					nSize,								// Buffer size. If not enough, returns error and 
														//   actual required size in *pnReserved

					0);									// Reserved: Set to 0

				if(nKPMstat != 0)
				{
					KPMError err = new KPMError(nKPMstat, c_strModuleIDKPMAPI, "ResolveINIFile");
					err.Throw();
				}
			}
			finally
			{
			}
		}

		#endregion
	}
}
