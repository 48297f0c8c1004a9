/*
 * Client for the server's order endpoints: it lists recent orders, fetches locked order ids and
 * single locked orders, reads counts, updates status and address, and frees orders. The server may
 * return an X-Request-Id header, and GetLockedOrders, GetLockedOrder and UpdateStatus store it
 * both in ContinuationRequestId and in the cache. When told they continue a previous call,
 * UpdateStatus and FreeOrder send that id back in the same header, so they depend on one of those
 * three calls having run first. Each method opens its own client; failures come from ApiClient or
 * DeserializeObject.
 */
using IApi;
using IApi.Models;
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using MelroRex.Models;

namespace MelroRex
{
    public class OrderApiController : BaseApiController, IOrderApiController
    {
        /// <summary>
        /// Zero means no id is known; the field belongs to this controller instance and is set only
        /// from response headers.
        /// </summary>
        private int ContinuationRequestId { get; set; }
        private const string REQUEST_ID_HEADER = "X-Request-Id";

        public OrderApiController(string token) : base(token)
        {

        }

        /// <summary>
        /// Prefers the in-memory id, then the cached one; any exception from the cache read is
        /// swallowed and yields 0, which callers treat as no id.
        /// </summary>
        private int GetContinuationRequestId()
        {
            // Stored in memory 
            if (ContinuationRequestId > 0)
            {
                return ContinuationRequestId;
            }

            // Stored in cache
            try
            {
                return Cache.Get<int>("ContinuationRequestId");
            }
            catch
            {
            }

            return 0;
        }

        public List<IOrderApi> GetOrders(DateTime LastUpdated)
        {
            // Limit to a week
            if (LastUpdated < DateTime.Now.AddDays(-7))
            {
                // Called with a date ten days back, the query uses the time seven days before now
                // instead; later dates pass unchanged.
                LastUpdated = DateTime.Now.AddDays(-7);
            }

            using (var client = GetWebClient())
            {
                // Replaces the five minute timeout from GetWebClient, so each attempt may take up
                // to ten minutes.
                client.Timeout = TimeSpan.FromMinutes(10);

                client.QueryString = new NameValueCollection();
                // The s format gives a sortable ISO 8601 date and time without an offset.
                client.QueryString.Add("lastUpdated", LastUpdated.ToString("s"));

                var json = client.DownloadString($"{ApiBaseUrl}order");
                return DeserializeObject<List<OrderApi>>(json).Cast<IOrderApi>().ToList();
            }
        }

        public List<int> GetLockedOrders(string tagCompoundJson, int limit)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.QueryString.Add("limit", limit.ToString());
                client.QueryString.Add("tagCompoundsJson", tagCompoundJson);

                var json = client.DownloadString($"{ApiBaseUrl}order/locked");

                // Read after the download, so it reflects the last response; a missing or blank
                // header leaves the stored id as it was, while a non-numeric one makes int.Parse
                // throw.
                var continuationRequestIdString = client.ResponseHeaders[REQUEST_ID_HEADER];

                if (!string.IsNullOrWhiteSpace(continuationRequestIdString))
                {
                    var continuationRequestId = int.Parse(continuationRequestIdString);

                    Cache.Set("ContinuationRequestId", continuationRequestId);
                    ContinuationRequestId = continuationRequestId;
                }

                return DeserializeObject<List<int>>(json);
            }            
        }

        public IOrderApi GetLockedOrder(int orderId, string status)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();

                if (!string.IsNullOrWhiteSpace(status))
                {
                    // A blank status is left out of the query entirely.
                    client.QueryString.Add("status", status);
                }

                var json = client.DownloadString($"{ApiBaseUrl}order/locked/{orderId}");

                var continuationRequestIdString = client.ResponseHeaders[REQUEST_ID_HEADER];

                if (!string.IsNullOrWhiteSpace(continuationRequestIdString))
                {
                    var continuationRequestId = int.Parse(continuationRequestIdString);

                    Cache.Set("ContinuationRequestId", continuationRequestId);
                    ContinuationRequestId = continuationRequestId;
                }

                return DeserializeObject<OrderApi>(json);
            }
        }

        public IOrdersCountsApi GetCounts(string tagCompoundJson)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.QueryString.Add("tagCompoundsJson", tagCompoundJson);

                var json = client.DownloadString($"{ApiBaseUrl}order/count");

                return DeserializeObject<OrdersCountsApi>(json);
            }
        }

        public void UpdateStatus(int orderId, OrderStatus status, bool isContinuationOfPreviousRequest = false)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                if (isContinuationOfPreviousRequest && GetContinuationRequestId() > 0)
                {
                    // The id is sent only when it is positive, so with nothing stored the update
                    // goes out as a fresh request.
                    client.Headers[REQUEST_ID_HEADER] = GetContinuationRequestId().ToString();
                }

                // Posts a JSON object with one Status field; the reply's header may then replace
                // the stored id.
                client.UploadString($"{ApiBaseUrl}order/status/{orderId}", JsonConvert.SerializeObject(new { Status = status }));

                var continuationRequestIdString = client.ResponseHeaders[REQUEST_ID_HEADER];

                if (!string.IsNullOrWhiteSpace(continuationRequestIdString))
                {
                    var continuationRequestId = int.Parse(continuationRequestIdString);

                    Cache.Set("ContinuationRequestId", continuationRequestId);
                    ContinuationRequestId = continuationRequestId;
                }
            }
        }

        public void UpdateAddress(int id, string[] AddressLines, string FirstName, string LastName, string City, string Postcode)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                // Only these six fields are set; the other address fields are serialised with
                // their null values.
                client.UploadString($"{ApiBaseUrl}order/address", JsonConvert.SerializeObject(new AddressApi()
                {
                    Id = id,
                    AddressLines = AddressLines,
                    FirstName = FirstName,
                    LastName = LastName,
                    City = City,
                    Postcode = Postcode                    
                }));
            }
        }

        public void FreeOrder(int orderId, bool isContinuationOfPreviousRequest = false)
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                if (isContinuationOfPreviousRequest && GetContinuationRequestId() > 0)
                {
                    client.Headers[REQUEST_ID_HEADER] = GetContinuationRequestId().ToString();
                }

                // The reply's X-Request-Id is not read here, so freeing an order leaves the stored
                // id unchanged.
                client.UploadString($"{ApiBaseUrl}order/free/{orderId}", "");
            }
        }

        public void FreeOrders()
        {
            using (var client = GetWebClient())
            {
                client.QueryString = new NameValueCollection();
                client.Headers[HttpRequestHeader.ContentType] = "application/json";

                // Posts an empty body to order/free, the path with no order id.
                var json = client.UploadString($"{ApiBaseUrl}order/free", "");
            }
        }
    }
}
