namespace Synetors.Controls
{
	/// <summary>
	/// A simple default implementation of the schema interface.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DefaultDataSourceSchema : IDataSourceSchema
	{
		/// <summary>
		/// Held by reference, not copied. Index i of the names array pairs with index i of the
		/// types array.
		/// </summary>
		private string[] _valueNames;
		private DataSourceSchemaValueType[] _valueTypes;

		/// <summary>
		/// Initializes the <see cref="DefaultDataSourceSchema"/>
		/// </summary>
		/// <param name="valueNames">The list of item-based values.</param>
		/// <param name="valueTypes">The list of types for the values being stored - an entry in each index of this array corresponds to an entry with the same index int he valueName array.</param>
		public DefaultDataSourceSchema( string[] valueNames, DataSourceSchemaValueType[] valueTypes )
		{
			// No check is made that the two arrays have the same length.
			_valueNames = valueNames;
			_valueTypes = valueTypes;
		}

		/// <summary>
		/// Returns a set of strings that represent each published value that each entry in the source has.
		/// </summary>
		public string[] ValueNames
		{
			get
			{
				// This is the stored array, so a change made through it is seen by every holder of
				// this schema.
				return _valueNames;
			}
		}

		/// <summary>
		/// Returns an array of <see cref="DataSourceSchemaValueType"/> entries corresponding to the entries in the value names array.
		/// </summary>
		public DataSourceSchemaValueType[] ValueTypes
		{
			get
			{
				return _valueTypes;
			}
		}

	}
}
