using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Provides data for the <see cref="XamRadialGauge.FormatLabel"/> event.
    /// </summary>
	public class FormatRadialGaugeLabelEventArgs : EventArgs
	{
		/// <summary>
		/// The current minimum value of the <see cref="XamRadialGauge"/>.
		/// </summary>
		[ClientName("actualMinimumValue")]
		[DontObfuscate]
        public double ActualMinimumValue;

        /// <summary>
        /// The current maximum value of the <see cref="XamRadialGauge"/>.
        /// </summary>
		[ClientName("actualMaximumValue")]
		[DontObfuscate]
		public double ActualMaximumValue;

        /// <summary>
        /// The angle at which the <see cref="XamRadialGauge"/>.<see cref="XamRadialGauge.ScaleStartAngle"/> is at.
        /// </summary>
		[DontObfuscate]
		[ClientName("startAngle")]
		public double StartAngle;

        /// <summary>
        /// The angle at which the <see cref="XamRadialGauge"/>.<see cref="XamRadialGauge.ScaleEndAngle"/> is at.
        /// </summary>
		[ClientName("endAngle")]
		[DontObfuscate]
		public double EndAngle;

        /// <summary>
        /// The angle of the scale label.
        /// </summary>
		[ClientName("angle")]
		[DontObfuscate]
        public double Angle;

        /// <summary>
        /// The numerical value of the scale label.
        /// </summary>
		[ClientName("value")]
		[DontObfuscate]
		public double Value;

        /// <summary>
        /// The category value (<see cref="XamRadialGauge.Labels"/> collection item) of the scale label.
        /// </summary>
		[DontObfuscate]
		[ClientName("label")]
		public string Label;
	}
}
