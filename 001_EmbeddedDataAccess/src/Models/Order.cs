/*
 * Turns an API-side order into a stored order. The constructor copies fields, parses text into
 * enums, and sorts the order by gift wrap, cards and messages into flags that are saved with it.
 * Items with a message feed the label code, which sorts them once and cuts them into pages of 15
 * text lines. HasWarning and the billing text are computed on each read.
 */
using IDataAccess.Enums;
using IDataAccess.Models;
using LiteDB;
using PelneTix.RalviLio.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using IApi.Models;
using System.Text.RegularExpressions;

namespace EmbeddedDataAccess.Models
{
    public class Order : IOrder
    {
        public Order() { }
        /// <summary>
        /// Status, PaymentType and DeliveryType must parse as enum members, or Enum.Parse throws.
        /// An unknown ShippingMethod, by contrast, only leaves PostageType null.
        /// </summary>
        public Order(IOrderApi order)
        {
            _id = order.Id;
            Created = order.Created;
            LastUpdated = order.LastUpdated;
            Status = (OrderStatus)Enum.Parse(typeof(OrderStatus), order.Status);
            // new Address(null) yields an empty Address, so neither address, nor the Parcel below,
            // is ever null after this constructor.
            BillingAddress = new Address(order.BillingAddress);
            ShippingAddress = new Address(order.ShippingAddress);
            TotalPrice = order.TotalPrice;
            Weight = order.Weight;
            Items = order.Items.Select(i => new Item(i)).ToList<IItem>();
            Parcel = new Parcel(order.Parcel);
            DiscountApplied = order.DiscountApplied;
            // Cards and GiftCards stay null when the API order has none, so the checks below test
            // for both null and empty.
            if (order.Cards != null)
                Cards = order.Cards.Select(i => new Card(i)).ToList<ICard>(); 
            if (order.GiftCards != null)
                GiftCards = order.GiftCards.Select(i => new Card(i)).ToList<ICard>();
            PaymentType = (PaymentType)Enum.Parse(typeof(PaymentType), order.PaymentType);
            DeliveryType = (DeliveryType)Enum.Parse(typeof(DeliveryType), order.DeliveryType);
            PotentialFraud = order.PotentialFraud;
            CustomerAddressLabelOverride = order.CustomerAddressLabelOverride;
            GiftCardUsed = order.GiftCardUsed;
            IsJiffy = order.IsJiffy;
            IsDelay = order.IsDelay;
            DelayDate = order.DelayDate;
            // A shipping method the enum does not know is taken as none given.
            PostageType = Enum.TryParse(order.ShippingMethod, out PostageType method) ? method : (PostageType?)null;

            IsSingleItemOrder = Items.Count < 2;
            IsGiftWrapped = ShippingAddress != null && Items.Any(i => !string.IsNullOrEmpty(i.GiftWrap));
            // These flags share three tests. Wrapped means any item has a non-empty GiftWrap,
            // carded means Cards or GiftCards has an entry, and messaged means any item has a
            // non-empty Message. This flag is true for an unwrapped order that is carded or
            // messaged; either one is enough.
            IsPlainWithCardAndMessage = ShippingAddress != null  && !Items.Any(i => !string.IsNullOrEmpty(i.GiftWrap)) && ((Cards!=null && Cards.Any()) || (GiftCards != null && GiftCards.Any()) || Items.Any(i => !string.IsNullOrEmpty(i.Message)));
            // This flag means wrapped, not carded and messaged. A wrapped order with no cards and
            // no messages matches neither this flag nor the next one, only IsGiftWrapped.
            IsGiftWrappedWithoutCardButMessage = ShippingAddress != null  && Items.Any(i => !string.IsNullOrEmpty(i.GiftWrap)) && ((Cards == null || !Cards.Any()) && (GiftCards == null || !GiftCards.Any()) && Items.Any(i => !string.IsNullOrEmpty(i.Message)));
            IsGiftWrappedWithCardNoMessage = ShippingAddress != null  && Items.Any(i => !string.IsNullOrEmpty(i.GiftWrap)) && ((Cards != null && Cards.Any()) || (GiftCards != null && GiftCards.Any()));
            // This flag means unwrapped with neither cards nor messages, so each unwrapped order
            // gets exactly one of the two plain flags.
            IsPlainWithoutCardNorMessage = ShippingAddress != null  && !Items.Any(i => !string.IsNullOrEmpty(i.GiftWrap)) && ((Cards == null || !Cards.Any()) && (GiftCards == null || !GiftCards.Any()) && !Items.Any(i => !string.IsNullOrEmpty(i.Message)));

        }


        public int _id { get; set; }

        public int Id { get => _id; }
        public DateTime Created { get; set; }
        public DateTime LastUpdated { get; set; }
        public OrderStatus Status { get; set; }

        public IAddress BillingAddress { get; set; }
        public IAddress ShippingAddress { get; set; }

