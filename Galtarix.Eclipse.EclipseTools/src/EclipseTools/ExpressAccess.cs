/*
 * Holds a single DisableAllAdmin flag and saves it through the toolkit's ISerialize contract. The
 * flag is written as the integer 1 or 0. When read back, any nonzero stored value counts as true.
 */
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseTools
{
    public class ExpressAccess : ISerialize
    {
        bool m_disableAllAdmin = false;
        public bool DisableAllAdmin
        {
            get { return m_disableAllAdmin; }
            set { m_disableAllAdmin = value; }
        }

		public ExpressAccess()
		{;}

        public ExpressAccess(bool	disableAllAdmin)
        {
            m_disableAllAdmin = disableAllAdmin;
        }


        #region ISerialize Members

        public int ClassVersion
        {
            get
            {
                return 1;
            }
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write(@"DisableAllAdmin", m_disableAllAdmin ? 1 : 0);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // The conditional first maps any stored integer to 0 or 1, so a stored 5 gives true
            // and a stored 0 gives false.
            m_disableAllAdmin = ( deserializer.Read<int>(@"DisableAllAdmin") == 0 ? 0 : 1 ) != 0;
        }

        #endregion

    }
}
