/*
 * Turns scanned order ids into batch items that move an order from Printed to Complete, keeping
 * each item in one of three lists bound to the main form. ProcessScan adds an item to the
 * processing list. A background worker then locks the order, checks its status and changes it. Its
 * completion handler moves the item to the complete or error list and frees the order. resetBatch
 * and loadOlderBatch replace the batch and rebind the lists, and both refuse while any item is
 * still processing.
 */
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading;
using BatchItemStatus = IDataAccess.Enums.BatchItemStatus;
using IBatch = IDataAccess.Models.IBatch;
using IBatchItem = IDataAccess.Models.IBatchItem;
using IOrder = IDataAccess.Models.IOrder;

namespace FenbeTec
{
    public class Scanner
    {
        public string barcodeInput { get; set; }
        public bool BarcodeScanInputInitialised { get; set; }
        public bool scanningMode { get; set; }
        /// <summary>
        /// Set true only by loadOlderBatch; the constructor and every resetBatch call, refused or
        /// not, clear it.
        /// </summary>
        public bool isOlderBatch { get; private set; }

        /// <summary>
        /// Each list is a DataSource on the main form, so replacing an instance, as resetBatch and
        /// loadOlderBatch do, must be followed by rebinding.
        /// </summary>
        private BindingList<IBatchItem> batchItemsProcessing = new BindingList<IBatchItem>();
        private BindingList<IBatchItem> batchItemsComplete = new BindingList<IBatchItem>();
        private BindingList<IBatchItem> batchItemsError = new BindingList<IBatchItem>();
        /// <summary>
        /// Holds only the most recent accepted scan, so scanning 5 then 5 marks the second as a
        /// repeat, while 5, 6, 5 processes order 5 twice.
        /// </summary>
        private string LastProcessed;

        /// <summary>
        /// These field initialisers read Main.instance.dbPath and the user token, so Main.instance
        /// must be set before any Scanner is created.
        /// </summary>
        private EmbeddedDataAccess.Repositories.BatchScanningRepository batchRepo =
            new EmbeddedDataAccess.Repositories.BatchScanningRepository(Main.instance.dbPath,
                Properties.Settings.Default.UserToken);

        /// <summary>
        /// Passed by ref to the batch repository calls, so those calls can replace this reference.
        /// </summary>
        private IBatch batch;

        private EmbeddedDataAccess.Repositories.OrderRepository orderRepo =
            new EmbeddedDataAccess.Repositories.OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);

        /// <summary>
        /// With all three lists empty and batch still null, resetBatch takes its first-time path,
        /// which creates the batch and sets up the form bindings.
        /// </summary>
        public Scanner()
        {
            scanningMode = false;
            isOlderBatch = false;
            resetBatch();
        }

        public void ProcessScan(string scannedValue)
        {
            // Input that is not an integer, such as "12a", records nothing; it only plays the
            // error sound and shows a message.
            if (int.TryParse(scannedValue, out var result))
            {
                if (LastProcessed != scannedValue)
                {
                    LastProcessed = scannedValue;
                    // The item is created and listed before any order work starts, so it shows in
                    // the processing list while the worker runs.
                    var item = batchRepo.NewBatchItem(ref batch, result, OrderStatus.Complete);
                    batchItemsProcessing.Add(item);

                    System.Windows.Forms.Application.DoEvents();

                    var worker = new BackgroundWorker();
                    worker.DoWork += (sender2, args) =>
                    {
                        // Every item therefore stays in the processing list for at least five
                        // seconds, and resetBatch and loadOlderBatch keep refusing for that time.
                        Thread.Sleep(5000);

                        IOrder order = null;

                        try
                        {
                            // A 404 or 409 response becomes a message; any other exception leaves
                            // DoWork and arrives as args.Error in the completion handler.
                            order = orderRepo.GetLocked(item.OrderId);
                        }
                        catch (WebException ex) when (ex.Response is HttpWebResponse response &&
                                                      response.StatusCode == HttpStatusCode.NotFound)
                        {
                            args.Result = "Unrecognised Order";
                            return;
                        }
                        catch (WebException ex) when (ex.Response is HttpWebResponse response &&
                                                      response.StatusCode == HttpStatusCode.Conflict)
                        {
                            args.Result = "Order is in use by another app";
                            return;
                        }

                        if (order == null)
                        {
                            args.Result = "Error Retreiving the order";
                            return;
                        }

                        // The checks run in this order, so an order that is already Complete
                        // reports that first, and a Pending order falls through to the not-Printed
                        // message.
                        if (order.Status == item.RequestedStatus)
                        {
                            args.Result = "Order is already set to required status";
                            return;
                        }

                        if (order.Status == OrderStatus.Cancelled)
                        {
                            args.Result =
                                "Order is Cancelled, if you want to proceed with that order please set it back to printed or pending";
                            return;
                        }

                        if (order.Status != OrderStatus.Printed)
                        {
                            args.Result = "Order is not set to Printed so it can not be Completed";
                            return;
                        }

                        // Only this path leaves args.Result null, which the completion handler
                        // treats as success.
                        orderRepo.ChangeOrderStatus(item.OrderId, item.RequestedStatus, true);

                    };
                    worker.RunWorkerCompleted += (sender3, args) =>
                    {
                        if (args.Error != null)
                        {
                            Log.Exception(args.Error);
                        }

                        // An exception's message wins over any Result string; a null outcome means
                        // the status change went through.
                        var outcome = args.Error != null ? args.Error.Message : args.Result;

                        if (outcome == null)
                        {
                            batchItemsComplete.Add(batchRepo.setBatchItemComplete(ref batch, item.id));

                            // Single finds the item in the same list it was added to, because both
                            // batch-switching methods refuse while this list is non-empty.
                            batchItemsProcessing.RemoveAt(
                                batchItemsProcessing.IndexOf(batchItemsProcessing.Single(i => i.id == item.id)));
                        }
                        else
                        {
                            batchItemsError.Add(batchRepo.setBatchItemError(ref batch, item.id,
                                outcome.ToString()));

                            batchItemsProcessing.RemoveAt(
                                batchItemsProcessing.IndexOf(batchItemsProcessing.Single(i => i.id == item.id)));
                        }

                        // The order is freed on every outcome, including failed lookups and
                        // rejected statuses.
                        orderRepo.Free(item.OrderId, true);
                        System.Windows.Forms.Application.DoEvents();
                    };
                    worker.RunWorkerAsync();

                }
                else
                {
                    // A repeated scan never touches the order; it is recorded as a batch item and
                    // marked as an error at once.
                    var item = batchRepo.NewBatchItem(ref batch, result, OrderStatus.Complete);
                    batchItemsProcessing.Add(item);

                    System.Windows.Forms.Application.DoEvents();

                    var index = batchItemsProcessing.IndexOf(batchItemsProcessing.Single(i => i.id == item.id));
                    batchItemsError.Add(batchRepo.setBatchItemError(ref batch, item.id,
                        "Order scanned twice so ignore second time"));
                    batchItemsProcessing.RemoveAt(index);

                    System.Windows.Forms.Application.DoEvents();
                }

            }
            else
            {
                ScanHelper.MakeErrorSound();
                System.Windows.Forms.MessageBox.Show("Sorry this orderid is not valid");
            }
        }

