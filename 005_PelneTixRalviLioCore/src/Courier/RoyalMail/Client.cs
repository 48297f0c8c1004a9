/*
 * Books RoyalMail shipments over REST. GetData posts a shipment built from the generic request,
 * then calls the printLabel endpoint and wraps the label as HTML. Each call sends an auth token
 * that GetToken keeps for three hours in a static MemoryCache, under one key shared by every
 * Client instance. A 401 on the shipment post makes GetData force a fresh token and try once more;
 * checkErrors turns other failed or unreadable replies into exceptions.
 */
using RestSharp;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Courier.Interfaces;
using PelneTix.RalviLio.Core.Courier.RoyalMail.Models;
using PelneTix.RalviLio.Core.Settings;
using System;
using System.Runtime.Caching;

namespace PelneTix.RalviLio.Core.Courier.RoyalMail
{
    public class Client : ICourierClient
    {
        /// <summary>
        /// Read on every call, and each endpoint path is appended with no separator, so the
        /// configured URL needs its own trailing slash.
        /// </summary>
        static string BaseUrl => Facades.Config.RoyalMailApiUrl;
        readonly CourierSettings _settings;
        const string TokenCacheKey = "Courier.RoyalMail.Token";
        /// <summary>
        /// Static, so the cached token outlives Client instances, and all instances read and write
        /// the same key.
        /// </summary>
        readonly static MemoryCache _cache = new MemoryCache("RoyalMail");

        public Client(CourierSettings settings)
        {
            _settings = settings;

            // Construction fails if any of the four credentials is null or empty, before any
            // network call is made.
            if (String.IsNullOrEmpty(_settings.ProShippingPassword) ||
                String.IsNullOrEmpty(_settings.ProShippingUsername) ||
                String.IsNullOrEmpty(_settings.RoyalMailClientId) ||
                String.IsNullOrEmpty(_settings.RoyalMailClientSecret))
            {
                throw new NotAuthorisedException("Missing RoyalMail login details");
            }
        }

        public ICourierData GetData(GlobalShipmentRequest request)
        {
            ShipmentResponse response;
            try
            {
                response = RequestShipment(request);
            }
            catch (NotAuthorisedException)
            {
                //Try again after deleting cached integration token
                GetToken(true);
                // Only the shipment post is retried, and only once: the forced GetToken requests a
                // new token and overwrites the cached one, and a second 401 propagates.
                response = RequestShipment(request);
            }

            var returnVal = new CourierData(response);
            // The label path uses the first package's UniqueId; if the reply had no packages,
            // ShipmentId is null and the path becomes shipments//printLabel.
            returnVal.LabelHTML = RequestLabelHTML(returnVal.ShipmentId);
            return returnVal;
        }

        ShipmentResponse RequestShipment(GlobalShipmentRequest req)
        {
            var requestData = new ShipmentRequest(req);
            var client = GetClient("shipments");
            var request = GetCommonRequest(RestSharp.Method.POST);
            // Null properties are left out of the JSON, so unset parts such as ServiceOptions or
            // Items are not sent at all.
            request.AddParameter(
                "application/json",
                Newtonsoft.Json.JsonConvert.SerializeObject(
                    requestData,
                    Newtonsoft.Json.Formatting.None,
                    new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore }),
                ParameterType.RequestBody);

            var response = client.Execute<ShipmentResponse>(request);
            checkErrors(response);
            return response.Data;
        }

        string RequestLabelHTML(string shipmentId)
        {
            var client = GetClient("shipments/" + shipmentId + "/printLabel");
            var request = GetCommonRequest(RestSharp.Method.PUT);
            request.AddParameter("application/json", "{}", ParameterType.RequestBody);
            var response = client.Execute<LabelResponse>(request);
            checkErrors(response);
            // The LabelImage string is placed unchanged in the src attribute of a single img tag
            // with id rm-label-image.
            return "<img id=\"rm-label-image\" src=\"" + response.Data.LabelImage + "\" />";
        }

