using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Optima.Common.Logic.ApiIntegration
{
	/// <summary>
	/// Provides a registry for managing Optima services.
	/// </summary>
	public class OptimaServicesRegistry
	{
		#region Fields

		/// <summary>
		/// Registrations are kept in insertion order and never deduplicated, so adding the same
		/// interface twice leaves both descriptors; the consumer decides which one wins.
		/// </summary>
		private readonly List<ServiceDescriptor> _services;

		/// <summary>
		/// Initializes a new instance of the OptimaServicesRegistry class. It is private to ensure a singleton pattern.
		/// </summary>
		private OptimaServicesRegistry()
		{
			// The list is not synchronized, so registrations from several threads at once must be
			// serialized by the caller.
			_services = new List<ServiceDescriptor>();
		}

		/// <summary>
		/// Gets the singleton instance of the OptimaServicesRegistry.
		/// </summary>
		public static OptimaServicesRegistry Instance { get; } = new OptimaServicesRegistry();
		#endregion

		#region Properties

		/// <summary>
		/// Gets a collection of all registered services.
		/// </summary>
		public IReadOnlyCollection<ServiceDescriptor> Services => _services;
		#endregion

		#region Public methods

		/// <summary>
		/// Registers a transient service with the specified interface and implementation types.
		/// </summary>
		public void AddTransientService<TInterface, TImplementation>()
		{
			AddTransientService(typeof(TInterface), typeof(TImplementation));
		}

		/// <summary>
		/// Registers a transient service with the specified interface and implementation types.
		/// </summary>
		public void AddTransientService(Type interfaceType, Type implementationType)
		{
			// The typed and generic overloads all end up here, so any change to how descriptors
			// are built belongs in the private helpers.
			RegisterService(interfaceType, implementationType, ServiceLifetime.Transient);
		}

		/// <summary>
		/// Registers a transient service with the specified interface and factory function.
		/// </summary>
		public void AddTransientService(Type interfaceType, Func<IServiceProvider, object> factory)
		{
			RegisterService(interfaceType, factory, ServiceLifetime.Transient);
		}

		/// <summary>
		/// Registers a scoped service with the specified interface and implementation types.
		/// </summary>
		public void AddScopedService<TInterface, TImplementation>()
		{
			AddScopedService(typeof(TInterface), typeof(TImplementation));
		}

		/// <summary>
		/// Registers a scoped service with the specified interface and implementation types.
		/// </summary>
		public void AddScopedService(Type interfaceType, Type implementationType)
		{
			RegisterService(interfaceType, implementationType, ServiceLifetime.Scoped);
		}

		/// <summary>
		/// Registers a scoped service with the specified interface and factory function.
		/// </summary>
		public void AddScopedService(Type interfaceType, Func<IServiceProvider, object> factory)
		{
			RegisterService(interfaceType, factory, ServiceLifetime.Scoped);
		}

		/// <summary>
		/// Registers a singleton service with the specified interface and implementation types.
		/// </summary>
		public void AddSingletonService<TInterface, TImplementation>()
		{
			AddSingletonService(typeof(TInterface), typeof(TImplementation));
		}

		/// <summary>
		/// Registers a singleton service with the specified interface and implementation types.
		/// </summary>
		public void AddSingletonService(Type interfaceType, Type implementationType)
		{
			RegisterService(interfaceType, implementationType, ServiceLifetime.Singleton);
		}

		/// <summary>
		/// Registers a singleton service with the specified interface and factory function.
		/// </summary>
		public void AddSingletonService(Type interfaceType, Func<IServiceProvider, object> factory)
		{
			RegisterService(interfaceType, factory, ServiceLifetime.Singleton);
		}

		/// <summary>
		/// Registers a singleton service with the specified interface and instance.
		/// </summary>
		public void AddSingletonService(Type interfaceType, object instance)
		{
			// An instance registration is always a singleton, which is why only the singleton
			// group has this overload.
			var descriptor = new ServiceDescriptor(interfaceType, instance);
			// The registry never disposes or tracks this instance beyond holding the descriptor.
			_services.Add(descriptor);
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Both helpers only build a descriptor and append it; nothing is checked here, so a type
		/// mismatch or null surfaces from the ServiceDescriptor constructor or later at resolution.
		/// </summary>
		private void RegisterService(Type interfaceType, Type implementationType, ServiceLifetime lifetime)
		{
			var descriptor = new ServiceDescriptor(interfaceType, implementationType, lifetime);
			_services.Add(descriptor);
		}

		/// <summary>
		/// The factory is stored, not called; it runs only when the consumer resolves the service,
		/// under the given lifetime.
		/// </summary>
		private void RegisterService(Type interfaceType, Func<IServiceProvider, object> factory, ServiceLifetime lifetime)
		{
			var descriptor = new ServiceDescriptor(interfaceType, factory, lifetime);
			_services.Add(descriptor);
		}
		#endregion
	}
}
