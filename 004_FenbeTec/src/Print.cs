/*
 * Drives the printing of warehouse orders. A batch run locks the selected orders on the server,
 * refreshes the local copies, groups them into aisle buckets and sends each order's picking sheet
 * and label sheets to the printer. A single-order path reprints one order, asking the user first
 * when its status would change. processPrinting calls sortOrderByAisle, then the postage service's
 * BatchRequest, then PrintOrder for each order, with a cover sheet before each non-empty bucket;
 * ReprintOrder calls PrintOrder directly. Both paths share the order repository, release its
 * locks, and report results through dialogs on Main.instance.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using IApi.Exceptions;
using IDataAccess.Enums;
using IDataAccess.Models;
using PdfToImage;
using Squirrel;
using PelneTix.RalviLio.Core;
using PelneTix.RalviLio.Core.Courier.Exceptions;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Models;
using FenbeTec.Classes;
using FenbeTec.Facades;
using Config = FenbeTec.Facades.Config;
using FenbeTec.Services;

namespace FenbeTec
{
    /// <summary>
    /// The repositories are built in field initializers, which run before the constructor body, so
    /// Main.instance and its dbPath must already be set when a Print is created.
    /// </summary>
    public class Print
    {
        /// <summary>
        /// Used for image version of the pdf
        /// </summary>
        PDFConvert converter = new PDFConvert();
        /// <summary>
        /// Cleared at the start of every batch run and read before each order in processPrinting's
        /// loop, so setting it only affects the run in progress.
        /// </summary>
        public bool stopRequested { get; set; }

        private System.Drawing.Image imageToPrint { get; set; }

        private bool IncludeBatchDetails { get; set; }

        /// <summary>
        /// Holds the number of locked order ids in the current batch. It is the total in the
        /// progress display and the batchCount passed to the picking-sheet request; ReprintOrder
        /// sets it to 1.
        /// </summary>
        private int numberPrinting;

        /// <summary>
        /// Produces the picking, label and cover sheet PDFs and runs the batch postage request;
        /// created once per Print in the constructor.
        /// </summary>
        private readonly PostageOrderingService _postageOrdering;

        //repositories for printing
        private EmbeddedDataAccess.Repositories.OrderRepository orderRepo =
            new EmbeddedDataAccess.Repositories.OrderRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);

        private EmbeddedDataAccess.Repositories.AisleRepository aisleRepo =
            new EmbeddedDataAccess.Repositories.AisleRepository(Main.instance.dbPath, Properties.Settings.Default.UserToken);

        public Print()
        {
            PrintHelper.checkPrinterOn();
            _postageOrdering = new PostageOrderingService();
        }

        /// <summary>
        /// Builds every print job for one order and sends them in a single printDoc call, so a
        /// failure while generating any sheet means none of that order's sheets print. It returns
        /// true whenever it returns at all. Every failure other than an InvalidRequestException
        /// from the picking sheet is logged, appended to the parcel's error message and rethrown
        /// wrapped, and callers rely on that exception to detect failure. upgraded stays false when
        /// pick sheets are skipped.
        /// </summary>
        public bool PrintOrder(IOrder order, out bool upgraded,int batchCount,int currentItem, bool printPickSheets = true, bool printLabels = true)
        {
            var settings = Main.instance.settingRepo.Get();
            upgraded = false;

            Profiler.StartTask("*** Printing order " + order.Id, true);
            
            List<PrintJob> list = new List<PrintJob>();

            // The error paths below read order.Parcel.ErrorMessage, so a missing parcel is created
            // first. CreateParcel takes order by ref, so the local reference can be replaced.
            if (order.Parcel == null)
            {
                orderRepo.CreateParcel(ref order);
            }

            if (printPickSheets)
            {
                try
                {
                    byte[] sheet = _postageOrdering.GetPickingSheet(order, batchCount, currentItem, out upgraded);
                    
                    // The picking sheet goes to the picking tray in colour and is always the first
                    // job in the list.
                    list.Add(new PrintJob()
                    {
                        pdfData = sheet,
                        filename = order.Id + "-pickingsheet",
                        tray = settings.PickingTrayName,
                        grayscale = false,
                    });
                }
                catch (InvalidRequestException)
                {
                    //Ignore International pdf errors
                }
                catch (Exception ex)
                {
                    // The new message is added on a new line after whatever error text the parcel
                    // already had, and then the failure is rethrown.
                    Log.Exception(ex);
                    orderRepo.SetParcelErrorMessage(ref order, order.Parcel.ErrorMessage + "\r\n" + ex.Message);
                    throw new Exception("Error Creating picking sheet Job", ex);
                }
            }
            // Label sheets are skipped entirely when the caller passes printLabels false or the
            // configuration turns label sheets off.
            if (printLabels && !Config.DoNotPrintLabelSheet)
            {
                // The sheet count is the ceiling of LabelCount*2 over 15. Decimal division keeps
                // the fraction so Ceiling can round it up: 7 labels give 14/15 and one sheet, 8
                // labels give 16/15 and two sheets, and 0 labels give zero sheets.
                int numberSheet = Convert.ToInt32(Math.Ceiling( Convert.ToDecimal(order.LabelCount*2) / Convert.ToDecimal(15)));
                if (numberSheet == 0)
                {
                    Profiler.Mark("No Label Sheet Needed");
                }
                else
                {
                    // Sheets are counted from 1. r is passed to getLabels and also becomes the
                    // suffix of the job's file name.
                    for (int r = 1; r <= numberSheet; r++)
                    {
                        try
                        {
                            // The sheet's slots go to the service in pairs: a name slot and the message after it.
                            var labels = order.getLabels(r);
                            // Pairs are built as (labels[0], labels[1]), (labels[2], labels[3])
                            // and so on. With an odd length such as 5, (5 + 1) / 2 gives three
                            // pairs, and the last pair gets an empty second value.
                            byte[] sheet = _postageOrdering.GetLabelSheet(order.Id , Enumerable.Range(0, (labels.Length + 1) / 2).Select(i => (labels[2 * i], 2 * i + 1 < labels.Length ? labels[2 * i + 1] : "")).ToList());

                            // Each label sheet is its own job, limited to one page and printed in
                            // grayscale from the label tray.
                            list.Add(new PrintJob()
                            {
                                pdfData = sheet,
                                filename = order.Id + "-labelsheet-" + r.ToString(),
                                tray = settings.LabelTrayName,
                                maxNumberPages = 1,
                                grayscale = true
                            });
                        }
                        catch (Exception ex)
                        {
                            // The first failing sheet stops the order. Nothing from this order has
                            // been sent to the printer yet, so the jobs already built are simply
                            // dropped with the list.
                            Log.Exception(ex);
                            orderRepo.SetParcelErrorMessage(ref order, order.Parcel.ErrorMessage + "\r\n" + ex.Message);
                            throw new Exception("Error Label picking sheet Job", ex);
                        }
                    }
                }
            }

            try
            {

                // The picking sheet and then the label sheets in page order are sent together in
                // one call.
                PrintHelper.printDoc(list);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                orderRepo.SetParcelErrorMessage(ref order, order.Parcel.ErrorMessage + "\r\n" + ex.Message);
                throw new Exception("Error printing The sheets", ex);
            }

            Profiler.StopTask("*** Printing order " + order.Id, true);
            return true;
        }
        
        /// <summary>
        /// Runs a whole batch. It locks and fetches the selected orders, refreshes local data,
        /// sorts them into aisle buckets and lets the postage service reject or flag orders in one
        /// request. It then prints the remaining orders bucket by bucket and ends with a summary
        /// dialog. It returns false only when sorting fails, after calling the parameterless Free.
        /// Per-order failures are reported in the dialog, and the method still returns true.
        /// </summary>
        public bool processPrinting()
        {
            
            List<int> failedOrders = new List<int>();
            List<int> noSheetsOrderIds = new List<int>();
            stopRequested = false;
            
            Profiler.StartTask("*********** Printing Selected Orders", true);
            Profiler.ResetMark();
            Profiler.Mark("Processing printing...");
            IncludeBatchDetails = true;
            
            var ordersToPrintIds = getLockedOrderIds();
            
            // numberPrinting is taken from the id count, not from the orders loaded from the local
            // store below.
            numberPrinting = ordersToPrintIds.Count();

            //Get Latest Orders
            Main.instance.syncService.SyncOrdersOverwrite();
                       
            // The local orders are read only after the sync, so the sort and the sheets work from
            // the freshly overwritten copies.
            var ordersToPrint = orderRepo.GetOrders(new HashSet<int>(ordersToPrintIds), true);
            Profiler.Mark($"Got local orders to process ({ordersToPrint.Count})");

            var aisleSortedOrders = new Dictionary<int, List<IOrder>>();
            try
            {

                // sortOrderByAisle throws when no aisles are configured. The catch then calls the
                // parameterless Free and abandons the run before anything is printed.
                aisleSortedOrders = sortOrderByAisle(ordersToPrint);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                orderRepo.Free();
                return false;
            }

            List<int> rmSpecial;

            // DataErrors maps order ids to error text for orders the batch request rejected.
            // rmSpecial receives ids the service reports as special delivery, and upgrades found
            // during printing are appended to the same list.
            var DataErrors = _postageOrdering.BatchRequest(aisleSortedOrders, out rmSpecial);

            foreach (var error in DataErrors)
            {
                // Each rejected order is marked Error, its message is saved on the parcel and its
                // id goes to failedOrders; the print loop below skips these ids.
                var order = aisleSortedOrders.SelectMany(t => t.Value).FirstOrDefault(t => t.Id == error.Key);
                OrderHelper.setOrderStatusTo(OrderStatus.Error, error.Key, true);
                if (order.Parcel == null)
                {
                    orderRepo.CreateParcel(ref order);
                }
                orderRepo.SetParcelErrorMessage(ref order, error.Value);
                failedOrders.Add(error.Key);
            }

            // itNo is a running position across all buckets, starting at 1. It drives the progress
            // display and is passed to PrintOrder as currentItem.
            int itNo = 1;

            // sortOrderByAisle adds the buckets in print order and never removes any. This loop
            // relies on the dictionary enumerating them in that insertion order.
            foreach (var aisle in aisleSortedOrders)
            {
                //Only print Cover Page if there is something to print
                if (aisle.Value.Any())
                {
                    // A non-empty bucket gets its cover sheet unless aisle sheets are turned off
                    // in the configuration. The DataErrors filter is applied only to the orders
                    // after it.
                    if (!Config.DoNotPrintAisleSheet)
                    {
                        PrintCoverSheet(aisle.Key);
                    }
                    
                    foreach (var order in aisle.Value.Where(o => !DataErrors.Select(t => t.Key).Contains(o.Id)))
                    {
                        // Checked before each order, so a stop takes effect between orders and
                        // never interrupts one being printed. break leaves only the current
                        // bucket's loop.
                        if (stopRequested)
                        {
                            break;
                        }

                        // The lambda captures the itNo variable itself rather than its current
                        // value. Main.instance receives it to update the progress display.
                        Action action = () => Main.instance.ShowPrintProgress(itNo, numberPrinting);
                        Main.instance.InvokeBtnCancelPrint(action);


                        // printOk stays false unless PrintOrder returns. The catches use it to
                        // tell a print failure, which goes to failedOrders, from a failure after
                        // printing, such as setting the Printed status, which goes to
                        // noSheetsOrderIds.
                        bool printOk = false;

                        try
                        {
                            bool upgraded = false;
                            printOk = this.PrintOrder(order, out upgraded, numberPrinting, itNo);
                            // An upgrade reported by the picking-sheet call adds the order to the
                            // special-delivery list shown in the final dialog.
                            if (upgraded)
                            {
                                rmSpecial.Add(order.Id);
                            }
                            OrderHelper.setOrderStatusTo(OrderStatus.Printed, order.Id, true);
                        }
                        catch (CourierException ex)
                        {
                            // Messages mentioning a post code are logged at info level. Every
                            // other courier failure is logged with the exception's own level and
                            // extra data.
                            if (ex.Message.Contains("post code"))
                            {
                                Log.Info(ex, ex.ExtraData);
                            }
                            else
                            {
                                Log.Exception(ex.Level, ex, ex.ExtraData);
                            }
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, order.Id, true);
                            if (printOk == false)
                            {
                                failedOrders.Add(order.Id);
                            }
                            else
                            {
                                noSheetsOrderIds.Add(order.Id);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The same post-code split as above, for failures that are not courier
                            // exceptions and carry no level or extra data.
                            if (ex.Message.Contains("post code"))
                            {
                                Log.Info(ex);
                            }
                            else
                            {
                                Log.Exception(ex);
                            }
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, order.Id, true);
                            if (printOk == false)
                            {
                                failedOrders.Add(order.Id);
                            }
                            else
                            {
                                noSheetsOrderIds.Add(order.Id);
                            }
                        }

                        // The counter advances for every order attempted, whether it printed or
                        // failed. Each order's lock is released right after its attempt.
                        itNo += 1;

                        //to free the lock
                        orderRepo.Free(order.Id);
                    }

                }
            }


            IncludeBatchDetails = false;
            //Get Latest Orders
            Main.instance.syncService.SyncOrdersOverwrite();
            // The second sync brings the statuses set during the run back into the local data
            // before the parameterless Free. Orders in DataErrors, and orders skipped after a
            // stop, are not released one by one in the loop.
            orderRepo.Free();

            // The dialog is a warning whenever any order failed or was printed without being
            // marked. The failed list comes first, a blank line separates the two parts, and the
            // special-delivery list comes last. Without errors, a non-empty rmSpecial gets its own
            // success dialog; otherwise a plain success message is shown.
            if (failedOrders.Any() || noSheetsOrderIds.Any())
            {
                string dialogMessage = "";

                if (failedOrders.Any())
                {
                    dialogMessage = "Error Printing following Orders :" + string.Join(",", failedOrders.Select(n => n.ToString()).ToArray());
                }
                if(failedOrders.Any() && noSheetsOrderIds.Any())
                {
                    dialogMessage += Environment.NewLine + Environment.NewLine;
                }

                if (noSheetsOrderIds.Any())
                {
                    dialogMessage += "Order(s) " + string.Join(",", noSheetsOrderIds.Select(n => n.ToString()).ToArray()) + " printed correctly but haven't been marked as printed. To mark as printed, please reprint the orders and discard the new order sheet, or contact PelneTix to manually mark as printed";
                }
                // The special-delivery list is added to the warning text. Both dialogs use Distinct
                // because an id can be in the list twice, once from BatchRequest and once from an
                // upgrade.
                if(rmSpecial.Any()){
                    dialogMessage += "\r\n\r\nThe following orders in this batch are RM Special Delivery ( " + String.Join(",", rmSpecial.Distinct()) + " )";
                }
                Main.instance.ShowDialog("Warning: Errors in this Batch", MessageBoxStatus.Warning, dialogMessage);
            }
            else if (rmSpecial.Any())
            {
                Main.instance.ShowDialog("Royal Mail Special Delivery Orders", MessageBoxStatus.Success, "The following orders in this batch are RM Special Delivery ( " + String.Join(",", rmSpecial.Distinct()) + " )");
            }
            else
            {
                Main.instance.ShowDialog("Success", MessageBoxStatus.Success, "All orders printed successfully.");
            }

            Profiler.StopTask("*********** Printing Selected Orders", true);
            
            return true;
        }

        /// <summary>
        /// Prints a single order again, asking first whenever its status would change. The radio
        /// buttons decide which sheets are produced, and each branch restores the tab's UI when the
        /// user declines; an order in any other status (Complete, RequiresAttention) is not printed
        /// and a dialog says so. It returns false only when the order could not be retrieved or the
        /// reprint was declined at the blank-label question.
        /// </summary>
        public bool ReprintOrder(int orderID, Main.Tab tab)
        {

            // labels is false only when rdoLabelsOnly is checked and is passed to PrintOrder as
            // printPickSheets, while pickJobs goes in as printLabels. With rdoLabelsOnly checked
            // only label sheets print, with rdoPickSheetsOnly checked only the picking sheet
            // prints, and with neither checked both print.
            bool labels = !Main.instance.rdoLabelsOnly.Checked;
            bool pickJobs = !Main.instance.rdoPickSheetsOnly.Checked;

            //start ui process
            if (tab == Main.Tab.Unproc)
            {
                // Puts the tab that started the reprint into its printing state. Each decline path
                // below restores the same tab with the matching ShowAsNotPrinting call, which is
                // why this three-way tab check recurs.
                Main.instance.ShowAsPrintingUnproc(orderID);
            }
            else if (tab == Main.Tab.Warning)
            {
                Main.instance.ShowAsPrintingWarning(orderID);
            }
            else
            {
                Main.instance.ShowAsPrintingSingle(orderID);
            }
            // bit of profiler
            Profiler.StartTask("*** Reprinting order " + orderID, true);

            //get the order and lock it
            Profiler.Mark("*** Retreiving and locking order");
            IOrder order = null;

            try
            {
                // GetLocked locks the order; the lock is released further down once the order is
                // non-null, or below when the user declines the blank-label reprint.
                order = orderRepo.GetLocked(orderID);
                // Asked only when the blank label option is on and the parcel already has a
                // tracking code.
                if (Main.instance.blankLabel.Checked && !string.IsNullOrEmpty(order.Parcel.TrackingCode))
                {
                    var dr = System.Windows.Forms.MessageBox.Show("Order " + order.Id + " has already been printed successfully with a label.", "Would you like to proceed with reprinting without a label?", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        if (tab == Main.Tab.Unproc)
                        {
                            Main.instance.ShowAsNotPrintingUnproc();
                        }
                        else if (tab == Main.Tab.Warning)
                        {
                            Main.instance.ShowAsNotPrintingWarning();
                        }
                        else
                        {
                            Main.instance.ShowAsNotPrintingSingle();
                        }
                        orderRepo.Free(order.Id, false);
                        Profiler.StopTask("*** Reprinting order " + orderID, true);
                        return false;
                    }
                }
            }
            catch (UserMessageException ex)
            {
                // Each failure while retrieving the order ends with a dialog on the same tab,
                // stops the profiler task and returns false.
                Main.instance.ShowDialogSwitch("Server Error", MessageBoxStatus.Error, ex.UserMessage, tab);
                Profiler.StopTask("*** Reprinting order " + orderID, true);
                return false;
            }
            catch (WebException ex) when (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound)
            {
                // These filters cast ex.Response to HttpWebResponse. If that cast or the
                // StatusCode read throws, C# treats the filter as not matching, and the general
                // catch below handles the exception.
                Main.instance.ShowDialogSwitch("Unrecognised OrderId", MessageBoxStatus.Error, "Please check you enter the correct number", tab);
                Profiler.StopTask("*** Reprinting order " + orderID, true);
                return false;
            }
            catch (WebException ex) when (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Conflict)
            {
                Main.instance.ShowDialogSwitch("Order in use by another app", MessageBoxStatus.Error, "Please check you enter the correct number", tab);
                Profiler.StopTask("*** Reprinting order " + orderID, true);
                return false;
            }
            catch (Exception)
            {
                // Any other exception in the retrieval block lands here, including one from the
                // blank-label prompt.
                Main.instance.ShowDialogSwitch("Error while retreiving the order", MessageBoxStatus.Warning, "Try again, then contact PelneTix", tab);
                Profiler.StopTask("*** Reprinting order " + orderID, true);
                return false;
            }

            Profiler.Mark("*** Retreiving and locking order");

            bool dummy;
            // numberPrinting is 1, and PrintOrder gets batchCount 1 and currentItem 1, so a
            // reprint behaves as a batch of one.
            numberPrinting = 1;

            // A null order skips every status branch and the lock release, and shows only a
            // retrieval error.
            if (order != null)
            {

                // Printed orders are reprinted without a prompt and their status is left
                // unchanged; the dummy upgrade flag is ignored.
                if (order.Status == OrderStatus.Printed)
                {
                    //reprint
                    try
                    {
                        PrintOrder(order, out dummy, 1, 1, labels, pickJobs);
                        Main.instance.ShowDialogSwitch("Your order has been reprinted", MessageBoxStatus.Success, "", tab);
                    }
                    catch (UserMessageException ex)
                    {
                        Main.instance.ShowDialogSwitch("Error occured while reprinting order", MessageBoxStatus.Warning, ex.UserMessage, tab);
                    }
                    catch (Exception ex)
                    {
                        Main.instance.ShowDialogSwitch("Error occured while reprinting order", MessageBoxStatus.Warning, ex.Message, tab);
                    }
                }
                else if (order.Status == OrderStatus.Error)
                {
                    // Error orders print only after a Yes and are then set to Printed; any failure
                    // sets Error again.
                    var dr = System.Windows.Forms.MessageBox.Show("This order Has an Error with Postage Label and a blank label will be printed", "Would you like to print it?", System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            PrintOrder(order, out dummy, 1, 1, labels, pickJobs);
                            Main.instance.ShowDialogSwitch("Your order has been reprinted", MessageBoxStatus.Success, "", tab);
                            // The status is set only after PrintOrder returns and the success
                            // dialog is shown. If setting it throws, the catches below report a
                            // print failure and set Error.
                            OrderHelper.setOrderStatusTo(OrderStatus.Printed, orderID, true);
                        }
                        catch (CourierException ex)
                        {
                            Log.Exception(ex.Level, ex, ex.ExtraData);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                            Main.instance.ShowDialogSwitch("Your order Failed to print", MessageBoxStatus.Warning, ex.Message, tab);
                        }
                        catch (UserMessageException ex)
                        {
                            Log.Exception(ex);
                            Main.instance.ShowDialogSwitch("Error occured while reprinting order", MessageBoxStatus.Warning, ex.UserMessage, tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);

                        }
                        catch (Exception ex)
                        {
                            Main.instance.ShowDialogSwitch("Your order Failed to print", MessageBoxStatus.Warning, ex.Message, tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                        }
                    }
                    else
                    {
                        //notify back on ui
                        if (tab == Main.Tab.Unproc)
                        {
                            Main.instance.ShowAsNotPrintingUnproc();
                        }
                        else if (tab == Main.Tab.Warning)
                        {
                            Main.instance.ShowAsNotPrintingWarning();
                        }
                        else
                        {
                            Main.instance.ShowAsNotPrintingSingle();
                        }
                    }

                }
                else if (order.Status == OrderStatus.Unprocessed || order.Status == OrderStatus.New)
                {
                    //change order to printed and print
                    var dr = System.Windows.Forms.MessageBox.Show("This order has never been printed, this will set it to printed", "Would you like to print it?", System.Windows.Forms.MessageBoxButtons.YesNo);
                    // New and Unprocessed orders follow the same prompt, print and mark pattern as
                    // Error orders.
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {

                            PrintOrder(order, out dummy, 1, 1, labels, pickJobs);

                            Main.instance.ShowDialogSwitch("Your order has been printed", MessageBoxStatus.Success, "", tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Printed, orderID, true);
                        }
                        catch (CourierException ex)
                        {
                            Log.Exception(ex.Level, ex, ex.ExtraData);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                            Main.instance.ShowDialogSwitch("Your order Failed to print", MessageBoxStatus.Warning, ex.Message, tab);
                        }
                        catch (UserMessageException ex)
                        {
                            Log.Exception(ex);
                            Main.instance.ShowDialogSwitch("Error occured while reprinting order", MessageBoxStatus.Warning, ex.UserMessage, tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                        }
                        catch (Exception ex)
                        {
                            Log.Exception(ex);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                            Main.instance.ShowDialogSwitch("Your order Failed to print", MessageBoxStatus.Warning, ex.Message, tab);
                        }
                    }
                    else
                    {
                        //notify back on ui
                        if (tab == Main.Tab.Unproc)
                        {
                            Main.instance.ShowAsNotPrintingUnproc();
                        }
                        else if (tab == Main.Tab.Warning)
                        {
                            Main.instance.ShowAsNotPrintingWarning();
                        }
                        else
                        {
                            Main.instance.ShowAsNotPrintingSingle();
                        }
                    }

                }
                else if (order.Status == OrderStatus.Cancelled || order.Status == OrderStatus.AddressIssues)
                {
                    //check order was not cancel by mistake
                    var dr = System.Windows.Forms.MessageBox.Show("This order was " + order.Status.ToString() + " it will reset it to printed", "Would you like to reprint it?", System.Windows.Forms.MessageBoxButtons.YesNo);
                    // Cancelled and AddressIssues orders are also reset to Printed on success.
                    // There is no separate CourierException catch in this branch.
                    if (dr == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            PrintOrder(order, out dummy, 1, 1, labels, pickJobs);
                            Main.instance.ShowDialogSwitch("Your order has been printed", MessageBoxStatus.Success, "", tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Printed, orderID, true);
                        }

                        catch (UserMessageException ex)
                        {
                            Log.Exception(ex);
                            Main.instance.ShowDialogSwitch("Error occured while reprinting order", MessageBoxStatus.Warning, ex.UserMessage, tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                        }
                        catch (Exception ex)
                        {
                            Main.instance.ShowDialogSwitch("Your order Failed to print", MessageBoxStatus.Warning, ex.Message, tab);
                            OrderHelper.setOrderStatusTo(OrderStatus.Error, orderID, true);
                        }

                    }
                    else
                    {
                        //notify back on ui
                        if (tab == Main.Tab.Unproc)
                        {
                            Main.instance.ShowAsNotPrintingUnproc();
                        }
                        else if (tab == Main.Tab.Warning)
                        {
                            Main.instance.ShowAsNotPrintingWarning();
                        }
                        else
                        {
                            Main.instance.ShowAsNotPrintingSingle();
                        }
                    }

                }
                else
                {
                    // Any status not handled above is left as it is, and nothing is printed.
                    Main.instance.ShowDialogSwitch("Order not reprinted", MessageBoxStatus.Warning, "This order is " + order.Status.ToString(), tab);
                }

                // Reached for every status branch, whether the user printed or declined. The
                // second argument is false in both release calls in this method.
                orderRepo.Free(order.Id, false); //no need to manage error here.
            }
            else
            {
                Main.instance.ShowDialogSwitch("Error retreiving the order", MessageBoxStatus.Error, "Try again, then contact PelneTix", tab);
            }

            //End of the profiling
            Profiler.StopTask("*** Reprinting order " + orderID, true);
            return true;
        }

        /// <summary>
        /// Prints the separator page for one bucket. The name comes from aisleRepo.AisleRanges,
        /// falling back to an empty name for any bucket key the map lacks.
        /// </summary>
        private void PrintCoverSheet(int aisleKey)
        {
            var aisleName = aisleRepo.AisleRanges.ContainsKey(aisleKey) ? aisleRepo.AisleRanges[aisleKey] : "";
            byte[] coverSheetPDF = _postageOrdering.GetCoverSheet(aisleName);

            // The file name is a slug of the aisle name. Each run of non-word characters or
            // whitespace becomes one dash, dashes at the ends are trimmed and the result is
            // lower-cased, so Aisle 3 / Cold becomes aisle-3-cold.
            var coverSheetName = System.Text.RegularExpressions.Regex.Replace(aisleName, @"[\W\s]+", "-").Trim('-').ToLower();

            PrintHelper.printCoverSheet(coverSheetPDF, "coversheet-" + coverSheetName);
        }

        #region MISC

       /// <summary>
       /// Asks the order API, authenticated with the user's token, for order ids. It passes the
       /// selected tags as JSON and the number from PrintHelper.getNumberToPrint; the profiler mark
       /// records how many ids came back.
       /// </summary>
       private List<int> getLockedOrderIds()
        {
            var client = new MelroRex.OrderApiController(Properties.Settings.Default.UserToken);
            
            var ret = client.GetLockedOrders(Main.instance.AllSelectedTagCompoundsJson, PrintHelper.getNumberToPrint());

            Profiler.Mark("Got orders to process and locked them (" + ret.Count + ")");

            return ret;
        }

        /// <summary>
        /// Splits the loaded orders into numbered buckets and returns them in print order. Positive
        /// keys are aisle prefixes from aisleRepo.Aisles. -2 and -1 hold orders with no single
        /// aisle, split at four items; -4 holds delayed orders and -3 potential fraud or BFPO
        /// orders.
        /// </summary>
        private Dictionary<int, List<IOrder>> sortOrderByAisle(List<IOrder> ordersToPrint)
        {
            // With no aisle ranges configured, the user is told at once, and the throw makes
            // processPrinting call the parameterless Free and stop.
            if (!aisleRepo.AisleRanges.Any())
            {
                System.Windows.Forms.MessageBox.Show("Aisles Have not been correctly configured, please configure them on the admin part of the website.");
                throw new Exception("Aisle Have not been configured");
            }

            Dictionary<int, List<KeyValuePair<(string, int), IOrder>>> prefixOrders = new Dictionary<int, List<KeyValuePair<(string, int), IOrder>>>();

            List<KeyValuePair<(string, int), IOrder>> invalidPrefixOrders = null;
            List<IOrder> fraudOrders = null;
            List<IOrder> delayedOrders = null;
            List<int> orderedAislesNumbers = new List<int>();



            //Separate Order by max prefix
            foreach (var order in ordersToPrint)
            {
                // Fraud and BFPO are checked before the delay flag, so a delayed fraud order goes
                // to the fraud bucket. Neither kind is sorted further, and both keep their input
                // order.
                if (order.PotentialFraud || order.ShippingAddress.IsBFPO())
                {
                    if (fraudOrders == null)
                    {
                        fraudOrders = new List<IOrder>();
                    }
                    fraudOrders.Add(order);
                    continue;
                }

                if (order.IsDelay)
                {
                    if (delayedOrders == null)
                    {
                        delayedOrders = new List<IOrder>();
                    }
                    delayedOrders.Add(order);
                    continue;
                }

                int currentPrefix = 0;
                bool isInvalidPrefixOrder = false;
                (string, int) orderedItemNumber = (null, 0); 

                // Each item keeps the smallest (Sector, SectorNumber) seen so far, comparing
                // sectors with string.CompareTo and then the number; that pair becomes the order's
                // sort key. Each item also checks which aisle ranges contain its upper-cased
                // sector.
                foreach (var item in order.Items)
                {
                    //Select the lowest item sector number
                    if (!string.IsNullOrEmpty(item.Sector))
                    {
                        if (string.IsNullOrEmpty(orderedItemNumber.Item1) || orderedItemNumber.Item1.CompareTo(item.Sector) > 0 ||
                            (orderedItemNumber.Item1.CompareTo(item.Sector) == 0 && orderedItemNumber.Item2 > item.SectorNumber))
                        {
                            orderedItemNumber = (item.Sector, item.SectorNumber);
                        }

                        // All matched items must share one range key. Items in aisle 2 and 2 keep
                        // the prefix at 2. An item in aisle 2 then one in 5 resets the prefix to 0
                        // and marks the order invalid, and a later match cannot clear that flag. A
                        // sector no range contains leaves the prefix untouched.
                        foreach(var range in aisleRepo.Aisles.Item2)
                        {
                            if (range.Value.Contains(item.Sector.ToUpper()))
                            {
                                if (currentPrefix == 0 || currentPrefix == range.Key)
                                {
                                    currentPrefix = range.Key;
                                }
                                else
                                {
                                    currentPrefix = 0;
                                    isInvalidPrefixOrder = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An item with no sector makes the whole order invalid, and it takes no
                        // part in the sort key.
                        isInvalidPrefixOrder = true;
                    }
                }

                // An order is invalid when its items disagree on an aisle, an item lacks a sector,
                // no item matched any range, or it has no items. Because 0 means no aisle yet, a
                // range keyed 0 can never become a valid prefix.
                if (isInvalidPrefixOrder || currentPrefix == 0)
                {
                    if(invalidPrefixOrders == null)
                    {
                        invalidPrefixOrders = new List<KeyValuePair<(string, int), IOrder>>();
                    }

                    invalidPrefixOrders.Add(new KeyValuePair<(string, int), IOrder>(orderedItemNumber, order));
                }
                else
                {
                    if (!prefixOrders.ContainsKey(currentPrefix))
                    {
                        // orderedAislesNumbers gets each prefix once, the first time it is seen.
                        orderedAislesNumbers.Add(currentPrefix);
                        prefixOrders.Add(currentPrefix, new List<KeyValuePair<(string, int), IOrder>>());
                    }
                    prefixOrders[currentPrefix].Add(new KeyValuePair<(string, int), IOrder>(orderedItemNumber, order));
                }
            }

            //Order the prefix
            Dictionary<int, List<IOrder>> aisleSortedOrders = new Dictionary<int, List<IOrder>>();

            int maxAisle = -1;
            // Only prefixes up to Aisles.Item1 count when placing the no-aisle buckets. With
            // prefixes 1, 3 and 7 and Item1 of 5, maxAisle is 3 and the final order is 1, 3, -2,
            // -1, 7, -4, -3. If no prefix is within Item1, -2 and -1 come first.
            orderedAislesNumbers = orderedAislesNumbers.Where(x => x <= aisleRepo.Aisles.Item1).ToList();
            if (orderedAislesNumbers.Any())
            {
                maxAisle = orderedAislesNumbers.Max();
            }
            if(maxAisle == -1 && invalidPrefixOrders != null)
            {
                // Orders with fewer than four items go to -2 and the rest to -1. Either list can
                // be empty, and processPrinting skips an empty bucket without a cover sheet.
                aisleSortedOrders.Add(-2, Repository.getOrderedList(invalidPrefixOrders.Where(t => t.Value.Items.Count() < 4).ToList()).Select(s => s.Value).ToList());
                aisleSortedOrders.Add(-1, Repository.getOrderedList(invalidPrefixOrders.Where(t => t.Value.Items.Count() >= 4).ToList()).Select(s => s.Value).ToList());
            }

            foreach (int prefix in prefixOrders.Keys.OrderBy(s => s))
            {
                // Prefix buckets are added in ascending key order. Each is passed as sort-key
                // pairs through Repository.getOrderedList, then only the orders are kept.
                aisleSortedOrders.Add(prefix, Repository.getOrderedList(prefixOrders[prefix]).Select(s => s.Value).ToList());
                if (prefix == maxAisle && invalidPrefixOrders != null)
                {
                    aisleSortedOrders.Add(-2, Repository.getOrderedList(invalidPrefixOrders.Where(t => t.Value.Items.Count() < 4).ToList()).Select(s => s.Value).ToList());
                    aisleSortedOrders.Add(-1, Repository.getOrderedList(invalidPrefixOrders.Where(t => t.Value.Items.Count() >= 4).ToList()).Select(s => s.Value).ToList());
                }
            }

            // The delayed bucket and then the fraud bucket are added last, so they print after
            // every aisle bucket.
            if (delayedOrders != null)
            {
                aisleSortedOrders.Add(-4, delayedOrders);
            }
            if (fraudOrders != null)
            {
                aisleSortedOrders.Add(-3, fraudOrders);
            }



            Profiler.Mark("Sorted orders by aisle");

            return aisleSortedOrders;
        }


        #endregion

    }
}
