/*
 * Internal delegate whose handlers receive a single list of LabelCollisionInfo entries.
 */
using System.Collections.Generic;

namespace Synetors
{
    internal delegate void CollisionManagerLabelsMovedEventHandler(List<LabelCollisionInfo> movedLabels);
}
