/*
 * Holds two Windows Forms key combinations as one pair; the default constructor sets both to
 * Keys.None, and Clone returns an independent copy.
 */
using System;
using System.Windows.Forms; // needed for System.Windows.Forms.Keys

namespace Galtarix.Eclipse.EclipseTools
{
    public class EclipseKeysPair : ICloneable
    {
        private Keys m_keys;
        private Keys m_keys2;

        public Keys Keys
        {
            get { return m_keys; }
            set { m_keys = value; }
        }
        public Keys Keys2
        {
            get { return m_keys2; }
            set { m_keys2 = value; }
        }

        public EclipseKeysPair()
        {
            Keys = Keys.None;
            Keys2 = Keys.None;
        }

        public EclipseKeysPair(Keys keys1, Keys keys2)
        {
            Keys = keys1;
            Keys2 = keys2;
        }

        #region ICloneable Members

        public object Clone()
        {
            // Both fields are Keys enum values, so this shallow member-wise copy is enough:
            // changing a key on the clone leaves the original unchanged.
            return MemberwiseClone();
        }

        #endregion
    }
}
