using System;
using System.Collections.Generic;


namespace Tallalix.Foundation
{
    /// <summary>
    /// The UriExtensions provide a extension (Capsulation) class
    /// for each Uri object.
    /// </summary>
    public static class UriExtensions
    {
        /// <summary>
        /// The method Parameter returns an <strong>IList></strong> for
        /// all uri parameter (value/key).
        /// </summary>
        /// <param name="instance">Uri Object</param>
        /// <returns></returns>
        public static IList<UriParameter> Parameters(this Uri instance)
        {
            // Query includes the leading '?' and keeps percent-escapes. An empty query still
            // yields one parameter with an empty key and value.
            string[] paramArray = instance.Query.Split(new string[] { "&" }, StringSplitOptions.None);
            IList<UriParameter> parameter = new List<UriParameter>();

            foreach (string keyValuePair in paramArray)
            {
                // Only the parts before and after the first '=' are kept, so "a=b=c" gives key "a"
                // and value "b".
                string[] keyValue = keyValuePair.Split('=');
                string key = "";
                string value = "";

                if (keyValue.Length > 0)
                    key = keyValue[0].Replace("?", "").Replace("&", "");
                if (keyValue.Length > 1)
                    value = keyValue[1].Replace("?", "").Replace("&", "");
                parameter.Add(new UriParameter(key, value));
            }
            return parameter;
        }

        /// <summary>
        /// The method Parameter returns an <strong>Dictionary<string, string></strong> for
        /// all uri parameter (value/key).
        /// </summary>
        /// <param name="instance">Uri Object</param>
        /// <returns></returns>
        public static Dictionary<string, string> ParameterList(this Uri instance)
        {
            IList<UriParameter> parameters = Parameters(instance);
            Dictionary<string, string> list = new Dictionary<string, string>();

            foreach (UriParameter item in parameters)
            {
                // A repeated key keeps its last value, for example "?a=1&a=2" gives a = 2.
                list[item.Key] = item.Value;
            }

            return list;
        }
    }
}
