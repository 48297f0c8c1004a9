using IDataAccess.Models;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Collections.Generic;
using System.Linq;
using RalviLio.PostageOrderingApiClient.Client;
using RalviLio.PostageOrderingApiClient.Model;
using FenbeTec.Helpers;
using FenbeTec.Properties;

namespace FenbeTec.Models
{
    /// <summary>
    /// Data structured for speading up access from the webservice
    /// </summary>
    public class PostageApiData
    {
        /// <summary>
        /// Length of chunk which is processed
        /// Postage ordering batch processing has a limit of 100 orders
        /// </summary>
        private const int CHUNK_LENGTH = 100;

        /// <summary>
        /// Orders selected for processing
        /// </summary>
        public IOrder[] Orders { get; set; }

        /// <summary>
        /// Orders request data split into a batch
        /// </summary>
        public BatchProcessRequest[] Data {
            get;
            set;
        }

        /// <summary>
        /// Error when processing single order
        /// </summary>
        public Dictionary<int, string> DataError { get; set; } = new Dictionary<int, string>();

        /// <summary>
        /// Orders upgraded from second class to first
        /// </summary>
        public int[] UpgradedOrderIds { get; set; } = Array.Empty<int>();

        /// <summary>
        /// Number of orders allowed to be processed
        /// </summary>
        public readonly int _orderCount;

        /// <summary>
        /// Currently processed order's number in shipment
        /// </summary>
        public readonly int? _currentItem;

        /// <summary>
        /// Constructor which expects orders to be grouped by their printing aisles
        /// </summary>
        /// <param name="ordersByAisles">Orders group by aisles</param>
        public PostageApiData(Dictionary<int, List<IOrder>> ordersByAisles)
        {
            // Flattens the aisle groups in dictionary order, so orders of one aisle stay together;
            // an empty dictionary gives zero orders and no batches.
            Orders = ordersByAisles.SelectMany(t => t.Value).ToArray();
            // In this constructor the batch size is the whole selection, so every order reports
            // the same total.
            _orderCount = Orders.Length;
        }

        /// <summary>
        /// Constructor which needs to know order chunk info
        /// </summary>
        /// <param name="order">Order</param>
        /// <param name="batchCount">Batch chunk count</param>
        /// <param name="currentItem">Current batch number</param>
        public PostageApiData(IOrder order, int batchCount, int currentItem)
        {
            Orders = new IOrder[] { order };
            // A single order still reports the size of the run it belongs to, so labels print as
            // item X of the full run rather than 1 of 1.
            _orderCount = batchCount;
            _currentItem = currentItem;
        }

        /// <summary>
        /// Process batch, select data for web service calls and return request data
        /// </summary>
        /// <returns>Batch process request array</returns>
        public BatchProcessRequest[] GetRequestData()
        {
            // Rebuilds Data on every call, so repeated calls re-run courier selection and parcel
            // updates for every order.
            ProcessBatch();
            return Data;
        }

        /// <summary>
        /// Check for possible oversized orders, valid addresses and appropriate postage causes
        /// Allows to split order processing into separate chunks
        /// </summary>
        private void ProcessBatch()
        {
            var data = new List<BatchProcessRequest>();
            var upgradedList = new List<int>();

            // Counts finished chunks of CHUNK_LENGTH; the loop runs until the skipped count covers
            // every order, e.g. 250 orders give chunks of 100, 100 and 50.
            var entireChunkCount = 0;
            // Running item number across all chunks, starting at 1; it only advances for orders
            // that converted, so failed orders leave no gaps.
            var batchCount = 1;

            while (Orders.Length > (CHUNK_LENGTH * entireChunkCount))
            {
                var batch = new BatchProcessRequest { Orders = new List<Order>() };
                // Take is capped at the remaining count, so the last chunk holds only what is
                // left; Take alone would give the same result.
                foreach (var localOrder in Orders.Skip(CHUNK_LENGTH * entireChunkCount).Take(Math.Min(Orders.Skip(CHUNK_LENGTH * entireChunkCount).Count(), CHUNK_LENGTH)))
                {
                    try
                    {
                        var order = processOrder(localOrder, batchCount, out var upgrade);
                        batch.Orders.Add(order);
                        batchCount++;
                        if (upgrade)
                        {
                            upgradedList.Add(localOrder.Id);
                        }
                    }
                    catch (ApiException e)
                    {
                        // Dictionary.Add throws on a duplicate order id, and that exception is not
                        // caught here, so the same order must not appear twice in Orders.
                        DataError.Add(localOrder.Id, e.ErrorContent.ToString());
                        Log.Exception(e);
                    }
                    catch (Exception e)
                    {
                        DataError.Add(localOrder.Id, e.Message);
                        Log.Exception(e);
                    }
                }
                // Test mode is read once per chunk, so every order in a chunk shares the same
                // flag.
                batch.TestMode = Main.instance.settingRepo.Get().CourierTestMode;
                // A chunk is added even when every order in it failed, which leaves a batch with
                // an empty order list.
                data.Add(batch);
                entireChunkCount++;
            }
            Data = data.ToArray();
            UpgradedOrderIds = upgradedList.ToArray();
        }

