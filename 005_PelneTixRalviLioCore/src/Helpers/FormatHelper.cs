using PelneTix.RalviLio.Core.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace PelneTix.RalviLio.Core.Helpers
{
	/// <summary>
	/// A collection of functions for cleaning data values and strings
	/// </summary>
	public static class FormatHelper
	{
		#region Constants

		public const string ALPHA_LOWER = "abcdefghijklmnopqrstuvwxyz";
		public const string ALPHA_UPPER = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		public const string ALPHANUMERIC_UPPER = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

		#endregion

		/// <summary>
		/// Combines age and gender into sales format, i.e. male16,female24
		/// </summary>
		public static string AgeGenderKey(int? age, Gender? gender)
		{
			// A null age leaves only the gender part.
			return gender.ToSalesIdentifier() + (age.HasValue ? age.ToString() : "");
		}

		/// <summary>
		/// Given a string value that should be a UK phone number, try and standardise the format and return it,
		/// if not possible, return null
		/// </summary>
		public static string TryParseMobileNumber(string phoneNumber)
		{
			if (string.IsNullOrEmpty(phoneNumber))
			{
				return null;
			}
			else
			{
				// Strip out some characters first
				phoneNumber = Regex.Replace(phoneNumber, @"[^\d]", "");

				// Accepts a leading 44 or 0 followed by exactly ten digits. The prefix is then
				// replaced by 44.
				var match = Regex.Match(phoneNumber, @"^(44|0)(\d{10})$");

				if (match.Success)
				{
					return Regex.Replace(phoneNumber, @"^(44|0)(\d{10})$", "44$2");
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Checks if the provided value is a valid UK Postcode or not.
		/// </summary>
		public static bool IsValidUKPostcode(string postcode)
		{
			if (string.IsNullOrWhiteSpace(postcode))
			{
				return false;
			}
			else
			{
				// Checks the shape only, case-insensitively, with optional whitespace before the
				// last three characters. "SW1A 1AA" and "sw1a1aa" both match.
				return Regex.IsMatch(postcode.Trim(), @"^[a-z]{1,2}\d[a-z\d]?\s*\d[a-z]{2}$", RegexOptions.IgnoreCase);
			}
		}

		/// <summary>
		/// Remove any content that is not AMP complient
		/// </summary>
		public static string SanitizeForAMPHTML(string html)
		{
			// The lazy group stops before an optional "/>", so a self-closing img keeps its
			// attributes but not the slash.
			string result = Regex.Replace(html, "<img(.*?)\\/?>", "<amp-img layout=\"responsive\"$1></amp-img>");
			// Only a border attribute with whitespace on both sides is removed.
			return Regex.Replace(result, "\\s+?border=\"[0-9]*\"\\s+?", " ");
		}

		/// <summary>
		/// Generates a random string of the given length
		/// </summary>
		public static string GenerateRandomString(int length, string chars = null)
		{
			if (string.IsNullOrEmpty(chars))
			{
				chars = ALPHANUMERIC_UPPER;
			}

			using (var random = RandomNumberGenerator.Create())
			{
				var result = new char[length];
				var buffer = new byte[4];
				for (int i = 0; i < length; i++)
				{
					random.GetBytes(buffer);
					// Each character draws a fresh 4-byte value modulo the alphabet length, 36 for
					// the default set. A length of 0 returns an empty string.
					result[i] = chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)];
				}
				return new string(result);
			}
		}

		/// <summary>
		/// Renders a template page with the replacements
		/// </summary>
		public static string RenderTemplate(string template, params (string key, string value)[] replacements)
		{
			foreach (var pair in replacements)
			{
				// \s+? needs at least one space inside the braces, so "{{ name }}" is replaced but
				// "{{name}}" is not.
				var r = new Regex("\\{\\{\\s+?" + pair.key + "\\s+?\\}\\}",
				RegexOptions.IgnoreCase);

				template = r.Replace(template, pair.value);
			}

			return template;
		}

		/// <summary>
		/// Renders a template page with the replacements
		/// </summary>
		public static string RenderTemplate(string template, Dictionary<string, object> replacements)
		{
			foreach (var pair in replacements)
			{
				var r = new Regex("\\{\\{\\s+?" + pair.Key + "\\s+?\\}\\}", RegexOptions.IgnoreCase);

				// A null value throws NullReferenceException here.
				template = r.Replace(template, pair.Value.ToString());
			}

			return template;
		}

		/// <summary>
		/// Helper method to encode URL safe base64 https://tools.ietf.org/html/rfc4648#section-5
		/// </summary>
		public static string Base64UrlEncode(byte[] input)
		{
			string output = Convert.ToBase64String(input);
			output = output.Replace('+', '-')
				.Replace('/', '_')
				.TrimEnd('=');
			return output;
		}

		/// <summary>
		/// Helper method to encode URL safe base64 https://tools.ietf.org/html/rfc4648#section-5
		/// </summary>
		public static byte[] Base64UrlDecode(string input)
		{
			// Restores the padding Base64UrlEncode trimmed. A length of 1 mod 4 cannot come from
			// encoding, so it throws.
			int numPaddingCharsToAdd = GetNumBase64PaddingCharsToAddForDecode(input.Length);
			input = input.Replace('-', '+')
				.Replace('_', '/')
				+new string('=', numPaddingCharsToAdd);

			return Convert.FromBase64String(input);
		}

		/// <summary>
		/// Helper method for Base64UrlDecode
		/// </summary>
		/// <param name="inputLength"></param>
		/// <returns></returns>
		/// <exception cref="System.FormatException"></exception>
		private static int GetNumBase64PaddingCharsToAddForDecode(int inputLength)
		{
			// Example: "-_8" has length 3, so one "=" is added.
			switch (inputLength % 4)
			{
				case 0:
					return 0;
				case 2:
					return 2;
				case 3:
					return 1;
				default:
					throw new System.FormatException("The input string is not the correct length");
			}
		}

		/// <summary>
		/// Normalises an email address that has been encoded in a URL with the CGI spoofing blocker (in CommonHelper.js)
		/// </summary>
		public static string NormaliseUrlDecodedEmail(string emailAddress)
		{
			// The + char will be encoded as a space in URLS
			return emailAddress.Replace(" ", "+");
		}

		/// <summary>
		/// Hours take precedence over minutes. (2, 0) gives "2 hours", (1, 30) gives " hour" with
		/// no number, and (0, 1) gives "1 minute".
		/// </summary>
		public static string GetDurationDescription(int hours, int minutes)
		{
			if (hours > 0)
			{
				return (hours > 1 ? hours.ToString() : "") + " hour" + (hours > 1 ? "s" : "");
			}
			else
			{
				return minutes.ToString() + " minute" + (minutes != 1 ? "s" : "");
			}
		}
	}
}
