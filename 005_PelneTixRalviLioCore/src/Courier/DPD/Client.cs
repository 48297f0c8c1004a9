/*
 * Books next-day DPD shipments through a JSON web API and reports whether that service reaches an
 * address. The constructor checks the credentials and logs in, which stores a session token that
 * later requests send as the GEOSession header. IsAvailable asks the network endpoint which
 * delivery methods fit a postcode and weight, then looks for the next-day codes. GetData posts a
 * shipment, logs in again and retries once if the session was refused, then reads the shipment ID
 * and first parcel number from the reply. It then downloads the label HTML and cuts it down to its
 * inner content.
 */
using Newtonsoft.Json.Linq;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Courier.DPD.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelneTix.RalviLio.Core.Courier.Interfaces;
using System.Text.RegularExpressions;
using System.Text;
using PelneTix.RalviLio.Core.Net;
using System.Runtime.Caching;
using PelneTix.RalviLio.Core.Settings;

namespace PelneTix.RalviLio.Core.Courier.DPD
{
    public class Client : ICourierClient
    {
        /// <summary>
        /// BaseUrl is read from the config facade on each access. It has no trailing slash, because
        /// the paths added to it all start with "/".
        /// </summary>
        static string BaseUrl => Facades.Config.DPDApiUrl;
        /// <summary>
        /// This is set only by Login. RequestShipment and RequestLabelHTML send it, so they use
        /// whatever session the last successful Login returned.
        /// </summary>
        string GeoSession { get; set; }

        /// <summary>
        /// nextDayAvailable compares these three strings exactly against the codes the network
        /// endpoint returns, and all three must match. The network code is also sent with every
        /// shipment.
        /// </summary>
        const string DPDNextDayNetworkCode = "1^12";
        const string DPDNextDayProductCode = "1^1";
        const string DPDNextDayServiceCode = "1^2";

      
        /// <summary>
        /// These values fill the collection address for the availability lookup. The county and
        /// country code are reused in the shipment body, and the country code is also used for the
        /// delivery address.
        /// </summary>
        const string DPDCollectionLocality = "Exampleford";
        const string DPDCollectionCounty = "Sampleshire";
        const string DPDCollectionPostCode = "ZZ1 1AA";
        const string DPDCollectionCountryCode = "GB";

        const string TokenCacheKey = "Courier.DPD.Token";
        static readonly MemoryCache _cache = new MemoryCache(nameof(DPD));

        readonly CourierSettings _settings;

        /// <summary>
        /// Constructing the client makes a network call. It throws NotAuthorisedException before
        /// any request if either credential is null or empty, and Login throws if the login post or
        /// its reply fails.
        /// </summary>
        public Client(CourierSettings settings)
        {
            _settings = settings;

            if (string.IsNullOrEmpty(_settings.DPDPassword) || string.IsNullOrEmpty(_settings.DPDUsername))
            {
                throw new NotAuthorisedException("Missing DPD login details");
            }

            Login();
        }

        private void Login()
        {
            // The header is Basic auth over "username:password" in UTF-8 Base64. For example,
            // "u:p" becomes "Basic dTpw".
            var fullName = _settings.DPDUsername + ":" + _settings.DPDPassword;
            var codedPlainText = "Basic " + Helper.Base64Encode(fullName);
            var postHeaders = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Authorization", codedPlainText),
                new KeyValuePair<string, string>("Content-Type", "application/json"),
                new KeyValuePair<string, string>("Accept", "application/json")
            };

            string loginResponse;
            // The login is a POST with an empty body. A 401 comes back as the text of
            // Helper.NotAuthorisedResponse, but here it is still thrown as a plain Exception.
            var success = Helper.SendPostData(BaseUrl + "/user/?action=login", string.Empty, postHeaders, out loginResponse);
            if (!success)
            {
                throw new Exception("Data Post Failed : " + loginResponse);
            }
            // This throws CourierException unless the reply has a "data" object, so an error reply
            // stops the code before it reads geoSession.
            var jLoginResponse = Helper.GetJObjectButCheckErrors(loginResponse);

            GeoSession = (string)jLoginResponse["data"]["geoSession"];
        }

