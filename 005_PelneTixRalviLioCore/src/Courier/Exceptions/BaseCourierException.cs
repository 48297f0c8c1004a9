/*
 * Abstract root for the courier exceptions; it carries an untyped ExtraData payload and a log
 * Level that starts at Error and can be changed after construction.
 */
using PelneTix.RalviLio.Core.Enums;
using System;

namespace PelneTix.RalviLio.Core.Courier.Exceptions
{
    public abstract class BaseCourierException : Exception
    {
        public object ExtraData { get; set; }
        public LogLevel Level { get; set; } = LogLevel.Error;
        public BaseCourierException() { }
        public BaseCourierException(string message) : base(message) { }
        public BaseCourierException(string message, Exception inner) : base(message, inner) { }
    }
}
