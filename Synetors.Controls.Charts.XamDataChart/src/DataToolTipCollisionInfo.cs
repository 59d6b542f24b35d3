/*
 * Plain data holder for one item's point position, integer index, width, height and double order
 * value.
 */
namespace Synetors.Controls.Charts
{
    internal class DataTooltipCollisionInfo
    {
        public System.Windows.Point Position { get; set; }
        public int Index { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Order { get; set; }
    }
}
