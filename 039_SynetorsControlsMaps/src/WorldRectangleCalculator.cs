/*
 * Computes bounding rectangles by folding rectangles or points from a sequence into a starting
 * Rect with Rect.Union. The overloads without a seed start from Rect.Empty. The typed overloads
 * supply the selector: WorldRect for MapElements, identity for points and rects. An empty sequence
 * returns the seed unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Maps
{
    internal static class WorldRectangleCalculator
    {
        /// <summary>
        /// Rect is a struct, so Union changes only this local copy of the seed, which is then
        /// returned; the caller's own value is left as it was. Unioning Rect.Empty with a rect
        /// yields that rect.
        /// </summary>
        public static Rect Calculate<tItem>(Rect currentRect, IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle)
        {
            foreach (var item in items)
            {
                currentRect.Union(provideRectangle(item));
            }

            return currentRect;
        }

        public static Rect Calculate<tItem>(IEnumerable<tItem> items, Func<tItem, Rect> provideRectangle)
        {
            return WorldRectangleCalculator.Calculate(Rect.Empty, items, provideRectangle);
        }

        /// <summary>
        /// Each point widens the rectangle to include it. Starting from Rect.Empty, the single
        /// point (3,4) yields a zero-size rect at (3,4).
        /// </summary>
        public static Rect Calculate<tItem>(Rect currentRect, IEnumerable<tItem> items, Func<tItem, Point> providePoint)
        {
            foreach (var item in items)
            {
                currentRect.Union(providePoint(item));
            }

            return currentRect;
        }

        public static Rect Calculate<tItem>(IEnumerable<tItem> items, Func<tItem, Point> providePoint)
        {
            return WorldRectangleCalculator.Calculate(Rect.Empty, items, providePoint);
        }

        public static Rect Calculate(Rect currentRect, IEnumerable<MapElement> items)
        {
            return WorldRectangleCalculator.Calculate(currentRect, items, (m) => m.WorldRect);
        }

        public static Rect Calculate(Rect currentRect, IEnumerable<Point> items)
        {
            return WorldRectangleCalculator.Calculate(currentRect, items, (p) => p);
        }

        public static Rect Calculate(Rect currentRect, IEnumerable<Rect> items)
        {
            return WorldRectangleCalculator.Calculate(currentRect, items, (r) => r);
        }

        public static Rect Calculate(IEnumerable<MapElement> items)
        {
            return WorldRectangleCalculator.Calculate(Rect.Empty, items);
        }

        public static Rect Calculate(IEnumerable<Point> items)
        {
            return WorldRectangleCalculator.Calculate(Rect.Empty, items);
        }

        public static Rect Calculate(IEnumerable<Rect> items)
        {
            return WorldRectangleCalculator.Calculate(Rect.Empty, items);
        }
    }
}
