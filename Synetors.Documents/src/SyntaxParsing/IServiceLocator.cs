using System;
using System.Collections.Generic;

namespace Synetors.SyntaxParsing
{
    #region IServiceLocator

    /// <summary>
    /// Exposes methods to support registering and unregistering services, and for retrieving registered services.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Registers a core service with the specified service interface.
        /// </summary>
        void RegisterService(Type serviceType, object service);

        /// <summary>
        /// Registers a service based on a string key
        /// </summary>
        void RegisterService(string serviceKey, object service);

        /// <summary>
        /// Unregisters a core service.
        /// </summary>
        void UnregisterService(Type serviceType);

        /// <summary>
        /// Returns a registered core service.
        /// </summary>
        object GetService(Type serviceType);

        /// <summary>
        /// Returns a collection of all registered core services.
        /// </summary>
        IEnumerable<object> GetRegisteredCoreServices();

        /// <summary>
        /// Returns a collection of service types whose services are registered.
        /// </summary>
        IEnumerable<Type> GetRegisteredCoreServiceTypes();

        /// <summary>
        /// Returns a collection of the registered non-core services.
        /// </summary>
        IEnumerable<object> GetRegisteredNonCoreServices();

        /// <summary>
        /// Returns a collection of service keys whose services are registered.
        /// </summary>
        IEnumerable<string> GetRegisteredNonCoreServiceKeys();

        /// <summary>
        /// Event that gets fired after a core service has been registered.
        /// </summary>
        event EventHandler<CoreServiceEventArgs> CoreServiceAdded;

        /// <summary>
        /// Event that gets fired after a core service has been unregistered.
        /// </summary>
        event EventHandler<CoreServiceEventArgs> CoreServiceRemoved;

        /// <summary>
        /// Event that gets fired after a non-core service has been registered.
        /// </summary>
        event EventHandler<NonCoreServiceEventArgs> NonCoreServiceAdded;

        /// <summary>
        /// Event that gets fired after a non-core service has been unregistered.
        /// </summary>
        event EventHandler<NonCoreServiceEventArgs> NonCoreServiceRemoved;
    }

    #endregion //IServiceLocator


}
