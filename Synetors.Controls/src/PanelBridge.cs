/*
 * Adapts a WPF panel to the native UI component model. A Border wrapper takes layout and
 * appearance properties, and the Border's child receives the other property and method calls. Each
 * child operation updates the NativeChildren list and the panel's Children collection together, in
 * the same order, so a position in one matches the same position in the other.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls
{
    /// <summary>
    /// Bridge class for Panel control implementation.
    /// </summary>
    internal class PanelBridge : NativeUIElementBridge
    {
        /// <summary>
        /// Method calls go to the element wrapped by the Border, not to the Border itself. A target
        /// that is not a Border throws InvalidCastException.
        /// </summary>
        public override object GetMethodTarget(object target)
        {
            return ((Border) target).Child;
        }

        public override object GetTargetForProperty(UIElementPropertyId property, object target)
        {
            switch (property)
            {
                // These ten properties stay on the outer Border. Any other id falls through to
                // GetMethodTarget, which means it reaches the Border's child.
                case UIElementPropertyId.BackgroundColor:
                case UIElementPropertyId.BorderColor:
                case UIElementPropertyId.BorderWidth:
                case UIElementPropertyId.BorderRadius:
                case UIElementPropertyId.Padding:
                case UIElementPropertyId.Width:
                case UIElementPropertyId.Height:
                case UIElementPropertyId.Margin:
                case UIElementPropertyId.Transform:
                case UIElementPropertyId.Visibility:
                    return target;
            }

            return GetMethodTarget(target);
        }

        /// <summary>
        /// Holds the wrappers in the same order as the panel's Children, so GetChildAt can return
        /// the wrapper for a native index.
        /// </summary>
        private List<NativeUIComponent> NativeChildren { get; set; }

        public PanelBridge()
        {
            NativeChildren = new List<NativeUIComponent>();
        }

        public void AddChild(object target, NativeUIComponent child)
        {
            NativeChildren.Add(child);
            ((Panel)target).Children.Add((UIElement)child.NativeElement);
        }

        public void InsertChild(object target, int index, NativeUIComponent child)
        {
            NativeChildren.Insert(index, child);
            ((Panel)target).Children.Insert(index, (UIElement)child.NativeElement);
        }

        public NativeUIComponent GetChildAt(object target, int index)
        {
            return NativeChildren[index];
        }

        /// <summary>
        /// Counts the native collection rather than NativeChildren. The two agree only while
        /// children change through these methods.
        /// </summary>
        public int GetChildrenCount(object target)
        {
            return ((Panel)target).Children.Count;
        }

        public void RemoveChild(object target, NativeUIComponent child)
        {
            NativeChildren.Remove(child);
            ((Panel)target).Children.Remove((UIElement)child.NativeElement);
        }

        public void RemoveChildAt(object target, int index)
        {
            NativeChildren.RemoveAt(index);
            ((Panel)target).Children.RemoveAt(index);
        }
    }
}
