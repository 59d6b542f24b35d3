using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// Identifies the states of highlighting animations.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [SwiftWidget]
    [KotlinWidget]
    [JSDontObfuscate]
    [HybridJavaWidget]
    [JAVADontHide]
    public enum HighlightingState
    {
        /// <summary>
        /// The Out animation state. This means that a series attached to a preceding legend is 
        /// in unhighlighted state.
        /// </summary>
        [ClientName("outward")]
        Out,

        /// <summary>
        /// The In animation state. This means that a series attached to a preceding legend is going 
        /// to be in highlighted state.
        /// </summary>
        [ClientName("inward")]
        In,

        /// <summary>
        /// The Static animation state. This added for animated highlight methods, which do not transition from
        /// one highlight to the next but update the state of the highlighted items.
        /// </summary>
        [SwiftClientName("staticState")]
        [KotlinClientName("staticState")]
        [DartClientName("staticState")]
        Static
    }
}
