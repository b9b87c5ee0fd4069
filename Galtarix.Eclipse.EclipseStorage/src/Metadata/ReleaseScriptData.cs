/*
 * Keeps a release script's own settings string and a settings string for each exporter, keyed by
 * exporter Guid, and sets IsChanged on each edit. Serialize flattens the map into ExporterData
 * records, and Deserialize adds them back. ExporterData is used only as the stored form of one map
 * entry.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
	[Serializable]
	public class ReleaseScriptData : ISerialize
	{
		[Serializable]
		private class ExporterData : ISerialize
		{
			public ExporterData()
			{
			}

			public Guid Id = Guid.Empty;
			public string Settings = string.Empty;

			#region ISerialize

			public int ClassVersion
			{
				get
				{
					return 1;
				}
			}

			public void Serialize(Serializer serializer)
			{
				serializer.Write("Id", Id);
				serializer.Write("Settings", Settings);
			}

			public void Deserialize(Deserializer deserializer, int classVersion)
			{
				Id = deserializer.Read<Guid>("Id");
				Settings = deserializer.Read<string>("Settings");
			}

			#endregion
		}

		private Guid m_ScriptId = Guid.Empty;
		private string m_Settings = string.Empty;
		/// <summary>
		/// SortedList keeps entries ordered by Guid, so exporters are written in that order.
		/// </summary>
		private readonly SortedList<Guid, string> m_ExporterData = new SortedList<Guid, string>();

		public bool IsChanged;

		public Guid ScriptId
		{
			get
			{
				return m_ScriptId;
			}
		}

		public string Settings
		{
			get
			{
				return m_Settings;
			}
			set
			{
				m_Settings = value;
				IsChanged = true;
			}
		}

		public ReleaseScriptData(Guid id)
		{
			m_ScriptId = id;
		}

		/// <summary>
		/// An unknown exporter and one with empty settings both return string.Empty.
		/// </summary>
		public string GetExporterSettings(Guid exporterId)
		{
			if (m_ExporterData.ContainsKey(exporterId))
			{
				return m_ExporterData[exporterId];
			}
			return string.Empty;
		}

		/// <summary>
		/// Null or empty settings are kept in memory but dropped by Serialize, so after a reload
		/// GetExporterSettings returns string.Empty for that exporter.
		/// </summary>
		public void SetExporterSettings(Guid exporterId, string settings)
		{
			if (m_ExporterData.ContainsKey(exporterId))
			{
				m_ExporterData[exporterId] = settings;
			}
			else
			{
				m_ExporterData.Add(exporterId, settings);
			}
			IsChanged = true;
		}

		#region ISerialize

		public int ClassVersion
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Leaves ScriptId as Guid.Empty until Deserialize fills it.
		/// </summary>
		public ReleaseScriptData()
		{
		}

		public void Serialize(Serializer serializer)
		{
			List<ExporterData> exporterList = new List<ExporterData>();
			foreach (KeyValuePair<Guid, string> kvp in m_ExporterData)
			{
				if (!kvp.Key.Equals(Guid.Empty) && kvp.Value != null && !kvp.Value.Equals(string.Empty))
				{
					ExporterData data = new ExporterData();
					data.Id = kvp.Key;
					data.Settings = kvp.Value;

					exporterList.Add(data);
				}
			}

			serializer.Write("ScriptId", m_ScriptId);
			serializer.Write("Settings", m_Settings);
			serializer.WriteList<ExporterData>("ExporterSettings", exporterList);
		}

		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			m_ScriptId = deserializer.Read<Guid>("ScriptId");
			m_Settings = deserializer.Read<string>("Settings");
			List<ExporterData> exporterList = deserializer.ReadList<ExporterData>("ExporterSettings") ?? new List<ExporterData>();
			foreach (ExporterData data in exporterList)
			{
				// Add throws on a duplicate Id, including one already present in this instance, so
				// Deserialize expects a fresh object; IsChanged is left as it was.
				m_ExporterData.Add(data.Id, data.Settings);
			}
		}

		#endregion
	}
}
