using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the position of the titles in respect to the scale for <see cref="LinearGraph"/> and <see cref="XamLinearGauge"/>.
    /// </summary>
    [DontHide]
    public enum TitlesPosition
    {
        /// <summary>
        /// Titles are positioned at the beginning of the scale.
        /// </summary>
        ScaleStart,

        /// <summary>
        /// Titles are positioned at the end of the scale.
        /// </summary>
        ScaleEnd
    }
}
