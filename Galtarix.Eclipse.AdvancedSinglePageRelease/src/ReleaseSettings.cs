using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Threading;

namespace Galtarix.Eclipse.AdvancedSinglePageRelease
{
    public class ReleaseSettings : AdvancedReleaseSettings
    {
        /// <summary>
        /// The default folder name is the batch name, a separator and the document number, built
        /// from DefaultName tags.
        /// </summary>
        private string m_DocumentFileName = DefaultName.BatchName.Tag + DefaultName.Separator.Tag + DefaultName.DocumentNumberP.Tag;
        public string DocumentFolderName
        {
            get { return m_DocumentFileName; }
            set { m_DocumentFileName = value; }
        }

        /// <summary>
        /// Captured from the UI culture of the thread that constructs the settings, not the culture
        /// in effect at export time.
        /// </summary>
        private string m_Language = Thread.CurrentThread.CurrentUICulture.Name;
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }


        /* This attribute is obsolete. 
         * The document folder name can be customized by the options provided
         * by the Document Folder Name (in Settings...) dialog window.
        */
        private bool m_IsLeadingZeroesToDocumentFolderName = true;
        public bool IsLeadingZeroesToDocumentFolderName
        {
            get { return m_IsLeadingZeroesToDocumentFolderName; }
            set { m_IsLeadingZeroesToDocumentFolderName = value; }
        }

        /* This attribute is obsolete. 
         * The number of the digits of the document folder name can be customized by the options provided
         * by the Document Folder Name (in Settings...) dialog window.
         * Default is 8;
        */
        private int m_NumberOfCharactersOfDocumentFolderName = 8;
        public int NumberOfCharactersOfDocumentFolderName
        {
            set { m_NumberOfCharactersOfDocumentFolderName = value; }
            get { return m_NumberOfCharactersOfDocumentFolderName; }
        }

        /* This attribute is obsolete. 
         * The option can be customized by the Page File Name (in Settings...) dialog window.
        */
        private bool m_IsLeadingZeroesToPageFileName = true;
        public bool IsLeadingZeroesToPageFileName
        {
            set { m_IsLeadingZeroesToPageFileName = value; }
            get { return m_IsLeadingZeroesToPageFileName; }
        }

        /* This attribute is obsolete. 
         * The number of the digits of the page file name can be customized by the options provided
         * by the Page File Name (in Settings...) dialog window.
         * Default is -1 (not set);
        */
        private int m_NumberOfCharactersOfPageFileName = -1;
        public int NumberOfCharactersOfPageFileName
        {
            set { m_NumberOfCharactersOfPageFileName = value; }
            get { return m_NumberOfCharactersOfPageFileName; }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so reference-type fields, including those declared
        /// in the base class, are shared with the clone.
        /// </summary>
        override public object Clone()
        {
            return this.MemberwiseClone();
        }

        /* Let the formats of the page numbers similar to the folder number, page number of the previous version
        * If it is in the old format, they are changed into a new format, which match to the current version.
        */
        internal void UpdateByOldValues()
        {
            // A value of -1 means no old page digit count was stored, so there is nothing to
            // migrate.
            if (m_NumberOfCharactersOfPageFileName >= 0)
            {
                if (!m_IsLeadingZeroesToPageFileName)
                {
                    // Without leading zeroes, the plain page number tag is appended to the folder
                    // name.
                    m_DocumentFileName += DefaultName.PageNumber.Tag;
                }
                else
                {
                    // Keeps the PageNumberP tag up to and including its first '[' and from its
                    // last ']' on, and puts the stored digit count between them. With a count of
                    // 5, the bracketed part becomes "[5]". The tag must contain ']', or Substring
                    // throws.
                    string sourcePageNumber = DefaultName.PageNumberP.Tag;
                    int startPosition = sourcePageNumber.IndexOf('[');
                    int endPosition = sourcePageNumber.LastIndexOf(']');
                    m_DocumentFileName += sourcePageNumber.Substring(0, startPosition + 1) +
                                m_NumberOfCharactersOfPageFileName.ToString() +
                               sourcePageNumber.Substring(endPosition, sourcePageNumber.Length - endPosition);
                }
            }

            // Resetting the old fields to "not set" makes a second call a no-op, so the page tag
            // is never appended twice.
            m_NumberOfCharactersOfPageFileName = -1;
            m_IsLeadingZeroesToPageFileName = false;
        }

    }
}
