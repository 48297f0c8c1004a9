using System;
using System.Collections.Generic;
using System.Linq;
using IApi;
using IDataAccess.Models;
using LiteDB;
using MelroRex;
using PelneTix.RalviLio.Core.Enums;

namespace EmbeddedDataAccess.Repositories
{
    /// <summary>
    /// The local copy of the shop's orders, kept in step with the website. Each call opens and
    /// disposes its own LiteDatabase; filters run in memory, as LiteDB compares enums by their
    /// stored names.
    /// </summary>
    public class OrderRepository : BaseRepository
    {
        private const string COLLECTION_NAME = "Orders";

        protected IOrderApiController orderApi;
        protected IParcelApiController parcelApi;

        public OrderRepository(ConnectionString dbPath, string apiToken) : base(dbPath, apiToken)
        {
            orderApi = new OrderApiController(apiToken);
            parcelApi = new ParcelApiController(apiToken);
        }

        /// <summary>
        /// Brings the orders changed since the stored LastOrdersSync, adding new ones and replacing
        /// changed ones, then moves LastOrdersSync on to the time the request was made.
        /// </summary>
        public void SyncOrders()
        {
            var settingRepo = new SettingsRepository(DBPath, ApiToken);
            var settings = settingRepo.Get();
            // Taken before the request, so an order changed while it runs comes again next time.
            var syncTime = DateTime.Now;

            var orders = orderApi.GetOrders(settings.LastOrdersSync).Select(o => new Models.Order(o)).ToList();
            using (var d = new LiteDatabase(DBPath))
            {
                d.GetCollection<Models.Order>(COLLECTION_NAME).Upsert(orders);
            }

            settings.LastOrdersSync = syncTime;
            settingRepo.Update(settings);
        }

        public List<IOrder> GetNonComplete()
        {
            using (var d = new LiteDatabase(DBPath))
            {
                return d.GetCollection<Models.Order>(COLLECTION_NAME).FindAll().Where(o => o.Status != OrderStatus.Complete).ToList<IOrder>();
            }
        }

        /// <summary>
        /// The latest completed orders, most recently updated first.
        /// </summary>
        public List<IOrder> GetCompleted(int count)
        {
            using (var d = new LiteDatabase(DBPath))
            {
                return d.GetCollection<Models.Order>(COLLECTION_NAME).FindAll().Where(o => o.Status == OrderStatus.Complete)
                    .OrderByDescending(o => o.LastUpdated).Take(count).ToList<IOrder>();
            }
        }

        /// <summary>
        /// The local orders with the given ids; ids not held locally are left out.
        /// </summary>
        public List<IOrder> GetOrders(HashSet<int> orderIds, bool nonCompleteOnly)
        {
            using (var d = new LiteDatabase(DBPath))
            {
                return d.GetCollection<Models.Order>(COLLECTION_NAME).FindAll()
                    .Where(o => orderIds.Contains(o.Id) && (!nonCompleteOnly || o.Status != OrderStatus.Complete)).ToList<IOrder>();
            }
        }

        /// <summary>
        /// Printed orders waiting to be scanned as complete.
        /// </summary>
        public int GetPendingCount()
        {
            using (var d = new LiteDatabase(DBPath))
            {
                return d.GetCollection<Models.Order>(COLLECTION_NAME).FindAll().Count(o => o.Status == OrderStatus.Printed);
            }
        }

        /// <summary>
        /// Drops completed orders not updated for ten days; orders still to be handled stay.
        /// </summary>
        public void CleanupOrders()
        {
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Order>(COLLECTION_NAME);
                foreach (var order in col.FindAll().Where(o => o.Status == OrderStatus.Complete && o.LastUpdated <= DateTime.Now.AddDays(-10)).ToList())
                {
                    col.Delete(order.Id);
                }
            }
        }

        public IOrdersCounts GetRemoteCounts(string tagCompoundsJson)
        {
            return new Models.OrdersCounts(orderApi.GetCounts(tagCompoundsJson));
        }

        /// <summary>
        /// Locks the order at the website and returns it; the local copy is replaced with it. A
        /// WebException tells an unknown order (404) or one in use by another app (409).
        /// </summary>
        public IOrder GetLocked(int orderId)
        {
            var order = new Models.Order(orderApi.GetLockedOrder(orderId, null));
            Save(order);
            return order;
        }

        /// <summary>
        /// Sets the status at the website, then on the local copy when there is one.
        /// </summary>
        public void ChangeOrderStatus(int orderId, OrderStatus status, bool isContinuationOfPreviousRequest = false)
        {
            orderApi.UpdateStatus(orderId, status, isContinuationOfPreviousRequest);
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Order>(COLLECTION_NAME);
                var order = col.FindById(orderId);
                if (order != null)
                {
                    order.Status = status;
                    col.Update(order);
                }
            }
        }

        /// <summary>
        /// Sends the shipping name and address to the website, then changes the local copy.
        /// </summary>
        public void UpdateAddress(int orderId, string[] addressLines, string firstName, string lastName, string city, string postcode)
        {
            orderApi.UpdateAddress(orderId, addressLines, firstName, lastName, city, postcode);
            using (var d = new LiteDatabase(DBPath))
            {
                var col = d.GetCollection<Models.Order>(COLLECTION_NAME);
                var order = col.FindById(orderId);
                if (order != null)
                {
                    var address = (Models.Address)order.ShippingAddress;
                    address.AddressLines = addressLines;
                    address.FirstName = firstName;
                    address.LastName = lastName;
                    address.City = city;
                    address.Postcode = postcode;
                    col.Update(order);
                }
            }
        }

        /// <summary>
        /// Releases this app's lock on one order.
        /// </summary>
        public void Free(int orderId, bool isContinuationOfPreviousRequest = false)
        {
            orderApi.FreeOrder(orderId, isContinuationOfPreviousRequest);
        }

        /// <summary>
        /// Releases every order this user has locked.
        /// </summary>
        public void Free()
        {
            orderApi.FreeOrders();
        }

        /// <summary>
        /// Creates the order's parcel at the website and gives the order (and its local copy) the
        /// new parcel.
        /// </summary>
        public void CreateParcel(ref IOrder order)
        {
            ((Models.Order)order).Parcel = new Models.Parcel(parcelApi.Create(order.Id));
            Save(order);
        }

        /// <summary>
        /// Records the error against the order's parcel at the website and locally; the order must
        /// have a parcel.
        /// </summary>
        public void SetParcelErrorMessage(ref IOrder order, string errorMessage)
        {
            parcelApi.UpdateError(order.Id, errorMessage);
            ((Models.Parcel)order.Parcel).ErrorMessage = errorMessage;
            Save(order);
        }

        /// <summary>
        /// Records the carrier and postage type of the order's parcel at the website and locally;
        /// the order must have a parcel.
        /// </summary>
        public void UpdateParcelCarrier(ref IOrder order, ParcelCarrier carrier, PostageType shippingType)
        {
            parcelApi.UpdateCarrier(order.Id, carrier, shippingType);
            var parcel = (Models.Parcel)order.Parcel;
            parcel.Carrier = carrier;
            parcel.ShippingType = shippingType;
            Save(order);
        }

        private void Save(IOrder order)
        {
            using (var d = new LiteDatabase(DBPath))
            {
                d.GetCollection<Models.Order>(COLLECTION_NAME).Upsert((Models.Order)order);
            }
        }
    }
}
