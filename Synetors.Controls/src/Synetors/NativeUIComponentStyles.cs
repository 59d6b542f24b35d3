/*
 * Routes the style properties and event handlers of a native UI component through the bridge held
 * in Bridge, always starting from the object in NativeElement. There are two property paths.
 * UIElementPropertyId values have their target chosen by Bridge.GetTargetForProperty and are read
 * and written through NativeUI. NativeUIBuiltInProperties values have their target chosen by
 * Bridge.GetTargetForBuildInProperty and are read and written through Bridge.GetValue and
 * Bridge.SetValue. The alignment properties skip both paths and call the bridge directly. Each
 * event property keeps its last assigned delegate in a field and moves the bridge registration
 * when that delegate changes, so Bridge and NativeElement must be set before any setter is used.
 */
using System.Windows;
using System.Windows.Media;
using Synetors.Shared;
using Synetors.Controls.Theming.Implementation;


namespace Synetors
{
    /// <summary>
    ///  A common styles for native UI components.
    /// </summary>
    internal partial class NativeUIComponent
    {
        /// <summary>
        /// Gets or sets the bridge of the native element.
        /// </summary>
        internal INativeUIElementBridge Bridge { get; set; }

        /// <summary>
        /// Gets the native element.
        /// </summary>
        public object NativeElement { get; internal set; }

        /// <summary>
        /// Gets the target of the specified UI element property.
        /// </summary>
        /// <param name="property">A UI element property.</param>
        /// <returns>A target of the property.</returns>
        protected virtual object GetTargetForProperty(UIElementPropertyId property)
        {
            // The bridge picks the object that owns a property from both the property id and the
            // native element, so one component can send different properties to different inner
            // objects; subclasses may override this to pick a target themselves.
            return this.Bridge.GetTargetForProperty(property, this.NativeElement);
        }

        /// <summary>
        /// Gets value of the UI element property from the native element.
        /// </summary>
        /// <param name="property">A UI element property.</param>
        /// <returns>The value of the property.</returns>
        protected virtual object GetNativeValue(UIElementPropertyId property)
        {
            // The value comes from NativeUI.GetValue on the resolved target, not from the bridge,
            // and the typed getters below cast it; a null returned for a double, bool or Thickness
            // property makes the unboxing cast throw NullReferenceException.
            var target = GetTargetForProperty(property);
            return NativeUI.GetValue(property, target);
        }

        /// <summary>
        /// Sets value of the UI element property to the native element.
        /// </summary>
        /// <param name="property">A UI element property.</param>
        /// <param name="value">The value of the property.</param>
        protected virtual void SetNativeValue(UIElementPropertyId property, object value)
        {
            // The steps run in a fixed order: resolve the target, notify the bridge, write through
            // NativeUI, then notify again. The two hooks get the property and value but never the
            // target, and the after hook does not run if the write throws.
            var target = GetTargetForProperty(property);
            this.Bridge.BeforeSetNativeValue(property, value);
            NativeUI.SetValue(property, target, value);
            this.Bridge.AfterSetNativeValue(property, value);
        }

        /// <summary>
        /// Built-in properties use a separate path. Choosing the target and reading from it are
        /// separate virtual steps, so a subclass can change either one without the other.
        /// </summary>
        protected virtual object GetBuiltInValue(NativeUIBuiltInProperties property)
        {
            var target = GetTargetForBuiltInProperty(property);
            return GetBuiltInValueForTarget(target, property);
        }

        protected virtual void SetBuiltInValue(NativeUIBuiltInProperties property , object value)
        {
            var target = GetTargetForBuiltInProperty(property);
            SetBuiltInValueForTarget(target, property, value);
        }

        /// <summary>
        /// The component itself is passed along with the resolved target, so the bridge can tie the
        /// native event back to this component when it calls the handler.
        /// </summary>
        protected virtual void AddBuiltInEventHandler(NativeUIBuiltInEvents ev, object handler)
        {
            var target = GetTargetForBuiltInEvent(ev);
            AddBuiltInEventHandlerForTarget(target,  this, ev, handler);
        }

