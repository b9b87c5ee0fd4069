/*
 * Keeps scanner setting infos sorted by name, comparing keys culture-invariantly and ignoring
 * case.
 */
using System.Collections.Generic;
namespace Galtarix.Eclipse.Toolkit
{
	public class ScannerSettingInfoDictionary : SortedDictionary<string, ScannerSettingInfo>
	{
		public ScannerSettingInfoDictionary() : base(System.StringComparer.InvariantCultureIgnoreCase)
		{
		}
	}
}
