using System;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    //Maps the property types found on a data source schema to CLR types.
    internal static class DataSourceSchemaPropertyTypeMapper
    {
        /// <summary>
        /// Unknown and unlisted schema types map to object. DateTimeOffset maps to DateTime, which
        /// matches the descriptor handing DateTimeOffset values out as their DateTime part.
        /// </summary>
        internal static Type MapToFrameworkType(DataSourceSchemaPropertyType dataSourceSchemaPropertyType)
        {
            switch (dataSourceSchemaPropertyType)
            {
                case DataSourceSchemaPropertyType.DateTime:
                case DataSourceSchemaPropertyType.DateTimeOffset:
                    return typeof(System.DateTime);
                case DataSourceSchemaPropertyType.Boolean:
                    return typeof(bool);
                case DataSourceSchemaPropertyType.Decimal:
                    return typeof(double);
                case DataSourceSchemaPropertyType.Double:
                    return typeof(float);
                case DataSourceSchemaPropertyType.Single:
                    return typeof(float);
                case DataSourceSchemaPropertyType.Int32:
                    return typeof(int);
                case DataSourceSchemaPropertyType.Int64:
                    return typeof(long);
                case DataSourceSchemaPropertyType.Unknown:
                    return typeof(object);
                case DataSourceSchemaPropertyType.SByte:
                    return typeof(SByte);
                case DataSourceSchemaPropertyType.String:
                    return typeof(string);
                case DataSourceSchemaPropertyType.Byte:
                    return typeof(System.Byte);
                
                default:
                    return typeof(object);
            }
        }

    }
}
