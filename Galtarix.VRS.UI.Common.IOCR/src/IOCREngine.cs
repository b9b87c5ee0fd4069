using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Galtarix.VRS.UI.Common.IOCR
{
    /// <summary>
    /// <para>
    /// Defines the OCR engine interface.
    /// </para>
    /// </summary>    
    public interface IOCREngine : IDisposable
    {
        // Events
        event EventHandler<OCREventArgs.ProgressChangedEventArgs> ProgressChanged;
        /// <summary>
        /// Raised for both the page and zone asynchronous calls. Handlers may run on a worker
        /// thread rather than the caller's.
        /// </summary>
        event EventHandler<OCREventArgs.AsyncOperCompletedEventArgs> AsyncOperationCompleted;

        /// <summary>
        /// Returns the OCR engine configuration.
        /// </summary>
        EngineConfig EngineConfig
        {
            get;
        }

        /// <summary>
        /// Returns the OCR capabilities.
        /// </summary>        
        OCRCapabilities Capabilities
        {
            get;
        }

        /// <summary>
        /// Gets/Sets the list of input file names to process. Call this method
        /// before initializing the OCREngine and
        /// calling <see cref="ProcessAndExportPages"/> method.
        /// </summary>
        System.Collections.ArrayList ImageFiles
        {
            get;
            // Typed as a non-generic ArrayList, so its items are not checked as strings at compile
            // time.
            set;
        }
        /// <summary>
        /// Gets/Sets the settings to be used in the current process. Call this method before
        /// calling the Initilize method. After calling the Initialize method changes
        /// made to the DocumentProperties object will not take effect.
        /// </summary>
        DocumentProperties Settings
        {
            get;
            // Per the summary, changes after Initialize are ignored. Set this first so they take
            // effect.
            set;
        }

        /// <summary>
        /// Gets the cancellation state of the current OCR operation 
        /// Users can call Cancel() method to cancel the operation
        /// </summary>    
        bool CancellationPending
        {
            // Only reports the request made through Cancel(). The running operation decides when
            // to stop.
            get;
        }

        /// <summary>
        /// Gets/Sets the export format. Call this method before
        /// calling the Initilize method.</summary>
        FileExportFormatType Format
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies whether to export each page to a seperate file.
        /// true  = export each page to a sepearate file.
        /// false = export all the pages to one file.
        /// </summary>
        bool ExportToMultiFiles
        {
            get;
            // When true, ExportedFiles can hold one entry per page. When false, it holds a single
            // file.
            set;
        }

        /// <summary>
        /// Gets the exported files name.
        /// </summary>
        List<string> ExportedFiles
        {
            // Filled by the export step and only meaningful after processing completes.
            get;
        }

        /// <summary>
        /// this attribute enables multi thread processing for pdf generation.
        /// It significantly increases the processing peed for systems with
        /// multiple core cpus.
        /// </summary>
        bool MultiProcessing
        {
            get;
            set;
        }

        #region methods
        /// <summary>
        ///  Cancels the current OCR operation
        /// </summary>
        void Cancel();

        /// <summary>
        /// <para>
        /// Runs OCR and export results to the file specified by OutFileName property
        /// </para>
        /// </summary>
        /// <param name="fileName"> the full path of the image file</param>
        /// <param name="bLoadImages"> this flag specifies whether to load all pages or current page in memory</param>
        void ProcessAndExportPages(String fileName, bool bLoadImages);
        /// <summary>
        ///  Runs OCR asynchrounsly 
        /// </summary>
        /// <param name="fileName"> the full path of the image file</param>
        /// <param name="bLoadImages"> this flag specifies whether to load all pages or current page in memory</param>
        void ProcessAndExportPagesAsync(String fileName, bool bLoadImages);

        /// <summary>
        /// When several zones are given, results come back together as one OCRResultValues. The
        /// meaning of clip depends on the implementation.
        /// </summary>
        OCRResultValues ProcessOCRZone(Bitmap bmp, Rectangle[] zones, bool clip);
        /// <summary>
        /// Returns before recognition ends. The result arrives through AsyncOperationCompleted, so
        /// subscribe before calling.
        /// </summary>
        void ProcessOCRZoneAsync(Bitmap bmp, Rectangle[] zones, bool clip);
        OCRResultValues ProcessOCRZone(String fileName, Rectangle[] zones, bool clip);
        void ProcessOCRZoneAsync(String fileName, Rectangle[] zones, bool clip);
        #endregion methods

    }

    /// <summary>
    /// Explicit int values. Keep them stable if they are stored or passed to the engine.
    /// </summary>
    public enum OCRContentType : int
    {
        /// <summary>
        /// Recognizes any alphanumeric.
        /// </summary>
        Alphanumeric = 0,      //Any alphanumeric

        /// <summary>
        /// Recognizes digits only.
        /// </summary>
        Numeric = 1,          // Digits only

        /// <summary>
        /// Recognizes letters only.
        /// </summary>
        Alphabetic = 2,        // Alphabetic characters only

        /// <summary>
        /// Handwritten text, read by the ICR module.
        /// </summary>
        Handwritten = 3,

        // Names the engine plug-ins use for the plain text content.
        Text = Alphanumeric,
        DocumentText = Alphanumeric,
        OCRContentType_Normal = Alphanumeric
    }
    public enum PrintTypeEnum : int
    {
        /// <summary>
        /// Zero is the default for an uninitialized field, so an unset print type means Autodetect.
        /// </summary>
        Autodetect = 0,
        Normal = 1,
        Typewriter = 2,
        DotMatrixPrinter = 3,
        // Names other parts use for Autodetect: the recognition module picks the print type.
        AUTO = Autodetect,
        Module = Autodetect
    }
    public enum ICRLanguageIdEnum : int
    {
        LI_Bulgarian = 1026,
        LI_Croatian = 1050,
        LI_Czech = 1029,
        LI_DutchStandard = 1043,
        LI_DutchBelgian = 2067,
        LI_EnglishUnitedStates = 1033,
        LI_EnglishUnitedKingdom = 2057,
        LI_Estonian = 1061,
        LI_Finnish = 1035,
        LI_FrenchStandard = 1036,
        /// <summary>
        /// The variant values use hex with the high bit set, so 0x800c is 32780. They sit apart
        /// from the decimal values, and two entries can share a low part, as 0x800c and 1036 do.
        /// Keep every value exactly as written, since it is passed on as an int.
        /// </summary>
        LI_OldFrench = 0x800c,
        LI_GermanStandard = 1031,
        LI_GermanNewSpelling = 0x8007,
        LI_OldGerman = 0x8407,
        LI_Greek = 1032,
        LI_Hungarian = 1038,
        LI_Indonesian = 1057,
        LI_ItalianStandard = 1040,
        LI_OldItalian = 0x8010,
        LI_Latvian = 1062,
        LI_Lithuanian = 1063,
        LI_Polish = 1045,
        LI_Romanian = 1048,
        LI_Russian = 1049,
        LI_Slovak = 1051,
        LI_Slovenian = 1060,
        LI_SpanishTraditionalSort = 1034,
        LI_OldSpanish = 0x800a,
        LI_Turkish = 1055,
        LI_Ukrainian = 1058,
    }
}
