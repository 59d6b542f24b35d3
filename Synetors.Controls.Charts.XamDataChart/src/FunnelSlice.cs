using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Defines a handler for any event or announcement related to funnel slice.
    /// </summary>
    /// <param name="sender">The sender of the event or announcement change.</param>
    /// <param name="args">The data for the change.</param>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void FunnelSliceClickedEventHandler(object sender, FunnelSliceClickedEventArgs args);

    /// <summary>
    /// lists out the types of slice display modes available for funnel chart.
    /// </summary>
    [JAVADontHide()]
    [SwiftWidget]
    [KotlinWidget]
    [TSWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum FunnelSliceDisplay
    {
        /// <summary>
        /// Funnel slices are displayed with the same heights independent of the data values.
        /// </summary>
        Uniform,

        /// <summary>
        /// Funnel slices are displayed proportionately to the data values.
        /// </summary>
        Weighted
    }

    /// <summary>
    /// Defines a handler for the Slice rendered event processing.
    /// </summary>
    /// <param name="sender">The sender of the event or announcement change.</param>
    /// <param name="args">The data for the change.</param>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void FunnelSliceEventHandler(object sender, FunnelSliceEventArgs args);
}
