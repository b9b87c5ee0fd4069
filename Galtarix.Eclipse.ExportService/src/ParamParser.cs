/*
 * Turns command-line arguments into boolean switches for install, uninstall, service mode, help
 * and silent operation. The constructor does all the parsing in one pass, setting a property for
 * each recognized switch and throwing on the first unknown one. Repeated or combined switches are
 * accepted; nothing rejects install together with uninstall.
 */
using System;
using System.Linq;
using Galtarix.Eclipse.ExportService.Properties;

namespace Galtarix.Eclipse.ExportService
{
    internal class ParamParser
    {
        string[] _params;

        public ParamParser(string[] args)
        {
            this._params = args;

            // An empty array leaves every flag false; a null array fails at ToArray.
            foreach (string arg in args.ToArray<string>())
            {
                // ToUpperInvariant makes matching case-insensitive regardless of culture; "/install"
                // and "-Install" both match.
                string param = arg.ToUpperInvariant();
                switch (param)
                {
                    case "-INSTALL":
                    case "/INSTALL":
                        Install = true;
                        break;
                    case "-UNINSTALL":
                    case "/UNINSTALL":
                        Uninstall = true;
                        break;
                    case "/SERVICE":
                    case "-SERVICE":
                        Service = true;
                        break;
                    case "/?":
                    case "-?":
                    case "/HELP":
                    case "-HELP":
                    // Unlike the other switches, help also matches with no prefix.
                    case "HELP":
                    case "?":
                        Help = true;
                        break;
                    case "-S":
                    case "/S":
                        Silent = true;
                        break;
                    default:
                        // The message uses the argument as typed, not the uppercased form.
                        throw new ArgumentException(string.Format(Resources.InvalidSwitch, arg));
                }
            }
        }

        public bool Install { get; private set; }

        public bool Uninstall { get; private set; }

        public bool Service { get; private set; }

        public bool Help { get; private set; }

        public bool Silent { get; private set; }
    }
}
