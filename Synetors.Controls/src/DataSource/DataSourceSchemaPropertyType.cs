using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Describes the type of a property of an item of a data source.
	/// </summary>
	[DontHide]
	[TSWidget]
    public enum DataSourceSchemaPropertyType
	{
		/// <summary>
		/// Specifies that the data type for the value of the property is 
		/// represented by the string data type in the CLR.
		/// </summary>
		StringValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the int data type in the CLR.
		/// </summary>
		IntValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the bool data type in the CLR.
		/// </summary>
		BooleanValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the long data type in the CLR.
		/// </summary>
		LongValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the short data type in the CLR.
		/// </summary>
		ShortValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the double data type in the CLR.
		/// </summary>
		DoubleValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the decimal data type in the CLR.
		/// </summary>
		DecimalValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the float data type in the CLR.
		/// </summary>
		SingleValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the DateTime data type in the CLR.
		/// </summary>
		DateTimeValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the DateTimeOffset data type in the CLR.
		/// </summary>
		DateTimeOffsetValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the byte data type in the CLR.
		/// </summary>
		ByteValue,

		/// <summary>
		/// Specifies that the data type for the value of the property is
		/// represented by the any CLR object that does not fit into any other category.
		/// </summary>
		ObjectValue
	}
}
