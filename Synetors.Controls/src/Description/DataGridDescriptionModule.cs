using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// Class used to register description additional types needed for data grid descriptions.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataGridDescriptionModule
    {
		/// <summary>
        /// Call this method to register data grid additional type descriptions
        /// </summary>
        /// <param name="context">Type description context used to register descriptions.</param>
        public static void Register(TypeDescriptionContext context)
        {
			// Registers the column, filter, grouping, pager and toolbar types used by grid
			// descriptions, in addition to the core types.
			DataGridAllColumnsDescriptionModule.Register(context);
			GridColumnOptionsDescriptionModule.Register(context);
			ComboBoxColumnDescriptionModule.Register(context);
			InputGroupDescriptionModule.Register(context);
			MultiColumnComboBoxDescriptionModule.Register(context);
			FilterOperandDescriptionModule.Register(context);
            ColumnGroupingDescriptionModule.Register(context);
			// The pager module pairs with DataGridPagerDescription.
			DataGridPagerDescriptionModule.Register(context);
			DataGridToolbarDescriptionModule.Register(context);
        }
    }
}
