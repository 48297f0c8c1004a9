/*
 * Talks to the DPD web API over HTTP with JSON. Login exchanges the stored test or live
 * credentials for a geo session code, which every later call sends as the GEOSession header, so it
 * has to run first. With that code the helper lists the delivery methods for an order's address
 * and weight, books a next-day shipment, voids one, or fetches its label HTML. SendPostData
 * reports transport failures through its return value, while GetJObjectButCheckErrors parses
 * replies and throws when they carry an error. GetAPIResponse turns a shipment reply into an
 * APIResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using IDataAccess.Models;
using Newtonsoft.Json.Linq;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;

// ReSharper disable InconsistentNaming

namespace FenbeTec.Classes
{
    /// <summary>
    /// One delivery option from the network lookup, with each code and description copied as text
    /// from the reply by GetPossibleDeliveryMethods.
    /// </summary>
    public class DeliveryMethod
    {
        public string NetworkCode { get; set; }
        public string NetworkDescription { get; set; }
        public bool IsLiabilityAllowed { get; set; }
        public string InvoiceRequired { get; set; }
        public string ProductCode { get; set; }
        public string ProductDescription { get; set; }
        public string ServiceCode { get; set; }
        public string ServiceDescription { get; set; }
    }

    public static class DPDHelper
    {
        /// <summary>
        /// These classes mirror the shipment reply's JSON shape, with property names matching its
        /// keys: an error list, and a data block holding the shipment id and the consignment and
        /// parcel numbers.
        /// </summary>
        public class ConsignmentDetail
        {
            public string consignmentNumber { get; set; }
            public List<string> parcelNumbers { get; set; }
        }

        public class Data
        {
            public string shipmentId { get; set; }
            public bool consolidated { get; set; }
            public List<ConsignmentDetail> consignmentDetail { get; set; }
        }

        public class ApiError
        {
            public string errorCode { get; set; }
            public string errorMessage { get; set; }
            public string errorType { get; set; }
        }

        public class RootObject
        {
            public List<ApiError> error { get; set; }
            public Data data { get; set; }
        }

        /// <summary>
        /// Base address that SendPostData and GetLabelHTML put in front of each relative path.
        /// </summary>
        public const string URLBase = "https://api.dpd.co.uk";
        /// <summary>
        /// nextDayAVailable matches these three codes together, as opaque strings, against each
        /// lookup result. PlaceShippingOrder also sends the network code alone when booking.
        /// </summary>
        public static string DPDNextDayNetworkCode = "1^12";
        public static string DPDNextDayProductCode = "1^1";
        public static string DPDNextDayServiceCode = "1^2";
        /// <summary>
        /// Collection address sent in the network lookup; the booking request writes its own
        /// collection address as literals.
        /// </summary>
        public static string DPDCollectionLocality = "Sampletown";
        public static string DPDCollectionCounty = "Sampleshire";
        public static string DPDCollectionPostCode = "ZZ99 9ZZ";
        public static string DPDCollectionCountryCode = "GB";

        /// <summary>
        /// Returns data.geoSession from the login reply. The credentials come from the test pair
        /// when Cache.UseTestCourier is set and from the live pair otherwise. They are joined as
        /// user:password and Base64 encoded for a Basic Authorization header; the posted body is
        /// empty.
        /// </summary>
        public static string Login()
        {
            Main.instance.settingRepo.Get();

            string cred = (Cache.UseTestCourier ? Cache.Testing_DPDUsername + ":" + Cache.Testing_DPDPassword : Cache.Live_DPDUsername + ":" + Cache.Live_DPDPassword);
            string auth = "Basic " + Base64Encode(cred);

            string jsonResult;
            var success = SendPostData("/user/?action=login", string.Empty, new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Authorization", auth), new KeyValuePair<string, string>("Content-Type", "application/json"), new KeyValuePair<string, string>("Accept", "application/json") }, out jsonResult);

            // A transport failure throws with the text SendPostData left in jsonResult, such as
            // its fixed message for an unauthorized reply.
            if (!success)
            {
                throw new Exception("Data Post Failed : " + jsonResult);
            }

            var jObject = GetJObjectButCheckErrors(jsonResult);
            return (string)jObject["data"]["geoSession"];
        }

        /// <summary>
        /// Adds the configured box and packaging weight to the order weight, divides by 1000 and
        /// rounds to five decimal places. For example, 1250 plus 150 gives 1400, so the result is
        /// "1.4". The invariant culture keeps a dot as the decimal separator whatever the machine's
        /// locale.
        /// </summary>
        public static string GetStringForTotalParcelWeightInKG(decimal weight)
        {
            var settings = new EmbeddedDataAccess.Repositories.SettingsRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
            var postageSettings = settings.Get();
            var PackageWeightToAdd = postageSettings.BoxAndPackagingWeight;

            return Math.Round(Convert.ToDecimal(weight + PackageWeightToAdd) / 1000m, 5).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Asks the network endpoint which services can carry one parcel of the order's weight from
        /// the fixed collection address to the order's postcode, always as a GB delivery. Each
        /// entry of the reply's data array becomes one DeliveryMethod.
        /// </summary>
        public static List<DeliveryMethod> GetPossibleDeliveryMethods(string geoSessionCode, IOrder order)
        {
            var url = "https://api.dpd.co.uk/shipping/network/";

            Dictionary<string, string> paramValues = new Dictionary<string, string>();
            Dictionary<string, string> headerValues = new Dictionary<string, string>();
            // GetURLContent takes the headers before the query string, so paramValues carries the
            // session code as a header and headerValues the lookup fields as the query.
            paramValues.Add("GEOSession", geoSessionCode);
            headerValues.Add("deliveryDetails.address.locality", order.ShippingAddress.City);
            headerValues.Add("deliveryDetails.address.county", "");
            headerValues.Add("deliveryDetails.address.postcode", order.ShippingAddress.Postcode);
            headerValues.Add("deliveryDetails.address.countryCode", "GB");
            headerValues.Add("collectionDetails.address.locality", DPDCollectionLocality);
            headerValues.Add("collectionDetails.address.county", DPDCollectionCounty);
            headerValues.Add("collectionDetails.address.postcode", DPDCollectionPostCode);
            headerValues.Add("collectionDetails.address.countryCode", DPDCollectionCountryCode);
            headerValues.Add("deliveryDirection", "1");
            headerValues.Add("numberOfParcels", "1");
            headerValues.Add("totalWeight", GetStringForTotalParcelWeightInKG(order.Weight));
            headerValues.Add("shipmentType", "0");
            var returnJson = RemoteFunctions.GetURLContent(url, paramValues, headerValues);

            // A reply starting with <ERROR> is treated as a failed request and thrown below. Any
            // other reply is parsed, and one carrying an error still throws from the check.
            if (!returnJson.StartsWith("<ERROR>"))
            {
                JObject jObject = GetJObjectButCheckErrors(returnJson);

                List<DeliveryMethod> methods = new List<DeliveryMethod>();

                foreach (JObject jToken in jObject["data"].Children())
                {
                    JObject item = jToken;
                    var method = new DeliveryMethod();

                    // Every entry must have all of these keys, or the chained indexers throw a
                    // NullReferenceException. isLiabilityAllowed must also read as true or false,
                    // or Boolean.Parse throws.
                    method.NetworkCode = item["network"]["networkCode"].ToString();
                    method.NetworkDescription = item["network"]["networkDescription"].ToString();
                    method.IsLiabilityAllowed = Boolean.Parse(item["isLiabilityAllowed"].ToString());
                    method.InvoiceRequired = item["invoiceRequired"].ToString();
                    method.ProductCode = item["product"]["productCode"].ToString();
                    method.ProductDescription = item["product"]["productDescription"].ToString();
                    method.ServiceCode = item["service"]["serviceCode"].ToString();
                    method.ServiceDescription = item["service"]["serviceDescription"].ToString();

                    methods.Add(method);
                }

                return methods;
            }
            throw new Exception("Data Post Failed : " + returnJson);
        }

        /// <summary>
        /// True when any returned method matches all three next-day codes; each call makes a fresh
        /// network lookup.
        /// </summary>
        public static bool nextDayAVailable(string geoSessionCode, IOrder order)
        {
            return GetPossibleDeliveryMethods(geoSessionCode, order).Any(m => m.NetworkCode == DPDNextDayNetworkCode && m.ProductCode == DPDNextDayProductCode && m.ServiceCode == DPDNextDayServiceCode);
        }

        /// <summary>
        /// Books one next-day parcel for the order and returns the raw JSON reply. Success here
        /// only means the request completed; an error inside the reply is left for the caller, such
        /// as GetAPIResponse, to detect.
        /// </summary>
        public static string PlaceShippingOrder(string geoSession, IOrder order)
        {
            // In courier test mode the notification goes to a fixed address instead of the
            // customer's billing email.
            var email = Main.instance.settingRepo.Get().CourierTestMode ? "courier-test@contoso.example" : order.BillingAddress.Email;

            // Courier address fields take at most 35 characters. A missing second or third line
            // reads as null.
            var add2 = (order.ShippingAddress.AddressLines.ElementAtOrDefault(1) == null) ? "" : order.ShippingAddress.AddressLines.ElementAtOrDefault(1).Substring(0, Math.Min(order.ShippingAddress.AddressLines.ElementAtOrDefault(1).Length, 35));

            // When line two leaves room, line three is appended after ", " and cut so the whole
            // stays within 35 characters. For example, "Flat 4" (6 characters) leaves 35 - (6 + 2)
            // = 27 characters for line three. If line two is absent, no separator is added but the
            // 2 is still subtracted, so line three is capped at 33. If line two has 26 characters
            // or more, line three is dropped.
            if (add2.Length < 26)
            {
                add2 += !string.IsNullOrEmpty(order.ShippingAddress.AddressLines.ElementAtOrDefault(2)) ? (((order.ShippingAddress.AddressLines.ElementAtOrDefault(1) != null) ? ", " : "") + order.ShippingAddress.AddressLines.ElementAtOrDefault(2).Substring(0, Math.Min(order.ShippingAddress.AddressLines.ElementAtOrDefault(2).Length, (35 - (Math.Min((order.ShippingAddress.AddressLines.ElementAtOrDefault(1) != null) ? order.ShippingAddress.AddressLines.ElementAtOrDefault(1).Length : 0, 35) + (2)))))) : "";
            }

            string mobile = "";

            if (!string.IsNullOrEmpty(order.ShippingAddress.PhoneNumber))
            {
                // Keeps only digits and plus signs, then cuts to 15 characters. For example, "+44
                // (0)20 7946-0000" becomes "+4402079460000", which at 14 characters is kept whole.
                Regex rgx = new Regex("[^0-9+]");
                mobile = rgx.Replace(order.ShippingAddress.PhoneNumber, "");
                if (mobile.Count() > 15)
                {
                    mobile = mobile.Substring(0, 15);
                }
            }

            // The request holds a single consignment of one parcel on the next-day network. The
            // parcels array is empty and the weight goes in totalWeight; the collection date is
            // today with a fixed 16:00 time. The street is address line one cut to 35 characters,
            // so the order is expected to have at least one address line. The cleaned phone number
            // goes to the contact telephone, the notification mobile stays empty, and the order id
            // is sent as shippingRef1.
            JObject request = new JObject(
            new JProperty("job_id", null),
            new JProperty("collectionOnDelivery", false),
            new JProperty("invoice", null),
            new JProperty("collectionDate", DateTime.Now.ToString("yyyy-MM-ddT16:00:00")),
            new JProperty("consolidate", false),
            new JProperty("consignment",
                new JArray
                {
                    new JObject(
                    	new JProperty("consignmentNumber", null),
                        new JProperty("consignmentRef", null),
                        new JProperty("parcels",
                            new JArray()),
                        new JProperty("collectionDetails",
                            new JObject(
                                new JProperty("contactDetails",
                                    new JObject(
                                        new JProperty("contactName", "Alex Sample"),
                                        new JProperty("telephone", "020 7946 0000"))),
                                new JProperty("address",
                                    new JObject(
                                        new JProperty("organisation", "Fabrikam Gifts"),
                                        new JProperty("countryCode", "GB"),
                                        new JProperty("postcode", "ZZ99 9ZZ"),
                                        new JProperty("street", "Unit 1 Sample Road"),
                                        new JProperty("locality", "Sampleford"),
                                        new JProperty("town", "Sampletown"),
                                        new JProperty("county", "Sampleshire"))))),
                        new JProperty("deliveryDetails",
                            new JObject(
                                new JProperty("contactDetails",
                                    new JObject(
                                        new JProperty("contactName", order.ShippingAddress.Name),
                                        new JProperty("telephone", mobile))),
                                new JProperty("address",
                                    new JObject(
                                        new JProperty("organisation", ""),
                                        new JProperty("countryCode", "GB"),
                                        new JProperty("postcode", order.ShippingAddress.Postcode),
                                        new JProperty("street", order.ShippingAddress.AddressLines[0].Substring(0,Math.Min(order.ShippingAddress.AddressLines[0].Length,35))),
                                        new JProperty("locality", add2),
                                        new JProperty("town", order.ShippingAddress.City),
                                        new JProperty("county", ""))),
                                new JProperty("notificationDetails",
                                    new JObject(
                                        new JProperty("email", email),
                                        new JProperty("mobile", ""))))),
                        new JProperty("networkCode", DPDNextDayNetworkCode),
                        new JProperty("numberOfParcels", 1),
                        new JProperty("totalWeight", GetStringForTotalParcelWeightInKG(order.Weight)),
                        new JProperty("shippingRef1", order.Id.ToString()),
                        new JProperty("shippingRef2", null),
                        new JProperty("shippingRef3", null),
                        new JProperty("customsValue", null),
                        new JProperty("deliveryInstructions", order.ShippingAddress.SpecialInstructions),
                        new JProperty("parcelDescription", "Presents from Fabrikam Gifts"),
                        new JProperty("liabilityValue", null),
                        new JProperty("liability", false))
                }));

            string jsonResult;

            // The session code from Login goes in the GEOSession header; this overload always
            // sends a POST.
            var success = SendPostData("/shipping/shipment", request.ToString(), new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("GEOSession", geoSession), new KeyValuePair<string, string>("Content-Type", "application/json"), new KeyValuePair<string, string>("Accept", "application/json") }, out jsonResult);

            if (!success)
            {
                throw new Exception("Data Post Failed : " + jsonResult);
            }

            return jsonResult;
        }

        /// <summary>
        /// Sends a PUT, since isPost is false, with isVoided set to true, and returns true only
        /// when the reply names the same shipment id. A failed request returns false, but a reply
        /// carrying an error throws from the check instead.
        /// </summary>
        public static bool VoidOrder(string shipmentId, string geoSession)
        {
            string jsonResult;

            var success = SendPostData("/shipping/shipment/" + shipmentId + "?action=Void", "{ \"isVoided\": true }", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("GEOSession", geoSession), new KeyValuePair<string, string>("Content-Type", "application/json"), new KeyValuePair<string, string>("Accept", "application/json") }, out jsonResult, false);

            if (success)
            {
                var jObject = GetJObjectButCheckErrors(jsonResult);
                return (string)jObject["data"]["shipmentId"] == shipmentId;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fetches the label as HTML for a booked shipment. A reply containing the not-found text
        /// is replaced with a readable message; any other reply, including other failures, is
        /// returned unchanged.
        /// </summary>
        public static string GetLabelHTML(string geoSession, string shipmentID)
        {
            Dictionary<string, string> headerValues = new Dictionary<string, string>();
            headerValues.Add("GEOSession", geoSession);
            headerValues.Add("Accept", "text/html");
            var returnHTML = RemoteFunctions.GetURLContent(URLBase + "/shipping/shipment/" + shipmentID + "/label", headerValues);

            if (returnHTML.Contains("Can't Find Remote URL"))
            {
                returnHTML = "Error getting label from DPD. DPD has generated label, but we couldn’t retrieve it. Please print separately, or try reprinting.";
            }

            return returnHTML;
        }

        /// <summary>
        /// Parses the reply and returns it only when its data member exists and cannot be cast to a
        /// string, as with an object or array; the throw from that cast is what marks success. A
        /// missing, null or plain-value data member falls through to building an error message, and
        /// the method then throws.
        /// </summary>
        private static JObject GetJObjectButCheckErrors(string returnJson)
        {
            var jObject = JObject.Parse(returnJson);

            // Check to see if there are any errors

            var errorToken = jObject["error"];


            bool noError = false;

            try
            {
                var tryData = (string)(jObject.ContainsKey("data") ? jObject["data"]: null);
            }
            catch (Exception Ex)
            {
                noError = true;
            }

            if (noError) return jObject;

            string errorMsg = "";
            try
            {
                // The error member may be a plain string, an array whose first entry is used, or a
                // single object. errorCode, obj, errorMessage and errorType are joined with " //
                // ", and a missing key becomes an empty part. With no error member at all, this
                // access throws and the generic message below is used.
                if (errorToken.Type == JTokenType.String)
                {
                    // little complained from webclient
                    errorMsg = (string)errorToken;
                }
                else if (errorToken.GetType() == typeof(JArray))
                {
                    // something regarding the shipping, can use indexes 0 and 1 at this point
                    errorMsg = (string)((JArray)errorToken)[0]["errorCode"] + " // " + (string)((JArray)errorToken)[0]["obj"] + " // " + (string)((JArray)errorToken)[0]["errorMessage"] + " // " + (string)((JArray)errorToken)[0]["errorType"];
                }
                else
                {
                    // something regarding the shipping, assuming obj 0 is embedded in errorToken
                    errorMsg = (string)errorToken["errorCode"] + " // " + (string)errorToken["obj"] + " // " + (string)errorToken["errorMessage"] + " // " + (string)errorToken["errorType"];
                }
            }
            catch (Exception Ex)
            {
                Log.Warning("Error when parsing dpd error", returnJson);
                errorMsg = "An error occured when requesting dpd, but the error is not understood by the system, please contact Contoso Software";
            }

            // This is the exact text the join above produces for error code 1024 with no obj. That
            // case throws a CourierException at LogLevel.Crticial with the raw error token
            // attached; every other error becomes a DPDApiException.
            if (errorMsg == "1024 //  // No suitable Products/Services found // Application")
            {
                errorMsg = errorMsg + " (DPD, Possibly a postocde error)";
                throw new CourierException(LogLevel.Crticial, errorMsg, new { errorToken });
            }

            throw new DPDApiException(errorMsg);
        }

        public static bool SendPostData(string url, string jsonToPost, List<KeyValuePair<string, string>> headers, out string response)
        {
            return SendPostData(url, jsonToPost, headers, out response, true);
        }

        /// <summary>
        /// Sends the UTF-8 body to URLBase plus the path with each given header set, and returns
        /// true with the decoded reply. Failures are logged and returned as false, not thrown. The
        /// response text is a fixed credentials message for a 401, the exception message for any
        /// other web error, and the source, message and stack trace for any other exception.
        /// </summary>
        public static bool SendPostData(string url, string jsonToPost, List<KeyValuePair<string, string>> headers, out string response, bool isPost)
        {
            try
            {
                using (var wc = new WebClient())
                {
                    wc.Encoding = System.Text.Encoding.UTF8;

                    foreach (var keyValue in headers)
                    {
                        wc.Headers[keyValue.Key] = keyValue.Value;
                    }

                    // WebClient throws WebException for non-success HTTP statuses, so a reply
                    // reaching the next line came back with a success status.
                    byte[] result = wc.UploadData(URLBase + url, isPost ? "POST" : "PUT", System.Text.Encoding.UTF8.GetBytes(jsonToPost));
                    response = Encoding.UTF8.GetString(result);
                    return true;
                }
            }
            catch (WebException ex)
            {
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    response = "Username / Password not acceptable, please contact Contoso Software";
                }
                else
                {
                    response = ex.Message;
                }

                Log.Exception(ex, "Web exception when calling dpd");
                return false;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "Systen Exception when calling dpd");
                response = "Source : " + ex.Source + "\n\nMessage : " + ex.Message + "\n\nStack : " + ex.StackTrace;
                return false;
            }
        }

        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }


        /// <summary>
        /// Turns a shipment reply into an APIResponse. Any exception from parsing or the error
        /// check is logged, and the result then has IsSuccess false with the raw reply as
        /// ErrorDescription.
        /// </summary>
        public static APIResponse GetAPIResponse(string response)
        {

            APIResponse apiResponse = new APIResponse();
            JObject parsedObject = null;

            apiResponse.IsSuccess = true;
            try
            {
                parsedObject = GetJObjectButCheckErrors(response);
            }
            catch (Exception Ex)
            {
                Log.Exception(Ex);
                apiResponse.IsSuccess = false;
            }

            if (apiResponse.IsSuccess)
            {
                apiResponse.ParcelRef = "";

                // Ref takes the first parcel number of the first consignment and stays null when
                // there is no consignment detail. ParcelRef takes the shipment id and stays empty
                // when the reply has none.
                if(parsedObject["data"]["consignmentDetail"] != null && parsedObject["data"]["consignmentDetail"].Any())
                {
                    apiResponse.Ref = parsedObject["data"]["consignmentDetail"][0]["parcelNumbers"][0].ToString();
                }
                if (parsedObject["data"]["shipmentId"] != null)
                {
                    apiResponse.ParcelRef = parsedObject["data"]["shipmentId"].ToString();
                }

            }
            else
            {
                apiResponse.ErrorDescription = response;
            }

            return apiResponse;
        }

    }
}
