/*
 * Lets an object read and replace the object it treats as its logical parent.
 */
namespace Synetors.Controls.Maps
{
    public interface ILogicalObject
    {
        ILogicalObject LogicalParent { get; set; }
    }
}
