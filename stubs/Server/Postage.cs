// Stand-in for the postage-ordering service that 003_RalviLioPostageOrderingApiClient calls (not the
// real service): checks the X-WUPO-Api-Key header against the desk users' tokens, takes batches of
// orders and gives each a shipment, tells whether a courier serves an address, and renders cover,
// picking and label sheets as plain one-page PDFs holding the request's text, served from memory at
// the URLs it returns.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public class Postage : IService
    {
        private static readonly Regex UkPostcode = new Regex(@"^[A-Z]{1,2}[0-9][A-Z0-9]? ?[0-9][A-Z]{2}$", RegexOptions.IgnoreCase);

        private readonly string[] apiKeys;
        private readonly double dpdMaxWeight;
        private readonly string[] dpdExcludedAreas;
        private int nextTracking;

        /// <summary>
        /// The last batch answer for each order id: its shipment (courier, method, tracking number) or its error.
        /// </summary>
        public readonly Dictionary<int, JObject> Shipments = new Dictionary<int, JObject>();

        /// <summary>
        /// Rendered PDFs by file name, in the order they were made.
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public Postage(StandInServer server)
        {
            var data = server.ReadData("postage.json");
            apiKeys = data["apiKeys"].ToObject<string[]>();
            dpdMaxWeight = (double)data["dpdMaxWeight"];
            dpdExcludedAreas = data["dpdExcludedAreas"].ToObject<string[]>();
            nextTracking = (int)data["nextTracking"];
        }

        public string Prefix => "postage";

        public Response Handle(Request request)
        {
            if (request.Method == "GET" && request.Path.StartsWith("files/"))
            {
                return Files.TryGetValue(request.Path.Substring(6), out var pdf) ? Response.Bytes(pdf, "application/pdf") : null;
            }
            if (!apiKeys.Contains(request.Headers["X-WUPO-Api-Key"]))
            {
                return Response.Json(new { message = "Invalid API key" }, 401);
            }
            var body = request.Json;
            switch (request.Method + " " + request.Path)
            {
                case "POST api/batch/process":
                    return Response.Json(new { orders = body["orders"].Select(o => Process((JObject)o, (bool)body["testMode"])) });
                case "POST api/cover-sheet/generate":
                    return Render(request, new[] { "COVER SHEET", "", (string)body["title"], (string)body["range"] ?? "" });
                case "POST api/label-sheet/generate":
                    return Render(request, new[] { "LABELS - order " + body["orderId"], "" }.Concat(body["labels"].Select(l => l["Item1"] + "  " + l["Item2"])));
                case "POST api/pick-sheet/generate":
                    return PickSheet((JObject)body["order"], (bool)body["testMode"], request);
                case "GET api/shipping/info":
                    return ShippingInfo(request);
            }
            return null;
        }

        /// <summary>
        /// What is wrong with an order's shipping data, or null.
        /// </summary>
        private static string OrderError(JObject order)
        {
            var address = order["shippingAddress"] as JObject;
            var postcode = ((string)address?["postcode"])?.Trim();
            if (string.IsNullOrEmpty((string)address?["name"]))
            {
                return "Order " + order["id"] + " has no addressee";
            }
            if (string.IsNullOrEmpty(postcode))
            {
                return "Order " + order["id"] + " has no post code";
            }
            var country = ((string)address["country"] ?? "").ToUpperInvariant();
            if ((country == "" || country == "UNITED KINGDOM" || country == "GB" || country == "UK") && !UkPostcode.IsMatch(postcode))
            {
                return "Order " + order["id"] + " has an invalid post code: " + postcode;
            }
            return null;
        }

        /// <summary>
        /// Gives the order a shipment, keeping the one it has for the same courier and method.
        /// </summary>
        private JObject Process(JObject order, bool testMode)
        {
            var id = (int)order["id"];
            var error = OrderError(order);
            if (error != null)
            {
                return Shipments[id] = new JObject { ["id"] = id, ["error"] = error };
            }
            var courier = (string)order["courier"];
            if (Shipments.TryGetValue(id, out var known) && (string)known["trackingNumber"] != null && (string)known["courier"] == courier && (string)known["method"] == (string)order["method"])
            {
                return known;
            }
            // A blank label buys no postage, so it gets no tracking number.
            var tracking = (bool)order["emptyLabel"] ? null : (testMode ? "TT" : courier == "DPD" ? "DP" : "RM") + (nextTracking++).ToString("D9") + "GB";
            return Shipments[id] = new JObject { ["id"] = id, ["courier"] = courier, ["method"] = order["method"], ["testMode"] = testMode, ["trackingNumber"] = tracking };
        }

        private Response PickSheet(JObject order, bool testMode, Request request)
        {
            var error = OrderError(order);
            if (error != null)
            {
                return Response.Json(new { message = error }, 400);
            }
            var id = (int)order["id"];
            var shipment = Shipments.TryGetValue(id, out var known) && known["error"] == null ? known : Process(order, testMode);
            var address = order["shippingAddress"];
            var lines = new List<string>
            {
                "PICKING SHEET - order " + id + " (" + order["currentBatchNumber"] + " of " + order["numberInBatch"] + ")",
                (string)order["printingSettings"]?["CourierBanner"] ?? "",
                "Placed " + order["created"] + "   Payment " + order["paymentType"] + "   Weight " + order["weight"] + " g",
                "Courier " + shipment["courier"] + " " + shipment["method"] + "   " + ((bool)order["emptyLabel"] ? "BLANK LABEL" : (string)shipment["trackingNumber"]) + (testMode ? "   TEST MODE" : ""),
                "",
                "Ship to: " + string.Join(", ", new[] { "name", "addressLine1", "addressLine2", "addressLine3", "town", "postcode", "country" }.Select(k => (string)address[k]).Where(s => !string.IsNullOrWhiteSpace(s))),
                "From: " + ((string)order["senderLabelText"] ?? "").Replace("<br>", ", ")
            };
            if ((bool)order["isDelay"]) lines.Add("DELAYED until " + order["delayDate"]);
            if ((bool)order["isJiffy"]) lines.Add("JIFFY BAG");
            lines.AddRange(order["courierSettings"]?.Children<JProperty>().Select(p => p.Name + ": " + p.Value) ?? Enumerable.Empty<string>());
            lines.Add("");
            lines.AddRange(order["items"].Select(i => i["sector"] + "  " + i["name"] + (string.IsNullOrEmpty((string)i["giftWrap"]) ? "" : "  [gift wrap]") + (string.IsNullOrEmpty((string)i["childName"]) ? "" : "  " + i["childName"] + ": " + i["message"])));
            lines.AddRange(order["cards"].Concat(order["giftCards"]).Select(c => "Card " + c["cardName"] + "  " + c["childName"] + ": " + c["message"]));
            return Render(request, lines);
        }

        private Response ShippingInfo(Request request)
        {
            var postcode = (request.Query["postcode"] ?? "").Trim().ToUpperInvariant();
            if (!UkPostcode.IsMatch(postcode))
            {
                return Response.Json(new { message = "Invalid post code: " + postcode }, 400);
            }
            var area = new string(postcode.TakeWhile(char.IsLetter).ToArray());
            var available = request.Query["courier"] != "DPD" || (double.Parse(request.Query["weight"], System.Globalization.CultureInfo.InvariantCulture) <= dpdMaxWeight && !dpdExcludedAreas.Contains(area));
            return Response.Json(new { isAvailable = available });
        }

        /// <summary>
        /// Keeps a one-page PDF of the lines and answers with its URL.
        /// </summary>
        private Response Render(Request request, IEnumerable<string> lines)
        {
            var name = (Files.Count + 1) + ".pdf";
            Files[name] = Pdf(lines);
            return Response.Json(new { files = new[] { new { src = request.BaseUrl + "files/" + name } } });
        }

        /// <summary>
        /// A one-page A4 PDF showing the lines in Helvetica, long lines wrapped, as many as fit.
        /// </summary>
        public static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 11 Tf 14 TL 40 800 Td");
            var wrapped = lines.SelectMany(l => Enumerable.Range(0, Math.Max(1, (l.Length + 89) / 90)).Select(i => l.Substring(i * 90, Math.Min(90, l.Length - i * 90))));
            foreach (var line in wrapped.Take(55))
            {
                text.Append(" (");
                foreach (var c in line)
                {
                    text.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c : c < 32 || (c > 126 && c < 160) || c > 255 ? "?" : c.ToString());
                }
                text.Append(") Tj T*");
            }
            text.Append(" ET");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            // Every character is one Latin-1 byte, so string positions are the byte offsets the xref needs.
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f\r\n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10")).Append(" 00000 n\r\n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.GetEncoding(28591).GetBytes(pdf.ToString());
        }
    }
}
