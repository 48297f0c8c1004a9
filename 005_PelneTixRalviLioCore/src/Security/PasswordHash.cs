using System;
using System.Security.Cryptography;
using System.Text;

namespace PelneTix.RalviLio.Core.Security
{
	//
	// PBKDF2 salted password hashing.
	//
	public class PasswordHash
	{
        public const int SALT_BYTE_SIZE = 24;
        public const int HASH_BYTE_SIZE = 24;
        public const int PBKDF2_ITERATIONS = 100000;

        public const int ITERATION_INDEX = 0;
        public const int SALT_INDEX = 1;
        public const int PBKDF2_INDEX = 2;

        public static string CreateHash(string password)
		{
			// Generate a random salt
			RNGCryptoServiceProvider csprng = new RNGCryptoServiceProvider();
			byte[] salt = new byte[SALT_BYTE_SIZE];
			csprng.GetBytes(salt);

			// Hash the password and encode the parameters
			byte[] hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, HASH_BYTE_SIZE);
			// Stored as "iterations:salt:hash", with salt and hash each Base64, so the iteration
			// count can change later without breaking older hashes.
			return PBKDF2_ITERATIONS + ":" +
				Convert.ToBase64String(salt) + ":" +
				Convert.ToBase64String(hash);
		}


		/// <summary>
		/// Validates a password given a hash of the correct one.
		/// </summary>
		/// <param name="password">The password to check.</param>
		/// <param name="correctHash">A hash of the correct password.</param>
		/// <returns>True if the password is correct. False otherwise.</returns>
		public static bool ValidatePassword(string password, string correctHash)
		{
			// A malformed stored hash, a missing part or bad Base64 makes this return false
			// instead of throwing.
			try
			{
				// Extract the parameters from the hash
				char[] delimiter = { ':' };
				string[] split = correctHash.Split(delimiter);
				// Iterations and hash length come from the stored string, not from the constants,
				// so older hashes still validate.
				int iterations = Int32.Parse(split[ITERATION_INDEX]);
				byte[] salt = Convert.FromBase64String(split[SALT_INDEX]);
				byte[] hash = Convert.FromBase64String(split[PBKDF2_INDEX]);

				byte[] testHash = PBKDF2(password, salt, iterations, hash.Length);
				return SlowEquals(hash, testHash);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Every byte is compared even after a mismatch, so the run time does not depend on where
		/// the first difference is; a length mismatch still yields false through the XOR.
		/// </summary>
		private static bool SlowEquals(byte[] a, byte[] b)
		{
			uint diff = (uint)a.Length ^ (uint)b.Length;
			for (int i = 0; i < a.Length && i < b.Length; i++)
				diff |= (uint)(a[i] ^ b[i]);
			return diff == 0;
		}

		private static byte[] PBKDF2(string password, byte[] salt, int iterations, int outputBytes)
		{
			// Rfc2898DeriveBytes uses HMAC-SHA1 with this constructor.
			Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt) { IterationCount = iterations };
			return pbkdf2.GetBytes(outputBytes);
		}
		
	}
}
