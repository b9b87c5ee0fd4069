using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup
{
    /// <summary>
    /// Ordered list that is saved with the job's serializer; items are found and changed by
    /// property name through <see cref="Reflection"/>.
    /// </summary>
    public class DataCollection<T> : ISerialize, IEnumerable<T>
    {
        private List<T> _items = new List<T>();

        public T this[int index]
        {
            get { return _items[index]; }
            set { _items[index] = value; }
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            // A null list (no ODBC key in the registry) adds nothing.
            if (items != null)
            {
                _items.AddRange(items);
            }
        }

        public void InsertAt(int index, T item)
        {
            _items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public void Clear()
        {
            _items.Clear();
        }

        /// <summary>
        /// Position of the first item whose property equals the value, or -1.
        /// </summary>
        public int IndexOfFirstItem(string propertyName, object value)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                if (Equals(Reflection.GetProperty(_items[i], propertyName), value))
                {
                    return i;
                }
            }
            return -1;
        }

        public void SetProperty(int index, string propertyName, object value)
        {
            Reflection.SetProperty(_items[index], propertyName, new object[] { value });
        }

        /// <summary>
        /// A new list holding the same items.
        /// </summary>
        public DataCollection<T> Clone()
        {
            DataCollection<T> result = new DataCollection<T>();
            result._items.AddRange(_items);
            return result;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region ISerialize Members

        public int ClassVersion
        {
            get { return 1; }
        }

        public void Serialize(Serializer serializer)
        {
            serializer.WriteList<T>("Items", _items);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            _items = deserializer.ReadList<T>("Items");
        }

        #endregion
    }
}
