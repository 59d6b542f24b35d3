namespace Synetors;

/// Bridge for a .NET object that wraps native UI checkboxlist elements.
internal interface INativeUICheckboxListBridge : INativeUIElementBridge
{
    /// Sets the provider function on the web control
    void SetGridColumnProvider(object methodTarget, object provider);

    /// Resets the controls internal selectedKeys array of arrays
    void ClearSelectedKeys(object methodTarget);

    /// Adds a key (array of prop Names) to the controls internal selectedKeys array of arrays,
    /// with an array of values corresponding the properties in key
    void AddSelectedKey(object methodTarget, string[] key, object[] value);

    /// Inserts a key (array of prop Names) to the controls internal selectedKeys array of arrays
    /// with an array of values corresponding the properties in key
    void InsertSelectedKey(object methodTarget, int index, string[] key, object[] value);

    /// Removes an item at index from the internal selectedKeys array of arrays.
    void RemoveSelectedKeyAt(object methodTarget, int index);

    /// Triggers the data refresh
    void Refresh(object element);
}
