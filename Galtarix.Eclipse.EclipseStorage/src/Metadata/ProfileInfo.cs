/*
 * Pairs a profile name with a shared flag; ToString appends " <S>" for shared profiles, so "Sales"
 * shows as "Sales <S>".
 */
namespace Galtarix.Eclipse.EclipseStorage.Metadata
{
	public class ProfileInfo
	{
		public string ProfileName { get; set; }
		public bool IsSharedProfile { get; set; }

		public override string ToString()
		{
			if (IsSharedProfile)
			{
				return string.Format("{0} <S>", ProfileName);
			}
			return ProfileName;
		}
	}
}
