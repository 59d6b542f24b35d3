/*
 * Public enum of four collision geometry kinds; Box is 0, so it is the default value.
 */
using System.Runtime.CompilerServices;

namespace Synetors;

[DontHide]
public enum CollisionGeometryType
{
    Box,
    Boxes,
    PieSlice,
    Circle
}
