/*
 * String helpers for parsing, formatting and cleaning text such as numbers, ranges, sentences,
 * card and phone numbers, postcodes, names, CSV fields and gender. Most turn null or blank input
 * into null, an empty string or a fallback. The sentence helpers come in two versions, one using
 * an OpenNLP model and one using a regex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using PelneTix.RalviLio.Core.Enums;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
	public static class String
	{

		/// <summary>
		/// Throws on non-numeric text; with allowZero false, zero and negatives give null, so "0"
		/// gives null and "5" gives 5.
		/// </summary>
		public static int? AsNullInt(this string value, bool allowZero = true)
		{
			if (string.IsNullOrEmpty(value))
				return null;

			var id = Convert.ToInt32(value);
			if (!allowZero && id <= 0)
				return null;

			return id;
		}

		public static string[] GetWords(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Splits on spaces only, so tabs and newlines stay inside words.
                return value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return new string[0];
        }

        public static string FirstSentence(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            return GetSentences(value)[0];
        }

        public static string RemainingSentences(this string value)
        {
            // Null stays null here, whereas FirstSentence returns an empty string.
            if (string.IsNullOrEmpty(value))
                return value;

            return string.Join(" ", GetSentences(value).Skip(1));
        }

        private static string[] GetSentences(string value)
        {
            // Needs a current HTTP context to map the model path, and loads the model again on
            // every call.
            string modelPath = HttpContext.Current.Server.MapPath("~/assets/opennlp/EnglishSD.nbin");
            OpenNLP.Tools.SentenceDetect.EnglishMaximumEntropySentenceDetector sentenceDetector = new OpenNLP.Tools.SentenceDetect.EnglishMaximumEntropySentenceDetector(modelPath);
            return sentenceDetector.SentenceDetect(value);
        }

        /// <summary>
        /// Splits at whitespace that follows ., ! or ?, keeping the mark with its sentence, so "Hi.
        /// Bye!" gives "Hi." and "Bye!".
        /// </summary>
        static Regex _sentenceRegex = new Regex(@"(?<=[\.!\?])\s+", RegexOptions.Compiled);

        public static string FirstSentenceSimple(this string value)
        {
            return GetSentencesSimple(value)[0];
        }

        public static string RemainingSentencesSimple(this string value)
        {
            return string.Join(" ", GetSentencesSimple(value).Skip(1));
        }

        private static string[] GetSentencesSimple(string value)
        {
            // Blank input gives one empty string so callers can always index [0].
            return  string.IsNullOrWhiteSpace(value) ? new[] { "" } : _sentenceRegex.Split(value);
        }

		public static string MaskedCardNumber(this string value)
		{
			// Always twelve asterisks followed by the last four characters, whatever the input
			// length.
			return value.Length >= 4 ? "************" + value.Substring(value.Length - 4, 4) : "";
		}

		public static string RemoveLineBreaks(this string value)
		{
			if (string.IsNullOrEmpty(value))
				return "";

			return value.Replace("\r", "").Replace("\n", "");
		}

		public static string NewLinesToBR(this string value)
		{
			if (string.IsNullOrWhiteSpace(value))
				return "";

			return value.Replace("\r\n", "<br />").Replace("\n", "<br />");
		}

		public static string FirstCharToUpper(this string input)
		{
			switch (input)
			{
				case null: return null;
				case "": return input;
				default: return input.First().ToString().ToUpper() + input.Substring(1);
			}
		}

		public static string Normalise(this string input)
		{
			// Removes non-word characters and whitespace, then lower-cases, so "Boy's Top" gives
			// "boystop".
			return string.IsNullOrWhiteSpace(input) ? "" : Regex.Replace(input, @"[\W\s]+", "").ToLower();
		}
		public static string SanitisePhoneNumber(this string input)
		{
			if (string.IsNullOrWhiteSpace(input))
				return "";

			input = input.Trim();
			// Order matters: keep only digits, whitespace and plus signs, collapse whitespace,
			// then drop any plus not at the start, so "+44 (0)1234 5678" gives "+44 01234 5678".
			input = Regex.Replace(input, @"[^\d\s\+]+", "");
			input = Regex.Replace(input, @"\s+", " ");
			input = Regex.Replace(input, @"(?<!^)\+", "");

			return input;
		}

        public static bool IsValidEmailAddress(this string original)
        {
            if (string.IsNullOrEmpty(original))
            {
                return false;
            }
            try
            {
                Match match = Regex.Match(original, @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
                // The pattern is unanchored, so the index and length checks make it cover the
                // whole string.
                return match.Success && match.Index == 0 && match.Length == original.Length;
            }
            catch (Exception e)
            {
                return false;
            }
        }

		public static string EscapeForCSV(this string str)
		{
			// Quotes only fields containing a comma, quote or line break, doubling inner quotes,
			// so a"b becomes "a""b".
			var needsQuote = str.Contains(",") || str.Contains("\"") || str.Contains("\r") || str.Contains("\n");

			if (needsQuote)
			{
				var b = new StringBuilder();
				b.Append("\"");

				foreach (var c in str)
				{
					b.Append(c);
					if (c == '"')
					{
						b.Append("\"");
					}
				}

				b.Append("\"");

				return b.ToString();
			}

			return str;
		}

		public static string EscapeForDoubleQuotes(this string str)
		{
			// Blank input, including null, comes back unchanged; other text gets JavaScript string
			// escaping without surrounding quotes.
			return string.IsNullOrWhiteSpace(str) ? str : HttpUtility.JavaScriptStringEncode(str);
		}

		public static string FindStreetNumber(this string str, string fallback = null)
		{
			if (string.IsNullOrWhiteSpace(str))
				return fallback;

			str = str.Trim();
			// Takes a leading number with an optional letter, or a hyphenated pair of them, so
			// "12a-14 High St" gives "12a-14" and "7 Main Rd" gives "7".
			Match match = Regex.Match(str, @"^\d+\w?\s*-\s*\d+\w?\s*|^\d+\w?\s*");
			if (match == null || string.IsNullOrEmpty(match.Value))
			{
				// The second pattern also catches digit-and-hyphen runs such as "-12"; with no
				// match, fallback is returned.
				match = Regex.Match(str, @"^\d+\s*-\s*\d+|^[\d-]+");
			}

			return (match != null && !string.IsNullOrEmpty(match.Value)) ? match.Value.Trim() : fallback;

		}

		public static string CollapseWhitespace(this string str)
		{
			// Trims spaces, commas, full stops, tabs and hyphens at both ends, so " - 1 High St, "
			// gives "1 High St".
			return string.IsNullOrWhiteSpace(str) ? str : Regex.Replace(str, @"\s+", " ").Trim(new char[] { ' ', ',', '.', '\t', '-' });
		}

        public static Gender ToGender(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return Gender.Neuter;

            // Normalising lets "Boy's" or "BOYS" count as Boy; text starting with neither boy nor
            // girl is Neuter.
            var normalized = str.Normalise();

			if (normalized.StartsWith("boy"))
				return Gender.Boy;
			if (normalized.StartsWith("girl"))
				return Gender.Girl;

			return Gender.Neuter;
		}

		public static bool ToBoolean(this string str)
		{
			// Case and outer whitespace are ignored; null and any unlisted text give false.
			switch (str?.Trim().ToLower())
			{
				case "1":
				case "true":
				case "yes":
				case "on":
					return true;
			}
			return false;
		}


        public static string CreditCardNumberFormat(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            // Each run of sixteen word characters is spaced in fours, so "1234567812345678" gives
            // "1234 5678 1234 5678".
            return (Regex.Replace((str.Replace(" ", "")), @"(\w{4})(\w{4})(\w{4})(\w{4})", "$1 $2 $3 $4"));
        }

        public static string NormalizePostcode(this string postcode)
        {
            if (string.IsNullOrEmpty(postcode))
                return "";

            // remove leading and trailing spaces
            postcode = postcode.Trim();

            // remove space
            postcode = postcode.Replace(" ", "");

            // uppercase postcode
            postcode = postcode.ToUpper();

            // insert a space at an appropriate position
            switch(postcode.Length)
            {
                // The space goes before the last three characters, so "ab12cd" becomes "AB1 2CD";
                // other lengths stay unspaced.
                case 5:
                    postcode = postcode.Insert(2, " ");
                    break;
                case 6:
                    postcode = postcode.Insert(3, " ");
                    break;
                case 7:
                    postcode = postcode.Insert(4, " ");
                    break;
            }           

            return postcode;
        }

		public static (int, int)? ParseRange(this string input, int minValue = 1)
		{
			if (string.IsNullOrWhiteSpace(input))
				return null;

			// Strips non-digits from each piece, raises values below minValue, and returns the
			// smallest and largest, so "3-5 yrs" gives (3, 5) and "0" gives (1, 1); pieces too big
			// for an int are skipped.
			var values = input.Split(new char[] { '-', ',', ' '})
			.Select(x => Regex.Replace(x, @"[^0-9]", ""))
			.Where(x => !string.IsNullOrEmpty(x) && Int32.TryParse(x, out var _))
			.Select(x => Math.Max(minValue, Int32.Parse(x)))
			.OrderBy(x => x)
			.ToList();

			return (values.Count <= 0) ? ((int, int)?) null : ((values.Min(), values.Max()));
		}

		public static string ToRangeString(this (int, int) range)
		{
			// Equal ends print once, so (3, 3) gives "3".
			return (range.Item1 == range.Item2) ? range.Item1.ToString() : $"{range.Item1}-{range.Item2}";
		}


		public static (string first, string last) ParseFirstAndLastName(this string fullName)
		{
			string firstName = "";
			string lastName = "";

			if (!string.IsNullOrWhiteSpace(fullName))
			{
				// The last word becomes the last name and the rest the first name, so "One Two
				// Three" gives ("One Two", "Three"); a single word leaves the last name empty.
				var names = new List<string>(Regex.Replace(fullName.Trim(), @"\s+", " ").Split(' '));
				firstName = string.Join(" ", names.GetRange(0, (names.Count == 1) ? 1 : names.Count - 1).ToArray());
				lastName = (names.Count > 1) ? names.Last() : "";
			}

			return (firstName, lastName);
		}


	}
}
