/*
 * Pairs a brush with a thickness as plain settable values that nothing here checks or applies.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    internal class AxisStrokeSettings
    {
        public AxisStrokeSettings()
        {
        }

        public Brush Color
        {
            get;
            set;
        }

        /// <summary>
        /// Starts at 0 and accepts any double, including negatives.
        /// </summary>
        public double Thickness
        {
            get;
            set;
        }
    }
}
