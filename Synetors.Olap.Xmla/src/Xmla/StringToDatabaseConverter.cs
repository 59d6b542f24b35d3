using System;
using System.ComponentModel;
using Synetors.Olap.Data.Xmla;

namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Converts a database name given as a string (in markup) to a <see cref="StringDatabase"/>,
    /// which the data source replaces by the loaded database of that name.
    /// </summary>
    public class StringToDatabaseConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return new StringDatabase(value as string);
        }
    }

    /// <summary>
    /// A database known only by its name until the databases are loaded.
    /// </summary>
    internal class StringDatabase : IDatabase
    {
        public StringDatabase(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public string UniqueName { get { return Name; } }
        public string Caption { get { return Name; } }
        public string Description { get { return string.Empty; } }
    }

    /// <summary>
    /// The slicer (WHERE) axis of an MDX query and the filters put on it.
    /// </summary>
    public interface IMdxSlicerAxis : IMdxAxis
    {
        IAxisFilterElement ColumnsFilter { get; set; }

        IAxisFilterElement RowsFilter { get; set; }

        IAxisFilterElement FiltersFilter { get; set; }

        IAxisFilterElement MeasureFilter { get; set; }
    }
}

namespace Synetors.Olap.Data.Xmla.Provider.SqlAnalysisServices2008
{
    /// <summary>
    /// A set of an axis in an execute response: members, tuples, a union or a cross product.
    /// </summary>
    public interface ISetType
    {
    }
}

namespace Synetors.Olap.Xmla.Core
{
    /// <summary>
    /// Discovers schema rowsets and executes statements on an XMLA server.
    /// </summary>
    internal interface IXmlaDataProvider
    {
    }
}
