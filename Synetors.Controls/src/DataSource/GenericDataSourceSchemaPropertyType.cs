using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Enumerates the predefined set of data property types that this schema
	/// can have.
	/// </summary>
	[Widget]
	[DontHide]
	public enum GenericDataSourceSchemaPropertyType
	{
		/// <summary>
		/// A boolean property type, equal to 0 as the first value.
		/// </summary>
		BooleanValue,
		IntValue,
		DoubleValue,
		DateTimeValue,
		/// <summary>
		/// A string property type, the last value.
		/// </summary>
		StringValue
	}
}
