using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Web.Http.Description;

namespace ElleNo.Areas.HelpPage {
    public static class HelpPageConfigurationExtensions {
        private const string SamplesKey = "ElleNo.Areas.HelpPage.Samples";

        /// <summary>
        /// Sets the sample shown for the media type on every API's page.
        /// </summary>
        public static void SetSampleForMediaType(this HttpConfiguration config, object sample, MediaTypeHeaderValue mediaType) {
            config.GetSamples()[mediaType.MediaType] = sample;
        }

        public static IDictionary<string, object> GetSamples(this HttpConfiguration config) {
            return (IDictionary<string, object>)config.Properties.GetOrAdd(SamplesKey, k => new Dictionary<string, object>());
        }

        /// <summary>
        /// The API whose friendly id is apiId, or null.
        /// </summary>
        public static ApiDescription GetApiDescription(this HttpConfiguration config, string apiId) {
            return config.Services.GetApiExplorer().ApiDescriptions
                .FirstOrDefault(api => string.Equals(api.GetFriendlyId(), apiId, StringComparison.OrdinalIgnoreCase));
        }
    }
}
