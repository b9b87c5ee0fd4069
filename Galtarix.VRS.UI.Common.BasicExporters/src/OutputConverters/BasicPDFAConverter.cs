/*
 * Registers the PDF/A page and document converter. It supplies its id, display strings and
 * customizable flag, and leaves all conversion to PDFConverterBase, which it constructs with false
 * where BasicPDFConverter passes true.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class BasicPDFAConverter : PDFConverterBase, IPageOutputConverter, IDocumentOutputConverter, IExporterEx
    {
        private static readonly Guid ClassId = new Guid("{B8ED3080-72C5-4f2b-976D-3629DD70CD48}");

        #region IPageOutputConverter Members

        public Guid Id
        {
            get { return BasicPDFAConverter.ClassId; }
        }

        public string Name
        {
            get { return Resources.Name_PDFA; }
        }

        public string Description
        {
            get { return Resources.Description_PDFA; }
        }

        public string DefaultExtension
        {
            // Uses the same PDF extension resource as BasicPDFConverter, so both converters give
            // their output files the same extension.
            get { return Resources.DefaultExtension_PDF; }
        }

        /// <summary>
        /// Indicates weather converter have a customizing user interface.
        /// </summary>
        public bool IsCustomizable
        {
            get { return true; }
        }
        #endregion

        public BasicPDFAConverter()
            : base(false)
        {
        }
    }
}
