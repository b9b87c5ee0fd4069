using System;
using System.Drawing;

using EclipseTools = Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.ImagesViewers
{
	// this object is created from DocumentImageViewer in order to request cropping from parent forms.
	public class RequestCroppingEventArgs : EventArgs
	{
		/// <summary>
		/// Readonly, so handlers cannot replace the crop area they were given.
		/// </summary>
		public readonly Rectangle CropRectangle;

		public RequestCroppingEventArgs(Rectangle cropRectangle)
		{
			this.CropRectangle = cropRectangle;
		}
	}
}
