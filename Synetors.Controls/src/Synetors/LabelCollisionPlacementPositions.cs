/*
 * Internal enum of twelve label placement positions, the last four of them prefixed Slice.
 */
namespace Synetors;

internal enum LabelCollisionPlacementPositions
{
    Top,
    Left,
    Right,
    Bottom,
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight,
    SliceCenter,
    SliceInnerEnd,
    SliceOuterEnd,
    SliceBestFit
}
