// Stands in for the Sentry.AspNet package, which no registry serves: only AddAspNet, which the
// core's SentryLogger calls. It adds the current web request (when there is one) to each event,
// with its body when the body is within the size given.
using System.IO;
using System.Web;
using Sentry.Extensibility;

namespace Sentry.AspNet
{
    /// <summary>
    /// ASP.NET additions to the Sentry options.
    /// </summary>
    public static class SentryAspNetOptionsExtensions
    {
        /// <summary>
        /// Adds the request of HttpContext.Current to events, with bodies up to the size given.
        /// </summary>
        public static void AddAspNet(this SentryOptions options, RequestSize maxRequestBodySize = RequestSize.None)
        {
            options.AddEventProcessor(new RequestEventProcessor { MaxBodyLength = BodyLimits[(int)maxRequestBodySize] });
        }

        /// <summary>
        /// Body lengths for None, Small, Medium and Always.
        /// </summary>
        private static readonly long[] BodyLimits = { 0, 1000, 10000, long.MaxValue };

        private class RequestEventProcessor : ISentryEventProcessor
        {
            public long MaxBodyLength;

            public SentryEvent Process(SentryEvent @event)
            {
                var request = HttpContext.Current?.Request;
                if (request != null)
                {
                    @event.Request.Method = request.HttpMethod;
                    @event.Request.Url = request.Url.GetLeftPart(System.UriPartial.Path);
                    @event.Request.QueryString = request.Url.Query;
                    if (request.ContentLength > 0 && request.ContentLength <= MaxBodyLength)
                    {
                        request.InputStream.Position = 0;
                        @event.Request.Data = new StreamReader(request.InputStream).ReadToEnd();
                    }
                }
                return @event;
            }
        }
    }
}
