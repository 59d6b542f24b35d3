using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// This class is used to provide context to the label template when the
    /// common context is being applied since common context contains all 
    /// properties of <see cref="ProportionalRadialLabelContext"/> by specific
    /// named parameter. (I.E. Value="{Binding Value}").
    /// </summary>
    [DontHide]
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class ProportionalRadialLabelContext
    {
        /// <summary>
        /// Gets or sets the value of the data item at a specific index.
        /// </summary>
        public double Value { get; internal set; }
        /// <summary>
        /// Gets a string representation of the data item
        /// at a specific index.
        /// </summary>
        public string Label { get; internal set; }
        /// <summary>
        /// Gets or sets the percent that this slice of the pie takes 
        /// the entire pie.
        /// </summary>
        public double Percent { get; internal set; }
        /// <summary>
        /// Gets the raw data item at the specified index.
        /// </summary>
        public object Item { get; internal set; }
    }
}