        /// <summary>
        /// Lists the delivery methods the API offers from the fixed collection address to the given
        /// town and postcode, for one parcel. The weight is in grams and is sent as kilograms. A
        /// failed request is wrapped in CourierException, and a reply without a "data" object
        /// throws from GetJObjectButCheckErrors.
        /// </summary>
        private List<DeliveryMethod> GetPossibleDeliveryMethods(string city, string postcode, decimal weight)
        {
            var response = "";
            try
            {
                // This goes through this class's own GetURLContent with an empty header set, so it
                // is a plain GET with everything carried in the query string.
                response = GetURLContent(BaseUrl + "/shipping/network/", new Dictionary<string, string>(), new Dictionary<string, string>{
                { "deliveryDetails.address.locality", city },
                { "deliveryDetails.address.county", "" },
                {"deliveryDetails.address.postcode", postcode },
                { "deliveryDetails.address.countryCode", DPDCollectionCountryCode },


                { "collectionDetails.address.locality", DPDCollectionLocality },
                { "collectionDetails.address.county", DPDCollectionCounty },
                { "collectionDetails.address.postcode", DPDCollectionPostCode },
                { "collectionDetails.address.countryCode", DPDCollectionCountryCode },

                { "deliveryDirection", "1" },

                { "numberOfParcels", "1" },
                { "totalWeight", Helper.GetStringForWeightInKG(weight) },
                { "shipmentType", "0" }
                });
            }
            catch (Exception ex)
            {
                throw new CourierException("Data Post Failed : " + ex.Message, ex);
            }

            var jLoginResponse = Helper.GetJObjectButCheckErrors(response);

            var deliveryMethods = new List<DeliveryMethod>();
            // Each entry must be an object with network, product and service sub-objects and both
            // flag fields. A missing key gives a null token and throws on ToString.
            // isLiabilityAllowed must read "True" or "False" for bool.Parse.
            foreach (JObject row in jLoginResponse["data"].Children())
            {
                var method = new DeliveryMethod();

                method.NetworkCode = row["network"]["networkCode"].ToString();
                method.NetworkDescription = row["network"]["networkDescription"].ToString();

                method.IsLiabilityAllowed = bool.Parse(row["isLiabilityAllowed"].ToString());
                method.InvoiceRequired = row["invoiceRequired"].ToString();

                method.ProductCode = row["product"]["productCode"].ToString();
                method.ProductDescription = row["product"]["productDescription"].ToString();

                method.ServiceCode = row["service"]["serviceCode"].ToString();
                method.ServiceDescription = row["service"]["serviceDescription"].ToString();

                deliveryMethods.Add(method);
            }
            return deliveryMethods;
        }

        /// <summary>
        /// Builds the query string in dictionary order. Keys and values are URL-encoded, the first
        /// pair gets "?" and the rest get "&amp;". For example, {"a":"x y","b":"1"} gives
        /// "?a=x+y&amp;b=1", and an empty dictionary adds nothing. It then GETs the URL and decodes
        /// the reply as UTF-8.
        /// </summary>
        private string GetURLContent(string url, Dictionary<string, string> headers, Dictionary<string, string> querystringElements)
        {
            string querystring = "";
            var isfirst = true;
            foreach (KeyValuePair<string, string> kvp in querystringElements)
            {
                querystring += (isfirst ? "?" : "&") + System.Web.HttpUtility.UrlEncode(kvp.Key) + "=" + System.Web.HttpUtility.UrlEncode(kvp.Value);
                isfirst = false;
            }

            using (var client = new TimeoutWebClient
            {
                Timeout = 5 * 60 * 1000
            })
            {
                foreach (KeyValuePair<string, string> kvp in headers)
                {
                    client.Headers.Add(kvp.Key, kvp.Value);
                }

                client.Encoding = Encoding.UTF8;

                return client.DownloadString(url + querystring);
            }
        }

        /// <summary>
        /// Only one method has to match, and all three codes must equal the next-day constants. An
        /// empty method list gives false.
        /// </summary>
        private bool nextDayAvailable(string city, string postcode, decimal weight)
        {
            return GetPossibleDeliveryMethods(city, postcode, weight).Any(m => m.NetworkCode == DPDNextDayNetworkCode && m.ProductCode == DPDNextDayProductCode && m.ServiceCode == DPDNextDayServiceCode);
        }

        /// <summary>
        /// A NotAuthorisedException from the first attempt triggers one fresh Login and one more
        /// attempt. A second refusal, or any other exception, reaches the caller. The reply is then
        /// parsed and the label fetched, so a single call makes up to four requests.
        /// </summary>
        public ICourierData GetData(GlobalShipmentRequest request)
        {
            string jsonResponse;
            try
            {
                jsonResponse = RequestShipment(request);
            }
            catch (NotAuthorisedException)
            {
                // Probably a token issue, login and try again
                Login();
                jsonResponse = RequestShipment(request);
            }
            var sirResponse = GetAPIResponse(jsonResponse);

            return sirResponse;
        }

