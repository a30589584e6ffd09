/*
 * Looks up a key and, if the key is absent, returns the supplied default instead of throwing. When
 * no default is given, the type's default is returned.
 */
using System.Collections.Generic;
using PX.Common;

namespace DorriDor
{
    public static class SSDictionaryExtensions
    {
        public static TV GetValue<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV defaultValue = default)
        {
            return dict.TryGetValue(key, out var value) ? value : defaultValue;
        }
    }
}
