/*
 * One typed, tagged stream entry, as packed by CombineToStream.
 */
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Shared
{
	public class StreamItem
	{
		public int Type;

		public string Tag = string.Empty;

		public Stream StreamData;
	}
}
