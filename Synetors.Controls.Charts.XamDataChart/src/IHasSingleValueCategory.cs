/*
 * Gives single-value category series access to their values as one fast item column of doubles.
 */
using Synetors.Collections;
using Synetors.Controls;
using System.Windows;
using Synetors.Controls.Charts.Util;
using Synetors.Shared;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    [SwiftClassBoundInterface]
    internal interface IHasSingleValueCategory
	{
        #region Properties
        [KotlinClientName("CategoryValueColumn")]
        IFastItemColumn<double> ValueColumn { get; }
        #endregion //Properties

    }
}
