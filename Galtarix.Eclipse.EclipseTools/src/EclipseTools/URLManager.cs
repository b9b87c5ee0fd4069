/*
 * Opens web pages by starting a process from either a fixed URLId value or any URL string. The
 * string overload starts a process whose file name is the URL, using the Open verb and a normal
 * window. It swallows Win32Exception, so a launch that fails that way does nothing visible.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows;

namespace Galtarix.Eclipse.EclipseTools
{
    public static class URLManager
    {
        public static void Open(URLId id)
        {
            switch (id)
            {
                case URLId.TechnicalSupport:
                    Open("http://www.vendor.example/support/index.asp?p=express&v=3.2");
                    break;
                case URLId.CheckforUpdates:
                    Open("http://www.vendor.example/support/index.asp?p=expressdownloads&v=3.2");
                    break;
                case URLId.Tutorial:
                    Open("http://www.vendor.example/express/tutorial/index.asp");
                    break;
                // Any other URLId value opens nothing.
                default:
                    break;
            }
        }

        public static void Open(string URL)
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = URL;
            process.StartInfo.Verb = "Open";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            try
            {
                process.Start();
            }
            catch (System.ComponentModel.Win32Exception)
            {

            }
        }
    }
}
