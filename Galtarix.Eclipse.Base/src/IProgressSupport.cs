using System;

namespace Galtarix.Eclipse.Base
{
    // Any components which are interested in obtaining progess change data
    // should implement this interface

    public interface IProgressSupport
    {
        /// <summary>
        /// Handlers receive both a percentage and a file count; neither value is checked before it
        /// is raised.
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> ProgressChanged;
    }
}
