/*
 * A two-level dictionary in which an outer key maps to an inner dictionary; reading the indexer
 * creates an empty inner one on first use, so dict[a][b] = c works directly.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
                Add(key, new Dictionary<T2, T3>());

            Dictionary<T2, T3> tmp;

            TryGetValue(key, out tmp);

            return tmp;
        }
    }

    /// <summary>
    /// True only when key1 has an inner dictionary holding key2; unlike the indexer, it never adds
    /// an entry.
    /// </summary>
    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> tmp;

        TryGetValue(key1, out tmp);

        if (tmp == null)
            return false;
        return tmp.ContainsKey(key2);
    }
}
