namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Specifies how nodes are placed on the <see cref="Synetors.Controls.Charts.XamTreemap"/>.
    /// </summary>
    public enum LayoutType
    {
        /// <summary>
        /// Specifies that nodes be laid out by horizontal slicing then vertical dicing.
        /// </summary>
        SliceAndDice,

        /// <summary>
        /// Specifies that nodes be laid out by maximizing the display area of a node regardless of depth.
        /// </summary>
        Squarified,

        /// <summary>
        /// Specifies that nodes be layed out by horizontal slicing.
        /// </summary>
        Strip
    }
}
