/*
 * Kinds of change a drop applies to an area's item collection.
 */
namespace Synetors.Controls.Grids
{
    public enum NeedChangeAction
    {
        Add,
        Remove,
        Insert,
        Swap
    }
}
