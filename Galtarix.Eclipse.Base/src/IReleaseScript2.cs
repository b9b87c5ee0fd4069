using System.Collections.Generic;

namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// Adds job and licence data to IReleaseScript. This StartRelease overload lets a script refuse
    /// to run before any batch is started.
    /// </summary>
    public interface IReleaseScript2 : IReleaseScript
    {
        // Posible license parameters etc..
        void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData );

        // Called to provide the opportunity to the script to customize the external Debug setting
        void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData);

        // Called before StartRelease to allow scipts to check for license or batch data,
        // implying that script cannot be executed without a license or not the selected batch data (module sequence etc.)
        object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData);
    }
}
