#region Using directives

using System.Collections.Generic;
using System;

#endregion // Using directives

namespace Synetors.SyntaxParsing
{
  /// <summary>
  /// Represents an implementation of a simple Service Container that can be used to support registration and retrieval and notification of subscribers to those services.
  /// </summary>
  /// <remarks>
  /// <p class="body">
  /// Services are registered either by their type (core services) or by a string key (non-core services), and all registered services, types and keys can be enumerated.
  /// </p>
  /// </remarks>
  /// <seealso cref="Synetors.SyntaxParsing.IServiceLocator"/>
  /// <seealso cref="Synetors.SyntaxParsing.CoreServiceEventArgs"/>
  /// <seealso cref="Synetors.SyntaxParsing.NonCoreServiceEventArgs"/>

  public class ServicesManager : IServiceLocator
  {
    #region Member Variables

		/// <summary>
		/// Both maps start null and are created on first access through the properties below, so
		/// always read them through those properties, never through the fields.
		/// </summary>
		private Dictionary<Type, object> _registeredCoreServices;
		private Dictionary<string, object> _registeredNonCoreServices;

    #endregion // Member Variables

    #region Properties

    #region Private Properties

			/// <summary>
			/// Double-checked creation. The lock is on this instance, the same monitor the register
			/// and unregister methods hold, so only one dictionary is ever created even under
			/// concurrent first access.
			/// </summary>
			private Dictionary<Type, object> RegisteredCoreServices
			{
				get
				{
					if ( this._registeredCoreServices == null )
					{
						lock ( this )
						{
							if ( this._registeredCoreServices == null )
								this._registeredCoreServices = new Dictionary<Type, object>( 5 );
						}
					}

					return this._registeredCoreServices;
				}
			}

			private Dictionary<string, object> RegisteredNonCoreServices
			{
				get
				{
					if ( this._registeredNonCoreServices == null )
					{
						lock ( this )
						{
							if ( this._registeredNonCoreServices == null )
								this._registeredNonCoreServices = new Dictionary<string, object>( 5 );
						}
					}

					return this._registeredNonCoreServices;
				}
			}

    #endregion // Private Properties	
    
    #endregion // Properties

    #region Methods

     #region Protected Methods

      #region OnCoreServiceAdded

      /// <summary>
      /// Invoked when a core service has been added.
      /// </summary>
      /// <param name="serviceType">The service type</param>
      /// <param name="service">The service instance</param>
      /// <seealso cref="CoreServiceAdded"/>
      /// <seealso cref="CoreServiceEventArgs"/>

      protected virtual void OnCoreServiceAdded( Type serviceType, object service )
      {
        // Copying the delegate to a local first means a handler removed between the null check and
        // the call cannot cause a NullReferenceException.
        EventHandler<CoreServiceEventArgs> handler = this.CoreServiceAdded;
        
        if ( handler != null )
          handler( this, new CoreServiceEventArgs( serviceType, service ) );
      }

      #endregion //OnCoreServiceAdded

      #region OnCoreServiceRemoved

      /// <summary>
      /// Invoked when a core service has been removed.
      /// </summary>
      /// <param name="serviceType">The service type</param>
      /// <param name="service">The service instance</param>
      /// <seealso cref="CoreServiceRemoved"/>
      /// <seealso cref="CoreServiceEventArgs"/>

      protected virtual void OnCoreServiceRemoved( Type serviceType, object service )
      {
        EventHandler<CoreServiceEventArgs> handler = this.CoreServiceRemoved;
        
        if ( handler != null )
          handler( this, new CoreServiceEventArgs( serviceType, service ) );
      }

      #endregion //OnCoreServiceRemoved

      #region OnNonCoreServiceAdded

      /// <summary>
      /// Invoked when a non-core service has been added.
      /// </summary>
      /// <param name="serviceKey">The service key</param>
      /// <param name="service">The service instance</param>
      /// <seealso cref="NonCoreServiceAdded"/>
      /// <seealso cref="NonCoreServiceEventArgs"/>

