/*
 * Plain serializable types that carry the result of an Apple sign-in: a success flag, an optional
 * next URL in the state, and the user's ID, email and first and last name. Only property storage
 * is shown, with no logic.
 */
using System;

namespace PelneTix.RalviLio.Core.Auth
{
    [Serializable]
    public class AppleSignInResult
    {
        public AppleSignInState State { get; set; }
        public AppleSignInUser User { get; set; }
        public string UserID { get; set; }

        public bool IsSuccess { get; set; }
    }

    [Serializable]
    public class AppleSignInState
    {
        public string NextUrl { get; set; }
    }

    [Serializable]
    public class AppleSignInUser
    {
        public string ID { get; set; }
        public string Email { get; set; }
        public AppleUserName Name { get; set; }
    }

    [Serializable]
    public struct AppleUserName
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
