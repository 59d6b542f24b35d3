namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// NativeUIComponent helper class that proxies calls to methods in the INativeUIColumnBridge class.
    /// </summary>
    internal class NativeUIColumn : NativeUIContainer
    {
        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Column;

        /// <summary>
        /// The cast throws if the bridge does not implement the column interface.
        /// </summary>
        public INativeUIColumnBridge ColumnBridge => (INativeUIColumnBridge)this.Bridge;
    }
}
