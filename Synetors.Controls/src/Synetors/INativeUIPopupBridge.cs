/*
 * Internal popup bridge that extends the container and element bridges. It shows a popup beside an
 * exclusion rectangle or beside a target component, with a direction and an alignment. It can also
 * close the popup and pass on changes to content size or to the exclusion rectangle.
 */
namespace Synetors
{
    internal interface INativeUIPopupBridge : INativeUIContainerBridge, INativeUIElementBridge
    {
        void ShowRelativeToExclusionRect(object target, System.Windows.Rect exclusionRect, NativeUIPopupDirection direction, NativeUIPopupAlignment alignment);

        void ShowRelativeToTarget(object target, NativeUIComponent popupTarget, NativeUIPopupDirection direction, NativeUIPopupAlignment alignment);

        void Close(object target);

        void NotifyContentSizeChanged(object target);

        void NotifyExclusionRectChanged(object target, System.Windows.Rect exclusionRect);
    }
}
