/*
 * Holds a document and page number pair and serializes it as two named integers under class
 * version 1. Deserialize reads both values by name and ignores the classVersion argument. A
 * default instance has both numbers at zero.
 */
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// PageID that is used over RPC for specifying source document/page.
	/// </summary>
	public struct PageID : ISerialize
	{
		private int m_DocumentNumber;
		private int m_PageNumber;

		public int DocumentNumber
		{
			get { return m_DocumentNumber; }
			set { m_DocumentNumber = value; }
		}

		public int PageNumber
		{
			get { return m_PageNumber; }
			set { m_PageNumber = value; }
		}

		public PageID(int documentNumber, int pageNumber)
		{
			m_DocumentNumber = documentNumber;
			m_PageNumber = pageNumber;
		}

		#region ISerialize Members

		public int ClassVersion
		{
			get { return 1; }
		}

		public void Serialize(Serializer serializer)
		{
			serializer.Write("DocumentNumber", m_DocumentNumber);
			serializer.Write("PageNumber", m_PageNumber);
		}

		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			m_DocumentNumber = deserializer.Read<int>("DocumentNumber");
			m_PageNumber = deserializer.Read<int>("PageNumber");
		}

		#endregion
	}
}
