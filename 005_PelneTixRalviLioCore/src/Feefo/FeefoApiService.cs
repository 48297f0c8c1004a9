using Newtonsoft.Json;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Net;

namespace PelneTix.RalviLio.Core.Feefo
{
    public class FeefoApiService
    {
        public FeefoResponse GetResponse(Dictionary<string, object> parameters)
        {
            string jsonResponse = FeefoApiService.GetResponseJson(parameters);

            return JsonConvert.DeserializeObject<FeefoResponse>(jsonResponse);
        }

        private static string GetResponseJson(Dictionary<string, object> parameters)
        {
            // build the cache key
            string cacheKey = "FeefoReviews_" + (parameters.ToQueryString() ?? "default");

            // default params, on a copy so the caller's dictionary stays as it was
            parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
            if (!parameters.ContainsKey("page")) { parameters["page"] = 1; }
            if (!parameters.ContainsKey("page_size")) { parameters["page_size"] = 30; }

            // add a random value to the end of the url so it can't hit a cached response
            parameters.Add(DateTime.Now.Ticks.ToString(), null);

            // get the cached response, adding if it doesn't exist
            return Cache.GetOrCreateSafe(cacheKey, () =>
            {
                // set a tls12
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // get the contents of the url
                return HttpHelper.GetURLContent(Config.FeefoReviewsUrl + parameters.ToQueryString());
            }, TimeSpan.FromHours(1));
        }
    }
}
