using PelneTix.RalviLio.Core.Facades;

namespace PelneTix.RalviLio.Core.Models
{
	/// <summary>
	/// Visitor session state; the basket, wishlist, customer and login method fall back to cookies
	/// so they survive a lost session.
	/// </summary>
	public class FrontendSession
	{
		private string _uniqueID = null;
		/// <summary>
		/// Unique string as a new session may not yet have others set
		/// </summary>
		public string UniqueID
		{
			// Created lazily on first read and then stable for the session, which lets it serve as
			// a nonce before any other field is set.
			get
			{
				if (string.IsNullOrEmpty(_uniqueID))
				{
					_uniqueID = System.Guid.NewGuid().ToString("N");
				}
				return _uniqueID;
			}
		}

		private int? _basketID = null;
		public int? BasketID
		{
			get
			{
				// use cookie as a base, but only if it hasn't been set in the session
				var cookieValue = Cookies.BasketID;
				// Once read, the cookie value is kept in the field, so later cookie changes are
				// not seen until the setter is used.
				return _basketID = _basketID ?? cookieValue;
			}
			set
			{
				// Writes the cookie and the field together so the two stay in step; setting null
				// clears both.
				Cookies.BasketID = _basketID = value;
			}
		}

		private int? _wishlistID = null; 
		public int? WishlistID
		{
			get
			{
				// use cookie as a base, but only if it hasn't been set in the session
				var cookieValue = Cookies.WishlistID;
				return _wishlistID = _wishlistID ?? cookieValue;
			}
			set
			{
				Cookies.WishlistID = _wishlistID = value;
			}
		}

		private int? _customerID = null;
		public int? CustomerID
		{
			get
			{
				// use cookie as a base, but only if it hasn't been set in the session
				var cookieValue = Cookies.CustomerID;
				return _customerID = _customerID ?? cookieValue;
			}
			set
			{
				Cookies.CustomerID = _customerID = value;
			}
		}

		private string _loginMethod = null;
		public string LoginMethod
		{
			get
			{
				// Only null triggers the cookie lookup; an empty string is kept as it is.
				if (_loginMethod == null)
				{
					// no need to store in session if cookies are set (initially)
					_loginMethod = Cookies.LoginMethod;
				}
				return _loginMethod;
			}
			set
			{
				Cookies.LoginMethod = _loginMethod = value;
			}
		}

		public string LoginMethodIdentifier { get; set; }

		// These 3 fields should only be used in the same middleware/handler that checks them
		public byte[] CheckoutState { get; set; }
		/// <summary>
		/// Used together with CheckoutState; see the note above.
		/// </summary>
		public int? CheckoutLogID { get; set; }
		public string CheckoutResetExplanation { get; set; }
	}
}