      protected virtual void OnNonCoreServiceAdded( string serviceKey, object service )
      {
        EventHandler<NonCoreServiceEventArgs> handler = this.NonCoreServiceAdded;
        
        if ( handler != null )
          handler( this, new NonCoreServiceEventArgs( serviceKey, service ) );
      }

      #endregion //OnNonCoreServiceAdded

      #region OnNonCoreServiceRemoved

      /// <summary>
      /// Invoked when a non-core service has been removed.
      /// </summary>
      /// <param name="serviceKey">The service key</param>
      /// <param name="service">The service instance</param>
      /// <seealso cref="NonCoreServiceRemoved"/>
      /// <seealso cref="NonCoreServiceEventArgs"/>

      protected virtual void OnNonCoreServiceRemoved( string serviceKey, object service )
      {
        EventHandler<NonCoreServiceEventArgs> handler = this.NonCoreServiceRemoved;
        
        if ( handler != null )
          handler( this, new NonCoreServiceEventArgs( serviceKey, service ) );
      }

      #endregion // OnNonCoreServiceRemoved

     #endregion // Protected Methods	
    
	    #region public Methods

	      #region GetRegisteredCoreServices

	      /// <summary>
	      /// Returns a list of all the registered core services. 
	      /// </summary>
	      /// <returns>An enumerator that iterates over all of the registered core service instances</returns>
	      public IEnumerable<object> GetRegisteredCoreServices()
	      {
					// This is an iterator, so the dictionary is read only when the caller
					// enumerates, not when the method is called. Registering or unregistering
					// during that enumeration makes the dictionary enumerator throw
					// InvalidOperationException.
					foreach ( object service in this.RegisteredCoreServices.Values )
					{
						yield return service;
					}
	      }

	      #endregion //GetRegisteredCoreServices	

	      #region GetRegisteredCoreServiceTypes

	      /// <summary>
	      /// Returns a list of all the registered core service types.
	      /// </summary>
	      /// <returns>An enumerator that iterates over all of the registered core services types</returns>
	      public IEnumerable<Type> GetRegisteredCoreServiceTypes()
	      {
					// Deferred like the method above. A type registered or removed mid-enumeration
					// makes the next MoveNext throw.
					foreach(Type serviceType in this.RegisteredCoreServices.Keys)
					{
						yield return serviceType;
					}
	      }

	      #endregion // GetRegisteredCoreServiceTypes	
    
	      #region GetRegisteredNonCoreServices

	      /// <summary>
	      /// Returns a list of all the registered non-core services. 
	      /// </summary>
	      /// <returns>An enumerator that iterates over all of the registered non-core service instances</returns>
        public IEnumerable<object> GetRegisteredNonCoreServices()
	      {
					foreach ( object service in this.RegisteredNonCoreServices.Values )
					{
						yield return service;
					}
	      }

	      #endregion // GetRegisteredNonCoreServices

	      #region GetRegisteredNonCoreServiceKeys

	      /// <summary>
	      /// Returns a list of all the registered non-core service keys.
	      /// </summary>
	      /// <returns>An enumerator that iterates over all of the registered non-core services keys</returns>
        public IEnumerable<string> GetRegisteredNonCoreServiceKeys()
	      {
					foreach ( string serviceKey in this.RegisteredNonCoreServices.Keys )
					{
						yield return serviceKey;
					}
	      }

	      #endregion // GetRegisteredNonCoreServiceKeys

	      #region GetService (Type)

	      /// <summary>
	      /// Returns the service of the specified type that is registered with the container.
	      /// </summary>
	      /// <returns>Returns the service of the specified type or null if no service is registered for that type.</returns>
        public object GetService(Type serviceType)
        {			
					// Look to see if a service of the specified type is registered in our collection
					lock ( this )
					if ( this.RegisteredCoreServices.ContainsKey(serviceType) )
					{
						// Null is returned both for an unregistered type and for a type registered
						// with a null instance, so callers cannot tell the two apart. A null
						// serviceType makes ContainsKey throw ArgumentNullException.
						return this.RegisteredCoreServices[ serviceType ];
					}		
					else
						// Otherwise return null
						return null;
        }

