using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.ExportService
{
    internal class EvvoNorInfo
    {
        public static bool IsRunning
        {
            get
            {
                return Utilities.IsExpressAlreadyRunning;
            }
        }

        public static bool IsStandalone
        {
            get
            {
                // Compared case-sensitively against the exact text.
                return Utils.GetInstallationType() == "STANDALONE";
            }
        }

        /// <summary>
        /// Returns <code>true</code> when the application runs in an installed
        /// system and a valid license was found. Otherwise either returns
        /// <code>false</code> or the corresponding method call throws an exception.
        /// </summary>
        public static bool IsLicenseLevelValid
        {
            get
            {
                // Without a license manager the level falls back to the enum default and is not
                // queried.
                var licenseLevel = ToolkitManager.TheLicenseManager != null ? ToolkitManager.GetLicenseLevel(false) : default(EclipseLicenseLevel);

                // Each test needs every bit of that flag; any one matching flag is enough.
                // The flags under this enum's names: All is every bit (BlankPage, int.MaxValue); Plus is the
                // workgroup (client-server) level, Advanced the workstation level (Desktop|Workgroup); a
                // redirected licence has the level of the licence it is redirected to.
                var hasStandard = (licenseLevel & EclipseLicenseLevel.BlankPage) == EclipseLicenseLevel.BlankPage;
                var hasPlus = (licenseLevel & EclipseLicenseLevel.Workgroup) == EclipseLicenseLevel.Workgroup;
                var hasPlusRedirect = (licenseLevel & EclipseLicenseLevel.Workgroup) == EclipseLicenseLevel.Workgroup;
                var hasAdvanced = (licenseLevel & EclipseLicenseLevel.Workstation) == EclipseLicenseLevel.Workstation;
                var hasAdvancedRedirect = (licenseLevel & EclipseLicenseLevel.Workstation) == EclipseLicenseLevel.Workstation;
                return (hasAdvanced || hasPlusRedirect || hasPlus || hasAdvancedRedirect || hasStandard);
            }
        }
    }
}
