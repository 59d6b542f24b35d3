using System;
using Synetors.Controls.DataSource;

namespace Synetors.Windows.DataPresenter.DataSources
{
    //Maps the property types found on a data source schema to CLR types.
    internal static class DataSourceSchemaPropertyTypeMapper
    {
        /// <summary>
        /// ObjectValue and unlisted schema types map to object. DateTimeOffset maps to DateTime, which
        /// matches the descriptor handing DateTimeOffset values out as their DateTime part.
        /// </summary>
        internal static Type MapToFrameworkType(DataSourceSchemaPropertyType dataSourceSchemaPropertyType)
        {
            switch (dataSourceSchemaPropertyType)
            {
                case DataSourceSchemaPropertyType.DateTimeValue:
                case DataSourceSchemaPropertyType.DateTimeOffsetValue:
                    return typeof(System.DateTime);
                case DataSourceSchemaPropertyType.BooleanValue:
                    return typeof(bool);
                case DataSourceSchemaPropertyType.DecimalValue:
                    return typeof(decimal);
                case DataSourceSchemaPropertyType.DoubleValue:
                    return typeof(double);
                case DataSourceSchemaPropertyType.SingleValue:
                    return typeof(float);
                case DataSourceSchemaPropertyType.IntValue:
                    return typeof(int);
                case DataSourceSchemaPropertyType.LongValue:
                    return typeof(long);
                case DataSourceSchemaPropertyType.ObjectValue:
                    return typeof(object);
                case DataSourceSchemaPropertyType.ShortValue:
                    return typeof(short);
                case DataSourceSchemaPropertyType.StringValue:
                    return typeof(string);
                case DataSourceSchemaPropertyType.ByteValue:
                    return typeof(System.Byte);
                
                default:
                    return typeof(object);
            }
        }

    }
}
