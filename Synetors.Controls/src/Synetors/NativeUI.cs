/*
 * Static helpers that read and write named properties on native view objects. Every call looks up
 * an accessor from UIElementPropertyAccessorFactory.Instance for the given property id and the
 * NativeView target type, then delegates to it; this class keeps no state. Typed getters cast the
 * returned object, so the accessor must return exactly the boxed type expected. Layout is routed
 * the same way: arranging sets the Arrange id with a Rect, and measuring reads the DesiredSize id.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors
{
    internal class NativeUI
    {
        /// <summary>
        /// Untyped entry point used by all setters here; the value is passed through as object with
        /// no conversion, so its runtime type must suit the accessor for that id.
        /// </summary>
        public static void SetValue(UIElementPropertyId id, object target, object value)
        {
            UIElementPropertyAccessorFactory.Instance.GetPropertyAccessor(id, AnimationKeyFrameEffectTargetType.NativeView).SetValue(target, value);
        }

        /// <summary>
        /// Untyped read; the typed getters below add only a cast on top of this.
        /// </summary>
        public static object GetValue(UIElementPropertyId id, object target)
        {
            return UIElementPropertyAccessorFactory.Instance.GetPropertyAccessor(id, AnimationKeyFrameEffectTargetType.NativeView).GetValue(target);
        }

        public static void SetOpacity(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.Opacity, target, value);
        }

        public static double GetOpacity(object target)
        {
            // This is an unboxing cast: a boxed float or int from the accessor would throw
            // InvalidCastException, and a null result would throw NullReferenceException.
            return (double)NativeUI.GetValue(UIElementPropertyId.Opacity, target);
        }

        public static void SetBackgroundColor(object target, System.Windows.Media.Brush value)
        {
            NativeUI.SetValue(UIElementPropertyId.BackgroundColor, target, value);
        }

        /// <summary>
        /// Reference cast, so a null result is returned as null rather than throwing.
        /// </summary>
        public static System.Windows.Media.Brush GetBackgroundColor(object target)
        {
            return (System.Windows.Media.Brush)NativeUI.GetValue(UIElementPropertyId.BackgroundColor, target);
        }

        public static void SetBorderColor(object target, System.Windows.Media.Brush value)
        {
            NativeUI.SetValue(UIElementPropertyId.BorderColor, target, value);
        }

        public static System.Windows.Media.Brush GetBorderColor(object target)
        {
            return (System.Windows.Media.Brush)NativeUI.GetValue(UIElementPropertyId.BorderColor, target);
        }

        public static void SetBorderWidth(object target, System.Windows.Thickness value)
        {
            // Thickness is a struct, so the accessor receives a boxed copy, not a shared reference
            // to the caller's value.
            NativeUI.SetValue(UIElementPropertyId.BorderWidth, target, value);
        }

        public static System.Windows.Thickness GetBorderWidth(object target)
        {
            return (System.Windows.Thickness)NativeUI.GetValue(UIElementPropertyId.BorderWidth, target);
        }

        /// <summary>
        /// Corner radii go in as a CornerRadius struct; GetBorderRadius reads them back with the
        /// matching unboxing cast.
        /// </summary>
        public static void SetBorderRadius(object target, CornerRadius value)
        {
            NativeUI.SetValue(UIElementPropertyId.BorderRadius, target, value);
        }

        public static void SetPadding(object target, Thickness value)
        {
            NativeUI.SetValue(UIElementPropertyId.Padding, target, value);
        }

        public static Thickness GetPadding(object target)
        {
            return (Thickness)NativeUI.GetValue(UIElementPropertyId.Padding, target);
        }

        public static CornerRadius GetBorderRadius(object target)
        {
            return (CornerRadius)NativeUI.GetValue(UIElementPropertyId.BorderRadius, target);
        }

        public static void SetColor(object target, System.Windows.Media.Brush value)
        {
            NativeUI.SetValue(UIElementPropertyId.Color, target, value);
        }

        public static System.Windows.Media.Brush GetColor(object target)
        {
            return (System.Windows.Media.Brush)NativeUI.GetValue(UIElementPropertyId.Color, target);
        }

        public static void SetFontSize(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.FontSize, target, value);
        }

        public static double GetFontSize(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.FontSize, target);
        }

        /// <summary>
        /// Width, MinWidth, Height, Left and Top all take plain doubles; units and meaning are
        /// whatever the accessor for each id applies.
        /// </summary>
        public static void SetWidth(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.Width, target, value);
        }

        public static double GetWidth(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.Width, target);
        }

        public static void SetMinWidth(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.MinWidth, target, value);
        }

        public static double GetMinWidth(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.MinWidth, target);
        }

        public static void SetHeight(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.Height, target, value);
        }

        public static double GetHeight(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.Height, target);
        }

        /// <summary>
        /// Left and Top each set one coordinate; positioning an element takes two separate calls.
        /// </summary>
        public static void SetLeft(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.Left, target, value);
        }

        public static void SetTop(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.Top, target, value);
        }

        public static double GetLeft(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.Left, target);
        }

        public static double GetTop(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.Top, target);
        }

        public static void SetMargin(object target, System.Windows.Thickness value)
        {
            NativeUI.SetValue(UIElementPropertyId.Margin, target, value);
        }

        public static System.Windows.Thickness GetMargin(object target)
        {
            // Unboxing to Thickness, so a null from the accessor throws here.
            return (System.Windows.Thickness)NativeUI.GetValue(UIElementPropertyId.Margin, target);
        }

        public static void SetTransform(object target, System.Windows.Media.Transform value)
        {
            // In WF sometimes we can't consume full Transform objects, so we have to transform to a more limited subset
            // of transformation that can be specified as a Matrix, then wrap that Matrix as a MatrixTransform to maintain
            // the public API contract.
            var matrix = TransformMatrixHelpler.CoerceToMatrix(value);
            // Matrix is a struct, so the wrapper holds a copy. Later changes to the caller's
            // Transform do not reach the target unless SetTransform is called again.
            var newTransform = new System.Windows.Media.MatrixTransform();
            newTransform.Matrix = matrix;
            // What reaches the accessor is this new MatrixTransform, not the Transform the caller
            // passed in.
            NativeUI.SetValue(UIElementPropertyId.Transform, target, newTransform);
        }

        public static System.Windows.Media.Transform GetTransform(object target)
        {
            // Reference cast; a stored MatrixTransform satisfies it because it derives from
            // Transform.
            return (System.Windows.Media.Transform)NativeUI.GetValue(UIElementPropertyId.Transform, target);
        }

        public static void SetStroke(object target, System.Windows.Media.Brush value)
        {
            NativeUI.SetValue(UIElementPropertyId.Stroke, target, value);
        }

        public static void SetFill(object target, System.Windows.Media.Brush value)
        {
            NativeUI.SetValue(UIElementPropertyId.Fill, target, value);
        }

        public static System.Windows.Media.Brush GetFill(object target)
        {
            return (System.Windows.Media.Brush)NativeUI.GetValue(UIElementPropertyId.Fill, target);
        }

        public static System.Windows.Media.Brush GetStroke(object target)
        {
            return (System.Windows.Media.Brush)NativeUI.GetValue(UIElementPropertyId.Stroke, target);
        }

        public static void SetStrokeWidth(object target, double value)
        {
            NativeUI.SetValue(UIElementPropertyId.StrokeWidth, target, value);
        }

        public static double GetStrokeWidth(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.StrokeWidth, target);
        }

        public static void SetStrokeDashArray(object target, double[] value)
        {
            // The array reference is handed on as is.
            NativeUI.SetValue(UIElementPropertyId.StrokeDashArray, target, value);
        }

        public static double[] GetStrokeDashArray(object target)
        {
            return (double[])NativeUI.GetValue(UIElementPropertyId.StrokeDashArray, target);
        }

        public static void SetStrokeOffset(object target, double value)
        {
            // The public name says Offset, but the value is written under the StrokeDashOffset id,
            // which GetStrokeOffset reads back.
            NativeUI.SetValue(UIElementPropertyId.StrokeDashOffset, target, value);
        }

        public static double GetStrokeOffset(object target)
        {
            return (double)NativeUI.GetValue(UIElementPropertyId.StrokeDashOffset, target);
        }

        public static void SetHitTestVisible(object target, bool value)
        {
            // The unqualified call resolves to NativeUI.SetValue, the same path that the
            // explicitly qualified calls above take.
            SetValue(UIElementPropertyId.IsHitTestVisible, target, value);
        }

        public static bool GetHitTestVisible(object target)
        {
            return (bool)GetValue(UIElementPropertyId.IsHitTestVisible, target);
        }

        internal static void Arrange(object element, Rect finalRect)
        {
            // Arranging is expressed as setting the Arrange id to the final Rect; the accessor for
            // that id performs the placement.
            SetValue(UIElementPropertyId.Arrange, element, finalRect);
        }

        internal static Size GetDesiredSize(object element)
        {
            // Requires the accessor to return a boxed Size; any other type or null throws on the
            // unboxing cast.
            return (System.Windows.Size)GetValue(UIElementPropertyId.DesiredSize, element);
        }

        public static void SetCursor(object target, string cursor)
        {
            // The cursor is passed as a string, not as a cursor object.
            SetValue(UIElementPropertyId.Cursor, target, cursor);
        }

        public static void SetMinHeight(object target, double minHeight)
        {
            SetValue(UIElementPropertyId.MinHeight, target, minHeight);
        }
    }
}
