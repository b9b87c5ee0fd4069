/*
 * Registers the plain PDF page and document converter, with an id, localized name, description,
 * extension and customizable flag; all conversion work is inherited from PDFConverterBase.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.PDFSettings;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class BasicPDFConverter : PDFConverterBase, IDocumentOutputConverter, IPageOutputConverter, IExporterEx
    {
        private static readonly Guid ClassId = new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");

        #region IPageOutputConverter Members

        public Guid Id
        {
            get { return BasicPDFConverter.ClassId; }
        }

        public string Name
        {
            get { return Resources.Name_PDF; }
        }

        public string Description
        {
            get { return Resources.Description_PDF; }
        }

        public string DefaultExtension
        {
            get { return Resources.DefaultExtension_PDF; }
        }

        /// <summary>
        /// Indicates weather converter has a customizing user interface.
        /// </summary>
        public bool IsCustomizable
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Passing true is the only constructor difference from BasicPDFAConverter, which passes
        /// false to the same base; what the flag changes is decided in PDFConverterBase.
        /// </summary>
        public BasicPDFConverter()
            : base(true)
        {
        }
    }
}
