using System;
namespace Synetors
{
    /// <summary>
    /// A native UI container with a content.
    /// </summary>
    internal class NativeUIContent : NativeUIContainer
    {

        /// <summary>
        /// Gets the built-in native UI component type of the element.
        /// </summary>
        public override NativeUIComponentBuiltInType Type { get { return NativeUIComponentBuiltInType.Content; } }

        /// <summary>
        /// Throws InvalidCastException if the bridge does not implement INativeUIContentBridge.
        /// </summary>
        public INativeUIContentBridge ContentBridge { get { return (INativeUIContentBridge)Bridge; } }

        /// <summary>
        /// Gets or sets the content of the container.
        /// </summary>
        public NativeUIComponent Content
        {
            get
            {
                // Content is kept by the bridge, not by this wrapper, so each read reflects the
                // native container.
                return this.ContentBridge.GetContent(this.MethodTarget);
            }
            set
            {
                this.ContentBridge.SetContent(this.MethodTarget, value);
            }
        }
    }

}