	      #endregion // GetService (Type)	
    
	      #region GetService (string)

	      /// <summary>
	      /// Returns the service with the specified key that is registered with the container.
	      /// </summary>
	      /// <returns>Returns the service with the specified key or null if no service is registered with that key.</returns>
        public object GetService(string serviceKey)
        {			
			  // Look to see if a service with the specified key is registered in our collection
				lock ( this )
				if ( this.RegisteredNonCoreServices.ContainsKey(serviceKey) )
				{
					// As with the Type overload, a null key throws ArgumentNullException, and a
					// null result can also mean a key registered with a null instance.
					return this.RegisteredNonCoreServices[ serviceKey ];
				}		
				else
					// Otherwise return null
					return null;
	      }

	      #endregion // GetService (string)

	      #region RegisterService (Type)

	      /// <summary>
	      /// Registers as service with the container.
	      /// </summary>
	      /// <param name="serviceType">The type of service.</param>
	      /// <param name="service">The service instance.</param>
      	
	      public void RegisterService(Type serviceType, object service)
	      {
			object oldService;
			lock ( this )
			{
				// Re-registering an existing type replaces it. The old entry must be removed
				// first, because Dictionary.Add throws on a duplicate key.
				if ( this.RegisteredCoreServices.ContainsKey(serviceType) )
				{
					oldService = this.RegisteredCoreServices[ serviceType ];
					this.RegisteredCoreServices.Remove( serviceType );
					// The Removed event for the old instance fires while the lock is still held,
					// and always before the Added event for the new one.
					this.OnCoreServiceRemoved(serviceType, oldService);
				}

				this.RegisteredCoreServices.Add( serviceType, service );
			}

			// The Added event fires after the lock is released, so handlers may call back into
			// this container. Another thread may already have changed the entry by the time they
			// run.
			this.OnCoreServiceAdded(serviceType, service);
	      }

	      #endregion // RegisterService (Type)	
    
	      #region RegisterService (string)

	      /// <summary>
	      /// Registers as service with the container.
	      /// </summary>
	      /// <param name="serviceKey">The key of the service.</param>
	      /// <param name="service">The service instance.</param>

	      public void RegisterService(string serviceKey, object service)
	      {
			object oldService;
			lock ( this )
			{
				// Same replace rule as the Type overload: remove the old entry and raise its
				// Removed event, then add the new entry.
				if ( this.RegisteredNonCoreServices.ContainsKey(serviceKey) )
				{
					oldService = this.RegisteredNonCoreServices[ serviceKey ];
					this.RegisteredNonCoreServices.Remove( serviceKey );
					this.OnNonCoreServiceRemoved(serviceKey, oldService);
				}

				this.RegisteredNonCoreServices.Add( serviceKey, service );
			}

			// Raised outside the lock, after the new entry is visible to GetService.
			this.OnNonCoreServiceAdded(serviceKey, service);
	      }

	      #endregion // RegisterService (string)	
    
	      #region UnregisterAllServices

	      /// <summary>
	      /// Unregisters all services.
	      /// </summary>
	      public void UnregisterAllServices()
	      {
          // Every Removed event in this method fires with the lock held. Core services are removed
          // first, then non-core services. Registering from another thread blocks until this
          // method returns.
          lock ( this )
          {
            // The keys are copied to an array because removing entries while enumerating the live
            // Keys collection would throw InvalidOperationException.
            Type[] keysCore = new Type[this.RegisteredCoreServices.Keys.Count];
            this.RegisteredCoreServices.Keys.CopyTo(keysCore, 0);
            foreach (Type coreServiceType in keysCore)
            {
              object oldService = this.RegisteredCoreServices[coreServiceType];
              this.RegisteredCoreServices.Remove(coreServiceType);
              this.OnCoreServiceRemoved(coreServiceType, oldService);
            }

            // Same copy-before-remove pattern for the string-keyed map.
            string[] keysNonCore = new string[this.RegisteredNonCoreServices.Keys.Count];
            this.RegisteredNonCoreServices.Keys.CopyTo(keysNonCore, 0);
            foreach (string nonCoreServiceKey in keysNonCore)
            {
              object oldService = this.RegisteredNonCoreServices[nonCoreServiceKey];
              this.RegisteredNonCoreServices.Remove(nonCoreServiceKey);
              this.OnNonCoreServiceRemoved(nonCoreServiceKey, oldService);
            }
          }
	      }

