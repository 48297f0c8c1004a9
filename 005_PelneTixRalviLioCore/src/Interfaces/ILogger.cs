using PelneTix.RalviLio.Core.Enums;
using System;

namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// A log sink used by the Log facade.
    /// </summary>
    public interface ILogger : IDisposable
    {
        /// <summary>
        /// Records an exception, with optional data, level and a message shown in place of its own.
        /// </summary>
        void Exception(Exception e, object data = null, LogLevel? level = null, string customMessage = "");

        /// <summary>
        /// Records a message with optional data and level.
        /// </summary>
        void Message(string message, object data = null, LogLevel? level = null);
    }
}
