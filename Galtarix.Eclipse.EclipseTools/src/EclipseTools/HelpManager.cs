using System;
using System.IO;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.OEMBase;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Opens the product's help file, Help\&lt;application name&gt;.chm in the program's folder,
    /// at the topic of a HelpID. Nothing opens while that file is absent.
    /// </summary>
    public class HelpManager
    {
        private static HelpManager sm_HelpManager;

        private OEMResourceManager m_OEMResourceManager;

        public static HelpManager GetInstance()
        {
            if (sm_HelpManager == null)
            {
                sm_HelpManager = new HelpManager();
            }
            return sm_HelpManager;
        }

        public void Initialize(OEMResourceManager oemResourceManager)
        {
            m_OEMResourceManager = oemResourceManager;
        }

        public void Exit()
        {
            m_OEMResourceManager = null;
        }

        /// <summary>
        /// The help file; null before Initialize.
        /// </summary>
        public string HelpFile
        {
            get
            {
                if (m_OEMResourceManager == null)
                {
                    return null;
                }
                return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), m_OEMResourceManager.ApplicationName + ".chm");
            }
        }

        /// <summary>
        /// UserManual opens the help file at its contents; every other ID at the topic of its name.
        /// </summary>
        public void ShowHelp(HelpID helpID)
        {
            string helpFile = HelpFile;
            if (helpFile == null || !File.Exists(helpFile))
            {
                return;
            }

            if (helpID == HelpID.UserManual)
            {
                Help.ShowHelp(null, helpFile, HelpNavigator.TableOfContents);
            }
            else
            {
                Help.ShowHelp(null, helpFile, HelpNavigator.Topic, helpID.ToString() + ".htm");
            }
        }
    }
}
