/*
 * Holds the fields of an Apple sign-in reply. GetUser turns the JSON text in `user` into an
 * AppleSignInUser.
 */
using Newtonsoft.Json;
using System;

namespace PelneTix.RalviLio.Core.Auth
{
    [Serializable]
    public class AppleSignInResponse
    {
        public string code { get; set; }
        public string id_token { get; set; }
        public string state { get; set; }
        public string user { get; set; }
        public string error { get; set; }

        public AppleSignInUser GetUser()
        {
            // An empty or null `user` gives a new AppleSignInUser with every field unset, not
            // null, so callers can read its properties without a null check.
            return !string.IsNullOrEmpty(user) ? JsonConvert.DeserializeObject<AppleSignInUser>(user) : new AppleSignInUser();
        }
    }
}
