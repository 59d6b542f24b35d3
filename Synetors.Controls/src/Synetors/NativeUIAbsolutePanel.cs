namespace Synetors
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;

    /// <summary>
    /// NativeUIComponent helper class that proxies calls to methods in the INativeUIAbsolutePanelBridge class.
    /// </summary>
    internal class NativeUIAbsolutePanel : NativeUIContainer
    {
        /// <summary>
        /// Gets a value indicating the type of NativeUIComponent.
        /// </summary>
        public override NativeUIComponentBuiltInType Type => NativeUIComponentBuiltInType.Absolute;

        /// <summary>
        /// The cast throws if the bridge does not implement the absolute panel interface.
        /// </summary>
        public INativeUIAbsolutePanelBridge AbsoluteBridge => (INativeUIAbsolutePanelBridge)this.Bridge;

        /// <summary>
        /// Position is applied through the bridge per child; the panel stores no coordinates
        /// itself.
        /// </summary>
        public void SetX(NativeUIComponent currEle, double x)
        {
            this.AbsoluteBridge.SetX(this.MethodTarget, currEle, x);
        }

        public void SetY(NativeUIComponent currEle, double y)
        {
            this.AbsoluteBridge.SetY(this.MethodTarget, currEle, y);
        }

        public double GetX(NativeUIComponent currEle)
        {
            return this.AbsoluteBridge.GetX(this.MethodTarget, currEle);
        }

        public double GetY(NativeUIComponent currEle)
        {
            return this.AbsoluteBridge.GetY(this.MethodTarget, currEle);
        }
    }
}
