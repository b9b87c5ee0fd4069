/*
 * Identifies a validation script by type, id and project name and stamps it with a last write
 * time; IsChanged is only a flag for callers, since nothing in this class sets it.
 */
using System;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
	public class ValidationScript : ISerialize
	{
		/// <summary>
		/// Defaults to the construction time, which version 1 data keeps because it stores no
		/// LastWriteTime.
		/// </summary>
		private DateTime m_LastWriteTime = DateTime.Now;
		private string m_ScriptID = string.Empty;
		private string m_ProjectName = string.Empty;

		public bool IsChanged = false;

		public DateTime LastWriteTime
		{
			get
			{
				return m_LastWriteTime;
			}
			set
			{
				m_LastWriteTime = value;
			}
		}

		public ScriptType ScriptType { get; set; }

		public string ScriptID
		{
			get
			{
				return m_ScriptID;
			}
			set
			{
				m_ScriptID = value;
			}
		}

		public string ProjectName
		{
			get
			{
				return m_ProjectName;
			}
			set
			{
				m_ProjectName = value;
			}
		}

		#region ISerialize

		public int ClassVersion
		{
			get
			{
				return 2;
			}
		}

		public void Serialize(Serializer serializer)
		{
			// Each field is written under the name Deserialize reads back; LastWriteTime shows the
			// pattern for a new field: bump ClassVersion and guard its read with a version check.
			serializer.Write("ScriptType", this.ScriptType);
			serializer.Write("ScriptID", ScriptID);
			serializer.Write("ProjectName", ProjectName);
			serializer.Write("LastWriteTime", LastWriteTime);
		}

		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			this.ScriptType = deserializer.Read<ScriptType>("ScriptType");
			ScriptID = deserializer.Read<string>("ScriptID");
			ProjectName = deserializer.Read<string>("ProjectName");
			if (classVersion >= 2)
			{
				LastWriteTime = deserializer.Read<DateTime>("LastWriteTime");
			}
		}

		#endregion
	}
}
