using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;
using System.Drawing;
using Galtarix.Eclipse.JobsManagement.Properties;

namespace Galtarix.Eclipse.JobsManagement
{
    public partial class JobsManager : IUndoableManager
    {
        #region OCR
        /// <summary>
        /// OCRs one rectangle on the page of the current index field and returns the engine result
        /// without storing it. It returns null, and raises no events, when the engine is not
        /// loaded; in that case it also shows an error box. Inside the try it also returns null
        /// when there is no current field, the zone is empty, the page is missing or any step
        /// throws. It OCRs the clipped BMP when ClipFileToBMP produced a file; otherwise it hands
        /// the whole output file plus the zone to the helper.
        /// </summary>
        private OCRResultValues OcrCurrentIndexField(Rectangle zone, bool clip)
        {
            if (!m_ocrEngineInitialized)
            {
                EclipseMessageBox.ShowError(Resources.Ex_ZonalOCR_EngineNotLoaded);

                return null;
            }

            try
            {
                // OcrStarted with true marks a single-zone run. The finally below raises
                // OcrCompleted even on the early null returns, so listeners always get a matching
                // pair once this line runs.
                RaiseOcrStarted(true);

                if (CurrentIndexField == null
                    || zone.Equals(Rectangle.Empty))
                {
                    return null;
                }

                DiskPage diskPage = CurrentDocument.GetPage(CurrentIndexField.OnPage);

                if (diskPage == null)
                {
                    return null;
                }

                string outputFile = diskPage.OutputFileName;
                string bmpFile = ZonalOCRHelper.ClipFileToBMP(outputFile, zone);
                OCRResultValues ocrResultValue = null;

                if (File.Exists(bmpFile))
                {
                    try
                    {
                        // The using block disposes the Bitmap before the finally runs. An image
                        // loaded with Image.FromFile keeps its file locked while it lives, so the
                        // delete below could fail without this.
                        using (Bitmap bitmap = Image.FromFile(bmpFile) as Bitmap)
                        {
                            ocrResultValue = ZonalOCRHelper.DoZonalOCR(bitmap, clip);
                        }
                    }
                    finally// !!!! Link found : http://connect.microsoft.com/VisualStudio/feedback/details/762360/unable-to-delete-temporary-file-used-by-fromfile-after-soon-exit-of-the-using-block
                    {
                        // The temporary BMP is deleted whether OCR succeeded or threw. If the
                        // delete itself throws, the outer catch logs it and the method returns
                        // null.
                        File.Delete(bmpFile);
                    }
                }
                else
                {
                    // This is the fallback when no clip file exists: the helper receives the full
                    // page image and the rectangle to read.
                    ocrResultValue = ZonalOCRHelper.DoZonalOCR(outputFile, zone, clip);
                }

                return ocrResultValue;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the caller sees null exactly as for a
                // missing page or an empty zone.
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Error);
                return null;
            }
            finally
            {
                RaiseOcrCompleled(true);
            }
        }

