using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Helper class to access the OCR service.
    /// </summary>
    internal class ZonalOCRHelper
    {
        /// <summary>
        /// Shared by every classify and adjust call; InitializeClassifier replaces it with the
        /// application setting, and AdjustZone with settings replaces it per field.
        /// </summary>
        private static double m_Classifier_MinimumConfidence = 70d;
        /// <summary>
        /// Stays empty until InitializeClassifier runs, so until then Path.Combine places the temp
        /// copies in the current working directory.
        /// </summary>
        private static string m_Classifier_TempFolder = string.Empty;

        /// <summary>
        /// The native library is looked up only in this assembly's folder; it takes ANSI strings,
        /// which is why callers pass short path names.
        /// </summary>
        [DllImport("ClassifierHelper.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private extern static int ClassifyAndAdjustZone(string sampleImage, string newImage, double minimumConfidence, int inZoneX1, int inZoneY1, int inZoneX2, int inZoneY2, ref int outZoneX1, ref int outZoneY1, ref int outZoneX2, ref int outZoneY2, ref int outErrorNumber, ref string outErrorMessage, ref int matchValue);

        /// <summary>
        /// Do a Zonal OCR processing the whole input image.
        /// </summary>
        /// <param name="bmp">Image to process.</param>
        /// <param name="clip">Clip image to zone and preprocess.</param>
        /// <returns></returns>
        public static OCRResultValues DoZonalOCR(Bitmap bmp, bool clip)
        {
            Rectangle zone = new Rectangle(0, 0, bmp.Width, bmp.Height);

            return DoZonalOCR(bmp, zone, clip);
        }

        /// <summary>
        /// A do zonal OC rmulti.
        /// </summary>
        /// <param name="bmp">The bmp.</param>
        /// <param name="zone">The zone.</param>
        /// <param name="clip">if set to <c>true</c> [clip].</param>
        /// <returns></returns>
        internal static OCRResultValues DoZonalOCR(Bitmap bmp, Rectangle zone, bool clip)
        {
            OCRResultValues values = DoZonalOCR(bmp, new[] { zone }, clip);

            // A null result or one with no text both become an empty result, so callers of the
            // single-zone overloads never get null.
            if (values == null || values.TextValues.Length == 0)
            {
                return new OCRResultValues();
            }
            else
            {
                return values;
            }
        }

        /// <summary>
        /// A do zonal OCR multi.
        /// </summary>
        /// <param name="bmp">The bmp.</param>
        /// <param name="zones">The zones.</param>
        /// <param name="clip">if set to <c>true</c> [clip].</param>
        /// <returns></returns>
        public static OCRResultValues DoZonalOCR(Bitmap bmp, Rectangle[] zones, bool clip)
        {
            try
            {
                // A missing or zero-size bitmap returns null without loading the engine.
                if (bmp == null || bmp.Width <= 0 || bmp.Height <= 0)
                {
                    return null;
                }

                IOCREngine OCREngine = OCREngineLoader.GetInstance().GetOCREngine();
                if (OCREngine == null)
                {
                    throw new System.Exception( Resources.Ex_ZonalOCR_EngineNotLoaded );
                }
                // The engine may have no settings yet; they are created before the zonal flag is
                // set.
                if (OCREngine.Settings == null)
                {
                    OCREngine.Settings = new DocumentProperties();
                }
                OCREngine.Settings.DoingZonalOCR = true;
                return OCREngine.ProcessOCRZone(bmp, zones, clip);
            }
            catch (System.Exception exc)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name, exc.Message, LogLevel2.Error);
                return null;
            }
        }

        /// <summary>
        /// Do a Zonal OCR processing the input image on the input zone.
        /// </summary>
        /// <param name="fileName">File name of image to process.</param>
        /// <param name="zone">Zone to process.</param>
        /// <param name="clip">Clip image to zone and preprocess.</param>
        /// <returns></returns>
        public static OCRResultValues DoZonalOCR(string fileName, Rectangle zone, bool clip)
        {
            OCRResultValues values = DoZonalOCR(fileName, new Rectangle[] { zone }, clip);

            if (values == null || values.TextValues.Length == 0)
            {
                return new OCRResultValues();
            }
            else
            {
                return values;
            }
        }

        /// <summary>
        /// Do a Zonal OCR processing the input image on the input zones.
        /// </summary>
        /// <param name="fileName">File name of image to process.</param>
        /// <param name="zones">Zones to process.</param>
        /// <param name="clip">Clip image to zone and preprocess</param>
        /// <returns></returns>
        public static OCRResultValues DoZonalOCR(string fileName, Rectangle[] zones, bool clip)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return null;
                }

                IOCREngine OCREngine = OCREngineLoader.GetInstance().GetOCREngine();
                if (OCREngine == null)
                {
                    throw new System.Exception(Resources.Ex_ZonalOCR_EngineNotLoaded);
                }

                // As in the bitmap overload, Settings is created when null before the zonal flag
                // is set.
                if (OCREngine.Settings == null)
                {
                    OCREngine.Settings = new DocumentProperties();
                }
                OCREngine.Settings.DoingZonalOCR = true;
                return OCREngine.ProcessOCRZone(fileName, zones, clip);
            }
            catch (System.Exception exc)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name, exc.Message, LogLevel2.Error);
                return null;
            }
        }

        /// <summary>
        /// Set a language list to the current OCR engine.
        /// </summary>
        /// <param name="languages">Language list to set</param>
        internal static void SetLanguageList(List<string> languages)
        {
            // A null or empty list returns early and leaves the engine's current languages
            // unchanged, rather than clearing them.
            if (languages == null || languages.Count <= 0)
            {
                return;
            }

            try
            {
                OCREngineLoader OCRLoader = OCREngineLoader.GetInstance();
                IOCREngine OCREngine = OCRLoader.GetOCREngine();
                if (OCREngine == null)
                {
                    return;
                }
                OCREngine.Settings.Languages.Clear();
                foreach (string Name in languages)
                {
                    OCRLanguage Language = OCRLoader.GetLanguage(Name);
                    // Names the loader cannot resolve, or that resolve to a language with no
                    // display name, are skipped silently, so the engine may end up with fewer
                    // languages than requested.
                    if (Language != null && !string.IsNullOrEmpty(Language.DisplayName))
                    {
                        OCREngine.Settings.Languages.Add(Language);
                    }
                }
            }
            catch (System.Exception e)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name + " - SetLanguageList", e.Message, LogLevel2.Error);
            }
        }

        /// <summary>
        /// Copy from the source list to the destination one.
        /// </summary>
        /// <param name="source">Source list to copy</param>
        /// <param name="dest">Destination list to store copy data</param>
        internal static void CopyLanguageList(List<string> source, List<string> dest)
        {
            if (source == null)
            {
                return;
            }

            if (dest == null)
            {
                // The new list is local only; the caller's null reference is not replaced, so the
                // copied items are lost.
                dest = new List<string>();
            }

            dest.Clear();
            foreach (string language in source)
            {
                dest.Add(language);
            }
        }

        /// <summary>
        /// Compare two language list.
        /// </summary>
        /// <param name="list1">First language list to compare</param>
        /// <param name="list2">Second language list to compare</param>
        /// <returns></returns>
        internal static bool CompareLanguageList(List<string> list1, List<string> list2)
        {
            if (list1 == null || list2 == null)
            {
                return false;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }

            // Each item is checked only for presence, so lists with the same count but different
            // duplicates can still compare equal; for example [a, a, b] and [a, b, b].
            foreach (string test in list1)
            {
                if (!list2.Contains(test))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the temporary folder used by the classifier.
        /// </summary>
        internal static string Classifier_TempFolder
        {
            get
            {
                return m_Classifier_TempFolder;
            }
        }

        /// <summary>
        /// Get the random file name
        /// </summary>
        /// <returns>The random file name</returns>
        internal static string GetRandomTifFileName()
        {
            string cFileName = Path.GetRandomFileName();
            // Keeps the random base name and swaps the extension, giving names like
            // "abc123xy.tif".
            cFileName = Path.GetFileNameWithoutExtension(cFileName) + ".tif";
            return cFileName;
        }

        /// <summary>
        /// Classify an image with a sample image to the MinimumConfidence setting
        /// </summary>
        /// <param name="newImage">The New Image</param>
        /// <param name="sampleImage">The Sample Image</param>
        /// <returns>True if both images match</returns>
        public static Boolean ClassifyImage(string newImage, string sampleImage)
        {
            if (!File.Exists(newImage))
                return false;

            // A missing sample counts as a match so the document is still processed.
            if (!File.Exists(sampleImage))
                //Always return true since if we cannot match with a new sample
                //we will continue to process the document using an old sample
                return true;

            int errorNumber = 0;
            int left, top, right, bottom;
            left = top = right = bottom = 0;
            string errorMessage = string.Empty;
            int retVal = 0;
            int matchValue = 0;

            // The sample is copied under a random name so the native call never touches the
            // caller's sample file; the copy is always removed in the finally block.
            string newSample = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            try
            {
                File.Copy(sampleImage, newSample, true);

                newSample = Utilities.ToShortPathName(newSample);
                string newDocument = Utilities.ToShortPathName(newImage);

                // The native call's return value is kept in retVal; only 0 counts as a match.
                retVal = ClassifyAndAdjustZone(newSample, newDocument, m_Classifier_MinimumConfidence, 0, 0, 0, 0,
                                      ref left, ref top, ref right, ref bottom, ref errorNumber, ref errorMessage, ref matchValue);
            }
            catch (System.Exception exc)
            {
                ToolkitMessageBox.Show(exc.ToString());
                retVal = -3;
                errorMessage = exc.Message;
            }
            finally
            {
                if (File.Exists(newSample))
                {
                    try
                    {
                        File.Delete(newSample);
                    }
                    catch
                    { }
                }
            }

            // -2 comes from the native call and -3 from the catch block.
            if (retVal == -2 || retVal == -3)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name,
                    string.Format("Classify error: {0} {1}", errorNumber, errorMessage), LogLevel2.Error);
            }

            return retVal == 0;
        }

        /// <summary>
        /// Get the page matching value of an image with a sample image
        /// </summary>
        /// <param name="newImage">The New Image</param>
        /// <param name="sampleImage">The Sample Image</param>
        /// <returns>The page matching value</returns>
        public static int GetPageMatchingValue(string newImage, string sampleImage)
        {
            if (!File.Exists(newImage))
                return 0;

            if (!File.Exists(sampleImage))
                return 0;

            int errorNumber = 0;
            int left, top, right, bottom;
            left = top = right = bottom = 0;
            string errorMessage = string.Empty;
            int retVal = 0;
            int matchValue = 0;

            string newSample = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            string newDocument = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            try
            {
                File.Copy(sampleImage, newSample, true);
                newSample = Utilities.ToShortPathName(newSample);
                
                File.Copy(newImage, newDocument, true);
                newDocument = Utilities.ToShortPathName(newDocument);

                // Both images are copied into the temp folder first, so the native code receives
                // short paths to private copies and never the caller's files; the zone is all
                // zeros because only matchValue is read.
                ClassifyAndAdjustZone(newSample, newDocument, m_Classifier_MinimumConfidence, 0, 0, 0, 0,
                                      ref left, ref top, ref right, ref bottom, ref errorNumber, ref errorMessage, ref matchValue);
            }
            catch (System.Exception exc)
            {
                ToolkitMessageBox.Show(exc.ToString());
                retVal = -3;
                errorMessage = exc.Message;
            }
            finally
            {
                if (File.Exists(newDocument))
                {
                    try
                    {
                        File.Delete(newDocument);
                    }
                    catch
                    { }
                }

                if (File.Exists(newSample))
                {
                    try
                    {
                        File.Delete(newSample);
                    }
                    catch
                    { }
                }
            }

            if (retVal == -2 || retVal == -3)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name,
                    string.Format("Classify error: {0} {1}", errorNumber, errorMessage), LogLevel2.Error);
            }

            // Returns the native match score even when the call threw, in which case it stays at
            // its initial 0, the same value returned for a missing file.
            return matchValue;
        }

        /// <summary>
        /// Adjust a zone based on the MinimumConfidence setting of the integrated server, return
        /// a empty rectangle if unsuccessfully
        /// </summary>
        /// <param name="indexFieldSetting">The IndexFieldSetting containing the zonal OCR settings</param>
        /// <param name="zone">The ZONE</param>
        /// <param name="newImage">The New Image</param>
        /// <param name="sampleImage">The Sample Image</param>
        /// <returns></returns>
        public static Rectangle AdjustZone(ZonalOCRSettings indexFieldSetting,
            Rectangle zone, string newImage, string sampleImage)
        {
            // This overwrites the shared static threshold, so every later classify or adjust call
            // uses this field's value until InitializeClassifier or another call to this overload
            // resets it.
            m_Classifier_MinimumConfidence = indexFieldSetting.PageMatchingConfidenceThreshold;
            return AdjustZone(zone, newImage, sampleImage);
        }

        /// <summary>
        /// Adjust a zone based on the MinimumConfidence setting of the integrated server, return
        /// a empty rectangle if unsuccessfully
        /// </summary>
        /// <param name="zone">The ZONE</param>
        /// <param name="newImage">The New Image</param>
        /// <param name="sampleImage">The Sample Image</param>
        /// <returns></returns>
        public static Rectangle AdjustZone(Rectangle zone, string newImage, string sampleImage)
        {
            if (zone == Rectangle.Empty || zone.Width <= 0 || zone.Height <= 0)
            {
                return Rectangle.Empty;
            }

            if (!File.Exists(newImage))
            {
                return Rectangle.Empty;
            }

            if (!File.Exists(sampleImage))
            { 
                //PASSED - Always return the old Zone                
                return zone;
            }

            // Comparing an image with itself needs no adjustment; the comparison is on the path
            // text only, ignoring case, so two different spellings of one file still reach the
            // native call.
            if (sampleImage.Equals(newImage, StringComparison.InvariantCultureIgnoreCase))
            {
                return zone;
            }

            int errorNumber = 0;
            int left, top, right, bottom;
            left = top = right = bottom = 0;
            string errorMessage = string.Empty;
            int retVal = 0;
            int matchValue = 0;

            string newSample = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            try
            {
                File.Copy(sampleImage, newSample, true);
                newSample = Utilities.ToShortPathName(newSample);
                string newDocument = Utilities.ToShortPathName(newImage);
                // Zone.Right and Zone.Bottom are exclusive edges (Left + Width, Top + Height), and
                // the native call receives them as the second corner.
                ClassifyAndAdjustZone(newSample, newDocument, m_Classifier_MinimumConfidence, zone.Left, zone.Top, zone.Right, zone.Bottom,
                                      ref left, ref top, ref right, ref bottom, ref errorNumber, ref errorMessage, ref matchValue);
            }
            catch (System.Exception exc)
            {
                ToolkitMessageBox.Show(exc.ToString());
                retVal = -3;
                errorMessage = exc.Message;
            }
            finally
            {
                if (File.Exists(newSample))
                {
                    try
                    {
                        File.Delete(newSample);
                    }
                    catch
                    {
                    }
                }

            }

            if (retVal == 0)
            {
                // The native side reports corners, while Rectangle takes width and height, so the
                // size is corner minus corner; for example left 10, right 110 gives a width of
                // 100.
                return new Rectangle(left, top, right - left, bottom - top);
            }

            if (retVal == -2 || retVal == -3)
            {
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name,
                    string.Format("Classify error: {0} {1}", errorNumber, errorMessage), LogLevel2.Error);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// A initialize classifier.
        /// </summary>
        internal static void InitializeClassifier()
        {
            m_Classifier_MinimumConfidence = AppSettingsManager.GetInstance().Classifier_MinimumConfidence;
            // If the common application data folder cannot be created, the checks below fall back
            // to the user temp path so later temp copies still have a place.
            m_Classifier_TempFolder = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.CommonApplicationData);            
                        
            if (!Directory.Exists(m_Classifier_TempFolder))
            {
                try
                {
                    Directory.CreateDirectory(m_Classifier_TempFolder);
                }
                catch (System.Exception exc)
                {
                    ToolkitMessageBox.Show(exc.ToString(), "Galtarix Express", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    LogManager.GetInstance().Log("InitializeClassifier", exc.Message, LogLevel2.Error);
                }
            }

            if (! Directory.Exists(m_Classifier_TempFolder))
            {
                m_Classifier_TempFolder = Path.GetTempPath();
            }
            
            //Process the Sample.bmp            
            string tempSampleName = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            string newSampleName = Path.Combine(m_Classifier_TempFolder, ZonalOCRHelper.GetRandomTifFileName());
            try
            {
                // The zone spans the whole embedded sample image, so the warm-up call compares
                // that image with itself over its full area.
                Rectangle zone = new Rectangle(0, 0, Properties.Resources.sample_bw.Width, Properties.Resources.sample_bw.Height);
                Properties.Resources.sample_bw.Save(tempSampleName, ImageFormat.Tiff);

                // ImageStorage conversions are serialized through this shared lock; the temp
                // colour copy is deleted even when conversion fails, and the exception is rethrown
                // to the outer handler.
                lock (ImageStorage.Lock)
                {
                    try
                    {
                        ImageStorage.ConvertToBW(tempSampleName, newSampleName);
                    }
                    catch (Exception e)
                    {
                        LogManager.GetInstance().Log(null, e, LogLevel2.Error);
                        throw;
                    }
                    finally
                    {
                        if (File.Exists(tempSampleName))
                        {
                            try { File.Delete(tempSampleName); }
                            catch { }
                        }
                    }
                }

                newSampleName = Utilities.ToShortPathName(newSampleName);
                int errorNumber = 0;
                int left, top, right, bottom;
                left = top = right = bottom = 0;
                string errorMessage = string.Empty;
                int matchValue = 0;
                // Classifying the converted sample against itself runs the native classifier once
                // at start-up; its results are ignored.
                ClassifyAndAdjustZone(newSampleName, newSampleName, m_Classifier_MinimumConfidence, zone.Left, zone.Top, zone.Right, zone.Bottom,
                                      ref left, ref top, ref right, ref bottom, ref errorNumber, ref errorMessage, ref matchValue);
            }
            catch (System.Exception exc)
            {
                ToolkitMessageBox.Show(exc.ToString());
                LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name, string.Format("InitializeClassifier error: {0}", exc.Message), LogLevel2.Error);
            }
            finally
            {                
                if (File.Exists(newSampleName))
                {
                    try
                    {
                        File.Delete(newSampleName);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Clip a file to created BMP.
        /// </summary>
        /// <param name="fileName">Image file name.</param>
        /// <param name="zone">Clipping zone.</param>
        public static string ClipFileToBMP(string fileName, Rectangle zone)
        {
            if (zone == Rectangle.Empty || string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }

            // GetTempFileName creates an empty file, which is deleted so ImageStorage writes a new
            // file under that name.
            string outputFileName = Path.GetTempFileName();

            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }

            // Clipping uses the same ImageStorage lock as conversion; any failure is logged and
            // returns an empty string rather than throwing.
            lock (ImageStorage.Lock)
            {
                try
                {
                    ImageStorage.ClipFileToBMP(fileName, outputFileName, zone);
                    return outputFileName;
                }
                catch (System.Exception e)
                {
                    LogManager.GetInstance().Log(typeof(ZonalOCRHelper).Name, e, LogLevel2.Error);
                    return string.Empty;
                }
            }
        }
    }
}
