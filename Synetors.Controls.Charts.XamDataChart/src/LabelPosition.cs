/*
 * Carries a label's position as a current value, the value it came from, and overlay padding,
 * radius, shape, extent-reset and badge settings.
 */
using System.Windows;

using Synetors.Controls.Charts;

namespace Synetors.Controls.Charts
{
    internal class LabelPosition
    {
        /// <summary>
        /// With one argument, Value and OriginalValue start equal; the two-argument form keeps them
        /// separate.
        /// </summary>
        public LabelPosition(double value)
        {
            this.Value = value;
            this.OriginalValue = value;
        }
        public LabelPosition(double transformedValue, double originalValue)
        {
            this.Value = transformedValue;
            this.OriginalValue = originalValue;
        }
        public double Value { get; set; }
        public double OriginalValue { get; set; }
        public bool IsOverlay { get; set; }
        public Thickness OverlayPadding { get; set; }
        public bool ResetOverlayExtent { get; set; }
        public bool HasBadge { get; set; }
        public double BadgeSize { get; set; }

        public double OverlayRadius { get; set; }

        public bool OverlayWantsPillShape { get; set; }
    }
}
