/*
 * Wraps a native popup as a NativeUIContainer whose settings are all stored through the base
 * class's built-in property store, keyed by NativeUIBuiltInProperties. The state flags IsShown,
 * IsShowing and IsClosing can only be read. Opened, MeasuringContent and Closed each hold one
 * delegate, and their setters keep the base class's built-in event registrations in step with the
 * field. Show, close and notify calls do no work here; they forward to the popup bridge together
 * with the base class's MethodTarget.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors
{
    internal class NativeUIPopup : NativeUIContainer
    {
        /// <summary>
        /// Each field remembers the delegate currently registered, so its setter can remove exactly
        /// that one when it is replaced.
        /// </summary>
        private NativeUIPopupOpenedEventHandler _opened;
        private NativeUIPopupMeasuringContentHandler _measuringContent;
        private NativeUIPopupClosedEventHandler _closed;

        public INativeUIPopupBridge PopupBridge
        {
            // Casts the base Bridge on every access; if the bridge does not implement
            // INativeUIPopupBridge, the first show, close or notify call throws
            // InvalidCastException.
            get { return (INativeUIPopupBridge)this.Bridge; }
        }

        public bool IsShown
        {
            // These flags are read from the built-in store and have no setters here. Each unboxing
            // cast throws if the stored value is null or not a bool.
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsShown); }
        }

        public bool IsShowing
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsShowing); }
        }

        public bool IsClosing
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsClosing); }
        }

        public bool AnimationEnabled
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.AnimationEnabled); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.AnimationEnabled, value); }
        }

        public int AnimationDuration
        {
            get { return (int)GetBuiltInValue(NativeUIBuiltInProperties.AnimationDuration); }
            // Stored as int; the unit is whatever the bridge applies.
            set { SetBuiltInValue(NativeUIBuiltInProperties.AnimationDuration, value); }
        }

        public bool DisableHitTestDuringAnimation
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.DisableHitTestDuringAnimation); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.DisableHitTestDuringAnimation, value); }
        }

        public NativeUIPopupAnimationType AnimationType
        {
            get { return (NativeUIPopupAnimationType)GetBuiltInValue(NativeUIBuiltInProperties.AnimationType); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.AnimationType, value); }
        }

        public System.Windows.Media.Brush Background
        {
            get { return (System.Windows.Media.Brush)GetBuiltInValue(NativeUIBuiltInProperties.Background); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.Background, value); }
        }

        public double CornerRadius
        {
            get { return (double)GetBuiltInValue(NativeUIBuiltInProperties.CornerRadius); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.CornerRadius, value); }
        }

        public override bool IsHitTestVisible
        {
            // This override routes through the built-in store instead of the base implementation,
            // so reads and writes share the same built-in key as the other popup settings.
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsHitTestVisible); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.IsHitTestVisible, value); }
        }

        public bool IsFocusable
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsFocusable); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.IsFocusable, value); }
        }

        public int Elevation
        {
            get { return (int)GetBuiltInValue(NativeUIBuiltInProperties.Elevation); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.Elevation, value); }
        }

        public bool IsPointerEnabled
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.IsPointerEnabled); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.IsPointerEnabled, value); }
        }

        public NativeUIPopupPointerPosition PointerPosition
        {
            get { return (NativeUIPopupPointerPosition)GetBuiltInValue(NativeUIBuiltInProperties.PointerPosition); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.PointerPosition, value); }
        }

        public System.Windows.Media.Brush PointerBackground
        {
            get { return (System.Windows.Media.Brush)GetBuiltInValue(NativeUIBuiltInProperties.PointerBackground); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.PointerBackground, value); }
        }

        public double PointerSize
        {
            get { return (double)GetBuiltInValue(NativeUIBuiltInProperties.PointerSize); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.PointerSize, value); }
        }

        public bool UseTopLayer
        {
            get { return (bool)GetBuiltInValue(NativeUIBuiltInProperties.UseTopLayer); }
            set { SetBuiltInValue(NativeUIBuiltInProperties.UseTopLayer, value); }
        }

        public NativeUIPopupOpenedEventHandler Opened
        {
            get { return _opened; }
            set
            {
                // Example: set A, then B; A is removed and B is added. Set B again; delegate
                // equality compares target and method, so nothing changes. Set null; B is removed
                // and nothing is added.
                var oldValue = _opened;
                // The field is updated before registration is touched, so the getter already
                // returns the new delegate while the swap is under way.
                _opened = value;
                if (_opened != oldValue)
                {
                    if (oldValue != null)
                        RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Opened, oldValue);
                    if (_opened != null)
                        AddBuiltInEventHandler(NativeUIBuiltInEvents.Opened, _opened);
                }
            }
        }

        public NativeUIPopupMeasuringContentHandler MeasuringContent
        {
            get { return _measuringContent; }
            set
            {
                // Same replace-and-reregister pattern as Opened, for the MeasuringContent built-in
                // event.
                var oldValue = _measuringContent;
                _measuringContent = value;
                if (_measuringContent != oldValue)
                {
                    if (oldValue != null)
                        RemoveBuiltInEventHandler(NativeUIBuiltInEvents.MeasuringContent, oldValue);
                    if (_measuringContent != null)
                        AddBuiltInEventHandler(NativeUIBuiltInEvents.MeasuringContent, _measuringContent);
                }
            }
        }

        public NativeUIPopupClosedEventHandler Closed
        {
            get { return _closed; }
            set
            {
                // Same pattern again, for the Closed built-in event.
                var oldValue = _closed;
                _closed = value;
                if (_closed != oldValue)
                {
                    if (oldValue != null)
                        RemoveBuiltInEventHandler(NativeUIBuiltInEvents.Closed, oldValue);
                    if (_closed != null)
                        AddBuiltInEventHandler(NativeUIBuiltInEvents.Closed, _closed);
                }
            }
        }

        public void ShowRelativeToExclusionRect(Rect exclusionRect, NativeUIPopupDirection direction,
            NativeUIPopupAlignment alignment)
        {
            // The popup passes its MethodTarget, not itself, to the bridge along with the
            // rectangle, direction and alignment.
            this.PopupBridge.ShowRelativeToExclusionRect(this.MethodTarget, exclusionRect, direction, alignment);
        }

        public void ShowRelativeToTarget(NativeUIComponent target, NativeUIPopupDirection direction,
            NativeUIPopupAlignment alignment)
        {
            // The target component is passed to the bridge unchanged; resolving its position is
            // left to the bridge.
            this.PopupBridge.ShowRelativeToTarget(this.MethodTarget, target, direction, alignment);
        }

        public void Close()
        {
            // Only forwards to the bridge; the IsClosing and IsShown flags are read from the store
            // and are not changed here.
            this.PopupBridge.Close(this.MethodTarget);
        }

        public void NotifyContentSizeChanged()
        {
            // Nothing is measured here; the call only notifies the bridge, which owns any
            // re-layout.
            this.PopupBridge.NotifyContentSizeChanged(this.MethodTarget);
        }

        public void NotifyExclusionRectChanged(Rect rect)
        {
            // Passes the new rectangle to the bridge; nothing is kept in this object.
            this.PopupBridge.NotifyExclusionRectChanged(this.MethodTarget, rect);
        }
    }
}
