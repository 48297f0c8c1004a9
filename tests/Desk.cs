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
            Server.Start();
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
                foreach (var dialog in Application.OpenForms.OfType<Form>().Where(f => f.Modal && f != Main).ToList())
                {
                    Dialogs.Add(dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog));
                    dialog.Close();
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

        public Website Site => Server.Get<Website>();

        /// <summary>
        /// The dialogs the program showed, as caption and message, each closed as the user would.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();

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

        public void Dispose()
        {
            Main.Dispose();
            Server.Stop();
        }
    }
}
