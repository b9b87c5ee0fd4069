using System.IO;
using System.Runtime.Serialization;

namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	/// <summary>
	/// Base for the job a <see cref="BatchBase"/> belongs to.
	/// </summary>
	public abstract class JobBase
	{
	}

	/// <summary>
	/// Base for a page of a <see cref="DocumentBase"/>: what the document asks of its pages.
	/// </summary>
	public abstract class PageBase
	{
		public abstract void DeleteImages();

		public abstract void InitAfterDeserialize(DocumentBase document, IFormatter formatter, Stream stream);

		public abstract void SerializeThumbnail(IFormatter formatter, Stream stream);

		public abstract void DeinitAfterSerialize();
	}
}
