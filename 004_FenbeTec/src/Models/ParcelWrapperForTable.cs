using System;
using IDataAccess.Models;
using PelneTix.RalviLio.Core.Enums;

namespace FenbeTec.Models
{
    /// <summary>
    /// Flattens an order into bindable properties for a grid. Index is not set by the constructor
    /// and stays 0 until assigned.
    /// </summary>
    public class ParcelWrapperForTable
    {
        public ParcelWrapperForTable(IOrder order)
        {
            // The order must have a shipping address. Name and AddressLine dereference it.
            address = order.ShippingAddress;
            parcel = order.Parcel;
            Name = address.Name;
            ID = order.Id;
            OrderStatus = order.Status.ToString();
            Total = order.TotalPrice;
            IsWarning = order.HasWarning;
            // Lines are joined with a bare comma, so "1 High St" and "Town" become "1 High
            // St,Town".
            AddressLine = string.Join(",", address.AddressLines);
            DeliveryType = order.DeliveryType;

        }

        public IAddress address { get; set; }
        public IParcel parcel { get; set; }
        public bool IsWarning { get; set; }
        public int Index { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string OrderStatus { get; set; }
        public string AddressLine { get; set; }
        public DeliveryType DeliveryType { get; set; }
        public decimal Total { get; set; }
    }

}
