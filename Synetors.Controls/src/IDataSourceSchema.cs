namespace Synetors.Controls
{
	/// <summary>
	/// An simple interface exposing schema information about data.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceSchema
	{
		/// <summary>
		/// Returns a set of strings that represent each published value that each entry in the source has.
		/// </summary>
		string[] ValueNames { get; }

		/// <summary>
		/// Returns an array of <see cref="DataSourceSchemaValueType"/> entries corresponding to the entries in the value names array.
		/// </summary>
		DataSourceSchemaValueType[] ValueTypes { get; }
	}
}
