/*
 * Adds to IHasCategoryAxis a way to state which category mode a series prefers for a given
 * category axis.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	#region IHasCategoryModePreference

    [WidgetIgnoreDepends("CategoryAxisBase")]
    [SwiftClassBoundInterface]
    internal interface IHasCategoryModePreference :
		IHasCategoryAxis
	{
		#region Methods

		#region PreferredCategoryMode

		/// <summary>
		/// The axis is passed in, so the preference can differ per axis.
		/// </summary>
		[KotlinClientName("modePreference")]
		CategoryMode PreferredCategoryMode(CategoryAxisBase axis);

		#endregion // PreferredCategoryMode
		
		#endregion // Methods
	}

	#endregion // IHasCategoryModePreference
}
