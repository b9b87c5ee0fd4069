namespace Galtarix.VRS.UI.Common.Tools
{
   using System;
   using System.Drawing;

   /// <summary>
   /// A class for storing the advanced release related settings.
    /// </summary>
    public class AdvancedReleaseSettings : ICloneable
    {
        /// <summary>
        /// Gets or sets the form size.
        /// </summary>
        public Size FormSize
        {
            get
            {
                return m_FormSize;
            }
            set
            {
                m_FormSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating the Sample output is whether expanded or not.
        /// </summary>
        public bool IsSampleOutputExpanded
        {
            get
            {
                return m_IsSampleOutputExpanded;
            }
            set
            {
                m_IsSampleOutputExpanded = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating the Sample Index is whether expanded or not.
        /// </summary>
        public bool IsSampleIndexExpanded
        {
            get
            {
                return m_IsSampleIndexExpanded;
            }
            set
            {
                m_IsSampleIndexExpanded = value;
            }
        }

        /// <summary>
        /// Gets or sets the output path.
        /// </summary>
        public string Images_ReleasePath
        {
            get
            {
                // Only when it's standalone mode, we changed the default release path
                if (string.IsNullOrEmpty(m_Images_ReleasePath)
                    && IsStandAloneMode)
                {
                    m_Images_ReleasePath = "%Desktop%\\My Scanned Documents";
                }
                return m_Images_ReleasePath;
            }
            set
            {
                // Every path setter trims through the same helper, so values read back may differ
                // from the ones set.
                m_Images_ReleasePath = Utilities.TrimSpaceForFileFolderPath(value);
            }
        }

        /// <summary>
        /// Gets or sets the out put file format.
        /// </summary>
        public Guid Images_FileTypeId
        {
            get
            {
                return m_Images_FileTypeId;
            }
            set
            {
                m_Images_FileTypeId = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indicating whether batch header has been created.
        /// </summary>
        public bool BatchHeader_IsCreated
        {
            get
            {
                return m_BatchHeader_IsCreated;
            }
            set
            {
                m_BatchHeader_IsCreated = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indication where batch header was saved in.
        /// </summary>
        public int BatchHeader_SavedIn
        {
            get
            {
                return m_BatchHeader_SavedIn;
            }
            set
            {
                m_BatchHeader_SavedIn = value;
            }
        }

        /// <summary>
        /// Gets or sets the folder where batch header was saved in.
        /// </summary>
        public string BatchHeader_CustomFolderName
        {
            get
            {
                return m_BatchHeader_CustomFolderName;
            }
            set
            {
                m_BatchHeader_CustomFolderName = Utilities.TrimSpaceForFileFolderPath(value);
            }
        }

        /// <summary>
        /// Gets or sets flag indicating how to name the batch header.
        /// </summary>
        public int BatchHeader_Name
        {
            get
            {
                return m_BatchHeader_Name;
            }
            set
            {
                m_BatchHeader_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets batch header custom name.
        /// </summary>
        public string BatchHeader_CustomName
        {
            get
            {
                return m_BatchHeader_CustomName;
            }
            set
            {
                m_BatchHeader_CustomName = value;
            }
        }

        /// <summary>
        /// Gets or sets batch header custom extension.
        /// </summary>
        public string BatchHeader_Extension
        {
            get
            {
                return m_BatchHeader_Extension;
            }
            set
            {
                m_BatchHeader_Extension = value;
            }
        }

        /// <summary>
        /// Gets or sets encoding type index, this is Index to Ext module, and
        /// it will be used only in Ext module.
        /// </summary>
        public int EncodingTypeIndex
        {
            get { return m_EncodingTypeIndex; }
            set { m_EncodingTypeIndex = value; }
        }

        /// <summary>
        /// Gets or sets flag indicating whether index generator has been created.
        /// </summary>
        public bool DocumentIndex_IsCreated
        {
            get
            {
                return m_DocumentIndex_IsCreated;
            }
            set
            {
                m_DocumentIndex_IsCreated = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indicating the index data is per document or for whole batch.
        /// <para>
        /// Note: this setting will only affect Index converter output, and takes no effect for
        /// Export Connector.
        /// </para>
        /// </summary>
        public bool DocumentIndex_PerDocument
        {
            get
            {
                return m_DocumentIndex_PerDocument;
            }
            set
            {
                m_DocumentIndex_PerDocument = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indicating where data index was saved in.
        /// </summary>
        public int DocumentIndex_SavedIn
        {
            get
            {
                return m_DocumentIndex_SavedIn;
            }
            set
            {
                m_DocumentIndex_SavedIn = value;
            }
        }

        /// <summary>
        /// Gets or sets the folder where data index was saved in.
        /// </summary>
        public string DocumentIndex_CustomFolderName
        {
            get
            {
                return m_DocumentIndex_CustomFolderName;
            }
            set
            {
                m_DocumentIndex_CustomFolderName = Utilities.TrimSpaceForFileFolderPath(value);
            }
        }

        /// <summary>
        /// Gets or sets flag indicating how to name data index file.
        /// </summary>
        public int DocumentIndex_Name
        {
            get
            {
                return m_DocumentIndex_Name;
            }
            set
            {
                m_DocumentIndex_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets flag indicating using what index field as file name.
        /// </summary>
        public string DocumentIndex_NameUsingIndexField
        {
            get
            {
                return m_DocumentIndex_NameUsingIndexField;
            }
            set
            {
                m_DocumentIndex_NameUsingIndexField = value;
            }
        }

        /// <summary>
        /// Gets or sets data index custom file name.
        /// </summary>
        public string DocumentIndex_CustomName
        {
            get
            {
                return m_DocumentIndex_CustomName;
            }
            set
            {
                m_DocumentIndex_CustomName = value;
            }
        }

        /// <summary>
        /// Gets or sets data index file format.
        /// </summary>
        public Guid DocumentIndex_FileTypeId
        {
            get
            {
                return m_DocumentIndex_FileTypeId;
            }
            set
            {
                m_DocumentIndex_FileTypeId = value;
            }
        }

        /// <summary>
        /// Gets or sets Indexf file extension.
        /// </summary>
        public string DocumentIndex_Extension
        {
            get
            {
                return m_DocumentIndex_Extension;
            }
            set
            {
                m_DocumentIndex_Extension = value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Create the clone object
        /// </summary>
        /// <returns>New object which has the same contents as current object.</returns>
        public virtual object Clone()
        {
            // This is a shallow copy. Every field is a value type or a string, so the clone shares
            // no mutable state with the original.
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// The flag indicating whether to Stand Alone Mode.
        /// </summary>
        public static bool IsStandAloneMode;
        #region protected core members
        protected Size m_FormSize;
        /// <summary>
        /// Flag indicating the result the Sample is whether expanded or not.
        /// </summary>
        protected bool m_IsSampleOutputExpanded = true;
        /// <summary>
        /// Flag indicating the result the Sample is whether expanded or not.
        /// </summary>
        protected bool m_IsSampleIndexExpanded = true;
        #endregion

        #region Images member variables.
        /// <summary>
        /// The images item output location.
        /// </summary>
        protected string m_Images_ReleasePath = string.Empty;

        /// <summary>
        /// The images item output file type.
        /// </summary>
        protected Guid m_Images_FileTypeId = Utilities.DefaultOutputConverterId;
        #endregion

        #region Batch Header member variables.
        /// <summary>
        /// BatchHeader_IsCreated.
        /// </summary>
        protected bool m_BatchHeader_IsCreated = true;

        /// <summary>
        /// BatchHeader_SavedIn.
        /// </summary>
        protected int m_BatchHeader_SavedIn;

        /// <summary>
        /// BatchHeader_CustomFolderName.
        /// </summary>
        protected string m_BatchHeader_CustomFolderName = @"%ExpressDataDrive%Batch Index";

        /// <summary>
        /// BatchHeader_Name.
        /// </summary>
        protected int m_BatchHeader_Name;

        /// <summary>
        /// BatchHeader_CustomName.
        /// </summary>
        protected string m_BatchHeader_CustomName = Utilities.DefaultBatchHeaderFileName;

        /// <summary>
        /// BatchHeader_Extension.
        /// </summary>
        protected string m_BatchHeader_Extension = Utilities.DefaultBatchHeaderExtension;

        /// <summary>
        /// Encoding type index.
        /// </summary>
        private int m_EncodingTypeIndex = 1;
        #endregion

        #region Document Index member variables.
        /// <summary>
        /// DocumentIndex_IsCreated.
        /// </summary>
        protected bool m_DocumentIndex_IsCreated = true;

        /// <summary>
        /// DocumentIndex_PerDocument.
        /// </summary>
        protected bool m_DocumentIndex_PerDocument = false;

        /// <summary>
        /// DocumentIndex_SavedIn.
        /// </summary>
        protected int m_DocumentIndex_SavedIn = 1;

        /// <summary>
        /// DocumentIndex_CustomFolderName.
        /// </summary>
        protected string m_DocumentIndex_CustomFolderName = @"%ExpressDataDrive%Document Index";

        /// <summary>
        /// DocumentIndex_Name.
        /// </summary>
        protected int m_DocumentIndex_Name;

        /// <summary>
        /// DocumentIndex_NameUsingIndexField.
        /// </summary>
        protected string m_DocumentIndex_NameUsingIndexField = string.Empty;

        /// <summary>
        /// DocumentIndex_CustomName.
        /// </summary>
        protected string m_DocumentIndex_CustomName = "BATCH001";

        /// <summary>
        /// DocumentIndex_FileTypeId.
        /// </summary>
        protected Guid m_DocumentIndex_FileTypeId = Utilities.DefaultIndexGeneratorId;

        /// <summary>
        /// DocumentIndex_Extension.
        /// </summary>
        protected string m_DocumentIndex_Extension = Utilities.DefaultIndexGeneratorExtension;
        #endregion
    }
}
