/*
 * Defines a TIFF output format that inherits all conversion from BasicTIFFConverter. It changes
 * only its identity (a fixed GUID, plus a name and description from resources) and its
 * compression, JPEG_TECH_NOTE_2. Its default extension is the shared TIFF resource, the same one
 * UncompressedTIFF uses.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    public class TTN2TIFFConverter : BasicTIFFConverter, IDocumentOutputConverter
    {
        /// <summary>
        /// Id returns this fixed GUID, the same for every instance.
        /// </summary>
        private static readonly Guid ClassId = new Guid ("{E783CBD1-2BB3-41ea-A725-72DEDF556ABF}");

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
                return Resources.Name_TTN2;
            }
        }

        public override string Description
        {
            get
            {
                return Resources.Description_TTN2;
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
        /// The compression this format selects; everything else about writing the TIFF is inherited
        /// unchanged.
        /// </summary>
        public override CompressionFormat ImageFormat
        {
            get
            {
                return CompressionFormat.JPEG_TECH_NOTE_2;
            }
        }
    }
}
