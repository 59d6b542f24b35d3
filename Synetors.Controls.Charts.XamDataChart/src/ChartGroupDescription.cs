/*
 * Extends the sort description with two internal schema fields, HasResolvedSchema and
 * ResolvedPropertySchema. Every constructor sets them to the same starting values, so a group
 * description begins unresolved however it is created.
 */
using System.ComponentModel;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.Widget]
	[System.Runtime.CompilerServices.TSEmitModuleDefinitions()]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValue]
    public class ChartGroupDescription : ChartSortDescription
    {
        public ChartGroupDescription()
        {
            // these values are used to marshal the schema over to JS
            HasResolvedSchema = false;
            ResolvedPropertySchema = (Synetors.Controls.DataSource.DataSourceSchemaPropertyType)11;
        }
        public ChartGroupDescription(string fld)
            : base(fld)
        {
            HasResolvedSchema = false;
            ResolvedPropertySchema = (Synetors.Controls.DataSource.DataSourceSchemaPropertyType)11;
        }

        /// <summary>
        /// ChartGroupDescriptionCollection.CreateFrom uses this constructor to copy the field and
        /// direction from a SortDescription.
        /// </summary>
        public ChartGroupDescription(string fld, ListSortDirection direction)
            : base(fld, direction)
        {
            HasResolvedSchema = false;
            ResolvedPropertySchema = (Synetors.Controls.DataSource.DataSourceSchemaPropertyType)11;
        }

        internal bool HasResolvedSchema{get;set;}
        internal Synetors.Controls.DataSource.DataSourceSchemaPropertyType ResolvedPropertySchema { get; set; }
    }


}
