// Stand-ins for the outside services that the core library (005) calls (not the real services),
// each under its own prefix and seeded from its part of data/outside.json:
//   dpd        DPD's API: login with an account's Basic credentials, network lookup by postcode and
//              weight, shipments with the numbers it allocates, and their HTML labels;
//   royalmail  Royal Mail's shipping API v3: tokens that expire, shipments and their labels;
//   feefo      Feefo's service reviews, paged;
//   boxing     the boxing app's orders;
//   blog       the blog's RSS feed, newest post first;
//   apple      Sign in with Apple's key set: the public part of the RSA keys it holds (the seed keeps
//              the private part so a test can sign a token that these keys verify).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// DPD: a session per login, the services each postcode area and weight can have, shipments by id.
    /// </summary>
    public class Dpd : IService
    {
        private static readonly Regex UkPostcode = new Regex(@"^[A-Z]{1,2}[0-9][A-Z0-9]? ?[0-9][A-Z]{2}$", RegexOptions.IgnoreCase);

        private readonly JArray accounts;
        private readonly JArray services;
        private int nextShipmentId;
        private long nextParcelNumber;

        /// <summary>
        /// geoSession given at login to the account's user name.
        /// </summary>
        public readonly Dictionary<string, string> Sessions = new Dictionary<string, string>();

        /// <summary>
        /// Booked shipments by id: the consignment sent, with the numbers given.
        /// </summary>
        public readonly Dictionary<int, JObject> Shipments = new Dictionary<int, JObject>();

        public Dpd(StandInServer server)
        {
            var data = server.ReadData("outside.json")["dpd"];
            accounts = (JArray)data["accounts"];
            services = (JArray)data["services"];
            nextShipmentId = (int)data["nextShipmentId"];
            nextParcelNumber = (long)data["nextParcelNumber"];
        }

        public string Prefix => "dpd";

        public Response Handle(Request request)
        {
            if (request.Method == "POST" && request.Path == "user" && request.Query["action"] == "login")
            {
                var account = accounts.FirstOrDefault(a => request.Headers["Authorization"] == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(a["username"] + ":" + a["password"])));
                if (account == null)
                {
                    return Response.Json(Error("1002", "user", "Invalid username or password", "Authentication"), 401);
                }
                var session = Guid.NewGuid().ToString("N");
                Sessions[session] = (string)account["username"];
                return Response.Json(new JObject { ["data"] = new JObject { ["geoSession"] = session } });
            }
            if (request.Method == "GET" && request.Path == "shipping/network")
            {
                var rows = Services(request.Query["deliveryDetails.address.postcode"], Weight(request.Query["totalWeight"]));
                return Response.Json(rows.Any() ? new JObject { ["error"] = null, ["data"] = new JArray(rows.Select(Row)) } : NoService());
            }
            if (!Sessions.ContainsKey(request.Headers["GEOSession"] ?? ""))
            {
                return Response.Json(Error("1001", "GEOSession", "Session expired or not valid", "Authentication"), 401);
            }
            if (request.Method == "POST" && request.Path == "shipping/shipment")
            {
                return Response.Json(Book((JObject)request.Json["consignment"][0]));
            }
            var label = Regex.Match(request.Path, @"^shipping/shipment/(\d+)/label$");
            if (request.Method == "GET" && label.Success && Shipments.TryGetValue(int.Parse(label.Groups[1].Value), out var shipment))
            {
                var address = shipment["deliveryDetails"]["address"];
                return Response.Text("<html><body><div style='position: relative; margin-top: 25px; height: 800px;page-break-after: always;margin:0;padding:0;'>"
                    + "<h1>" + shipment["networkDescription"] + "</h1><p>" + shipment["parcelNumber"] + "</p><p>" + shipment["deliveryDetails"]["contactDetails"]["contactName"]
                    + "</p><p>" + address["street"] + ", " + address["locality"] + "</p><p>" + address["town"] + " " + address["postcode"] + "</p><p>Ref: " + shipment["shippingRef1"]
                    + "</p></div></body></html>", 200, "text/html");
            }
            return null;
        }

        private JObject Book(JObject consignment)
        {
            var address = consignment["deliveryDetails"]["address"];
            var postcode = (string)address["postcode"] ?? "";
            if (!UkPostcode.IsMatch(postcode.Trim()))
            {
                return Error("1008", "consignment[0].deliveryDetails.address.postcode", "Invalid postcode", "Validation");
            }
            if (string.IsNullOrWhiteSpace((string)consignment["deliveryDetails"]["contactDetails"]["contactName"]))
            {
                return Error("1008", "consignment[0].deliveryDetails.contactDetails.contactName", "Contact name is required", "Validation");
            }
            var service = Services(postcode, Weight((string)consignment["totalWeight"])).FirstOrDefault(s => (string)s["networkCode"] == (string)consignment["networkCode"]);
            if (service == null)
            {
                return NoService();
            }
            var shipment = (JObject)consignment.DeepClone();
            var id = nextShipmentId++;
            shipment["networkDescription"] = service["networkDescription"];
            shipment["consignmentNumber"] = (nextParcelNumber / 10).ToString();
            shipment["parcelNumber"] = (nextParcelNumber++).ToString();
            Shipments[id] = shipment;
            return new JObject
            {
                ["error"] = null,
                ["data"] = new JObject
                {
                    ["shipmentId"] = id,
                    ["consolidated"] = false,
                    ["consignmentDetail"] = new JArray(new JObject { ["consignmentNumber"] = shipment["consignmentNumber"], ["parcelNumbers"] = new JArray(shipment["parcelNumber"]) })
                }
            };
        }

        /// <summary>
        /// The services that reach the postcode's area and take the weight in kilograms.
        /// </summary>
        private IEnumerable<JToken> Services(string postcode, decimal weight)
        {
            var area = Regex.Match((postcode ?? "").Trim().ToUpper(), "^[A-Z]{1,2}").Value;
            return services.Where(s => weight > 0 && weight <= (decimal)s["maxWeight"] && !s["excludedAreas"].Values<string>().Contains(area)).ToList();
        }

        private static decimal Weight(string value)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var weight) ? weight : 0;
        }

        private static JObject Row(JToken s)
        {
            return new JObject
            {
                ["network"] = new JObject { ["networkCode"] = s["networkCode"], ["networkDescription"] = s["networkDescription"] },
                ["isLiabilityAllowed"] = true,
                ["invoiceRequired"] = false,
                ["product"] = new JObject { ["productCode"] = s["productCode"], ["productDescription"] = s["productDescription"] },
                ["service"] = new JObject { ["serviceCode"] = s["serviceCode"], ["serviceDescription"] = s["serviceDescription"] }
            };
        }

        private static JObject NoService()
        {
            return Error("1024", "", "No suitable Products/Services found", "Application");
        }

        private static JObject Error(string code, string obj, string message, string type)
        {
            return new JObject
            {
                ["error"] = new JArray(new JObject { ["errorCode"] = code, ["obj"] = obj, ["errorMessage"] = message, ["errorType"] = type }),
                ["data"] = null
            };
        }
    }

    /// <summary>
    /// Royal Mail shipping API v3: tokens for an account's four credentials, shipments and labels.
    /// </summary>
    public class RoyalMail : IService
    {
        private readonly JArray accounts;
        private readonly TimeSpan tokenLifetime;
        private readonly string[] serviceCodes;
        private int nextShipment;

        /// <summary>
        /// Tokens given, with the time each expires; a test may expire or drop them.
        /// </summary>
        public readonly Dictionary<string, DateTime> Tokens = new Dictionary<string, DateTime>();

        /// <summary>
        /// How many tokens were given.
        /// </summary>
        public int TokensIssued;

        /// <summary>
        /// Booked shipments by unique id: the request sent, with the tracking number given.
        /// </summary>
        public readonly Dictionary<string, JObject> Shipments = new Dictionary<string, JObject>();

        public RoyalMail(StandInServer server)
        {
            var data = server.ReadData("outside.json")["royalmail"];
            accounts = (JArray)data["accounts"];
            tokenLifetime = TimeSpan.FromMinutes((int)data["tokenLifetimeMinutes"]);
            serviceCodes = data["serviceCodes"].ToObject<string[]>();
            nextShipment = (int)data["nextShipment"];
        }

        public string Prefix => "royalmail";

        public Response Handle(Request request)
        {
            var h = request.Headers;
            if (request.Method == "POST" && request.Path == "shipping/v3/token")
            {
                if (!accounts.Any(a => h["x-rmg-security-username"] == (string)a["username"] && h["x-rmg-security-password"] == (string)a["password"]
                    && h["x-ibm-client-id"] == (string)a["clientId"] && h["x-ibm-client-secret"] == (string)a["clientSecret"]))
                {
                    return Unauthorised();
                }
                var token = Guid.NewGuid().ToString("N");
                Tokens[token] = DateTime.UtcNow + tokenLifetime;
                TokensIssued++;
                return Response.Json(new { token });
            }
            if (!(Tokens.TryGetValue(h["x-rmg-auth-token"] ?? "", out var expires) && expires > DateTime.UtcNow && accounts.Any(a => h["x-ibm-client-id"] == (string)a["clientId"])))
            {
                return Unauthorised();
            }
            if (request.Method == "POST" && request.Path == "shipping/v3/shipments")
            {
                var body = (JObject)request.Json;
                var info = body["ShipmentInformation"];
                var errors = new List<object>();
                if (string.IsNullOrWhiteSpace((string)body["Destination"]?["Postcode"]))
                {
                    errors.Add(new { Message = "Postcode is required", Cause = "Destination.Postcode", ErrorCode = "E1101" });
                }
                if (!serviceCodes.Contains((string)info?["ServiceCode"]))
                {
                    errors.Add(new { Message = "Unknown service code " + info?["ServiceCode"], Cause = "ShipmentInformation.ServiceCode", ErrorCode = "E1102" });
                }
                if (errors.Any())
                {
                    return Response.Json(new { HttpStatusCode = 400, Message = "Bad Request", Errors = errors }, 400);
                }
                var id = (nextShipment++).ToString();
                body["TrackingNumber"] = "TT" + id + "0GB";
                Shipments[id] = body;
                return Response.Json(new { HttpStatusCode = 200, Packages = new[] { new { UniqueId = id, TrackingNumber = (string)body["TrackingNumber"] } } });
            }
            var label = Regex.Match(request.Path, @"^shipping/v3/shipments/([^/]+)/printLabel$");
            if (request.Method == "PUT" && label.Success)
            {
                if (!Shipments.TryGetValue(label.Groups[1].Value, out var shipment))
                {
                    return Response.Json(new { HttpStatusCode = 404, Message = "Shipment not found" }, 404);
                }
                var d = shipment["Destination"];
                var svg = "<svg xmlns='http://www.w3.org/2000/svg' width='400' height='200'><text x='10' y='30'>Royal Mail " + shipment["ShipmentInformation"]["ServiceCode"]
                    + "</text><text x='10' y='60'>" + shipment["TrackingNumber"] + "</text><text x='10' y='90'>" + new XText((string)d["ContactName"] ?? "")
                    + "</text><text x='10' y='120'>" + new XText(d["AddressLine1"] + ", " + d["Town"] + " " + d["Postcode"]) + "</text></svg>";
                return Response.Json(new
                {
                    ShipmentId = label.Groups[1].Value,
                    LabelImage = "data:image/svg+xml;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(svg)),
                    LabelImageFormat = "SVG",
                    TrackingNumber = (string)shipment["TrackingNumber"]
                });
            }
            return null;
        }

        private static Response Unauthorised()
        {
            return Response.Json(new { httpCode = 401, httpMessage = "Unauthorized", moreInformation = "Invalid or expired credentials" }, 401);
        }
    }

    /// <summary>
    /// Feefo: the merchant's service reviews, newest first, a page at a time.
    /// </summary>
    public class Feefo : IService
    {
        private readonly string merchant;
        private readonly List<JToken> reviews;

        /// <summary>
        /// How many review pages were asked for.
        /// </summary>
        public int Requests;

        public Feefo(StandInServer server)
        {
            var data = server.ReadData("outside.json")["feefo"];
            merchant = (string)data["merchant"];
            reviews = data["reviews"].OrderByDescending(r => (DateTime)r["last_updated_date"]).ToList();
        }

        public string Prefix => "feefo";

        public Response Handle(Request request)
        {
            if (request.Method != "GET" || request.Path != "api/10/reviews/service")
            {
                return null;
            }
            Requests++;
            if (request.Query["merchant_identifier"] != merchant)
            {
                return Response.Json(new { errors = new[] { "Unknown merchant" } }, 404);
            }
            var page = Math.Max(1, int.TryParse(request.Query["page"], out var p) ? p : 1);
            var size = Math.Max(1, int.TryParse(request.Query["page_size"], out var s) ? s : 20);
            return Response.Json(new JObject
            {
                ["summary"] = new JObject { ["meta"] = new JObject { ["count"] = reviews.Count, ["current_page"] = page, ["page_size"] = size, ["pages"] = (reviews.Count + size - 1) / size } },
                ["reviews"] = new JArray(reviews.Skip((page - 1) * size).Take(size))
            });
        }
    }

    /// <summary>
    /// The boxing app: its orders by id.
    /// </summary>
    public class Boxing : IService
    {
        /// <summary>
        /// Orders as the app answers them.
        /// </summary>
        public readonly JArray Orders;

        public Boxing(StandInServer server)
        {
            Orders = (JArray)server.ReadData("outside.json")["boxing"]["orders"];
        }

        public string Prefix => "boxing";

        public Response Handle(Request request)
        {
            var path = Regex.Match(request.Path, @"^api/orders/(\d+)$");
            if (request.Method != "GET" || !path.Success)
            {
                return null;
            }
            var order = Orders.FirstOrDefault(o => (string)o["id"] == path.Groups[1].Value);
            return order != null ? Response.Json(order) : Response.Text("", 404);
        }
    }

    /// <summary>
    /// The blog: an RSS feed of its posts, newest first.
    /// </summary>
    public class Blog : IService
    {
        /// <summary>
        /// Posts with title, link and date; a test may add one.
        /// </summary>
        public readonly JObject Data;

        public Blog(StandInServer server)
        {
            Data = (JObject)server.ReadData("outside.json")["blog"];
        }

        public string Prefix => "blog";

        public Response Handle(Request request)
        {
            if (request.Method != "GET" || request.Path != "blog/feed")
            {
                return null;
            }
            var items = Data["posts"].OrderByDescending(p => (DateTime)p["date"]).Select(p => new XElement("item",
                new XElement("title", (string)p["title"]), new XElement("link", (string)p["link"]), new XElement("pubDate", ((DateTime)p["date"]).ToUniversalTime().ToString("r"))));
            var rss = new XElement("rss", new XAttribute("version", "2.0"),
                new XElement("channel", new XElement("title", (string)Data["title"]), new XElement("link", (string)Data["link"]), items));
            return Response.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + rss, 200, "application/rss+xml");
        }
    }

    /// <summary>
    /// Sign in with Apple's key set (a plain stand-in): the public part of each key it holds.
    /// </summary>
    public class Apple : IService
    {
        private readonly JArray keys;

        public Apple(StandInServer server)
        {
            keys = (JArray)server.ReadData("outside.json")["apple"]["keys"];
        }

        public string Prefix => "apple";

        public Response Handle(Request request)
        {
            if (request.Method != "GET" || request.Path != "auth/keys")
            {
                return null;
            }
            return Response.Json(new JObject
            {
                ["keys"] = new JArray(keys.Select(k => new JObject { ["kty"] = "RSA", ["kid"] = k["kid"], ["use"] = "sig", ["alg"] = "RS256", ["n"] = k["n"], ["e"] = k["e"] }))
            });
        }
    }
}
