/*
 * Extends AdvancedReleaseSettings with a document file name whose default joins the BatchName,
 * Separator and DocumentNumberP tags; Clone is shallow, so reference-type members are shared
 * between copies.
 */
using System;
using Galtarix.VRS.UI.Common.Tools;

namespace PriteVik
{
    public class ReleaseSettings : AdvancedReleaseSettings, ICloneable
    {
        public string DocumentFileName
        {
            get { return m_DocumentFileName; }
            set { m_DocumentFileName = value; }
        }

        private string m_DocumentFileName = DefaultName.BatchName.Tag + DefaultName.Separator.Tag + DefaultName.DocumentNumberP.Tag;

        #region ICloneable Members
        public override Object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion
    }
}
