using IDataAccess.Enums;
using PelneTix.RalviLio.Core.Enums;
using System;
using System.Collections.Generic;

namespace IDataAccess.Models
{
    /// <summary>
    /// An order of the shop as kept in the local database.
    /// </summary>
    public interface IOrder
    {
        int Id { get; }
        DateTime Created { get; }
        OrderStatus Status { get; }

        IAddress BillingAddress { get; }
        IAddress ShippingAddress { get; }

        decimal TotalPrice { get; }
        /// <summary>
        /// Weight of the goods, without box and packaging.
        /// </summary>
        decimal Weight { get; }

        List<IItem> Items { get; }
        /// <summary>
        /// Null until the order has a parcel.
        /// </summary>
        IParcel Parcel { get; }

        List<ICard> Cards { get; }
        List<ICard> GiftCards { get; }

        PaymentType PaymentType { get; }
        DeliveryType DeliveryType { get; }
        /// <summary>
        /// The shipping method the website chose, null when it gave none.
        /// </summary>
        PostageType? PostageType { get; }

        bool PotentialFraud { get; }
        bool GiftCardUsed { get; }
        bool IsJiffy { get; }
        bool IsDelay { get; }
        DateTime? DelayDate { get; }
        string CustomerAddressLabelOverride { get; }
        bool IsGiftWrapped { get; }

        /// <summary>
        /// True when the shipping name is missing, too short or starts with a symbol.
        /// </summary>
        bool HasWarning { get; }

        /// <summary>
        /// Number of items that carry a message, one label each.
        /// </summary>
        int LabelCount { get; }

        /// <summary>
        /// The label texts of one sheet, page counted from 1.
        /// </summary>
        string[] getLabels(int page = 1);
    }
}