        protected virtual void AddBuiltInEventHandlerForTarget(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler)
        {
            this.Bridge.AddHandler(target, component, ev, handler);
        }

        /// <summary>
        /// Removal resolves the target the same way as AddBuiltInEventHandler. A handler is only
        /// removed from the object it was added to if GetTargetForBuiltInEvent still returns that
        /// object.
        /// </summary>
        protected virtual void RemoveBuiltInEventHandler(NativeUIBuiltInEvents ev, object handler)
        {
            var target = GetTargetForBuiltInEvent(ev);
            RemoveBuiltInEventHandlerForTarget(target, this, ev, handler);
        }

        protected virtual void RemoveBuiltInEventHandlerForTarget(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler)
        {
            this.Bridge.RemoveHandler(target, component, ev, handler);
        }

        protected virtual object GetBuiltInValueForTarget(object target, NativeUIBuiltInProperties property)
        {
            return Bridge.GetValue(target, property);
        }

        protected virtual void SetBuiltInValueForTarget(object target, NativeUIBuiltInProperties property, object value)
        {
            Bridge.SetValue(target, property, value);
        }

        /// <summary>
        /// Starts from the native element and lets the bridge send the property to another object,
        /// such as an inner part of a composite element; the bridge method is spelled
        /// GetTargetForBuildInProperty.
        /// </summary>
        protected virtual object GetTargetForBuiltInProperty(NativeUIBuiltInProperties property)
        {
            object target = NativeElement;
            target = Bridge.GetTargetForBuildInProperty(target, property);
            return target;
        }

        /// <summary>
        /// Same redirection as for properties, but keyed by event, so an event can live on a
        /// different inner object than a property of a similar name.
        /// </summary>
        protected virtual object GetTargetForBuiltInEvent(NativeUIBuiltInEvents property)
        {
            object target = NativeElement;
            target = Bridge.GetTargetForBuildInEvent(target, property);
            return target;
        }

        /// <summary>
        /// AutomationName and IsTabStop use the built-in path through Bridge.GetValue and SetValue,
        /// unlike the layout and brush properties below, which use the UIElementPropertyId path
        /// through NativeUI.
        /// </summary>
        public string AutomationName
        {
            get { return (string)GetBuiltInValue(NativeUIBuiltInProperties.AutomationName); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.AutomationName, value); }
        }

