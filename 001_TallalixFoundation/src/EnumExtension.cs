using System;
using System.Collections.Generic;

namespace Tallalix.Foundation
{
    public static class EnumExtension
    {
        public static Dictionary<string, Object> ToDictionary<T>(this Enum e)
        {
            Dictionary<string, Object> result = new Dictionary<string, object>();

            // Values are enumerated as int, so T must be an enum whose underlying type is int; the
            // extended instance e is never used.
            foreach (int o in Enum.GetValues(typeof(T)))
                result.Add(Enum.GetName(typeof(T), o), o);

            return result;
        }
    }
}
