using System;
using System.Windows;



namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    internal static class Compute
    {

        #region /Line Intersection

        internal static System.Windows.Point Intersection(System.Windows.Point line1start, System.Windows.Point line1end, System.Windows.Point line2start, System.Windows.Point line2end) {

            return Intersection(new LineEquation(line1start, line1end), new LineEquation(line2start, line2end));

        }

        /// <summary>
        /// Returns (NaN, NaN) when the lines are parallel, identical or both vertical; lines are
        /// treated as infinite, not as segments.
        /// </summary>
        internal static System.Windows.Point Intersection(LineEquation line1, LineEquation line2) {

            // determine default return value
            System.Windows.Point result = new System.Windows.Point(Double.NaN, Double.NaN);

            // if both lines are perfectly vertical, they're either identical or parallel
            if (line1.IsVertical && line2.IsVertical) {
                // they're identical etc. (meaning the return value is always NaN)
                return result;
            }

            // if one line is perfectly vertical, then intersection is easy
            if (line1.IsVertical || line2.IsVertical) {
                LineEquation vert = line2.IsVertical ? line2 : line1;
                LineEquation non_vert = line2.IsVertical ? line1 : line2;

                // Slope of the non-vertical line times the x distance to the vertical line, plus
                // its start y; e.g. a line (0,0)-(2,4) meets x=1 at y=2.
                double intersectionY = ((vert.Start.X - non_vert.Start.X) * (non_vert.End.Y - non_vert.Start.Y) / (non_vert.End.X - non_vert.Start.X)) + non_vert.Start.Y;

                // The x of the intersection is the x of whichever line is vertical, taken from its
                // start point.
                return new System.Windows.Point(line1.IsVertical ? line1.Start.X : line2.Start.X, intersectionY);


            }


            // lines are not vertical
            double D = line1.A * line2.B - line2.A * line1.B;
            // A determinant within 0.0001 of zero is treated as parallel or identical lines, and
            // the NaN point is returned.
            if (Math.Abs(D - 0.0) > 0.0001f) {
                // Cramer's rule on A*x + B*y = C for both lines.
                double intersectionX = (line2.B * line1.C - line1.B * line2.C) / D;
                double intersectionY = (line1.A * line2.C - line2.A * line1.C) / D;
                result = new System.Windows.Point(intersectionX, intersectionY);
            }


            return result;

        }

        #endregion
    }
}
