using System.Collections;
using System.Collections.Generic;

namespace Planet.Tools
{
    /// <summary>
    /// A dictionary that keeps its entries in the order they were added, so they can also be
    /// reached by position: Keys[i] and Values[i] belong to the same entry, and enumeration runs
    /// in that order.
    /// </summary>
    public class IndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private readonly List<TKey> _keys = new List<TKey>();
        private readonly List<TValue> _values = new List<TValue>();
        /// <summary>
        /// _indices maps each key to its position in _keys and _values, and the three collections
        /// must always change together.
        /// </summary>
        private readonly Dictionary<TKey, int> _indices = new Dictionary<TKey, int>();

        public int Count
        {
            get { return _keys.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IList<TKey> Keys
        {
            // Keys and Values are read-only wrappers over the live lists, so they reflect later
            // changes to the dictionary.
            get { return _keys.AsReadOnly(); }
        }

        public IList<TValue> Values
        {
            get { return _values.AsReadOnly(); }
        }

        ICollection<TKey> IDictionary<TKey, TValue>.Keys
        {
            get { return Keys; }
        }

        ICollection<TValue> IDictionary<TKey, TValue>.Values
        {
            get { return Values; }
        }

        public TValue this[TKey key]
        {
            get { return _values[_indices[key]]; }
            set
            {
                int index;
                // Setting an existing key replaces its value but keeps its position. Only a new
                // key is appended.
                if (_indices.TryGetValue(key, out index))
                {
                    _values[index] = value;
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            // The index is added first so that a duplicate key throws before either list changes.
            _indices.Add(key, _keys.Count);
            _keys.Add(key);
            _values.Add(value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        /// <summary>
        /// Adds every entry in the order given; a key already present throws.
        /// </summary>
        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            foreach (var item in items)
            {
                Add(item.Key, item.Value);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _indices.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            TValue value;
            // An entry matches only if both the key and the value match, using the default
            // equality for the value.
            return TryGetValue(item.Key, out value) && EqualityComparer<TValue>.Default.Equals(value, item.Value);
        }

        /// <summary>
        /// The position of the key, or -1 when it is absent.
        /// </summary>
        public int IndexOfKey(TKey key)
        {
            int index;
            return _indices.TryGetValue(key, out index) ? index : -1;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            int index;
            if (_indices.TryGetValue(key, out index))
            {
                value = _values[index];
                return true;
            }
            value = default(TValue);
            return false;
        }

        public bool Remove(TKey key)
        {
            int index;
            if (!_indices.TryGetValue(key, out index))
            {
                return false;
            }
            _keys.RemoveAt(index);
            _values.RemoveAt(index);
            _indices.Remove(key);
            // Every entry after the removed one moves down by one position. For example, removing
            // b from a, b, c moves c from index 2 to 1. This makes a removal cost linear time.
            for (int i = index; i < _keys.Count; i++)
            {
                _indices[_keys[i]] = i;
            }
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return Contains(item) && Remove(item.Key);
        }

        public void Clear()
        {
            _keys.Clear();
            _values.Clear();
            _indices.Clear();
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            for (int i = 0; i < _keys.Count; i++)
            {
                array[arrayIndex + i] = new KeyValuePair<TKey, TValue>(_keys[i], _values[i]);
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (int i = 0; i < _keys.Count; i++)
            {
                yield return new KeyValuePair<TKey, TValue>(_keys[i], _values[i]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
