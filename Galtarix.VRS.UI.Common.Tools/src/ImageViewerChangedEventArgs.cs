/*
 * Event data carrying an ImageViewerID and a thumbnail-mode flag, both copied from the constructor
 * arguments into public fields.
 */
using System;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class ImageViewerChangedEventArgs : EventArgs
	{
		public ImageViewerID ImageViewerID;
		public bool EnableThumbnailMode;

		public ImageViewerChangedEventArgs(ImageViewerID imageViewerID, bool enableThumbnailMode)
		{
			ImageViewerID = imageViewerID;
			EnableThumbnailMode = enableThumbnailMode;
		}
	}
}
