namespace Synetors.Calculations.Engine
{
	/// <summary>
	/// Uses the same character-based search and differs only in its name.
	/// </summary>
	internal class UltraCalcFunctionSearchB : UltraCalcFunctionSearch
	{
		#region Base Class Overrides

		/// <summary>
		/// Gets the name of this function as it would appear in a calculation reference.
		/// </summary>
		/// <value></value>
		public override string Name
		{
			get
			{
				return "searchb";
			}
		}

		#endregion //Base Class Overrides
	}
}
