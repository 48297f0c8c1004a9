/*
 * Runs an order sync and refreshes the warning grid, coordinated through two flags on
 * Main.instance. SyncOrders skips when a sync is running or an overwrite is waiting.
 * SyncOrdersOverwrite marks itself as waiting, which blocks new ordinary syncs, and polls every
 * 500 ms until the running sync ends before it syncs. Errors are logged, and each flag is cleared
 * in finally.
 */
using EmbeddedDataAccess.Repositories;
using PelneTix.RalviLio.Core.Facades;
using System;
using System.Threading;

namespace FenbeTec.Services
{
    public class SyncingOrderService
    {
        private readonly OrderRepository orderRepo;

        // Makes checking and setting the two sync flags one step, so two syncs never both run.
        private static readonly object flagsLock = new object();

        public SyncingOrderService()
        {
            orderRepo = new OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);
        }

        public void SyncOrders()
        {
            lock (flagsLock)
            {
                if (Main.instance.SyncingOrders || Main.instance.orderSyncWaiting)
                {
                    return;
                }

                Main.instance.SyncingOrders = true;
            }

            try
            {
                orderRepo.SyncOrders();
                Repository.RefreshWarningGrid();
            }
            catch (Exception e)
            {
                Log.Error("Error while syncing orders", e);
            }
            finally
            {
                Main.instance.SyncingOrders = false;
            }
        }

        public void SyncOrdersOverwrite()
        {
            lock (flagsLock)
            {
                Main.instance.orderSyncWaiting = true;
            }
            try
            {
                // This read is outside the lock, but once the waiting flag is set no new ordinary
                // sync can set SyncingOrders.
                while (Main.instance.SyncingOrders)
                {
                    Thread.Sleep(500);
                }

                orderRepo.SyncOrders();

                Repository.RefreshWarningGrid();
            }
            catch (Exception e)
            {
                Log.Error("Error while syncing orders", e);
            }
            finally
            {
                Main.instance.orderSyncWaiting = false;
            }
        }
    }
}
