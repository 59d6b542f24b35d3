namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// A schema as a data provider resolves it: property names with their types, the primary
	/// key, the data intents and the sub-schemas of object-valued properties (entry i of each
	/// array describes the same property).
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class DefaultDataSourceSchema : IDataSourceSchema
	{
		public DefaultDataSourceSchema(string[] propertyNames, DataSourceSchemaPropertyType[] propertyTypes, string[] primaryKey, string[][] propertyDataIntents, IDataSourceSchema[] subSchemas)
		{
			this.PropertyNames = propertyNames;
			this.PropertyTypes = propertyTypes;
			this.PrimaryKey = primaryKey;
			this.PropertyDataIntents = propertyDataIntents;
			this.SubSchemas = subSchemas;
		}

		public string[] PrimaryKey { get; private set; }

		public string[] PropertyNames { get; private set; }

		public DataSourceSchemaPropertyType[] PropertyTypes { get; private set; }

		public string[][] PropertyDataIntents { get; private set; }

		public IDataSourceSchema[] SubSchemas { get; private set; }
	}
}
