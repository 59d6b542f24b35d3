namespace Synetors;

/// Bridge for a .NET object that wraps native UI Content elements.
internal interface INativeUIContentBridge : INativeUIElementBridge
{
    /// <summary>
    /// Sets or gets the one component shown as this element's content.
    /// </summary>
    void SetContent(object target, NativeUIComponent content);

    NativeUIComponent GetContent(object target);
}
