/*
 * Mutable X and Y force components that QuadTreeNode returns and sums.
 */
namespace Synetors
{
    internal class QuadTreeForceVector
    {
        public QuadTreeForceVector()
        {
        }

        public double X;

        public double Y;
    }
}
