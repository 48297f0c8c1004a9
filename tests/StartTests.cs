/*
 * Checks start-up wiring, sign-in by user token, and the settings tab's save path. The first test
 * inspects the resolved logger and the private lazy logger inside Log, then the tab captions and
 * the cached version. The sign-in test switches the stored token and reads HasCorrectCredentials.
 * It checks that a refused token leaves a site lock in place and an accepted one frees it. The
 * settings tests type into the tab's controls, press save, and compare against what
 * SettingsRepository then holds.
 */
using System.Linq;
using System.Windows.Forms;
using EmbeddedDataAccess.Repositories;
using FenbeTec;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Logging;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The start, the sign-in and the settings tab.
    /// </summary>
    [Collection("Core")]
    public class StartTests : IClassFixture<Desk>
    {
        private readonly Desk desk;

        public StartTests(Desk desk) => this.desk = desk;

        [Fact]
        public void Start_RegistersTheProgramsLoggerAndOpensTheMainWindowWithItsTabs() => desk.Run(() =>
        {
            Assert.IsType<SentryLogger>(App.Resolve<ILogger>());
            // Driver is a private static Lazy<ILogger>; reading Value forces its creation, so the
            // assertion sees the logger Log would actually use.
            var driver = (System.Lazy<ILogger>)typeof(Log).GetField("Driver", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.IsType<SentryLogger>(driver.Value);
            Assert.Equal(new[] { "Processing", "Unprocessed", "Warnings", "Scanning", "Settings" },
                desk.Control<TabControl>("mainTabs").TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.NotNull(Cache.Get<string>("AppVersion"));
        });

        [Fact]
        public void SignIn_RefusesAnUnknownTokenAndAcceptsTheStandInsTokenFreeingItsLocks() => desk.Run(() =>
        {
            desk.Site.Order(1001)["LockedBy"] = "packer1";
            try
            {
                FenbeTec.Properties.Settings.Default.UserToken = "not-a-token";
                Assert.False(FenbeTec.Helpers.User.HasCorrectCredentials);
                // A refused token must not free any lock.
                Assert.Equal("packer1", (string)desk.Site.Order(1001)["LockedBy"]);
            }
            finally
            {
                // Restored in finally so every later test keeps a valid token even if an assertion
                // above fails.
                FenbeTec.Properties.Settings.Default.UserToken = "desk-token-1";
            }
            Assert.True(FenbeTec.Helpers.User.HasCorrectCredentials);
            Assert.Null((string)desk.Site.Order(1001)["LockedBy"]);
        });

        [Fact]
        public void Settings_SavedValuesAreStoredAndShown() => desk.Run(() =>
        {
            desk.ShowTab("tabSettings");
            desk.Control<TextBox>("txtBoxWeight").Text = "250";
            desk.Control<TextBox>("txtExpressEnforced").Text = "5000";
            desk.Control<ComboBox>("comboBoxStdShipOverride").SelectedItem = "Royal Mail Tracked 48";
            desk.Main.courierTestAccount.Checked = true;
            desk.Control<Button>("btnSaveSettings").PerformClick();

            var stored = new SettingsRepository(desk.Main.dbPath, "desk-token-1").Get();
            Assert.Equal(250, stored.BoxAndPackagingWeight);
            Assert.Equal(5000, stored.ForceExpressedWeight);
            Assert.Equal("Royal Mail Tracked 48", stored.StdShipOverride);
            Assert.True(stored.CourierTestMode);
            Assert.True(FenbeTec.Helpers.Courier.TestMode);
            Assert.Equal("New Settings Saved Successfully", desk.Control<Label>("lblNotification").Text);
            Assert.Equal("250", desk.Control<TextBox>("txtBoxWeight").Text);
            // Waits until the notification label is emptied again.
            Desk.WaitFor(() => desk.Control<Label>("lblNotification").Text == "");

            // Unchecking and saving again proves TestMode follows the saved value in both
            // directions and leaves it off for later tests.
            desk.Main.courierTestAccount.Checked = false;
            desk.Control<Button>("btnSaveSettings").PerformClick();
            Assert.False(FenbeTec.Helpers.Courier.TestMode);
        });

        [Fact]
        public void Settings_AWeightThatDoesNotParseSavesNothing() => desk.Run(() =>
        {
            desk.ShowTab("tabSettings");
            // The whole stored settings object is serialised so any changed field, not just the
            // weight, would show up in the comparison.
            var before = Newtonsoft.Json.JsonConvert.SerializeObject(desk.Main.settingRepo.Get());
            desk.Control<TextBox>("txtExpressEnforced").Text = "heavy";
            // Toggling logging alongside the bad weight shows that the valid field is not saved on
            // its own either.
            desk.Main.logginCheckBox.Checked = !desk.Main.logginCheckBox.Checked;
            desk.Control<Button>("btnSaveSettings").PerformClick();

            Assert.Equal(before, Newtonsoft.Json.JsonConvert.SerializeObject(desk.Main.settingRepo.Get()));
            Assert.StartsWith("Can't save", desk.Control<Label>("lblNotification").Text);
            // Reloads the tab from stored settings, undoing the typed "heavy" and the toggled
            // checkbox for later tests.
            Repository.RefreshSettingsTab();
        });
    }
}
