/*
 * Adds SentryLogger to the dependency-injection services as the single shared ILogger
 * implementation, inside the Register method of IAppServiceProvider.
 */
using Microsoft.Extensions.DependencyInjection;
using PelneTix.RalviLio.Core.Interfaces;
using System.Security.AccessControl;
using FenbeTec.Classes;
using PelneTix.RalviLio.Core.Logging;

namespace FenbeTec;

public class ServiceProvider : IAppServiceProvider
{
    public void Register(IServiceCollection services)
    {
        services.AddSingleton<PelneTix.RalviLio.Core.Interfaces.ILogger, SentryLogger>();
    }
}
