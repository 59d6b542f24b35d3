using System;
using System.Collections.Generic;

namespace Synetors.Olap
{
	/// <summary>
	/// Olap container factory.
	/// </summary>
	/// <typeparam name="T">Factory type.</typeparam>
	public class OlapContainer<T> where T : class
	{
		private const string ParametersPropertyName = "parameters";

		#region Private Members

		// Key is a given type.
		// Value is IOlapComposition which could return T instance using some assemblies and other services.
		private readonly Dictionary<Type, IOlapComposition> _olapCompositions =
			new Dictionary<Type, IOlapComposition>();

		private static OlapContainer<T> _instance;

		#endregion

		#region Public methods

		/// <summary>
		/// Returns instance of container factory.
		/// </summary>
		public static OlapContainer<T> Instance
		{
			// Lazy creation without locking; each closed generic type has its own single instance.
			get { return _instance ?? (_instance = new OlapContainer<T>()); }
		}

		/// <summary>
		/// Registers new Olap composition that could build new instance of the T by using some parameters. 
		/// </summary>
		/// <param name="type">Type parameter of the <see cref="Resolve"/> parameters that should be used to access <see cref="IOlapComposition"/>.</param>
		/// <param name="composition">Olap composition.</param>
		public void Register(Type type, IOlapComposition composition)
		{
			// Dictionary.Add throws if the same type is registered twice.
			_olapCompositions.Add(type, composition);
		}

		/// <summary>
		/// Returns true if given type is contained by olap container.
		/// </summary>
		/// <param name="type">Requested type.</param>
		/// <returns>True value is returned if given type is contained, otherwise returns false.</returns>
		public bool IsRegistered(Type type)
		{
			return _olapCompositions.ContainsKey(type);
		}

		/// <summary>
		/// Returns instance of T.
		/// </summary>
		/// <param name="parameters">At least first parameter should be registered in the <see cref="Register"/>.</param>
		/// <returns>T object.</returns>
		public T Resolve(params object[] parameters)
		{
			if (parameters != null && parameters.Length > 0)
			{
				// Lookup uses the exact runtime type of the first parameter, so a derived type
				// does not match a registration for its base.
				Type first = parameters[0].GetType();
				if (_olapCompositions.ContainsKey(first))
				{
					var composition = _olapCompositions[first];
					// All parameters, including the first, are passed to the composition as
					// available services.
					var result = composition.ResolveOlapPart<T>(parameters);
					if (result != null)
						return result;
				}
			}
			// Thrown both when no composition is registered and when the registered one returns
			// null.
			throw new ArgumentOutOfRangeException(ParametersPropertyName, OlapResources.GetString("NotSupportedObjectType"));
		}

		#endregion
	}
}
