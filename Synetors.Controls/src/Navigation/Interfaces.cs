/*
 * Declares the scrollbar styles and two internal scroller contracts. IScrollerKeyboardListener
 * takes key, wheel and focus input and returns a bool from most key handlers. IScrollerView is the
 * platform side a scroller drives: it reports initial scroll offsets and the default scrollbar
 * brush, and accepts scroll positions, scrollbar geometry, viewport and content sizes, content and
 * container, and attach and detach notices.
 */
namespace Synetors.Controls.Navigation
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The style of the scrollbars.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WpfWidget]
    [DontHide]
    public enum ScrollbarStyle
    {
        Default,
        Fading,
        Thin,
        Hidden,
    }
}

namespace Synetors.Controls.Navigation.Implementation
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Receives the keyboard input of a scroller.
    /// </summary>
    [DontObfuscate]
    internal interface IScrollerKeyboardListener
    {
        /// <summary>
        /// The arrow, paging, Home, End, Tab, Enter and Space handlers each receive whether Shift
        /// and Ctrl are held. OnEscape, OnF2 and OnWheel receive no modifier state.
        /// </summary>
        bool OnUpArrow(bool isShiftPressed, bool isCtrlPressed);
        bool OnLeftArrow(bool isShiftPressed, bool isCtrlPressed);
        bool OnRightArrow(bool isShiftPressed, bool isCtrlPressed);
        bool OnDownArrow(bool isShiftPressed, bool isCtrlPressed);
        bool OnPageDown(bool isShiftPressed, bool isCtrlPressed);
        bool OnPageUp(bool isShiftPressed, bool isCtrlPressed);
        bool OnHome(bool isShiftPressed, bool isCtrlPressed);
        bool OnEnd(bool isShiftPressed, bool isCtrlPressed);
        bool OnTab(bool isShiftPressed, bool isCtrlPressed);
        void OnWheel();
        bool OnEnter(bool isShiftPressed, bool isCtrlPressed);
        bool OnEscape();
        bool OnF2();
        bool OnSpace(bool isShiftPressed, bool isCtrlPressed);
        /// <summary>
        /// Covers keys passed as a System.Windows.Input.Key value, with the same Shift and Ctrl
        /// flags.
        /// </summary>
        bool OnKeyDown(System.Windows.Input.Key key, bool isShiftPressed, bool isCtrlPressed);
        /// <summary>
        /// Unlike the key handlers, this takes Shift state plus whether focus came by keyboard, and
        /// no Ctrl flag.
        /// </summary>
        void OnGotFocus(bool isShiftPressed, bool isKeyboardFocus);
    }

    /// <summary>
    /// The platform view of a scroller.
    /// </summary>
    internal interface IScrollerView
    {
        /// <summary>
        /// Receives an Action to run as update work; when it runs is up to the platform view.
        /// </summary>
        void RequestWork(Action update);
        double GetInitialScrollLeft();
        double GetInitialScrollTop();
        System.Windows.Media.Brush GetDefaultScrollbarBrush();
        /// <summary>
        /// Each scrollbar, vertical here and horizontal in UpdateHScrollbar, is set from a track
        /// position and a size.
        /// </summary>
        void UpdateVScrollbar(double trackPosition, double size);
        void UpdateScrollTop(double scrollTop);
        void UpdateScrollLeft(double scrollLeft);
        void UpdateScrollbarStatus(bool styleChange);
        void UpdateHScrollbar(double trackPosition, double size);
        void UpdateScrollbarBrush();
        void ProvideContent(object content);
        void ProvideContainer(object container);
        void OnViewportHeightChanged(double viewportHeight);
        void OnViewportWidthChanged(double viewportWidth);
        void OnContentHeightChanged(double contentHeight);
        void OnContentWidthChanged(double contentWidth);
        void OnDetachedFromUI();
        void OnAttachedToUI();
        void HideVScrollbar();
        void HideHScrollbar();
        void Focus();
        void CancelInertia();
        /// <summary>
        /// Paired with AttachNativeScroll to detach and reattach the platform's own scrolling.
        /// </summary>
        void DetachNativeScroll();
        void AttachNativeScroll();
    }

    /// <summary>
    /// An event handler raised while a scroller scrolls.
    /// </summary>
    [DontObfuscate]
    internal delegate void ScrollerScrollingEventHandler(object sender, ScrollerScrollingEventArgs args);
}
