namespace Galtarix.Eclipse.JobsManagement
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The suggested values of an index field as the validation scripts see them, in order; order
    /// numbers start at 1.
    /// </summary>
    public class SuggestedValues : System.MarshalByRefObject, Galtarix.EclipseModule.SuggestedValues
    {
        private List<SuggestedValue> m_SuggestedValues = new List<SuggestedValue>();

        public int Count
        {
            get { return m_SuggestedValues.Count; }
        }

        /// <summary>
        /// An int key is the 1-based order number, a string key a value; anything else gives null.
        /// </summary>
        public Galtarix.EclipseModule.SuggestedValue this[object vntIndexKey]
        {
            get
            {
                if (vntIndexKey is int)
                    return m_SuggestedValues[((int)vntIndexKey) - 1];
                if (vntIndexKey is string)
                    return m_SuggestedValues.Find(value => value.Value == (string)vntIndexKey);
                return null;
            }
        }

        public Galtarix.EclipseModule.SuggestedValue Add(object Item)
        {
            SuggestedValue value = new SuggestedValue(m_SuggestedValues.Count + 1, System.Convert.ToString(Item));
            m_SuggestedValues.Add(value);
            return value;
        }

        public void Remove(object vntIndexKey)
        {
            m_SuggestedValues.Remove(this[vntIndexKey] as SuggestedValue);
            for (int i = 0; i < m_SuggestedValues.Count; i++)
                m_SuggestedValues[i].OrderNumber = i + 1;
        }

        public void RemoveAll()
        {
            m_SuggestedValues.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_SuggestedValues.GetEnumerator();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
