/*
 * Commands that confirm or cancel, or start or stop a peek.
 */
namespace Synetors.Controls.Grids.Primitives
{
    public enum ExpandableFieldItemCommandType
    {
        OK,
        Cancel,
        StartPeek,
        StopPeek,
    }
}
