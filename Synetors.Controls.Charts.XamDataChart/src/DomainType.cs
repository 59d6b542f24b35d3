using System.Collections.Generic;
using System.Windows;

using Synetors;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Charts.DataAdapters.Implementation;
using System.Runtime.CompilerServices;
using PListOfDouble_IList = Synetors.System.Collections.Generic.IList<double>;
using PListOfDouble_List = Synetors.System.Collections.Generic.List<double>;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents the supported domain types.
    /// </summary>
    [DontHide()]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum DomainType
    {
        /// <summary>
        /// Indicates that the chart contains categories with data that can be referenced by an index or label.
        /// </summary>
        Category,

        /// <summary>
        /// Indicates that the chart contains a time series used for finance analysis.
        /// </summary>
        Financial,

        /// <summary>
        /// Indicates that the chart uses a cartesian coordinate system to represent a data set
        /// using x and y values.
        /// </summary>
        Scatter,

        /// <summary>
        /// Indicates a chart that allows plotting of non-uniform shapes.
        /// </summary>
          Shape,

        /// <summary>
        /// Indicates that the chart uses radial coordinate system to represent a data set
        /// using x and y values.
        /// </summary>
        Pie,

    }

}
