/*
 * Holds the metadata of one scanned document (pages, index values keyed by field id, cached
 * barcodes keyed by page and position, lookup selections and error state) and writes and reads it
 * through the toolkit's named-field serializer. Serialize copies the sorted collections into plain
 * lists and dictionaries before writing, and Deserialize rebuilds them, reading newer fields only
 * when the stored class version is high enough. ClassVersion is the number recorded with each
 * write, so a field added to Serialize needs a version bump and a matching gate in Deserialize.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common;


namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    public class DocumentInfo : ISerialize
    {
        /// <summary>
        /// Version 7 is the newest layout Deserialize understands; older streams lack the fields
        /// gated by higher numbers there.
        /// </summary>
        public int ClassVersion {
            get { return 7; }
        }

        /// <summary>
        /// Field initializers run first, then this constructor replaces Pages and IndexValues with
        /// fresh empty collections and stamps the local current time.
        /// </summary>
        internal DocumentInfo( int documentNumber ) {
            Number = documentNumber;
            Pages = new List<PageInfo>();
            IndexValues = new SortedList<Guid, IndexValueData>();
            CreationDateTime = DateTime.Now;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares Pages, IndexValues and every other
        /// collection with the original, so changing one list shows in both.
        /// </summary>
        public object Clone() {
            return MemberwiseClone();
        }

        public DocumentInfo() {
        }

        ~DocumentInfo() {
        }

        #region ISerialize Members
        public void Serialize( Serializer serializer ) {
            // The sorted list's values are written as a plain list in key order; Deserialize
            // re-keys them by each item's Id.
            List<IndexValueData> indexValuesList = new List<IndexValueData>();
            foreach ( var pair in IndexValues ) {
                indexValuesList.Add( IndexValues[pair.Key] );
            }

            // Each cached barcode is rebuilt from its key's position and page plus the stored
            // value and type, so the written item carries its own position for Deserialize to
            // rebuild the key from.
            var barCodesToSerialize = new List<CachedBarCode>( );
            foreach (var barCode in CachedBarCodes)
            {
                var cachedBarCode = new CachedBarCode( barCode.Key.Position, barCode.Key.Page, barCode.Value.Value, barCode.Value.Type );
                barCodesToSerialize.Add(cachedBarCode);
            }

            var invalidIndexFieldIds = new List<Guid>( );
            foreach (var invalidIndex in InvalidIndexFields)
            {
                invalidIndexFieldIds.Add(invalidIndex.Key);
            }

            // Copied into a plain Dictionary because WriteDictionary is called with Dictionary
            // type arguments, which a SortedList does not match.
            var autoIndexedValues = new Dictionary<Guid, string>( );
            foreach ( var index in AutoIndexedValues  ) {
                autoIndexedValues.Add( index.Key, index.Value );
            }

            // Every field is written under a fixed name that Deserialize reads back, so renaming a
            // key such as InvalidIndexIDs stops stored data from matching.
            serializer.Write( "DocumentID", DocumentID );
            serializer.Write( "Number", Number );
            serializer.Write( "Selected", Selected );
            serializer.Write( "CreationDateTime", CreationDateTime );
            serializer.Write( "LastIndexedField", LastIndexedField );
            serializer.WriteList<PageInfo>( "Pages", Pages );
            serializer.WriteList<IndexValueData>( "IndexValues", indexValuesList );
            serializer.WriteList<CachedBarCode>( "CachedBarCodes", barCodesToSerialize );
            serializer.Write( "SelectedOdbcIndex", SelectedOdbcIndex );
            serializer.Write( "OdbcIndexValues", OdbcIndexValues );
            serializer.WriteDictionary<Dictionary<Guid, String>, Guid, String>( "InvalidIndexIDs", InvalidIndexFields );
            serializer.WriteDictionary<Dictionary<Guid, String>, Guid, String>( "AutoIndexedValues", autoIndexedValues );
            serializer.WriteDictionary<Dictionary<String, String>, String, String>( "CustomStorageStrings", CustomStorageStrings );
            serializer.WriteDictionary<Dictionary<System.Guid, int>, System.Guid, int>( "IndexFieldUpdatedOCROnPage", IndexFieldUpdatedOCROnPage );
            serializer.Write( "ErrorMessage", ErrorMessage );
            serializer.Write( "InvalidIndexFieldId", InvalidIndexFieldId );
        }

        public void Deserialize( Deserializer deserializer, int classVersion ) {
            // Serialization of DocumenInfo class version 5 contains documentID.
            if ( classVersion >= 5 ) {
                DocumentID = deserializer.Read<int>( "DocumentID" );
            }
            Number = deserializer.Read<int>( "Number" );
            // Name is not serialized; it is always rebuilt from Number, so a document numbered 3
            // comes back named "3".
            Name = Number.ToString();
            Selected = deserializer.Read<bool>( "Selected" );
            CreationDateTime = deserializer.Read<DateTime>( "CreationDateTime" );
            LastIndexedField = deserializer.Read<Guid>( "LastIndexedField" );
            Pages = deserializer.ReadList<PageInfo>( "Pages" ) ?? new List<PageInfo>();
            var indexValues = deserializer.ReadList<IndexValueData>( "IndexValues" ) ?? new List<IndexValueData>();
            var cachedBarCodes = deserializer.ReadList<CachedBarCode>( "CachedBarCodes" ) ?? new List<CachedBarCode>();
            // Assigning by indexer means two items with the same Id leave only the later one.
            IndexValues = new SortedList<Guid, IndexValueData>();
            // AutoIndexedValues is reset here for every version, so data older than version 4
            // loads with it empty.
            AutoIndexedValues = new SortedList<Guid, String>();
            foreach ( IndexValueData item in indexValues ) {
                IndexValues[item.Id] = item;
            }

            CachedBarCodes = new SortedList<PositionOnPage, CachedBarCode>();
            foreach (var barCode in cachedBarCodes)
            {
                // SortedList.Add throws on a duplicate key, so two barcodes with the same page and
                // position fail the whole read; entries sort by page, then position.
                CachedBarCodes.Add( new PositionOnPage( barCode.Position, barCode.Page ), barCode );
            }

            // For versions below 2 these keep their current values, which on an instance built by
            // the parameterless constructor are -1 and an empty dictionary.
            if ( classVersion >= 2 ) {
                SelectedOdbcIndex = deserializer.Read<int>( "SelectedOdbcIndex" );
                OdbcIndexValues = deserializer.Read<SimplifiedDictionary<string, string>>( "OdbcIndexValues" );
            }

            if ( classVersion >= 3 ) {
                InvalidIndexFields = deserializer.ReadDictionary<Dictionary<Guid, String>, Guid, String>( "InvalidIndexIDs" );
            }

            if ( classVersion >= 4 ) {
               var autoIndexedValues = deserializer.ReadDictionary<Dictionary<Guid, String>, Guid, String>( "AutoIndexedValues" ) ?? new Dictionary<Guid, string>();
               foreach ( var index in autoIndexedValues  ) {
                   AutoIndexedValues.Add( index.Key, index.Value );
               }
            }
            
            if (classVersion >= 5)
            {
                CustomStorageStrings = deserializer.ReadDictionary<Dictionary<String, String>, String, String>("CustomStorageStrings") ?? new Dictionary<string, string>();
            }

            if ( classVersion >= 6 ) {
                IndexFieldUpdatedOCROnPage = deserializer.ReadDictionary<Dictionary<System.Guid, int>, System.Guid, int>( "IndexFieldUpdatedOCROnPage" );
            }

            // Fields added in version 7; older data leaves ErrorMessage null and
            // InvalidIndexFieldId at Guid.Empty on a fresh instance.
            if ( classVersion >= 7 ) {
                ErrorMessage = deserializer.Read<string>( "ErrorMessage" );
                InvalidIndexFieldId = deserializer.Read<Guid>( "InvalidIndexFieldId" );
            }
        }
        #endregion

        public DateTime CreationDateTime = DateTime.MinValue;
        public string Name = string.Empty;
        public int DocumentID;
        public int Number;
        public bool Selected;
        public Guid LastIndexedField = Guid.Empty;
        public List<PageInfo> Pages = new List<PageInfo>();
        public SortedList<Guid, IndexValueData> IndexValues = new SortedList<Guid, IndexValueData>();
        public SortedList<Guid, String> AutoIndexedValues = new SortedList<Guid, String>();
        public SortedList<PositionOnPage, CachedBarCode> CachedBarCodes = new SortedList<PositionOnPage, CachedBarCode>();
        public int SelectedOdbcIndex = -1;
        public SimplifiedDictionary<String, String> OdbcIndexValues = new SimplifiedDictionary<String, String>();     
        public Dictionary<Guid, string> InvalidIndexFields = new Dictionary<Guid, string>();
        public Dictionary<String, String> CustomStorageStrings = new Dictionary<string, string>();
        public Dictionary<Guid, int> IndexFieldUpdatedOCROnPage = new Dictionary<Guid, int>(); // key - document index field id value - page number where was updated by OCR
        public string ErrorMessage;
        public Guid InvalidIndexFieldId;


    }
}
