using System.Linq;
using Synetors.Calculations.Engine;

namespace Synetors.Calculations
{
	/// <summary>
	/// Defines an interface for objects can participate in the calculation manager as a cell in the calculation mesh.
	/// </summary>
	/// <seealso cref="Synetors.Calculations.IFormulaProvider"/>
	public interface ICalculationParticipant
	{
		#region Methods
		
		#region Public Methods

		#region GetReferenceTree

		/// <summary>
		/// Gets the subtree of calculation tokens that initiates from this participant.
		/// </summary>
		/// <param name="formulaTarget">The target of the formula provider within this calculation mesh.</param>
		/// <returns>A subtree from this participant node.</returns>
		CalculationReferenceNode GetReferenceTree(object formulaTarget);

		#endregion //GetReferenceTree

		#endregion Public Methods

		#endregion //Methods

		#region Properties
		
		#region Public Properties

		#region RootReference
		
		/// <summary>
		/// Gets the root reference to the calculation engine.
		/// </summary>
		Synetors.Calculations.Engine.ICalculationReference RootReference 
		{ 
			// Only a getter is declared, so callers cannot replace the root reference through this
			// interface.
			get;
		}

		#endregion //RootReference

		#endregion //Public Properties

		#endregion //Properties
	}

}
