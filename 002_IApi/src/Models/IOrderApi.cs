/*
 * Full order record returned by IOrderApiController, linking two IAddressApi addresses, an
 * IParcelApi, lists of cards, gift cards and items, and totals, flags and timestamps.
 */
using System;
using System.Collections.Generic;

namespace IApi.Models
{
    public interface IOrderApi
    {
        int Id { get; set; }
        IAddressApi BillingAddress { get; set; }
        IAddressApi ShippingAddress { get; set; }
        bool DiscountApplied { get; set; }
        string PaymentType { get; set; }
        string DeliveryType { get; set; }
        IParcelApi Parcel { get; set; }
        string ShippingMethod { get; set; }
        string Status { get; set; }
        decimal TotalPrice { get; set; }
        decimal Weight { get; set; }
        DateTime Created { get; set; }
        /// <summary>
        /// GetOrders takes a DateTime parameter that is also named LastUpdated.
        /// </summary>
        DateTime LastUpdated { get; set; }
        List<ICardApi> Cards { get; set; }
        List<ICardApi> GiftCards { get; set; }
        List<IItemApi> Items { get; set; }
        string GiftWrap { get; set; }
        bool PotentialFraud { get; set; }
        string CustomerAddressLabelOverride { get; set; }
        bool GiftCardUsed { get; set; }
        bool IsJiffy { get; set; }
        bool IsDelay { get; set; }
        /// <summary>
        /// Nullable and separate from IsDelay; the interface does not tie the two together.
        /// </summary>
        DateTime? DelayDate { get; set; }
    }
}
