/*
 * Converts documents or single pages to output files through an inner PDFConverter that uses
 * PDFExportSettings. The user edits those settings in a modal PDFSearchableSetupForm. Setup builds
 * a PDFConverterBaseData from the release data and an optional document list. That object holds
 * the current document and page; the form's navigation events change them, and each change
 * refreshes the preview. The form is created, shown and disposed within one Setup call, and the
 * settings change only on OK. The inner converter's progress events are raised again with this
 * object as sender, and Cancel and Dispose are passed on to it.
 */
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.BasicExporters.Utilities;
using System;
using System.IO;
using EvvoNor.IPDFCompressionRemoteObject;
using Galtarix.VRS.UI.Common.PDFSettings;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class PDFConverterBase : IDisposable, IProgressSupport, ICancelable
    {
        /// <summary>
        /// Set only by the constructor. It is passed to the setup form and to every Convert call.
        /// </summary>
        private bool m_isPDF = true;
        private PDFConverter m_PDFConverter;
        private PDFExportSettings m_settings = null;
        private PDFSearchableSetupForm m_frm = null;
        /// <summary>
        /// Holds the document and page that the setup dialog is showing. Each Setup replaces it,
        /// and Dispose disposes it.
        /// </summary>
        private PDFConverterBaseData m_oData;
        public PDFConverterBase (bool isPDF)
        {
            m_isPDF = isPDF;
            m_PDFConverter = new PDFConverter ();
            // Dispose removes this relay. Removing with a new delegate works because delegates
            // compare equal when their target and method match.
            m_PDFConverter.ProgressChanged += new EventHandler<ProgressChangedEventArgs> (PDFConverterProgressChanged);
            m_settings = new PDFExportSettings ();
        }

        public void SerializeSettings (Stream output)
        {
            Serialization.Write (output, m_settings);
        }

        public void DeserializeSettings (Stream input)
        {
            try {
                // An unreadable stream and a null result from Read both fall back to default
                // settings, so loading never throws.
                m_settings = Serialization.Read<PDFExportSettings> (input) ?? new PDFExportSettings ();
            } catch {
                m_settings = new PDFExportSettings ();
            }
        }

        public void Setup (IDictionary<string, string> releaseData)
        {
            // Passing null makes Initialize build the navigation data without a document list.
            Initialize (releaseData, null);
        }

        public void Setup (IDictionary<string, string> releaseData, List<IDocument> documents)
        {
            // Null becomes an empty list, so this overload always uses the document-list
            // constructor.
            if (documents == null) {
                Initialize (releaseData, new List<IDocument> ());
            } else {
                Initialize (releaseData, documents);
            }
        }

        public void Convert (IDocument doc, string outputFileName)
        {
            m_PDFConverter.Convert (doc, outputFileName, m_settings, m_isPDF);
        }

        public void Convert (IPage page, string outputFileName)
        {
            m_PDFConverter.Convert (page, outputFileName, m_settings, m_isPDF);
        }

        private void Initialize (IDictionary<string, string> releaseData, List<IDocument> documents)
        {
            DialogResult result = DialogResult.None;
            try {
                if (documents != null) {
                    m_oData = new PDFConverterBaseData (releaseData, documents);
                } else {
                    m_oData = new PDFConverterBaseData (releaseData);
                }
                // m_frm is null here because the finally block disposes it after each Setup, so
                // every call builds a new form from the current settings.
                InitPDFSetingsForm ();
                m_frm.TopLevel = true;
                // The dialog is owned by the ribbon's main window when there is one; otherwise
                // ShowDialog runs without an explicit owner.
                if (EclipseToolsManager.GetInstance ().RibbonForm != null) {
                    result = m_frm.ShowDialog (EclipseToolsManager.GetInstance ().RibbonForm.GetMainForm ());
                } else {
                    result = m_frm.ShowDialog ();
                }
                if (result == DialogResult.OK) {
                    m_frm.UpdateSettingsByControls (m_settings);
                }
            } catch (Exception ex) {
                // Errors from building the data, the form or the dialog are shown to the user and
                // logged, not rethrown, and the settings stay as they were.
                EclipseMessageBox.ShowError (ex.Message);
                LogManager.GetInstance ().Log (this, ex, LogLevel2.Error);
            } finally {
                // Runs on success and on error, so the handlers are always unsubscribed and the
                // form disposed before Setup returns.
                DisposePDFSetingsForm ();
            }
        }

        /// <summary>
        /// Инициализирует форму
        /// </summary>
        private void InitPDFSetingsForm ()
        {
            if (m_frm == null) {
                m_frm = new PDFSearchableSetupForm ();
                // OCR counts as available only when the loader returns an engine.
                m_frm.OCRAvailable = OCREngineLoader.GetInstance ().GetOCREngine () != null;
                m_frm.OCRLanguages = GetOCRLanguages ();
                m_frm.DefaultLanguage = GetDefaultLanguage ();
                m_frm.IsPDF = m_isPDF;
                m_frm.InitializeForm (m_settings);
                m_frm.GoToNextDoc += new EventHandler (frm_GoToNextDoc);
                m_frm.GoToNextPage += new EventHandler (frm_GoToNextPage);
                m_frm.GoToPage += new EventHandler<GoToPageEventArgs> (frm_GoToPage);
                m_frm.GoToPrevDoc += new EventHandler (frm_GoToPrevDoc);
                m_frm.GoToPrevPage += new EventHandler (frm_GoToPrevPage);
                m_frm.Shown += new EventHandler (frm_Shown);
            }
        }

        /// <summary>
        /// Высвобождает ресурсы формы
        /// </summary>
        private void DisposePDFSetingsForm ()
        {
            if (m_frm != null) {
                m_frm.GoToNextDoc -= new EventHandler (frm_GoToNextDoc);
                m_frm.GoToNextPage -= new EventHandler (frm_GoToNextPage);
                m_frm.GoToPage -= new EventHandler<GoToPageEventArgs> (frm_GoToPage);
                m_frm.GoToPrevDoc -= new EventHandler (frm_GoToPrevDoc);
                m_frm.GoToPrevPage -= new EventHandler (frm_GoToPrevPage);
                m_frm.Shown -= new EventHandler (frm_Shown);
                m_frm.Dispose ();
                m_frm = null;
            }
        }

        /// <summary>
        /// Обновляет форму после переключения страниц и документов
        /// </summary>
        private void UpdatePDFSettingsForm (bool documentChanged)
        {
            // Does nothing unless the form exists and is visible, so index changes made before it
            // is shown do not touch it.
            if (m_frm != null && m_frm.Visible) {
                // There are three cases. With a page selected, the form shows that page's image
                // and a 1-based number; for example, index 2 of a 5-page document shows page 3 of
                // 5. With a document but no page (index -1), it shows no image but the document
                // name. With no document, everything is blank and documentChanged is forced to
                // true.
                if (m_oData.CurrentPageIndex >= 0) {
                    m_frm.UpdateInputImage (m_oData.CurrentPageImagePath, m_oData.CurrentPageIndex + 1, m_oData.CurrentDocumentPageCount, m_oData.CurrentDocumentName, documentChanged);
                } else if (m_oData.CurrentDocumentIndex >= 0) {
                    m_frm.UpdateInputImage (string.Empty, 0, 0, m_oData.CurrentDocumentName, documentChanged);
                } else {
                    m_frm.UpdateInputImage (string.Empty, 0, 0, string.Empty, true);
                }
            }
        }

        /// <summary>
        /// Получает доступные языки распознавания
        /// </summary>
        private List<LanguageSettings> GetOCRLanguages ()
        {
            IOCREngine oocr = null;
            List<LanguageSettings> retVal = new List<LanguageSettings> ();
            // Sets the VRS language from the selected UI language before any language names are
            // read.
            Galtarix.VRS.UI.Common.Tools.Utilities.SetVrsLanguage (Galtarix.VRS.UI.Common.Tools.Utilities.GetVRSLanguage (Galtarix.Eclipse.EclipseTools.AppSettingsManager.GetInstance ().SelectedUILanguage));
            try {
                OCRCapabilities ocrCaps = null;

                OCREngineLoader ocrLoader = OCREngineLoader.GetInstance ();
                oocr = ocrLoader.GetOCREngine ();
                if (oocr != null) {
                    ocrCaps = oocr.Capabilities;
                }
                // For each predefined language, the display name from the loader wins. The
                // engine's own display name is used when the loader has none or it is empty.
                foreach (OCRLanguage item in ocrCaps.PredefinedLanguages) {
                    LanguageSettings lItem = new LanguageSettings ();
                    lItem.InternalName = item.InternalName;
                    OCRLanguage l = ocrLoader.GetLanguage (item.InternalName);
                    if (l != null) {
                        lItem.DisplayName = l.DisplayName;
                    }
                    if (string.IsNullOrEmpty (lItem.DisplayName)) {
                        lItem.DisplayName = item.DisplayName;
                    }
                    retVal.Add (lItem);
                }
            } catch (Exception) {
            }
            return retVal;
        }

        /// <summary>
        /// Получает язык распознавания по умолчанию
        /// </summary>
        private LanguageSettings GetDefaultLanguage ()
        {
            IOCREngine ocrEngine = null;
            LanguageSettings obrLanguage = null;
            OCREngineLoader ocrLoader = OCREngineLoader.GetInstance ();
            try {
                OCRCapabilities ocrCaps = null;
                ocrEngine = ocrLoader.GetOCREngine ();
                if (ocrEngine != null) {
                    ocrCaps = ocrEngine.Capabilities;
                }
                obrLanguage = new LanguageSettings ();
                // The internal name "English" is used when there is no engine or it reports no
                // default. DisplayName stays unset if the loader does not know the language.
                if (ocrCaps != null && ocrCaps.DefaultLanguage != null) {
                    obrLanguage.InternalName = ocrCaps.DefaultLanguage.InternalName;
                } else {
                    obrLanguage.InternalName = "English";
                }
                OCRLanguage l = ocrLoader.GetLanguage (obrLanguage.InternalName);
                if (l != null) {
                    obrLanguage.DisplayName = l.DisplayName;
                }
            } catch (Exception) {
            }
            // Returns null only if an exception comes before the LanguageSettings object is
            // created; after that, even a partly filled object is returned.
            return obrLanguage;
        }
        #region "Events handlers"

        #region PDFSetingsForm events

        private void frm_Shown (object sender, EventArgs e)
        {
            // Mono raises Shown inside ShowDialog, before the dialog's modal loop is set up: an
            // error escaping from here would leave the windows beneath disabled, so it goes to the
            // thread's exception handler, as the Windows message loop sends it.
            try {
                // The preview is refreshed on Shown only when a document is selected; otherwise
                // the form keeps what InitializeForm put there.
                if (m_oData.CurrentDocumentIndex >= 0) {
                    UpdatePDFSettingsForm (true);
                }
            } catch (Exception ex) {
                Application.OnThreadException (ex);
            }
        }

        private void frm_GoToPrevPage (object sender, EventArgs e)
        {
            // Stops at the first page. At index -1, a document without pages, nothing happens.
            if (m_oData.CurrentPageIndex > 0) {
                m_oData.CurrentPageIndex = m_oData.CurrentPageIndex - 1;
                UpdatePDFSettingsForm (false);
            }
        }

        private void frm_GoToPage (object sender, GoToPageEventArgs e)
        {
            // A request is accepted only for an index in [0, page count - 1] that differs from the
            // current one. For example, with 4 pages, index 3 moves and index 4 is ignored; asking
            // for the current page neither moves nor refreshes.
            if (e.PageIndex >= 0 && m_oData.DocumentCount > 0 && e.PageIndex <= (m_oData.CurrentDocumentPageCount - 1) && e.PageIndex != m_oData.CurrentPageIndex) {
                m_oData.CurrentPageIndex = e.PageIndex;
                UpdatePDFSettingsForm (false);
            }
        }

        private void frm_GoToNextPage (object sender, EventArgs e)
        {
            // Index -1 means the document has no pages, so nothing happens. With 3 pages, index 2
            // is the last page and the request is ignored.
            if (m_oData.CurrentPageIndex > -1 && m_oData.CurrentPageIndex < (m_oData.CurrentDocumentPageCount - 1)) {
                m_oData.CurrentPageIndex = m_oData.CurrentPageIndex + 1;
                UpdatePDFSettingsForm (false);
            }
        }

        private void frm_GoToPrevDoc (object sender, EventArgs e)
        {
            // Moving to another document resets to its first page, or to -1 when it has no pages.
            // Passing true tells the form that the document changed.
            if (m_oData.CurrentDocumentIndex > 0) {
                m_oData.CurrentDocumentIndex = m_oData.CurrentDocumentIndex - 1;
                if (m_oData.CurrentDocumentPageCount > 0) {
                    m_oData.CurrentPageIndex = 0;
                } else {
                    m_oData.CurrentPageIndex = -1;
                }
                UpdatePDFSettingsForm (true);
            }
        }

        private void frm_GoToNextDoc (object sender, EventArgs e)
        {
            // Stops at the last document. Page handling is the same as for the previous document.
            if (m_oData.CurrentDocumentIndex < (m_oData.DocumentCount - 1)) {
                m_oData.CurrentDocumentIndex = m_oData.CurrentDocumentIndex + 1;
                if (m_oData.CurrentDocumentPageCount > 0) {
                    m_oData.CurrentPageIndex = 0;
                } else {
                    m_oData.CurrentPageIndex = -1;
                }
                UpdatePDFSettingsForm (true);
            }
        }
        #endregion

        #region IDisposable Members

        ~PDFConverterBase ()
        {
            // The finalizer runs the same cleanup as an explicit Dispose call.
            Dispose ();
        }

        public void Dispose ()
        {
            // The navigation data is disposed. The settings and form references are only dropped,
            // since Setup has already disposed the form.
            if (m_oData != null) {
                m_oData.Dispose ();
            }
            m_settings = null;
            m_frm = null;
            // Unsubscribes before disposing the converter and then clears the reference, so a
            // second Dispose skips this block.
            if (m_PDFConverter != null) {
                m_PDFConverter.ProgressChanged -= new EventHandler<ProgressChangedEventArgs> (PDFConverterProgressChanged);
                m_PDFConverter.Dispose ();
            }
            m_PDFConverter = null;
        }

        #endregion

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        private void PDFConverterProgressChanged (object sender, ProgressChangedEventArgs e)
        {
            // With no subscribers, progress reports are dropped.
            if (ProgressChanged != null) {
                ProgressChanged (this, e);
            }
        }
        #endregion

        #region ICancelable Members

        public void Cancel ()
        {
            // Forwards to the inner converter. Dispose clears that reference, so Cancel has to
            // come before Dispose.
            m_PDFConverter.Cancel ();
        }

        #endregion
    }
}
