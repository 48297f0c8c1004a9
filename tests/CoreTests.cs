/*
 * Tests the core's process-wide pieces: dependency resolution, logging, caching and locks,
 * configuration and settings, web helpers inside a simulated request, password hashing, and
 * formatting helpers. CoreSetup's static constructor runs once per process and configures the
 * core's services. Under Mono it also puts the client configuration system back. Tests that swap
 * the resolver or logger do so through UseServices and call Restore in finally, because later
 * tests read the same statics. Request and EndRequest bracket any code that needs
 * HttpContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.SessionState;
using Microsoft.Extensions.DependencyInjection;
using PelneTix.RalviLio.Core.DependencyInjection;
using PelneTix.RalviLio.Core.Enums;
using PelneTix.RalviLio.Core.Exceptions;
using PelneTix.RalviLio.Core.ExtensionMethods;
using PelneTix.RalviLio.Core.Facades;
using PelneTix.RalviLio.Core.Helpers;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Models;
using PelneTix.RalviLio.Core.Security;
using PelneTix.RalviLio.Core.Services;
using Xunit;

// App, Log, Cache and Settings are process-wide statics: tests that configure them must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the core's tests share: services configured once, the app's settings under Mono, a request to run inside.
    /// </summary>
    public static class CoreSetup
    {
        /// <summary>
        /// Runs once, the first time CoreSetup is touched; every test class reaches it through
        /// Ready().
        /// </summary>
        static CoreSetup()
        {
            // Registers the core's default services, which the outside tests then resolve through
            // App.
            App.ConfigureServices();
            // Mono's System.Web, first used in a test AppDomain, swaps in its web configuration system, which has none
            // of Tests.dll.config's settings: let it start, then put the client one back.
            var change = typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static);
            // GetMethod gives null when ConfigurationManager has no such private method, and then
            // no swap is attempted.
            if (change != null)
            {
                // Called only to use System.Web for the first time here, so its configuration
                // system is installed now and replaced on the next line.
                Security.Encrypt("");
                // The second argument of CreateInstance allows the non-public constructor; the new
                // client configuration system reads Tests.dll.config again.
                change.Invoke(null, new[] { Activator.CreateInstance(typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem"), true) });
            }
        }

        /// <summary>
        /// Empty on purpose: calling it makes sure the static constructor has run before a test's
        /// first statement.
        /// </summary>
        public static void Ready() { }

        /// <summary>
        /// Resolves from the given services only, and rebuilds Log so it picks its logger again.
        /// </summary>
        public static void UseServices(IServiceCollection services)
        {
            App.SetResolver(new DependencyResolver(services.BuildServiceProvider()));
            // Re-invoking Log's type initializer re-runs its static setup against the new
            // resolver.
            typeof(Log).TypeInitializer.Invoke(null, null);
        }

        /// <summary>
        /// Back to the core's own services and a Log that chooses again.
        /// </summary>
        public static void Restore()
        {
            App.ConfigureServices();
            // Log's static setup runs again so it resolves against the restored services.
            typeof(Log).TypeInitializer.Invoke(null, null);
        }

        /// <summary>
        /// Plays the web host: a request with a session, and the virtual path Mono's System.Web needs for cookies.
        /// </summary>
        public static HttpContext Request(string url)
        {
            // Set in AppDomain data and cleared by EndRequest, so the virtual path does not
            // outlive the simulated request.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            // Empty file name and query. The response writes into a StringWriter that nothing
            // reads.
            var context = new HttpContext(new HttpRequest("", url, ""), new HttpResponse(new StringWriter()));
            // Session id "s", a 30-minute timeout, a new session held in process and cookie mode;
            // Session.Duration in the web helper test reads that 30.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 30, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // A second call replaces the current request; the cache test uses this to start a
            // fresh request scope.
            return HttpContext.Current = context;
        }

        public static void EndRequest()
        {
            // Clears the current request, so code after the test sees no HttpContext.
            HttpContext.Current = null;
            AppDomain.CurrentDomain.SetData(".appVPath", null);
        }
    }

    public class RecordingLogger : ILogger
    {
        /// <summary>
        /// Every call in order, as message, data and level; exceptions are stored as the custom
        /// message followed by e.Message.
        /// </summary>
        public readonly List<(string Message, object Data, LogLevel? Level)> Entries = new List<(string, object, LogLevel?)>();

        public void Exception(Exception e, object data = null, LogLevel? level = null, string customMessage = "") => Entries.Add((customMessage + e.Message, data, level));

        public void Message(string message, object data = null, LogLevel? level = null) => Entries.Add((message, data, level));

        public void Dispose() { }
    }

    /// <summary>
    /// Not registered by the core; a test adds it as scoped to check per-scope instances.
    /// </summary>
    public class Basket { }

    /// <summary>
    /// Not registered itself: resolving it checks that the resolver builds concrete classes and
    /// fills their constructor parameters.
    /// </summary>
    public class Checkout
    {
        public readonly Basket Basket;
        public readonly CacheClient Cache;

        public Checkout(Basket basket, CacheClient cache)
        {
            Basket = basket;
            Cache = cache;
        }
    }

    /// <summary>
    /// Checks that a library type such as IMemoryCache is injected as the same instance App
    /// resolves directly.
    /// </summary>
    public class Shelf
    {
        public readonly Microsoft.Extensions.Caching.Memory.IMemoryCache Memory;

        public Shelf(Microsoft.Extensions.Caching.Memory.IMemoryCache memory) => Memory = memory;
    }

    [Collection("Core")]
    public class CoreTests
    {
        /// <summary>
        /// Makes sure CoreSetup's static constructor has run before any test touches the core.
        /// </summary>
        public CoreTests() => CoreSetup.Ready();

        [Fact]
        public void Services_ResolveRegisteredBuildConcreteAndScope()
        {
            try
            {
                // Adds a scoped Basket on top of the core's own services.
                App.ConfigureServices(services => services.AddScoped<Basket>());
                var checkout = App.Resolve<Checkout>();
                // The CacheClient injected into Checkout is the same instance a direct resolve
                // gives.
                Assert.Same(App.Resolve<CacheClient>(), checkout.Cache);
                Assert.NotNull(checkout.Basket);
                Assert.Same(App.Resolve<Microsoft.Extensions.Caching.Memory.IMemoryCache>(), App.Resolve<Shelf>().Memory);

                // Within one scope Basket resolves to one instance; after CreateScope a new one is
                // built.
                App.CreateScope();
                var basket = App.Resolve<Basket>();
                Assert.Same(basket, App.Resolve<Basket>());
                App.CreateScope();
                Assert.NotSame(basket, App.Resolve<Basket>());
            }
            finally
            {
                // Drops the added Basket registration, so later tests see only the core's
                // services.
                CoreSetup.Restore();
            }
        }

        [Fact]
        public void Log_UsesRegisteredLoggerElseTheConfiguredFile()
        {
            try
            {
                var recorder = new RecordingLogger();
                // The recorder is the only registered logger, so Log.Error must reach it with
                // level Error and nothing else.
                CoreSetup.UseServices(new ServiceCollection().AddSingleton<ILogger>(recorder));
                Log.Error("Label failed", new { order = 7 });
                Assert.Equal(("Label failed", LogLevel.Error), (recorder.Entries.Single().Message, recorder.Entries.Single().Level.Value));

                // With no ILogger registered, Log writes to a file in Config.LogsDirectory named
                // by today's date. The file ends with a header line, then the data as JSON.
                CoreSetup.UseServices(new ServiceCollection());
                Log.Warning("Parcel late", new { order = 8 });
                var lines = File.ReadAllLines(Path.Combine(Config.LogsDirectory, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
                Assert.EndsWith(" : Warning : Parcel late", lines[lines.Length - 2]);
                Assert.Equal("{\"order\":8}", lines.Last());
            }
            finally
            {
                CoreSetup.Restore();
            }
        }

        [Fact]
        public void ShouldReport_DropsValidationBadRequestsAndClientErrors()
        {
            // Not reported: validation failures, ArgumentException, messages with "Permission
            // denied", HttpExceptions about potentially dangerous requests even with a 500 code,
            // and 404s.
            Assert.False(Log.ShouldReport(new DataValidationException("Postcode", "Missing")));
            Assert.False(Log.ShouldReport(new ArgumentException("bad request")));
            Assert.False(Log.ShouldReport(new Exception("Permission denied for user 4")));
            Assert.False(Log.ShouldReport(new HttpException(500, "Potentially dangerous request")));
            Assert.False(Log.ShouldReport(new HttpException(404, "Not found", 0)));
            // Still reported: a 400 and a 503 HttpException, and other exceptions such as a
            // timeout.
            Assert.True(Log.ShouldReport(new HttpException(400, "Bad", 0)));
            Assert.True(Log.ShouldReport(new HttpException(503, "Down", 0)));
            Assert.True(Log.ShouldReport(new TimeoutException("Sync failed")));
        }

        [Fact]
        public void Cache_CreatesOnceKeepsStaleOnFailureScopesAndLocks()
        {
            Assert.Equal(1, Cache.GetOrCreate("core.count", () => 1));
            // The entry exists, so the second factory is never run and the value stays 1.
            Assert.Equal(1, Cache.GetOrCreate("core.count", () => 2));

            Assert.Equal("v1", Cache.GetOrCreateSafe("core.safe", () => "v1", TimeSpan.FromMilliseconds(50)));
            // After 100 ms the 50 ms entry is stale. A throwing factory then returns the stale
            // "v1" instead of throwing, and the next successful factory replaces it with "v2".
            Thread.Sleep(100);
            Assert.Equal("v1", Cache.GetOrCreateSafe<string>("core.safe", () => throw new TimeoutException(), TimeSpan.FromMilliseconds(50)));
            Assert.Equal("v2", Cache.GetOrCreateSafe("core.safe", () => "v2", TimeSpan.FromMilliseconds(50)));

            try
            {
                CoreSetup.Request("http://shop.test/");
                ScopedCache.Set("core.scoped", 1);
                // A new request has its own scope, so the value set in the previous request is
                // gone and the factory's 2 is returned.
                CoreSetup.Request("http://shop.test/");
                Assert.Equal(2, ScopedCache.GetOrCreate("core.scoped", () => 2));
            }
            finally
            {
                CoreSetup.EndRequest();
            }

            var order = new List<string>();
            var inside = new ManualResetEventSlim();
            var first = Task.Run(() => Lock.ByKey("core.lock", () => { inside.Set(); Thread.Sleep(100); order.Add("first"); }));
            // Waiting until the first task is inside the lock makes sure the second call finds the
            // key held.
            inside.Wait();
            Lock.ByKey("core.lock", () => order.Add("second"));
            first.Wait();
            Assert.Equal(new[] { "first", "second" }, order);

            // One waits on the holder's lock, one comes after the holder: they never run at once, by any of the three ways.
            foreach (var byKey in new Action<Action>[] { a => Lock.ByKey("core.queue", a), a => Lock.ByKey("core.queue", () => { a(); return 0; }),
                a => { Lock.AcquireForKey("core.queue"); a(); Lock.ReleaseForKey("core.queue"); } })
            {
                int running = 0;
                var overlap = false;
                // running counts threads inside work; any thread that finds it above 1 on entry
                // sets overlap.
                Action work = () => { overlap |= Interlocked.Increment(ref running) > 1; Thread.Sleep(150); Interlocked.Decrement(ref running); };
                var holder = new Thread(() => byKey(work));
                var waiter = new Thread(() => byKey(work));
                holder.Start();
                // The 50 ms head start lets the holder take the lock before the waiter asks for
                // it.
                Thread.Sleep(50);
                waiter.Start();
                holder.Join();
                // The main thread asks for the lock when the holder has left, competing with the
                // waiter, which may still be inside.
                byKey(work);
                waiter.Join();
                Assert.False(overlap);
            }

            // Outside a request many threads share one table and lose no entry.
            Parallel.For(0, 200000, i => ScopedCache.Set("core.thread." + i, i));
            // Each of the 200000 keys must read back its own index.
            Assert.Equal(200000, Enumerable.Range(0, 200000).Count(i => ScopedCache.Get<int>("core.thread." + i) == i));
        }

        [Fact]
        public void Cache_TagsExpiryAndLastModified()
        {
            Cache.Set("core.orders", 1, null, null, "orders");
            Cache.Set("core.both", 2, null, null, "orders", "aisles");
            Cache.Set("core.aisles", 3, null, null, "aisles");
            // Lives 50 ms and carries a last-modified stamp, which GetLastModified returns while
            // the entry exists.
            Cache.Set("core.short", 4, TimeSpan.FromMilliseconds(50), new DateTime(2024, 1, 2));
            Assert.Equal(new DateTime(2024, 1, 2), Cache.GetLastModified("core.short"));

            // Removes every entry tagged "orders", including core.both, which is also tagged
            // "aisles"; entries with only other tags stay.
            Cache.RemoveByTag("orders");
            Assert.False(Cache.Exists("core.orders") || Cache.Exists("core.both"));
            Assert.Equal(3, Cache.Get<int>("core.aisles"));
            Thread.Sleep(100);
            Assert.False(Cache.Exists("core.short"));
            // Once the entry has expired, its last-modified stamp is gone too.
            Assert.Null(Cache.GetLastModified("core.short"));
        }

        [Fact]
        public void Config_FallsBackAndProfilerLogsTimings()
        {
            // Values read from the test configuration, with Boolean's default used where the key
            // gives nothing.
            Assert.Equal("Live", Config.Environment);
            Assert.Equal("file", Config.Logger);
            Assert.False(Config.Boolean("AllowReporting", false));
            Assert.True(Config.Boolean("UseProfiler"));
            try
            {
                var recorder = new RecordingLogger();
                CoreSetup.UseServices(new ServiceCollection().AddSingleton<ILogger>(recorder));
                // 2000 tasks started and stopped in parallel with false; the Single assertion
                // shows none of them logs.
                Parallel.For(0, 2000, i => { Profiler.StartTask("task" + i); Profiler.StopTask("task" + i, false); });
                Profiler.StartTask("sync");
                Profiler.StopTask("sync");
                // Stopping "sync" a second time logs nothing more, so exactly one profiler entry
                // is recorded.
                Profiler.StopTask("sync");
                var entry = recorder.Entries.Single();
                Assert.Equal(("profiler", LogLevel.Info), (entry.Message, entry.Level.Value));
                // The entry's data is the task name and its time in milliseconds.
                Assert.Matches("^sync : .+ms$", (string)entry.Data);
            }
            finally
            {
                CoreSetup.Restore();
            }
        }

        [Fact]
        public void Settings_NestedModelsKeepTheirKeysInTheConfiguredProvider()
        {
            var live = Settings.Shipping.Couriers_Live;
            live.DPDUsername = "dpd-live";
            Settings.Header.GenericBanner.Enabled = true;

            // Setting a nested model's property writes a flat dotted key; Couriers_Live is stored
            // under "Shipping.Couriers.Live".
            Assert.Equal("dpd-live", Settings.Get("Shipping.Couriers.Live.DPDUsername"));
            Assert.Equal("true", Settings.Get("Header.GenericBanner.Enabled"));
            // The same nested model instance is returned on each read.
            Assert.Same(live, Settings.Shipping.Couriers_Live);
            // A string never set reads as an empty string, not null.
            Assert.Equal("", Settings.Shipping.Couriers_Live.ProShippingUsername);

            Settings.Global.IContactLastContactSync = new DateTime(2024, 3, 1, 9, 30, 0, DateTimeKind.Utc);
            // The DateTimeKind survives storage, so a UTC time comes back as UTC.
            Assert.Equal((new DateTime(2024, 3, 1, 9, 30, 0), DateTimeKind.Utc), (Settings.Global.IContactLastContactSync.Value, Settings.Global.IContactLastContactSync.Value.Kind));
            Assert.Equal("", Settings.Themes.Get("Christmas").RenderFooterHtml());
        }

        [Fact]
        public void Settings_UnreadableValuesFallBack()
        {
            // Each value is unreadable for its type: a word for a number, broken JSON, an
            // impossible time, and "yes" for a boolean.
            Settings.Set("Shipping.ShippingBoxWeight", "heavy");
            Settings.Set("Feefo.AverageRating", "n/a");
            Settings.Set("Shipping.AddressValidationRules", "{not json");
            Settings.Set("Shipping.SendDispatchNotesCutoffTime", "25:99");
            Settings.Set("Global.IContactLastContactSync", "yesterday");
            Settings.Set("Global.PageCacheEnabled", "yes");

            // Every unreadable value falls back: 200, 100, five default rules, zero, null and
            // false.
            Assert.Equal(200, Settings.Shipping.ShippingBoxWeight);
            Assert.Equal(100, Settings.Feefo.AverageRating);
            Assert.Equal(5, Settings.Shipping.AddressValidationRules.Length);
            Assert.Equal(TimeSpan.Zero, Settings.Shipping.SendDispatchNotesCutoffTime);
            Assert.Null(Settings.Global.IContactLastContactSync);
            Assert.False(Settings.Global.PageCacheEnabled);
        }

        [Fact]
        public void WebHelpers_WorkInsideARequest()
        {
            // A unique temporary manifest, deleted in finally.
            var manifest = Path.Combine(Path.GetTempPath(), "core-assets-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(manifest, "{\"/css/site.css\": \"/css/site.1a2b.css\"}");
            try
            {
                var request = CoreSetup.Request("http://shop.test/basket").Request;
                // An encrypted BasketID reads back as 42. A plain "42" for CustomerID reads as
                // null.
                request.Cookies.Add(new HttpCookie("BasketID", Security.Encrypt(42)));
                request.Cookies.Add(new HttpCookie("CustomerID", "42"));
                Assert.Equal(42, Cookies.BasketID);
                Assert.Null(Cookies.CustomerID);
                Assert.Same(Session.Frontend, Session.Frontend);
                // 30 is the timeout given to the session in CoreSetup.Request.
                Assert.Equal(30, Session.Duration);
                Assert.Equal("/my-account?x=1", Security.UrlDecrypt(Security.UrlEncrypt("/my-account?x=1")));
                // Built from the current request's host.
                Assert.Equal("http://shop.test/checkout/3ds-response", Config.ThreeDSNotificationURL);
                Assert.Equal("Two. Three.", "One. Two. Three.".RemainingSentences());
                // The space in the query is encoded as '+'.
                Assert.Equal("http://shop.test/search?q=gift+box", HttpHelper.Url("/search", new System.Collections.Specialized.NameValueCollection { { "q", "gift box" } }));
                var zone = Environment.GetEnvironmentVariable("TZ");
                try
                {
                    Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
                    // ClearCachedData makes TimeZoneInfo.Local read TZ again, so the core sees a
                    // zone nine hours ahead of UTC.
                    TimeZoneInfo.ClearCachedData();
                    Cookies.Remove("LoggedOut");
                    // The removed cookie must expire about one day before now in UTC, within a
                    // 0.1-hour margin, so the local zone's offset must not shift it.
                    Assert.InRange(HttpContext.Current.Response.Cookies["LoggedOut"].Expires, DateTime.UtcNow.AddHours(-24.1), DateTime.UtcNow.AddDays(-1));
                }
                finally
                {
                    // Restores the previous TZ and clears the cache again, so later tests see the
                    // usual local zone.
                    Environment.SetEnvironmentVariable("TZ", zone);
                    TimeZoneInfo.ClearCachedData();
                }

                Assets.Initialise(manifest);
                Assert.Equal("/css/site.1a2b.css", Assets.Get("/css/site.css"));
                // A path missing from the manifest gets Assets.Version added as its query.
                Assert.Equal("/img/logo.png?" + Assets.Version, Assets.Get("/img/logo.png"));
            }
            finally
            {
                CoreSetup.EndRequest();
                File.Delete(manifest);
            }
        }

        [Fact]
        public void PasswordHash_ValidatesOnlyTheRightPassword()
        {
            var hash = PasswordHash.CreateHash("s3cret!");
            // New hashes start with "100000:".
            Assert.StartsWith("100000:", hash);
            // An existing hash in the same colon-separated form, with 1000 as its first field,
            // still validates.
            Assert.True(PasswordHash.ValidatePassword("s3cret!", "1000:AwoRGB8mLTQ7QklQV15lbHN6gYiPlp2k:7zUNHi9jTPE33ogm16LcvYH5sS39/qBX"));
            Assert.True(PasswordHash.ValidatePassword("s3cret!", hash));
            Assert.False(PasswordHash.ValidatePassword("s3cret?", hash));
        }

        [Fact]
        public void PasswordHash_MalformedHashIsRefused()
        {
            // A hash with only two fields gives false rather than throwing.
            Assert.False(PasswordHash.ValidatePassword("s3cret!", "1000:c2FsdA=="));
        }

        [Fact]
        public void Formatting_AndExtensions()
        {
            // Spaces are dropped and the leading 0 becomes 44.
            Assert.Equal("447700900123", FormatHelper.TryParseMobileNumber("07700 900 123"));
            // Lower case and surrounding spaces are accepted.
            Assert.True(FormatHelper.IsValidUKPostcode(" sw1a 1aa "));
            Assert.Equal("Hi Ann", FormatHelper.RenderTemplate("Hi {{ name }}", ("name", "Ann")));
            // The standard Base64 form of these bytes uses the two characters that URL-safe
            // encoding replaces, so the round trip covers both.
            Assert.Equal(new byte[] { 251, 255 }, FormatHelper.Base64UrlDecode(FormatHelper.Base64UrlEncode(new byte[] { 251, 255 })));
            Assert.False(DateHelper.CheckDayAndMonthAreValid(2, 30));
            // From mid-January to the end of March gives three parts. The last part ends on the
            // given end date, not at the month's end.
            Assert.Equal(3, DataStudioOrderHelper.SplitByMonth(new DateTime(2024, 1, 15), new DateTime(2024, 3, 31)).Count);
            Assert.Equal(new DateTime(2024, 2, 10), DataStudioOrderHelper.SplitByMonth(new DateTime(2024, 1, 15), new DateTime(2024, 2, 10)).Last().EndDate);
            Assert.Equal(new DateTime(2024, 1, 20), DataStudioOrderHelper.SplitByMonth(new DateTime(2024, 1, 15), new DateTime(2024, 1, 20)).Single().EndDate);
            // The lower-case postcode still counts as matching "^BF", so the NotMatching rule
            // fails.
            Assert.Throws<DataValidationException>(() => new ValidationRule("Postcode", ValidationOperator.NotMatching, "^BF", "No BFPO").Validate(new { Postcode = "bf1 4aa" }));
            // A null value fails a Matching rule.
            Assert.Throws<DataValidationException>(() => new ValidationRule("Postcode", ValidationOperator.Matching, "^[A-Z]", "Postcode needed").Validate(new { Postcode = (string)null }));
            Assert.InRange(DateTimeExtensions.CustomisableNow(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal("boys", ((Gender?)Gender.Boy).ToSalesIdentifier());
            Assert.Equal(Gender.Neuter, "Neut".AsEnum());
            Assert.Equal("Royal Mail", ParcelCarrier.RoyalMailV4.GetDescription());
            Assert.Equal("AB1 2CD", " ab12cd".NormalizePostcode());
            // "3-5, 8" gives its lowest and highest numbers, 3 and 8.
            Assert.Equal((3, 8), "3-5, 8".ParseRange());
            // "dO" writes the day with its ordinal suffix.
            Assert.Equal("3rd March", new DateTime(2024, 3, 3).Format("dO MMMM"));
            Assert.Equal("-£3.50", (-3.5m).AsCashRaw());
            // A null value is written as the bare key, with no '='.
            Assert.Equal("a=1&b", new Dictionary<string, object> { ["a"] = 1, ["b"] = null }.ToQueryString());
        }

        [Fact]
        public void SplitByWeek_FromAMondayKeepsThatDay()
        {
            // The range starts on a Monday; weeks run Monday to Sunday, and that first day is
            // kept.
            var weeks = DataStudioOrderHelper.SplitByWeek(new DateTime(2024, 1, 1), new DateTime(2024, 1, 14));
            Assert.Equal(new[] { (new DateTime(2024, 1, 1), new DateTime(2024, 1, 7)), (new DateTime(2024, 1, 8), new DateTime(2024, 1, 14)) }, weeks);
            Assert.Equal(new[] { (new DateTime(2024, 1, 1), new DateTime(2024, 1, 3)) }, DataStudioOrderHelper.SplitByWeek(new DateTime(2024, 1, 1), new DateTime(2024, 1, 3)));
            // A range starting mid-week starts on its own day, and a range shorter than a week
            // gives one part ending on the end date.
            Assert.Equal(new[] { (new DateTime(2024, 1, 3), new DateTime(2024, 1, 5)) }, DataStudioOrderHelper.SplitByWeek(new DateTime(2024, 1, 3), new DateTime(2024, 1, 5)));
        }
    }
}
