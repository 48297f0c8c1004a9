/*
 * Exception that carries two texts: the base message with its inner cause, plus a separate
 * settable UserMessage string kept alongside them.
 */
using System;

namespace IApi.Exceptions
{
    public class UserMessageException : Exception
    {
        public UserMessageException(
            string message,
            Exception innerException,
            string userMessage
        )
            : base(message, innerException)
        {
            UserMessage = userMessage;   
        }

        public string UserMessage { get; set; }
    }
}
