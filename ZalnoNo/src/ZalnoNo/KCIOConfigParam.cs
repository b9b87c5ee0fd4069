/*
 * Wraps native exports that read and write configuration values addressed by a category path and,
 * for single values, a parameter name. Each wrapper checks the native return code and, when it is
 * nonzero, passes it to KPMError, whose Throw fetches status text and raises a KCIOException
 * carrying that code, so callers can compare Error with the KPM KER_ constants. String reads call
 * the native side twice: first with no buffer to learn the length, then with a buffer of that
 * capacity. A parameter set travels as one ANSI block of zero-terminated strings in COM task
 * memory.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;

using ZalnoNo.Error;
using MiveZa.Exception;	// Used to access to Error property of exception

namespace ZalnoNo
{
	/// <summary>
	/// Summary description for KCIOConfigParam.
	/// </summary>
	public class KCIOConfigParam
	{
		//
		// Exported functions
		//

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_GetConfigParamStr
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamName,
			[MarshalAs(UnmanagedType.LPStr)] System.Text.StringBuilder pszParamValue,
			ref Int32 pnParamSize,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamDfltValue
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_SetConfigParamStr
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamName,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamValue
			);

		/// <summary>
		/// The default arrives through a pointer, and the wrappers below pass either the address of
		/// a caller's default or a zero pointer.
		/// </summary>
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_GetConfigParamInt
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamName,
			out Int32 pnParamValue,
			IntPtr pnParamDfltValue
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_SetConfigParamInt
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			[MarshalAs(UnmanagedType.LPStr)] String pszParamName,
			Int32 nParamValue
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_GetConfigParamSet
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			IntPtr pszParamValue,
			ref Int32 pnParamSize
			);

		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		[DllImport("ZalnoNo.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static private extern int KCIO_SetConfigParamSet
			(
			[MarshalAs(UnmanagedType.LPStr)] String pszCategoryPath,
			IntPtr pszParamValue,
			ref Int32 pnParamSize
			);

		// Module implementation IDs
		private const string c_strModuleIDKCIOAPI = "KCIOConfigParam";
		/// <summary>
		/// These names are given to KPMError as the module name and end up in the Module property
		/// of the thrown KCIOException.
		/// </summary>
		private const string c_strModuleIDGETCONFIGPARAMSTR = "GetConfigParamStr";
		private const string c_strModuleIDSETCONFIGPARAMSTR = "SetConfigParamStr";
		private const string c_strModuleIDGETCONFIGPARAMINT = "GetConfigParamInt";
		private const string c_strModuleIDSETCONFIGPARAMINT = "SetConfigParamInt";

		public KCIOConfigParam()
		{
		}

		//
		// String parameters
		//

		static public void SetConfigParamStr(string strCategoryPath, string strParamName, string strParamValue)
		{
			int nRes = KCIO_SetConfigParamStr(strCategoryPath, strParamName, strParamValue);

			if(nRes != 0)
			{
				// The description is empty because autotext is on, so Throw takes the message from
				// the native status text lookup instead.
				KPMError err = new KPMError(nRes, c_strModuleIDSETCONFIGPARAMSTR, "", true);
				err.Throw();
			}
		}

		static public void GetConfigParamStr(string strCategoryPath, string strParamName, out string strParamValue)
		{
			// Get parameter string length
			Int32 nLength = 0;
			// This first pass has no buffer; on success, nLength holds the size used to allocate
			// the buffer for the second pass.
			int nRes = KCIO_GetConfigParamStr(strCategoryPath, strParamName, null, ref nLength, null);

			if(nRes != 0)
			{
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}

			// The StringBuilder capacity is the length from the first pass, and the same nLength
			// is passed back by reference as the buffer size.
			StringBuilder  buff = new StringBuilder(nLength);
			nRes = KCIO_GetConfigParamStr(strCategoryPath, strParamName, buff, ref nLength, null);

			if(nRes == 0)
			{
				strParamValue= buff.ToString();
			}
			else
			{
				strParamValue = "";
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}
		}

		static public void SetConfigParamSet(string strCategoryPath, string[] strParamValues)
		{
			try
			{
				// Get parameter string length
				Int32 nLength = 0;
				IntPtr pBuf = IntPtr.Zero;
				uint ind = 0;

				for(int i = 0; i < strParamValues.Length; i++)
				{
					// Null or empty strings are skipped, so they leave no entry in the block.
					if(strParamValues[i] == null || strParamValues[i].Length == 0)
						continue;

					// Example: for {"ab", "cde"}, nLength grows to 4 and then 9, while ind, the
					// write offset, ends at 7 after writing a, b, 0, c, d, e, 0.
					nLength += strParamValues[i].Length + 2;

					if(i == 0)
						pBuf = Marshal.AllocCoTaskMem(nLength);
					else
						pBuf = Marshal.ReAllocCoTaskMem(pBuf, nLength);

					for(int j = 0; j < strParamValues[i].Length; j++)
						Marshal.WriteByte(new IntPtr((long)pBuf + ind++), (byte)strParamValues[i][j]);
					Marshal.WriteByte(new IntPtr((long)pBuf + ind++), 0);
				}
			
				if(pBuf != IntPtr.Zero)
				{
					// An extra zero after the last string's terminator marks the end of the set.
					Marshal.WriteByte(new IntPtr((long)pBuf+ind), 0);
			
					int nRes = KCIO_SetConfigParamSet(strCategoryPath, pBuf, ref nLength);

					if(nRes != 0)
					{
						KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
						err.Throw();
					}

					Marshal.FreeCoTaskMem(pBuf);
				}
			}
			catch (System.OutOfMemoryException)
			{
				// An allocation failure becomes KER_NOMEMORY (-9), so callers get the same
				// KCIOException type as for native errors.
				KPMError err = new KPMError(KPMAPI.KPM.KER_NOMEMORY, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}
		}

		static public void GetConfigParamSet(string strCategoryPath, out string[] strParamValues)
		{
			// This is set first, so the caller's variable holds null if an exception is thrown
			// after this point.
			strParamValues = null;
            try
			{
                int nLength = 0;
				IntPtr pBuf;

				// Get parameter string length
				int nRes = KCIO_GetConfigParamSet(strCategoryPath, IntPtr.Zero, ref nLength);

                if (nRes != 0)
				{
					KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
					err.Throw();
				}

                // This unmanaged buffer is sized from the first pass and is filled by the second
                // native call.
                pBuf = Marshal.AllocCoTaskMem(nLength);
				StringBuilder  buff = new StringBuilder(nLength);

				nRes = KCIO_GetConfigParamSet(strCategoryPath, pBuf, ref nLength);

				if(nRes == 0)
				{
                    // Copies nLength - 2 bytes, one char per byte, leaving out the last two bytes;
                    // when nLength is 2 or less, nothing is copied.
                    for (int i = 0; i < nLength - 2; i++)
						buff.Append((char)Marshal.ReadByte(new IntPtr((long)pBuf + i)));

					Marshal.FreeCoTaskMem(pBuf);

					// Splitting on the zero separators gives one entry per string, so "ab\0cde"
					// becomes {"ab", "cde"}, and an empty buffer becomes a single empty string.
					strParamValues = buff.ToString().Split('\0');
				}
				else
				{
					KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
					err.Throw();
				}
			}
			catch (System.OutOfMemoryException)
			{
				KPMError err = new KPMError(KPMAPI.KPM.KER_NOMEMORY, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}
		}

		/// <summary>
		/// This convenience form returns null when the native layer reports KER_NOSUCHRSRC (-62)
		/// and rethrows any other KCIOException.
		/// </summary>
		static public string GetConfigParamStr(string strCategoryPath, string strParamName)
		{
			string strParamValue;
			
			try
			{
				GetConfigParamStr(strCategoryPath, strParamName, out strParamValue);
			}
			catch (KCIOException ex)
			{
				if (ex.Error == KPMAPI.KPM.KER_NOSUCHRSRC)
					return null;
				else
					throw;
			}

			return strParamValue;
		}

		static public void GetConfigParamStr(string strCategoryPath, string strParamName, out string strParamValue, string strParamDfltValue)
		{
			// Get parameter string length
			Int32 nLength = 0;
			// This is the same two-pass read as the overload without a default, but both passes
			// hand strParamDfltValue to the native call.
			int nRes = KCIO_GetConfigParamStr(strCategoryPath, strParamName, null, ref nLength, strParamDfltValue);

			if(nRes != 0)
			{
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}

			StringBuilder  buff = new StringBuilder(nLength);
			nRes = KCIO_GetConfigParamStr(strCategoryPath, strParamName, buff, ref nLength, strParamDfltValue);

			if(nRes == 0)
			{
				strParamValue= buff.ToString();
			}
			else
			{
				strParamValue = "";
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMSTR, "", true);
				err.Throw();
			}
		}

		//
		// Int32 parameters
		//

		static public void SetConfigParamInt(string strCategoryPath, string strParamName, Int32 nParamValue)
		{
			int nRes = KCIO_SetConfigParamInt(strCategoryPath, strParamName, nParamValue);

			if(nRes != 0)
			{
				KPMError err = new KPMError(nRes, c_strModuleIDSETCONFIGPARAMINT, "", true);
				err.Throw();
			}
		}

		static public void GetConfigParamInt(string strCategoryPath, string strParamName, out Int32 pnParamValue, Int32 nParamDfltValue)
		{
			pnParamValue = 0;

			int nRes = 0;

			unsafe
			{
				 // &nParamDfltValue is the address of this method's own copy of the default and is
				 // valid only during the call; this block needs the assembly compiled with unsafe
				 // code allowed.
				 nRes = KCIO_GetConfigParamInt(strCategoryPath, strParamName, out pnParamValue, new IntPtr(&nParamDfltValue));
			}

			if(nRes != 0)
			{
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMINT, "", true);
				err.Throw();
			}
		}

		static public void GetConfigParamInt(string strCategoryPath, string strParamName, out Int32 pnParamValue)
		{
			pnParamValue = 0;

			// new IntPtr() is a zero pointer, so no default value is passed, unlike the overload
			// above.
			int nRes = KCIO_GetConfigParamInt(strCategoryPath, strParamName, out pnParamValue, new IntPtr());

			if(nRes != 0)
			{
				KPMError err = new KPMError(nRes, c_strModuleIDGETCONFIGPARAMINT, "", true);
				err.Throw();
			}
		}

		/// <summary>
		/// Returns the value directly and lets any KCIOException escape, including KER_NOSUCHRSRC,
		/// unlike the string overload that maps that code to null.
		/// </summary>
		static public Int32 GetConfigParamInt(string strCategoryPath, string strParamName)
		{
			int nParam;
			GetConfigParamInt(strCategoryPath, strParamName, out nParam);

			return nParam;
		}
	}
}
