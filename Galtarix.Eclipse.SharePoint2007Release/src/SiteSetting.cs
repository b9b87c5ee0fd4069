namespace Galtarix.Eclipse.SharePoint2007Release
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Galtarix.VRS.UI.Common.Tools;

    /// <summary>
    /// Maintains the settings of a SharePoint site to which batches are exported.
    /// </summary>
    public class SiteSetting : ICloneable, IEquatable<SiteSetting>
    {
        /// <summary>
        /// Defines the URL of the SharePoint location where the batch should be exported.
        /// </summary>
        public string SharePointURL
        {
            get { return m_SharePointURL; }
            set { m_SharePointURL = value; }
        }

        /// <summary>
        /// Defines the title of the SharePoint web site where the batch should be 
        /// exported (used along with default value if set).
        /// </summary>
        public string SharePointTitle
        {
            get { return m_SharePointTitle; }
            set { m_SharePointTitle = value; }
        }

        public string SubURL
        {
            get;
            set;
        }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Defines the SharePoint folder where the images should be created.
        /// </summary>
        public string Images_SharePointFolder
        {
            get { return m_Images_SharePointFolder; }
            set { m_Images_SharePointFolder = value; }
        }

        /// <summary>
        /// Defines the file name of the document that will be created within 
        /// the _SharePointFolder.
        /// </summary>
        public string DocumentFileName
        {
            // Starts out as the batch-name tag, a separator tag and the document-number tag joined
            // together. The tags are expanded elsewhere.
            get { return m_DocumentFileName; }
            set { m_DocumentFileName = value; }
        }


        /// <summary>
        /// Defines the SharePoint content type in which the index values will be stored.
        /// </summary>
        public Definition ContentType
        {
            // Defaults to a Definition with empty ID and Name rather than null strings. Being a
            // struct, the getter hands out a copy, so changing ID on the result does not change
            // this setting.
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        /// <summary>
        /// The values to be set when the document is exported.
        /// </summary>
        [XmlIgnore]
        public SortedList<string, FieldInfo> DocProperties
        {
            // XmlSerializer cannot handle types that implement IDictionary, so this is ignored and
            // _sDocProperties is serialized in its place. FieldInfo is a struct, so the indexer
            // returns a copy. To change a field, assign a whole new FieldInfo to the key.
            get { return m_DocProperties; }
        }

        /// <summary>
        /// The serializable list of doc properties.
        /// </summary>
        public List<Mapping> _sDocProperties
        {
            get { return m_sDocProperties; }
            // Its contents only mirror DocProperties right after BeforeSerialize, and only feed it
            // once AfterDeserialize runs.
            set { m_sDocProperties = value; }
        }

        /// <summary>
        /// Go through the serialized list of doc properties that have been populated from deserialization
        /// and add each item to the current list, we can't directly deserialize the sorted list for some
        /// reason.
        /// </summary>
        internal void AfterDeserialize()
        {
            // Clear first so that calling this twice does not add the same keys again. This must
            // run after XmlSerializer has filled _sDocProperties, or DocProperties keeps its old
            // contents.
            m_DocProperties.Clear();
            foreach (Mapping item in m_sDocProperties)
            {
                // SortedList.Add throws ArgumentException on a duplicate key and
                // ArgumentNullException on a null key. If that happens, DocProperties is left
                // holding only the entries added before the bad one.
                m_DocProperties.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Go through the doc properties and populate the serialized list of
        /// doc properties to the current version, which we can't directly serialize for some odd reason
        /// </summary>
        internal void BeforeSerialize()
        {
            // Call this before serializing. Otherwise the stale list is written instead of the
            // current DocProperties.
            m_sDocProperties.Clear();
            foreach (KeyValuePair<String, FieldInfo> item in m_DocProperties)
            {
                // SortedList enumerates in key order, so the serialized list is ordered by key.
                // For example, keys "Title" then "Author" are written as Author, Title.
                m_sDocProperties.Add(new Mapping(item.Key, item.Value));
            }
        }

        /// <summary>
        /// Create a deep copy of this object.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, so the cache lists are replaced below with their
            // own lists. Adding to or removing from a clone's cache then leaves the original's
            // cache unchanged.
            SiteSetting result = (SiteSetting)MemberwiseClone();
            result.m_DocProperties = new SortedList<string, FieldInfo>(m_DocProperties);
            result.m_sDocProperties = new List<Mapping>(m_sDocProperties);

            if (SharepointFolderCache != null)
            {
                result.SharepointFolderCache = new List<string>();
                // Definition is a struct, so AddRange copies each entry by value. A null cache
                // keeps the null copied by MemberwiseClone.
                result.SharepointFolderCache.AddRange(SharepointFolderCache);
            }

            if (ContentTypeCache != null)
            {
                result.ContentTypeCache = new List<Definition>();
                result.ContentTypeCache.AddRange(ContentTypeCache);
            }

            return result;
        }

        /// <summary>
        /// Cached value to determines whether the folder cache has been populated.
        /// </summary>
        public bool IsCached { get; set; }

        /// <summary>
        /// Cached collection containing the SharePoint documents library folders.
        /// </summary>
        public List<string> SharepointFolderCache { get; set; }
        
        /// <summary>
        /// Cached value to determines whether the folder cache has been populated.
        /// </summary>
        public bool IsContentTypeCached { get; set; }

        /// <summary>
        /// Cached collection containing the Content Types for the site
        /// </summary>
        public List<Definition> ContentTypeCache { get; set; }

        /// <summary>
        /// Two site settings are equal when they point to the same SharePoint URL.
        /// </summary>
        public bool Equals(SiteSetting other)
        {
            // Only the URL is compared, ordinally and case-sensitively, so the title, folder and
            // mappings are not considered. Two null URLs count as equal. The other setting must
            // not be null.
            return string.Equals(SharePointURL, other.SharePointURL);
        }

        /// <summary>
        /// Used to compare two mappings.  This really admits the possibility of having
        /// two mappings with the same name; however sharepoint doesn't allow that.
        /// </summary>
        public struct Mapping
        {
            /// <summary>
            /// The key of the doc properties map.
            /// </summary>
            private string m_Key;
            

            /// <summary>
            /// The value of the doc properties map
            /// </summary>
            private FieldInfo m_Value;

            /// <summary>
            /// Initializes a new instance of the Mapping type.
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            public Mapping(string key, FieldInfo value)
            {
                // Because Mapping is a struct, the FieldInfo passed in is stored as a copy. Later
                // changes to the caller's value do not reach the mapping.
                m_Key = key;
                m_Value = value;
            }

            /// <summary>
            /// the key used to store this mapping in the doc properties dictionary.
            /// </summary>
            public string Key
            {
                get { return m_Key; }
                set { m_Key = value; }
            }
        
            /// <summary>
            /// The value used to store this mapping in the doc properties dictionary.
            /// </summary>
            public FieldInfo Value
            {
                get { return m_Value; }
                set { m_Value = value; }
            }


        }

        /// <summary>
        /// Use this rather than KeyValuePair, we don't neccessarily want a required
        /// flag that set and get.
        /// </summary>
        public struct Definition
        {
            private string m_ID;
            private string m_Name;

            /// <summary>
            /// Initialize a new instance of the definition type.
            /// </summary>
            /// <param name="id"></param>
            /// <param name="name"></param>
            public Definition(string id, string name)
            {
                m_ID = id;
                m_Name = name;
            }

            /// <summary>
            /// The sharepoint id for the fieldname.
            /// </summary>
            public string ID
            {
                get { return m_ID; }
                set { m_ID = value; }
            }

            /// <summary>
            /// The sharepoint display name for the field.
            /// </summary>
            public string Name
            {
                get { return m_Name; }
                set { m_Name = value; }
            }
        

            /// <summary>
            /// Returns the display name of the definition.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // For default(Definition) the Name is null, so this returns null rather than an
                // empty string.
                return Name;
            }
        }

        /// <summary>
        /// Keep track of weather or not it is required field or not; so we can show users
        /// which properties are required and which aren't.
        /// </summary>
        public struct FieldInfo
        {
            /// <summary>
            /// Determine whether or not the field is required.
            /// </summary>
            private bool _isRequiredField;


            /// <summary>
            /// The name by which the sharepoint/stored procedure field is displayed
            /// to users.
            /// </summary>
            private string m_DisplayName;

            /// <summary>
            /// The value of the property that is eventually set to the field.
            /// </summary>
            private string m_EclipseValue;

            /// <summary>
            /// Instantiate a new FieldInfo type with the specified parameters.
            /// </summary>
            /// <param name="displayName">The name by which the sharepoint field is displayed.</param>
            /// <param name="value">The value of the field</param>
            /// <param name="isRequired">Determines whether or not the field is required.</param>
            public FieldInfo(string displayName, string value, bool isRequired)
            {
                m_DisplayName = displayName;
                m_EclipseValue = value;
                // A default-constructed FieldInfo has IsRequiredField false and null DisplayName
                // and EclipseValue.
                _isRequiredField = isRequired;                
            }

            /// <summary>
            /// Determine whether or not the field is required.
            /// </summary>
            public bool IsRequiredField
            {
                get { return _isRequiredField; }
                set { _isRequiredField = value; }
            }
            

            /// <summary>
            /// The name by which the SharePoint field is displayed
            /// </summary>
            public string DisplayName 
            {
                get { return m_DisplayName; }
                set { m_DisplayName = value; }
            }

            /// <summary>
            /// The value of the field.
            /// </summary>
            public string EclipseValue
            {
                get { return m_EclipseValue; }
                set { m_EclipseValue = value; }
            }
        }

        #region ---   Settings   ---

        
        /// <summary>
        /// This should be the base URL of the SharePoint site (i.e.: http://sharepointsite/sites/Insurance)
        /// </summary>
        protected string m_SharePointURL = String.Empty;

        /// <summary>
        /// Defines the title of the SharePoint web site where the batch should be 
        /// exported (used along with default value if set).
        /// </summary>
        protected string m_SharePointTitle = String.Empty;

        /// <summary>
        /// This should be the SharePoint folder in the default Share which the images should be put in.
        /// </summary>
        protected string m_Images_SharePointFolder = String.Empty;

        /// <summary>
        /// The document filename that should be used for the exported documents.
        /// </summary>
        private string m_DocumentFileName = Galtarix.VRS.UI.Common.Tools.DefaultName.BatchName.Tag + Galtarix.VRS.UI.Common.Tools.DefaultName.Separator.Tag + Galtarix.VRS.UI.Common.Tools.DefaultName.DocumentNumberP.Tag;


        /// <summary>
        /// Used as the content type id if the exporter isn't changing the content types.  This doesn't matter if the exporter isn't
        /// changing the content type.
        /// </summary>
        private Definition m_ContentType = new Definition(String.Empty, String.Empty);


        /// <summary>
        /// Maintains the mapping for the doc properties; this is much more flexible than the SiteColumnMapping in that
        /// since this a simple dictionary we can add whatever values we'd like for DocProperties to the SharePoint list; 
        /// while the SiteColumnMapping is limited to those fields that are present in the stored procedure.
        /// </summary>
        private SortedList<string, FieldInfo> m_DocProperties = new SortedList<string, FieldInfo>();


        /// <summary>
        /// List of mappings that are used to serialize the list of doc properties; we can't just directly serialize the map
        /// because its' a sorted list for some reason.
        /// </summary>
        private List<Mapping> m_sDocProperties = new List<Mapping>();

        #endregion
    }
}
