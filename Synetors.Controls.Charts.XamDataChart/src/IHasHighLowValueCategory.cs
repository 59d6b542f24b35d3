/*
 * Gives category series with high and low values access to both as fast item columns of doubles.
 */
using Synetors.Collections;
using Synetors.Controls;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    [SwiftClassBoundInterface]
	internal interface IHasHighLowValueCategory
	{
        #region Properties
        [KotlinClientName("CategoryHighColumn")]
        IFastItemColumn<double> HighColumn { get; }
        [KotlinClientName("CategoryLowColumn")]
        IFastItemColumn<double> LowColumn { get; }
        #endregion //Properties

    }
}
