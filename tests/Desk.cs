using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FenbeTec;
using PelneTix.RalviLio.Core.Facades;
using StandIn;

namespace Tests
{
    /// <summary>
    /// The desk program as Program.Main starts it, on the tests' one window thread, signed in with the stand-in's token,
    /// against the stand-in server on the port tests/App.config names, with an empty data folder. Tests run their
    /// steps on the window's thread through Run.
    /// </summary>
    public class Desk : IDisposable
    {
        public readonly StandInServer Server = new StandInServer(5124);
        public readonly Main Main;

        /// <summary>
        /// Each fixture's Program.Main, one after another on one STA thread: Mono's windows work from one thread only.
        /// </summary>
        private static readonly BlockingCollection<Action> starts = new BlockingCollection<Action>();
        private static readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        static Desk()
        {
            var window = new Thread(() =>
            {
                foreach (var start in starts.GetConsumingEnumerable())
                {
                    start();
                }
            }) { IsBackground = true };
            window.SetApartmentState(ApartmentState.STA);
            window.Start();
        }

        public Desk()
        {
            CoreSetup.Ready();
            Server.Start();
            try
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenbeTecTests");
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                FenbeTec.Properties.Settings.Default.UserToken = "desk-token-1";
                // As in a new process, Log chooses its logger once Program.Main has registered the services.
                typeof(Log).TypeInitializer.Invoke(null, null);
                var previous = Main.instance;
                Exception failed = null;
                ended.Reset();
                starts.Add(() =>
                {
                    try
                    {
                        typeof(Main).Assembly.EntryPoint.Invoke(null, null);
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                    }
                    ended.Set();
                });
                while (failed == null && !ended.IsSet && (Main.instance == previous || Main.instance.syncService == null))
                {
                    Thread.Sleep(20);
                }
                if (failed != null || ended.IsSet)
                {
                    throw new InvalidOperationException("Program.Main did not open the main window", failed);
                }
                Main = Main.instance;
                // Under Mono a window timer of the tests did not tick once an earlier program of the process had
                // closed, so dialogs are looked for from a thread pool timer, on the window's thread.
                dialogCloser = new System.Threading.Timer(_ =>
                {
                    try
                    {
                        Main.BeginInvoke((Action)AnswerDialogs);
                    }
                    catch (InvalidOperationException)
                    {
                        // The window is closing.
                    }
                }, null, 100, 100);
                Run(() =>
                {
                    WaitFor(() => !Main.SyncingOrders && Main.dgvUnprocessed.Rows.Count > 0);
                    var settings = Main.settingRepo.Get();
                    settings.UsePrinter = false;
                    Main.settingRepo.Update(settings);
                });
            }
            catch
            {
                Server.Stop();
                throw;
            }
        }

        /// <summary>
        /// Runs a test's steps on the window's thread, as the user's clicks would; what fails there fails the test.
        /// </summary>
        public void Run(Action steps)
        {
            Exception failed = null;
            Main.Invoke((Action)(() =>
            {
                try
                {
                    steps();
                }
                catch (Exception ex)
                {
                    failed = ex;
                }
            }));
            if (failed != null)
            {
                ExceptionDispatchInfo.Capture(failed).Throw();
            }
        }

        public Website Site => Server.Get<Website>();

        /// <summary>
        /// The dialogs the program showed, as caption and message, each closed as the user would.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();

        /// <summary>
        /// What the user does with a dialog; by default closes it.
        /// </summary>
        public Action<Form> Answer = dialog => dialog.Close();

        private System.Threading.Timer dialogCloser;
        private bool answering;

        private void AnswerDialogs()
        {
            if (answering)
            {
                return;
            }
            answering = true;
            try
            {
                foreach (var dialog in Application.OpenForms.OfType<Form>().Where(f => f != Main && f.Visible).ToList())
                {
                    Dialogs.Add(dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog));
                    Answer(dialog);
                }
            }
            finally
            {
                answering = false;
            }
        }

        /// <summary>
        /// Pumps the calling thread's messages until the condition holds (or fails after 30 s).
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(30))
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A control of the main window by its name.
        /// </summary>
        public T Control<T>(string name) where T : Control => (T)Main.Controls.Find(name, true).Single();

        /// <summary>
        /// Brings a tab to the front, as the user does before using its controls.
        /// </summary>
        public void ShowTab(string name)
        {
            Control<TabControl>("mainTabs").SelectedTab = Control<TabPage>(name);
            Application.DoEvents();
        }

        /// <summary>
        /// Runs one of the main window's private handlers as the control that raises it would.
        /// </summary>
        public void Raise(string handler, EventArgs args)
        {
            typeof(Main).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Main, new object[] { Main, args });
        }

        /// <summary>
        /// Clicks a row's button in one of the order grids.
        /// </summary>
        public void ClickRowButton(DataGridView grid, int orderId, string button)
        {
            var row = grid.Rows.Cast<DataGridViewRow>().Single(r => ((FenbeTec.Models.ParcelWrapperForTable)r.DataBoundItem).ID == orderId);
            Raise(grid.Name + "_CellContentClick", new DataGridViewCellEventArgs(grid.Columns[button].Index, row.Index));
        }

        /// <summary>
        /// Order ids a grid lists.
        /// </summary>
        public static List<int> Ids(DataGridView grid) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => ((FenbeTec.Models.ParcelWrapperForTable)r.DataBoundItem).ID).ToList();

        /// <summary>
        /// The local copy of the orders.
        /// </summary>
        public EmbeddedDataAccess.Repositories.OrderRepository Orders => new EmbeddedDataAccess.Repositories.OrderRepository(Main.dbPath, "desk-token-1");

        public void Dispose()
        {
            dialogCloser.Dispose();
            Main.Invoke((Action)Main.Close);
            ended.Wait(TimeSpan.FromSeconds(30));
            Server.Stop();
        }
    }
}
