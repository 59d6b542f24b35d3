/*
 * Describes a ChaikinVolatilityIndicator for serialization. It adds a single integer Period on top
 * of the StrategyBasedIndicatorDescription base, and reports its Type name as
 * "ChaikinVolatilityIndicator".
 */
using System;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ChaikinVolatilityIndicatorDescription : StrategyBasedIndicatorDescription
    {
		private int _period;
		public override string Type
		{
			get
			{
				return "ChaikinVolatilityIndicator";
			}
		}
		public ChaikinVolatilityIndicatorDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'Period'
		/// </summary>
		[ClientName("period")]
		public int Period
		{
			get
			{
				return _period;
			}
			set
			{
				_period = value;
				// Flags the property by name after every assignment, even when the new value
				// equals the old one.
				MarkDirty("Period");
			}
		}
    }
}
