/*
 * Two-level dictionary: an outer key selects an inner dictionary that maps a second key to a
 * value.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Reading a missing outer key adds an empty inner dictionary, so reads never throw but can
    /// grow the outer map.
    /// </summary>
    public new Dictionary<T2, T3> this[T1 key] {
        get {
            if (!ContainsKey(key))
            {
                // the inner dictionary doesnt exist, so create it!
                base.Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> target;
            base.TryGetValue(key, out target);

            return target;
        }
    }

    /// <summary>
    /// Unlike the indexer, this check never creates an inner dictionary.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> target;
        base.TryGetValue(key1, out target);

        if (target == null)
        {
            return false;
        }

        return target.ContainsKey(key2);
    }
}
