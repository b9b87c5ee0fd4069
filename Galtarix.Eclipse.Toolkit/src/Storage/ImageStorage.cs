using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit.Storage
{
   #region ImageStorage

   /// <summary>
   /// Static wrapper over the native imaging libraries. Every native call is made inside the shared
   /// Lock, so only one thread at a time talks to the libraries.
   /// </summary>
   public class ImageStorage
   {
      #region Win32

      /// <summary>
      /// Kernel32 is loaded from System32. The imaging DLLs below are loaded from the assembly's
      /// own folder.
      /// </summary>
      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.System32)]
      [DllImport("Kernel32.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int GetCurrentThreadId();

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern void KISInitialize();

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern void KISTerminate();

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISPDFCloseAll();
      
      // Uses KISPDFCloseAll to close all files opened using KISPDFOpen or KISPDFOpenOutputFiles. 
      // The files which are closed are saved to storage before closing.
      public static void Close()
      {
         lock (Lock)
         {
            KISPDFCloseAll();
         }
      }

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISImageOpen(string FileName, ref int hID);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISHidOpen(string filename, ref int hID);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISHidClose(int hID);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISGetLastErrorCode(out int Value);

      /// <summary>
      /// These are attribute ids passed to ICGetImageAttrInt. CIA_PAGECOUNT is read from page 0 and
      /// returns the count for the whole file.
      /// </summary>
      public const int CIA_wWIDTH = 10;  //image width (pixel). Set by CRC
      public const int CIA_wLENGTH = 11; //image length (pixel). Set by CRC
      public const int CIA_PAGECOUNT = -2; //returns image page count

      /// <summary>
      /// A page narrower or shorter than 16 pixels is flagged as too small by the size checks. Both
      /// limits apply, so a 100x10 page fails.
      /// </summary>
      public const int MIN_IMAGE_WIDTH = 16;
      public const int MIN_IMAGE_HEIGHT = 16;

      public enum ImageAttributesType: int
      {
         KIA_wWIDTH = 10,  //image width (pixel). Set by CRC
         KIA_wLENGTH = 11,  //image length (pixel). Set by CRC
         KIA_wHDPI = 15,  //horizontal resolution (dpi). Set by CRC
         KIA_wVDPI = 16,  //vertical resolution (dpi). Set by CRC
         KIA_wSAMPLESPERPIXEL = 25, //samples per pixel. For monochrome = 1, for color = 3
         KIA_wBITSPERSAMPLE = 26, //bits per sample. For monochrome = 1, for color = 8
         KIA_dwDATASIZE = 133, //license code size, this dwVal is long type
         KIA_dwCMPFMT = 143, //Image compression format.  Data is of type enum KCmpFmtEnum.  If not valid, KIA_CANT_HANDLE is returned.
         KIA_dwFMTFLAGS = 144, //Format flags
         KIA_bFRONTSIDE = 225 //Frontside True/False
      }

      public enum ConvertImageFlagsAttribute : int
      {
         eHIDTODIB = 1,
         eDIBTOHID = 2,
         eHIDTOCOMPRESSEDHIDLQ = 3,
         eHIDTOCOMPRESSEDHIDMQ = 4,
         eHIDTOCOMPRESSEDHIDHQ = 5,
         eHIDTOCOMPRESSEDHIDMA = 6
      }

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISGetImageAttribute(int hIDIn, int Attribute, out int Value);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISSetImageAttribute(int hIDIn, int Attribute, int Value);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISImageClose(int hID);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("KImagingServices.dll", CallingConvention = CallingConvention.StdCall)]
      private static extern int KISImageWritePage(string FileName, int hMem, int hGlobalBag);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ImgConvSameNameEx(string strInFilename, string strOutDirname, int nOutType, int nCompressionQuality, int nRotType, out int nNumPages, StringBuilder sbOutFileBuf, int nOutFileBufLen, int nNameType);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory)]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ImgConvSameNameExWithCompr(string strInFilename, string strOutDirname, int nOutType, int nCompressionQuality, int nRotType, out int nNumPages, StringBuilder sbOutFileBuf, int nOutFileBufLen, int nNameType, int nCompressionFormat, int hGlobalBag);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory) ]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ICOpenImage(string strInFilename);
      
      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory) ]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ICGetImageAttrInt(int nPageNum, int nAttrID, out int pnAttrValue);

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory) ]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ICCloseImage();

      [System.Runtime.InteropServices.DefaultDllImportSearchPaths(System.Runtime.InteropServices.DllImportSearchPath.AssemblyDirectory) ]
      [DllImport("ImgConv.dll", CallingConvention = CallingConvention.StdCall)]
      public static extern int ClipFileToBMP(string inFilename, string outFilename, int top, int left, int width, int height);
	
      #endregion Win32
      #region Input/Output types

      public enum FileTypeFlagsAttribute : int
      {
         eUnknown = 0,
         eTIFF = 1,
         eIMG = 2,
         ePCX = 3,
         eCALS = 4,
         eEMS = 5,
         eDDIF = 6,
         eASK = 7,
         eBMP = 8,
         eANSI = 9,
         ePCT = 10,
         eRLE = 11,
         eDIB = 12,
         eJFIF = 13,
         eMEM = 14,
         ePDF = 15,
         eFileTypeEnd = 16
      }

      public enum MultiPageFileSaveModeFlagsAttribute : int
      {
         overWite = 1,
         insert = 2,
         append = 3
      }

      public enum ImageTypeFlagsAttribute : int
      {
         original = 1,
         outputColor = 2,
         outputGray = 3,
         outputBitonal = 4
      }

      public enum DocumentTypeFlagsAttribute : int
      {
         singlePaged = 1,
         multiPaged = 2
      }

      public enum PageTypeFlagsAttribute : int
      {
         front = 1,
         back = 2
      }
		
      #endregion Input/Output types
      #region Public Methods and Properties
      /// <summary>
      /// Calls into the native library under the same Lock as every other call, so start-up cannot
      /// overlap work running on other threads.
      /// </summary>
      public static void Initialize()
      {
         lock (Lock)
         {
            KISInitialize();
         }
      }
      
      public static void Terminate()
      {
         lock (Lock)
         {
            KISTerminate();
         }
      }

      /// <summary>
      /// This one object serialises all native imaging calls in this class. Callers outside the
      /// class can take it through Lock to group several calls together.
      /// </summary>
      private static object m_Lock = new object();

      // global thread blocking synchronization object
      public static object Lock
      {
         get
         {
            return m_Lock;
         }
      }

      /// <summary>
      /// The path limit is public and mutable. A path of 127 characters or more is rejected with
      /// KPM_ERROR_SET_INCORRECT_LENGTH.
      /// </summary>
      public static int cImageFilePathLimit = 126;
      internal static int CheckFileNameLength(string filePath, bool bDisplayError)
      {
         if (filePath.Length > cImageFilePathLimit)
         {
            // The buffer capacity of 999 is also the length passed to the localizer, so the
            // message text is capped at that size.
            StringBuilder sb = new StringBuilder(string.Empty, 999);
            int curentErrorCode = (int) ReturnCode.KPM_ERROR_SET_INCORRECT_LENGTH;
            if(bDisplayError)
            {
               int retVal = 0;
               KPM.KCLGetKERRLocalizedStatusText(curentErrorCode, sb, sb.Capacity, ref retVal);
               ToolkitMessageBox.Show(sb.ToString() + ": " + filePath);
            }
            return curentErrorCode;
         }
         return 0;
      }

      #endregion Public Methods and Properties
      #region Internal Methods

      /// <summary>
      /// Opens Hid
      /// </summary>
      /// <param name="FileName">Name of the file</param>
      /// <returns>hID</returns>
      public static int OpenHid(string FileName)
      {
         lock (Lock)
         {
            int hID = 0 ;	
            // The native open receives the short (8.3) form of the path rather than the path
            // itself.
            int status = KISHidOpen(Utils.ToShortPathName(FileName), ref hID);

            if (status != (int)ReturnCode.None)
            {
               throw new StorageException(null, null, Resources.KISHidOpenBadStatusException, status, FileName);
            }

            return hID;
         }
      }

      /// <summary>
      /// Closes hID
      /// </summary>
      /// <param name="hID">The object ID that was returned from OpenHid</param>
      public static void CloseHid(int hID)
      {
         lock (Lock)
         {
            int status = KISHidClose(hID);
			
            if (status != (int) ReturnCode.None)
            {
               throw new StorageException(null, null, Resources.KISHidCloseBadStatusException, status, hID);
            }
         }
      }


      /// <summary>
      /// get the file size in bytes for the specified image file
      /// </summary>
      /// <param name="FileName"></param>
      /// <returns></returns>
      public static long FileSize(string FileName)
      {
         // A missing file reports size 0, the same as an empty file, so callers cannot tell the
         // two apart from this value.
         FileInfo fi = new FileInfo(FileName);
         if (!fi.Exists)
         {
            return 0;
        }
        return fi.Length;
      }

      /// <summary>
      /// Opens an image file per the KIS libraries
      /// </summary>
      /// <param name="FileName">Name of the file</param>
      /// <param name="hID">The hID of the open image as reference</param>
      public static void OpenImage(string FileName, ref int hID)
      {
         lock (Lock)
         {
            // The catch below also traps the StorageException thrown for a bad status and wraps it
            // again. Callers therefore always see KISImageOpenException, with any status error as
            // the inner exception.
            try
            {

               int status= KISImageOpen(Utils.ToShortPathName(FileName), ref hID);
               if(status != (int) ReturnCode.None)
               {
                  throw new StorageException(null, null, Resources.KISImageOpenBadStatusException, status, FileName);
               }
            }
            catch (Exception e)
            {
               throw new StorageException(null, e, Resources.KISImageOpenException, FileName);
            }
         }
      }

      /// <summary>
      /// Returns the attribute using the image attribute constants
      /// </summary>
      /// <param name="hIDIn">The image to get the attributes for</param>
      /// <param name="Attribute">The image attribute we want back (i.e. KIA_wWIDTH, KIA_wLENGTH, etc.)</param>
      /// <returns>returns the integer value of the image attribute we are looking for </returns>
      public static int GetImageAttribute(int hIDIn, int Attribute)
      {
         lock (Lock)
         {
            try
            {
               int hRetVal = 0;
               // The status returned by the native call is discarded. Only an exception leads to
               // the error path, so a failed lookup returns whatever the native side wrote, or 0.
               KISGetImageAttribute(hIDIn, Attribute, out hRetVal);
               return hRetVal;
            }
            catch (Exception e)
            {
               int retVal;
               int hInt;
               hInt = 0;

               // The library's last error code, not the exception, supplies the number recorded in
               // the StorageException.
               retVal = KISGetLastErrorCode(out hInt);
               throw new StorageException(null, e, Resources.KISGetImageAttributeException, hInt, Attribute);
            }
         }
      }

      /// <summary>
      /// Sets an image attribute using the image attribute constants
      /// </summary>
      /// <param name="hIDIn">The image to set attribute on</param>
      /// <param name="Attribute">The image attribute we want to set (i.e. KIA_wWIDTH, KIA_wLENGTH, etc.)</param>
      /// <param name="value">The value we want to set the attribute to</param>
      public static void SetImageAttribute(int hIDIn, ImageAttributesType Attribute, int value)
      {
         lock (Lock)
         {
            try
            {
               KISSetImageAttribute(hIDIn, (int) Attribute, value);
            }
            catch (Exception e)
            {
               int retVal;
               int hInt;
               hInt = 0;

               retVal = KISGetLastErrorCode(out hInt);
               // This reuses the message resource of the get path, so set failures are reported
               // with the same text as get failures.
               throw new StorageException(null, e, Resources.KISGetImageAttributeException, hInt, Attribute);
            }
         }
      }

      /// <summary>
      /// Closes an image
      /// </summary>
      /// <param name="hID">The image object ID (referenced via KISOpenImage or KISImageOpen) to close</param>
      public static void CloseImage(int hID)
      {
         lock (Lock)
         {
            // As in OpenImage, a bad status is thrown, caught and wrapped again as
            // KISImageCloseException.
            try
            {
               int status = KISImageClose(hID);

               if (status != (int) ReturnCode.None)
               {
                  throw new StorageException(null, null, Resources.KISImageCloseBadStatusException, status, hID);
               }
            }
            catch (Exception e)
            {
               throw new StorageException(null, e, Resources.KISImageCloseException, hID);
            }
         }
      }


        public static void WriteImage(string FileName, int hID)
        {
            lock (Lock)
            {
                try
                {
                    // Unlike the open calls, FileName is passed to the native writer as given,
                    // without short-path conversion.
                    int status = KISImageWritePage(FileName, hID, KPM.GlobalBag);

                    if (status != (int)ReturnCode.None)
                    {
                        throw new StorageException(null, null, Resources.KISImageWritePageBadStatusException, status,
                            FileName);
                    }
                }
                catch (Exception e)
                {
                    throw new StorageException(null, e, Resources.KISImageWritePageException, FileName);
                }
            }
        }

        /// <summary>
        /// Determines if an image is too small to keep the application from failing.
        /// </summary>
        /// <param name="imageFile">The Image file to check.</param>
        /// <param name="bTooSmall">Boolean set to true if 1 or more of the pages in the
        /// image is too small.</param>
        /// <returns>An error code returned by the image processing libraries</returns>
        public static int CheckImageSizeGivenImage(string imageFile, out bool bTooSmall)
        {
            // Callers can tell apart three cases: file not found (KPM_ERROR_OPEN_FILE), a
            // zero-byte file (KPM_ERROR_NO_PAGES), and a native open failure. In all three the
            // image is never opened, so nothing needs closing.
            lock (Lock)
            {
                bTooSmall = false;
                int status = (int)ReturnCode.None;
                if (!File.Exists(imageFile))
                {
                    status = ((int)ReturnCode.KPM_ERROR_OPEN_FILE);
                }
                else if (FileSize(imageFile) == 0L)
                {
                    status = ((int)ReturnCode.KPM_ERROR_NO_PAGES);
                }
                else
                {
                    status = ICOpenImage(Utils.ToShortPathName(imageFile));
                }
                if (status != (int)ReturnCode.None)
                {
                    return status;
                }
                int nPageCount = 0;
                // Each status assignment below overwrites the previous one. The method returns
                // only the result of the last attribute read.
                status = ICGetImageAttrInt(0, ImageStorage.CIA_PAGECOUNT, out nPageCount);
                // The scan stops at the first undersized page. A page count of 0 leaves bTooSmall
                // false.
                for (int i = 0; i < nPageCount; ++i)
                {
                    int nWidth = 0;
                    int nLength = 0;
                    status = ICGetImageAttrInt(i, ImageStorage.CIA_wWIDTH, out nWidth);
                    status = ICGetImageAttrInt(i, ImageStorage.CIA_wLENGTH, out nLength);
                    if ((nWidth < ImageStorage.MIN_IMAGE_WIDTH || nLength < ImageStorage.MIN_IMAGE_HEIGHT))
                    {
                        bTooSmall = true;
                        break;
                    }
                }
                // Only one image is open at a time through the IC* functions, so it must be closed
                // before the Lock is released.
                ICCloseImage();
                return status;
            }
        }

        /// <summary>
        /// Determines if an image page is too small to keep the application from failing.
        /// </summary>
        /// <param name="imageFile">The Image file to check.</param>
        /// <param name="nPage">The page of the image to check</param>
        /// <param name="bTooSmall">Boolean set to true if the one page of the image is too small.</param>
        /// <returns>An error code returned by the image processing libraries</returns>
        public static int CheckImageSizeGivenImageAndPageNumber(string imageFile, int nPage, out bool bTooSmall)
        {
            lock (Lock)
            {
                bTooSmall = false;
                int status = (int)ReturnCode.None;
                if (!File.Exists(imageFile))
                {
                    status = ((int)ReturnCode.KPM_ERROR_OPEN_FILE);
                }
                else if (FileSize(imageFile) == 0L)
                {
                    status = ((int)ReturnCode.KPM_ERROR_NO_PAGES);
                }
                else
                {
                    status = ICOpenImage(Utils.ToShortPathName(imageFile));
                }
                if (status != (int)ReturnCode.None)
                {
                    return status;
                }
                int nWidth = 0;
                int nLength = 0;
                // nPage is passed straight to the native library, with no range check against the
                // page count.
                status = ICGetImageAttrInt(nPage, ImageStorage.CIA_wWIDTH, out nWidth);
                status = ICGetImageAttrInt(nPage, ImageStorage.CIA_wLENGTH, out nLength);
                if ((nWidth < ImageStorage.MIN_IMAGE_WIDTH || nLength < ImageStorage.MIN_IMAGE_HEIGHT))
                {
                    bTooSmall = true;
                }
                ICCloseImage();
                return status;
            }
        }

        /// <summary>
        /// Converts an image to the specified output type.  This version must be uses for taking input types that
        /// are Multipaged.  
        /// </summary>
        /// <param name="inputFilenames">The array of input filenames</param>
        /// <param name="outputDirectory">The output directory where to save the converted
        /// images</param>
        /// <param name="outputType">The type of output image: 
        /// ITS_OUT_UCMP = 0
        /// ITS_OUT_BTIFF = 1
        /// ITS_OUT_BMP = 2
        /// ITS_OUT_JFIF = 3
        /// ITS_OUT_MTIFF = 5
        /// ITS_OUT_MEM = 6
        /// ITS_OUT_FAX = 7
        /// ITS_OUT_TGA = 8
        /// ITS_OUT_PCX = 10
        /// ITS_OUT_CALS = 11
        /// ITS_OUT_PCT = 12
        /// ITS_OUT_PNG = 13
        /// ITS_OUT_PDF = 14
        /// </param>
        /// <param name="compressionQuality">The JPG image quality as defined by the three 
        /// constants below. :
        /// ITS_CMP_HQ_R1 = 3
        /// ITS_CMP_HQ_R2 = 4
        /// ITS_CMP_HQ_R3 = 5
        /// </param>
        /// <param name="rotation">One of : Rotate_0 =-1, Rotate_90 = -2, Rotate_180 = 2, 
        /// Rotate_270 = 1.  These constants defined in Page.cs </param>
        /// <param name="inputFileProcessed">The number of page actually processed</param> 
        /// <param name="outputFileNames">The converted output filenames as a single concatenated
        /// comma delimited string </param>
        /// <returns>An error code returned by the image processing libraries</returns>
        /// 
        public static int ConvertToOutput(string[] inputFilenames, string outputDirectory, OutputType outputType,
                                          int compressionQuality, Rotation rotation, out int inputFileProcessed,
                                          out string outputFileNames)
        {
            // Same as ConvertToOutputWithCompr, but lets the library choose the compression
            // format.
            return ConvertToOutputWithCompr(
                inputFilenames,
                outputDirectory,
                outputType,
                compressionQuality,
                rotation,
                out inputFileProcessed,
                out outputFileNames,
                CompressionFormat.AutoSelect);
        }

        /// <summary>
        /// Converts an image to the specified output type.  This version must be used when
        /// taking input types that are Multipaged.  
        /// </summary>
        /// <param name="inputFilenames">The array of input filenames</param>
        /// <param name="outputDirectory">The output directory where to save the converted
        /// images</param>
        /// <param name="outputType">The type of output image: 
        /// ITS_OUT_UCMP = 0
        /// ITS_OUT_BTIFF = 1
        /// ITS_OUT_BMP = 2
        /// ITS_OUT_JFIF = 3
        /// ITS_OUT_MTIFF = 5
        /// ITS_OUT_MEM = 6
        /// ITS_OUT_FAX = 7
        /// ITS_OUT_TGA = 8
        /// ITS_OUT_PCX = 10
        /// ITS_OUT_CALS = 11
        /// ITS_OUT_PCT = 12
        /// ITS_OUT_PNG = 13
        /// ITS_OUT_PDF = 14
        /// </param>
        /// <param name="compressionQuality">The JPG image quality as defined by the three 
        /// constants below. :
        /// ITS_CMP_HQ_R1 = 3
        /// ITS_CMP_HQ_R2 = 4
        /// ITS_CMP_HQ_R3 = 5
        /// </param>
        /// <param name="rotation">One of : Rotate_0 =-1, Rotate_90 = -2, Rotate_180 = 2, 
        /// Rotate_270 = 1.  These constants defined in Page.cs </param>
        /// <param name="inputFileProcessed">The number of page actually processed</param> 
        /// <param name="outputFileNames">The converted output filenames as a single concatenated
        /// comma delimited string </param>
        /// <param name="compressionFormat">The image's compression format</param>
        /// <returns>An error code returned by the image processing libraries</returns>
        /// 
        public static int ConvertToOutputWithCompr(string[] inputFilenames, string outputDirectory, OutputType outputType,
          int compressionQuality, Rotation rotation, out int inputFileProcessed, out string outputFileNames,
          CompressionFormat compressionFormat)
        {
            lock (Lock)
            {
                int retVal = 0;
                try
                {
                    // The output buffer holds one slot for each input file, each sized for the
                    // output directory plus the longest input name and a separator, plus a
                    // terminator. Multi-page TIFF and PDF produce a single file, so they get one slot.
                    int maxLength = 0;
                    foreach (string inputFile in inputFilenames)
                    {
                        int length = outputDirectory.Length + 1 + inputFile.Length;
                        if (length > maxLength)
                        {
                            maxLength = length;
                        }
                    }
                    int capacity = inputFilenames.Length;
                    if((outputType == OutputType.MultiPageTIFF) || (outputType == OutputType.PDF))
                   {
                      capacity = 1;
                   }

                    int size = (maxLength + 1) * capacity + 1;
                    StringBuilder sb = new StringBuilder(size);

                    // The output directory is created here if it is missing, so the native
                    // converter always receives an existing folder.
                    if (!Directory.Exists(outputDirectory))
                    {
                        Directory.CreateDirectory(outputDirectory);
                    }

                    // The inputs are joined with ';' into one string. A rotation value of 0 is
                    // mapped to Rotation.Rotate_0 before the call.
                    retVal = ImgConvSameNameExWithCompr(String.Join(";", inputFilenames), outputDirectory, (int)outputType, compressionQuality,
                        (int)((int)rotation == 0 ? Rotation.Rotate_0 : rotation), out inputFileProcessed, sb,
                        sb.Capacity, (int)NameType.NamedAsInput, (int)compressionFormat, KPM.GlobalBag);
                    outputFileNames = sb.ToString();
                }
                catch (Exception e)
                {
                    // inputFileProcessed and outputFileNames are left unassigned only when an
                    // exception is thrown, and that case always throws.
                    throw new StorageException(null, e, Resources.KISConvertToOutputException, retVal);
                }

                return retVal;
            }
        }

        /// <summary>
        /// Returns the page count for the specified image file.  This functin should not be called if 
        /// the call ro ICOpenImage has already been made.
        /// </summary>
        /// <param name="imageFile">The Image file to check.</param>
        /// <param name="nImageCount">The number of image pages in the input file</param>
        /// <returns>An error code returned by the image processing libraries</returns>
        public static int GetImageCountGivenImageFile(string imageFile, out int nImageCount)
        {
            lock (Lock)
            {
                nImageCount = 0;
                int status = (int)ReturnCode.None;
                if (!File.Exists(imageFile))
                {
                    status = ((int)ReturnCode.KPM_ERROR_OPEN_FILE);
                }
                else if (FileSize(imageFile) == 0L)
                {
                    status = ((int)ReturnCode.KPM_ERROR_NO_PAGES);
                }
                else
                {
                    // Unlike the size checks, this method closes the image even when the open
                    // fails, before returning the error status.
                    status = ICOpenImage(Utils.ToShortPathName(imageFile));
                    if (status != (int)ReturnCode.None)
                    {
                        ICCloseImage();
                    }
                }
                if (status != (int)ReturnCode.None)
                {
                    return status;
                }
                status = ICGetImageAttrInt(0, ImageStorage.CIA_PAGECOUNT, out nImageCount);
                ICCloseImage();
                return status;
            }
        }

        /// <summary>
        /// Clips an image file into another image file.
        /// </summary>
        /// <param name="inFilename">The image file to clip.</param>
        /// <param name="outFilename">The BMP file that receives the clipped region</param>
        /// <param name="clipRect">The clip region of the original image file</param>
        /// <returns>An error code returned by the image processing libraries</returns>
        public static int ClipFileToBMP(string inFilename, string outFilename, Rectangle clipRect)
        {
            // The Rectangle is split into top, left, width and height, the argument order the
            // native ClipFileToBMP expects.
            return ClipFileToBMP(inFilename, outFilename, clipRect.Top, clipRect.Left, clipRect.Width, clipRect.Height);
        }

        /// <summary>
        /// Converts a color image to black and white.
        /// </summary>
        /// <param name="inFilename">The input color filename</param>
        /// <param name="outFilename">The output black and white filename</param>
        public static void ConvertToBW(string inFilename, string outFilename)
        {
            // Runs the file through a fresh Page, using color mode 3 with auto-brightness and a
            // Desktop licence level. The validator must be set on the master image before
            // ProcessPage is called.
            VRS vrs = VRS.Instance;
            Page page = new Page();
            page.MasterImage = new Galtarix.Eclipse.Toolkit.Pages.Image(inFilename);
            page.OutputImage = new Galtarix.Eclipse.Toolkit.Pages.Image();
            page.OutputImage.Filename = outFilename;
            page.VrsCmdSettings = new VrsCmdSettings();
            page.VrsCmdSettings.ColorMode = 3;
            page.VrsCmdSettings.AutoBrightness = 1;
            page.EclipseLicenseLevel = EclipseLicenseLevel.Desktop;
            page.MasterImage.SetLicenseValidator(page.EclipseLicenseLevel);
            vrs.ProcessPage(page);
        }

        /// <summary>
        /// Processes a page in color mode 1 unless it is already set to that mode.
        /// </summary>
        /// <param name="page">The page to process</param>
        /// <param name="outFilename">The output image filename of the page</param>
        public static void ConvertPageToColorMode(Page page, out string outFilename)
        {
            VRS vrs = VRS.Instance;
            // Processes the page only if its color mode is not already 1. Either way the returned
            // name is the page's current output file.
            if (page.VrsCmdSettings.ColorMode != 1)
            {
                page.VrsCmdSettings.ColorMode = 1;
                vrs.ProcessPage(page);
            }
            outFilename = page.OutputImage.Filename;
        }
        #endregion Internal Methods
    }
    #endregion ImageStorage
}
