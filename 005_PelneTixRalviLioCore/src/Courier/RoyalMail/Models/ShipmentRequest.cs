/*
 * Builds the JSON body for RoyalMail's shipments POST from the generic GlobalShipmentRequest. The
 * constructor fills shipper, destination and shipment information, cutting some fields to length
 * limits and choosing the shipment date from the local clock. The service code comes from
 * Client.GetServiceCode; BFPO shipments get customs fields, and service options depend on the
 * method and the request's Settings entries. Client serialises the result with nulls ignored, so
 * anything left unset is omitted from the body.
 */
using PelneTix.RalviLio.Core.Courier.RoyalMail.Enums;
using PelneTix.RalviLio.Core.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelneTix.RalviLio.Core.Courier.RoyalMail.Models
{
    public class ShipmentRequestShipper
    {
        public string ShipperReference { get; set; }
    }

    public class ShipmenRequestServiceOptions
    {
        public string Safeplace { get; set; }
        /// <summary>
        /// Nullable so that it stays out of the JSON unless Saturday delivery is set.
        /// </summary>
        public bool? SaturdayGuaranteed { get; set; }

        /// <summary>
        /// Holds the name of a TrackingNotification value, such as SMS.
        /// </summary>
        public string TrackingNotifications { get; set; }
    }

    public class ShipmentRequestDestination
    {
        public string ContactName { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
        public string CountryCode { get; set; }
        public string Postcode { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailAddress { get; set; }
    }

    public class ShipmentRequestShipmentInformation
    {
        public string ShipmentDate { get; set; }
        public string ServiceCode { get; set; }
        public ShipmenRequestServiceOptions ServiceOptions { get; set; }
        public int TotalPackages { get; set; }
        public decimal TotalWeight { get; set; }
        public string WeightUnitOfMeasure { get; set; }
        public string Product { get; set; }
        public string DescriptionOfGoods { get; set; }
        public string ReasonForExport { get; set; }
        /// <summary>
        /// Set only for BFPO, as the string form of request.Value.
        /// </summary>
        public string Value { get; set; }
        public string Currency { get; set; }
        public List<ShipmenRequestShipmentItem> Items { get; set; }
    }

    public class ShipmenRequestShipmentItem
    {
        public int Quantity { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
    }

    public class ShipmentRequest
    {
        public ShipmentRequestShipper Shipper { get; set; }
        public ShipmentRequestDestination Destination { get; set; }
        public ShipmentRequestShipmentInformation ShipmentInformation { get; set; }

        public ShipmentRequest() { }

        public ShipmentRequest(GlobalShipmentRequest request)
        {
            this.Shipper = new ShipmentRequestShipper
            {
                ShipperReference = request.OrderRef
            };

            // The three address lines keep their first 35 characters and null becomes an empty
            // string; a 40-character line keeps characters 0 to 34. The other fields copy across
            // unchanged, nulls included.
            this.Destination = new ShipmentRequestDestination()
            {
                ContactName = request.ContactName,
                AddressLine1 = request.AddressLine1 != null ? (request.AddressLine1.Length > 35 ? request.AddressLine1.Substring(0, 35) : request.AddressLine1) : "",
                AddressLine2 = request.AddressLine2 != null ? (request.AddressLine2.Length > 35 ? request.AddressLine2.Substring(0, 35) : request.AddressLine2) : "",
                AddressLine3 = request.AddressLine3 != null ? (request.AddressLine3.Length > 35 ? request.AddressLine3.Substring(0, 35) : request.AddressLine3) : "",
                Town = request.Town,
                County = request.County,
                CountryCode = request.CountryCode,
                Postcode = request.Postcode,
                PhoneNumber = request.PhoneNumber != null ? request.PhoneNumber.SanitisePhoneNumber() : "",
                EmailAddress = request.EmailAddress
            };

            // Keeps the first 20 characters of the sanitised number.
            if (this.Destination.PhoneNumber.Length > 20)
            {
                this.Destination.PhoneNumber = this.Destination.PhoneNumber.Substring(0, 20);
            }

            // From 17:30 local time the shipment date moves to the next day: at 17:29 it is today,
            // at 17:30 tomorrow. Package count and weight are fixed at one and 1 KG, and an
            // unsupported method makes GetServiceCode throw, so no request is built.
            this.ShipmentInformation = new ShipmentRequestShipmentInformation()
            {
                ShipmentDate = DateTime.Now.TimeOfDay >= new TimeSpan(17, 30, 0) ? DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") : DateTime.Now.ToString("yyyy-MM-dd"),
                ServiceCode = Client.GetServiceCode(request.Method),
                TotalPackages = 1,
                TotalWeight = 1,
                WeightUnitOfMeasure = "KG",
                Product = "NDX",
                DescriptionOfGoods = "Toys"
            };

            // BFPO (service code BF2) adds export details in GBP and copies each item's
            // description, quantity and value, so request.Items must be present here.
            if (this.ShipmentInformation.ServiceCode == "BF2")
            {
                this.ShipmentInformation.ReasonForExport = "Sales of Goods";
                this.ShipmentInformation.Value = request.Value.ToString();
                this.ShipmentInformation.Currency = "GBP";
                this.ShipmentInformation.Items = request.Items.Select(
                    i => new ShipmenRequestShipmentItem
                        {
                            Description = i.Description,
                            Quantity = i.Quantity,
                            Value = i.Value

                        }).ToList();
            }

            // Parsed again, case-insensitively, to choose the service options below.
            Method enumMethod = (Method)Enum.Parse(typeof(Method), request.Method, true);

            string safePlace = "";
            // A SafePlace entry of any type is turned into text with ToString.
            if (request.Settings.TryGetValue("SafePlace", out var safePlaceValue))
            {
                safePlace = safePlaceValue.ToString();
            }

            // A missing UseSmService entry means no SMS; a present one must be a boxed bool for
            // the cast to succeed.
            request.Settings.TryGetValue("UseSmService", out var useSmsObj);
            bool useSms = useSmsObj != null && (bool)useSmsObj;

            // A safe place applies only to Tracked24 and Tracked48; the Saturday guarantee needs
            // SpecialDeliverySaturday and a true answer from CourierHelper.ShowSaturdayDelivery
            // given a 15-minute span.
            if ((enumMethod == Method.Tracked48 || enumMethod == Method.Tracked24) && !string.IsNullOrEmpty(safePlace))
            {
                this.ShipmentInformation.ServiceOptions = new ShipmenRequestServiceOptions
                {
                    Safeplace = safePlace
                };
            }
            else if (enumMethod == Method.SpecialDeliverySaturday && CourierHelper.ShowSaturdayDelivery(new TimeSpan(0, 15, 0)))
            {
                this.ShipmentInformation.ServiceOptions = new ShipmenRequestServiceOptions
                {
                    SaturdayGuaranteed = true
                };
            }

            //only send SMS if the feature is enabled
            if (!string.IsNullOrWhiteSpace(request.PhoneNumber.SanitisePhoneNumber()) & useSms)
            {
                // SMS tracking is added to whatever options were chosen above, and an empty
                // options object is created when neither branch set one, as for Tracked24 with no
                // safe place.
                if (this.ShipmentInformation.ServiceOptions == null)
                    this.ShipmentInformation.ServiceOptions = new ShipmenRequestServiceOptions();

                this.ShipmentInformation.ServiceOptions.TrackingNotifications = Enums.TrackingNotification.SMS.ToString();
            }
        }
    }
}
