namespace Synetors.Calculations
{
	/// <summary>
	/// The calculation manager a formula provider belongs to (IFormulaProvider.CalculationManager).
	/// No member is called through it; the control that implements it is not in this assembly.
	/// </summary>
	public interface ICalculationManager
	{
	}
}
