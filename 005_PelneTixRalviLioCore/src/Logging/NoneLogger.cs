/*
 * Implements ILogger with empty bodies, so every call, Dispose included, does nothing and callers
 * can log without checks.
 */
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Interfaces;
using System;

namespace PelneTix.RalviLio.Core.Logging
{
	/// <summary>
	/// Doesn't log anything.
	/// </summary>
	public class NoneLogger : ILogger
	{
		public void Exception(Exception e, object data = null, LogLevel? level = null, string customMessage = "") { }

		public void Message(string message, object data = null, LogLevel? level = null) { }

		public void Dispose() { }
	}
}
