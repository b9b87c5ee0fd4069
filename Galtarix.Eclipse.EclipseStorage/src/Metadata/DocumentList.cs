/*
 * Wraps a list of DocumentInfo so the whole set can be written to and read from a binary stream
 * under the root name "DocumentList"; Load is the reading side of DocumentsProfileData.
 */
using System.Collections.Generic;

using System.IO;
using Galtarix.Eclipse.Toolkit;

using Galtarix.VRS.UI.Common.DatabaseLookup.Common;


namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    public class DocumentList : ISerialize
    {

        /// <summary>
        /// Null after the parameterless constructor until Deserialize runs; the list passed to the
        /// other constructor is kept as given, not copied.
        /// </summary>
        private List<DocumentInfo> m_Documents;
        public List<DocumentInfo> Documents { get { return m_Documents; } }

        public DocumentList( ) {}

        public DocumentList( List<DocumentInfo> documents )
        {
            m_Documents = documents;
        }

        public int ClassVersion
        {
            get { return 1; }
        }

        public Stream DocumentsProfileData
        {
            get
            {
                // Each read of this property serializes the current documents into a new stream.
                return BinarySerializer.WriteStream( "DocumentList", this );
            }
        }

        #region ISerialize Members

        public void Serialize( Serializer serializer )
        {
            serializer.WriteList( "Documents", m_Documents );
        }

        public void Deserialize( Deserializer deserializer, int classVersion )
        {
            m_Documents = deserializer.ReadList<DocumentInfo>( "Documents" ) ?? new List<DocumentInfo>();
        }

        public static DocumentList Load( Stream stream )
        {
            // The name passed here is "DocumentList", the same root name that
            // DocumentsProfileData writes under.
            return BinaryDeserializer.ReadStream<DocumentList>( stream, "DocumentList" );
        }

        #endregion
    }
}
