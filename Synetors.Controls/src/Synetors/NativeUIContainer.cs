namespace Synetors
{
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// Represents the Native UI container (eg. panels, surfaces, stack, etc.). The parent class should implement
    /// INativeUIContainerBridge.
    /// </summary>
    internal class NativeUIContainer : NativeUIComponent
    {
        /// <summary>
        /// Gets the count of children in the container.
        /// </summary>
        public int ChildrenCount => this.ContainerBridge.GetChildrenCount(this.MethodTarget);

        /// <summary>
        /// Gets the container bridge.
        /// </summary>
        public INativeUIContainerBridge ContainerBridge => (INativeUIContainerBridge)this.Bridge;

        /// <summary>
        /// Gets a child element at a particular index.
        /// </summary>
        /// <param name="index">The index at which to get the element.</param>
        /// <returns>The element at the specified index.</returns>
        public NativeUIComponent GetChildAt(int index)
        {
            // Child bookkeeping lives in the platform bridge; this class keeps no child list of
            // its own.
            return this.ContainerBridge.GetChildAt(this.MethodTarget, index);
        }

        /// <summary>
        /// Removes an element at a specified index.
        /// </summary>
        /// <param name="index">The index at which to remove the element.</param>
        public void RemoveChildAt(int index)
        {
            // The child is looked up before removal so its Parent link can be cleared while it is
            // still reachable by index.
            NativeUIComponent nativeComp = this.GetChildAt(index);
            if (nativeComp != null)
            {
                // An empty slot returns null, so only a found child is detached; the bridge
                // removal still runs either way.
                nativeComp.Parent = null;
            }

            this.ContainerBridge.RemoveChildAt(this.MethodTarget, index);
        }

        /// <summary>
        /// Adds a child to the container.
        /// </summary>
        /// <param name="child">Child is the NativeUIComponent to add.</param>
        public void AddChild(NativeUIComponent child)
        {
            // Parent is set before the bridge call so the child already knows its container when
            // the platform adds it.
            child.Parent = this;
            this.ContainerBridge.AddChild(this.MethodTarget, child);
        }

        /// <summary>
        /// Inserts a child at a specified index.
        /// </summary>
        /// <param name="index">The index at which to insert the child.</param>
        /// <param name="child">The NativeUIComponent to insert.</param>
        public void InsertChild(int index, NativeUIComponent child)
        {
            child.Parent = this;
            this.ContainerBridge.InsertChild(this.MethodTarget, index, child);
        }

        /// <summary>
        /// Removes a child NativeUIComponent from the container.
        /// </summary>
        /// <param name="child">The NativeUIComponent to remove.</param>
        public void RemoveChild(NativeUIComponent child)
        {
            // A null child throws here before the bridge is reached.
            child.Parent = null;
            this.ContainerBridge.RemoveChild(this.MethodTarget, child);
        }
    }
}
