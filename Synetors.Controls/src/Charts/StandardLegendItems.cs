using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes which kind of legend items are produced.
	/// </summary>
	internal enum StandardLegendItems
    {
        /// <summary>
        /// Produces the standard legend items.
        /// </summary>
        [DartClientName("standard")]
        [SwiftClientName("standard")]
        [KotlinClientName("standard")]
        Default,

		/// <summary>
		/// Produces discrete legend items.
		/// </summary>
        Discrete
    }
}
