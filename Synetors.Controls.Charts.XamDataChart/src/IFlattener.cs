/*
 * Reduces a point list to a flatter one at a given resolution.
 */
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
    internal interface IFlattener
    {
        IList<Point> Flatten(IList<Point> points, double resolution);
    }
}
