/*
 * Holds zonal OCR options: recognition languages, fast and zone-memorizing modes, print, content
 * and field-marking types, a cell count and two confidence thresholds. Each property setter sets
 * IsChanged, as do AddLanguage and, unless the list is empty, RemoveLanguage; nothing here clears
 * it. Serialize writes version 4, and Deserialize reads older versions, leaving fields they lacked
 * at their current values and converting ICRType from its version 3 text form.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
	[Serializable]
	public class ZonalOCRSettings : ISerialize
	{
		/// <summary>
		/// Null until Languages, AddLanguage or Deserialize creates it.
		/// </summary>
		private List<string> m_languages;
		private bool m_fastMode = true;
		private bool m_memorizeZones = true;
		private bool m_isTemplateZones;
		private OCRPrintType m_printType;
		private OCRContentType m_content;
		private FieldMarkingType m_icrType;

		private int m_cellCount = 1;

		private int m_pageMatchingConfidenceThreshold = 70;
		/// <summary>
		/// Public, so writing it directly skips IsChanged, which only the property sets.
		/// </summary>
		public int m_indexFieldConfidenceThreshold = 75;

		public bool IsChanged = false;

		#region Properties

		/// <summary>
		/// Creates the list on first read so callers never get null, but neither that nor edits
		/// through the returned list set IsChanged.
		/// </summary>
		public List<string> Languages
		{
			get
			{
				if (m_languages == null)
				{
					m_languages = new List<string>();
				}
				return m_languages;
			}
		}

		public bool FastMode
		{
			get
			{
				return m_fastMode;
			}
			set
			{
				m_fastMode = value;
				IsChanged = true;
			}
		}

		public bool MemorizeZones
		{
			get
			{
				return m_memorizeZones;
			}
			set
			{
				m_memorizeZones = value;
				IsChanged = true;
			}
		}

		public bool TemplateZones
		{
			get
			{
				return m_isTemplateZones;
			}
			set
			{
				m_isTemplateZones = value;
				IsChanged = true;
			}
		}

		public OCRPrintType PrintType
		{
			get
			{
				return m_printType;
			}
			set
			{
				m_printType = value;
				IsChanged = true;
			}
		}

		public OCRContentType OCRContent
		{
			get
			{
				return m_content;
			}
			set
			{
				m_content = value;
				IsChanged = true;
			}
		}

		public FieldMarkingType ICRType
		{
			get
			{
				return m_icrType;
			}
			set
			{
				m_icrType = value;
				IsChanged = true;
			}
		}

		public int CellCount
		{
			get
			{
				return m_cellCount;
			}
			set
			{
				m_cellCount = value;
				IsChanged = true;
			}
		}

		public int PageMatchingConfidenceThreshold
		{
			get
			{
				return m_pageMatchingConfidenceThreshold;
			}
			set
			{
				m_pageMatchingConfidenceThreshold = value;
				IsChanged = true;
			}
		}

		public int IndexFieldConfidenceThreshold
		{
			get
			{
				return m_indexFieldConfidenceThreshold;
			}
			set
			{
				m_indexFieldConfidenceThreshold = value;
				IsChanged = true;
			}
		}

		#endregion
		#region Public methods

		#region ISerialize

		public int ClassVersion
		{
			get
			{
				return 4;
			}
		}

		public void Serialize(Serializer serializer)
		{
			// Passes null when nothing has created m_languages; Deserialize turns a null list back
			// into an empty one.
			serializer.WriteList<string>("Languages", m_languages);
			serializer.Write("FastMode", m_fastMode);
			serializer.Write("MemorizeZones", m_memorizeZones);
			serializer.Write("TemplateZones", m_isTemplateZones);
			serializer.Write("PrintType", m_printType);
			serializer.Write("ContentType", m_content);
			serializer.Write("ICRType", m_icrType);
			serializer.Write("CellCount", m_cellCount);
			serializer.Write("PageMatchingConfidenceThreshold", m_pageMatchingConfidenceThreshold);
			serializer.Write("IndexFieldConfidenceThreshold", m_indexFieldConfidenceThreshold);
		}

		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			m_languages = deserializer.ReadList<string>("Languages") ?? new List<string>();
			m_fastMode = deserializer.Read<bool>("FastMode");
			m_memorizeZones = deserializer.Read<bool>("MemorizeZones");
			// Version 1 data lacks every field from TemplateZones on, so on a fresh instance those
			// keep their defaults, such as CellCount 1 and thresholds 70 and 75.
			if (classVersion >= 2)
			{
				m_isTemplateZones = deserializer.Read<bool>("TemplateZones");
			}
			if (classVersion >= 3)
			{
				m_printType = deserializer.Read<OCRPrintType>("PrintType");
				m_content = deserializer.Read<OCRContentType>("ContentType");
				// Version 3 stored ICRType as text with an FMT_ prefix: the first four characters
				// are cut and the rest is parsed case-insensitively, so FMT_ followed by a member
				// name yields that member.
				if (classVersion == 3)
				{
					String t = deserializer.Read<string>("ICRType");
					if (!String.IsNullOrEmpty(t) && t.StartsWith("FMT_" ))
					{
						t = t.Substring(4);
						try
						{
							// On a failed parse TryParse sets m_icrType to the default value; text
							// without the prefix leaves the field unchanged.
							Enum.TryParse<FieldMarkingType>(t, true, out m_icrType);
						}
						catch
						{
							m_icrType = default(FieldMarkingType);
						}
					}
				}
				else
				{
					m_icrType = deserializer.Read<FieldMarkingType>("ICRType");
				}
				m_cellCount = deserializer.Read<int>("CellCount");
				m_pageMatchingConfidenceThreshold = deserializer.Read<int>("PageMatchingConfidenceThreshold");
				m_indexFieldConfidenceThreshold = deserializer.Read<int>("IndexFieldConfidenceThreshold");
			}
		}

		#endregion

		/// <summary>
		/// Add language
		/// </summary>
		public bool AddLanguage(string language)
		{
			// Returns false for a language already present, yet still sets IsChanged. The
			// comparison is case-sensitive, so two spellings that differ only in case are both
			// kept.
			bool rc = true;

			if (m_languages == null)
			{
				m_languages = new List<string>();
			}
			if (!m_languages.Contains(language))
			{
				m_languages.Add(language);
			}
			else
			{
				rc = false;
			}
			IsChanged = true;
			return rc;
		}

		/// <summary>
		/// Remove language
		/// </summary>
		public bool RemoveLanguage(string language)
		{
			bool rc = true;

			// An empty or uncreated list returns false without setting IsChanged; a language not
			// found returns false but still sets it.
			if (m_languages == null || m_languages.Count <= 0)
			{
				return false;
			}
			if (m_languages.Contains(language))
			{
				m_languages.Remove(language);
			}
			else
			{
				rc = false;
			}
			IsChanged = true;
			return rc;
		}

		/// <summary>
		/// Check if it contains language
		/// </summary>
		public bool ContainLanguage(string language)
		{
			// Reads without creating the list, unlike Languages.
			if (m_languages == null || m_languages.Count <= 0)
			{
				return false;
			}
			return m_languages.Contains(language);
		}

		/// <summary>
		/// Shallow copy: once the languages list exists, the clone shares it, so a language added
		/// through one shows in both.
		/// </summary>
		public ZonalOCRSettings Clone()
		{
			return (ZonalOCRSettings)this.MemberwiseClone();
		}

		#endregion
	}
}
