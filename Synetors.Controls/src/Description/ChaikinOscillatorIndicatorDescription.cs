using System;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ChaikinOscillatorIndicatorDescription : StrategyBasedIndicatorDescription
    {
		private int _shortPeriod;
		private int _longPeriod;
		/// <summary>
		/// This override returns the type name that the metadata class registers both its
		/// constructor and its property types under.
		/// </summary>
		public override string Type
		{
			get
			{
				return "ChaikinOscillatorIndicator";
			}
		}
		public ChaikinOscillatorIndicatorDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'ShortPeriod'
		/// </summary>
		[ClientName("shortPeriod")]
		public int ShortPeriod
		{
			get
			{
				return _shortPeriod;
			}
			set
			{
				// No check ties ShortPeriod to LongPeriod, so any int is stored, including zero,
				// negative values, or a ShortPeriod larger than LongPeriod.
				_shortPeriod = value;
				MarkDirty("ShortPeriod");
			}
		}
		/// <summary>
		/// Gets or sets the value of 'LongPeriod'
		/// </summary>
		[ClientName("longPeriod")]
		public int LongPeriod
		{
			get
			{
				return _longPeriod;
			}
			set
			{
				_longPeriod = value;
				MarkDirty("LongPeriod");
			}
		}
    }
}
