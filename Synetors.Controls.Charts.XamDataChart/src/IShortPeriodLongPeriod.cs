namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents a type for objects that have configurable short and long periods used in calculations.
	internal interface IShortPeriodLongPeriod
	{
		// Summary:
		//     Gets or sets the short period.
		int ShortPeriod { get; set; }

		//
		// Summary:
		//     Gets or sets the long period.
		int LongPeriod { get; set; }
	}
}
