/*
 * Implementers expose settable zoom mode, zoom scale, and horizontal and vertical offsets.
 */
namespace Galtarix.VRS.UI.Common.Tools
{
	public interface IDiskJob
	{
		ZoomMode  SIV_ZoomMode { get; set; }
		int SIV_ZoomScale { get; set; }
		int SIV_HorizontalOffset { get; set; }
		int SIV_VerticalOffset { get; set; }
	}
}