        private string RequestShipment(GlobalShipmentRequest req)
        {
            var locality = req.AddressLine2 == null ? "" : req.AddressLine2.Substring(0, Math.Min(req.AddressLine2.Length, 35));
            if (locality.Length < 26)
            {
                locality += !string.IsNullOrEmpty(req.AddressLine3)
                    ? (req.AddressLine2 != null ? ", " : "") + req.AddressLine3.Substring(0, Math.Min(req.AddressLine3.Length, 35 - (Math.Min(req.AddressLine2 != null ? req.AddressLine2.Length : 0, 35) + 2)))
                    : "";
            }

            var cleanedNumber = "";
            if (!string.IsNullOrEmpty(req.PhoneNumber))
            {
                // Only digits and "+" are kept, and the result is cut to 15 characters. For
                // example, "+44 (0)1234 567 890" becomes "+4401234567890".
                cleanedNumber = Regex.Replace(req.PhoneNumber, "[^0-9+]", "");
                if (cleanedNumber.Count() > 15)
                {
                    cleanedNumber = cleanedNumber.Substring(0, 15);
                }
            }

            var body = new JObject(
                new JProperty("job_id", null),
                new JProperty("collectionOnDelivery", false),
                new JProperty("invoice", null),
                new JProperty("collectionDate", DateTime.Now.ToString("yyyy-MM-ddT16:00:00")),
                new JProperty("consolidate", false),
                new JProperty("consignment", new JArray(
                    new JObject(
                        new JProperty("consignmentNumber", null),
                        new JProperty("consignmentRef", null),
                        new JProperty("parcels", new JArray()),
                        new JProperty("collectionDetails", new JObject(
                            new JProperty("contactDetails", new JObject(
                                new JProperty("contactName", "Jane Doe"),
                                new JProperty("telephone", "020 0000 0000")
                                )),
                            new JProperty("address", new JObject(
                                new JProperty("organisation", "RalviLio"),
                                new JProperty("countryCode", DPDCollectionCountryCode),
                                new JProperty("postcode", "ZZ2 2BB"),
                                new JProperty("street", "Unit 1 Example Avenue"),
                                new JProperty("locality", "Sampleton"),
                                new JProperty("town", "Demoville"),
                                new JProperty("county", DPDCollectionCounty)
                                ))
                            )),
                        new JProperty("deliveryDetails", new JObject(
                            new JProperty("contactDetails", new JObject(
                                new JProperty("contactName", req.ContactName),
                                new JProperty("telephone", cleanedNumber)
                                )),
                            new JProperty("address", new JObject(
                                new JProperty("organisation", ""),
                                new JProperty("countryCode", DPDCollectionCountryCode),
                                new JProperty("postcode", req.Postcode),
                                new JProperty("street", req.AddressLine1.Substring(0, Math.Min(req.AddressLine1.Length, 35))),
                                new JProperty("locality", locality),
                                new JProperty("town", req.Town),
                                new JProperty("county", "")
                                )),
                            new JProperty("notificationDetails", new JObject(
                                new JProperty("email", req.BillingEmail),
                                new JProperty("mobile", "")
                                ))
                            )),
                        new JProperty("networkCode", DPDNextDayNetworkCode),
                        new JProperty("numberOfParcels", 1),
                        new JProperty("totalWeight", Helper.GetStringForWeightInKG(req.Weight)),
                        new JProperty("shippingRef1", req.OrderRef),
                        new JProperty("shippingRef2", null),
                        new JProperty("shippingRef3", null),
                        new JProperty("customsValue", null),
                        new JProperty("deliveryInstructions", req.Settings.TryGetValue("DeliveryInstructions", out var value) ? value : ""),
                        new JProperty("parcelDescription", "Presents from RalviLio"),
                        new JProperty("liabilityValue", null),
                        new JProperty("liability", false)
                           )))); ;

            var postHeaders = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("GEOSession", GeoSession),
                new KeyValuePair<string, string>("Content-Type", "application/json"),
                new KeyValuePair<string, string>("Accept", "application/json")
            };

