/*
 * Abstract description of what an OCR engine implementation offers: the languages it can recognize
 * and its default language, and whether it handles barcodes, tables, formatted text, asynchronous
 * work, cancellation and progress reporting. It also gives a separate language list and default
 * language for ICR.
 */
using System;
using System.Collections.Generic;
using Galtarix.VRS.UI.Common.OCR.Resources;

namespace Galtarix.VRS.UI.Common.OCR 
{
  [Serializable]
	public abstract class OCRCapabilities 
	{ 
		// OCR supported
		public abstract IList<OCRLanguage> PredefinedLanguages { get; }
		public abstract bool SupportBarcode { get; }
		public abstract bool SupportTable { get; }
		public abstract bool SupportFormattedText { get; }
		public abstract bool SupportAsync { get; }
		public abstract bool SupportCancel { get; }
		public abstract bool SupportReportingProgress { get; }
    public abstract OCRLanguage DefaultLanguage { get; }

    //ICR Supported.
    public abstract IList<OCRLanguage> ICRSupportedLanguages { get; }
    public abstract OCRLanguage ICRDefaultLanguage { get; }
	} 
}
