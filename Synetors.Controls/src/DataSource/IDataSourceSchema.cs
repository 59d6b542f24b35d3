/*
 * Describes item properties by name, type and intent lists, with a primary key and nested
 * sub-schemas.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[DontHide]
	[TSWidget]
	public interface IDataSourceSchema
	{
		string[] PrimaryKey { get; }

		string[] PropertyNames { get; }

		DataSourceSchemaPropertyType[] PropertyTypes { get; }

		string[][] PropertyDataIntents { get; }

		IDataSourceSchema[] SubSchemas { get; }
	}
}
