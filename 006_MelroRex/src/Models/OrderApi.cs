/*
 * Order as read from the server, with its addresses, items, parcel, cards and status flags,
 * exposed through the IOrderApi interfaces.
 */
using IApi.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelroRex.Models
{
    public class OrderApi : IOrderApi
    {
        private const int labelPerPage = 15;
        /// <summary>
        /// Json.NET builds this type through this constructor, the only one, matching JSON fields
        /// to parameter names; taking concrete types here lets it create the addresses, items,
        /// parcel and cards that the interface-typed properties could not name.
        /// </summary>
        public OrderApi(AddressApi BillingAddress,
            AddressApi ShippingAddress,
            List<ItemApi> Items,
            ParcelApi Parcel,
            List<CardApi> Cards,
            List<CardApi> GiftCards)
        {
            this.BillingAddress = BillingAddress;
            this.ShippingAddress = ShippingAddress;

            // The list is copied into a new List<IItemApi> because a List<ItemApi> cannot be
            // assigned to that type; a null list leaves Items null rather than empty.
            if (Items != null)
                this.Items = Items.ToList<IItemApi>();

            this.Parcel = Parcel;

            if (Cards != null)
                this.Cards = Cards.ToList<ICardApi>();

            if (GiftCards != null)
                this.GiftCards = GiftCards.ToList<ICardApi>();
        }

        public int Id { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Status { get; set; }
        public IAddressApi BillingAddress { get; set; }
        public IAddressApi ShippingAddress { get; set; }
        public decimal TotalPrice { get; set; }
        public decimal Weight { get; set; }
        public List<IItemApi> Items { get; set; }
        public string ShippingMethod { get; set; }
        public IParcelApi Parcel { get; set; }
        public bool DiscountApplied { get; set; }
        public string GiftWrap { get; set; }
        public List<ICardApi> Cards { get; set; }
        public List<ICardApi> GiftCards { get; set; }
        public string PaymentType { get; set; }
        public string DeliveryType { get; set; }
        public bool PotentialFraud { get; set; }
        public string CustomerAddressLabelOverride { get; set; }
        public bool GiftCardUsed { get; set; }
        public bool IsJiffy { get; set; }
        public bool IsDelay { get; set; }
        /// <summary>
        /// Null when the order carries no delay date.
        /// </summary>
        public DateTime? DelayDate { get; set; }

    }

}
