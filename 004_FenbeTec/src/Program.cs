/*
 * Starts the desktop application. Main first registers both service providers with the App facade.
 * If that fails, it logs the exception and rethrows it, so no window opens. Otherwise it runs the
 * Windows Forms message loop on the Main form.
 */
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using System;
using System.Windows.Forms;

namespace FenbeTec
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                PelneTix.RalviLio.Core.Facades.App.ConfigureServices(new IAppServiceProvider[]
                {
                    new PelneTix.RalviLio.Core.ServiceProvider(),
                    new FenbeTec.ServiceProvider()
                });
            }
            catch (Exception ex)
            {
                Log.Fatal("Task CLI executable could not run", ex);
                throw ex;
            }
            // Visual styles and text rendering must be set before any window exists, which is why
            // these calls come before Application.Run creates the form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
