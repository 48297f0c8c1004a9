using System;
using System.Linq;
using EmbeddedDataAccess.Repositories;
using FenbeTec;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The sync from the website and the unprocessed and warnings lists.
    /// </summary>
    [Collection("Core")]
    public class OrderTests : IClassFixture<Desk>
    {
        private readonly Desk desk;

        public OrderTests(Desk desk) => this.desk = desk;

        [Fact]
        public void Sync_BringsNewAndChangedOrdersAndMovesTheLastSyncOn() => desk.Run(() =>
        {
            // This repository is opened on the program's own database with the token Desk signs in
            // with, so it reads the settings that the sync writes.
            var settings = new SettingsRepository(desk.Main.dbPath, "desk-token-1");
            var lastSync = settings.Get().LastOrdersSync;
            // The order is cloned first, so that setting Id below does not also renumber order
            // 1001 on the site.
            var added = (JObject)desk.Site.Order(1001).DeepClone();
            added["Id"] = 1100;
            // Dating the order now makes it later than the stored LastOrdersSync.
            added["LastUpdated"] = DateTime.Now;
            desk.Site.Orders.Add(added);
            desk.Site.Order(1002)["ShippingAddress"]["City"] = "Whitby";
            desk.Site.Order(1002)["LastUpdated"] = DateTime.Now;

            desk.Main.syncService.SyncOrders();

            var local = desk.Orders.GetNonComplete();
            Assert.Contains(local, o => o.Id == 1100);
            Assert.Equal("Whitby", local.Single(o => o.Id == 1002).ShippingAddress.City);
            // The comparison is strictly greater, so the sync must have written a new time.
            Assert.True(settings.Get().LastOrdersSync > lastSync);
        });

        [Fact]
        public void Lists_SplitOrdersByWarningAndAttentionAndFilterById() => desk.Run(() =>
        {
            Repository.RefreshUnprocessedTab();
            Repository.RefreshWarningGrid();

            var warnings = Desk.Ids(desk.Main.dgvWarnings);
            var unprocessed = Desk.Ids(desk.Main.dgvUnprocessed);
            // The ids are sorted because only the membership of the warnings grid is checked, not
            // its display order.
            Assert.Equal(new[] { 1009, 1010, 1017 }, warnings.OrderBy(i => i));
            // Order 1009 is expected in both grids, while 1010 is expected in the warnings grid
            // only.
            Assert.DoesNotContain(1010, unprocessed);
            Assert.Contains(1009, unprocessed);

            desk.Main.UnprocessedFilter.Text = "1009";
            Assert.Equal(new[] { 1009 }, Desk.Ids(desk.Main.dgvUnprocessed));
            // The filter is cleared because later tests of this class share the same window.
            desk.Main.UnprocessedFilter.Text = "";
        });
    }
}
