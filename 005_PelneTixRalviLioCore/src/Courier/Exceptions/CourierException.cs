/*
 * General-purpose courier exception whose overloads set any mix of message, inner exception,
 * ExtraData payload and log level; overloads without a level keep the base default of Error.
 */
using PelneTix.RalviLio.Core.Enums;
using System;

namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    public class CourierException : BaseCourierException
    {
        public CourierException() { }
        public CourierException(string message) : base(message) { }
        public CourierException(string message, object data) : base(message) 
        {
            ExtraData = data;
        }
        public CourierException(string message, Exception inner, object data = null) : base(message, inner) 
        {
            ExtraData = data;
        }
        /// <summary>
        /// Called with just a level and a message, C# picks this overload over the next one, whose
        /// optional data parameter would otherwise fill the gap; both leave ExtraData null.
        /// </summary>
        public CourierException(LogLevel level, string message) : base(message) 
        {
            Level = level;
        }
        public CourierException(LogLevel level, string message, object data = null) : base(message) 
        {
            Level = level;
            ExtraData = data;
        }
        public CourierException(LogLevel level, string message, Exception inner, object data = null) : base(message, inner) 
        {
            Level = level;
            ExtraData = data;
        }
    }
}
