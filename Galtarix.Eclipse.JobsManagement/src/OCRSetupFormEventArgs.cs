/*
 * Event arguments for the OCR setup form event, holding one read-only flag, set once at
 * construction, for a call from the mini toolbar.
 */
using System;

namespace Galtarix.Eclipse.JobsManagement
{
    // Struct parameters in the OCSetupForm event
    public class OCRSetupFormEventArgs : EventArgs
    {
        public readonly bool callFromMiniToolbar;
        public OCRSetupFormEventArgs( bool callFromMiniToolbar )
        {
            this.callFromMiniToolbar = callFromMiniToolbar;
        }
    }
}
