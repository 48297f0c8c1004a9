/*
 * Reads an HTTP response body as a string and deserializes it from JSON with Json.NET; the Try
 * variants turn exceptions into a false result.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class HttpClientExtensions
    {
        public static T Deserialize<T>(this HttpResponseMessage response) {
            // Blocks the caller until the body is read; running the read on the thread pool
            // through Task.Run keeps the wait off the caller's synchronization context.
            var data =  Task.Run(async () => await response.Content.ReadAsStringAsync()).Result;
            var result = JsonConvert.DeserializeObject<T>(data);
            return result;
        }

        public static bool TryDeserialize<T>(this HttpResponseMessage response, out T result) {
            return TryDeserialize(response, out result, out var ex);
        }

        public static bool TryDeserialize<T>(this HttpResponseMessage response, out T result, out Exception ex) {
            try {
                result = Deserialize<T>(response);
                ex = null;
                // A body that deserializes to null, such as the JSON literal null, also returns
                // false with ex left null.
                return result != null;
            } catch(Exception e) {
                result = default(T);
                ex = e;
            }
            return false;
        }
    }
}