        public bool IsTabStop
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsTabStop); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.IsTabStop, value); }
        }

        /// <summary>
        /// Like the other typed properties on this path, the getter unboxes the stored object; a
        /// target that returns a float or int instead of a double makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public double Width
        {
            get { return (double)GetNativeValue(UIElementPropertyId.Width); }
            set { SetNativeValue(UIElementPropertyId.Width, value); }
        }

        public double Height
        {
            get { return (double)GetNativeValue(UIElementPropertyId.Height); }
            set { SetNativeValue(UIElementPropertyId.Height, value); }
        }

        public double Opacity
        {
            get { return (double)GetNativeValue(UIElementPropertyId.Opacity); }
            set { SetNativeValue(UIElementPropertyId.Opacity, value); }
        }

        /// <summary>
        /// The theme object goes through the built-in path, so the bridge, not NativeUI, decides
        /// how a BaseControlTheme is applied to the target.
        /// </summary>
        public BaseControlTheme BaseTheme
        {
            get { return (BaseControlTheme)GetBuiltInValue(NativeUIBuiltInProperties.BaseTheme); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.BaseTheme, value); }
        }

        public Brush BackgroundColor
        {
            get { return (Brush)GetNativeValue(UIElementPropertyId.BackgroundColor); }
            set { SetNativeValue(UIElementPropertyId.BackgroundColor, value); }
        }

        public Brush BorderColor
        {
            get { return (Brush)GetNativeValue(UIElementPropertyId.BorderColor); }
            set { SetNativeValue(UIElementPropertyId.BorderColor, value); }
        }

        public Thickness BorderWidth
        {
            get { return (Thickness)GetNativeValue(UIElementPropertyId.BorderWidth); }
            set { SetNativeValue(UIElementPropertyId.BorderWidth, value); }
        }

        public CornerRadius BorderRadius
        {
            get { return (CornerRadius)GetNativeValue(UIElementPropertyId.BorderRadius); }
            set { SetNativeValue(UIElementPropertyId.BorderRadius, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetNativeValue(UIElementPropertyId.Padding); }
            set { SetNativeValue(UIElementPropertyId.Padding, value); }
        }

        public Brush Color
        {
            get { return (Brush)GetNativeValue(UIElementPropertyId.Color); }
            set { SetNativeValue(UIElementPropertyId.Color, value); }
        }

        public double FontSize
        {
            get { return (double)GetNativeValue(UIElementPropertyId.FontSize); }
            set { SetNativeValue(UIElementPropertyId.FontSize, value); }
        }

        public double Left
        {
            get { return (double)GetNativeValue(UIElementPropertyId.Left); }
            set { SetNativeValue(UIElementPropertyId.Left, value); }
        }

        public double Top
        {
            get { return (double)GetNativeValue(UIElementPropertyId.Top); }
            set { SetNativeValue(UIElementPropertyId.Top, value); }
        }

        public Thickness Margin
        {
            get { return (Thickness)GetNativeValue(UIElementPropertyId.Margin); }
            set { SetNativeValue(UIElementPropertyId.Margin, value); }
        }

        public Transform Transform
        {
            get { return (Transform)GetNativeValue(UIElementPropertyId.Transform); }
            set { SetNativeValue(UIElementPropertyId.Transform, value); }
        }

        public Brush Stroke
        {
            get { return (Brush)GetNativeValue(UIElementPropertyId.Stroke); }
            set { SetNativeValue(UIElementPropertyId.Stroke, value); }
        }

        public Brush Fill
        {
            get { return (Brush)GetNativeValue(UIElementPropertyId.Fill); }
            set { SetNativeValue(UIElementPropertyId.Fill, value); }
        }

        public double StrokeWidth
        {
            get { return (double)GetNativeValue(UIElementPropertyId.StrokeWidth); }
            set { SetNativeValue(UIElementPropertyId.StrokeWidth, value); }
        }

        public double[] StrokeDashArray
        {
            get { return (double[])GetNativeValue(UIElementPropertyId.StrokeDashArray); }
            set { SetNativeValue(UIElementPropertyId.StrokeDashArray, value); }
        }

        public double StrokeDashOffset
        {
            get { return (double)GetNativeValue(UIElementPropertyId.StrokeDashOffset); }
            set { SetNativeValue(UIElementPropertyId.StrokeDashOffset, value); }
        }

        /// <summary>
        /// The alignment properties call the bridge with NativeElement itself, so overrides of
        /// GetTargetForProperty or GetTargetForBuiltInProperty do not affect where alignment is
        /// read or written.
        /// </summary>
        public NativeUIComponentHorizontalAlignment HorizontalAlignment
        {
            get { return this.Bridge.GetHorizontalAlignment(this.NativeElement); }
            set { this.Bridge.SetHorizontalAlignment(this.NativeElement, value); }
        }

        public NativeUIComponentVerticalAlignment VerticalAlignment
        {
            get { return this.Bridge.GetVerticalAlignment(this.NativeElement); }
            set { this.Bridge.SetVerticalAlignment(this.NativeElement, value); }
        }

        public NativeUIComponentHorizontalAlignment HorizontalContentAlignment
        {
            get { return this.Bridge.GetHorizontalContentAlignment(this.NativeElement); }
            set { this.Bridge.SetHorizontalContentAlignment(this.NativeElement, value); }
        }

        public NativeUIComponentVerticalAlignment VerticalContentAlignment
        {
            get { return this.Bridge.GetVerticalContentAlignment(this.NativeElement); }
            set { this.Bridge.SetVerticalContentAlignment(this.NativeElement, value); }
        }

        public NativeUICursor Cursor
        {
            get { return (NativeUICursor)GetNativeValue(UIElementPropertyId.Cursor); }
            set { SetNativeValue(UIElementPropertyId.Cursor, value); }
        }

        /// <summary>
        /// The only virtual style property here, so a subclass can change how hit testing is read
        /// or applied while keeping the default path through SetNativeValue.
        /// </summary>
        public virtual bool IsHitTestVisible
        {
            get { return (bool)GetNativeValue(UIElementPropertyId.IsHitTestVisible); }
            set { SetNativeValue(UIElementPropertyId.IsHitTestVisible, value); }
        }

        public Visibility Visibility
        {
            get { return (Visibility)GetNativeValue(UIElementPropertyId.Visibility); }
            set { SetNativeValue(UIElementPropertyId.Visibility, value); }
        }

        /// <summary>
        /// Holds the handler currently registered with the bridge; the getter returns this field
        /// and never asks the native element.
        /// </summary>
        NativeUIMouseEnterEventHandler _mouseEnter;

        public NativeUIMouseEnterEventHandler MouseEnter
        {
            get { return _mouseEnter; }
            set {
                var prevValue = _mouseEnter;
                _mouseEnter = value;

                // The new value is stored before the bridge is called, and nothing happens when it
                // equals the old one under delegate equality. Setting A then B removes A and adds
                // B. Setting B again makes no bridge call, so B is not registered twice. Setting
                // null only removes B.
                if (_mouseEnter != prevValue)
                {
                    if (prevValue != null)
                        RemoveBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.MouseEnter, prevValue);

                    if (_mouseEnter != null)
                        AddBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.MouseEnter, _mouseEnter);
                }
            }
        }
        /// <summary>
        /// Works like MouseEnter: the field tracks the one handler registered with the bridge for
        /// MouseLeave.
        /// </summary>
        NativeUIMouseLeaveEventHandler _mouseLeave;

        public NativeUIMouseLeaveEventHandler MouseLeave
        {
            get { return _mouseLeave; }
            set {
                var prevValue = _mouseLeave;
                _mouseLeave = value;

                // Assigning the same delegate again is ignored, and a non-null old handler is
                // always removed before the new one is added, so at most one MouseLeave handler
                // from this property is registered at a time.
                if (_mouseLeave != prevValue)
                {
                    if (prevValue != null)
                        RemoveBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.MouseLeave, prevValue);

                    if (_mouseLeave != null)
                        AddBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.MouseLeave, _mouseLeave);
                }
            }
        }

        /// <summary>
        /// Tracks the GotFocus handler. The setter uses the same remove-then-add swap as the mouse
        /// events, keyed by NativeUIBuiltInEvents.GotFocus.
        /// </summary>
        NativeUIFocusEventHandler _gotFocus;

        public NativeUIFocusEventHandler GotFocus
        {
            get { return _gotFocus; }
            set {
                var prevValue = _gotFocus; _gotFocus = value;

                if (_gotFocus != prevValue)
                {
                    if (prevValue != null)
                        RemoveBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.GotFocus, prevValue);

                    if (_gotFocus != null)
                        AddBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.GotFocus, _gotFocus);
                }
            }
        }

        /// <summary>
        /// Tracks the LostFocus handler with the same swap logic. GotFocus and LostFocus share a
        /// delegate type but keep separate fields and separate bridge registrations.
        /// </summary>
        NativeUIFocusEventHandler _lostFocus;

        public NativeUIFocusEventHandler LostFocus
        {
            get { return _lostFocus; }
            set {
                var prevValue = _lostFocus; _lostFocus = value;

                if (_lostFocus != prevValue)
                {
                    if (prevValue != null)
                        RemoveBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.LostFocus, prevValue);

                    if (_lostFocus != null)
                        AddBuiltInEventHandler(Synetors.NativeUIBuiltInEvents.LostFocus, _lostFocus);
                }
            }
        }

        /// <summary>
        /// Exports from MethodTarget, which the bridge derives from NativeElement through
        /// GetMethodTarget, rather than from the native element itself; NativeUIContent reads and
        /// writes its content through the same MethodTarget.
        /// </summary>
        public object ExportVisualData()
        {
            return this.Bridge.ExportVisualData(this.MethodTarget);
        }
    }
}
