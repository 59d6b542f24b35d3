namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Encapsulates values for the different strategies when omitting duplicate labels.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.TSWidget]
    [System.Runtime.CompilerServices.XamiOSEnumName("IGGaugeDuplicateLabelOmissionStrategy")]
    public enum RadialGaugeDuplicateLabelOmissionStrategy
    {
        /// <summary>
        /// Only apply label omission to overlapping labels, omitting the last duplicate.
        /// </summary>
        OmitLast = 0,
        /// <summary>
        /// Only apply label omission to overlapping labels, omitting the first duplicate.
        /// </summary>
        OmitFirst = 1,
        /// <summary>
        /// Never apply label omission such that duplicate labels simply overlap each-other rather than being replaced by an ellipsis.
        /// </summary>
        OmitNeither = 2,
        /// <summary>
        /// Always omit overlapping labels (recommended).
        /// </summary>
        OmitBoth = 3
    }
}
