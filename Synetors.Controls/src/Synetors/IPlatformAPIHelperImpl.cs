/*
 * Internal helper contract that converts drawing values to and from plain objects. Externalize
 * methods take brushes, brush collections, colors, points, sizes, rectangles and double
 * collections and return object. Each of these seven kinds has a matching Internalize method that
 * takes an object and also returns object.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Synetors
{
    internal interface IPlatformAPIHelperImpl
    {
        Object ExternalizeBrushValue(Brush brush);

        Object ExternalizeBrushCollectionValue(BrushCollection brush);

        Object ExternalizeColorValue(Color color);

        Object ExternalizePointValue(Point point);

        Object ExternalizeSizeValue(Size size);

        Object ExternalizeRectValue(Rect rect);

        Object ExternalizeDoubleCollectionValue(DoubleCollection value);

        Object InternalizeBrushValue(Object value);

        Object InternalizeColorValue(Object value);

        Object InternalizePointValue(Object value);

        Object InternalizeSizeValue(Object value);

        Object InternalizeRectValue(Object value);

        Object InternalizeDoubleCollectionValue(Object value);

        Object InternalizeBrushCollectionValue(Object value);
    }
}
