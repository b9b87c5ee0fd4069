/*
 * Pairs an internal name with a display name for one language and compares languages by both
 * names.
 */
using System;

namespace Galtarix.VRS.UI.Common.PDFSettings
{
    public class LanguageSettings
    {
        #region Fields

        private string m_internalName;
        private string m_displayName;

        #endregion

        #region Properties

        public string InternalName
        {
            get
            {
                return m_internalName;
            }
            set
            {
                m_internalName = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
            set
            {
                m_displayName = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This overloads rather than overrides object.Equals, so collection lookups such as
        /// List.Contains still use reference equality. Both names of this instance and the argument
        /// itself must be non-null, and the names are compared with the invariant culture.
        /// </summary>
        public bool Equals (LanguageSettings language)
        {
            if (this.m_displayName.Equals(language.m_displayName, StringComparison.InvariantCulture) &&
                this.m_internalName.Equals(language.m_internalName, StringComparison.InvariantCulture))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