        /// <summary>
        /// Refuses while any item is still processing, as that item finishes against the current
        /// batch. Only Complete and Error items are reloaded. The processing list and its binding
        /// are left as they are.
        /// </summary>
        public void loadOlderBatch(int id)
        {
            if (isProcessing)
            {
                System.Windows.Forms.MessageBox.Show("Batch still processing please wait it fininishes");
                return;
            }
            scanningMode = false;
            isOlderBatch = true;
            batch = batchRepo.getBatchById(id);

            batchItemsComplete = new BindingList<IBatchItem>(batch.BatchItems
                .Where(t => t.Status == BatchItemStatus.Complete).ToList());
            batchItemsError = new BindingList<IBatchItem>(batch.BatchItems.Where(t => t.Status == BatchItemStatus.Error)
                .ToList());

            Main.instance.completedScanList.DataSource = batchItemsComplete;
            Main.instance.errorScanList.DataSource = batchItemsError;
            System.Windows.Forms.Application.DoEvents();
        }

        public void resetBatch()
        {
            // Cleared before the processing check, so isOlderBatch is false even when the reset is
            // refused.
            isOlderBatch = false;
            if (isProcessing)
            {
                System.Windows.Forms.MessageBox.Show("Batch still processing please wait it fininishes");
                return;
            }

            if (isInBatch)
            {
                // An item in any list means the batch was used, so a fresh batch and fresh lists
                // replace the old ones and are rebound.
                batch = batchRepo.NewBatch();
                batchItemsProcessing = new BindingList<IBatchItem>();
                batchItemsComplete = new BindingList<IBatchItem>();
                batchItemsError = new BindingList<IBatchItem>();

                Main.instance.currentScanList.DataSource = batchItemsProcessing;
                Main.instance.completedScanList.DataSource = batchItemsComplete;
                Main.instance.errorScanList.DataSource = batchItemsError;
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                // On the constructor's call batch is null, so the batch is created and the
                // bindings are set up; later calls with empty lists keep the existing batch.
                if (batch == null)
                {
                    batch = batchRepo.NewBatch();
                    Main.instance.currentScanList.DataSource = batchItemsProcessing;
                    Main.instance.currentScanList.DisplayMember = "Display";
                    Main.instance.currentScanList.ValueMember = "OrderId";

                    Main.instance.completedScanList.DataSource = batchItemsComplete;
                    Main.instance.completedScanList.DisplayMember = "Display";
                    Main.instance.completedScanList.ValueMember = "OrderId";

                    Main.instance.errorScanList.DataSource = batchItemsError;
                    Main.instance.errorScanList.DisplayMember = "Display";
                    Main.instance.errorScanList.ValueMember = "OrderId";

                }
            }
        }

        /// <summary>
        /// Both batch-switching methods check this before replacing the lists.
        /// </summary>
        public bool isProcessing => batchItemsProcessing.Any();

        public bool isInBatch
        {
            get
            {
                if (!batchItemsProcessing.Any() && !batchItemsComplete.Any() &&
                    !batchItemsError.Any()) return false;

                return true;
            }
        }
    }

}
