/*
 * Registers the core library's services with the dependency injection container: an in-memory
 * cache, one shared CacheClient, and transient settings provider, boxing API client and Feefo
 * service instances.
 */
using Microsoft.Extensions.DependencyInjection;
using PelneTix.RalviLio.Core.Feefo;
using PelneTix.RalviLio.Core.Interfaces;
using PelneTix.RalviLio.Core.Net;
using PelneTix.RalviLio.Core.Services;
using PelneTix.RalviLio.Core.Settings.Providers;

namespace PelneTix.RalviLio.Core
{
    /// <summary>
    /// Provides services to register
    /// </summary>
    public class ServiceProvider : IAppServiceProvider
    {
        public void Register(IServiceCollection services)
        {
            services.AddMemoryCache();

            // A singleton, so every resolver shares one instance; the registrations after it are
            // transient and build a new instance on each resolution.
            services.AddSingleton<CacheClient>();

            services.AddTransient<DefaultSettingsProvider>();

            services.AddTransient<BoxingApiClient>();

            services.AddTransient<FeefoApiService>();
        }
    }
}