	      #endregion // UnregisterAllServices		

	      #region UnregisterService (Type)

	      /// <summary>
	      /// Called by derived classes to unregister a service.  
	      /// </summary>
	      /// <param name="serviceType">The type of service.</param>
      	
	      public void UnregisterService(Type serviceType)
	      {
			object oldService;
			lock ( this )
			{
				// Unregistering a type that is not present does nothing and raises no event.
				if ( this.RegisteredCoreServices.ContainsKey(serviceType) )
				{
					oldService = this.RegisteredCoreServices[ serviceType ];
					this.RegisteredCoreServices.Remove( serviceType );
					// Unlike registration, this Removed event fires while the lock is still held.
					this.OnCoreServiceRemoved(serviceType, oldService);
				}
			}
	      }

	      #endregion // UnregisterService (Type)

	      #region UnregisterService (string)

	      /// <summary>
	      /// Called by derived classes to unregister a service
	      /// </summary>
	      /// <param name="serviceKey">The key of the service.</param>

	      public void UnregisterService(string serviceKey)
	      {
			object oldService;
			lock ( this )
			{
				// An absent key is a silent no-op. A null key makes ContainsKey throw
				// ArgumentNullException.
				if ( this.RegisteredNonCoreServices.ContainsKey(serviceKey) )
				{
					oldService = this.RegisteredNonCoreServices[ serviceKey ];
					this.RegisteredNonCoreServices.Remove( serviceKey );
					this.OnNonCoreServiceRemoved(serviceKey, oldService);
				}
			}
	      }

	      #endregion // UnregisterService (string)

    	#endregion // public Methods	
  
    #endregion  // Methods

    #region Events

      #region CoreServiceAdded

      /// <summary>
      /// Event that is fired after a core service is registered.
      /// </summary>
      /// <seealso cref="CoreServiceRemoved"/>
      /// <seealso cref="OnCoreServiceAdded"/>
      /// <seealso cref="CoreServiceEventArgs"/> 

      public event EventHandler<CoreServiceEventArgs> CoreServiceAdded;

      #endregion // CoreServiceAdded

      #region CoreServiceRemoved

      /// <summary>
      /// Event that is fired after a core service is unregistered.
      /// </summary>
      /// <seealso cref="CoreServiceAdded"/>
      /// <seealso cref="OnCoreServiceRemoved"/>
      /// <seealso cref="CoreServiceEventArgs"/>

      public event EventHandler<CoreServiceEventArgs> CoreServiceRemoved;

      #endregion // CoreServiceRemoved

      #region NonCoreServiceAdded

      /// <summary>
      /// Event that is fired after a non-core service is registered.
      /// </summary>
      /// <seealso cref="NonCoreServiceRemoved"/>
      /// <seealso cref="OnNonCoreServiceAdded"/>
      /// <seealso cref="NonCoreServiceEventArgs"/>

      public event EventHandler<NonCoreServiceEventArgs> NonCoreServiceAdded;

      #endregion // NonCoreServiceAdded

      #region NonCoreServiceRemoved

      /// <summary>
      /// Event that is fired after a non-core service is unregistered.
      /// </summary>
      /// <seealso cref="NonCoreServiceAdded"/>
      /// <seealso cref="OnNonCoreServiceRemoved"/>
      /// <seealso cref="NonCoreServiceEventArgs"/>

      public event EventHandler<NonCoreServiceEventArgs> NonCoreServiceRemoved;

      #endregion // NonCoreServiceRemoved

    #endregion // Events
  }

}
