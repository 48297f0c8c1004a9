/*
 * Carries the data for one courier shipment: the recipient's contact details and address, parcel
 * weight and value, a method string, item lines and a free-form settings bag.
 */
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Courier
{
    public class GlobalShipmentRequest
    {
        public string OrderRef { get; set; }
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
        public string BillingEmail { get; set; }
        public decimal Weight { get; set; }
        public decimal Value { get; set; }
        public string Method { get; set; }
        public List<ShipmenRequesItem> Items { get; set; }
        /// <summary>
        /// Starts as an empty dictionary so callers can add settings without creating it first,
        /// whereas Items has no initialiser and stays null until set.
        /// </summary>
        public Dictionary<string, object> Settings { get; set; } = new Dictionary<string, object>();
    }


    /// <summary>
    /// One line of a shipment's contents, giving quantity, description and value.
    /// </summary>
    public class ShipmenRequesItem
    {
        public int Quantity { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
    }
}