        RestRequest GetCommonRequest(RestSharp.Method method)
        {
            var request = new RestRequest(method);
            request.AddHeader("Accept", "application/json");
            request.AddHeader("content-type", "application/json");
            // Every request asks GetToken for this header, so a cache miss triggers a token
            // request first.
            request.AddHeader("x-rmg-auth-token", GetToken());
            request.AddHeader("x-ibm-client-id", _settings.RoyalMailClientId);

            return request;
        }

        /// <summary>
        /// These five status codes throw, as does any other reply with no data (a timeout among
        /// them); otherwise the caller uses response.Data.
        /// </summary>
        void checkErrors<T>(IRestResponse<T> response)
        {
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.BadRequest:
                    throw new InvalidRequestException("The RoyalMail request data provided is not correct " + Newtonsoft.Json.JsonConvert.SerializeObject(response.Data));
                case System.Net.HttpStatusCode.Unauthorized:
                    throw new NotAuthorisedException("The RoyalMail login details provided do not seem to be correct");
                case System.Net.HttpStatusCode.NotFound:
                    throw new NotFoundException("The RoyalMail shipment that you are trying to request does not exist");
                case System.Net.HttpStatusCode.InternalServerError:
                    throw new ServerErrorException("Internal Server Error");
                case System.Net.HttpStatusCode.ServiceUnavailable:
                    throw new ServerErrorException("Service Unavailable");
            }
            // Reached for any other status, success included; a 200 whose body did not deserialise
            // also ends here.
            if (response.Data == null)
            {
                throw new CourierException("No RoyalMail reply could be read: " + (response.ErrorMessage ?? response.StatusCode.ToString()), response.ErrorException);
            }
        }

        string GetToken(bool force = false)
        {
            string token = null;

            // force skips the cache read; a failing read is swallowed and treated as a miss.
            if (!force)
            {
                try
                {
                    token = (string)_cache.Get(TokenCacheKey);
                }
                catch
                {
                    //We will try again later, but for now do nothing
                }
            }

            if (String.IsNullOrEmpty(token))
            {
                token = RequestToken();
                // An empty token is not cached, so the next call asks again; a good one expires
                // three hours after it is fetched, however often it is used.
                if (!String.IsNullOrEmpty(token))
                {
                    _cache.Set(TokenCacheKey, token, DateTimeOffset.UtcNow.AddHours(3));
                }
            }

            return token;
        }

        /// <summary>
        /// Credentials go in headers with no body; unlike the other calls, this reply is not passed
        /// through checkErrors.
        /// </summary>
        public string RequestToken()
        {
            var client = GetClient("token");
            var request = new RestRequest(RestSharp.Method.POST);
            request.AddHeader("Accept", "application/json");
            request.AddHeader("x-rmg-security-password", _settings.ProShippingPassword);
            request.AddHeader("x-rmg-security-username", _settings.ProShippingUsername);
            request.AddHeader("x-ibm-client-secret", _settings.RoyalMailClientSecret);
            request.AddHeader("x-ibm-client-id", _settings.RoyalMailClientId);

            var response = client.Execute<TokenResponse>(request);

            return response.Data.Token;
        }

        /// <summary>
        /// A new RestClient for each call, aimed at a single endpoint path.
        /// </summary>
        RestClient GetClient(string path) => new RestClient(BaseUrl + path);

        public static string GetServiceCode(string method)
        {
            // Case-insensitive parse: "tracked24" gives Tracked24 and so "TPNN"; an unknown name
            // throws from Enum.Parse, and a known but unmapped one throws NotImplementedException.
            Method enumMethod = (Method)Enum.Parse(typeof(Method), method, true);

            switch (enumMethod)
            {
                case Method.Tracked24:
                    return "TPNN";
                case Method.Tracked48:
                    return "TPSN";
                case Method.SpecialDelivery1PM:
                    return "SD1";
                // Both special delivery methods share SD1; ShipmentRequest tells the Saturday one
                // apart through SaturdayGuaranteed.
                case Method.SpecialDeliverySaturday:
                    return "SD1";
                case Method.BFPO:
                    return "BF2";
                default:
                    throw new NotImplementedException("RoyalMail method not implemented");
            }
        }

        /// <summary>
        /// Every request is reported as available; nothing is checked.
        /// </summary>
        public bool IsAvailable(IsAvailableRequest request)
        {
            return true;
        }
    }
}
