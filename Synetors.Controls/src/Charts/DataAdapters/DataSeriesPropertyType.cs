using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Describes the data type of a series property, one of string, DateTime or numeric.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum DataSeriesPropertyType
	{
		/// <summary>
		/// Specifies that the property is of string data type.
		/// </summary>
		String,

		/// <summary>
		/// Specifies that the property is of DateTime data type.
		/// </summary>
		DateTime,

		/// <summary>
		/// Specifies that the property is of a numeric data type.
		/// </summary>
		Numeric,

		Time = DateTime
	}
}
