/*
 * Courier exception for rejected credentials; Client throws it for missing settings or an HTTP
 * 401, and GetData retries once after a 401.
 */
using System;

namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    public class NotAuthorisedException : BaseCourierException
    {
        public NotAuthorisedException() { }
        public NotAuthorisedException(string message) : base(message) { }
        public NotAuthorisedException(string message, Exception inner) : base(message, inner) { }
    }
}
