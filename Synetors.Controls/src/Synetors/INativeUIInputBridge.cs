namespace Synetors;

/// Bridge for a .NET object that wraps native UI input elements.
internal interface INativeUIInputBridge : INativeUIElementBridge
{
    /// Sets the selection range of the input type, if present.
    void Select(object target);

    ///  Sets the range of text selected in the text box.
    void SetSelectionRange(object target, int selectionStart, int selectionEnd);

    /// Resets the isExpanded property to false, if present.
    void ResetIsExpanded(object methodTarget);
}
