/*
 * Exposes a XamPopup to the native UI component model. Property reads and writes, child
 * management, showing and closing are forwarded to the popup or to its Implementation, and popup
 * events are turned into native UI events. Each event kind has one stored handler and one stored
 * component: AddHandler subscribes a private forwarding method to the popup event and records
 * both, and that method later calls the handler with the component as sender and new native event
 * args. Children are kept in _nativeChildren alongside the popup content, and indexes and counts
 * come from that list. Direction and alignment enums are translated before showing, and any
 * unlisted value becomes Auto.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Layouts; // For XamPopup

namespace Synetors.Controls
{
    /// <summary>
    /// Bridge class for XamPopup control implementation.
    /// </summary>
    internal class XamPopupBridge : NativeUIElementBridge, INativeUIPopupBridge
    {
        /// <summary>
        /// Mirrors, in order, the content added through AddChild. GetChildAt and GetChildrenCount
        /// read only this list, not the popup.
        /// </summary>
        private List<NativeUIComponent> _nativeChildren = new List<NativeUIComponent>();
        /// <summary>
        /// Holds the components passed to AddHandler. Each is used later as the sender when the
        /// matching forwarding method invokes the stored handler, and each is null after
        /// RemoveHandler.
        /// </summary>
        private object _openedHandlerTarget;
        private object _closedHandlerTarget;
        private object _mouseEnterHandlerTarget;
        private object _mouseLeaveHandlerTarget;
        private object _gotFocusHandlerTarget;
        private object _lostFocusHandlerTarget;
        /// <summary>
        /// There is one delegate per event kind. A second AddHandler for the same event replaces
        /// the stored delegate rather than adding to it.
        /// </summary>
        private NativeUIPopupOpenedEventHandler _openedHandler;
        private NativeUIPopupClosedEventHandler _closedHandler;
        private NativeUIMouseEnterEventHandler _mouseEnterHandler;
        private NativeUIMouseLeaveEventHandler _mouseLeaveHandler;
        private NativeUIFocusEventHandler _gotFocusHandler;
        private NativeUIFocusEventHandler _lostFocusHandler;

        #region NativeUIContainerBridge
        /// <summary>
        /// Delegates the check to the popup's Implementation; _nativeChildren is not consulted. The
        /// cast throws InvalidCastException if nativeElement is not a XamPopup.
        /// </summary>
        public override bool Contains(object nativeElement, object element)
        {
            XamPopup popup = (XamPopup)nativeElement;
            return popup.Implementation.Contains(element);
        }

        /// <summary>
        /// handler must be the delegate type that matches ev, or the cast throws
        /// InvalidCastException. Event kinds that are not listed are ignored.
        /// </summary>
        public override void AddHandler(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler)
        {
            XamPopup popup = (XamPopup)target;

            switch (ev)
            {
                // Subscribes the private forwarder rather than handler itself. As a result, the
                // native handler receives the stored component and native args instead of the
                // popup's sender and args.
                case NativeUIBuiltInEvents.Opened:
                    popup.OnPopup += OnOpened;
                    _openedHandler = (NativeUIPopupOpenedEventHandler)handler;
                    _openedHandlerTarget = component;
                    break;
                case NativeUIBuiltInEvents.Closed:
                    popup.OnClosed += OnClosed;
                    _closedHandler = (NativeUIPopupClosedEventHandler)handler;
                    _closedHandlerTarget = component;
                    break;
                case NativeUIBuiltInEvents.MouseEnter:
                    popup.PopupMouseEnter += OnMouseEnter;
                    _mouseEnterHandler = (NativeUIMouseEnterEventHandler)handler;
                    _mouseEnterHandlerTarget = component;
                    break;
                case NativeUIBuiltInEvents.MouseLeave:
                    popup.PopupMouseLeave += OnMouseLeave;
                    _mouseLeaveHandler = (NativeUIMouseLeaveEventHandler)handler;
                    _mouseLeaveHandlerTarget = component;
                    break;
                case NativeUIBuiltInEvents.GotFocus:
                    popup.PopupGotFocus += OnGotFocus;
                    _gotFocusHandler = (NativeUIFocusEventHandler)handler;
                    _gotFocusHandlerTarget = component;
                    break;
                case NativeUIBuiltInEvents.LostFocus:
                    popup.PopupLostFocus += OnLostFocus;
                    _lostFocusHandler = (NativeUIFocusEventHandler)handler;
                    _lostFocusHandlerTarget = component;
                    break;
            }
        }

        /// <summary>
        /// Only ev decides what is cleared. The handler argument is never compared, so the stored
        /// delegate and component for that event kind are dropped whatever was passed. Event kinds
        /// that are not listed are ignored.
        /// </summary>
        public override void RemoveHandler(object target, NativeUIComponent component, NativeUIBuiltInEvents ev, object handler)
        {
            XamPopup popup = (XamPopup)target;

            switch (ev)
            {
                case NativeUIBuiltInEvents.Opened:
                    popup.OnPopup -= OnOpened;
                    _openedHandler = null;
                    _openedHandlerTarget = null;
                    break;
                case NativeUIBuiltInEvents.Closed:
                    popup.OnClosed -= OnClosed;
                    _closedHandler = null;
                    _closedHandlerTarget = null;
                    break;
                case NativeUIBuiltInEvents.MouseEnter:
                    popup.PopupMouseEnter -= OnMouseEnter;
                    _mouseEnterHandler = null;
                    _mouseEnterHandlerTarget = null;
                    break;
                case NativeUIBuiltInEvents.MouseLeave:
                    popup.PopupMouseLeave -= OnMouseLeave;
                    _mouseLeaveHandler = null;
                    _mouseLeaveHandlerTarget = null;
                    break;
                case NativeUIBuiltInEvents.GotFocus:
                    popup.PopupGotFocus -= OnGotFocus;
                    _gotFocusHandler = null;
                    _gotFocusHandlerTarget = null;
                    break;
                case NativeUIBuiltInEvents.LostFocus:
                    popup.PopupLostFocus -= OnLostFocus;
                    _lostFocusHandler = null;
                    _lostFocusHandlerTarget = null;
                    break;
            }
        }

        /// <summary>
        /// The forwarders check for null because RemoveHandler can clear a handler field. The
        /// popup's event args are discarded, and newly constructed native args are sent with the
        /// stored component as sender.
        /// </summary>
        private void OnOpened(object sender, OnPopupEventArgs args)
        {
            if (_openedHandler != null)
                _openedHandler(_openedHandlerTarget, new NativeUIPopupOpenedEventArgs());
        }

        private void OnClosed(object sender, OnClosedEventArgs args)
        {
            if (_closedHandler != null)
                _closedHandler(_closedHandlerTarget, new NativeUIPopupClosedEventArgs());
        }

        /// <summary>
        /// No mouse data is passed on to the native handler, only the stored component and a new
        /// NativeUIMouseEventArgs.
        /// </summary>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs args)
        {
            if (_mouseEnterHandler != null)
                _mouseEnterHandler(_mouseEnterHandlerTarget, new NativeUIMouseEventArgs());
        }

        private void OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs args)
        {
            if (_mouseLeaveHandler != null)
                _mouseLeaveHandler(_mouseLeaveHandlerTarget, new NativeUIMouseEventArgs());
        }

        private void OnGotFocus(object sender, Synetors.FocusEventArgs args)
        {
            if (_gotFocusHandler != null)
                _gotFocusHandler(_gotFocusHandlerTarget, new NativeUIFocusEventArgs());
        }

        /// <summary>
        /// Unlike OnGotFocus, this copies Target from the popup's focus args into the native args,
        /// so the handler can read it.
        /// </summary>
        private void OnLostFocus(object sender, Synetors.FocusEventArgs args)
        {
            if (_lostFocusHandler != null)
                _lostFocusHandler(_lostFocusHandlerTarget, new NativeUIFocusEventArgs { Target = args.Target });
        }

        /// <summary>
        /// Reads popup state for the listed properties and returns it boxed. Enum-valued properties
        /// are translated to native enums. Any unlisted property, or an unmatched pointer position,
        /// falls through to the base bridge.
        /// </summary>
        public override object GetValue(object target, NativeUIBuiltInProperties property)
        {
            XamPopup popup = (XamPopup)target;

            switch (property)
            {
                case NativeUIBuiltInProperties.IsShown:
                    return popup.IsShown;
                case NativeUIBuiltInProperties.IsShowing:
                    return popup.IsShowing;
                case NativeUIBuiltInProperties.IsClosing:
                    return popup.IsClosing;
                case NativeUIBuiltInProperties.AnimationEnabled:
                    return popup.AnimationEnabled;
                case NativeUIBuiltInProperties.AnimationDuration:
                    return popup.AnimationDuration;
                case NativeUIBuiltInProperties.CornerRadius:
                    return popup.CornerRadius;
                case NativeUIBuiltInProperties.Background:
                    return popup.Background;
                case NativeUIBuiltInProperties.AnimationType:
                    // Only FadeInOutSlide maps by name; every other popup animation type reads
                    // back as GrowShrink.
                    PopupAnimationType animationType = popup.AnimationType;
                    return animationType == PopupAnimationType.FadeInOutSlide 
                        ? NativeUIPopupAnimationType.FadeInOutSlide 
                        : NativeUIPopupAnimationType.GrowShrink;
                case NativeUIBuiltInProperties.IsHitTestVisible:
                    return popup.IsHitTestVisible;
                case NativeUIBuiltInProperties.IsFocusable:
                    return popup.IsFocusable;
                case NativeUIBuiltInProperties.DisableHitTestDuringAnimation:
                    return popup.DisableHitTestDuringAnimation;
                case NativeUIBuiltInProperties.Elevation:
                    return popup.Elevation;
                case NativeUIBuiltInProperties.IsPointerEnabled:
                    return popup.IsPointerEnabled;
                case NativeUIBuiltInProperties.PointerPosition:
                    PopupPointerPosition popupPointerPosition = popup.PointerPosition;
                    switch (popupPointerPosition)
                    {
                        case PopupPointerPosition.Top:
                            return NativeUIPopupPointerPosition.Top;
                        case PopupPointerPosition.Bottom:
                            return NativeUIPopupPointerPosition.Bottom;
                        case PopupPointerPosition.Left:
                            return NativeUIPopupPointerPosition.Left;
                        case PopupPointerPosition.Right:
                            return NativeUIPopupPointerPosition.Right;
                        case PopupPointerPosition.Auto:
                            return NativeUIPopupPointerPosition.Auto;
                    }
                    // Reached only when the pointer position matches none of the five cases.
                    // Control then falls through to base.GetValue.
                    break;
                case NativeUIBuiltInProperties.PointerBackground:
                    return popup.PointerBackground;
                case NativeUIBuiltInProperties.PointerSize:
                    return popup.PointerSize;
            }

            return base.GetValue(target, property);
        }

        /// <summary>
        /// Values are unboxed with exact casts. AnimationDuration and Elevation need a boxed int,
        /// and CornerRadius and PointerSize need a boxed double; a boxed long or float throws
        /// InvalidCastException. IsShown, IsShowing and IsClosing have no case here.
        /// </summary>
        public override void SetValue(object target, NativeUIBuiltInProperties property, object value)
        {
            XamPopup popup = (XamPopup)target;

            switch (property)
            {
                case NativeUIBuiltInProperties.AnimationEnabled:
                    popup.AnimationEnabled = (bool)value;
                    break;
                case NativeUIBuiltInProperties.AnimationDuration:
                    popup.AnimationDuration = (int)value;
                    break;
                case NativeUIBuiltInProperties.CornerRadius:
                    popup.CornerRadius = (double)value;
                    break;
                case NativeUIBuiltInProperties.Background:
                    popup.Background = (System.Windows.Media.Brush)value;
                    break;
                case NativeUIBuiltInProperties.AnimationType:
                    // Every native value other than FadeInOutSlide becomes GrowShrink, which
                    // matches the read direction in GetValue.
                    NativeUIPopupAnimationType animationType = (NativeUIPopupAnimationType)value;
                    popup.AnimationType = animationType == NativeUIPopupAnimationType.FadeInOutSlide 
                        ? PopupAnimationType.FadeInOutSlide 
                        : PopupAnimationType.GrowShrink;
                    break;
                case NativeUIBuiltInProperties.IsHitTestVisible:
                    popup.IsHitTestVisible = (bool)value;
                    break;
                case NativeUIBuiltInProperties.IsFocusable:
                    popup.IsFocusable = (bool)value;
                    break;
                case NativeUIBuiltInProperties.DisableHitTestDuringAnimation:
                    popup.DisableHitTestDuringAnimation = (bool)value;
                    break;
                case NativeUIBuiltInProperties.Elevation:
                    popup.Elevation = (int)value;
                    break;
                case NativeUIBuiltInProperties.IsPointerEnabled:
                    popup.IsPointerEnabled = (bool)value;
                    break;
                case NativeUIBuiltInProperties.PointerBackground:
                    popup.PointerBackground = (System.Windows.Media.Brush)value;
                    break;
                case NativeUIBuiltInProperties.PointerPosition:
                    NativeUIPopupPointerPosition nativePointerPosition = (NativeUIPopupPointerPosition)value;
                    switch (nativePointerPosition)
                    {
                        case NativeUIPopupPointerPosition.Top:
                            popup.PointerPosition = PopupPointerPosition.Top;
                            break;
                        case NativeUIPopupPointerPosition.Bottom:
                            popup.PointerPosition = PopupPointerPosition.Bottom;
                            break;
                        case NativeUIPopupPointerPosition.Left:
                            popup.PointerPosition = PopupPointerPosition.Left;
                            break;
                        case NativeUIPopupPointerPosition.Right:
                            popup.PointerPosition = PopupPointerPosition.Right;
                            break;
                        case NativeUIPopupPointerPosition.Auto:
                            popup.PointerPosition = PopupPointerPosition.Auto;
                            break;
                    }
                    // A native pointer position outside the five cases leaves the popup's
                    // PointerPosition unchanged.
                    break;
                case NativeUIBuiltInProperties.PointerSize:
                    popup.PointerSize = (double)value;
                    break;
            }

            // Runs for every property, including those handled above, so the base bridge sees each
            // write after the popup has been updated.
            base.SetValue(target, property, value);
        }
        #endregion

        #region NativeUIPopupBridge
        /// <summary>
        /// Appends to the list before adding the popup content, so the list index of child is its
        /// position in append order.
        /// </summary>
        public void AddChild(object target, NativeUIComponent child)
        {
            _nativeChildren.Add(child);

            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Implementation.AppendPopupContent(child.NativeElement);
        }

        public void InsertChild(object target, int index, NativeUIComponent child)
        {
            
        }


        /// <summary>
        /// Indexes come from _nativeChildren only. An index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public NativeUIComponent GetChildAt(object target, int index)
        {
            return _nativeChildren[index];
        }

        public int GetChildrenCount(object target)
        {
            return _nativeChildren.Count;
        }

        /// <summary>
        /// Removes the native element from the popup first, then the component from the list.
        /// List.Remove drops the first equal entry and does nothing if child is absent.
        /// </summary>
        public void RemoveChild(object target, NativeUIComponent child)
        {
            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Implementation.RemovePopupContent(child.NativeElement);

            _nativeChildren.Remove(child);
        }

        /// <summary>
        /// The component is read before removal so that its NativeElement is still available to
        /// RemovePopupContent. An out-of-range index throws before the popup is touched.
        /// </summary>
        public void RemoveChildAt(object target, int index)
        {
            NativeUIComponent child = _nativeChildren[index];

            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Implementation.RemovePopupContent(child.NativeElement);

            _nativeChildren.RemoveAt(index);
        }

        /// <summary>
        /// Closes through the XamPopup itself, not through its Implementation.
        /// </summary>
        public void Close(object target)
        {
            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Close();
        }

        /// <summary>
        /// Forwards to the popup's Implementation; the bridge keeps no size state of its own.
        /// </summary>
        public void NotifyContentSizeChanged(object target)
        {
            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Implementation.NotifyContentSizeChanged();
        }

        /// <summary>
        /// Both enums are translated first, then the popup is shown against exclusionRect using the
        /// translated direction and alignment.
        /// </summary>
        public void ShowRelativeToExclusionRect(object target, System.Windows.Rect exclusionRect, NativeUIPopupDirection direction, NativeUIPopupAlignment alignment)
        {
            XamPopup xamPopup = (XamPopup)target;
            xamPopup.ShowRelativeToExclusionRect(exclusionRect, GetPopupDirection(direction), GetPopupAlignment(alignment));
        }

        /// <summary>
        /// Uses the target component's bounding rectangle as the exclusion rectangle. Showing next
        /// to a component therefore takes the same path as showing next to a rectangle.
        /// </summary>
        public void ShowRelativeToTarget(object target, NativeUIComponent popupTarget, NativeUIPopupDirection direction, NativeUIPopupAlignment alignment)
        {
            ShowRelativeToExclusionRect(target, popupTarget.GetBoundingRect(), direction, alignment);
        }

        /// <summary>
        /// Passes the new rectangle to the popup's Implementation; direction and alignment are not
        /// sent again.
        /// </summary>
        public void NotifyExclusionRectChanged(object target, System.Windows.Rect exclusionRect)
        {
            XamPopup xamPopup = (XamPopup)target;
            xamPopup.Implementation.NotifyExclusionRectChanged(exclusionRect);
        }

        /// <summary>
        /// For example, NativeUIPopupDirection.Up maps to PopupDirection.Up. A value outside the
        /// five named members reaches default and becomes Auto.
        /// </summary>
        private PopupDirection GetPopupDirection(NativeUIPopupDirection direction)
        {
            switch (direction)
            {
                case NativeUIPopupDirection.Auto:
                    return PopupDirection.Auto;
                case NativeUIPopupDirection.Down:
                    return PopupDirection.Down;
                case NativeUIPopupDirection.Up:
                    return PopupDirection.Up;
                case NativeUIPopupDirection.Left:
                    return PopupDirection.Left;
                case NativeUIPopupDirection.Right:
                    return PopupDirection.Right;
                default:
                    return PopupDirection.Auto;
            }
        }

        /// <summary>
        /// Near, Far and Middle map by name. Auto, and any value without a name, gives
        /// PopupAlignment.Auto.
        /// </summary>
        private PopupAlignment GetPopupAlignment(NativeUIPopupAlignment alignment)
        {
            switch (alignment)
            {
                case NativeUIPopupAlignment.Auto:
                    return PopupAlignment.Auto;
                case NativeUIPopupAlignment.Far:
                    return PopupAlignment.Far;
                case NativeUIPopupAlignment.Near:
                    return PopupAlignment.Near;
                case NativeUIPopupAlignment.Middle:
                    return PopupAlignment.Middle;
                default:
                    return PopupAlignment.Auto;
            }
        }
        #endregion
    }
}
