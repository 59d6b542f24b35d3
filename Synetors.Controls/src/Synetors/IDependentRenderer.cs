namespace Synetors
{
    /// <summary>
    /// Lets a renderer that follows a parent renderer track whether it has fallen out of sync and
    /// needs to redraw.
    /// </summary>
    internal interface IDependentRenderer
    {
        /// <summary>
        /// Gets whether the renderer is dirty meaning that its rendering is out of sync with its parent.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Marks this renderer as dirty meaning that its rendering is out of sync with its parent.
        /// </summary>
        void MarkDirty();
    }
}
