/*
 * Event data that carries the index of the page to go to, fixed once by the constructor.
 */
using System;

namespace Galtarix.VRS.UI.Common.PDFSettings
{
    public class GoToPageEventArgs : EventArgs
    {
        // page index
        public readonly int PageIndex;
        public GoToPageEventArgs( int pageIndex )
        {
            PageIndex = pageIndex;
        }
    }
}
