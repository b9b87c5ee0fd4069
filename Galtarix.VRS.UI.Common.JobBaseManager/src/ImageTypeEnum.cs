namespace Galtarix.VRS.UI.Common.JobBaseManager
{
	/// <summary>
	/// File types the image library saves a bitmap as (IFSaveBitmap).
	/// </summary>
	public enum ImageTypeEnum
	{
		JPEG = 1
	}
}
