/*
 * Pairs a category ID of any type TValue with its SettingValues and stores both through ISerialize
 * as two named entries, written and read back in the same order.
 */
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    public class SettingCategory<TValue> : ISerialize
    {
        private TValue m_settingsCategoryID;
        private SettingValues m_settingValues;

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingCategory()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingCategory(TValue settingsCategoryID, SettingValues settingValues)
        {
            SettingsCategoryID = settingsCategoryID;
            SettingValues = settingValues;
        }

        internal TValue SettingsCategoryID
        {
            get 
            { 
                return m_settingsCategoryID; 
            }
            // Only the two-argument constructor and Deserialize assign the ID, while SettingValues
            // below can be replaced by any code in the assembly.
            private set 
            { 
                m_settingsCategoryID = value; 
            }
        }

        internal SettingValues SettingValues
        {
            get 
            { 
                return m_settingValues; 
            }
            set 
            { 
                m_settingValues = value; 
            }
        }

        #region ISerialize Members

        /// <summary>
        /// Class serialize version.
        /// </summary>
        public int ClassVersion
    {
            get
            {
                return 1;
      }
    }

        /// <summary>
        /// Serializes the object to serializer.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            // These entry names must match the ones Deserialize reads, and TValue must be a type
            // the serializer can both write and read back.
            serializer.Write("SettingsCategoryID", SettingsCategoryID);
            serializer.Write("SettingValues", SettingValues);
         }

        /// <summary>
        /// Deserializes object from deserializer.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // classVersion is not consulted, since ClassVersion is 1 and this is the only layout
            // read.
            SettingsCategoryID = deserializer.Read<TValue>("SettingsCategoryID");

            SettingValues = deserializer.Read<SettingValues>("SettingValues");
        }

        #endregion
    }
}
