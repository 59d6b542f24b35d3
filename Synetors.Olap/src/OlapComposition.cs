using System;
using System.Collections.Generic;
using System.Reflection;

namespace Synetors.Olap
{
	/// <summary>
	/// Implementation of the <see cref="IOlapComposition"/> that should be returned by a <see cref="Startup.Start()"/> method.
	/// </summary>
	public class OlapComposition : IOlapComposition
	{
		// Key is implementation type.
		// Value is collection of parameter type lists, each matching a public constructor of the implementation.
		// A collection is used cause implementation could have more than one constructor.
		private readonly Dictionary<Type, List<Type[]>> _parts =
			new Dictionary<Type, List<Type[]>>();

		/// <summary>
		/// Adds a part to composition.
		/// </summary>
		/// <typeparam name="T">Part class (not isnterface).</typeparam>
		/// <param name="interfaceConnectors">
		/// List of parameter types of public constructor for implemented part. For example, if your class has constructor 
		/// public Class1(IInterface1 intf1, IInterface2 intf2, string someString, int patr) and part could be constructed by
		/// using interface1 and interface2 only than this set should be: new Type[] { typeof(IInterface1), typeof (IInterface2) }
		/// </param>
		public void AddOlapPart<T>(params Type[] interfaceConnectors) where T : class
		{
			var type = typeof(T);
			if (!type.IsClass)
				throw new ArgumentException(OlapResources.GetString(OlapResources.ClassRequiredStringConstant));

			// An empty connector array is treated the same as null, meaning the part is built with
			// its parameterless constructor.
			if (interfaceConnectors != null && interfaceConnectors.Length == 0)
				interfaceConnectors = null;

			// The check accepts a constructor whose parameter types are assignable to the
			// connector types, searching base types too, not only an exact signature match.
			if (!HasProperConstructor(type, interfaceConnectors))
				throw new ArgumentException(OlapResources.GetString(OlapResources.MissingConstructorStringConstant));

			List<Type[]> constructorSignatures;
			// The same part type may be registered several times; each call adds another
			// constructor signature tried in registration order.
			if (!_parts.TryGetValue(type, out constructorSignatures))
				_parts.Add(type, new List<Type[]> { interfaceConnectors });
			else
				constructorSignatures.Add(interfaceConnectors);
		}

		/// <summary>
		/// Returns the part instance.
		/// </summary>
		/// <typeparam name="T">Part type</typeparam>
		/// <param name="parameters">List of available interface implementations that could be user to construct requested part.</param>
		/// <returns>Instance of the specified part type.</returns>
		public T ResolveOlapPart<T>(params object[] parameters) where T : class
		{
			return ResolveOlapPart(typeof(T), new HashSet<Type>(), parameters) as T;
		}

		#region Private methods

		/// <summary>
		/// Returns true for null connectors without checking that a parameterless constructor
		/// actually exists.
		/// </summary>
		private static bool HasProperConstructor(Type mainType, Type[] interfaceConnectors)
		{
			if (interfaceConnectors == null)
				return true;

			if (mainType.GetConstructor(interfaceConnectors) != null)
				return true;

			while (mainType != null)
			{
				ConstructorInfo[] constructorInfos = mainType.GetConstructors();
				foreach (var info in constructorInfos)
				{
					ParameterInfo[] parameters = info.GetParameters();
					if (parameters.Length == interfaceConnectors.Length)
					{
						bool isProper = true;
						for (int i = 0; i < parameters.Length; i++)
						{
							// Each connector must be assignable from the parameter type, position
							// by position; for example a parameter of type IInterface1 matches a
							// connector IInterface1.
							if (!(interfaceConnectors[i].IsAssignableFrom(parameters[i].ParameterType)))
								isProper = false;
						}
						if (isProper)
							return true;
					}
				}
				mainType = mainType.BaseType;
			}
			return false;
		}

		// resolving holds the part types whose constructor arguments this call is resolving.
		private object ResolveOlapPart(Type partType, HashSet<Type> resolving, params object[] parameters)
		{
			// A supplied object that already implements the requested type wins over building a
			// new one, and the first such object in the array is returned.
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					// A null entry in parameters would throw here because GetType is called on it.
					if (partType.IsAssignableFrom(parameter.GetType()))
						return parameter;
				}
			}
			foreach (var part in _parts)
			{
				if (partType.IsAssignableFrom(part.Key) && !resolving.Contains(part.Key))
				{
					var constructorInterfaceTypes = part.Value;
					foreach (var connectors in constructorInterfaceTypes)
					{
						if (connectors == null) // default constructor w/o any parameters
						{
							// For a parameterless registration, the registered key type is
							// instantiated.
							return Activator.CreateInstance(part.Key);						
						}

						var constructorParameters = new object[connectors.Length];
						bool hasAbsentServices = false;
						// With fewer supplied objects than constructor parameters this signature
						// is skipped, since each parameter needs a resolvable service.
						if (constructorParameters.Length > parameters.Length)
							continue; // wrong configuration.

						resolving.Add(part.Key);
						try
						{
							for (int i = 0; i < connectors.Length; i++)
							{
								Type partInterface = connectors[i];
								// Resolution is recursive, so a constructor argument may itself be a
								// registered part built from the same parameters.
								constructorParameters[i] = ResolveOlapPart(partInterface, resolving, parameters);
								if (constructorParameters[i] == null)
								{
									hasAbsentServices = true;
									break;
								}
							}
						}
						finally
						{
							resolving.Remove(part.Key);
						}
						if (!hasAbsentServices)
						{
							return Activator.CreateInstance(part.Key, constructorParameters);
						}
					}
				}
			}
			// Null signals that no registration could be satisfied; callers decide whether that is
			// an error.
			return null;
		}

		#endregion
	}
}
