/*
 * Static logging front that sends every message and exception to one lazily chosen ILogger,
 * tagging each call with a LogLevel. The driver is built on first use, from the App container if
 * it supplies one and otherwise from Config.Logger. Only the plain Exception overload filters
 * exceptions through ShouldReport first. Dispose releases the driver only if it was ever created.
 */
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Exceptions;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Logging;
using System;
using System.Linq;
using System.Threading;
using System.Web;

namespace PelneTix.RalviLio.Core.Facades
{
    public static class Log
    {
        /// <summary>
        /// Built once and shared by every method. A logger resolved from App wins, and any
        /// exception while resolving is swallowed so the config-based choice is used instead.
        /// </summary>
        private static readonly Lazy<ILogger> Driver = new Lazy<ILogger>(() =>
        {
            try
            {
                var logger = App.Resolve<ILogger>();

                if (logger != null)
                {
                    return logger;
                }
            }
            catch (Exception)
            {
            }

            // Any value other than "sentry" or "file", including null, selects NoneLogger.
            switch (Config.Logger)
            {
                case "sentry":
                    return new SentryLogger();

                case "file":
                    return new FileLogger();

                default:
                    return new NoneLogger();
            }
        });

        /// <summary>
        /// Exceptions that ShouldReport rejects are dropped here without reaching the driver.
        /// </summary>
        public static void Exception(Exception e, object data = null)
        {
            if (ShouldReport(e))
            {
                Driver.Value.Exception(e, data);
            }
        }

        /// <summary>
        /// Unlike the overload above, this passes the exception on even when ShouldReport would
        /// reject it, as do all the level-named overloads below.
        /// </summary>
        public static void Exception(LogLevel level, Exception e, object data = null) => Driver.Value.Exception(e, data, level);

        public static void Fatal(string message, object data = null) => Driver.Value.Message(message, data, LogLevel.Fatal);

        public static void Fatal(string message, Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Fatal, message);

        public static void Fatal(Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Fatal);

        public static void Error(string message, object data = null) => Driver.Value.Message(message, data, LogLevel.Error);

        public static void Error(string message, Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Error, message);

        public static void Error(Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Error);

        public static void Warning(string message, object data = null) => Driver.Value.Message(message, data, LogLevel.Warning);

        public static void Warning(string message, Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Warning, message);

        public static void Warning(Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Warning);

        public static void Info(string message, object data = null) => Driver.Value.Message(message, data, LogLevel.Info);

        public static void Info(string message, Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Info, message);

        public static void Info(Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Info);

        public static void Debug(string message, object data = null) => Driver.Value.Message(message, data, LogLevel.Debug);

        public static void Debug(string message, Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Debug, message);

        public static void Debug(Exception e, object data = null) => Driver.Value.Exception(e, data, LogLevel.Debug);

        public static void Message(LogLevel level, string message, object data = null) => Driver.Value.Message(message, data, level);

        public static void Message(LogLevel level, string message, Exception e, object data = null) => Driver.Value.Exception(e, data, level, message);

        /// <summary>
        /// Matched against text built in ShouldReport, so each entry must be "0x" followed by
        /// uppercase hex digits.
        /// </summary>
        private static readonly string[] IgnoredErrorCodes = new[]
        {
            "0x80131509", // HTTP POST/GET too long
            "0x80070057", // Bad requests
            "0x80004005", // Potentially dangerous request
        };

        public static bool ShouldReport(Exception ex)
        {
            if (ex is DataValidationException || ex is ThreadAbortException || ex is TestException)
            {
                return false;
            }

            // HResult is formatted as uppercase hex. For example, -2146233079 becomes
            // "0x80131509", which matches the first ignored code.
            if (IgnoredErrorCodes.Contains("0x" + ex.HResult.ToString("X")))
            {
                return false;
            }

            if (ex.Message.StartsWith("Permission denied for user"))
            {
                return false;
            }

            var httpEx = ex as HttpException;

            // An HttpException is reported only for codes up to 400 or from 500 upward, so a 404
            // is dropped while a 500 is reported. Any other exception that got this far is
            // reported.
            return httpEx != null ? httpEx.GetHttpCode() <= 400 || httpEx.GetHttpCode() >= 500 : true;
        }

        public static void Dispose()
        {
            // Checking IsValueCreated first avoids building a logger only to dispose it.
            if (Driver.IsValueCreated)
            {
                Driver.Value?.Dispose();
            }
        }
    }
}
