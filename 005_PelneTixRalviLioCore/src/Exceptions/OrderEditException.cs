/*
 * Reports a failed order edit with a detail string and optional extra data beside the message and
 * inner exception; the shorter constructor leaves ExtraData null.
 */
using System;

namespace PelneTix.RalviLio.Core.Exceptions
{
    public class OrderEditException : Exception
    {
        public string Detail { get; set; }
        public object ExtraData { get; set; }

        public OrderEditException(string message, string detail, Exception innerException) : this(message, detail, innerException, null)
        {

        }

        public OrderEditException(string message, string detail,  Exception innerException, object extraData) : base(message, innerException)
        {
            ExtraData = extraData;
            Detail = detail;
        }
    }
}
