using System.Collections.Generic;

namespace DorriDor
{
    public static class SSDictionaryExtensions
    {
        public static TV GetValue<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV defaultValue = default)
        {
            return dict.TryGetValue(key, out TV str) ? str : defaultValue;
        }
    }
}
