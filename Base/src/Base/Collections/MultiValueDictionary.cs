/*
 * A Dictionary subtype in which each key still holds one value. Both GetValues overloads read
 * base[key], so a missing key throws KeyNotFoundException whatever returnEmptySet says.
 */
using System.Collections.Generic;

namespace Base.Collections
{   
    public class MultiValueDictionary<TKey, TValue> : Dictionary<TKey, TValue> 
    { 
        public MultiValueDictionary()
    {
    }

        public void Add(TKey key, TValue value)
        {
        }

        public bool ContainsValue(TKey key, TValue value)
        {
            return false;
        }

        public void Remove(TKey key, TValue value)
        {
        }

        public void Merge(MultiValueDictionary<TKey, TValue> toMergeWith)
        {
        }

        public void Remove(MultiValueDictionary<TKey, TValue> a_toRemove)
        {
        }

        public TValue GetValues(TKey key)
        {
            return base[key];
        }

        public TValue GetValues(TKey key, bool returnEmptySet)
        {
            return base[key];
        }
    }
}
