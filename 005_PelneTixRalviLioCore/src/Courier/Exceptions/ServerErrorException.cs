/*
 * Courier exception that Client throws when the service answers 500 or 503; it adds nothing to the
 * base class.
 */
using System;

namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    public class ServerErrorException : BaseCourierException
    {
        public ServerErrorException() { }
        public ServerErrorException(string message) : base(message) { }
        public ServerErrorException(string message, Exception inner) : base(message, inner) { }
    }
}
