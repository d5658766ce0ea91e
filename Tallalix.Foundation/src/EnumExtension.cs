using System;
using System.Collections.Generic;

namespace Tallalix.Foundation
{
    public static class EnumExtension
    {
        public static Dictionary<string, Object> ToDictionary<T>(this Enum e)
        {
            Dictionary<string, Object> result = new Dictionary<string, object>();

            // Values are read as int, so T must be an enum whose underlying type is int; the
            // extended instance e is never used. Each name is added once, also where two names
            // share a value.
            foreach (string name in Enum.GetNames(typeof(T)))
                result.Add(name, (int)Enum.Parse(typeof(T), name));

            return result;
        }
    }
}
