/*
 * Appends log entries as text to a file named by date, and swallows any failure so logging never
 * reaches the caller. Exception flattens an exception and its inner chain into one text for
 * Message, which writes a timestamped line plus a JSON line of the data when data is given. The
 * path is resolved once per instance, so the file name keeps the date of the first write.
 */
using Newtonsoft.Json;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Web;

namespace PelneTix.RalviLio.Core.Logging
{
	public class FileLogger : ILogger
	{
		public void Exception(Exception e, object data = null, LogLevel? level = null, string customMessage = "")
		{
			// With a custom message the text is custom message, exception message and stack trace
			// on separate lines; otherwise the custom part is dropped.
			var message = String.IsNullOrEmpty(customMessage) ? e.Message + "\r\n" + e.StackTrace : (customMessage + "\r\n" + e.Message + "\r\n" + e.StackTrace);
			var innerException = e.InnerException;
			if (innerException != null) message += "\r\n";
			// Walks the chain to its end, adding each nested exception's message and stack trace.
			while (innerException != null)
			{
				message += "\r\nInnerException: " + innerException.Message + "\r\n" + innerException.StackTrace + "\r\n";
				innerException = innerException.InnerException;
			}

			Message(message, data, level ?? LogLevel.Information);
		}

		public void Message(string message, object data = null, LogLevel? level = null)
		{
			try
			{
				var logPath = GetLogPath();

				if (!String.IsNullOrEmpty(logPath))
				{
					var messages = new List<string>();
					// A null level prints as an empty field between the separators.
					messages.Add(DateTime.Now.ToString("G", DateTimeFormatInfo.InvariantInfo) + " : " + level.ToString() + " : " + message);

					if (data != null)
					{
						messages.Add(JsonConvert.SerializeObject(data));
					}

					File.AppendAllLines(logPath, messages);
				}
			}
			catch (Exception) // ignore failures so that logging never breaks the caller
			{
			}
		}

		/// <summary>
		/// The sentinel notset means not yet resolved; null means resolving failed and nothing is
		/// written.
		/// </summary>
		private string _logPath = "notset";
		private string GetLogPath()
		{
			if (_logPath == "notset")
			{
				// Cleared first, so if the folder can't be found or created, or resolving throws,
				// later calls return null without retrying.
				_logPath = null;

				var localLogFolder = Config.LogsDirectory;

				// If no logs path is configured, use the default
				if (string.IsNullOrEmpty(localLogFolder))
				{
					localLogFolder = HttpContext.Current.Server.MapPath("/App_Data/Logs");
				}

				// make sure we can create the log directory
				if (!Directory.Exists(localLogFolder))
				{
					try
					{
						Directory.CreateDirectory(localLogFolder);
					}
					catch (Exception)
					{
					}
				}

				// check that the log directory exists
				if (Directory.Exists(localLogFolder))
				{
					// file format: year-month-day.log
					DateTime now = DateTime.Now;
					string fileName = now.Year.ToString() + "-" + now.ToString("MM") + "-" + now.ToString("dd") + ".log";
					_logPath = Path.Combine(localLogFolder, fileName);
				}
			}
			return _logPath;
		}

		public void Dispose() { }
	}
}