        /// <summary>
        /// Batch-fills index fields by OCR. When onPage is 0, fields on every page are considered;
        /// otherwise only fields on that page are. Nothing runs unless the engine is loaded and the
        /// profile uses template zones or memorized zones. When forceOCR is false, fields that
        /// already hold a value are skipped. When it is true, every field is reconsidered, and a
        /// field is dropped (and marked unprocessed) when its zone cannot be re-aligned against its
        /// reference image. Exceptions are logged, not rethrown.
        /// </summary>
        public void OcrAllIndexFields(int onPage, bool forceOCR)
        {
            if (!m_ocrEngineInitialized)
            {
                return;
            }

            if (!CurrentJob.Profile.OCRSettings.TemplateZones
                && !CurrentJob.Profile.OCRSettings.MemorizeZones)
            {
                return;
            }

            // The variable is set before the try so that the finally can test and delete the file
            // even when image creation throws.
            string bmpFile = string.Empty;

            try
            {
                // Clip the BMP file for all description index.
                DiskPage page = CurrentDocument.GetPage(onPage);

                // This is the page image used as the target for zone alignment below. It is a
                // temporary file removed in the finally.
                bmpFile = CreateImageForClassification(page, false);

                // Get the index fields.
                Dictionary<int, List<Guid>> pageIndexFields = new Dictionary<int, List<Guid>>();

                for (int iIndex = 0; iIndex < IndexFieldsList.Length; iIndex++)
                {
                    // On Page.
                    if (onPage == 0
                        || onPage == IndexFieldsList[iIndex].OnPage)
                    {
                        // With correct match score.
                        if (!CanClassificationPage(IndexFieldsList[iIndex].OnPage, false))
                        {
                            // Fields whose page fails CanClassificationPage are skipped entirely,
                            // so they are neither marked nor OCRed.
                            continue;
                        }

                        IndexValueData currentIndexFieldData = CurrentDocument.GetINDEXEDValueData(IndexFieldsList[iIndex].Id);

                        // With empty value.
                        // Or with OCR For all.
                        if (!forceOCR)
                        {
                            // In non-forced mode only empty fields are filled; a field with no
                            // value data at all counts as empty.
                            if (currentIndexFieldData != null
                                && !string.IsNullOrEmpty(currentIndexFieldData.Value))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Forced mode aligns the field's adjusted zone against the reference
                            // image from the template or the memorized zone store, whichever the
                            // profile selects. Only whether the result is empty is used here.
                            Rectangle abZone = ZonalOCRHelper.AdjustZone(IndexFieldsList[iIndex].IndexFieldInfo.OCRSetting,
                                                                         CurrentDocument.GetIndexAdjustedZone(IndexFieldsList[iIndex].Id),
                                                                         bmpFile,
                                                                         GetIndexFieldZoneInfoByMode(IndexFieldsList[iIndex].Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image);
                            if (abZone.Equals(Rectangle.Empty))
                            {
                                // A field that cannot be aligned is marked unprocessed and left
                                // out of the OCR groups.
                                CurrentDocument.MarkZoneProcessed(IndexFieldsList[iIndex].Id, false);
                                continue;
                            }
                        }
                        int pageNumber = IndexFieldsList[iIndex].OnPage;
                        OCRZoneInfo zoneInfo = CurrentDocument.GetIndexValueZone(IndexFieldsList[iIndex].Id);
                        // A field with no zone info gets an empty rectangle, and the check below
                        // then drops it.
                        Rectangle zone = zoneInfo == null ? Rectangle.Empty : zoneInfo.Zone;

                        if (zone != System.Drawing.Rectangle.Empty)
                        {
                            //Set clip separately in the Dictionary
                            int operateOnPage = !zoneInfo.Clip ? pageNumber : (0 - pageNumber);
                            if (!pageIndexFields.ContainsKey(operateOnPage))
                            {
                                pageIndexFields.Add(operateOnPage, new List<Guid>());
                            }

                            pageIndexFields[operateOnPage].Add(IndexFieldsList[iIndex].Id);
                        }
                    }
                }

                // Returning here happens before _ocrRunning is set, so the finally raises no
                // OcrCompleted to pair with an OcrStarted that never fired.
                if (pageIndexFields.Count <= 0)
                {
                    return;
                }

                // The flag is set before OcrStarted so that the finally raises OcrCompleted
                // exactly once, even if a group below throws.
                _ocrRunning = true;
                RaiseOcrStarted(false);

                // Do OCR
                foreach (var item in pageIndexFields)
                {
                    if (item.Value.Count > 0)
                    {
                        // Each signed-page group is OCRed in turn; the language grouping happens
                        // inside this call.
                        OcrIndexFields(item.Key, item.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Error);
            }
            finally
            {
                if (_ocrRunning)
                {
                    RaiseOcrCompleled(false);
                }

                // The flag is cleared after the completed event so the next batch run starts
                // clean.
                _ocrRunning = false;

                if (File.Exists(bmpFile))
                {
                    // Failing to delete the classification image is ignored so it cannot mask the
                    // run's outcome.
                    try
                    {
                        File.Delete(bmpFile);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Splits the fields of one signed-page group by their zones' language lists, then OCRs
        /// each language group. A Dictionary keyed on List&lt;string&gt; compares keys by
        /// reference, so matching is done by scanning with CompareLanguageList, and the first equal
        /// list wins. For example, fields A [eng], B [eng] and C [] give two groups: A's list
        /// holding A and B, and the profile's languages holding C.
        /// </summary>
        private void OcrIndexFields(int onPage, List<Guid> indexFields)
        {
            // Key 0 cannot be used because the page number carries the clip flag in its sign and
            // zero has neither.
            if (onPage == 0 || indexFields == null || indexFields.Count <= 0)
            {
                return;
            }

            Dictionary<List<string>, List<Guid>> pageIndexFields = new Dictionary<List<string>, List<Guid>>();
            List<Guid> untrackedIndexFields = new List<Guid>();

            foreach (var indexField in indexFields)
            {
                OCRZoneInfo zoneInfo = CurrentDocument.GetIndexValueZone(indexField);
                if (zoneInfo == null)
                {
                    // Fields without zone info are dropped silently and receive no OCR.
                    continue;
                }
                List<string> zoneLanguages = zoneInfo.Languages;
                if (zoneLanguages == null || zoneLanguages.Count <= 0)
                {
                    // Fields with no languages of their own are collected and later OCRed with the
                    // profile's default languages.
                    untrackedIndexFields.Add(indexField);
                    continue;
                }

                bool found = false;
                foreach (var item in pageIndexFields)
                {
                    if (ZonalOCRHelper.CompareLanguageList(item.Key, zoneLanguages))
                    {
                        item.Value.Add(indexField);
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    List<Guid> fields = new List<Guid>();
                    fields.Add(indexField);
                    // The first field's own list instance becomes the key that later fields are
                    // compared against.
                    pageIndexFields.Add(zoneLanguages, fields);
                }
            }

            if (untrackedIndexFields.Count > 0)
            {
                pageIndexFields.Add(CurrentJob.Profile.OCRSettings.Languages, untrackedIndexFields);
            }

            foreach (var pageIndexField in pageIndexFields)
            {
                OcrIndexFields(onPage, pageIndexField.Value.ToArray(), pageIndexField.Key);
            }
        }

        /// <summary>
        /// OCRs one language group on one page. It sets the engine to the given languages, then
        /// handles each field using its adjusted zone: a barcode lying over the zone is preferred,
        /// and the field is OCRed only when no barcode qualifies. Exceptions are logged, and the
        /// finally always restores the profile's language list.
        /// </summary>
        private void OcrIndexFields(int onPage, Guid[] indexes, List<string> languages)
        {
            if (onPage == 0 || indexes == null || indexes.Length == 0)
            {
                return;
            }

            // Math.Abs strips the clip sign to find the real page number.
            DiskPage page = CurrentDocument.GetPage(Math.Abs(onPage));

            if (page == null || string.IsNullOrEmpty(page.OutputFileName))
            {
                return;
            }

            // Zones are read before the try, so a failure here goes to the caller, which catches
            // and logs it.
            var zones = new Rectangle[indexes.Length];

            for (int i = 0; i < indexes.Length; i++)
            {
                zones[i] = CurrentDocument.GetIndexAdjustedZone(indexes[i]);
            }

            try
            {
                // The language list set here stays active for every OcrIndexField call in this
                // group until the finally resets it.
                ZonalOCRHelper.SetLanguageList(languages);

                if (page.Page.VrsResults.BarcodeNumFound > 0)
                {
                    for (int i = 0; i < indexes.Length; i++)
                    {
                        BarcodeDetected detected = DetectBarcodesWithZone(zones[i], page.Page.VrsResults.BarcodesDetected);

                        // A hit means a non-empty value or a non-zero type; the default
                        // BarcodeDetected returned when nothing qualifies has neither.
                        if (!string.IsNullOrEmpty(detected.Value) || detected.BarcodeType != 0)
                        {
                            if (!string.IsNullOrEmpty(detected.Value))
                            {
                                // Barcode values are stored with confidence 100 and the zone is
                                // marked processed.
                                SetIndexValue(indexes[i], detected.Value, 100, false, true);
                                CurrentDocument.MarkZoneProcessed(indexes[i], true);
                            }
                            // A barcode with a type but no value still suppresses OCR for this
                            // field, leaving its value unchanged.
                            continue;
                        }

                        OcrIndexField(onPage, indexes[i], zones[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < indexes.Length; i++)
                    {
                        OcrIndexField(onPage, indexes[i], zones[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Error);
            }
            finally
            {
                // Restoring the profile languages keeps later single-zone OCR from inheriting this
                // group's languages.
                ZonalOCRHelper.SetLanguageList(CurrentJob.Profile.OCRSettings.Languages);
            }
        }

        /// <summary>
        /// OCRs one field's zone and stores the first recognized text with its confidence. The clip
        /// flag comes from the sign of onPage, and the field's own OCR settings are pushed to the
        /// engine first. Exceptions are not caught here; the calling method logs them.
        /// </summary>
        private void OcrIndexField(int onPage, Guid index, Rectangle zone)
        {
            if (onPage == 0)
            {
                return;
            }

            DiskPage page = CurrentDocument.GetPage(Math.Abs(onPage));

            if (page == null || string.IsNullOrEmpty(page.OutputFileName))
            {
                return;
            }

            bool clip = onPage < 0;
            string outputFile = page.OutputFileName;
            string bmpFile = ZonalOCRHelper.ClipFileToBMP(outputFile, zone);
            OCRResultValues ocrResultValue = null;

            // The field definition is looked up through the page's batch and job, and its settings
            // drive the engine for this zone.
            IndexField indexField = page.OfBatch.OfJob.GetIndexField(index);
            // Update the OCR engine if need.
            UpdateOCREngineSettings(indexField.IndexFieldInfo.OCRSetting, true);

            // Marking unprocessed before OCR means that any exit without text leaves the zone
            // marked false.
            CurrentDocument.MarkZoneProcessed(index, false);
            
            if (File.Exists(bmpFile))
            {
                // A plain variable is used instead of a using block; the finally disposes it
                // before deleting, because the loaded image keeps its file locked while alive.
                Bitmap bitmap = Image.FromFile(bmpFile) as Bitmap;

                try
                {
                    ocrResultValue = ZonalOCRHelper.DoZonalOCR(bitmap, clip);
                }
                finally // !!!! Link found : http://connect.microsoft.com/VisualStudio/feedback/details/762360/unable-to-delete-temporary-file-used-by-fromfile-after-soon-exit-of-the-using-block
                {
                    bitmap.Dispose();
                    bitmap = null;
                    File.Delete(bmpFile);
                }
            }
            else
            {
                ocrResultValue = ZonalOCRHelper.DoZonalOCR(outputFile, zone, clip);
            }
            // Empty or missing results return without touching the value, so the field keeps what
            // it had and stays unprocessed.
            if (ocrResultValue == null || ocrResultValue.TextValues == null || ocrResultValue.TextValues.Length == 0 || string.IsNullOrEmpty(ocrResultValue.TextValues[0]))
            {
                return;
            }

            // ConfidenceValues[0] pairs with TextValues[0].
            SetIndexValue(index, ocrResultValue.TextValues[0], ocrResultValue.ConfidenceValues[0], false, true);
            CurrentDocument.MarkZoneProcessed(index, true);
        }

        /// <summary>
        /// Previews OCR of the current field with the given settings and returns a one-entry result
        /// without writing any value. A barcode lying over the zone takes precedence over OCR. The
        /// method returns null when the engine is missing or something throws, and an empty result
        /// object when there is no field, job, document or page.
        /// </summary>
        public OCRResultValues TestOCRCurrentIndexField(ZonalOCRSettings settings)
        {
            if (!m_ocrEngineInitialized)
            {
                EclipseMessageBox.ShowError(Resources.Ex_ZonalOCR_EngineNotLoaded);

                return null;
            }

            try
            {
                if (CurrentIndexField == null
                    || CurrentJob == null
                    || CurrentDocument == null
                    || CurrentPage == null)
                {
                    return new OCRResultValues();
                }

                Rectangle zone = Rectangle.Empty;

                if (CurrentDocument != null)
                {
                    zone = CurrentDocument.GetIndexAdjustedZone(CurrentIndexField.Id);
                }

                // The clip flag comes from the field definition's zone info, not from the zone
                // stored on the document.
                bool clip = CurrentIndexField.IndexFieldInfo.ZoneInfo.Clip;

                string textValue = string.Empty;
                // The default of 100 is what a barcode hit reports, because the barcode branch
                // leaves it unchanged.
                int confidenceValue = 100;
                bool doOcr = true;

                // Detect barcode first!
                if (CurrentPage.Page.VrsResults.BarcodeNumFound > 0)
                {
                    BarcodeDetected detected = DetectBarcodesWithZone(zone, CurrentPage.Page.VrsResults.BarcodesDetected);

                    if (!string.IsNullOrEmpty(detected.Value) || detected.BarcodeType != 0)
                    {
                        doOcr = false;
                        textValue = detected.Value;
                    }
                }

                // Do OCR.
                if (doOcr)
                {
                    OCRResultValues ocrResult = CurrentIndexFieldTestData(settings, zone, clip);
                    textValue = ((ocrResult != null) && (ocrResult.TextValues != null) && (ocrResult.TextValues.Length > 0)) ?
                                 ocrResult.TextValues[0] :
                                 string.Empty;

                    // When OCR yields no text, the confidence falls back to the value already
                    // stored on the document for this field, while the text becomes empty.
                    confidenceValue = ((ocrResult != null) && (ocrResult.TextValues != null) && (ocrResult.TextValues.Length > 0)) ?
                                       ocrResult.ConfidenceValues[0] :
                                       CurrentDocument.GetConfidenceValue(CurrentIndexField.Id);
                }

                // Text and confidence are wrapped as parallel one-element arrays so that callers
                // read index 0 as they do for engine results.
                OCRResultValues mergedValues = new OCRResultValues(new string[] { textValue }, new int[] { confidenceValue });

                return mergedValues;
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Error);
                return null;
            }
        }

        /// <summary>
        /// Works the same way as OcrCurrentIndexField, including the null cases and the event
        /// pairing, but applies the supplied settings to the engine before reading the zone.
        /// </summary>
        private OCRResultValues CurrentIndexFieldTestData(ZonalOCRSettings settings, Rectangle zone, bool clip)
        {
            if (!m_ocrEngineInitialized)
            {
                EclipseMessageBox.ShowError(Resources.Ex_ZonalOCR_EngineNotLoaded);

                return null;
            }

            try
            {
                RaiseOcrStarted(true);

                if (CurrentIndexField == null
                    || zone.Equals(Rectangle.Empty))
                {
                    return null;
                }

                DiskPage diskPage = CurrentDocument.GetPage(CurrentIndexField.OnPage);

                if (diskPage == null)
                {
                    return null;
                }

                string outputFile = diskPage.OutputFileName;
                string bmpFile = ZonalOCRHelper.ClipFileToBMP(outputFile, zone);
                OCRResultValues ocrResultValue = null;

                // Settings are applied after the clip file is made and before either OCR path
                // runs.
                UpdateOCREngineSettings(settings, true);

                if (File.Exists(bmpFile))
                {
                    try
                    {
                        using (Bitmap bitmap = Image.FromFile(bmpFile) as Bitmap)
                        {
                            ocrResultValue = ZonalOCRHelper.DoZonalOCR(bitmap, clip);
                        }
                    }
                    finally// !!!! Link found : http://connect.microsoft.com/VisualStudio/feedback/details/762360/unable-to-delete-temporary-file-used-by-fromfile-after-soon-exit-of-the-using-block
                    {
                        File.Delete(bmpFile);
                    }
                }
                else
                {
                    ocrResultValue = ZonalOCRHelper.DoZonalOCR(outputFile, zone, clip);
                }

                return ocrResultValue;
            }
            catch (Exception ex)
            {
                LogManager.GetInstance().Log(this, ex.Message, LogLevel2.Error);
                return null;
            }
            finally
            {
                RaiseOcrCompleled(true);
            }
        }

        /// <summary>
        /// Returns the helper's matching value between the current field's page image and the
        /// field's reference image from the zone store the profile selects. Pages is indexed with
        /// OnPage - 1, so OnPage is 1-based here. The method returns 0 when any context object is
        /// missing.
        /// </summary>
        public int GetPageMatchingValue()
        {
            if (CurrentIndexField == null
                || CurrentJob == null
                || CurrentDocument == null
                || CurrentPage == null)
            {
                return 0;
            }

            return ZonalOCRHelper.GetPageMatchingValue(CurrentDocument.Pages[CurrentIndexField.OnPage - 1].PageInfo.OutputFileName, GetIndexFieldZoneInfoByMode(CurrentIndexField.IndexFieldInfo.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image);
        }
        #endregion OCR

        #region Public events
        /// <summary>
        /// Backing delegate for the explicit event accessors; the raise methods test it for null
        /// before invoking.
        /// </summary>
        private EventHandler<OcrZonesUpdatedEventArgs> m_currentDocumentZonesUpdated;
        public event EventHandler<OcrZonesUpdatedEventArgs> CurrentDocumentZonesUpdated
        {
            add { m_currentDocumentZonesUpdated += value; }
            remove { m_currentDocumentZonesUpdated -= value; }
        }

        /// <summary>
        /// Notifies listeners that the zones of the given page changed; nothing is raised when
        /// there are no subscribers.
        /// </summary>
        private void RaiseCurrentDocumentZonesUpdated(int onPage)
        {
            if (m_currentDocumentZonesUpdated != null)
            {
                m_currentDocumentZonesUpdated(this, new OcrZonesUpdatedEventArgs(onPage));
            }
        }

        private EventHandler<OcrEventArgs> m_ocrCompleted;
        public event EventHandler<OcrEventArgs> OcrCompleted
        {
            add { m_ocrCompleted += value; }
            remove { m_ocrCompleted -= value; }
        }

        /// <summary>
        /// Single-zone runs pass true, and OcrAllIndexFields passes false.
        /// </summary>
        private void RaiseOcrCompleled(bool onlyCurrentZone)
        {
            if (m_ocrCompleted != null)
            {
                m_ocrCompleted(this, new OcrEventArgs(onlyCurrentZone));
            }
        }

        private EventHandler<OcrEventArgs> m_ocrStarted;
        public event EventHandler<OcrEventArgs> OcrStarted
        {
            add { m_ocrStarted += value; }
            remove { m_ocrStarted -= value; }
        }

        private void RaiseOcrStarted(bool onlyCurrentZone)
        {
            if (m_ocrStarted != null)
            {
                m_ocrStarted(this, new OcrEventArgs(onlyCurrentZone));
            }
        }

        private EventHandler<OCRSetupFormEventArgs> m_ocrSetupStarted;
        public event EventHandler<OCRSetupFormEventArgs> OcrSetupStarted
        {
            add { m_ocrSetupStarted += value; }
            remove { m_ocrSetupStarted -= value; }
        }

        /// <summary>
        /// Public so that UI code can request the OCR setup form; the flag tells handlers whether
        /// the mini toolbar made the request.
        /// </summary>
        public void RaiseOCRSetupForm(bool callFromMiniToolBar)
        {
            if (m_ocrSetupStarted != null)
            {
                m_ocrSetupStarted(this, new OCRSetupFormEventArgs(callFromMiniToolBar));
            }
        }

        /// <summary>
        /// This function should be called every time when user rotate a page.
        /// </summary>
        public void OnOcrRotatedPage()
        {
            // We should re-set or clear zones position and text of zones if the page is rotated.
            OcrAllIndexFields(CurrentPageNumber, true);

            // We’re still raising the OcrRotatedPageCompleted event anyway.
            if (OcrRotatedPageCompleted != null)
            {
                OcrRotatedPageCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Called when the full page OCR operation completed after rotating a page.
        /// </summary>
        public event EventHandler<EventArgs> OcrRotatedPageCompleted;
        #endregion Public events
        #region User zones
        /// <summary>
        /// Returns false when there is no current field or the page number is not positive.
        /// Otherwise it compares the field's page with the current page.
        /// </summary>
        public bool IsCurrentIndexFieldOnPage()
        {
            if (CurrentIndexField == null
                || CurrentPageNumber <= 0)
            {
                return false;
            }

            return CurrentIndexField.OnPage == CurrentPageNumber;
        }

        /// <summary>
        /// A user-defined zone can be removed when the document holds a non-empty value zone for
        /// it. Any other zone needs all of these: a non-empty zone in the store the profile
        /// selects, a page that passes CanClassificationPage, and a profile in memorized mode
        /// rather than template mode. So non-user zones cannot be removed in template mode.
        /// </summary>
        public bool CanRemoveZone()
        {
            if (CurrentJob == null
                || CurrentIndexField == null
                || this.CurrentDocument == null)
            {
                return false;
            }

            if (this.IsUserDefinedZone(CurrentIndexField.Id))
            {
                OCRZoneInfo ocrZoneInfo = this.CurrentDocument.GetIndexValueZone(CurrentIndexField.Id);

                if (ocrZoneInfo != null)
                {
                    Rectangle zone = ocrZoneInfo.Zone;

                    if (!zone.Equals(Rectangle.Empty))
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                // In memorized mode this first call can add a cloned entry to the session store as
                // a side effect.
                if (GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones) != null)
                {
                    Rectangle zone = GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Zone;

                    if (!zone.Equals(Rectangle.Empty)
                         && CanClassificationPage(CurrentIndexField.OnPage, false)
                         && !CurrentJob.Profile.OCRSettings.TemplateZones
                         && CurrentJob.Profile.OCRSettings.MemorizeZones)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Template mode returns the field definition's own zone info. Memorized mode returns the
        /// session entry, creating it on first request as a clone of the field's zone info, so
        /// later session edits leave the definition untouched. The method returns null when there
        /// is no job or the field is unknown.
        /// </summary>
        private OCRZoneInfo GetIndexFieldZoneInfoByMode(Guid indexFieldID, bool isTemplateMode)
        {
            OCRZoneInfo zoneInfo = null;

            if (this.CurrentJob != null)
            {
                IndexField indexField = this.CurrentJob.GetIndexField(indexFieldID);

                if (indexField != null)
                {
                    if (isTemplateMode)
                    {
                        zoneInfo = indexField.ZoneInfo;
                    }
                    else
                    {
                        if (!this.CurrentJob.Session.OCRZonesInfo.ContainsKey(indexFieldID))
                        {
                            this.CurrentJob.Session.OCRZonesInfo.Add(indexFieldID, indexField.ZoneInfo.Clone());
                        }

                        zoneInfo = this.CurrentJob.Session.OCRZonesInfo[indexFieldID];
                    }
                }
            }
            return zoneInfo;
        }

        /// <summary>
        /// Template mode writes the zone to both the field definition and the session store;
        /// memorized mode writes only the session store.
        /// </summary>
        private void SetIndexFieldZoneInfoByMode(Guid indexFieldID, OCRZoneInfo ocrZoneInfo, bool isTemplateMode)
        {
            if (this.CurrentJob != null)
            {
                IndexField indexField = this.CurrentJob.GetIndexField(indexFieldID);

                if (indexField != null)
                {
                    if (isTemplateMode)
                    {
                        indexField.ZoneInfo = ocrZoneInfo;
                    }

                    this.CurrentJob.Session.OCRZonesInfo[indexFieldID] = ocrZoneInfo;
                }
            }
        }

        /// <summary>
        /// Returns the field definition's settings, except in template mode when the session holds
        /// an entry for the field, in which case that entry is returned. This is the opposite of
        /// the zone getter, where the session store backs memorized mode.
        /// </summary>
        private ZonalOCRSettings GetIndexFieldSettingsByMode(Guid indexFieldID, bool isTemplateMode)
        {
            ZonalOCRSettings ocrSettings = null;

            if (this.CurrentJob != null)
            {
                IndexField indexField = this.CurrentJob.GetIndexField(indexFieldID);

                if (indexField != null)
                {
                    ocrSettings = indexField.IndexFieldInfo.OCRSetting;
                    if (isTemplateMode && this.CurrentJob.Session.OCRSettings.ContainsKey(indexFieldID))
                    {
                        ocrSettings = this.CurrentJob.Session.OCRSettings[indexFieldID];
                    }
                }
            }
            return ocrSettings;
        }

        /// <summary>
        /// Template mode stores the settings in the session dictionary. Otherwise they are assigned
        /// to CurrentIndexField's IndexFieldInfo, and the field looked up by id only gates the
        /// write.
        /// </summary>
        private void SetIndexFieldSettingsByMode(Guid indexFieldID, ZonalOCRSettings settings, bool isTemplateMode)
        {
            if (this.CurrentJob != null)
            {
                IndexField indexField = this.CurrentJob.GetIndexField(indexFieldID);

                if (indexField != null)
                {
                    if (isTemplateMode)
                    {
                        if (!this.CurrentJob.Session.OCRSettings.ContainsKey(indexFieldID))
                        {
                            this.CurrentJob.Session.OCRSettings.Add(indexFieldID, settings);
                        }

                        this.CurrentJob.Session.OCRSettings[indexFieldID] = settings;
                    }
                    else
                    {
                        CurrentIndexField.IndexFieldInfo.OCRSetting = settings;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the current field's zone and then updates its value. For a non-user-defined zone,
        /// it deletes the reference image and replaces the stored zone with an empty rectangle that
        /// keeps the old ZoneId. A user-defined zone whose stored zone is non-empty is re-aligned,
        /// and barcode or OCR reading is tried again on the result. Every other path ends by
        /// clearing the current value zone.
        /// </summary>
        public void RemoveCurrentIndexFieldZone()
        {
            if (this.CurrentJob == null
                || this.CurrentIndexField == null
                || this.CurrentDocument == null)
            {
                return;
            }

            if (!this.CanRemoveZone())
            {
                return;
            }

            if (!IsUserDefinedZone(CurrentIndexField.Id))
            {
                if (GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones) != null
                     && !string.IsNullOrEmpty(GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image)
                     && File.Exists(GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image))
                {
                    try
                    {
                        File.Delete(GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image);
                    }
                    catch
                    {
                    }
                }

                // A fresh id is used only when no zone info exists to supply the old one.
                Guid zoneId = Guid.NewGuid();

                if (GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones) != null)
                {
                    zoneId = GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).ZoneId;
                }

                // After this write, the getter returns an empty zone in either mode, so the check
                // below fails and a non-user zone always ends at the final else.
                SetIndexFieldZoneInfoByMode(CurrentIndexField.Id, new OCRZoneInfo(zoneId, Rectangle.Empty, false), CurrentJob.Profile.OCRSettings.TemplateZones);
            }

            // This is reached with a non-empty stored zone only for user-defined zones.
            if (GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones) != null && !GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Zone.Equals(Rectangle.Empty))
            {
                string bmpFile = string.Empty;

                if (this.CurrentDocument != null)
                {
                    DiskPage diskPage = this.CurrentDocument.GetPage(this.CurrentIndexField.OnPage);

                    if (diskPage != null)
                    {
                        // The path stays empty when the page is missing, and AdjustZone then
                        // receives an empty target path.
                        bmpFile = CreateImageForClassification(diskPage, false);
                    }
                }
                UpdateOCREngineSettings(CurrentJob.CurrentIndexField.IndexFieldInfo.OCRSetting, false);

                Rectangle zone = ZonalOCRHelper.AdjustZone(this.CurrentIndexField.IndexFieldInfo.OCRSetting, GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Zone, bmpFile, GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Image);

                // The document's value zone is dropped before re-reading; the calls to
                // UpdateCurrentIndexValueZone below record what replaces it.
                this.CurrentDocument.RemoveIndexValueZone(this.CurrentIndexField.Id);

                if (!zone.Equals(Rectangle.Empty))
                {
                    // For auto ZonalOcr
                    string textValue = string.Empty;
                    int confidenceValue = 100;

                    DiskPage diskPage = this.CurrentDocument.GetPage(Math.Abs(this.CurrentIndexField.OnPage));
                    bool doOcr = true;
                    if (diskPage.Page.VrsResults.BarcodeNumFound > 0)
                    {
                        // A barcode lying over the aligned zone supplies the value directly with
                        // confidence 100.
                        BarcodeDetected detected = DetectBarcodesWithZone(zone, diskPage.Page.VrsResults.BarcodesDetected);

                        if (!string.IsNullOrEmpty(detected.Value) || detected.BarcodeType != 0)
                        {
                            doOcr = false;
                            textValue = detected.Value;
                            confidenceValue = 100;
                        }
                    }

                    // Do OCR.
                    if (doOcr)
                    {
                        ZonalOCRSettings zonalOCRSettings = CurrentIndexField.IndexFieldInfo.OCRSetting;
                        UpdateOCREngineSettings(zonalOCRSettings, true);

                        // OCR goes through OcrCurrentIndexField, which raises its own single-zone
                        // started and completed events.
                        OCRResultValues ocrResult = OcrCurrentIndexField(zone, GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Clip);

                        if (ocrResult != null && ocrResult.TextValues != null && ocrResult.TextValues.Length > 0)
                        {
                            textValue = ocrResult.TextValues[0];
                            confidenceValue = ocrResult.ConfidenceValues[0];
                        }
                    }

                    if (!string.IsNullOrEmpty(textValue))
                    {
                        // With text, the value is stored and the aligned rectangle is recorded
                        // under the existing ZoneId with the stored clip flag and a true flag.
                        SetIndexValue(this.CurrentIndexField.Id, textValue, confidenceValue, true);
                        UpdateCurrentIndexValueZone(GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).ZoneId, zone, GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).Clip, true);
                    }
                    else if (zone != Rectangle.Empty)
                    {
                        // Without text, the ZoneId is kept but an empty rectangle is recorded with
                        // both flags false.
                        UpdateCurrentIndexValueZone(GetIndexFieldZoneInfoByMode(CurrentJob.CurrentIndexField.Id, CurrentJob.Profile.OCRSettings.TemplateZones).ZoneId, Rectangle.Empty, false, false);
                    }
                    else
                    {
                        UpdateCurrentIndexValueZone(Guid.Empty, Rectangle.Empty, false, false);
                    }
                }
                else
                {
                    // Alignment failed, so the value zone is cleared entirely, with an empty id.
                    UpdateCurrentIndexValueZone(Guid.Empty, Rectangle.Empty, false, false);
                }

                // Failures deleting the temporary classification image are ignored.
                if (!string.IsNullOrEmpty(bmpFile) && File.Exists(bmpFile))
                {
                    try
                    {
                        File.Delete(bmpFile);
                    }
                    catch
                    {
                    }
                }
            }
            // The zone can be removed but other modified.
            else
            {
                // This is reached whenever the stored zone is empty, which includes every
                // non-user-defined removal.
                UpdateCurrentIndexValueZone(Guid.Empty, Rectangle.Empty, false, false);
            }
        }

        #endregion User zones

        /// <summary>
        /// Picks the barcode that lies over the zone by at least ZonalBarcodeThreshold percent of
        /// the barcode's own area, choosing the topmost and then the leftmost. It returns a default
        /// BarcodeDetected (empty value, type 0) when none qualifies. For example, with a threshold
        /// of 50 and zone (0,0,100,100), barcodes fully inside at (10,80) and (50,20) give the one
        /// at (50,20), because its Y is smaller.
        /// </summary>
        public BarcodeDetected DetectBarcodesWithZone(Rectangle zone, BarcodeDetected[] barcodes)
        {
            BarcodeDetected detected = new BarcodeDetected();

            for (int i = 0; i < barcodes.Length; i++)
            {
                BarcodeDetected item = barcodes[i];

                int percentIntersect = GetIntersectPercentage(zone, item);

                if (percentIntersect >= AppSettingsManager.GetInstance().ZonalBarcodeThreshold)
                {
                    // The first qualifying barcode is taken as is. An entry with an empty value
                    // and type 0 looks like "none found", so the next qualifying barcode replaces
                    // it.
                    if (string.IsNullOrEmpty(detected.Value) && detected.BarcodeType == 0)
                    {
                        detected = item;
                        continue;
                    }

                    // Equal Y values are settled by the smaller X.
                    if (item.Y < detected.Y || (detected.Y == item.Y && item.X < detected.X))
                    {
                        detected = item;
                    }
                }
            }

            return detected;
        }

        /// <summary>
        /// Returns the share of the barcode's area that falls inside the zone, as a percent
        /// truncated to an int from 0 to 100. For example, a 40x20 barcode at (90,0) and zone
        /// (0,0,100,100) intersect in 10x20 = 200 out of 800, giving 25. No overlap, or a barcode
        /// with zero area, gives 0.
        /// </summary>
        private int GetIntersectPercentage(Rectangle zone, BarcodeDetected barcode)
        {
            Rectangle rec = new Rectangle(barcode.X, barcode.Y, barcode.Width, barcode.Height);
            // Rectangle.Intersect changes the rectangle it is called on, so it runs on a local
            // copy; with no overlap that copy becomes empty and the area is 0.
            Rectangle zone1 = zone;
            zone1.Intersect(rec);

            int areaIntersect = zone1.Height * zone1.Width;
            int areaDetected = barcode.Height * barcode.Width;

            double pIntersect = 0;

            if (areaDetected > 0)
            {
                pIntersect = ((1.0) * areaIntersect) / (1.0 * areaDetected);
            }

            return (int)(pIntersect * 100);
        }
    }
}
