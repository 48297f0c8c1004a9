using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using PelneTix.RalviLio.Core.DependencyInjection;
using PelneTix.RalviLio.Core.Helpers;
using System.Reflection;
using PelneTix.RalviLio.Core.Interfaces;

namespace PelneTix.RalviLio.Core.Facades
{
	/// <summary>
	/// Static entry point for dependency resolution. One of the ConfigureServices overloads or
	/// SetResolver must run before any Resolve call, because _resolver starts as null.
	/// </summary>
	public static class App
	{
		private static IDependencyResolver _resolver = null;
		private static Microsoft.Extensions.DependencyInjection.ServiceProvider _serviceProvider = null;
		private static ServiceCollection _services = null;

		private static Dictionary<Type, IAppServiceProvider> _serviceProviders = new Dictionary<Type, IAppServiceProvider>();

		public static void SetResolver(IDependencyResolver resolver) => _resolver = resolver;

		public static TService Resolve<TService>() => (TService)Resolve(typeof(TService));

		public static IEnumerable<TService> ResolveAll<TService>() => ResolveAll(typeof(TService)).Cast<TService>();

		public static IEnumerable<object> ResolveAll(Type serviceType) => _resolver.GetServices(serviceType);

		/// <summary>
		/// Asks the resolver first. When the resolver returns null, the type is built here from a
		/// public constructor, and constructor parameters are filled from the resolver. Returns
		/// null when no constructor qualifies.
		/// </summary>
		public static object Resolve(Type serviceType)
		{
			// first, try and get the instance from the resolver
			var instance = _resolver.GetService(serviceType);

			// if it's null, then see if it's concrete and construct it ourselves
			if (instance == null)
			{
				var callingParams = new List<object>();
				// A parameterless constructor is preferred. Otherwise the first public instance
				// constructor that passes the checks below is used. callingParams is shared across
				// candidates and cleared for each one, so once FirstOrDefault returns, it holds
				// the values for the chosen constructor.
				var constructor = serviceType.GetConstructor(Type.EmptyTypes) ?? serviceType.GetConstructors(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(c => {

					// get the params
					var parameters = c.GetParameters();

					// if we have any optional params, check the types match and are non-primitive, otherwise we won't be able to call it!
					if (parameters.Count(p => p.GetType().IsPrimitive && !p.HasDefaultValue) > 0) {
						return false;
					}

					// clear the calling params
					callingParams.Clear();

					foreach (var param in parameters)
					{
						// derive the param type
						var paramType = param.ParameterType;

						// if it's a generic type param, bail out
						if (paramType.IsGenericParameter || paramType.IsByRef) {
							return false;
						}

						// break out if we've hit an optional param
						if (param.IsOptional && !param.HasDefaultValue)
						{
							break;
						}

						// if it's not a class or an interface then get the default value
						if (!paramType.IsClass && !paramType.IsInterface)
						{
							if (param.HasDefaultValue)
							{
								callingParams.Add(param.DefaultValue);
								continue;
							}

							return false;
						}

						// try to resolve the param type
						callingParams.Add(_resolver.GetService(paramType));
					}

					return true;
				});

				if (constructor != null)
				{
					instance = constructor.Invoke(callingParams.ToArray());
				}
			}

			return instance;
		}

		public static void ConfigureServices()
		{
			ConfigureServices(services => { });
		}

		public static void ConfigureServices(Action<IServiceCollection> configure)
		{
			// The two-argument overload sets _resolver to the resolver it is given, null here. So
			// the resolver over the new provider has to be set after that call, not before.
			ConfigureServices(null, configure);

			SetResolver(new DependencyResolver(_serviceProvider));
		}

		public static void ConfigureServices(IDependencyResolver resolver)
		{
			ConfigureServices(resolver, null);
		}

		/// <summary>
		/// _services is kept across calls. Each call runs every registered provider into the same
		/// collection again and builds a new service provider from it.
		/// </summary>
		public static void ConfigureServices(IDependencyResolver resolver, Action<IServiceCollection> configure)
		{
			if(_services == null)
			{
				_services = new ServiceCollection();
			}

			// discover and register any missing service providers
			DiscoverServiceProviders();

			// trigger the service providers to register their stuffs
			InvokeServiceProviders(_services);

			// allow them to customise it
			configure?.Invoke(_services);

			// make the resolver
			_serviceProvider = _services.BuildServiceProvider();

			// set the custom resolver
			_resolver = resolver;
		}

		public static void ConfigureServices(params IAppServiceProvider[] serviceProviders)
		{
			RegisterServiceProviders(serviceProviders);

			ConfigureServices();
		}

		public static IServiceScope CreateScope() => (_resolver as DependencyResolver)?.CreateScope() ?? _serviceProvider.CreateScope();

		public static void RegisterServiceProvider(IAppServiceProvider serviceProvider)
		{
			// The dictionary is keyed by concrete type, so a second instance of the same provider
			// type replaces the first.
			_serviceProviders[serviceProvider.GetType()] = serviceProvider;
		}

		public static void RegisterServiceProviders(params IAppServiceProvider[] serviceProviders)
		{
			foreach(var serviceProvider in serviceProviders)
			{
				RegisterServiceProvider(serviceProvider);
			}
		}

		public static void DiscoverServiceProviders()
		{
			// Scans only assemblies already loaded into the AppDomain whose full name contains
			// "RalviLio". Each type found must have a public parameterless constructor for
			// Activator.CreateInstance.
			var providerTypes = AppDomain.CurrentDomain.GetAssemblies()
				.Where(x => x.FullName.Contains("RalviLio"))
				.SelectMany(x => x.GetTypes())
				.Where(x => typeof(IAppServiceProvider).IsAssignableFrom(x) && !x.IsInterface && !x.IsAbstract && !_serviceProviders.ContainsKey(x))
				.ToList();

			foreach (var providerType in providerTypes)
			{
				RegisterServiceProvider((IAppServiceProvider)Activator.CreateInstance(providerType));
			}
		}

		private static void InvokeServiceProviders(IServiceCollection services)
		{
			// OrderBy on a bool puts false first, so providers in the core namespace register
			// before all others. OrderBy is stable, so the rest keep dictionary order.
			var orderedProviders = _serviceProviders.Keys.OrderBy(x => x.Namespace != "PelneTix.RalviLio.Core");

			foreach (var providerType in orderedProviders)
            {
				_serviceProviders[providerType].Register(services);
			}
		}
	}
}
