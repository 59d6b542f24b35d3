using System;
using System.Linq;

namespace Synetors.Calculations
{
	/// <summary>
	/// Defines an interface that objects can use to create formula providers automatically for targets
	/// that are not yet mapped.
	/// </summary>
	/// <remarks>
	/// <p class="body">If one of the objects returns true from the SupportsTarget method then the target will be 
	/// passed to the GetFormulaProvider method so that a formula provider can be returned.</p>
	/// </remarks>
	internal interface IFormulaProviderResolver
	{
		#region Methods
		
		#region Public Methods

		#region GetFormulaProvider

		/// <summary>
		/// Returns a <see cref="Synetors.Calculations.IFormulaProvider"/> for the object specified.
		/// </summary>
		/// <param name="target">The target object for which an formula provider is needed.</param>
		/// <param name="error">Returns an exception if there was an error in trying to create a 
		/// formula provider.
		/// </param>
		/// <returns>Returns null or a <see cref="Synetors.Calculations.IFormulaProvider"/> for the object specified.</returns>
		IFormulaProvider GetFormulaProvider( object target, out Exception error);

		#endregion //GetFormulaProvider
		
		#region SupportsTarget
		
		/// <summary>
		/// Returns whether this object can provider a formula provider for the specified target object.
		/// </summary>
		/// <param name="target">The target to evaluate if this instance can provider a formula provider for.</param>
		/// <returns>True if a formula provider can be provided and false otherwise.</returns>
		bool SupportsTarget( object target );		

		#endregion //SupportsTarget

		#endregion //Public Methods

		#endregion //Methods
	}
}
