/*
 * Simplifies a polyline. Flatten takes a begin and an end index and finds the interior point
 * farthest from the segment joining them. If that point's squared distance reaches the squared
 * tolerance, it splits there and recurses on both halves; otherwise it records only the begin
 * index. FlattenTo collects these indices in one shared static list, appends the last index,
 * copies the kept points into the destination and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    internal class FlattenUtil
    {
        #region IndecesList

        /// <summary>
        /// Holds the kept indices only for the length of one FlattenTo call. Because it is static,
        /// one call must finish before another starts.
        /// </summary>
        private static IList<int> _indecies;

        #endregion //IndecesList

        static FlattenUtil()
        {
            _indecies = new List<int>();
        }

        #region FlattenTo
        //source - source polyline; distanation - flattened polyline.
        public static void FlattenTo(IList<Point> source, IList<Point> destination, double flatteningError)
        {
            if (destination == null)
                return;
            destination.Clear();
            // A source with fewer than two points leaves the destination empty, so a single-point
            // source yields nothing.
            if (source.Count < 2)
                return;
            Flatten(source, _indecies, 0, source.Count - 1, Synetors.MathUtil.Sqr(flatteningError));
            // Flatten records only the begin index of each range it keeps, so the final index has
            // to be appended here.
            _indecies.Add((int)(source.Count - 1));
            foreach (int index in _indecies)
            {
                destination.Add(source[index]);
            }
            _indecies.Clear();
        }

        //b, e - begin and end indecies.
        //E2 - flattening error.
        //result - returns the result indecies.
        private static IList<int> Flatten(IList<Point> points, IList<int> result, int b, int e, double E2)
        {
            if (b >= e)
            {
                if (b == e)
                {
                    result.Add(b);
                }
                return result;
            }

            double bx = points[b].X;
            double by = points[b].Y;
            double ex = points[e].X;
            double ey = points[e].Y;

            int tempZ = -1; //find point with max distance

            // Starting the maximum at the tolerance means only points at or beyond it can become a
            // split. Because the test is >=, a later point wins a tie.
            double tempU = E2;
            double df_square = HypotSquared(ex - bx, ey - by);

            if (df_square == 0)
            {
                for (int i = b + 1; i < e; ++i)
                {
                    double x = points[i].X;
                    double y = points[i].Y;
                    // NaN points are never chosen as split points, so they drop out unless they
                    // are the ends of a range.
                    if (double.IsNaN(x) || double.IsNaN(y))
                        continue;

                    double di = HypotSquared(ex - points[i].X, ey - points[i].Y);
                    if (di >= tempU)
                    {
                        tempU = di;
                        tempZ = i;
                    }
                }
            }
            else
            {
                double vx = ex - bx;
                double vy = ey - by;

                for (int i = b + 1; i < e; ++i)
                {
                    double x = points[i].X;
                    double y = points[i].Y;
                    if (double.IsNaN(x) || double.IsNaN(y))
                        continue;

                    // Compute distance squared

                    double dtemp = double.NaN;

                    double wx = x - bx;
                    double wy = y - by;

                    // c1 projects the point onto the segment. If c1 <= 0 the point lies before b;
                    // if c1 >= c2 it lies beyond e; otherwise the nearest segment point is at t =
                    // c1 / c2. Example: b=(0,0), e=(4,0) and point (2,1) give c1=8, c2=16, t=0.5,
                    // nearest point (2,0) and squared distance 1.
                    double c1 = vx * wx + vy * wy;
                    if (c1 <= 0)
                        dtemp = HypotSquared(bx - x, by - y);
                    else
                    {
                        double c2 = vx * vx + vy * vy;
                        if (c2 <= c1)
                            dtemp = HypotSquared(ex - x, ey - y);
                        else
                        {
                            //We only need the x,y coordinates of the closest point, so figure out t and then the x,y point.
                            double t = c1 / c2;
                            dtemp = HypotSquared(bx + t * vx - x, by + t * vy - y);
                        }
                    }

                    if (dtemp >= tempU)
                    {
                        tempU = dtemp;
                        tempZ = i;
                    }
                }
            }
            if (tempZ == -1)
                result.Add(b); //got a line
            else
            {
                // The split index ends the first half and starts the second. Since each range
                // records only its begin, the split index is kept once.
                Flatten(points, result, b, tempZ, E2);
                Flatten(points, result, tempZ, e, E2);
            }

            return result;
        }

        #endregion //FlattenTo

        public static double HypotSquared(double a, double b)
        {
            return a * a + b * b;
        }
    }
}
