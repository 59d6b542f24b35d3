using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// Class used to register description core types needed for data grid descriptions.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataGridCoreDescriptionModule
    {
		/// <summary>
        /// Call this method to register data grid core type descriptions
        /// </summary>
        /// <param name="context">Type description context used to register descriptions.</param>
        public static void Register(TypeDescriptionContext context)
        {
			// Each core module registers one set of related types; the data grid metadata comes
			// last, after the types it may refer to.
			TextHeaderDescriptionModule.Register(context);
			SectionHeaderDescriptionModule.Register(context);
			RowSeparatorDescriptionModule.Register(context);
			HeaderSeparatorDescriptionModule.Register(context);
			ColumnResizingSeparatorDescriptionModule.Register(context);
			ColumnMovingSeparatorDescriptionModule.Register(context);
			SummaryRowRootDescriptionModule.Register(context);
			SummaryRowSectionDescriptionModule.Register(context);
			ColumnWidthDescriptionModule.Register(context);
			ColumnSortDescriptionDescriptionModule.Register(context);
			ColumnGroupDescriptionDescriptionModule.Register(context);
			ColumnSummaryDescriptionDescriptionModule.Register(context);
			PrimaryKeyValueDescriptionModule.Register(context);
			CellKeyDescriptionModule.Register(context);
			CellRangeDescriptionModule.Register(context);
			GridCellPositionDescriptionModule.Register(context);
			LocalDataSourceDescriptionModule.Register(context);
			NumberFormatSpecifierDescriptionModule.Register(context);
			DateTimeFormatSpecifierDescriptionModule.Register(context);
            ToolbarDescriptionModule.Register(context);
			DataGridDescriptionMetadata.Register(context);
        }
    }
}
