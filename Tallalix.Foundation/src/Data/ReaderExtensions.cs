/*
 * Reads a column by name, turning DBNull into a default instead of failing the cast.
 */
using System;
using System.Data;


namespace Tallalix.Foundation.Data
{
    public static class ReaderExtensions
    {
        public static TValue GetSafeValue<TValue>(this IDataReader reader, string name)
        {
            object value;

            try
            {
                value = reader[name];

                if (DBNull.Value.Equals(value))
                    return default(TValue);
            }
            catch
            {
                // An unknown column name also yields default(TValue); a stored value of another
                // type still fails at the cast below.
                value = default(TValue);
            }

            return (TValue)value;
        }

        public static TValue GetSafeValue<TValue>(this IDataReader reader, string name, TValue defaultValue)
        {
            // Here a failed lookup throws.
            var value = reader[name];

            if (DBNull.Value.Equals(value))
                return defaultValue;

            return (TValue)value;
        }
    }
}
