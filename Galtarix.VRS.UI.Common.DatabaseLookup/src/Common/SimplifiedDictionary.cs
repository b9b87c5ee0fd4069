/*
 * Provides an ordered key-value list that can be serialized. DictionaryEntry pairs one key with
 * one value and writes both under named fields. SimplifiedDictionary stores its entries in a
 * DataCollection and keeps a parallel List of keys in the same positions. Key lookups search the
 * collection by its "Key" property, while ContainsKey checks the key list, so each method that
 * adds, moves or removes entries changes both lists. Only the entries are serialized, and the key
 * list is rebuilt from them after reading.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Common {
    public class DictionaryEntry<TKey, TValue> : ISerialize {
        private TKey _key;
        public TKey Key {
            get { return _key; }
            set { _key = value; }
        }

        private TValue _value;
        public TValue Value {
            get { return _value; }
            set { _value = value; }
        }

        public DictionaryEntry()  {
        }
        
        public DictionaryEntry(TKey key, TValue value) {
            _key = key;
            _value = value;
        }

        #region ISerialize Members

        public int ClassVersion {
            get { return 2; }
        }

        public void Serialize(Serializer serializer) {
            serializer.Write("Key", _key);
            serializer.Write("Value", _value);
        }

        public void Deserialize(Deserializer deserializer, int classVersion) {
            _key = deserializer.Read<TKey>("Key");
            _value = deserializer.Read<TValue>("Value");
        }

        #endregion
    }

	public class SimplifiedDictionary<TKey, TValue> : ISerialize {
        // Fields
        protected DataCollection<DictionaryEntry<TKey, TValue>> _entries;
        /// <summary>
        /// Holds the key of each entry at the same index as _entries; ContainsKey and Keys read
        /// this list, not the entries.
        /// </summary>
        protected List<TKey> _keys;

        // Methods
        public SimplifiedDictionary() {
            _entries = new DataCollection<DictionaryEntry<TKey, TValue>>();
            _keys = new List<TKey>();
        }

        // Properties
        public TValue this[TKey key] {
            get {
                    // A missing key yields default(TValue), for example 0 for int or null for a
                    // reference type, so a missing key and a stored default look alike.
                    int index = FindEntry(key);
                    if (index != -1) {
                        return _entries[index].Value;
                    }
                    return default(TValue);
                }

            set {
                    // Assigning to a key that is absent changes nothing; only Add or InsertAt
                    // create entries.
                    int index = FindEntry(key);
                    if (index != -1) {
                        _entries.SetProperty(index, "Value", value);
                    }
                }
        }

        public DictionaryEntry<TKey, TValue> this[int index] {
            get { return _entries[index]; }
            // Replaces the entry and updates the mirrored key at this position in _keys.
            set { _entries[index] = value; _keys[index] = value.Key; }
        }

        public int Count {
            get { return _entries.Count; }
        }

        public List<TKey> Keys {
            get { return _keys; }
        }

        private List<TKey> GetKeys() {
            List<TKey> result = new List<TKey>();
            if (Count > 0) {
            int index = 0;
                while (index < Count) {
                    result.Add(_entries[index++].Key);
                }
            }
            return result;
        }

        /// <summary>
        /// A null key throws; callers treat -1 as "no entry has this Key".
        /// </summary>
        public int FindEntry(TKey key) {
            if (key == null)
                throw new ArgumentNullException("key");
            return _entries.IndexOfFirstItem("Key", key);
        }

        public void Add(TKey key, TValue value) {
            // A duplicate key overwrites the stored value in place and keeps its position, so the
            // key list gains no second copy.
            if (ContainsKey(key)) {
                this[key] = value;
                return;
            }
            _entries.Add(new DictionaryEntry<TKey, TValue>(key, value));
            _keys.Add(key);
        }

        public void InsertAt(int index, TKey key, TValue value) {
            // A null value or an existing key is ignored without an error, although Add accepts
            // null values.
            if (value == null || ContainsKey(key)) {
                return;
            }

            // The key goes in at the same index as the entry so the two lists stay aligned; an
            // index greater than Count makes InsertRange throw.
            _keys.InsertRange(index, new TKey[] { key });
            _entries.InsertAt(index, new DictionaryEntry<TKey, TValue>(key, value));
        }

        public bool ContainsKey(TKey key) {
            return _keys.Contains(key);
        }

        public bool Remove(TKey key) {
            int index = FindEntry(key);
            if (index == -1) {
                return false;
            }
            _entries.RemoveAt(index);
            // List.Remove drops the first equal key, which is the one at index because keys are
            // unique.
            _keys.Remove(key);
            return true;
        }

        public void RemoveAt(int index) {
            _entries.RemoveAt(index);
            _keys.RemoveAt(index);
        }

        public void Clear() {
            _entries.Clear();
            _keys.Clear();
        }

        public bool Contains(DictionaryEntry<TKey, TValue> entry) {
            return ContainsKey(entry.Key);
        }

        public IEnumerator<DictionaryEntry<TKey, TValue>> GetEnumerator() {
            return _entries.GetEnumerator();
        }

        /// <summary>
        /// The copy gets new lists and new entry objects, but reference-type keys and values are
        /// the same objects as in the source.
        /// </summary>
        public SimplifiedDictionary<TKey, TValue> Clone() {
            SimplifiedDictionary<TKey, TValue> result = new SimplifiedDictionary<TKey, TValue>();
            foreach (DictionaryEntry<TKey, TValue> de in _entries) {
                result.Add(de.Key, de.Value);
            }
            return result;
        }

        #region ISerialize Members

        public int ClassVersion {
            get { return 2; }
        }

        public virtual void Serialize(Serializer serializer) {
            serializer.Write("Entries", _entries);
        }

        public virtual void Deserialize(Deserializer deserializer, int classVersion) {
            _entries = deserializer.Read<DataCollection<DictionaryEntry<TKey, TValue>>>("Entries");
            // Entries are the only serialized data, so the key list is rebuilt in entry order to
            // restore alignment.
            _keys = GetKeys();
        }

        #endregion
	}
}
