/*
 * Describes one OCR zone: its rectangle and id, the source image path, clip and processed flags, a
 * language list and a creation time. Assigning Image records that file's last write time, and
 * IsImageModified later compares against it to tell whether the same path now holds a different
 * file. Serialize writes version 4, and Deserialize also reads older versions, filling in fields
 * they lacked. Clone is shallow, so a clone shares the Languages list with its source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
	[Serializable]
	public class OCRZoneInfo : ISerialize, IDisposable
	{
		private Guid m_zoneId = Guid.Empty;
		private Rectangle m_zone = Rectangle.Empty;
		private System.DateTime m_CreationDateTime = System.DateTime.MinValue;
		private string m_image = string.Empty;
		private bool m_clip;
		private bool m_processed;
		private List<string> m_languages = new List<string>();
		/// <summary>
		/// Last write time of the Image file when it was assigned or deserialized;
		/// DateTime.MinValue when no readable file was there.
		/// </summary>
		private DateTime m_imageLastModified = DateTime.MinValue;

		public Guid ZoneId
		{
			get { return m_zoneId; }
			set { m_zoneId = value; }
		}

		public Rectangle Zone
		{
			get { return m_zone; }
			set { m_zone = value; }
		}

		public DateTime CreationDateTime
		{
			get { return m_CreationDateTime; }
			set { m_CreationDateTime = value; }
		}

		public string Image
		{
			get { return m_image; }
			set
			{
				m_image = value;
				// An empty or missing path, or a failed timestamp read, stores MinValue instead of
				// throwing, so the setter accepts any string.
				if (string.IsNullOrEmpty(m_image) || !File.Exists(m_image))
				{
					m_imageLastModified = DateTime.MinValue;
				}
				else
				{
					try
					{
						m_imageLastModified = File.GetLastWriteTime(m_image);
					}
					catch
					{
						m_imageLastModified = DateTime.MinValue;
					}
				}
			}
		}

		public bool Clip
		{
			get { return m_clip; }
			set { m_clip = value; }
		}

		public bool Processed
		{
			get { return m_processed; }
			set { m_processed = value; }
		}

		public List<string> Languages
		{
			get { return m_languages; }
			set { m_languages = value; }
		}

		/// <summary>
		/// Returns false when newImage is empty or missing, and true when the stored path is empty,
		/// missing or differs case-sensitively. Otherwise it compares write times: if Image was set
		/// to a file that was then rewritten, the new time differs from m_imageLastModified and the
		/// result is true.
		/// </summary>
		public bool IsImageModified(string newImage)
		{
			if (String.IsNullOrEmpty(newImage) || !File.Exists(newImage))
			{
				return false;
			}
			if (String.IsNullOrEmpty(m_image) || !File.Exists(m_image) || !newImage.Equals(m_image, StringComparison.InvariantCulture))
			{
				return true;
			}
			try
			{
				DateTime t = File.GetLastWriteTime(newImage); // new image last modified time
				return !t.Equals(m_imageLastModified);
			}
			catch
			{
				// A timestamp that cannot be read counts as unchanged.
				return false;
			}
		}

		public OCRZoneInfo()
		{
			m_zoneId = Guid.Empty;
			m_zone = Rectangle.Empty;
			m_image = string.Empty;
			m_clip = false;
			m_processed = false;
		}

		/// <summary>
		/// Leaves Processed false and CreationDateTime at MinValue; Image stays empty until it is
		/// assigned.
		/// </summary>
		public OCRZoneInfo(Guid zoneId, Rectangle zone, bool clip)
		{
			m_zoneId = zoneId;
			m_zone = zone;
			m_image = string.Empty;
			m_clip = clip;
			m_processed = false;
		}

		public OCRZoneInfo Clone()
		{
			return (OCRZoneInfo)this.MemberwiseClone();
		}

		#region ISerialize

		public int ClassVersion
		{
			get { return 4; }
		}

		public void Serialize(Serializer serializer)
		{
			serializer.Write("ZoneId", m_zoneId);
			serializer.Write("Zone", m_zone);
			serializer.Write("OriginImage", m_image);
			serializer.Write("Clip", m_clip);
			serializer.Write("ImageLastModified", m_imageLastModified);
			serializer.Write("Processed", m_processed);
			serializer.WriteList<string>("Languages", m_languages);
			serializer.Write("CreationDateTime", m_CreationDateTime);
		}

		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			m_zoneId = deserializer.Read<Guid>("ZoneId");
			m_zone = deserializer.Read<Rectangle>("Zone");
			m_image = deserializer.Read<string>("OriginImage");
			m_clip = deserializer.Read<bool>("Clip");
			// Version 1 data stores no write time, so m_imageLastModified keeps MinValue and a
			// later IsImageModified on the same existing file reports true.
			if (classVersion >= 2)
			{
				m_imageLastModified = deserializer.Read<DateTime>("ImageLastModified");
			}
			if (classVersion >= 3)
			{
				m_processed = deserializer.Read<bool>("Processed");
				m_languages = deserializer.ReadList<string>("Languages");
			}
			else
			{
				// Before version 3 Processed was not stored, so a zone counts as processed when
				// its rectangle is non-empty: (10,10,100,50) gives true and Rectangle.Empty gives
				// false. Languages keeps its empty default list.
				m_processed = !m_zone.Equals(Rectangle.Empty);
			}
			if (classVersion >= 4)
			{
				m_CreationDateTime = deserializer.Read<System.DateTime>("CreationDateTime");
			}
		}

		public void Dispose()
		{
			if (m_languages != null)
			{
				m_languages.Clear();
			}
			m_languages = null;
			if (string.IsNullOrEmpty(m_image))
			{
				m_image = null;
			}
		}

		~OCRZoneInfo()
		{
			if (this != null)
			{
				// The list may be shared with a live clone, so it is released without being cleared.
				m_languages = null;
				this.Dispose();
			}
		}

		#endregion
	}
}
