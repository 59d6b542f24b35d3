/*
 * Describes one grouping level as a field and direction, reusing the sort description and adding
 * internal schema-resolution state.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
    [Widget]
    [TSEmitModuleDefinitions]
    [JsonAPIMarshalByValue]
    public class DataSourceGroupDescription : DataSourceSortDescription
    {
        public DataSourceGroupDescription()
            : base()
        {
            this.HasResolvedSchema = false;
            this.ResolvedPropertySchema = DataSourceSchemaPropertyType.ObjectValue;
        }
        public DataSourceGroupDescription(string fld)
            : base(fld)
        {
            this.HasResolvedSchema = false;
            this.ResolvedPropertySchema = DataSourceSchemaPropertyType.ObjectValue;
        }
        public DataSourceGroupDescription(string fld, ListSortDirection direction)
            : base(fld, direction)
        {
            this.HasResolvedSchema = false;
            this.ResolvedPropertySchema = DataSourceSchemaPropertyType.ObjectValue;
        }

        /// <summary>
        /// Every constructor starts with this false and the resolved type as ObjectValue, so the
        /// property's type counts as unresolved until other code sets both.
        /// </summary>
        internal bool HasResolvedSchema
        {
            get;
            set;
        }

        internal DataSourceSchemaPropertyType ResolvedPropertySchema
        {
            get;
            set;
        }
    }
}
