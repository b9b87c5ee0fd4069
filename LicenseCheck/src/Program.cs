/*
 * Dispatches a command line of exactly four arguments, "/g", a value, a switch and a value, to one
 * of four licensing operations chosen by the switch (/k, /n, /a or /r), passing both values
 * through and returning that call's result as the exit code.
 */
using Galtarix.Eclipse.Toolkit.Licensing;

namespace LicenseCheck
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 4 && args[0] == "/g" && args[2] == "/k")
            {
                // Grant registry permissions for licensing.
                return GaltarixLicenseManager.InstallGrantRegistryPermissions(args[1], args[3]);
            }
            else if (args.Length == 4 && args[0] == "/g" && args[2] == "/n")
            {
                // Uninstall
                return GaltarixLicenseManager.UninstallLicenseCheck(args[1], args[3]);
            }
            else if (args.Length == 4 && args[0] == "/g" && args[2] == "/a")
            {
                // Install the automatic license key.
                return GaltarixLicenseManager.InstallAutomaticLicenseKey(args[1], args[3]);
            }
            else if (args.Length == 4 && args[0] == "/g" && args[2] == "/r")
            {
                // Remove the automatic license key.
                return GaltarixLicenseManager.RemoveAutomaticLicenseKey(args[1], args[3]);
            }
            else
            {
                // Reached for any other argument count, a first argument other than "/g", or an
                // unrecognised switch such as "/x".
                return 3;
            }

        }
    }
}
