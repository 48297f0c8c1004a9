using System;

namespace RalviLio.PostageOrderingApiClient.Client
{
    /// <summary>
    /// Makes the exception for a response of the named method, or null when there is none.
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, IApiResponse response);
}
