/*
 * Splits image files into one file per page through ImageStorage conversion calls made under
 * ImageStorage.Lock, and wraps the pages as toolkit objects. ImportImage2SingleTif checks the
 * input, the license and the destination, then converts each source into a numbered subfolder. For
 * each kept page it builds a Page with a copied "_master" image and stores it as a Sheet in that
 * source's ImportedImages entry. The overall return code comes from how many sources were counted
 * as imported. ImportOneFile2SingleTiffs converts one file into a folder and returns its pages as
 * Images, replacing tiny pages with a default image.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit.ImageSources
{
	/// <summary>
	/// Imports image files as single-page TIFF images.
	/// </summary>
	public class ImageImport
	{
		/// <summary>
		/// Imports a set of images into the single-page TIFF image format.
		/// Individual pages of a multi-page TIFF are saved to a separate file.
		/// </summary>
		/// <param name="sourceImageFiles">Source image files to be imported.</param>
		/// <param name="destinationDir">Destination directory.  Note: directory must exist.</param>
		/// <param name="resultOfImport">Status of import.</param>
		public static int ImportImage2SingleTif(String[] sourceImageFiles, String destinationDir, out ImportedImages[] resultOfImport)
		{
			// Early returns before the array is allocated leave this null. The -134 return leaves
			// the array allocated with every entry null.
			resultOfImport = null;
			if (sourceImageFiles.Length < 1)
				return -1003;

			// The license level is compared as int only when neither ToolkitManager application
			// flag is set.
			if(!ToolkitManager.UsingGaltarixDesktop && 
				!ToolkitManager.UsingVrsEclipseApp && 
				(int)ToolkitManager.GetLicenseLevel(true) < (int)ThresholdOption.SmartProcessingEnabled )
			{
				return -255;
			}

			int numImportedImages = 0;
			resultOfImport = new ImportedImages[sourceImageFiles.Length];

			if(!Directory.Exists(destinationDir))
				return -134;

			int n = sourceImageFiles.Length;

			try
			{
				// Folders are named by index, e.g. two sources under "C:\out" give "C:\out\0" and
				// "C:\out\1". Any failure here returns -1001 before any conversion.
				for(int i=0;  i<n; i++)
				{
					String tempDir = destinationDir + "\\" + i.ToString();
					if (!Directory.Exists(tempDir))
					{
						Directory.CreateDirectory(tempDir);
					}
				}
			}
			catch(Exception)
			{
				return -1001;
			}
			
			bool imageValidationDone = false;

			for(int i=0;  i<n; i++)
			{
				String tempDir = destinationDir + "\\" + i.ToString();
				String sourceFile = sourceImageFiles[i];
				// Every index gets a result even when its source is missing, so callers can read
				// Status per source.
				resultOfImport[i] = new ImportedImages( sourceFile, tempDir );

				if(!File.Exists(sourceFile))
				{
					resultOfImport[i].Status = -135;
					continue;
				}
				int statusRet = -1;

				int timeOutInSec = 50;//timeout after 50 sec.

				// Conversion and size checks run under this lock. A continue inside it leaves the
				// lock block normally.
				lock(ImageStorage.Lock)
				{
					int numPages = 0;
					statusRet = ImageStorage.GetImageCountGivenImageFile(sourceFile, out numPages);
					if(statusRet != 0)
					{
						resultOfImport[i].Status = statusRet;
						continue;
					}

					// The name buffer gets 15 characters per page, e.g. 4 pages give a capacity of
					// 60, and that capacity is passed as the buffer size.
					int lenBuf = 15 * numPages; 
					StringBuilder sbuilder = new StringBuilder(lenBuf);
			
					//create the destination directory for the split documents
					Directory.CreateDirectory(tempDir);

					int nSplitDocs = 0;
				
					statusRet = ImageStorage.ImgConvSameNameExWithCompr(Utils.ToShortPathName(sourceImageFiles[i]),
						Utils.ToShortPathName(tempDir), 1 /*multi tiff*/ , timeOutInSec, 1 /*include page number in dest*/, 
						out nSplitDocs, sbuilder, sbuilder.Capacity, 0 /*no Compr*/, 262144, 0);

					if(statusRet != 0)
					{
						resultOfImport[i].Status = statusRet;
						continue;
					}
					// While imageValidationDone is false, a source reported as large gets -49 and
					// is not counted as imported.
					if(!imageValidationDone)
					{
						bool isImageLarge = false;
						ImageStorage.CheckImageSizeGivenImage(sourceImageFiles[i], out isImageLarge);
						if(isImageLarge)
						{
							resultOfImport[i].Status = -49;
							continue;
						}
					}
					numImportedImages++;

					// The conversion writes the output names, relative to tempDir, separated by
					// ';'.
					String[] outputStrings = sbuilder.ToString().Split(';');

					resultOfImport[i].OutputSheets = new Sheet[nSplitDocs];

					int cntInvalidImages = 0;

					for(int j=0; j < nSplitDocs; j++)
					{
						string outputFile = tempDir + "\\" + outputStrings[j];

						bool isImageLarge = false;
						int retValTemp = ImageStorage.CheckImageSizeGivenImageAndPageNumber( outputFile, j, out isImageLarge);

						// A page reported large is skipped and leaves a null slot in OutputSheets.
						// If the size check itself returns nonzero, the page is still processed.
						if(retValTemp == 0 && isImageLarge)
						{
							continue;//means that there is an issue with this image, so ignore it
						}
						
						Image myImage = new Image( outputFile );

						// Color pages at 600 DPI or more get -67, leave a null slot and are not
						// counted.
						if( myImage.ColorMode == ColorMode.Color && myImage.DPI >= 600 )
						{
							resultOfImport[i].Status = -67;
							continue;
						}
						// Counts only the pages that reach the Sheet stage.
						cntInvalidImages++;
						int colorMode = VrsCmdSettings.ColorModeToInt( myImage.ColorMode );

						myImage.SetLicenseValidator( EclipseLicenseLevel.Desktop );
						Page myImagePage = new Page( myImage, Page.ImageType.Output );
						myImagePage.InputFilePath = sourceFile;
						myImagePage.InputFilePageNumber = j+1;
						myImagePage.InputFilePageCount = nSplitDocs;

						int dotIndex = outputFile.LastIndexOf('.');
						// The copy name comes from inserting "_master" before the last dot, e.g.
						// "page.tif" becomes "page_master.tif". Any existing copy is replaced.
						String masterOutputFile = outputFile.Insert(dotIndex, "_master");

						if(File.Exists(masterOutputFile))
							File.Delete(masterOutputFile);

						File.Copy(outputFile, masterOutputFile);
						Image imageMaster = new Image( masterOutputFile );
						imageMaster.SetLicenseValidator( EclipseLicenseLevel.Desktop );
						myImagePage.MasterImage = imageMaster;
						myImagePage.ThumbnailImage = new Image();
						myImagePage.EclipseLicenseLevel = EclipseLicenseLevel.Desktop;
						myImagePage.HVRSScanResult = String.Empty;

						VrsResults vrsResults = new VrsResults();
						vrsResults.UpdateImageInfo( myImage ); 		
						myImagePage.VrsResults = vrsResults;
						myImagePage.VrsCmdSettings = new VrsCmdSettings();
						myImagePage.VrsCmdSettings.SettingsMode = SettingsMode.Scanning;
						myImagePage.VrsCmdSettings.ScannerName = "ImageImport";
						myImagePage.VrsCmdSettings.ColorMode = colorMode;
						myImagePage.VrsCmdSettings.RawColor = colorMode;

						myImagePage.OriginalVrsCmdSettings = myImagePage.VrsCmdSettings.Clone();
						myImagePage.OriginalVrsCmdSettings.ScannerName = "ImageImport";//this cannot be null as VRS Engine fails if _Scanner is null

						Sheet sheet = new Sheet( myImagePage );
						resultOfImport[i].OutputSheets[j] = sheet;
					}
					// With 3 pages and 2 kept, the status becomes -1002. With 0 kept, it becomes
					// -49 and the source is uncounted. If all pages are kept, the earlier status
					// stays.
					if (cntInvalidImages != nSplitDocs)
					{
						if(cntInvalidImages == 0)
						{
							numImportedImages--;
							resultOfImport[i].Status = -49;
						}
						else
							resultOfImport[i].Status = -1002;
					}
						
					resultOfImport[i].SourceImageFullPath = sourceImageFiles[i];	
				}
			}
			// E.g. 3 sources with 2 counted returns -1002, and none counted returns -1.
			if(numImportedImages == sourceImageFiles.Length)
				return 0;
			else if(numImportedImages > 0)
				return -1002;
			else
				return -1;
		}//public static int ImportImage2SingleTif()

		public static int ImportOneFile2SingleTiffs(string sourceFile, string outputFolder, out List<Image> images)
		{
			// This stays null on every failure before the list is created. After that, a -49
			// return leaves a partial list.
			images = null;
			if (!File.Exists(sourceFile))
				return -135;

			int retVal = 0;
			int numPages = 0;

			try
			{
				retVal = ImageStorage.GetImageCountGivenImageFile(sourceFile, out numPages);
				if (retVal != 0)
					return retVal;
			}
			catch (Exception)
			{
				return -136;
			}

			int lenBuf = 15 * numPages;
			StringBuilder sbuilder = new StringBuilder(lenBuf);
	
			int nSplitDocs = 0;
			int timeOutInSec = 50; // Timeout after 50 sec.

			lock (ImageStorage.Lock)
			{
				retVal = ImageStorage.ImgConvSameNameEx(Utils.ToShortPathName(sourceFile),
					Utils.ToShortPathName(outputFolder), 1 /*multi tiff*/ , timeOutInSec, 1 /*include page number in dest*/, 
					out nSplitDocs, sbuilder, sbuilder.Capacity, 0 /*no Compr*/);
				if (retVal != 0)
					return retVal;

				string[] outputStrings = sbuilder.ToString().Split(';');
				// Tiny pages are replaced only when the conversion produced more than one page;
				// otherwise the method returns -49.
				bool enoughImages = nSplitDocs > 1;
				string defaultImage = Path.Combine(Application.StartupPath, "DefaultOutputImage.tif");

				images = new List<Image>();
				for (int j=0; j < nSplitDocs; j++)
				{
					string outputFile = Path.Combine(outputFolder, outputStrings[j]);
					Image image = new Image( outputFile );
					// A page is tiny when either dimension is 16 pixels or less.
					if (image.ImageInfo.Height <= 16 || image.ImageInfo.Width <= 16)
					{
						if (!enoughImages)
							return -49;
						// The info is read from the tiny file before it is deleted and
						// overwritten, then passed to the new Image built over the copied default
						// file.
						ImageInfo imageInfo = new ImageInfo( outputFile );
						if (image.IsSaved)
						{
							image.DeleteFile();
						}
						image.DeleteData();
						// Overwrite is allowed because the file still exists when the image was
						// not saved.
						File.Copy( defaultImage, outputFile, true );
						image = new Image( outputFile, imageInfo );
					}
					images.Add(image);
				}
			}
			return 0;
		}
	}
}
