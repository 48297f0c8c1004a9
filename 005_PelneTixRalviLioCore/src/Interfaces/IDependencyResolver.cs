using System;
using System.Collections.Generic;

namespace PelneTix.RalviLio.Core.Interfaces
{
    /// <summary>
    /// Resolves services for App; null when a service is not registered.
    /// </summary>
    public interface IDependencyResolver
    {
        /// <summary>
        /// The registered service of the type, or null.
        /// </summary>
        object GetService(Type serviceType);

        /// <summary>
        /// Every registered service of the type.
        /// </summary>
        IEnumerable<object> GetServices(Type serviceType);
    }
}
