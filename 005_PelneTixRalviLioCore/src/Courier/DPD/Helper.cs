/*
 * Low-level helpers for the DPD client: sending JSON with POST or PUT and reporting failure as
 * text, Base64 for the login header, grams-to-kilograms text, and checking replies.
 * GetJObjectButCheckErrors is the gate every reply goes through: a reply with a "data" object or
 * array is returned, and anything else becomes a CourierException built from its "error" field.
 */
using Newtonsoft.Json.Linq;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace PelneTix.RalviLio.Core.Courier.DPD
{
    public class Helper
    {
        /// <summary>
        /// The text SendPostData gives in response for a 401 reply.
        /// </summary>
        public const string NotAuthorisedResponse = "Username / Password not acceptable, please contact PelneTix";

        /// <summary>
        /// Sends the body as a POST.
        /// </summary>
        public static bool SendPostData(string url, string jsonToPost, List<KeyValuePair<string, string>> headers, out string response)
        {
            return SendPostData(url, jsonToPost, headers, out response, true);
        }
        /// <summary>
        /// Returns true with the UTF-8 reply body, or false with a text in place of the body; it
        /// does not throw. A 401 gives exactly NotAuthorisedResponse, another WebException gives
        /// its message, and any other exception gives its source, message and stack. isPost false
        /// sends a PUT.
        /// </summary>
        public static bool SendPostData(string url, string jsonToPost, List<KeyValuePair<string, string>> headers, out string response, bool isPost)
        {
            try
            {
                WebClient client = new WebClient();
                client.Encoding = Encoding.UTF8;

                foreach (KeyValuePair<string, string> header in headers)
                {
                    // The indexer replaces any earlier value for the same header name rather than
                    // adding a second one.
                    client.Headers[header.Key] = header.Value;
                }

                byte[] returnData = client.UploadData(url, isPost ? "POST" : "PUT", Encoding.UTF8.GetBytes(jsonToPost));
                response = Encoding.UTF8.GetString(returnData);
                return true;
            }
            catch (WebException exception)
            {
                if ((exception.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
                    response = NotAuthorisedResponse;
                else
                    response = exception.Message;
                Log.Exception(exception, "Web exception when calling dpd");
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
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Parses the reply and returns it only when "data" is an object or array. Any other reply
        /// is always thrown as CourierException, and text that is not JSON makes JObject.Parse
        /// throw.
        /// </summary>
        public static JObject GetJObjectButCheckErrors(string returnJson)
        {
            var data = JObject.Parse(returnJson);

            var errorsToken = data["error"];

            var hasData = false;
            try
            {
                // Casting a JObject or JArray to string throws, and that throw is how a data
                // object is detected. A missing, null, string or number "data" converts without
                // error, leaves hasData false and falls through to the error path.
                var dataAsString = (string)(data.ContainsKey("data") ? data["data"] : null);
            }
            catch (Exception)
            {
                hasData = true;
            }

            if (hasData)
            {
                return data;
            }


            var errors = "";
            try
            {
                // A JArray uses only its first error.
                if (errorsToken.Type == JTokenType.String)
                {
                    errors = (string)errorsToken;
                }
                else if (errorsToken.GetType() == typeof(JArray))
                {
                    errors = (string)((JArray)errorsToken).First()["errorCode"] + " // " + (string)((JArray)errorsToken).First()["obj"] + " // " + (string)((JArray)errorsToken).First()["errorMessage"] + " // " + (string)((JArray)errorsToken).First()["errorType"];
                }
                else
                {
                    errors = (string)errorsToken["errorCode"] + " // " + (string)errorsToken["obj"] + " // " + (string)errorsToken["errorMessage"] + " // " + (string)errorsToken["errorType"];
                }
            }
            catch (Exception)
            {
                Log.Warning("Error when parsing dpd error", returnJson);
                errors = "An error occured when requesting dpd, but the error is not understood by the system, please contact PelneTix";
            }


            // This matches an error with code 1024, a null obj, that message and type Application.
            // It is raised at LogLevel.Info with the raw error token attached, not at the default
            // level.
            if (errors == "1024 //  // No suitable Products/Services found // Application")
            {
                errors += " (DPD, Possibly a postocde error)";
                throw new CourierException(LogLevel.Info, errors, new { errorsToken });
            }
            throw new CourierException(errors);
        }

        /// <summary>
        /// Converts grams to kilograms, rounded to 5 places: 1500 gives "1.5", in any culture.
        /// </summary>
        public static string GetStringForWeightInKG(decimal weight)
        {
            return (Math.Round(System.Convert.ToDecimal(weight) / 1000, 5)).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
