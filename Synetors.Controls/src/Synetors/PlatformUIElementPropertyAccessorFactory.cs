/*
 * Maps abstract UI element property ids onto WPF dependency properties so that animation key
 * frames can read and write them on a target object. GetPropertyAccessor picks an accessor class
 * by the kind of value a property holds and gives it a name from GetPropertyName. The accessor
 * resolves that name to a DependencyProperty on the first target it sees and caches the result.
 * Names joined with a slash list alternatives tried in order, so one id can reach Fill on a shape
 * or Background on a control. Every accessor casts its target to DependencyObject, so targets must
 * be WPF dependency objects.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Ink;

namespace Synetors
{
    /// <summary>
    /// Factory for the WPF platform; it holds no state, so each call builds a new accessor with its
    /// own empty property cache.
    /// </summary>
    internal class PlatformUIElementPropertyAccessorFactory : Synetors.UIElementPropertyAccessorFactory
    {

       /// <summary>
        /// Initializes a new instance of the PlatformUIElementPropertyAccessorFactory class
        /// </summary>
        public PlatformUIElementPropertyAccessorFactory()
	    {
	    }

	    /// <summary>
        /// Return an UIElement Property Accessor specific to the platform
        /// </summary>
        /// <param name="property">Id of the property.</param>
        /// <param name="targetType">Type of the animation target.</param>
        public override Synetors.UIElementPropertyAccessor GetPropertyAccessor(UIElementPropertyId property, AnimationKeyFrameEffectTargetType targetType)
        {
            // Cases are grouped by the value type each accessor handles: colors, dash arrays,
            // thicknesses, plain doubles, corner radius, transform, cursor, hit-test flag and
            // visibility. Because a new accessor is constructed per call, the DependencyProperty
            // cached inside one accessor is not shared with accessors from other calls.
            switch (property)
            {
                case UIElementPropertyId.BackgroundColor:
                case UIElementPropertyId.BorderColor:
                case UIElementPropertyId.Color:
                case UIElementPropertyId.Stroke:
                case UIElementPropertyId.Fill:
                    return new XamlColorPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.StrokeDashArray:
                    return new XamlDoubleArrayPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.BorderWidth:
                case UIElementPropertyId.Padding:
                case UIElementPropertyId.Margin:
                    return new XamlThicknessPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.FontSize:
                case UIElementPropertyId.Width:
                case UIElementPropertyId.Height:
                case UIElementPropertyId.Left:
                case UIElementPropertyId.Top:
                case UIElementPropertyId.StrokeWidth:
                case UIElementPropertyId.StrokeDashOffset:
                case UIElementPropertyId.VerticalOffset:
                case UIElementPropertyId.HorizontalOffset:
                case UIElementPropertyId.MinWidth:
                case UIElementPropertyId.MinHeight:
                    return new XamlPixelsPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.Opacity:
                    return new XamlFloatPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.BorderRadius:
                    return new XamlCornerRadiusPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.Transform:
                    return new XamlTransformPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.Cursor:
                    return new XamlCursorPropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.IsHitTestVisible:
                    return new XamlHitTestVisiblePropertyAccessor(GetPropertyName(property));
                case UIElementPropertyId.Visibility:
                    return new XamlVisibilityPropertyAccessor(GetPropertyName(property));    

            }

            // Ids with no case above yield null, so callers must handle a missing accessor.
            return null;
        }

        /// <summary>
        /// Turns an id into the name that PropertyKey resolves. A slash separates fallbacks tried
        /// left to right: Fill tries Fill before Background, while BackgroundColor tries Background
        /// before Fill.
        /// </summary>
        private string GetPropertyName(UIElementPropertyId property)
        {
            switch (property)
            {
                case UIElementPropertyId.Fill:
                    return "Fill/Background";
                case UIElementPropertyId.BackgroundColor:
                    return "Background/Fill";
                case UIElementPropertyId.BorderColor:
                    return "BorderBrush";
                case UIElementPropertyId.Color:
                    return "Foreground";
                case UIElementPropertyId.BorderWidth:
                    return "BorderThickness";
                case UIElementPropertyId.Margin:
                    return "Margin";
                case UIElementPropertyId.Padding:
                    return "Padding";
                case UIElementPropertyId.Left:
                    // PropertyKey matches "Canvas.Left" and "Canvas.Top" literally and maps them
                    // to Canvas's attached properties, so these strings must stay exactly as
                    // written.
                    return "Canvas.Left";
                case UIElementPropertyId.Height:
                    return "Height";
                case UIElementPropertyId.Top:
                    return "Canvas.Top";
                case UIElementPropertyId.Width:
                    return "Width";
                case UIElementPropertyId.BorderRadius:
                    return "CornerRadius";
                case UIElementPropertyId.FontSize:
                    return "FontSize";
                case UIElementPropertyId.Opacity:
                    return "Opacity";
                case UIElementPropertyId.Transform:
                    return "RenderTransform";
                case UIElementPropertyId.Stroke:
                    return "Stroke";
                case UIElementPropertyId.StrokeDashArray:
                    return "StrokeDashArray";
                case UIElementPropertyId.StrokeDashOffset:
                    return "StrokeDashOffset";
                case UIElementPropertyId.StrokeWidth:
                    // StrokeThickness is tried first, and the second name is looked up only if the
                    // first finds no descriptor.
                    return "StrokeThickness/StrokeWidth";
                case UIElementPropertyId.VerticalOffset:
                    return "VerticalOffset";
                case UIElementPropertyId.HorizontalOffset:
                    return "HorizontalOffset";
                case UIElementPropertyId.Cursor:
                    return "Cursor";
                case UIElementPropertyId.IsHitTestVisible:
                    return "IsHitTestVisible";
                case UIElementPropertyId.Visibility:
                    return "Visibility";
                case UIElementPropertyId.MinWidth:
                    return "MinWidth";
                case UIElementPropertyId.MinHeight:
                    return "MinHeight";
            }

            // Every id handled by GetPropertyAccessor has a name above, so this empty string is
            // only reached for other ids.
            return "";
        }

    }

    /// <summary>
    /// Stores the property name and resolves it lazily to a DependencyProperty; subclasses set
    /// PropertyName in their constructors and pass the key from PropertyKey to GetValue and
    /// SetValue on the target.
    /// </summary>
    internal abstract class XamlKeyFramePropertyAccessorBase : Synetors.UIElementPropertyAccessor
    {
        /// <summary>
        /// Stays null until a lookup succeeds, so resolution is retried on every call while no
        /// property has been found.
        /// </summary>
        private DependencyProperty _propertyKey = null;
		private string _propertyName = null;

        public string PropertyName
        {
            get { return _propertyName; }
            protected set
            {
                this._propertyName = value;;
            }
        }

        /// <summary>
        /// Resolves against the runtime type of the first target that yields a property; later
        /// targets reuse the cached key whatever their own type. Relies on PropertyName being set,
        /// as every constructor in this document does.
        /// </summary>
        protected DependencyProperty PropertyKey(object target)
        {
            if (this._propertyKey == null)
            {
                DependencyObject depObj = (DependencyObject)target;
                if (this.PropertyName.Contains("/"))
                {
                    // For "Fill/Background" on an object with Background but no Fill, the first
                    // lookup returns no descriptor, the second finds Background and the loop
                    // breaks.
                    string[] allPropertyNames = this.PropertyName.Split('/');
                    System.ComponentModel.DependencyPropertyDescriptor desc = null;
                    foreach (string subPropertyName in allPropertyNames)
                    {
                        desc = System.ComponentModel.DependencyPropertyDescriptor.FromName(subPropertyName, depObj.GetType(), depObj.GetType());
                        if (desc != null)
                        {
                            if (desc.DependencyProperty != null)
                            {
                                break;
                            }
                        }
                    }
                    // If no alternative breaks the loop, desc holds the last lookup's result,
                    // which is null when that name was not found and leaves the cache empty.
                    if (desc != null)
                        this._propertyKey = desc.DependencyProperty;
                }
                else if (this.PropertyName == "Canvas.Left")
                {
                    // Canvas owns these attached properties rather than the target's type, so they
                    // are mapped directly instead of being looked up by name on the target.
                    this._propertyKey = Canvas.LeftProperty;
                }
                else if (this.PropertyName == "Canvas.Top")
                {
                    this._propertyKey = Canvas.TopProperty;
                }
                else
                {
                    // A single name is looked up on the target's own type; an unknown name leaves
                    // the cache null.
                    System.ComponentModel.DependencyPropertyDescriptor desc = System.ComponentModel.DependencyPropertyDescriptor.FromName(this.PropertyName, depObj.GetType(), depObj.GetType());
                    if (desc != null)
                        this._propertyKey = desc.DependencyProperty;
                }
            }

            return this._propertyKey;
        }
    }

    /// <summary>
    /// Reads and writes a plain double; the factory uses it for Opacity.
    /// </summary>
    internal class XamlFloatPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlFloatPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;

            double val = (double)obj.GetValue(PropertyKey(target));

            // A NaN value reads as 0, so an animation starting from such a property begins at 0.
            if (double.IsNaN(val))
                val = 0;

            return val;
        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;

            // The value must be a boxed double; unboxing a boxed int or float here throws
            // InvalidCastException.
            double val = (double)value;

            obj.SetValue(PropertyKey(target), val);
        }
    }

    /// <summary>
    /// Used for sizes, minimum sizes, canvas positions, offsets, font size and stroke width and
    /// dash offset, all stored as doubles.
    /// </summary>
    internal class XamlPixelsPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlPixelsPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            var val = (double)((DependencyObject)target).GetValue(PropertyKey(target));

            // Width, Height, Canvas.Left and Canvas.Top default to NaN in WPF, so an element left
            // at auto size or unpositioned reads as 0 here.
            if (double.IsNaN(val))
                val = 0;

            return val;
        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;

            // As with opacity, only a boxed double is accepted; other numeric types fail the
            // unboxing cast.
            double val = (double)value;

            obj.SetValue(PropertyKey(target), val);
        }
    }

    internal class XamlColorPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlColorPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Reads brush-valued properties such as Fill, Background, BorderBrush, Foreground and
        /// Stroke.
        /// </summary>
        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;

            var propKey = PropertyKey(target);
            // When none of the alternatives exists on the target, for example an element with
            // neither Fill nor Background, null is returned instead of reading.
            if(propKey == null)
            {
                return null;
            }

            // The stored object is returned without conversion, so the caller receives the brush
            // itself, not a color.
            return obj.GetValue(propKey);
        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            // The value is written as given and must already match the property's type; no
            // conversion from a color happens here.
            obj.SetValue(PropertyKey(target), value);
        }
    }

    /// <summary>
    /// Passes Thickness values for BorderThickness, Margin and Padding through unchanged in both
    /// directions.
    /// </summary>
    internal class XamlThicknessPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlThicknessPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;
            return obj.GetValue(PropertyKey(target));
        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);
        }
    }

    /// <summary>
    /// Passes the stored dash collection through unchanged; callers must supply an object of the
    /// property's own collection type.
    /// </summary>
    internal class XamlDoubleArrayPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlDoubleArrayPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;
            return obj.GetValue(PropertyKey(target));
        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);
        }
    }

    /// <summary>
    /// Passes the CornerRadius value through unchanged in both directions.
    /// </summary>
    internal class XamlCornerRadiusPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        private string _topLeftName;
        private string _topRightName;
        private string _bottomRightName;
        private string _bottomLeftName;

        public XamlCornerRadiusPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;
            return obj.GetValue(PropertyKey(target));

        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);
        }
    }

    /// <summary>
    /// The RenderTransform object is read and replaced whole; nothing here edits a transform in
    /// place.
    /// </summary>
    internal class XamlTransformPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlTransformPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;

            return obj.GetValue(PropertyKey(target));

        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);

        }
    }

    internal class XamlCursorPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlCursorPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Reports NativeUICursor.Auto for every target without reading it.
        /// </summary>
        public override object GetValue(object target)
        {
            return NativeUICursor.Auto;
        }

        /// <summary>
        /// Leaves the target unchanged, so cursor values set through this accessor are not applied.
        /// </summary>
        public override void SetValue(object target, object value)
        {
            

        }
    }

    /// <summary>
    /// Passes the boxed bool of IsHitTestVisible through unchanged.
    /// </summary>
    internal class XamlHitTestVisiblePropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlHitTestVisiblePropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;

            return obj.GetValue(PropertyKey(target));

        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);

        }
    }

    /// <summary>
    /// Passes the Visibility enum value through unchanged; the value must be a Visibility, not a
    /// bool.
    /// </summary>
    internal class XamlVisibilityPropertyAccessor : XamlKeyFramePropertyAccessorBase
    {
        public XamlVisibilityPropertyAccessor(string propertyName)
        {
            this.PropertyName = propertyName;
        }


        public override object GetValue(object target)
        {
            DependencyObject obj = (DependencyObject)target;

            return obj.GetValue(PropertyKey(target));

        }

        public override void SetValue(object target, object value)
        {
            DependencyObject obj = (DependencyObject)target;
            obj.SetValue(PropertyKey(target), value);

        }
    }
}
