/*
 * Defines a TIFF output format that inherits all conversion from BasicTIFFConverter. It changes
 * only its identity (a fixed GUID, plus a name and description from resources) and its
 * compression, which is set to CompressionFormat.None. Its default extension is the shared TIFF
 * resource, the same one TTN2TIFFConverter uses.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class UncompressedTIFF : BasicTIFFConverter, IDocumentOutputConverter
    {
        /// <summary>
        /// Id returns this fixed GUID, the same for every instance.
        /// </summary>
        private static readonly Guid ClassId = new Guid ("{F60F0AA3-A877-402d-AF84-3116D9431E21}");

        #region IExporter Members

        public override Guid Id
        {
            get { return ClassId; }
        }

        /// <summary>
        /// Имя формата вывода
        /// </summary>
        public override string Name
        {
            get
            {
                return Resources.Name_UncompressedTIFF;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.Description_UncompressedTIFF;
            }
        }

        public override string DefaultExtension
        {
            get
            {
                return Resources.DefaultExtension_TIFF;
            }
        }

        #endregion

        /// <summary>
        /// The compression this format selects, here none; everything else about writing the TIFF
        /// is inherited unchanged.
        /// </summary>
        public override CompressionFormat ImageFormat
        {
            get
            {
                return CompressionFormat.None;
            }
        }
    }
}
