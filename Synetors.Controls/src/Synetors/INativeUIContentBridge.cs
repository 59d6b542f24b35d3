namespace Synetors
{
    /// <summary>
    /// An internal interface for a bridge that providers a visual native UI container with a content.
    /// </summary>
    internal interface INativeUIContentBridge : INativeUIContainerBridge
    {
        /// <summary>
        /// Gets content of the container.
        /// </summary>
        /// <param name="target">The target container.</param>
        /// <returns>The content of the container.</returns>
        NativeUIComponent GetContent(object target);

        /// <summary>
        /// Sets content of the container.
        /// </summary>
        /// <param name="target">The target container.</param>
        /// <param name="value">The new content.</param>
        void SetContent(object target, NativeUIComponent value);
    }

}
