using System.Collections.Generic;
using Galtarix.Eclipse.CommonException;

namespace Galtarix.VRS.UI.Common.JobBaseManager.Exceptions
{
	/// <summary>
	/// A thumbnail could not be made: the common image error of the same name, with the image
	/// library's last error.
	/// </summary>
	public class ThumbnailCreateFailedException : EclipseCommonException
	{
		public ThumbnailCreateFailedException(string lastError)
			: base((int)ImageExceptionEnum.ThumbnailCreateFailedException, new Dictionary<string, object> { { ImageExceptionParamEnum.LastError.ToString(), lastError } })
		{
		}
	}

	/// <summary>
	/// An image or its thumbnail could not be loaded: the common image error of the same name,
	/// with the image library's last error.
	/// </summary>
	public class ThumbnailLoadFailedException : EclipseCommonException
	{
		public ThumbnailLoadFailedException(string lastError)
			: base((int)ImageExceptionEnum.ThumbnailLoadFailedException, new Dictionary<string, object> { { ImageExceptionParamEnum.LastError.ToString(), lastError } })
		{
		}
	}
}
