/*
 * Turns a list of image files into a searchable PDF using the OCR engine's DTxt output.
 * SetPdfSettings must run before GeneratePDF: it selects image-on-text PDF output and the image
 * compression settings for the session m_nSid. GeneratePDF then splits the images into fragments
 * of up to 15. For each fragment, GeneratePDF_Fragment loads the images, preprocesses and
 * recognizes them, converts them to strPdfOutput, and frees every loaded handle in its finally
 * block.
 */
using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
	/// <summary>
	/// DTxt PDF generator (All PDF formats [PDFIMAGE,PDFSANDWICH, PDFTEXT] are supported, all OCR settings are supported);
	/// DTxt API functions are used (slower; requires much bigger amount of memory; no size limitations of PDF pages)
	/// </summary>
	internal class DtxtPdfImageOnTextGenerator : PdfGeneratorBase
	{
		public DtxtPdfImageOnTextGenerator( int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken )
			: base( nSid, engineLogger, oCancellationToken )
		{
		}

		/// <summary>
		/// Only forwards every argument to the base class, so OCR settings behave exactly as in
		/// PdfGeneratorBase.
		/// </summary>
		public override void SetOcrSettings( List<OCRLanguage> oLanguages, bool bCorrectSkew, string[] strPdfCorrectSkewModes,
			bool bImageOverText = true, bool bFastMode = false, OCRContentType eOCRContentType = OCRContentType.DocumentText,
			bool bICR = false, bool bMicrCmc7 = false, bool bMicrE138 = false  )
		{
			base.SetOcrSettings( oLanguages, bCorrectSkew, strPdfCorrectSkewModes, bImageOverText, bFastMode, eOCRContentType,
				bICR, bMicrCmc7, bMicrE138 );
		}

		public override void SetPdfSettings( IMF_PDFCOMPATIBILITY ePDFCompatibility, bool bColorFormatUseJ2K = false, int nJPGQuality = 70, bool bBWFormatUseJbig2 = false)
		{
			RECERR eRes;

			// Base settings go first so the DTxt and Imf settings below are applied after them;
			// every engine result here is only logged, never checked, so a rejected setting does
			// not stop configuration.
			base.SetPdfSettings( ePDFCompatibility, bColorFormatUseJ2K, nJPGQuality, bBWFormatUseJbig2 );

			// Selects the image-on-text PDF DTxt format for this session; kRecConvert2DTXT in
			// GeneratePDF_Fragment writes in this format.
			eRes = RecAPI.kRecSetDTXTFormat( m_nSid, DTXTOUTPUTFORMATS.DTXT_IOTPDF );
			Log( string.Format( "kRecSetDTXTFormat(DTXTOUTPUTFORMATS.DTXT_IOTPDF): {0}", eRes ) );
			eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.Linearized", 1 ); // 1=YES
			Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.Linearized, 1): {0}", eRes ) );
			// The J2K flag sets ColorFormat under both the DTxt and the Imf keys to the same
			// value, keeping the two in step.
			if( bColorFormatUseJ2K )
			{
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.ColorFormat", 1 ); // 1=YES
				Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.ColorFormat, 1): {0}", eRes ) );
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.Imf.PDF.ColorFormat", 1 ); // 1=YES
				Log( string.Format( "kRecSetIntSetting(Kernel.Imf.PDF.ColorFormat, 1): {0}", eRes ) );
			}
			else
			{
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.ColorFormat", 0 ); // 0=NO
				Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.ColorFormat, 0): {0}", eRes ) );
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.Imf.PDF.ColorFormat", 0 ); // 0=NO
				Log( string.Format( "kRecSetIntSetting(Kernel.Imf.PDF.ColorFormat, 0): {0}", eRes ) );
			}
			// nJPGQuality is passed through unchecked; when the caller omits it, it is 70.
			eRes = RecAPI.kRecSetJPGQuality( m_nSid, nJPGQuality );
			Log( string.Format( "kRecSetJPGQuality({0}), Engine returned: {1}", nJPGQuality, eRes ) );
			eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.ColorQuality", (int) IMF_IMAGEQUALITY.IMF_IMAGEQUALITY_SUPERB );
			Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.ColorQuality, IMF_IMAGEQUALITY.IMF_IMAGEQUALITY_SUPERB): {0}", eRes ) );
			// As with the colour setting, BWFormat is set to the same value under both the DTxt
			// and the Imf keys.
			if( bBWFormatUseJbig2 )
			{
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.BWFormat", 3 ); // DTXT.IMG_JBIG2
				Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.BWFormat, 3): {0}", eRes ) );
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.Imf.PDF.BWFormat", 3 ); // DTXT.IMG_AUTO
				Log( string.Format( "kRecSetIntSetting(Kernel.Imf.PDF.BWFormat, 3): {0}", eRes ) );
			}
			else
			{
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.BWFormat", 2 ); // DTXT.IMG_CCITT4, PDF_COMPATIBILITY.PDF_COMPATIBILITY_ISO_ISO_32000_1_2008 - JBIG2 is not supported (Acrobat ERROR: '...The filter must be one of JPXDecode, DCTDecode, JBIG2Decode, CCITTFaxDecode, FlateDecode, LZWDecode...')
				Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.BWFormat, 2): {0}", eRes ) );
				eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.Imf.PDF.BWFormat", 2 ); // DTXT.IMG_CCITT4
				Log( string.Format( "kRecSetIntSetting(Kernel.Imf.PDF.BWFormat, 2): {0}", eRes ) );
			}
			eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.BWQuality", (int) IMF_IMAGEQUALITY.IMF_IMAGEQUALITY_SUPERB );
			Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.BWQuality, IMF_IMAGEQUALITY.IMF_IMAGEQUALITY_SUPERB): {0}", eRes ) );

			// Leaves the PDF content stream uncompressed.
			eRes = RecAPI.kRecSetIntSetting( m_nSid, "Kernel.DTxt.PDF.CompressContentStream", 0 ); // 0=NO
			Log( string.Format( "kRecSetIntSetting(Kernel.DTxt.PDF.CompressContentStream, 0): {0}", eRes ) );
		}

		/// <summary>
		/// Generate PDF-file with text under image
		/// </summary>
		/// <param name="oArrImages">Image files</param>
		/// <param name="strPdfOutput">Output file name</param>
		public override void GeneratePDF( ImageFileInfo[] oArrImages, string strPdfOutput )
		{
			// Images go to the engine in fragments of at most this many pages;
			// GeneratePDF_Fragment holds one loaded handle per page of a fragment at a time.
			const int nFragmentSize = 15;
			int nMax = oArrImages != null ? oArrImages.Length : 0;
			if( nMax > 0 )
			{
				int nSize = 0;
				// Full fragments and the remainder: with 37 images there are 2 fragments of 15
				// (indexes 0-14 and 15-29) and a final one of 7 (indexes 30-36).
				int nFragmentsNumber = nMax / nFragmentSize;
				int nFinalFragmentSize = nMax % nFragmentSize;
				int nLo = 0;
				Log( string.Format( "nFragmentSize: [{0}], nFinalFragmentSize: {1}", nFragmentSize, nFinalFragmentSize ) );

				// Progress starts at 0 and rises by the size of each finished fragment; for 37
				// images the counts are 0, 15, 30 and 37. A null or empty array reports no
				// progress at all.
				NotifyProgressChanged( nSize, oArrImages.Length );
				ImageFileInfo[] oArrFragmentImages = null;
				// Every fragment is written to the same strPdfOutput path. An exception from a
				// fragment propagates out of this loop, so later fragments are not processed.
				for( int iFragment = 0; iFragment < nFragmentsNumber; iFragment++ )
				{
					nLo = iFragment * nFragmentSize;
					oArrFragmentImages = new ImageFileInfo[nFragmentSize];
					Array.Copy( oArrImages, nLo, oArrFragmentImages, 0, nFragmentSize );
					GeneratePDF_Fragment( oArrFragmentImages, strPdfOutput, nFragmentSize );
					nSize += nFragmentSize;
					NotifyProgressChanged( nSize, oArrImages.Length );
				}

				// Runs only when the count is not a multiple of 15, for example 7 images out of
				// 37.
				if( nFinalFragmentSize > 0 )
				{
					nLo = nFragmentsNumber * nFragmentSize;
					oArrFragmentImages = new ImageFileInfo[nFinalFragmentSize];
					Array.Copy( oArrImages, nLo, oArrFragmentImages, 0, nFinalFragmentSize );
					GeneratePDF_Fragment( oArrFragmentImages, strPdfOutput, nFinalFragmentSize );
					nSize += nFinalFragmentSize;
					NotifyProgressChanged( nSize, oArrImages.Length );
				}

				// Reports the final total once more, so the last count is sent twice.
				NotifyProgressChanged( nSize, oArrImages.Length );
			}
		}

		/// <summary>
		/// nFragmentSize must not exceed the length of oArrFragmentImages, or the load loop throws
		/// IndexOutOfRangeException; if it is zero or less, nothing is loaded and the method
		/// returns without error.
		/// </summary>
		private void GeneratePDF_Fragment( ImageFileInfo[] oArrFragmentImages, string strPdfOutput, int nFragmentSize = 15 )
		{
			RECERR eRes;
			IntPtr[] oArrImages = null;
			bool bError = false;

			try
			{
				Log( string.Format( "fileName: [{0}], nFragmentSize: {1}", strPdfOutput, nFragmentSize ) );
				if( nFragmentSize > 0 )
				{
					// Each slot holds one engine image handle; a slot stays IntPtr.Zero when its
					// entry is skipped.
					oArrImages = new IntPtr[nFragmentSize];

					// add and load as many images as we can
					for( int iImage = 0; iImage < nFragmentSize; iImage++ )
					{
						// A null entry, an empty file name or a missing file is skipped silently,
						// not treated as an error; its slot stays IntPtr.Zero.
						if( oArrFragmentImages[iImage] != null && !string.IsNullOrEmpty( oArrFragmentImages[iImage].FileName ) && System.IO.File.Exists( oArrFragmentImages[iImage].FileName ) )
						{
							eRes = RecAPI.kRecLoadImgF( m_nSid, oArrFragmentImages[iImage].FileName, out oArrImages[iImage], 0 );

							Log( string.Format( "kRecLoadImgF({0}): {1}", oArrFragmentImages[iImage].FileName, eRes ) );

							// One failed load stops loading the rest of the fragment.
							// Preprocessing, recognition and conversion are then skipped for the
							// whole fragment, and it fails.
							if( eRes != RECERR.OK )
							{
								bError = true;
								break;
							}
						}
					}
					// Preprocessing runs for all loaded pages before recognition starts for any of
					// them.
					if( !bError )
					{
						// Results of preprocessing and recognition are only logged; a failed page
						// still goes to conversion.
						for( int iPage = 0; iPage < nFragmentSize; iPage++ )
						{
							if( oArrImages[iPage] != IntPtr.Zero )
							{
								eRes = RecAPI.kRecPreprocessImg( m_nSid, oArrImages[iPage] );
								Log( string.Format( "kRecPreprocessImg({0}): {1}", oArrImages[iPage], eRes ) );
							}
						}
						for( int iPage = 0; iPage < nFragmentSize; iPage++ )
						{
							if( oArrImages[iPage] != IntPtr.Zero )
							{
								eRes = RecAPI.kRecRecognize( m_nSid, oArrImages[iPage] );
								Log( string.Format( "kRecRecognize([{0}): {1}", oArrImages[iPage], eRes ) );
							}
						}

						// The whole handle array is passed to the conversion, including any
						// IntPtr.Zero slots left by skipped entries.
						eRes = RecAPI.kRecConvert2DTXT( m_nSid, oArrImages, strPdfOutput );
						Log( string.Format( "kRecConvert2DTXT: strPdfOutput: {0}, nFragmentSize: {1}, Engine returned: {2}", strPdfOutput, nFragmentSize, eRes ) );
						if( eRes != RECERR.OK )
						{
							throw new InvalidOperationException( string.Format( "kRecConvert2DTXT failed: {0}", eRes ) );
						}
					}
					else
					{
						throw new InvalidOperationException( "kRecLoadImgF failed for an image of the fragment." );
					}
				}
			}
			finally
			{
				// Also runs after a failed load or conversion, so handles loaded before the
				// failing image are still released. Each handle has its recognition data freed,
				// then its zones deleted, then the image itself freed.
				if( oArrImages != null )
				{
					for( int i = 0; i < oArrImages.Length; ++i )
					{
						if( oArrImages[i] != IntPtr.Zero )
						{
							eRes = RecAPI.kRecFreeRecognitionData( oArrImages[i] );
							Log( string.Format( "kRecFreeRecognitionData({0}): {1}", oArrImages[i], eRes ) );
							eRes = RecAPI.kRecDeleteAllZones( oArrImages[i] );
							Log( string.Format( "kRecDeleteAllZones({0}): {1}", oArrImages[i], eRes ) );
							eRes = RecAPI.kRecFreeImg( oArrImages[i] );
							Log( string.Format( "kRecFreeImg([{0}): {1}", oArrImages[i], eRes ) );
							// Zeroing the slot leaves no handle in the array that has already been
							// freed.
							oArrImages[i] = IntPtr.Zero;
						}
					}
				}
			}
		}
	}
}