        public decimal TotalPrice { get; set; }
        public decimal Weight { get; set; }

        public List<IItem> Items { get ; set; }

        /// <summary>
        /// Left unset by the API constructor, which stores the parsed shipping method in
        /// PostageType instead.
        /// </summary>
        public PostageType ShippingMethod { get; set; }

        public IParcel Parcel { get; set; }

        public bool DiscountApplied { get; set; }

        public List<ICard> Cards { get; set; }

        public List<ICard> GiftCards { get; set; }

        public bool PotentialFraud { get; set; }

        public string CustomerAddressLabelOverride { get; set; }

        public bool GiftCardUsed { get; set; }
        public bool IsJiffy { get; set; }
        public bool IsDelay { get; set; }
        public DateTime? DelayDate { get; set; }
        public PostageType? PostageType { get; set; }

        [BsonIgnore]
        public bool HasWarning
        {
            get
            {
                // Name joins first and last name with a space, so when both are empty it is one
                // character long and raises a warning.
                if (ShippingAddress == null || ShippingAddress.Name.Length < 2)
                {
                    return true;
                }

                var r = new Regex(@"[^\w\s]", RegexOptions.IgnoreCase);

                // A first or second character that is neither a word character nor whitespace also
                // raises a warning, as with a first name of "*A".
                Match m = r.Match(ShippingAddress.Name.Substring(0, 2));
                if (m.Success)
                {
                    return true;
                }

                return false;
            }
        }

        public PaymentType PaymentType { get ; set ; }
        public DeliveryType DeliveryType { get; set ; }

        public string GetBillingAddress()
        {
            // Returns empty text unless the order was paid by card. Removing "\nUnited Kingdom"
            // drops that country line from the printed address.
            return PaymentType != PaymentType.Card_Payment ? "" : BillingAddress.PrintForWeb().Replace("\nUnited Kingdom", "");
        }

        #region LabelCreationCode
        IEnumerable<IItem> _Labels { get; set; }
        /// <summary>
        /// Cached on first read as a deferred query over the Items list held at that moment. It
        /// keeps only items with a message, ordered by sector (blank last), sector number, product
        /// code, then child name, with blank values last at each step.
        /// </summary>
        IEnumerable<IItem> Labels {
            get
            {
                if (_Labels == null)
                {
                    _Labels = Items.Where(k => !String.IsNullOrEmpty(k.Message))
                        .OrderBy(o => String.IsNullOrEmpty(o.Sector)).ThenBy(o => o.Sector).ThenBy(o=>o.SectorNumber)
                        .ThenBy(g => String.IsNullOrWhiteSpace(g.ProductCode))
                        .ThenBy(g => g.ProductCode)
                        .ThenBy(g => String.IsNullOrWhiteSpace(g.ChildName))
                        .ThenBy(g => g.ChildName);
                }
                return _Labels;

            }
           
        }

        const int labelPerPage = 15;

        /// <summary>
        /// Each labelled item gives two lines: its child name line (or "----" when blank), then its
        /// message. The counter c counts lines across all items, and only lines from 15 × (page −
        /// 1) onward are kept. So page 1 ends with the eighth item's name line, and page 2 opens
        /// with that item's message.
        /// </summary>
        public string[] getLabels(int page = 1)
        {
            int c = 0; // keep track of where we are
            List<string> _labels = new List<string>();
            // The cast throws for any IItem implementation other than Item.
            foreach (Item k in Labels)
            {
                // Don't start writing on the label page until we have got up to the page we are building (the page we want)
                int start = labelPerPage * (page - 1);
                if (c >= start) _labels.Add(string.IsNullOrWhiteSpace(k.ChildName)?"----":(k.ChildName + " :"));
                c++;
                if (_labels.Count >= labelPerPage) { break; }

                if (c >= start) _labels.Add(k.Message);
                c++;
                if (_labels.Count >= labelPerPage) { break; }
            }
            // if we haven't got enough to fill the page then fill it to ensure we get alignment of labels 
            while (_labels.Count < labelPerPage)
            {
                _labels.Add(" ");
            }
            return _labels.ToArray();
        }

        /// <summary>
        /// Counts items, not lines. Eight items make 16 lines, which fill two pages.
        /// </summary>
        public int LabelCount { get { return Labels.Count(); } }

#endregion

        /// <summary>
        /// These flags are set only by the API constructor; later changes to Items or the card
        /// lists do not update them.
        /// </summary>
        public bool IsGiftWrapped { get; set; }

        public bool IsGiftWrappedWithoutCardButMessage { get; set; }

        public bool IsGiftWrappedWithCardNoMessage { get; set; }

        public bool IsPlainWithoutCardNorMessage { get; set; }

        public bool IsPlainWithCardAndMessage { get; set; }

        public bool IsSingleItemOrder { get; set; }
    }
}
