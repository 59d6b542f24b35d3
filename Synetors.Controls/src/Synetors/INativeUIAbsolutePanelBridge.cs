namespace Synetors;

/// Bridge for a .NET object that wraps native UI AbsolutePanel elements.
internal interface INativeUIAbsolutePanelBridge : INativeUIContainerBridge, INativeUIElementBridge
{
    /// <summary>
    /// Positions a child within the absolute panel. Target is the panel's native object and currEle
    /// is the child being placed.
    /// </summary>
    void SetX(object target, NativeUIComponent currEle, double x);

    void SetY(object target, NativeUIComponent currEle, double y);

    double GetX(object target, NativeUIComponent currEle);

    double GetY(object target, NativeUIComponent currEle);
}
