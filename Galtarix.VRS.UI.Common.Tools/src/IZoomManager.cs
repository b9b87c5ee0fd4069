/*
 * Declares zoom control over a numeric scale: its text, its minimum and maximum, and zooming in
 * and out. Events ask the UI to refresh the mode or the scale, and the generic form adds a zoom
 * mode whose type the caller chooses.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.Tools
{
    public interface IZoomManager
    {
        event EventHandler<EventArgs> RequestUpdateZoomModeUI;
        event EventHandler<EventArgs> RequestUpdateZoomScaleUI;

        Boolean Zoom_SetZoomScale(int nZoomScale);

        int Zoom_GetZoomScale();
        String Zoom_GetZoomScaleText();

        int Zoom_GetMinZoomScale();
        int Zoom_GetMaxZoomScale();

        Boolean Zoom_ZoomIn(Boolean bUseStep);
        Boolean Zoom_ZoomOut(Boolean bUseStep);
    }
	
    public interface IZoomManager<TZoomMode> : IZoomManager
    {
        List<TZoomMode> Zoom_GetSupportedZoomModeList();

        TZoomMode Zoom_GetZoomMode();
        void Zoom_SetZoomMode(TZoomMode zoomMode);
    }
}
