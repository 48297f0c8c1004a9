/*
 * A WebClient that puts one timeout on every request and retries failed responses. GetWebRequest
 * copies Timeout onto each new request, and GetWebResponse calls it again to rebuild GET requests
 * between attempts, so a retried download keeps the same limits. Failures other than 404, 409 and
 * 401 are logged and retried after a 250 ms pause until RetryLimit attempts are used. The last
 * exception caught is then thrown to the WebClient call that started the request.
 */
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Net;
using System.Net.Cache;
using System.Threading;

namespace MelroRex
{
    public sealed class ApiClient : WebClient
    {
        public TimeSpan Timeout { get; set; }
        public int RetryLimit { get; set; }


        public ApiClient() { }

        /// <summary>
        /// Turns off HTTP caching, so each attempt goes to the server rather than being answered
        /// from a local cache.
        /// </summary>
        public ApiClient (TimeSpan timeout, int retryLimit = 3)
        {
            Timeout = timeout;
            RetryLimit = retryLimit;
            CachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var w = base.GetWebRequest(uri);
            if (w == null)
                return null;
            // One value covers both the wait for a response and each read or write of the stream;
            // for the five minutes set by GetWebClient this is 300000 ms.
            int milliseconds = (int)Timeout.TotalMilliseconds;
            w.Timeout = milliseconds;
            if (w is HttpWebRequest request)
            {
                request.ReadWriteTimeout = milliseconds;
            }

            return w;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            WebResponse webResponse = null;

            Exception ex = new Exception();
            int attempts = 0;

            // With the RetryLimit of 3 from GetWebClient: a timeout on the first try carries no
            // response, so it falls through to the retry log and waits 250 ms, and a success on
            // the second try breaks out with attempts at 2; the pause also follows the last failed
            // try.
            for (int i = 0; i < RetryLimit; i++)
            {
                attempts++;

                // A sent request cannot be sent again, so a retried download gets a new one; an
                // upload's body went into the first request and is not resent.
                if (i > 0 && request.Method == "GET")
                {
                    request = GetWebRequest(request.RequestUri);
                }

                try
                {
                    webResponse = base.GetWebResponse(request);

                    break;
                }
                catch (WebException webException)
                {
                    // 404, 409 and 401 are treated as permanent, so retrying them would only delay
                    // the same failure; the web exception is thrown for the caller to read its status.
                    ex = webException;

                    if ((webException.Response as HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        Log.Warning(webException, $"{request.RequestUri} not found. NOT retrying.");

                        break;
                    }

                    if ((webException.Response as HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.Conflict)
                    {
                        Log.Warning(webException, $"{request.RequestUri} is in use. NOT retrying.");

                        break;
                    }

                    if ((webException.Response as HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        Log.Fatal(webException, $"{request.RequestUri} not authorised (please check your credentials). NOT retrying.");

                        break;
                    }

                    Log.Info(webException, $"Retrieval of {request.RequestUri} failed. Retrying.");
                }
                catch (Exception exception)
                {
                    Log.Info(exception, $"Retrieval of {request.RequestUri} failed. Retrying.");

                    ex = exception;
                }

                // Short wait before retry
                Thread.Sleep(250);
            }

            // A response is missing here only after a break on 404, 409 or 401, or after every
            // attempt failed; ex then holds the last exception caught.
            if (webResponse == null)
            {
                Log.Warning(ex, $"Retrieval of {request.RequestUri} failed after {attempts} attempts.");

                throw ex;
            }

            return webResponse;
        }
    }
}