        /// <summary>
        /// Process entire order domain model to order service parcel request model
        /// </summary>
        /// <param name="localOrder">Order domain model</param>
        /// <param name="itemNo">Order number within batch</param>
        /// <param name="upgraded">Success of second class to first auto upgrade check variable</param>
        /// <returns>Postage ordering service request order model</returns>
        private Order processOrder(IOrder localOrder, int itemNo, out bool upgraded)
        {
            var systemSettings = Main.instance.settingRepo.Get();

            var order = new Order
            {
                Id = localOrder.Id,
                Created = localOrder.Created,
                TotalPrice = (double)localOrder.TotalPrice,
                PaymentType = (localOrder.PaymentType == IDataAccess.Enums.PaymentType.Paypal ? "PP" : (
                localOrder.PaymentType == IDataAccess.Enums.PaymentType.Affiliate ? "AP" : "")) +
                (localOrder.GiftCardUsed ? "-GC" : ""),
                Cards = processCards(localOrder.Cards),
                GiftCards = processCards(localOrder.GiftCards),
                BillingAddress = processAddress(localOrder.BillingAddress, localOrder.PaymentType == IDataAccess.Enums.PaymentType.Backoffice),
                ShippingAddress = processAddress(localOrder.ShippingAddress, localOrder.PaymentType == IDataAccess.Enums.PaymentType.Backoffice),
                Items = processItems(localOrder.Items),
                Weight = (double)localOrder.Weight + (double)new EmbeddedDataAccess.Repositories.SettingsRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken).Get().BoxAndPackagingWeight,
                ShipmentId = localOrder.Parcel.Reference,
                EmptyLabel = systemSettings.ManualLabels || Main.instance.blankLabel.Checked,
                IsDelay = localOrder.IsDelay,
                IsJiffy = localOrder.IsJiffy,
                DelayDate = localOrder.DelayDate
            };

            // This call may create or update the stored parcel, so picking a courier also writes
            // to the local database.
            var courier = Courier.GetCourierDetails(localOrder, out upgraded);
            order.CourierSettings = new Dictionary<string, object>();
            if (courier.Item2 == PelneTix.RalviLio.Core.Courier.CourierType.DPD)
            {
                // DPD always gets the instruction key, even when the text is null or empty; the
                // Royal Mail types only get a SafePlace key when there is text.
                order.CourierSettings.Add("DeliveryInstructions", localOrder.ShippingAddress.SpecialInstructions);
            }
            else if(!string.IsNullOrEmpty(localOrder.ShippingAddress.SpecialInstructions))
            {
                if(courier.Item2 == PelneTix.RalviLio.Core.Courier.CourierType.RM_INT || courier.Item2 == PelneTix.RalviLio.Core.Courier.CourierType.RM_INTTRK48)
                {
                    order.CourierSettings.Add("SafePlace", localOrder.ShippingAddress.SpecialInstructions);
                }
            }
            order.Courier = courier.Item2;
            order.Method = courier.Item3;
            order.PrintingSettings = new Dictionary<string, object>()
            {
                { "BackgroundColor", Courier.PickingSheetBgColor(courier.Item1, localOrder.IsGiftWrapped) },
                { "CourierBanner", Courier.PickingSheetBanner(courier.Item1)}
            };

