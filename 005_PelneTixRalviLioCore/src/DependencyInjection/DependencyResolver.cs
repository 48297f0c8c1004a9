/*
 * Resolves services from the root provider until CreateScope is called; after that, every lookup
 * goes to the most recently created scope.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using PelneTix.RalviLio.Core.Interfaces;

namespace PelneTix.RalviLio.Core.DependencyInjection
{
    public class DependencyResolver : IDependencyResolver
    {
        /// <summary>
        /// Null until CreateScope runs; each later call replaces it without disposing the previous
        /// scope, which the caller holds through the returned value.
        /// </summary>
        private IServiceScope _scope;
        private IServiceProvider _serviceProvider;

        public DependencyResolver(IServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
        }

        public object GetService(Type serviceType)
        {
            return _scope == null ? _serviceProvider.GetService(serviceType) : _scope.ServiceProvider.GetService(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return _scope == null ? _serviceProvider.GetServices(serviceType) : _scope.ServiceProvider.GetServices(serviceType);
        }

        /// <summary>
        /// Both stores the new scope and returns it, so later GetService calls resolve scoped
        /// services from it.
        /// </summary>
        public IServiceScope CreateScope() => _scope = _serviceProvider.CreateScope();
    }
}
