using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Specifies the possible shapes of the linearized graph pointer.
    /// </summary>
    [DontHide]
    public enum LinearGraphNeedleShape
    {
        /// <summary>
        /// Displays a custom shape as the pointer of the <see cref="LinearGraph"/>.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Displays a rectangular shape as the pointer of the <see cref="LinearGraph"/>.
        /// </summary>
        Rectangle = 1,

        /// <summary>
        /// Displays a triangular shape as the pointer of the <see cref="LinearGraph"/>.
        /// </summary>
        Triangle = 2,

        /// <summary>
        /// Displays a thin needle shape as the pointer of the <see cref="LinearGraph"/>.
        /// </summary>
        Needle = 3,

        /// <summary>
        /// Display a trapezoidal shape as the pointer of the <see cref="LinearGraph"/>.
        /// </summary>
        Trapezoid = 4
    }
}
