/*
 * Exercises the Point extension methods for polygons and polylines: containment, area, centroid,
 * length, bounds, and clipping to a rectangle into a caller-supplied list.
 */
using System.Collections.Generic;
using System.Windows;
using Xunit;

namespace Synetors.Maps.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// The ring is closed: its last point repeats the first.
        /// </summary>
        private static readonly Point[] Square = { new Point(0, 0), new Point(0, 10), new Point(10, 10), new Point(10, 0), new Point(0, 0) };

        [Fact]
        public void S104_MeasuresAndClipsAPolygon()
        {
            var clipped = new List<Point>();
            // The clip rectangle spans x 5 to 15, so only the right half of the square remains:
            // area 50, bounds (5, 0, 5, 10).
            Square.ClipPolygonTo(clipped, new Rect(5, -5, 10, 20));

            Assert.True(Square.PolygonContainsPoint(new Point(5, 5)));
            Assert.False(Square.PolygonContainsPoint(new Point(15, 5)));
            Assert.Equal(100, Square.GetPolygonArea());
            Assert.Equal(new Point(5, 5), Square.GetPolygonCentroid());
            Assert.Equal(50, clipped.GetPolygonArea(), 9);
            Assert.Equal(new Rect(5, 0, 5, 10), clipped.GetBounds());
        }

        [Fact]
        public void S104_FindsAPointInsideATriangle()
        {
            // This triangle is not closed, and containment must work without the repeated first
            // point.
            var triangle = new[] { new Point(0, 0), new Point(10, 0), new Point(0, 10) };

            Assert.True(triangle.PolygonContainsPoint(new Point(2, 2)));
        }

        [Fact]
        public void S104_MeasuresAndClipsAPolyline()
        {
            // The two segments measure 5 and 10, a total of 15; the last point lies above the
            // rectangle, so it is cut to (3, 10).
            var line = new[] { new Point(0, 0), new Point(3, 4), new Point(3, 14) };
            var clipped = new List<Point>();
            line.ClipPolylineTo(clipped, Rect.Empty, new Rect(0, 0, 10, 10));

            Assert.Equal(15, line.GetPolylineLength(), 9);
            Assert.Equal(new[] { new Point(0, 0), new Point(3, 4), new Point(3, 10) }, clipped);
        }
    }
}
