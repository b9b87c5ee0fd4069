/*
 * Event data carrying one untyped value, set in the constructor and read-only afterwards.
 */
using System;

namespace Galtarix.Eclipse.EclipseTools
{
    public class StateFilterEventArgs : EventArgs
    {
        public readonly object Value;

        public StateFilterEventArgs(object value)
        {
            this.Value = value;        }
    }
}
