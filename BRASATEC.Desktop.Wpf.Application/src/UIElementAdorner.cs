/*
 * Hosts one element as both the visual and logical child of an adorner. It measures that element
 * to its desired size, arranges it at the origin and moves it by stored offsets through the
 * transform the adorner layer requests. SetOffsets stores new offsets and asks the layer to
 * update.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// An adorner that shows one element over the adorned element, moved by SetOffsets.
    /// </summary>
    public class UIElementAdorner<T> : Adorner where T : UIElement
    {
        private T child;
        private double left;
        private double top;

        public UIElementAdorner(UIElement adornedElement) : base(adornedElement)
        {
        }

        public T Child
        {
            get { return child; }
            // The old child is detached before the new one is attached, and measure is invalidated
            // so layout takes the new child's size.
            set
            {
                if (child != null)
                {
                    RemoveVisualChild(child);
                    RemoveLogicalChild(child);
                }
                child = value;
                if (child != null)
                {
                    AddLogicalChild(child);
                    AddVisualChild(child);
                }
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// For example SetOffsets(10, 5) moves the child 10 right and 5 down; the layer update
        /// makes the new transform take effect.
        /// </summary>
        public void SetOffsets(double left, double top)
        {
            this.left = left;
            this.top = top;
            (Parent as AdornerLayer)?.Update(AdornedElement);
        }

        protected override int VisualChildrenCount
        {
            get { return child == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is not checked because there is at most one child.
            return child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            child?.Measure(constraint);
            return child == null ? new Size() : child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Always placed at the origin at its desired size; its position comes only from the
            // transform.
            child?.Arrange(new Rect(child.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            var result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            // Added after the base transform, so the offsets move the child after the adorned
            // element's own placement.
            result.Children.Add(new TranslateTransform(left, top));
            return result;
        }
    }
}
