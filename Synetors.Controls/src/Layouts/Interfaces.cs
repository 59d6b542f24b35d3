namespace Synetors.Controls.Layouts
{
    /// <summary>
    /// An event handler raised when a popup has closed.
    /// </summary>
    public delegate void OnClosedEventHandler(object sender, OnClosedEventArgs args);

    /// <summary>
    /// An event handler raised when a popup opens.
    /// </summary>
    public delegate void OnPopupEventHandler(object sender, OnPopupEventArgs args);

    /// <summary>
    /// The alignment of a popup relative to its target.
    /// </summary>
    public enum PopupAlignment
    {
        /// <summary>
        /// Auto leaves alignment to the popup's own placement logic.
        /// </summary>
        Auto,
        Near,
        Far,
        Middle,
    }

    /// <summary>
    /// The animation used to show and hide a popup.
    /// </summary>
    public enum PopupAnimationType
    {
        /// <summary>
        /// Selects the open and close animation of the popup.
        /// </summary>
        GrowShrink,
        FadeInOutSlide,
    }

    /// <summary>
    /// The direction in which a popup opens.
    /// </summary>
    public enum PopupDirection
    {
        /// <summary>
        /// Auto lets the popup choose its open direction.
        /// </summary>
        Auto,
        Down,
        Up,
        Left,
        Right,
    }

    /// <summary>
    /// An event handler raised while a popup measures its content.
    /// </summary>
    public delegate void PopupMeasuringContentSizeHandler(object sender, PopupMeasuringContentSizeEventArgs args);

    /// <summary>
    /// The position of the pointer of a popup.
    /// </summary>
    public enum PopupPointerPosition
    {
        /// <summary>
        /// Auto lets the popup place its pointer.
        /// </summary>
        Auto,
        Top,
        Bottom,
        Left,
        Right,
    }
}

namespace Synetors.Controls.Layouts.Implementation
{
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// The platform view of a popup.
    /// </summary>
    internal interface IPopupView
    {
        /// <summary>
        /// The measured size of the popup content area.
        /// </summary>
        Size ContentAreaSize
        {
            get;
        }
        AnimationKeyFrameEffect CreateInnerAnimationEffect(AnimationKeyFrameEffectTiming timing);
        /// <summary>
        /// Detaches the popup element from the page.
        /// </summary>
        void RemovePopupFomPage();
        void VerifyUI();
        /// <summary>
        /// Receives the height the show animation grows toward.
        /// </summary>
        void AnimationStarted(double targetHeight);
        AnimationKeyFrameEffect CreateOuterAnimationEffect(AnimationKeyFrameEffectTiming timing);
        AnimationKeyFrameEffect CreateEffectForPopup(AnimationKeyFrameEffectTiming timing);
        AnimationKeyFrameEffect CreateEffectForContent(AnimationKeyFrameEffectTiming timing);
        AnimationKeyFrameEffect CreateEffectForContainer(AnimationKeyFrameEffectTiming timing);
        UIElementPropertyId GetPopupTopProperty();
        UIElementPropertyId GetPopupLeftProperty();
        void PrepareForShowAnimation();
        /// <summary>
        /// Computes the initial popup rectangle next to an exclusion rectangle, using the given
        /// direction and alignment.
        /// </summary>
        Rect InitializePopupRect(Rect exclusionRect, PopupDirection popupDirection, PopupAlignment popupAlignment);
        /// <summary>
        /// Same as the rectangle overload, but positions relative to a target element.
        /// </summary>
        Rect InitializePopupRect(object target, PopupDirection popupDirection, PopupAlignment popupAlignment);
        /// <summary>
        /// Passed by ref so the view can update the animation state the model holds.
        /// </summary>
        void AnimationEnded(ref Popup.OuterAnimationInfo outerAnimationInfo, ref Popup.InnerAnimationInfo innerAnimationInfo);
        void AppendPopupContent(object content);
        void EnsureAnimationFactory();
        void NotifyContentSizeChanged();
        void InitializeModel(Popup model);
        void RemovePopupContent(object content);
        void SetIsHitTestVisible(bool visible);
        void SetIsFocusable(bool focusable);
        bool Contains(object element);
        void OnDetachedFromUI();
        void OnContainerProvided(object contentGrid);
    }

    /// <summary>
    /// Mirrors the public PopupAlignment; the member order must match it so values stay
    /// interchangeable.
    /// </summary>
    [XamWidget]
    [WpfWidget]
    [UwpWidget]
    [DontHide]
    [WpfWidgetNamespace("Synetors.Controls.Layouts")]
    internal enum PopupAlignment
    {
        Auto,
        Near,
        Far,
        Middle,
    }

    /// <summary>
    /// Mirrors the public PopupAnimationType with the same member order.
    /// </summary>
    [XamWidget]
    [WpfWidget]
    [UwpWidget]
    [DontHide]
    [WpfWidgetNamespace("Synetors.Controls.Layouts")]
    internal enum PopupAnimationType
    {
        GrowShrink,
        FadeInOutSlide,
    }

    /// <summary>
    /// Mirrors the public PopupDirection with the same member order.
    /// </summary>
    [XamWidget]
    [WpfWidget]
    [UwpWidget]
    [DontHide]
    [WpfWidgetNamespace("Synetors.Controls.Layouts")]
    internal enum PopupDirection
    {
        Auto,
        Down,
        Up,
        Left,
        Right,
    }

    /// <summary>
    /// Mirrors the public PopupMeasuringContentSizeHandler signature.
    /// </summary>
    [Widget]
    [WpfWidgetNamespace("Synetors.Controls.Layouts")]
    internal delegate void PopupMeasuringContentSizeHandler(object sender, PopupMeasuringContentSizeEventArgs args);

    /// <summary>
    /// Mirrors the public PopupPointerPosition with the same member order.
    /// </summary>
    [XamWidget]
    [WpfWidget]
    [UwpWidget]
    [DontHide]
    [WpfWidgetNamespace("Synetors.Controls.Layouts")]
    internal enum PopupPointerPosition
    {
        Auto,
        Top,
        Bottom,
        Left,
        Right,
    }
}
