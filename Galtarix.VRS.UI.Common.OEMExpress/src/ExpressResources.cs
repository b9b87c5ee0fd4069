/*
 * Supplies the Express edition's OEM branding by overriding the OEMResourceManager members.
 * Product name and versions come from the assembly's own metadata, texts and images come from the
 * Resources class and ExpressStringRes, and colors and splash layout are fixed in code.
 * FullCopyright adds a legal notices text read from an embedded resource. Constructing an instance
 * registers it as OEMResourceManager.Instance, so callers can read the name and version before the
 * splash screen exists.
 */
using System;
using Galtarix.VRS.UI.Common.OEMBase;
using System.Drawing;
using Galtarix.VRS.UI.Common.OEMExpress;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.OEMExpress.Properties;
using System.IO;

namespace Galtarix.VRS.UI.Common.OEMExpress
{
    public class ExpressResources : OEMResourceManager
    {
        /// <summary>
        /// Get application product name
        /// </summary>
        private string GetAssemblyProduct()
        {
            // Expects the assembly of the runtime type to carry an AssemblyProductAttribute;
            // without one the returned array is empty and indexing [0] throws.
            return ((System.Reflection.AssemblyProductAttribute)System.Reflection.Assembly.GetAssembly(GetType()).GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;
        }

        /// <summary>
        /// Based upon the values selection returns either Major.Minor.Build.Short 
        /// version or 4 part version.
        /// i.e for 4 parts the output is Major.Minor.Build.Revision while
        /// for the Short it is Major.Minor.Build. 
        /// </summary>
        /// <param name="values">this parameter is set to 6 for the 4 part version 
        /// while it is set to 3 for the short version</param>
        private string GetAssemblyVersion(int values)
        {
            return EclipseUtilities.GetVersion(System.Reflection.Assembly.GetAssembly(GetType()), values);
        }

        /// <summary>
        /// Get license and notices of the selected component
        /// </summary>
        private string GetLicenseNotices(string strResName)
        {
            System.Reflection.Assembly thisExe;
            // The executing assembly is the one holding this code, so LegalNotices.txt is looked
            // up here even if a derived type lives in another assembly.
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            string strName = string.Empty;
            foreach (string name in thisExe.GetManifestResourceNames())
            {
                // Manifest resource names carry a namespace prefix, so a suffix match finds the
                // file; the first match in enumeration order wins and ends the search.
                if (name.EndsWith(strResName))
                {
                    strName = name;
                    break;
                }
            }

            string strLegalNotices = "";
            // When no resource matched, the result stays empty rather than throwing.
            if (!String.IsNullOrEmpty(strName))
            {
                using (Stream file = thisExe.GetManifestResourceStream(strName))
                {
                    // The reader detects the encoding from a byte order mark and falls back to
                    // UTF-8 when there is none.
                    using (StreamReader textReader = new StreamReader(file, true))
                    {
                        strLegalNotices = textReader.ReadToEnd();
                    }
                }
            }
            return strLegalNotices;
        }

        public override string ApplicationName
        {
            get
            {
                return GetAssemblyProduct();
            }
        }

        public override string ProductVersion
        {
            get
            {
                return GetAssemblyVersion(6);
            }
        }

        public override string ProductVersionShort
        {
            get
            {
                return GetAssemblyVersion(3);
            }
        }

        public override string Copyright
        {
            get
            {
                return ExpressStringRes.GetInstance().Copyright;
            }
        }

        public override string FullCopyright
        {
            get
            {
                string strLicesne = GetLicenseNotices("LegalNotices.txt");
                return string.Format("{0}\r\n\r\n{1}", ExpressStringRes.GetInstance().FullCopyright, strLicesne);
            }
        }

        public override Icon ApplicationIcon
        {
            get
            {
                return Resources.Application;
            }
        }

        public override Image ApplicationMenuImage
        {
            get { return Resources.ApplicationMenu; }
        }


        public override Image AboutImage
        {
            get
            {
                return Resources.About;
            }
        }

        public override Color AboutForeColor
        {
            get
            {
                // FromArgb takes alpha first, so this is white with an alpha of 0.
                return Color.FromArgb(0, 255, 255, 255);
            }
        }
        public override Color AboutBackColor
        {
            get
            {
                return Color.FromArgb(0, 45, 104, 178);
            }
        }

        public override Image SplashScreenImage
        {
            get
            {
                // The splash screen reuses the About image.
                return Resources.About;
            }
        }

        public override string DefaultThemeName
        {
            get { return "Basic"; }
        }

        /// <summary>
        /// Places the version label at pixel point (205, 185), left-aligned and vertically centred,
        /// and gives both labels the same white value as AboutForeColor.
        /// </summary>
        public override void InitSplashScreen(ISplashForm splashScreen)
        {
            //Version Label
            splashScreen.SetVersionParams(Color.FromArgb(0, 255, 255, 255), new Point(205, 185), ContentAlignment.MiddleLeft);

            //Status Label
            splashScreen.SetStatusParams(Color.FromArgb(0, 255, 255, 255));
        }

        /// <summary>
        /// Each new instance replaces whatever OEMResourceManager.Instance held, so the last one
        /// constructed is the one served.
        /// </summary>
        public ExpressResources()
        {
            //set the current instance since we need access to the app name and version BEFORE the splash screen is loaded
            OEMResourceManager.Instance = this;
        }
    }
}
