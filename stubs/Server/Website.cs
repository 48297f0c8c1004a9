// Stand-in for the shop's website API (not the real website): answers every path that
// 006_MelroRex calls, under /site/, from users, orders, tag groups and aisles kept in memory and
// seeded from data/website.json. Every path needs the Bearer token of a seeded user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// The website API: sign-in, orders with their locks, statuses, addresses and parcels, the tag
    /// groups that select orders, and the aisles.
    /// </summary>
    public class Website : IService
    {
        private const string REQUEST_ID_HEADER = "X-Request-Id";

        private Response WithRequestId(Response response)
        {
            response.Headers[REQUEST_ID_HEADER] = LastRequestId.ToString();
            return response;
        }

        /// <summary>
        /// Statuses of orders waiting to be printed, the ones a print run may lock.
        /// </summary>
        private static readonly string[] PendingStatuses = { "New", "Unprocessed" };

        /// <summary>
        /// Keys the orders carry here that the API does not answer.
        /// </summary>
        private static readonly string[] InternalKeys = { "Tags", "LockedBy", "RequestId", "StatusRequestId" };

        /// <summary>
        /// Served under /site/, so ApiBaseUrl is http://127.0.0.1:port/site/.
        /// </summary>
        public string Prefix => "site";

        /// <summary>
        /// Users, each with Name, Token and Settings (the courier settings `user` answers).
        /// </summary>
        public readonly JArray Users;

        /// <summary>
        /// Orders in the API's shape, plus Tags (tag names), LockedBy (user name), RequestId (given
        /// with the lock) and StatusRequestId (the request id header sent with the last status).
        /// </summary>
        public readonly JArray Orders;

        /// <summary>
        /// Tag groups in the TagGroupDTO shape; order tags are matched by the components' tag names.
        /// </summary>
        public readonly JArray TagGroups;

        /// <summary>
        /// Aisle id to its sectors, comma separated; ",-1" marks the last aisle that takes mixed orders.
        /// </summary>
        public readonly JObject Aisles;

        /// <summary>
        /// OrderStatus names in the enum's order, to read a status sent as its number.
        /// </summary>
        public readonly List<string> Statuses;

        /// <summary>
        /// The last request id handed out with a lock.
        /// </summary>
        public int LastRequestId;

        /// <summary>
        /// The X-Version header each user last sent.
        /// </summary>
        public readonly Dictionary<string, string> Versions = new Dictionary<string, string>();

        public Website(StandInServer server)
        {
            var data = server.ReadData("website.json");
            Users = (JArray)data["Users"];
            Orders = (JArray)data["Orders"];
            TagGroups = (JArray)data["TagGroups"];
            Aisles = (JObject)data["Aisles"];
            Statuses = data["OrderStatuses"].Select(s => (string)s).ToList();
            // Seed times are ages, so the orders stay inside the week the client asks for.
            foreach (JObject order in Orders)
            {
                var updated = DateTime.Now.AddHours(-(double)order["HoursAgo"]);
                order.Remove("HoursAgo");
                order["Created"] = updated.AddHours(-2);
                order["LastUpdated"] = updated;
                if (order["DelayDays"] != null)
                {
                    order["DelayDate"] = DateTime.Today.AddDays((double)order["DelayDays"]);
                    order.Remove("DelayDays");
                }
            }
        }

        /// <summary>
        /// The order with that id, or null.
        /// </summary>
        public JObject Order(int id)
        {
            return Orders.Cast<JObject>().FirstOrDefault(o => (int)o["Id"] == id);
        }

        /// <summary>
        /// Checks the Bearer token (401), then serves the path; a trailing order id must name an
        /// order (404) that no other user has locked (409). Unknown paths give null (404).
        /// </summary>
        public Response Handle(Request request)
        {
            var user = Users.FirstOrDefault(u => request.Headers["Authorization"] == "Bearer " + (string)u["Token"]);
            if (user == null)
            {
                return Response.Text("Unauthorised", 401);
            }
            var name = (string)user["Name"];
            Versions[name] = request.Headers["X-Version"];

            // A trailing number is the order id: "order/status/1001" is served as "order/status/{id}".
            var path = request.Path;
            var slash = path.LastIndexOf('/');
            JObject order = null;
            if (slash > 0 && int.TryParse(path.Substring(slash + 1), out var id))
            {
                path = path.Substring(0, slash) + "/{id}";
                order = Order(id);
                if (order == null)
                {
                    return Response.Text("Order " + id + " not found", 404);
                }
                if (!path.StartsWith("order/free") && !IsFreeFor(order, name))
                {
                    return Response.Text("Order " + id + " is locked by another user", 409);
                }
            }

            switch (request.Method + " " + path)
            {
                case "GET user":
                    return Response.Json(user["Settings"]);
                case "POST user/reset-orders":
                case "POST order/free":
                    foreach (var o in Orders.Where(o => (string)o["LockedBy"] == name))
                    {
                        o["LockedBy"] = null;
                    }
                    return Response.Text("");
                case "POST order/free/{id}":
                    if ((string)order["LockedBy"] == name)
                    {
                        order["LockedBy"] = null;
                    }
                    return Response.Text("");
                case "GET order":
                    DateTime.TryParse(request.Query["lastUpdated"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var since);
                    return Response.Json(new JArray(Orders.Where(o => (DateTime)o["LastUpdated"] >= since).Select(o => Public((JObject)o))));
                case "GET order/count":
                    var matching = Matching(request.Query["tagCompoundsJson"]).ToList();
                    return Response.Json(new JObject
                    {
                        ["Error"] = matching.Count(o => (string)o["Status"] == "Error"),
                        ["Pending"] = matching.Count(IsPending),
                        ["Selected"] = matching.Count(o => IsPending(o) && IsFreeFor(o, name))
                    });
                case "GET order/locked":
                    int.TryParse(request.Query["limit"], out var limit);
                    var locked = Matching(request.Query["tagCompoundsJson"]).Where(o => IsPending(o) && IsFreeFor(o, name))
                        .OrderBy(o => (DateTime)o["Created"]).Take(Math.Max(limit, 0)).ToList();
                    LastRequestId++;
                    foreach (var o in locked)
                    {
                        Lock(o, name);
                    }
                    return WithRequestId(Response.Json(new JArray(locked.Select(o => o["Id"]))));
                case "GET order/locked/{id}":
                    var status = request.Query["status"];
                    if (!string.IsNullOrWhiteSpace(status) && StatusName(status) != (string)order["Status"])
                    {
                        return Response.Text("Order " + order["Id"] + " is not " + status, 404);
                    }
                    LastRequestId++;
                    Lock(order, name);
                    return WithRequestId(Response.Json(Public(order)));
                case "POST order/status/{id}":
                    var newStatus = StatusName((string)request.Json["Status"]);
                    if (newStatus == null)
                    {
                        return Response.Text("Unknown status " + request.Json["Status"], 400);
                    }
                    order["Status"] = newStatus;
                    order["StatusRequestId"] = request.Headers[REQUEST_ID_HEADER];
                    return Touch(order);
                case "POST order/address":
                    var address = request.Json;
                    var addressId = (int)address["Id"];
                    order = Order(addressId) ?? Orders.Cast<JObject>().FirstOrDefault(o => (int?)o["ShippingAddress"]?["Id"] == addressId);
                    if (order == null)
                    {
                        return Response.Text("Order " + addressId + " not found", 404);
                    }
                    if (!IsFreeFor(order, name))
                    {
                        return Response.Text("Order " + addressId + " is locked by another user", 409);
                    }
                    var shipping = order["ShippingAddress"] as JObject ?? new JObject();
                    foreach (var key in new[] { "FirstName", "LastName", "AddressLines", "City", "Postcode" })
                    {
                        shipping[key] = address[key];
                    }
                    order["ShippingAddress"] = shipping;
                    return Touch(order);
                case "POST parcel":
                    order = Order((int)request.Json["OrderId"]);
                    if (order == null)
                    {
                        return Response.Text("Order " + request.Json["OrderId"] + " not found", 404);
                    }
                    var parcel = ParcelOf(order);
                    Touch(order);
                    return Response.Json(parcel);
                case "POST parcel/carrier/{id}":
                    ParcelOf(order)["Carrier"] = request.Json["carrier"];
                    ParcelOf(order)["ShippingType"] = request.Json["shippingType"];
                    return Touch(order);
                case "POST parcel/carrierinfo/{id}":
                    ParcelOf(order)["TrackingCode"] = request.Json["TrackingCode"];
                    ParcelOf(order)["Reference"] = request.Json["Ref"];
                    ParcelOf(order)["ParcelReference"] = request.Json["ParcelRef"];
                    ParcelOf(order)["LabelUrl"] = request.Json["LabelUrl"];
                    return Touch(order);
                case "POST parcel/error/{id}":
                    ParcelOf(order)["ErrorMessage"] = request.Json["error"];
                    return Touch(order);
                case "GET tags/structure":
                    return Response.Json(TagGroups);
                case "GET aisle/all":
                    return Response.Json(Aisles);
            }
            return null;
        }

        private static bool IsPending(JToken order)
        {
            return PendingStatuses.Contains((string)order["Status"]);
        }

        private static bool IsFreeFor(JToken order, string user)
        {
            var lockedBy = (string)order["LockedBy"];
            return lockedBy == null || lockedBy == user;
        }

        private void Lock(JToken order, string user)
        {
            order["LockedBy"] = user;
            order["RequestId"] = LastRequestId;
        }

        /// <summary>
        /// Moves the order's LastUpdated on, so the next sync brings it.
        /// </summary>
        private static Response Touch(JToken order)
        {
            order["LastUpdated"] = DateTime.Now;
            return Response.Text("");
        }

        /// <summary>
        /// A status sent as its name or as its number in the OrderStatus enum; null when unknown.
        /// </summary>
        private string StatusName(string status)
        {
            if (int.TryParse(status, out var number))
            {
                return number >= 0 && number < Statuses.Count ? Statuses[number] : null;
            }
            return Statuses.FirstOrDefault(s => string.Equals(s, status, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The order's parcel, created with the next parcel id when it has none.
        /// </summary>
        private JObject ParcelOf(JObject order)
        {
            if (order["Parcel"] is JObject parcel)
            {
                return parcel;
            }
            var nextId = Orders.Select(o => o["Parcel"] is JObject p ? (int)p["Id"] : 0).Max() + 1;
            parcel = new JObject { ["Id"] = nextId, ["OrderId"] = order["Id"] };
            order["Parcel"] = parcel;
            return parcel;
        }

        /// <summary>
        /// The order as the API answers it, without the keys kept only here.
        /// </summary>
        private static JObject Public(JObject order)
        {
            var copy = (JObject)order.DeepClone();
            foreach (var key in InternalKeys)
            {
                copy.Remove(key);
            }
            return copy;
        }

        /// <summary>
        /// Orders selected by the ticked tag compounds: within a tag group any ticked compound may
        /// fit, and every group with a ticked compound must fit. Nothing ticked selects nothing.
        /// The ticked ids are read from the JSON as numbers in arrays or TagCompoundId values.
        /// </summary>
        private IEnumerable<JObject> Matching(string tagCompoundsJson)
        {
            var ticked = new HashSet<int>();
            CollectIds(string.IsNullOrWhiteSpace(tagCompoundsJson) ? null : JToken.Parse(tagCompoundsJson), ticked);
            var groups = TagGroups.Select(g => g["TagCompounds"].Where(c => ticked.Contains((int)c["TagCompoundId"])).ToList())
                .Where(g => g.Any()).ToList();
            return Orders.Cast<JObject>().Where(o => groups.Any() && groups.All(g => g.Any(c => Fits(c, o))));
        }

        private static void CollectIds(JToken token, HashSet<int> ids)
        {
            if (token is JArray array)
            {
                foreach (var item in array)
                {
                    if (item.Type == JTokenType.Integer)
                    {
                        ids.Add((int)item);
                    }
                    else
                    {
                        CollectIds(item, ids);
                    }
                }
            }
            else if (token is JObject obj)
            {
                var id = obj.GetValue("TagCompoundId", StringComparison.OrdinalIgnoreCase);
                if (id != null)
                {
                    ids.Add((int)id);
                    return;
                }
                foreach (var property in obj.Properties())
                {
                    CollectIds(property.Value, ids);
                }
            }
        }

        /// <summary>
        /// A compound fits an order when all its AND components hold and, if it has OR components,
        /// one of them holds; a component holds when the order has its tag as the Value says.
        /// </summary>
        private static bool Fits(JToken compound, JToken order)
        {
            var tags = order["Tags"].Select(t => (string)t).ToList();
            var components = compound["Components"].Select(c => new
            {
                Or = (bool)c["Or"],
                Holds = tags.Contains((string)c["Tag"]["Name"]) == (bool)c["Value"]
            }).ToList();
            return components.Where(c => !c.Or).All(c => c.Holds) && (!components.Any(c => c.Or) || components.Any(c => c.Or && c.Holds));
        }
    }
}
