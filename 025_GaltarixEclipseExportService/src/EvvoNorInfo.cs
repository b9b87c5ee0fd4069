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
                var hasStandard = (licenseLevel & EclipseLicenseLevel.All) == EclipseLicenseLevel.All;
                var hasPlus = (licenseLevel & EclipseLicenseLevel.EclipseLicense_Plus) == EclipseLicenseLevel.EclipseLicense_Plus;
                var hasPlusRedirect = (licenseLevel & EclipseLicenseLevel.EclipseLicense_Plus_Redirect) == EclipseLicenseLevel.EclipseLicense_Plus_Redirect;
                var hasAdvanced = (licenseLevel & EclipseLicenseLevel.EclipseLicense_Advanced) == EclipseLicenseLevel.EclipseLicense_Advanced;
                var hasAdvancedRedirect = (licenseLevel & EclipseLicenseLevel.EclipseLicense_Advanced_Redirect) == EclipseLicenseLevel.EclipseLicense_Advanced_Redirect;
                return (hasAdvanced || hasPlusRedirect || hasPlus || hasAdvancedRedirect || hasStandard);
            }
        }
    }
}
