/*
 * Holds the multi-page release options: a document file name pattern and a language, on top of the
 * inherited settings. Clone returns a shallow member-wise copy.
 */
using System;
using System.Threading;

using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AdvancedMultiPagesRelease
{
    public class ReleaseSettings : AdvancedReleaseSettings, System.ICloneable
    {
        // Folders or File Name Structure
        public string DocumentFileName
        {
            get { return m_DocumentFileName; }
            set { m_DocumentFileName = value; }
        }

        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public override object Clone()
        {
            return MemberwiseClone();
        }
                        
        /// <summary>
        /// The default pattern joins the batch name tag, the separator tag and the document number
        /// tag. DefaultName.IsValid checks it when previews are built.
        /// </summary>
        private string m_DocumentFileName = DefaultName.BatchName.Tag + DefaultName.Separator.Tag + DefaultName.DocumentNumberP.Tag;

        /// <summary>
        /// Defaults to the UI culture name of the thread that creates the instance.
        /// </summary>
        private string m_Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
    }
}
