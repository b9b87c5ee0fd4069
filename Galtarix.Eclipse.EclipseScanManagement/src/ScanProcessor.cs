using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Analysis;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.Eclipse.Toolkit.Licensing;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Workflows;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Input sequence that takes scanned sheets from a pipe, merges sides scanned in single page
    /// mode, drops blank pages and raises NewSheetDetected with the barcodes found on each kept
    /// page.
    /// </summary>
    public class ScanProcessor : InputSequence
    {
        private const int c_pipeCapacity = 2;

        private Pipe m_pipe;
        private ScanPerformance m_scanPerformance;

        private EclipseToolsManager m_eclipseToolsManager;
        private EclipseScanManager m_eclipseScanManager;

        public event EventHandler<NewSheetDetectedEventArgs> NewSheetDetected;

        protected virtual void OnNewSheetDetected(Sheet sheet, 
                SortedList<Page.Type, List<BarcodeDetected>> barcodesAvailable, bool barcodeSeparatorFound)
        {
            if (NewSheetDetected != null)
            {
                NewSheetDetected(this, new NewSheetDetectedEventArgs(sheet, barcodesAvailable, barcodeSeparatorFound));
            }
        }

        private EScanSettingsManager EScanSettingsManager
        {
            get
            {
                if (m_eclipseScanManager == null)
                    return null;

                return m_eclipseScanManager.EScanSettingsManager;
            }
        }

        internal ScanPerformance ScanPerformance
        {
            get
            {
                return m_scanPerformance;
            }
            set
            {
                m_scanPerformance = value;
            }
        }

        public EclipseToolsManager EclipseToolsManager
        {
            get
            {
                return m_eclipseToolsManager;
            }
        }


        public EclipseScanManager EclipseScanManager
        {
            get
            {
                return m_eclipseScanManager;
            }
        }

        public Pipe Pipe
        {
            get 
            { 
                return m_pipe; 
            }
            set 
            { 
                m_pipe = value; 
            }
        }

        public ScanProcessor(ScanPerformance scanPerformance, EclipseToolsManager eclipseToolsManager, EclipseScanManager eclipseScanManager)
        {
            Name = "BatchProcessor";

            ScanPerformance = scanPerformance;
            m_eclipseToolsManager = eclipseToolsManager;
            m_eclipseScanManager = eclipseScanManager;

            // The pipe is added to this sequence and its output goes to ProcessSheet, so every
            // sheet that leaves the pipe passes through that method.
            Pipe = new Pipe(c_pipeCapacity);
            Add(Pipe);

            Pipe.Output.Delegate = ProcessSheet;
        }

        private delegate void ProcessSheetCallBack(Object obj);
        /// <summary>
        /// Always runs on the main form's thread. A call from another thread re-invokes this method
        /// synchronously through Invoke and then returns, so the rest of the body only runs on the
        /// UI thread.
        /// </summary>
        private void ProcessSheet(Object obj)
        {
            Form mainForm = EclipseToolsManager.MainForm.GetMainForm();
            if (mainForm.InvokeRequired)
            {
                ProcessSheetCallBack d = new ProcessSheetCallBack(ProcessSheet);
                mainForm.Invoke(d, new Object[] { obj });
                return;
            }

            Sheet sheet = (Sheet)obj;

            // Kodak Single Page Mode.
            if ((sheet != null) && (sheet.Back != null))
            {
                // MergeSides equal to 1 marks a sheet scanned in single page mode. Both sides are
                // folded into the front page and the back page is discarded.
                if (sheet.Back.VrsCmdSettings.MergeSides == 1)
                {  // we were in single page mode, we need to adjust the resulting page here.
                    // this is highly questionable........
                    string strBackcopyOfFront = string.Empty;
                    // When the front file has a companion copy, that copy replaces the front file.
                    // The license validator is rebuilt because the file on disk has changed.
                    if (Utils.IsMasterImage(sheet.Front.MasterImage.Filename, out strBackcopyOfFront))
                    {
                        System.IO.File.Delete(sheet.Front.MasterImage.Filename);
                        System.IO.File.Move(strBackcopyOfFront, sheet.Front.MasterImage.Filename);

                        sheet.Front.MasterImage.LicenseValidator = GaltarixLicenseManager.GetImageValidator(new ImageInfo(sheet.Front.MasterImage.Filename), sheet.Front.EclipseLicenseLevel);
                   }

                    // Front barcodes are added before back barcodes, so the merged front keeps the
                    // detections in page order.
                    List<BarcodeDetected> barcodes = new List<BarcodeDetected>();
                    if (sheet.Front.VrsResults.BarcodeNumFound > 0)
                    {
                        barcodes.AddRange(sheet.Front.VrsResults.BarcodesDetected);
                    }
                    if (sheet.Back.VrsResults.BarcodeNumFound > 0)
                    {
                        barcodes.AddRange(sheet.Back.VrsResults.BarcodesDetected);
                    }
                    sheet.Front.VrsResults.BarcodesDetected = barcodes.ToArray();


                    // The merged page counts as blank only when both sides were blank.
                    sheet.Front.IsBlank = sheet.Front.IsBlank & sheet.Back.IsBlank;

                    // clean up back.
                    sheet.Back.DeleteData();
                    // The back files are removed and Back is set to null, so the later steps treat
                    // this as a one-sided sheet.
                    sheet.Back.MasterImage.DeleteFile();
                    sheet.Back.OutputImage.DeleteFile();
                    sheet.Back = null;
                }
            }

            // Update the scan performance object.
            ScanPerformance.NewSheet(sheet);

            // This check comes after ScanPerformance.NewSheet, so a null sheet is still passed to
            // the performance counter.
            if (sheet == null)
                return;

            try
            {
                // The new sheet holds only the kept pages. The incoming sheet is released in the
                // finally block whatever happens here.
                Sheet sheet2 = new Sheet();
                sheet2.Number = sheet.Number;
                
                // Retrieve the pages.
                List<Page> pageList = new List<Page>(2);

                // Blank pages are dropped with DeleteBlankPage on, and in blank-sheet separation,
                // where the emptied sheet starts the next document. The front is added before the
                // back, so pageList[0] is the front whenever the front is kept.
                bool dropBlank = EScanSettingsManager.DeleteBlankPage.Value || (EScanSettingsManager.DocumentSeparationEnable.Value &&
                    EScanSettingsManager.DocumentSeparationMode.Value == DocumentSeparationMode.Blank);
                if (sheet.Front != null)
                {
                    if (!dropBlank || !sheet.Front.IsBlank)
                        pageList.Add(sheet.Front);
                }

                if (sheet.Back != null)
                {
                    if (!dropBlank || !sheet.Back.IsBlank)
                        pageList.Add(sheet.Back);
                }
 
                // jam or double-feed was detected, so delete all pages. image files should get deleted by ScanSession.
                if ((EclipseScanManager.EScanSettingsManager.DocumentSeparationEnable.Value) &&
                    (EclipseScanManager.EScanSettingsManager.DocumentSeparationMode.Value == DocumentSeparationMode.DoubleFeedOrJam))
                {
                    // this behavior is designed this way. A double feed is scanned as a blank page followed by the actual page.
                    // Kodak takes a different approach.
                    bool allBlanks = true;
                    // In double-feed or jam mode a sheet whose kept pages are all blank is dropped
                    // entirely. An empty list also counts as all blank and yields no pages.
                    foreach (Page p in pageList)
                    {
                        allBlanks &= p.IsBlank;
                    }
                    if (allBlanks)
                        pageList = new List<Page>(0);
                }
 
                // Example: if the front is dropped as blank and the back is kept, sheet2.Front is
                // the original back page.
                if (pageList.Count > 0)
                    sheet2.Front = pageList[0];
              if (pageList.Count > 1)
                  sheet2.Back = pageList[1];

                SortedList<Page.Type, List<BarcodeDetected>> barcodesAvailable = new SortedList<Page.Type, List<BarcodeDetected>>();
                bool barcodeSeparatorFound = false;
                bool needSeparation;
                bool tbarcodeSeparatorFound;

                // The needSeparation value from one page is passed into the call for the next
                // page, so a separation decided on the front also covers the back.
                needSeparation = false;
                for (int pageCounter = 0; pageCounter < pageList.Count; pageCounter++)
                {
                  List<BarcodeDetected> barcodes;

                  Vrs_ProcessBarcode(pageList[pageCounter], needSeparation, out barcodes, out tbarcodeSeparatorFound,
                    out needSeparation);
                    // Results are keyed by page type. SortedList.Add throws if two pages on one
                    // sheet have the same type.
                    barcodesAvailable.Add(pageList[pageCounter].TypeOf, barcodes);
                    // True if any page on the sheet yielded a separator.
                    barcodeSeparatorFound |= tbarcodeSeparatorFound;
                }

                OnNewSheetDetected(sheet2, barcodesAvailable, barcodeSeparatorFound);
            }
            finally
            {
                // Runs even when processing throws, so the sheet data is always released.
                sheet.ReleaseData();

                // Pumps the message queue once every RefreshRatePerScanningPages pages. With a
                // rate of 10 it pumps at 10, 20, 30 pages. A rate of zero makes the modulo throw
                // DivideByZeroException.
                if ((ScanPerformance.PageCount % (EclipseScanManager.AppSettingsManager.RefreshRatePerScanningPages)) == 0)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// True only for the listed 2D types. The argument is compared as a single value, so a
        /// value that combines several flags matches no case and returns false.
        /// </summary>
        private bool is2Dbarcode(BarcodeTypeFlags type)
        {
            switch (type)
            {
                case BarcodeTypeFlags.Datamatrix:
                case BarcodeTypeFlags.QRCode:
                case BarcodeTypeFlags.PDF_417:
                case BarcodeTypeFlags.Aztec:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks if all the barcodes found for page are valid (i.e. not rejected) and if any of them
        /// is able to be used as separator (in relation to current position in search for separators).
        /// Note: it is important that page object contains VrsResults with at least one detected 
        /// barcode - such page is called "barcode page" in this method comments.
        /// </summary>
        /// <param name="page">Page of the current sheet whose barcodes are checked for the index
        /// fields (or these could be used as separators as well depending on search position).</param>
        /// <param name="skipSeperation">True if previous check on sheet (i.e. current, first or second, side
        /// images) determined that separation is needed for current sheet - so no need to search barcodes
        /// on current page to set indexing values (page will be placed at the beginning of new batch).</param>
        /// <param name="barcodesAvailable">Valid non-rejected barcodes found seperately for each image on
        /// current sheet (should not be applicable for now and we return them all for any image within
        /// current sheet)</param>
        /// <param name="barcodeSeparatorFound">true if there is at least one barcode to be used as field
        /// separator in either side image within current sheet</param>
        /// <param name="needSeparation">determined by each page if its barcode 
        /// values is different from last iteration that simutates a sheet.</param>
        private void Vrs_ProcessBarcode(Page page, bool skipSeperation, out List<BarcodeDetected> barcodesAvailable,
          out bool needSeparation, out bool barcodeSeparatorFound)
        {
            barcodesAvailable = new List<BarcodeDetected>();
            barcodeSeparatorFound = false;
            needSeparation = false;

            // A page with no detected barcodes returns at once with an empty list and both flags
            // false.
            if (0 == page.VrsResults.BarcodeNumFound)
                return;

            // Check if there are any valid barcodes for this page.
            int barcodeMinLength = Math.Min(EScanSettingsManager.BarcodeMaxLength.Value, EScanSettingsManager.BarcodeMinLength.Value);
            // An empty pattern is treated as having no format filter.
            Regex barcodeFormatRegex = EScanSettingsManager.BarcodeRegexFormat;
            if (barcodeFormatRegex != null && String.IsNullOrEmpty(barcodeFormatRegex.ToString()))
                barcodeFormatRegex = null;

          // get the setting of the sperator barcode format setting.
          BarcodeTypeFlags seperatorFormat =
            ((Setting<BarcodeTypeFlags>)EScanSettingsManager.DocumentSeparationBarcodeTypeFlags).Value;
          BarcodeTypeFlags indexFormat =
            ((Setting<BarcodeTypeFlags>)EScanSettingsManager.IndexFieldsBarcodeTypeFlags).Value;
          // Holds the first matching separator value. Empty means no separator has been found yet.
          string barcodeSeparatorValue = string.Empty;

          // loop through all the barcodes detected on each page.
          for (int i = 0; i < page.VrsResults.BarcodesDetected.Length; ++i)
          {
            // get the barcode detected.
            BarcodeDetected barcodeDetected = page.VrsResults.BarcodesDetected[i];
            // Check for empty barcodes.
            if (String.IsNullOrEmpty(barcodeDetected.Value))
                continue;

            // Check for length...
            if (barcodeMinLength > 0 && barcodeDetected.Value.Length < barcodeMinLength)
                continue;

            // we have to check the format of barcode for the date compbination. It is been generated by program.
            // Skip registry if format does not match regular expression.
            if (barcodeFormatRegex != null && !(barcodeFormatRegex.IsMatch(barcodeDetected.Value) &&
              FormatString.ValidateDateTime(barcodeFormatRegex, barcodeDetected.Value)))
              continue;

            // Sometimes we meet the 2d barcode with a starting code symbol of "\0000". We must remove the
            // staring symbol or it will impact the generated FB4 index filed name or the FB4 filed index.
            if (is2Dbarcode(indexFormat) || is2Dbarcode(seperatorFormat))
            {
              // Only applied when the index or separator type setting is a 2D type. The trimmed
              // value is also written back to the page's own result array.
              if (barcodeDetected.Value.StartsWith(@"\0000") && barcodeDetected.Value.Length > 7)
              {
                barcodeDetected.Value = barcodeDetected.Value.Substring(7);
                page.VrsResults.BarcodesDetected[i].Value = barcodeDetected.Value;
              }
            }

            // Add the barcode to the available bucket if it is used for the index fields.
            if (EclipseScanManager.EScanSettingsManager.IndexFieldsBarcodeEnable.Value &&
                (barcodeDetected.BarcodeType & indexFormat) != 0)
                barcodesAvailable.Add(barcodeDetected);

            // Only the first matching separator barcode on the page counts; later ones are
            // ignored.
            if (EclipseScanManager.EScanSettingsManager.DocumentSeparationEnable.Value &&
                EclipseScanManager.EScanSettingsManager.DocumentSeparationMode.Value == DocumentSeparationMode.BarCode &&
                (barcodeDetected.BarcodeType & seperatorFormat) != 0 &&
                barcodeSeparatorValue == string.Empty)
              barcodeSeparatorValue = barcodeDetected.Value;
          } // End of barcode visit.
          // A separator is still reported when skipSeperation is set; only the separation decision
          // is skipped.
          barcodeSeparatorFound = barcodeSeparatorValue != string.Empty;
          if (!skipSeperation)
          {
            // Without the value-change option, any separator barcode forces separation.
            if(!EScanSettingsManager.DocumentSeparationBarcodeWhenValueChanges.Value)
            {
              needSeparation = barcodeSeparatorFound;
              return;
            }
            // Example: with a stored value of "A", a page value of "A" causes no separation. A
            // value of "B" causes separation and "B" becomes the stored value.
            if (barcodeSeparatorFound)
              needSeparation = barcodeSeparatorValue != EScanSettingsManager.LastBarcodeDetectedForSeparation;

            if(needSeparation)
              EScanSettingsManager.LastBarcodeDetectedForSeparation = barcodeSeparatorValue;
          }
        }
    }
}
