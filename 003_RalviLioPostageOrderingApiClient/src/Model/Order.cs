using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using PelneTix.RalviLio.Core.Courier;

namespace RalviLio.PostageOrderingApiClient.Model
{
    /// <summary>
    /// An order to ship, with what its sheets print.
    /// </summary>
    [DataContract(Name = "Order")]
    public class Order
    {
        /// <summary>
        /// Order id.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// When the order was placed.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime Created { get; set; }

        /// <summary>
        /// Total price.
        /// </summary>
        [DataMember(Name = "totalPrice")]
        public double TotalPrice { get; set; }

        /// <summary>
        /// Payment code printed on the picking sheet.
        /// </summary>
        [DataMember(Name = "paymentType")]
        public string PaymentType { get; set; }

        /// <summary>
        /// Cards.
        /// </summary>
        [DataMember(Name = "cards")]
        public List<Card> Cards { get; set; }

        /// <summary>
        /// Gift cards.
        /// </summary>
        [DataMember(Name = "giftCards")]
        public List<Card> GiftCards { get; set; }

        /// <summary>
        /// Billing address.
        /// </summary>
        [DataMember(Name = "billingAddress")]
        public Address BillingAddress { get; set; }

        /// <summary>
        /// Shipping address.
        /// </summary>
        [DataMember(Name = "shippingAddress")]
        public Address ShippingAddress { get; set; }

        /// <summary>
        /// Items.
        /// </summary>
        [DataMember(Name = "items")]
        public List<Item> Items { get; set; }

        /// <summary>
        /// Parcel weight in grams, packaging included.
        /// </summary>
        [DataMember(Name = "weight")]
        public double Weight { get; set; }

        /// <summary>
        /// Reference of the parcel's shipment.
        /// </summary>
        [DataMember(Name = "shipmentId")]
        public string ShipmentId { get; set; }

        /// <summary>
        /// Whether the postage label is left blank.
        /// </summary>
        [DataMember(Name = "emptyLabel")]
        public bool EmptyLabel { get; set; }

        /// <summary>
        /// Whether dispatch is delayed.
        /// </summary>
        [DataMember(Name = "isDelay")]
        public bool IsDelay { get; set; }

        /// <summary>
        /// Whether the order goes in a jiffy bag.
        /// </summary>
        [DataMember(Name = "isJiffy")]
        public bool IsJiffy { get; set; }

        /// <summary>
        /// Date dispatch is delayed to.
        /// </summary>
        [DataMember(Name = "delayDate")]
        public DateTime? DelayDate { get; set; }

        /// <summary>
        /// Courier account; sent by name.
        /// </summary>
        [DataMember(Name = "courier")]
        [JsonConverter(typeof(StringEnumConverter))]
        public CourierType Courier { get; set; }

        /// <summary>
        /// Courier service method.
        /// </summary>
        [DataMember(Name = "method")]
        public string Method { get; set; }

        /// <summary>
        /// Courier options, such as DeliveryInstructions or SafePlace.
        /// </summary>
        [DataMember(Name = "courierSettings")]
        public Dictionary<string, object> CourierSettings { get; set; }

        /// <summary>
        /// Picking sheet options, such as BackgroundColor and CourierBanner.
        /// </summary>
        [DataMember(Name = "printingSettings")]
        public Dictionary<string, object> PrintingSettings { get; set; }

        /// <summary>
        /// Number of orders in the run.
        /// </summary>
        [DataMember(Name = "numberInBatch")]
        public int NumberInBatch { get; set; }

        /// <summary>
        /// Place of this order in the run.
        /// </summary>
        [DataMember(Name = "currentBatchNumber")]
        public int CurrentBatchNumber { get; set; }

        /// <summary>
        /// Sender text of the label; may hold br tags.
        /// </summary>
        [DataMember(Name = "senderLabelText")]
        public string SenderLabelText { get; set; }
    }
}
