/*
 * Provides a discrete setting whose values come from a name-to-value map. Values are added in
 * sorted key order to the capable and enabled lists, and a reverse value-to-name entry is added
 * for each. The second constructor then replaces both lists with the given capable values.
 */
using System.Collections.Generic;
namespace Galtarix.Eclipse.Toolkit.Controllers
{
    public class NamedDiscreteSetting<TValue> : DiscreteSetting<TValue>
    {
        private SortedDictionary<string, TValue> m_NameValues;
        public NamedDiscreteSetting(TValue defaultValue, SortedDictionary<string, TValue> nameValues) : base(defaultValue)
        {
            this.m_NameValues = nameValues;
            foreach (string key in nameValues.Keys)
            {
                TValue nameValue = this.m_NameValues[key];
                this.m_CapableValues.Add(nameValue);
                this.m_EnabledValues.Add(nameValue);
                this.m_ValueNames.Add(nameValue, key);
            }
            // An empty map leaves no capable values and marks the setting incapable.
            this.Capable = this.m_CapableValues.Count != 0;
        }
        public NamedDiscreteSetting(TValue defaultValue, SortedDictionary<string, TValue> nameValues, List<TValue> capableValues) : this(defaultValue, nameValues)
        {
            // Applied after the map was loaded, so these lists replace the ones built from the
            // map.
            this.CapableValues = capableValues;
            this.EnabledValues = capableValues;
        }
        public SortedDictionary<string, TValue> NameValues
        {
            get
            {
                return this.m_NameValues;
            }
            set
            {
                this.m_NameValues = value;
            }
        }
    }
}