            order.NumberInBatch = _orderCount;
            // A fixed item number from the single-order constructor takes precedence over the
            // running count.
            order.CurrentBatchNumber = _currentItem != null ? _currentItem.Value : itemNo;

            // Only back-office orders print the billing address, with the United Kingdom line
            // removed so home addresses stay short.
            var printedAddress = localOrder.PaymentType == IDataAccess.Enums.PaymentType.Backoffice ? localOrder.BillingAddress.PrintForWeb().Replace("\nUnited Kingdom","") : "";
            // A non-blank override replaces the sender text entirely; otherwise the name is
            // followed by the printed address, with newlines turned into HTML breaks.
            order.SenderLabelText = !string.IsNullOrWhiteSpace(localOrder.CustomerAddressLabelOverride) ? localOrder.CustomerAddressLabelOverride : (localOrder.BillingAddress.Name + (string.IsNullOrWhiteSpace(printedAddress) ? "" : "<br>" + printedAddress.Replace("\n", "<br>")));

            return order;
        }

        /// <summary>
        /// Process domain item model to web service item request model
        /// </summary>
        /// <param name="localItems">Order items from domain model</param>
        /// <returns>Order service item request model</returns>
        private List<Item> processItems(List<IItem> localItems)
        {
            // Sorts items for picking: those with a sector come first, ordered by sector then
            // number; blank codes and blank child names go last within each group.
            localItems = localItems.OrderBy(o => string.IsNullOrEmpty(o.Sector)).ThenBy(o => o.Sector).ThenBy(o => o.SectorNumber).ThenBy(g => string.IsNullOrWhiteSpace(g.ProductCode)).ThenBy(g => g.ProductCode).ThenBy(g => string.IsNullOrWhiteSpace(g.ChildName)).ThenBy(g => g.ChildName).ToList();

            return localItems.Select(i => new Item
            {
                Name = i.Name,
                Sector = i.Sector + i.SectorNumber,
                GiftWrap = i.GiftWrap,
                ChildName = i.ChildName,
                Message = i.Message,
                Weight = i.Weight,
                CountryOfOrigin = i.CountryOfOrigin,
                DescriptionOfGoods = i.DescriptionOfGoods,
                Value = (double)i.Price
            }).ToList();
        }

        /// <summary>
        /// Extract card name, message and child's name from card object
        /// </summary>
        /// <param name="localCards">Source domain cards</param>
        /// <returns>Cards used in ordering service requests</returns>
        private List<Card> processCards(List<ICard> localCards)
        {
            return localCards.Select(c => new Card
            {
                ChildName = c.ChildName,
                Message = c.Message,
                CardName = c.CardName
            }).ToList();
        }

        /// <summary>
        /// Process address domain model to address service model
        /// </summary>
        /// <param name="localAddress">Characteristics and user info which allows known the physical polacement of a user</param>
        /// <returns>Address module used in order address</returns>
        private Address processAddress(IAddress localAddress, bool showPrintedAddress = false)
        {
            return new Address
            {
                Name = localAddress.Name,
                Email = localAddress.Email,
                PhoneNumber = localAddress.PhoneNumber != null && localAddress.PhoneNumber.Length > 20 ? "" : localAddress.PhoneNumber,
                PrintedAddress = showPrintedAddress ? localAddress.PrintForWeb().Replace("\nUnited Kingdom", "") : "",
                AddressLine1 = localAddress.AddressLines != null && localAddress.AddressLines.Length > 0 ? localAddress.AddressLines[0] : null,
                AddressLine2 = localAddress.AddressLines != null && localAddress.AddressLines.Length > 1 ? localAddress.AddressLines[1] : null,
                AddressLine3 = localAddress.AddressLines != null && localAddress.AddressLines.Length > 2 ? localAddress.AddressLines[2] : null,
                Town = localAddress.City,
                Postcode = localAddress.Postcode,
                Country = localAddress.Country
            };
        }
    }
}
