/*
 * Lets a node add and remove logical children, each passed as a plain object.
 */
namespace Synetors.Collections
{
    internal interface ILogicalTreeNode
    {
        void AddLogicalChild(object child);
        void RemoveLogicalChild(object child);
    }
}
