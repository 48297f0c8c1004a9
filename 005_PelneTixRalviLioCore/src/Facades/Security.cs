using PelneTix.RalviLio.Core.Helpers;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;

namespace PelneTix.RalviLio.Core.Facades
{
    /// <summary>
    /// Security methods.
    /// </summary>
    public static class Security
    {
        /// <summary>
        /// Encrypts a value.
        /// </summary>
        /// <param name="value">The value to encrypt.</param>
        /// <returns>Returns the encrypted string.</returns>
        public static string Encrypt(object value)
        {
            // The purpose string ties the data to this use: output protected under another purpose
            // will not unprotect here.
            try
            {
                byte[] protectedValue = MachineKey.Protect
                    (
                        Encoding.UTF8.GetBytes(System.Convert.ToString(value)),
                        "AppEncryptionKey"
                    );

                return System.Convert.ToBase64String(protectedValue);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts a value.
        /// </summary>
        /// <param name="value">The value to decrypt.</param>
        /// <returns>Returns the decrypted string.</returns>
        public static string Decrypt(string value)
        {
            try
            {
                byte[] unprotectedValue = MachineKey.Unprotect
                    (
                        System.Convert.FromBase64String(value),
                        "AppEncryptionKey"
                    );

                return Encoding.UTF8.GetString(unprotectedValue);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Encrypts a value into a URL-safe format.
        /// </summary>
        /// <param name="value">The value to encrypt.</param>
        /// <returns>Returns the encrypted string in a base64-encoded URL-safe format.</returns>
        public static string UrlEncrypt(object value)
        {
            try
            {
                byte[] protectedValue = MachineKey.Protect
                 (
                     Encoding.UTF8.GetBytes(System.Convert.ToString(value)),
                     "AppEncryptionKey"
                 );

                // URL-safe Base64 lets the value go in a query string without escaping.
                return FormatHelper.Base64UrlEncode(protectedValue);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts a URL-safe value.
        /// </summary>
        /// <param name="value">The value to decrypt.</param>
        /// <returns>Returns the decrypted string.</returns>
        public static string UrlDecrypt(string value)
        {
            try
            {
                byte[] unprotectedValue = MachineKey.Unprotect
                    (
                        FormatHelper.Base64UrlDecode(value),
                        "AppEncryptionKey"
                    );

                return Encoding.UTF8.GetString(unprotectedValue);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
