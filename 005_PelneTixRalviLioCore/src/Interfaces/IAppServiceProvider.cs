using Microsoft.Extensions.DependencyInjection;

namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// A part's service registrations; App finds and invokes every one when services are configured.
    /// </summary>
    public interface IAppServiceProvider
    {
        /// <summary>
        /// Adds the part's services to the collection.
        /// </summary>
        void Register(IServiceCollection services);
    }
}
