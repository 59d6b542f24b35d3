using System;

namespace Synetors
{
    /// <summary>
    /// Bridge for a .NET object that wraps native UI button container elements.
    /// </summary>
    internal interface INativeUIContainerBridge : INativeUIElementBridge
    {
        /// <summary>
        /// Gets the child of an element.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the child to get.</param>
        /// <returns>The child.</returns>
        NativeUIComponent GetChildAt(Object target, int index);

        /// <summary>
        /// Removes the child of an element at the specified index.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index of the child to get.</param>
        /// <returns>The child.</returns>
        void RemoveChildAt(Object target, int index);

        /// <summary>
        /// Adds a child to the element.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="child">The child to add.</param>
        void AddChild(Object target, NativeUIComponent child);

        /// <summary>
        /// Inserts a child to the element.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="index">The index to insert the child at.</param>
        /// <param name="child">The child to insert.</param>
        void InsertChild(Object target, int index, NativeUIComponent child);

        /// <summary>
        /// Removes the provided child.
        /// </summary>
        /// <param name="target">The target for the element.</param>
        /// <param name="child">The child.</param>
        void RemoveChild(Object target, NativeUIComponent child);

        /// <summary>
        /// Gets the amount of children in this element.
        /// </summary>
        int GetChildrenCount(Object target);
    }
}
