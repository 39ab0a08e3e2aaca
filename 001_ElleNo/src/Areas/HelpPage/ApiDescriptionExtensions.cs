using System;
using System.Net.Http;
using System.Text;
using System.Web.Http.Description;
using System.Web;

namespace ElleNo.Areas.HelpPage {
    /// <summary>
    /// Extension methods for <see cref="ApiDescription"/>.
    /// </summary>
    public static class ApiDescriptionExtensions {
        /// <summary>
        /// Generates an URI-friendly ID for the <see cref="ApiDescription"/>. E.g. "Get-Values-id_name" instead of "GetValues/{id}?name={name}"
        /// </summary>
        /// <param name="description">The <see cref="ApiDescription"/>.</param>
        /// <returns>The ID as a string.</returns>
        public static string GetFriendlyId(this ApiDescription description) {
            // The text after the first '?' is the query template, and the part before it is the
            // route path. For example, GET "GetValues/{id}?name={name}" becomes
            // "GET-GetValues-id_name".
            string[] fragments = description.RelativePath.Split('?');
            string relativePath = fragments[0];
            string methodOverrideQueryParameter = null;

            if (fragments.Length > 1) {
                // Try to extract method override parameter
                string[] queryStringParameters = HttpUtility.ParseQueryString(fragments[1]).AllKeys;
                // Only the query keys are kept, joined by '_'. "?a={a}&b={b}" gives "a_b". A bare
                // "?" gives an empty string, so the result still ends with a lone "_".
                methodOverrideQueryParameter = String.Join("_", queryStringParameters);
            }

            var friendlyPath = new StringBuilder();
            // Slashes become dashes and braces are dropped, so "GetValues/{id}" turns into
            // "GetValues-id".
            friendlyPath.AppendFormat("{0}-{1}", description.HttpMethod.Method, relativePath.Replace("/", "-").Replace("{", String.Empty).Replace("}", String.Empty));
            if (methodOverrideQueryParameter != null) {
                // Dots are replaced only in the query keys. Dots in the path are left as they are.
                friendlyPath.AppendFormat("_{0}", methodOverrideQueryParameter.Replace('.', '-'));
            }
            return friendlyPath.ToString();
        }
    }
}