            string returnJson;
            // GetData relies on the exact NotAuthorisedResponse text that Helper puts in
            // returnJson for a 401 to tell a session refusal from other failures.
            var success = Helper.SendPostData(BaseUrl + "/shipping/shipment", body.ToString(), postHeaders, out returnJson);
            if (success)
            {
                return returnJson;
            }
            else
            {
                // A 401 here is an expired session, which GetData logs in again for.
                throw returnJson == Helper.NotAuthorisedResponse ? new NotAuthorisedException(returnJson) : new Exception("Data Post Failed : " + returnJson);
            }
        }

        /// <summary>
        /// Fetches the label page for a shipment as HTML with the session header. It keeps only the
        /// text between the first copy of the exact divStart marker and the last "&lt;/div&gt;",
        /// and wraps that in a dpd-label div. If the remote page can't be found, it returns a
        /// warning sentence as the label instead of throwing.
        /// </summary>
        private string RequestLabelHTML(string shipmentId)
        {
            var postHeaders = new Dictionary<string, string>
            {
                { "GEOSession", GeoSession },
                { "Accept", "text/html" }
            };

            var alldata = Helpers.HttpHelper.GetURLContent(BaseUrl + "/shipping/shipment/" + shipmentId + "/label", postHeaders, new Dictionary<string, string> { });

            if (alldata.Contains("Can't Find Remote URL")) return "Error getting label from DPD. DPD has generated label, but we couldn’t retrieve it. Please print separately, or try reprinting.";

            var divStart = "<div style='position: relative; margin-top: 25px; height: 800px;page-break-after: always;margin:0;padding:0;'>";
            var divEnd = "</div>"; // pagebreak after. 

            var divStartIndex = alldata.IndexOf(divStart);
            var dataStart = divStartIndex + divStart.Length;
            // Searching from the end keeps any nested divs inside the label content. Only the last
            // closing tag, the one that matches divStart, is dropped.
            var dataend = alldata.LastIndexOf(divEnd); // start from the end and work back

            // The marker must match character for character. If it is missing, or the last
            // "</div>" comes before the content starts, the whole reply is logged and
            // CourierException is thrown.
            if (divStartIndex < 0 || dataend < dataStart)
            {
                Facades.Log.Error("Error: Necessary div placers in label response not found, returned HTML was: " + alldata);
                throw new CourierException("Error: Necessary div placers in label response not found");
            }

            var data = alldata.Substring(dataStart, dataend - dataStart);

            return "<div id=\"dpd-label\">" + data + "</div>";
        }

        /// <summary>
        /// Turns the shipment reply into CourierData and fills the tracking code, shipment ID and
        /// label. A reply that won't parse, or that has no "data" object, is logged and rethrown as
        /// CourierException.
        /// </summary>
        private CourierData GetAPIResponse(string response)
        {
            var sirResponse = new CourierData();

            JObject data = null;

            try
            {
                data = Helper.GetJObjectButCheckErrors(response);
            }
            catch (Exception ex)
            {
                Facades.Log.Exception(ex);

                sirResponse.Errors = new[] { "Could not read response from dpd" };

                throw new CourierException("Could not read response from dpd");
            }

            // ShipmentId starts as "", so when the reply has no shipmentId the label request is
            // made with an empty ID.
            sirResponse.ShipmentId = "";

            if (data["data"]["consignmentDetail"] != null && data["data"]["consignmentDetail"].Any())
                sirResponse.TrackingCode = data["data"]["consignmentDetail"][0]["parcelNumbers"][0].ToString();

            if (data["data"]["shipmentId"] != null)
                sirResponse.ShipmentId = data["data"]["shipmentId"].ToString();

            sirResponse.LabelHTML = RequestLabelHTML(sirResponse.ShipmentId);

            return sirResponse;
        }

        /// <summary>
        /// Postcodes starting with GY, JE or BT, in any letter case, are refused without a network
        /// call. Because || stops at the first true operand, the delivery-method lookup runs only
        /// for other postcodes and decides the result.
        /// </summary>
        public bool IsAvailable(IsAvailableRequest request)
        {
            if (
                request.postcode.StartsWith("GY", StringComparison.CurrentCultureIgnoreCase)
                || request.postcode.StartsWith("JE", StringComparison.CurrentCultureIgnoreCase)
                || request.postcode.StartsWith("BT", StringComparison.CurrentCultureIgnoreCase)
                || !nextDayAvailable(request.city, request.postcode, request.weight)
                )
            {
                return false;
            }
            return true;
        }
    }
}
