namespace ThirdPartyAuthorization
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;

    /// <summary>
    /// Provides a helper class for the HTTP.
    /// </summary>
    public static class HttpUtil
    {
        /// <summary>
        /// The get content type.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// Returns the value.
        /// </returns>
        public static string GetContentType(string fileName)
        {
            // Looks up the extension's "Content Type" value under HKEY_CLASSES_ROOT and falls back
            // to the default when the key or the value is missing.
            var contentType = "application/octetstream";
            var extension = Path.GetExtension(fileName).ToLower();
            var key = Registry.ClassesRoot.OpenSubKey(extension);
            if (key != null && key.GetValue("Content Type") != null)
            {
                contentType = key.GetValue("Content Type").ToString();
            }

            return contentType;
        }

        /// <summary>
        /// The get query parameters.
        /// </summary>
        /// <param name="queryString">
        /// The query string.
        /// </param>
        /// <returns>
        /// Returns the value.
        /// </returns>
        public static List<Parameter> GetQueryParameters(string queryString)
        {
            if (queryString.StartsWith("?"))
            {
                queryString = queryString.Remove(0, 1);
            }

            var parameters = new List<Parameter>();
            if (!string.IsNullOrEmpty(queryString))
            {
                foreach (var t in queryString.Split('&'))
                {
                    // Pieces without '=' are dropped. For "a=b=c" only "b" is kept as the value.
                    // Names and values stay percent-encoded and in query order.
                    if (!string.IsNullOrEmpty(t) && t.IndexOf('=') > -1)
                    {
                        var parts = t.Split('=');
                        parameters.Add(new Parameter(parts[0], parts[1]));
                    }
                }
            }

            return parameters;
        }
    }
}
