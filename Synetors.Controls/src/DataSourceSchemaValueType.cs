using System;

namespace Synetors.Controls
{
	/// <summary>
	/// Enumerator of the types that can be used within the <see cref="IDataSourceSchema"/>
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public enum DataSourceSchemaValueType : int
	{
		/// <summary>
		/// Indicates the value for an item is a <see cref="string"/>.
		/// </summary>
		StringValue = 0,

		/// <summary>
		/// Indicates the value for an item is a <see cref="int"/>.
		/// </summary>
		IntValue = 1,

		/// <summary>
		/// Indicates the value for an item is a <see cref="long"/>.
		/// </summary>
		LongValue = 2,

		/// <summary>
		/// Indicates the value for an item is a <see cref="short"/>.
		/// </summary>
		ShortValue = 3,

		/// <summary>
		/// Indicates the value for an item is a <see cref="double"/>.
		/// </summary>
		DoubleValue = 4,

		/// <summary>
		/// Indicates the value for an item is a <see cref="float"/>.
		/// </summary>
		FloatValue = 5,

		/// <summary>
		/// Indicates the value for an item is a <see cref="DateTime"/>.
		/// </summary>
		DateTimeValue = 6,	
		
		/// <summary>
		/// Indicates the value for an item is a base <see cref="object"/>.
		/// </summary>
		ObjectValue = 7
	}
}
