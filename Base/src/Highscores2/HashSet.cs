using System;
using System.Collections;
using System.Collections.Generic;

namespace Highscores2 {
/// <summary>
/// Efficient, minimalist hash-table. Only accepts ref type parameters.
/// Can't delete entries, can only grow in size. Never shrinks. Starts off small.
/// Will probably stop working if it ever has 2^32 entries in it.
/// </summary>
public class HashSet<T> : IEnumerable<T> where T : class
{
    HashSet<T>.Link[] hashArray;

    public HashSet()
        : this(256)
    {
    }

    /// <summary>
    /// Chained hash set that compares entries by reference. The bucket count is fixed after
    /// construction and a power of two, so a hash maps to a bucket by masking.
    /// </summary>
    public HashSet(int cap)
    {
        // Capacity must always be power of 2...
        if (cap <= 0 || (cap & (cap - 1)) != 0)
        {
            throw new ArgumentException("Capacity must be a power of two");
        }

        hashArray = new Link[cap];
    }

    public void Clear()
    {
        // Always goes back to 256 buckets, whatever capacity was given; it is still a power of
        // two, so the masking stays valid.
        hashArray = new Link[256];
    }

    public bool Member(T t)
    {
        // A null argument throws here.
        int hc = t.GetHashCode();
        // Masking with length - 1 keeps the index in range even for negative hash codes, e.g.
        // 0x1234 with 256 buckets gives bucket 0x34.
        int code = hc & (hashArray.Length - 1);

        // Walk the chain looking for 't'...
        for (Link l = hashArray[code]; l != null; l = l.next)
        {
            // With the class constraint, == compares references, so an equal but distinct object
            // is not a member.
            if (l.hash == hc && l.t == t) return true;
        }

        return false;
    }

    public bool Add(T t)
    {
        int hc = t.GetHashCode();
        int code = hc & (hashArray.Length - 1);

        // Append to the end of the chain if it's not already there...
        return MaybeInsert(ref hashArray[code], hc, t);
    }

    /// <summary>
    /// Walks to the end of the chain and appends there; recursion depth equals the chain length.
    /// Returns false for a duplicate.
    /// </summary>
    static bool MaybeInsert(ref Link l, int hc, T t)
    {
        // End of chain, so insert here...
        if (l == null)
        {
            l = new Link();
            l.hash = hc;
            l.t = t;
            return true;
        }
        // Already there...
        else if (l.hash == hc && l.t == t)
        {
            return false;
        }
        // Test next link in chain...
        else
        {
            return MaybeInsert(ref l.next, hc, t);
        }
    }

    class Link
    {
        internal int hash;
        internal T t;
        internal Link next;
    }

    public IEnumerator<T> GetEnumerator()
    {
        return new ValueEnumerator(hashArray);
    }

    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return ((IEnumerable<T>)this).GetEnumerator();
    }

    /// <summary>
    /// Visits buckets in index order and each chain front to back. Changes to the set during
    /// enumeration are not detected.
    /// </summary>
    private struct ValueEnumerator : IEnumerator<T>, IEnumerator
    {
        Link[] ar;
        int n;
        HashSet<T>.Link l;

        internal ValueEnumerator(HashSet<T>.Link[] a)
        {
            ar = a;
            n = 0;
            l = null;
        }

        public T Current
        {
            get { return l.t; }
        }

        public void Dispose()
        {
        }

        object System.Collections.IEnumerator.Current
        {
            get { return l.t; }
        }

        public bool MoveNext()
        {
            // On the first call there is no current link, so the scan starts at bucket 0.
            if (l != null)
            {
                l = l.next;
            }

            while (l == null)
            {
                if (n >= ar.Length) return false;
                l = ar[n];
                ++n;
            }

            return true;
        }

        public void Reset()
        {
            l = null;
            n = 0;
        }
    }
}
}
