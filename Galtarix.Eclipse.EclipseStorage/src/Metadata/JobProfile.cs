/*
 * Holds a job profile made of index fields, release scripts keyed by id, zonal OCR settings,
 * export options and validation scripts. It saves and loads itself as text under the "JobProfile"
 * root name. Its IsChanged flag combines its own flag with the flags of its index fields, release
 * scripts and OCR settings. Most setters mark the profile changed. Because Deserialize assigns
 * through those setters, a freshly loaded profile reports IsChanged true until the caller sets it
 * to false.
 */
using Galtarix.Eclipse.Toolkit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
    /// <summary>
    /// Description of JobProfile.
    /// </summary>
    public class JobProfile : ISerialize
    {
        #region Variables

        private bool m_IsChanged;
        private string m_Name = string.Empty;
        private string m_UserName;
        private string m_Language;
        private string m_Template = string.Empty;
        private List<IndexFieldInfo> m_IndexFields = new List<IndexFieldInfo>();
        private int m_CurrentIndexFieldPosition;
        private Guid m_CurrentReleaseScriptId = Guid.Empty;
        /// <summary>
        /// Sorted by script id. Deserialize adds loaded scripts with Add, which throws on a
        /// duplicate id.
        /// </summary>
        private SortedList<Guid, ReleaseScriptData> m_ReleaseScriptDataList = new SortedList<Guid, ReleaseScriptData>();
        private bool m_DeleteFirstPageWhenReleasing;
        private ZonalOCRSettings m_OCRSettings = new ZonalOCRSettings();
        private bool m_IsDeleteBatchAfterExport = true;
        private bool m_IsCreateBatchAfterExport = true;
        private bool m_IsBackgroundExport = true;
        private PDFOptionsType m_PDFOptions;
        
        private List<ValidationScript> m_ValidationScripts = new List<ValidationScript>();
      
        #endregion Variables
        /// <summary>
        /// Gets or sets a value indicating whether a profile have been changed.
        /// </summary>
        public bool IsChanged
        {
            // True if the profile's own flag, any index field, any release script or the OCR
            // settings is flagged. The checks stop at the first one found.
            get
            {
                if (!m_IsChanged && !IsIndexFieldsInfoChanged() && !IsReleaseScriptDataListChanged() && !OCRSettings.IsChanged)
                {
                    return false;
                }

                return true;
            }

            set
            {
                // Assigning false also clears every index field's and release script's flag.
                // Assigning true sets only the profile's own flag. Both cases clear
                // OCRSettings.IsChanged, so the profile stays dirty through m_IsChanged alone.
                m_IsChanged = value;
                if (!m_IsChanged)
                {
                    foreach (var indexFieldInfo in IndexFields)
                    {
                        indexFieldInfo.IsChanged = value;
                    }

                    foreach (var releaseScriptData in ReleaseScriptDataList)
                    {
                        releaseScriptData.Value.IsChanged = value;
                    }
                }
                OCRSettings.IsChanged = false;
            }
        }

        /// <summary>
        /// Gets or sets the profile name.
        /// </summary>
        public string Name
        {
            get => m_Name;
            set => m_Name = value;
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName
        {
            get => m_UserName;
            set => m_UserName = value;
        }

        /// <summary>
        /// Gets or sets the UI language.
        /// </summary>
        public string Language
        {
            get => m_Language;
            set => m_Language = value;
        }

        /// <summary>
        /// Gets or sets the path to the document template.
        /// </summary>
        public string Template
        {
            get => m_Template;
            set => m_Template = value;
        }

        /// <summary>
        /// Gets the index fields collection.
        /// </summary>
        public List<IndexFieldInfo> IndexFields
        {
            get => m_IndexFields;
            set => m_IndexFields = value;
        }

        /// <summary>
        /// Gets or sets the position of the current index field.
        /// </summary>
        public int CurrentIndexFieldPosition
        {
            get => m_CurrentIndexFieldPosition;
            set => m_CurrentIndexFieldPosition = value;
        }

        /// <summary>
        /// Gets or sets the id of current release script used,
        /// even if it is a custom script.
        /// </summary>
        public Guid CurrentReleaseScriptId
        {
            get => m_CurrentReleaseScriptId;
            set
            {
                m_CurrentReleaseScriptId = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Gets the release script collection
        /// </summary>
        public SortedList<Guid, ReleaseScriptData> ReleaseScriptDataList
        {
            get => m_ReleaseScriptDataList;
            set {
                m_ReleaseScriptDataList = value;
                IsChanged = true;
            }
        }

        public bool DeleteFirstPageWhenReleasing
        {
            get => m_DeleteFirstPageWhenReleasing;
            set
            {
                m_DeleteFirstPageWhenReleasing = value;
                IsChanged = true;
            }
        }

        public ZonalOCRSettings OCRSettings
        {
            get => m_OCRSettings;

            set
            {
                m_OCRSettings = value;
                IsChanged = true;
            }
        }

        public bool IsDeleteBatchAfterExport
        {
            get => m_IsDeleteBatchAfterExport;
            set
            {
                m_IsDeleteBatchAfterExport = value;
                IsChanged = true;
            }
        }

        public bool IsCreateBatchAfterExport
        {
            get => m_IsCreateBatchAfterExport;
            set
            {
                m_IsCreateBatchAfterExport = value;
                IsChanged = true;
            }
        }

        public bool IsBackgroundExport
        {
            get => m_IsBackgroundExport;
            set
            {
                m_IsBackgroundExport = value;
                IsChanged = true;
            }
        }

        public PDFOptionsType PDFOptions
        {
            get => m_PDFOptions;
            set
            {
                m_PDFOptions = value;
                IsChanged = true;
            }
        }
        
        public List<ValidationScript> ValidationScripts
        {
            get => m_ValidationScripts;
            set {
                m_ValidationScripts = value;
                IsChanged = true;
            }
        }

        #region ISerialize

        // In 10.4.1 bestconfig version in VP 10.5.1 was 5. That lead to the fact that when
        // some job profiles based on 10.4.1 release were opened in modern clients those settings were saved
        // with version 5, so loaded some addition serialized content had been missed. To avoid such issues in the feature
        // best config version should be changed in every release.
        public int ClassVersion { get; } = 7;

        /// <summary>
        /// Release scripts are flattened to a list in key order, and Deserialize rebuilds the
        /// dictionary from each script's ScriptId. The language written is the current thread's UI
        /// culture name, not the Language property. PDFOptions is stored as an int.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            var listScripts = new List<ReleaseScriptData>();
            foreach (var pair in ReleaseScriptDataList)
            {
                listScripts.Add(pair.Value);
            }
            serializer.Write("UserName", UserName);
            serializer.Write("Language", Thread.CurrentThread.CurrentUICulture.Name);
            serializer.Write("Template", Template);
            serializer.Write("CurrentIndexField", CurrentIndexFieldPosition);
            serializer.WriteList("IndexFields", IndexFields);
            serializer.Write("CurrentReleaseScript", CurrentReleaseScriptId);
            serializer.WriteList("ReleaseSettings", listScripts);
            serializer.Write("DeleteFirstPageWhenReleasing", DeleteFirstPageWhenReleasing);
            serializer.Write("ZonalOCRSettings", OCRSettings);
            serializer.Write("IsDeleteBatchAfterExport", IsDeleteBatchAfterExport);
            serializer.Write("IsCreateBatchAfterExport", IsCreateBatchAfterExport);
            serializer.Write("IsBackgroundExport", IsBackgroundExport);
            serializer.Write("Name", Name);
            serializer.WriteList("ValidationScripts", ValidationScripts);
            serializer.Write("PDFOptions", (int)PDFOptions);
        }
        /// <summary>
        /// Fields added in later versions are read only when the stored version reaches them.
        /// Otherwise Language and Name keep their current values, OCR settings become a new
        /// instance and the three export flags keep their initial true values.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            if (classVersion >= 3)
            {
                Language = deserializer.Read<string>("Language");
            }
            
            UserName = deserializer.Read<string>("UserName");
            Template = deserializer.Read<string>("Template");
            CurrentIndexFieldPosition = deserializer.Read<int>("CurrentIndexField");
            IndexFields = deserializer.ReadList<IndexFieldInfo>("IndexFields") ?? new List<IndexFieldInfo>();
            CurrentReleaseScriptId = deserializer.Read<Guid>("CurrentReleaseScript");
            var scripts = deserializer.ReadList<ReleaseScriptData>("ReleaseSettings") ?? new List<ReleaseScriptData>();
            // Scripts are appended to the existing list rather than replacing it, so loading into
            // a profile that already has scripts with the same ids throws.
            foreach (var script in scripts)
            {
                ReleaseScriptDataList.Add(script.ScriptId, script);
            }
            DeleteFirstPageWhenReleasing = deserializer.Read<bool>("DeleteFirstPageWhenReleasing");
            OCRSettings = classVersion >= 6 ? deserializer.Read<ZonalOCRSettings>("ZonalOCRSettings") : new ZonalOCRSettings();
            if (classVersion >= 4)
            {
                IsDeleteBatchAfterExport = deserializer.Read<bool>("IsDeleteBatchAfterExport");
                IsCreateBatchAfterExport = deserializer.Read<bool>("IsCreateBatchAfterExport");
                IsBackgroundExport = deserializer.Read<bool>("IsBackgroundExport");
            }
            // Field [Name] was added in KCNE_64
            if (classVersion >= 6)
            {
                Name = deserializer.Read<string>("Name");
            }
            if (classVersion >= 7)
            {
                ValidationScripts = deserializer.ReadList<ValidationScript>("ValidationScripts");
                PDFOptions = (PDFOptionsType)deserializer.Read<int>("PDFOptions");
            }
        }

        #endregion

        #region Load/Save methods

        /// <summary>
        /// Each access serializes the whole profile again under the root name that Load expects.
        /// </summary>
        public Stream Stream => TextSerializer.WriteStream("JobProfile", this);

        /// <summary>
        /// Loads existing profile from stream.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns>The loaded profile.</returns>
        public static JobProfile Load(Stream stream)
        {
            return TextDeserializer.ReadStream<JobProfile>(stream, "JobProfile", false);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns true at the first changed field. An empty list returns false.
        /// </summary>
        private bool IsIndexFieldsInfoChanged()
        {
            foreach (var indexField in IndexFields)
            {
                if (indexField.IsChanged)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at the first changed release script. An empty list returns false.
        /// </summary>
        private bool IsReleaseScriptDataListChanged()
        {
            foreach (var script in ReleaseScriptDataList)
            {
                if (script.Value.IsChanged)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
