using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumeration of final value selection mode options.
    /// </summary>
    [JAVADontHide()]
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum FinalValueSelectionMode
    {
        /// <summary>
        /// In Autodetect mode the chart will terrmine the best way to show the final value.
        /// </summary>
        Auto = 0x00,
        /// <summary>
        /// Indicates that only the trurly final visible value will be used.
        /// </summary>
        FinalVisible,
        /// <summary>
        /// Indicates that the trurly final visible value will be used but
        /// be used but its value smartly interpolated at the edge of the view.
        /// </summary>
        FinalVisibleInterpolated,
        /// <summary>
        /// Indicates the true final value should be obtained from the xam Chart's DataSource, if it can be obtained.
        /// </summary>
        [SwiftClientName("trueFinal")]
        [DartClientName("trueFinal")]
        Final,
    }

}
