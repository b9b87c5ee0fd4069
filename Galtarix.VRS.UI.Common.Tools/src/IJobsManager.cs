/*
 * Exposes the current disk job with an event raised when it changes, plus the current and maximum
 * page indexes.
 */
using System;
using Galtarix.VRS.UI.OEMBase;

namespace Galtarix.VRS.UI.Common.Tools
{
    public interface IJobsManager
    {
        event EventHandler CurrentJobChanged;

        IDiskJob CurrentJob
        {
            get;
        }

        Int32 GetMaxPageIndex();
        Int32 GetCurrentPageIndex();
    }
}
