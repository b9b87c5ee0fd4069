/*
 * Two read-only event argument carriers for OCR events: a current-zone-only flag, and a page
 * number for updated zones.
 */
using System;

namespace Galtarix.Eclipse.JobsManagement
{
    // Struct parameters in the OCRCompleted event
    public class OcrEventArgs : EventArgs
    {
        /// <summary>
        /// The true initializer is always overwritten by the constructor.
        /// </summary>
        public readonly bool OnlyCurrentZone = true;
        public OcrEventArgs( bool onlyCurrentZone )
        {
            OnlyCurrentZone = onlyCurrentZone;
        }
    }

    public class OcrZonesUpdatedEventArgs : EventArgs
    {
        public readonly int OnPage;

        public OcrZonesUpdatedEventArgs( int onPage )
        {
            OnPage = onPage;
        }
    }
}
