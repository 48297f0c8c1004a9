/*
 * Hashes text with SHA-256 and returns the digest as lowercase hexadecimal. Sha256Hash creates and
 * disposes its own SHA256 instance and passes the work to HashString.
 */
using System.Security.Cryptography;
using System.Text;

namespace PelneTix.RalviLio.Core.ExtensionMethods
{
    public static class Crypto
    {
        public static string HashString(this SHA256 sha256, string input)
        {
            // Empty input returns null here, while Sha256Hash returns "" for it and never calls
            // this method.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));

            var sb = new StringBuilder();

            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, so a 32-byte digest becomes 64
                // characters.
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }

        public static string Sha256Hash(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return "";
            }

            using (SHA256 sha256Hash = SHA256.Create())
            {
                return HashString(sha256Hash, input);
            }
        }
    }
}
