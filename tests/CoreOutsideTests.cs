using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json.Linq;
using PelneTix.RalviLio.Core.Auth;
using PelneTix.RalviLio.Core.Courier;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Courier.Interfaces;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Feefo;
using PelneTix.RalviLio.Core.Helpers;
using PelneTix.RalviLio.Core.Net;
using PelneTix.RalviLio.Core.Settings;
using StandIn;
using Xunit;
using DpdClient = PelneTix.RalviLio.Core.Courier.DPD.Client;
using RoyalMailClient = PelneTix.RalviLio.Core.Courier.RoyalMail.Client;

namespace Tests
{
    /// <summary>
    /// The stand-in server on the port that tests/App.config points the core's outside services at.
    /// </summary>
    public class OutsideServer : IDisposable
    {
        /// <summary>
        /// One server shared by every test in the class through IClassFixture; tests reach each
        /// service's recorded state through Server.Get&lt;T&gt;().
        /// </summary>
        public readonly StandInServer Server;

        /// <summary>
        /// CoreSetup.Ready() runs first so that CoreSetup's static constructor has configured
        /// services and settings before any client reads its URLs.
        /// </summary>
        public OutsideServer()
        {
            CoreSetup.Ready();
            // Another test run may hold the port for a while: wait for it.
            for (var tries = 0; ; tries++)
            {
                // Tries 0 to 179 are caught by the filter and followed by a one-second sleep. The
                // 181st failure escapes the filter and fails the fixture, so the wait is capped at
                // about three minutes. A failure in either the constructor or Start is retried.
                try
                {
                    Server = new StandInServer(5123);
                    Server.Start();
                    break;
                }
                catch (Exception) when (tries < 180)
                {
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        /// <summary>
        /// Stops the server once the class's tests are done, freeing the port for the next run.
        /// </summary>
        public void Dispose() => Server.Stop();
    }

    [Collection("Core")]
    public class CoreOutsideTests : IClassFixture<OutsideServer>
    {
        private readonly StandInServer server;

        public CoreOutsideTests(OutsideServer outside) => server = outside.Server;

        /// <summary>
        /// Puts the DPD user name and the given password on the test courier settings, so one test
        /// can sign in and another can be refused with a wrong password.
        /// </summary>
        private static CourierSettings DpdAccount(string password)
        {
            var settings = Settings.Shipping.Couriers_Test;
            settings.DPDUsername = "ralvilio-dpd";
            settings.DPDPassword = password;
            return settings;
        }

        /// <summary>
        /// Each call builds a new client from fresh settings, so a test can tell whether a token
        /// outlives one client instance.
        /// </summary>
        private static RoyalMailClient RoyalMail() => new RoyalMailClient(new CourierSettings
        {
            ProShippingUsername = "ralvilio-rm",
            ProShippingPassword = "rm-secret-1",
            RoyalMailClientId = "rm-client-1",
            RoyalMailClientSecret = "rm-client-secret-1"
        });

        /// <summary>
        /// A fixed shipment where only the postcode and method vary. The DPD test expects the 1500
        /// weight to be sent as "1.5", and the bracketed phone number to be sent in a compact form.
        /// </summary>
        private static GlobalShipmentRequest Shipment(string postcode, string method = null) => new GlobalShipmentRequest
        {
            OrderRef = "R1001",
            ContactName = "Ann Lee",
            AddressLine1 = "1 High Street",
            AddressLine2 = "Headingley",
            Town = "Leeds",
            CountryCode = "GB",
            Postcode = postcode,
            PhoneNumber = "+44 (0)7700 900123",
            BillingEmail = "ann@example.com",
            Weight = 1500,
            Method = method
        };

        [Fact]
        public void Dpd_LogsInChecksNextDayBooksAndFetchesTheLabel()
        {
            var dpd = new DpdClient(DpdAccount("dpd-secret-1"));
            Assert.True(dpd.IsAvailable(new IsAvailableRequest { city = "Leeds", postcode = "LS6 2AA", weight = 1500 }));
            Assert.False(dpd.IsAvailable(new IsAvailableRequest { city = "Paisley", postcode = "PA1 1AA", weight = 1500 }));
            Assert.False(dpd.IsAvailable(new IsAvailableRequest { city = "Leeds", postcode = "LS6 2AA", weight = 40000 }));
            Assert.True(dpd.IsAvailable(new IsAvailableRequest { city = "Leeds #2", postcode = "LS6 2AA", weight = 1500 }));
            Assert.Contains("networkCode", HttpHelper.GetURLContent(Config.DPDApiUrl + "/shipping/network/", new Dictionary<string, string>(),
                new Dictionary<string, string> { ["deliveryDetails.address.locality"] = "Leeds #2", ["deliveryDetails.address.postcode"] = "LS6 2AA", ["totalWeight"] = "1.5" }));

            // An expired session, in a culture that writes decimals with a comma.
            server.Get<Dpd>().Sessions.Clear();
            // The thread's culture is saved and restored in finally, so the tests that follow keep
            // the culture they started with.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes one and a half as "1,5"; the booked totalWeight must still read "1.5",
            // so the client's number formatting must not follow the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            ICourierData data;
            try
            {
                data = dpd.GetData(Shipment("LS6 2AA"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            var booked = server.Get<Dpd>().Shipments[int.Parse(data.ShipmentId)];
            Assert.Equal("1.5", (string)booked["totalWeight"]);
            Assert.Equal((string)booked["parcelNumber"], data.TrackingCode);
            Assert.Equal("R1001", (string)booked["shippingRef1"]);
            // "+44 (0)7700 900123" is expected as "+4407700900123": the spaces and brackets go,
            // and the 0 inside them stays.
            Assert.Equal("+4407700900123", (string)booked["deliveryDetails"]["contactDetails"]["telephone"]);
            Assert.StartsWith("<div id=\"dpd-label\"><h1>DPD NEXT DAY</h1><p>" + data.TrackingCode + "</p><p>Ann Lee</p>", data.LabelHTML);
        }

        [Fact]
        public void Dpd_ErrorRepliesBecomeExceptions()
        {
            // The wrong password fails inside the constructor, so signing in happens when the
            // client is built.
            Assert.Contains("Username / Password not acceptable", Assert.Throws<Exception>(() => new DpdClient(DpdAccount("wrong"))).Message);

            var dpd = new DpdClient(DpdAccount("dpd-secret-1"));
            // A postcode the service does not cover gives a CourierException logged at Info level,
            // with the message suffix asserted below.
            var unserved = Assert.Throws<CourierException>(() => dpd.IsAvailable(new IsAvailableRequest { city = "Stornoway", postcode = "HS1 2AA", weight = 1500 }));
            Assert.Equal(LogLevel.Info, unserved.Level);
            Assert.EndsWith("(DPD, Possibly a postocde error)", unserved.Message);
            // A postcode of "LEEDS" makes the booking reply unreadable, which surfaces as a
            // CourierException rather than a parse error.
            Assert.Equal("Could not read response from dpd", Assert.Throws<CourierException>(() => dpd.GetData(Shipment("LEEDS"))).Message);
        }

        [Fact]
        public void RoyalMail_KeepsItsTokenBooksAndFetchesTheLabel()
        {
            var royalMail = server.Get<StandIn.RoyalMail>();
            var first = RoyalMail().GetData(Shipment("LS6 2AA", "Tracked24"));
            // Tokens issued so far; the second client below must reuse the token rather than ask
            // for a new one.
            var issued = royalMail.TokensIssued;
            var second = RoyalMail().GetData(Shipment("LS6 2AA", "specialdeliverysaturday"));

            Assert.Equal(issued, royalMail.TokensIssued);
            // Method names map to service codes: "Tracked24" becomes "TPNN" and
            // "specialdeliverysaturday" becomes "SD1".
            Assert.Equal("TPNN", (string)royalMail.Shipments[first.ShipmentId]["ShipmentInformation"]["ServiceCode"]);
            Assert.Equal("SD1", (string)royalMail.Shipments[second.ShipmentId]["ShipmentInformation"]["ServiceCode"]);
            Assert.Equal((string)royalMail.Shipments[second.ShipmentId]["TrackingNumber"], second.TrackingCode);
            Assert.StartsWith("<img id=\"rm-label-image\" src=\"data:image/svg+xml;base64,", first.LabelHTML);
            Assert.Equal("BF2", RoyalMailClient.GetServiceCode("BFPO"));
            // The collection client needs no server: its label HTML is built locally and names the
            // collection.
            Assert.Contains("COLLECTION", new PelneTix.RalviLio.Core.Courier.Collection.Client().GetData(Shipment("LS6 2AA")).LabelHTML);
        }

        [Fact]
        public void RoyalMail_RefusedTokenIsRenewedOnceAndTheShipmentRetried()
        {
            var royalMail = server.Get<StandIn.RoyalMail>();
            // The first booking makes sure the client holds a token.
            RoyalMail().GetData(Shipment("LS6 2AA", "Tracked48"));
            royalMail.Tokens.Clear();
            var issued = royalMail.TokensIssued;
            var booked = royalMail.Shipments.Count;

            var data = RoyalMail().GetData(Shipment("LS6 2AA", "Tracked48"));

            // Exactly one new token and one more shipment, so the refusal triggers one renewal and
            // one retry, and the refused attempt booked nothing.
            Assert.Equal(issued + 1, royalMail.TokensIssued);
            Assert.Equal(booked + 1, royalMail.Shipments.Count);
            Assert.NotNull(data.TrackingCode);
        }

        [Fact]
        public void Feeds_FeefoReviewsBoxingOrdersAndLatestBlogPost()
        {
            var feefo = server.Get<StandIn.Feefo>();
            var reviews = App.Resolve<FeefoApiService>().GetResponse(new Dictionary<string, object> { ["page"] = 2, ["page_size"] = 2 });
            var asked = feefo.Requests;
            App.Resolve<FeefoApiService>().GetResponse(new Dictionary<string, object> { ["page"] = 2, ["page_size"] = 2 });

            Assert.Equal(asked, feefo.Requests);
            Assert.Equal(new[] { "Priya K.", "Sam W." }, reviews.Reviews.Select(r => r.Customer.DisplayName));
            // Five reviews in pages of two make three pages (5 / 2 rounded up), and the second
            // page was asked for.
            Assert.Equal((5, 3, 2), (reviews.Summary.Meta.Count, reviews.Summary.Meta.Pages, reviews.Summary.Meta.CurrentPage));

            var order = App.Resolve<BoxingApiClient>().GetOrderDetails(1002);
            Assert.Equal(("Bench 2", false, (DateTime?)null), (order.Workstation, order.Completed, order.UpdatedAt));
            // An unknown order id gives null rather than an exception.
            Assert.Null(App.Resolve<BoxingApiClient>().GetOrderDetails(9999));

            var post = BlogDataHelper.LastBlogEntry();
            Assert.Equal(("Spring crafts & games", "https://www.blog-feed.example/blog/spring-crafts-and-games"), (post.Title, post.Link));
        }

        [Fact]
        public void AppleSignIn_TokenCheckedAgainstServedKeysAndStateMustDecrypt()
        {
            var key = server.ReadData("outside.json")["apple"]["keys"][0];
            byte[] Part(string name) => Base64UrlEncoder.DecodeBytes((string)key[name]);
            // All private parameters are filled in so the key can sign. The KeyId lets the
            // verifier pick the matching served key.
            var signingKey = new RsaSecurityKey(new System.Security.Cryptography.RSAParameters
            {
                Modulus = Part("n"), Exponent = Part("e"), D = Part("d"), P = Part("p"), Q = Part("q"), DP = Part("dp"), DQ = Part("dq"), InverseQ = Part("qi")
            }) { KeyId = (string)key["kid"] };
            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Issuer = "https://appleid.apple.com",
                Audience = Config.AppleSignInClientID,
                Claims = new Dictionary<string, object> { ["sub"] = "001234.apple", ["email"] = "ann@privaterelay.example" },
                Expires = DateTime.UtcNow.AddMinutes(5),
                SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.RsaSha256)
            });

            // The state comes from GetEncryptedSignInState, so a valid token and a state that
            // decrypts give back the next URL.
            var result = AppleAuthHelper.ProcessSignInResponse(new AppleSignInResponse { id_token = token, state = AppleAuthHelper.GetEncryptedSignInState("/my-account/orders") });
            Assert.True(result.IsSuccess);
            Assert.Equal(("001234.apple", "ann@privaterelay.example", "/my-account/orders"), (result.User.ID, result.User.Email, result.State.NextUrl));

            // A valid token still fails when the state cannot be decrypted.
            Assert.False(AppleAuthHelper.ProcessSignInResponse(new AppleSignInResponse { id_token = token, state = "tampered" }).IsSuccess);
            var otherApp = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Issuer = "https://appleid.apple.com", Audience = "com.example.other", Expires = DateTime.UtcNow.AddMinutes(5), SigningCredentials = new SigningCredentials(signingKey, SecurityAlgorithms.RsaSha256)
            });
            // Signed by the same key but issued for another audience, the token is refused.
            Assert.False(AppleAuthHelper.ProcessSignInResponse(new AppleSignInResponse { id_token = otherApp, state = AppleAuthHelper.GetEncryptedSignInState("/") }).IsSuccess);
        }
    }
}
