// Stands in for the OpenNLP (SharpNLP) package, which no registry serves: only the English sentence
// detector the core calls. It splits at sentence ends (".", "!" or "?" before whitespace) instead of
// using the trained model, whose file it does not read.
using System.Text.RegularExpressions;

namespace OpenNLP.Tools.SentenceDetect
{
    /// <summary>
    /// Splits English text into sentences.
    /// </summary>
    public class EnglishMaximumEntropySentenceDetector
    {
        private static readonly Regex SentenceEnd = new Regex(@"(?<=[\.!\?])\s+");

        /// <summary>
        /// The model path is kept only for the caller's sake.
        /// </summary>
        public EnglishMaximumEntropySentenceDetector(string modelPath)
        {
        }

        /// <summary>
        /// The sentences of the input, without the whitespace between them.
        /// </summary>
        public string[] SentenceDetect(string input)
        {
            return SentenceEnd.Split(input);
        }
    }
}
