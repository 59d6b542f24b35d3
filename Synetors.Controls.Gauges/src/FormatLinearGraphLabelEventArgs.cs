using System;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Provides information used when formatting a linear gauge tick label.
    /// </summary>
    public class FormatLinearGraphLabelEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the actual minimum value
        /// </summary>
        [ClientName("actualMinimumValue")]
        [DontObfuscate]
        public double ActualMinimumValue;
        /// <summary>
        /// Gets the actual maximum value
        /// </summary>
        [ClientName("actualMaximumValue")]
        [DontObfuscate]
        public double ActualMaximumValue;
        /// <summary>
        /// Gets the value
        /// </summary>
        [ClientName("value")]
        [DontObfuscate]
        public double Value;
        /// <summary>
        /// Gets the label
        /// </summary>
        [ClientName("label")]
        [DontObfuscate]
        public string Label;
    }
}
