/*
 * Reuses the inherited search evaluation unchanged, registered under the name searchb.
 */
namespace Synetors.Calculations.Engine
{
    internal class UltraCalcFunctionSearchB : UltraCalcFunctionSearch
    {
		#region Name

		public override string Name
		{
			get { return "searchb"; }
		}
		#endregion //Name
	}
}
