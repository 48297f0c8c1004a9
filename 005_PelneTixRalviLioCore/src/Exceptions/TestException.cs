/*
 * An exception carrying only a message.
 */
using System;

namespace PelneTix.RalviLio.Core.Exceptions
{
    public class TestException : Exception
    {
        public TestException(string message) : base(message)
        {
        }
    }
}
