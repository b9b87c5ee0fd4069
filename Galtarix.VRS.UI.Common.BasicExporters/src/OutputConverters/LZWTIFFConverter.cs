/*
 * Sets the identity strings and picks LZW compression, while the inherited BasicTIFFConverter does
 * all single-page, whole-document and append conversion. The base class passes ImageFormat to each
 * of its conversion calls.
 */
using System;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    /// <summary>
    /// TIFF converter using LZW compression.
    /// </summary>
    public class LZWTIFFConverter : BasicTIFFConverter, IPageOutputConverter, IDocumentOutputConverter,
        IProgressSupport
    {
        /// <summary>
        /// Fixed identity of this converter; changing it would stop saved release settings from
        /// finding it.
        /// </summary>
        private static readonly Guid ClassId = new Guid("{E6E0BEC6-E7DC-4F72-896B-578B9DE56825}");

        #region Protected members
        public override Guid Id
        {
            get { return LZWTIFFConverter.ClassId; }
        }

        public override string Name
        {
            get { return Resources.Name_LZW; }
        }

        public override string Description
        {
            get { return Resources.Description_LZW; }
        }

        /// <summary>
        /// This is the same TIFF extension the Group 4 converter uses, so the two converters differ
        /// only in identity, names and compression.
        /// </summary>
        public override string DefaultExtension
        {
            get { return Resources.DefaultExtension_TIFF; }
        }

        public override CompressionFormat ImageFormat
        {
            // LZW is a lossless compression. The base class hands this value to
            // ConvertToOutputWithCompr for single pages, whole documents and appends alike.
            get { return CompressionFormat.LZW; }
        }
        #endregion
    }
}
