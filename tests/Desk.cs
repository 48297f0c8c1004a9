using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenbeTec;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using StandIn;

namespace Tests
{
    /// <summary>
    /// The desk program as Program.Main starts it, signed in with the stand-in's token, against the
    /// stand-in server on the port tests/App.config names, with an empty data folder.
    /// </summary>
    public class Desk : IDisposable
    {
        public readonly StandInServer Server = new StandInServer(5124);
        public readonly Main Main;

        public Desk()
        {
            CoreSetup.Ready();
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Server.Start();
            try
            {
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenbeTecTests");
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
                FenbeTec.Properties.Settings.Default.UserToken = "desk-token-1";
                App.ConfigureServices(new IAppServiceProvider[] { new PelneTix.RalviLio.Core.ServiceProvider(), new FenbeTec.ServiceProvider() });
                typeof(Log).TypeInitializer.Invoke(null, null);
                dialogCloser.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.OfType<Form>().Where(f => f != Main && f.Visible).ToList())
                    {
                        Dialogs.Add(dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog));
                        Answer(dialog);
                    }
                };
                dialogCloser.Start();
                Main = new Main();
                Main.Show();
                WaitFor(() => !Main.SyncingOrders && Main.dgvUnprocessed.Rows.Count > 0);
                var settings = Main.settingRepo.Get();
                settings.UsePrinter = false;
                Main.settingRepo.Update(settings);
            }
            catch
            {
                Server.Stop();
                throw;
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

        private readonly Timer dialogCloser = new Timer { Interval = 100 };

        /// <summary>
        /// Pumps the window's messages until the condition holds (or fails after 30 s).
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
            dialogCloser.Stop();
            Main.Dispose();
            Server.Stop();
        }
    }
}
