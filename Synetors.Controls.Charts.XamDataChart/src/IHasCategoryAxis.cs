/*
 * Exposes a series' category axis together with its offset value and category width.
 */
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    [WidgetIgnoreDepends("CaetegoryAxisBase")]
    [SwiftClassBoundInterface]
    internal interface IHasCategoryAxis
    {
        [KotlinClientName("associatedCategoryAxis")]
        CategoryAxisBase CategoryAxis { get; }
        double GetOffsetValue();
		double GetCategoryWidth();
	}
}
