using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Security.Claims;
using PelneTix.RalviLio.Core.Auth;
using Microsoft.IdentityModel.JsonWebTokens;
using PelneTix.RalviLio.Core.Net;
using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Helpers
{
	// returning user details is actually the only 'Hidden Cost' of Sign in with Apple
	//  - https://developer.apple.com/sign-in-with-apple/get-started/
	// this is not a standard OAuth provider
	
	public static class AppleAuthHelper
	{
		/// <summary>
		/// State goes to Apple and comes back in the response; encrypting it stops the client
		/// reading or altering the next URL.
		/// </summary>
		public static string GetEncryptedSignInState(string nextUrl)
		{
			var state = new AppleSignInState() { NextUrl = nextUrl };

			// encrypt since the client will see this state when returned from Apple's auth server
			return Facades.Security.Encrypt(JsonConvert.SerializeObject(state));
		}

		/// <summary>
		/// Returns null when decryption fails or the JSON cannot be read, so callers must treat
		/// null as invalid state.
		/// </summary>
		public static AppleSignInState DecryptSignInState(string encrypted)
		{
			var stateJson = Facades.Security.Decrypt(encrypted);

			// validate the state to make sure it hasn't been tampered with
			if (stateJson == null) return null;

			try
			{
				return JsonConvert.DeserializeObject<AppleSignInState>(stateJson);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Apple's keys are cached here, so this will have to make a
		///  remote call occasionally: https://developer.apple.com/support/downtime/
		/// 
		/// NOTE that this currently doesn't account for pruning expired keys.
		/// </summary>
		/// <returns>The current list of JSON Web Keys (JWK) from Apple.com</returns>
		private static JsonWebKeySet GetAllPublicKeys()
		{
			// Keys are cached for 60 minutes; a fetch failure is logged and returns null instead
			// of throwing.
			try
			{
				return Cache.GetOrCreate("ApplePublicKeys", () => {
					// Sets the process-wide protocol to TLS 1.2 for every later connection, not
					// just this download.
					ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

					using (var wc = new Net.TimeoutWebClient() { Timeout = 60_000 })
					{
						var appleKeys = wc.DownloadString(Facades.Config.AppleKeysUrl);
						return new JsonWebKeySet(appleKeys);
					}
				}, TimeSpan.FromMinutes(60));
			}
			catch (Exception ex)
			{
				Facades.Log.Error("Failed to retrieve Apple's public keys for token validation", ex);
			}

			return null;
		}

		/// <summary>
		/// Success needs a valid token, a state that decrypts and, when Apple reports nonce
		/// support, a nonce equal to the session's UniqueID.
		/// </summary>
		public static AppleSignInResult ProcessSignInResponse(AppleSignInResponse response)
		{
			var handler = new JsonWebTokenHandler();
			// With null keys the signature check fails and the token is marked invalid.
			var tokenValidation = handler.ValidateToken(response.id_token, new TokenValidationParameters()
			{
				ValidAudience = Facades.Config.AppleSignInClientID,
				ValidIssuer = "https://appleid.apple.com",
				IssuerSigningKeys = GetAllPublicKeys()?.Keys,
				ClockSkew = TimeSpan.FromSeconds(120),
			});

			// state is an optional parameter, but our app creates it. So a missing or invalid state fails the sign in.
			var state = DecryptSignInState(response.state);
			// Validation is finished already, so failure is flagged by clearing IsValid.
			if (state == null) tokenValidation.IsValid = false;

			var user = response.GetUser();
			// A failed validation may leave no token, and then the sign in fails.
			var id_token = (JsonWebToken)tokenValidation.SecurityToken;
			if (id_token == null) return new AppleSignInResult { State = state, User = user, IsSuccess = false };

			// if nonce are supported by Apple
			if (id_token.TryGetClaim("nonce_supported", out var supportedClaim) && supportedClaim.Value == "true")
			{
				// see OWASP protection against replay attacks (though this should have been already in state)
				bool verifyNonce = id_token.TryGetClaim("nonce", out var nonceClaim) && nonceClaim.Value == Session.Frontend.UniqueID;
				if (!verifyNonce) tokenValidation.IsValid = false;
			}

			user.ID = id_token.Subject;
			// Email from the response user wins; the token's email claim is used only when it is
			// empty.
			if (string.IsNullOrEmpty(user.Email) && id_token.TryGetClaim("email", out var emailClaim))
			{
				user.Email = emailClaim.Value;
			}

			var result = new AppleSignInResult
			{
				State = state,
				User = user,
				IsSuccess = tokenValidation.IsValid
			};

			return result;
		}
	}
}
