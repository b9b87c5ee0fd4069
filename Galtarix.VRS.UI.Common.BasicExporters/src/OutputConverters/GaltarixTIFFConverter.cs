/*
 * Defines a TIFF converter whose pages and documents go through BasicTIFFConverter's copy, convert
 * and move routine. The interfaces are declared here but met by the base's public members, so this
 * class only supplies the id, resource strings, TIFF extension and compression format.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class GaltarixTIFFConverter : BasicTIFFConverter, IPageOutputConverter, IDocumentOutputConverter, 
        IProgressSupport
    {
        private static readonly Guid ClassId = new Guid("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}");

        #region Protected members
        public override Guid Id
        {
            get { return GaltarixTIFFConverter.ClassId; }
        }

        public override string Name
        {
            get { return Resources.Name_Galtarix; }
        }

        public override string Description
        {
            get { return Resources.Description_Galtarix; }
        }

        public override string DefaultExtension
        {
            get { return Resources.DefaultExtension_TIFF; }
        }
        /// <summary>
        /// The base passes this to ImageStorage.ConvertToOutputWithCompr for single-page output,
        /// whole documents and appends alike, so every file this converter writes is Group 4
        /// compressed.
        /// </summary>
        public override CompressionFormat ImageFormat
        {
            get { return CompressionFormat.GROUP4; }
        }
        #endregion
    }
}
