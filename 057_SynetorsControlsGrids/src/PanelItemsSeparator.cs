/*
 * Draws a thin popup line between a panel's children to mark where a dragged item would drop.
 * ArrangePopup finds the panel through GetPanel, reads its orientation, walks the children in
 * root-visual coordinates and compares the mouse with each child's halves to pick a gap. It then
 * sizes and opens the popup, fills SeparatorMetrics and stores the gap in DropIndex, or closes the
 * popup when the panel has no children.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Linq;
using System.Windows.Ink;

namespace Synetors.Controls.Grids
{
    public class PanelItemsSeparator : ItemSeparatorBase
    {
        #region Private fields

        /// <summary>
        /// Only StackPanel and VirtualizingStackPanel set this, so any other panel keeps the value
        /// from the previous call, or Horizontal, the enum's zero value, before any call.
        /// </summary>
        private Orientation _panelOrientation;
        #endregion

        #region Constructor
        public PanelItemsSeparator(Color separatorColor)
            : base(separatorColor)
        {
        }


        public PanelItemsSeparator()
            : base(Colors.DarkGray)
        {
        }

        #endregion //Constructors

        #region Overrides

        protected override void ArrangePopup(FrameworkElement itemsContainer, Point mousePosition)
        {
            // All positions and popup offsets below are in this root visual's coordinates, and the
            // popup is later placed against it.
            UIElement visualRoot = PlatformProxy.GetRootVisual(itemsContainer);

            Panel panel = GetPanel(itemsContainer);

            if (panel == null)
                return;

            VirtualizingStackPanel virtualizingStackPanel = panel as VirtualizingStackPanel;
            if (virtualizingStackPanel != null)
            {
                _panelOrientation = virtualizingStackPanel.Orientation;
            }


            StackPanel stackPanel = panel as StackPanel;
            if (stackPanel != null)
            {
                _panelOrientation = stackPanel.Orientation;
            }


            var factor = 1D;

            // Kept at (0,0), so each transform yields a child's top-left corner in root
            // coordinates; factor stays 1, so offsets equal those coordinates.
            Point relativePosition = new Point();
            Point actualPosition = new Point();
            UIElement element = null;
            // collectionIndex stays -1 when no branch in the loop matches, for example when the
            // mouse is above the first child.
            var streamIndex = -1;
            var collectionIndex = -1;

            // When the panel is clipped, the clip bounds, not the container's size, give the
            // separator's length.
            var layoutClip =
               LayoutInformation.GetLayoutClip(panel);

            if (_panelOrientation == Orientation.Vertical)
            {
                // Example with three children 20 high at Y 0, 20 and 40: mouse Y 27 passes child
                // 0, then falls in child 1's upper half, giving index 1 and offset 20; mouse Y 35
                // falls in child 1's lower half, giving index 2 and offset 40; mouse Y 70 passes
                // all three, leaving index 3 (Count) and offset 60.
                foreach (UIElement uiElement in panel.Children)
                {
                    element = uiElement;
                    actualPosition = uiElement.TransformToVisual(visualRoot).Transform(relativePosition);

                    streamIndex++;

                    // Below this child: provisionally set index Count and put the line at its
                    // bottom, then keep looking at later children.
                    if (mousePosition.Y > actualPosition.Y + uiElement.DesiredSize.Height)
                    {
                        collectionIndex = panel.Children.Count;
                        Popup.VerticalOffset = (actualPosition.Y + uiElement.DesiredSize.Height) * factor;
                    }
                    else if (mousePosition.Y >= actualPosition.Y &&
                        mousePosition.Y < actualPosition.Y + uiElement.DesiredSize.Height / 2)
                    {
                        // Upper half: the line goes at the child's top edge and the index is this
                        // child's own position.
                        collectionIndex = streamIndex;
                        Popup.VerticalOffset = actualPosition.Y * factor;
                        break;
                    }
                    else if (mousePosition.Y >= actualPosition.Y &&
                        mousePosition.Y > actualPosition.Y + uiElement.DesiredSize.Height / 2)
                    {
                        // Lower half: the gap after this child is chosen, one index further on,
                        // with the line at the child's bottom edge.
                        streamIndex += 1;
                        collectionIndex = streamIndex;
                        Popup.VerticalOffset = (actualPosition.Y + uiElement.DesiredSize.Height) * factor;
                        break;
                    }
                }

                // Convert stream to collection index.
                VirtualizingPanel virtualizingPanel = panel as VirtualizingPanel;
               
                if (virtualizingPanel != null)
                {
                    // In a virtualizing panel, realized children need not start at item 0. This
                    // maps the child index through a GeneratorPosition to an item index. An index
                    // equal to Count maps to the item just after the last realized child.
                    if (collectionIndex < virtualizingPanel.Children.Count)
                    {
                        // Convert index to GeneratorPosition.
                        GeneratorPosition position =
                            new GeneratorPosition(collectionIndex, 0);

                        // Convert GeneratorPosition to collection index.
                        collectionIndex = virtualizingPanel.ItemContainerGenerator.
                            IndexFromGeneratorPosition(position);
                    }
                    else if (collectionIndex >= virtualizingPanel.Children.Count)
                    {
                        // Example: if the realized children stand for items 10 to 14, Count is 5,
                        // position 4 maps to item 14 and the drop index becomes 15.
                        collectionIndex = virtualizingPanel.ItemContainerGenerator.
                            IndexFromGeneratorPosition(new GeneratorPosition(virtualizingPanel.Children.Count - 1, 0)) + 1;
                    }
                }
                

                // element is null only when the panel has no children; then the popup closes and
                // DropIndex keeps its old value.
                if (element != null)
                {
                    FrameworkElement frameworkElement = (FrameworkElement)element;
                    double actualWidth = itemsContainer.ActualWidth;

                    if (layoutClip != null)
                    {
                        Rect rect = layoutClip.Bounds;
                        actualWidth = rect.Width;
                    }

                    // The line starts at the left edge of the last child visited, spans the
                    // container or clip width and is 1.5 high; SeparatorMetrics takes that span
                    // and the child's actual height.
                    Popup.HorizontalOffset = actualPosition.X * factor;
                    PopupContent.Width = actualWidth;
                    PopupContent.Height = 1.5;

                    SeparatorMetrics.Width = actualWidth;
                    SeparatorMetrics.Height = frameworkElement.ActualHeight;

                    Popup.PlacementTarget = visualRoot;
                    Popup.IsOpen = true;

                    DropIndex = collectionIndex;
                }
                else
                {
                    Popup.IsOpen = false;
                }
            }
            else
            {
                // Mirrors the vertical walk with X and widths: the left half of a child picks its
                // index, the right half picks the next one, and passing every child leaves Count.
                foreach (UIElement uiElement in panel.Children)
                {
                    element = uiElement;
                    actualPosition = uiElement.TransformToVisual(visualRoot).Transform(relativePosition);

                    streamIndex++;

                    if (mousePosition.X > actualPosition.X + uiElement.DesiredSize.Width)
                    {
                        collectionIndex = panel.Children.Count;
                        Popup.HorizontalOffset = (actualPosition.X + uiElement.DesiredSize.Width) * factor;
                    }
                    else if (mousePosition.X >= actualPosition.X &&
                        mousePosition.X < actualPosition.X + uiElement.DesiredSize.Width / 2)
                    {
                        collectionIndex = streamIndex;
                        Popup.HorizontalOffset = actualPosition.X * factor;
                        break;
                    }
                    else if (mousePosition.X >= actualPosition.X &&
                        mousePosition.X > actualPosition.X + uiElement.DesiredSize.Width / 2)
                    {
                        streamIndex += 1;
                        collectionIndex = streamIndex;
                        Popup.HorizontalOffset = (actualPosition.X + uiElement.DesiredSize.Width) * factor;
                        break;
                    }
                }

                // No GeneratorPosition mapping is done in this branch, so DropIndex is the child
                // position in the panel even for a virtualizing panel.
                if (element != null)
                {
                    FrameworkElement frameworkElement = (FrameworkElement)element;
                    double actualHeight = itemsContainer.ActualHeight;

                    if (layoutClip != null)
                    {
                        actualHeight = layoutClip.Bounds.Height;
                    }

                    Popup.VerticalOffset = actualPosition.Y * factor;
                    PopupContent.Height = actualHeight;
                    PopupContent.Width = 1.5;

                    SeparatorMetrics.Width = frameworkElement.ActualWidth;
                    SeparatorMetrics.Height = actualHeight;

                    Popup.PlacementTarget = visualRoot;
                    Popup.IsOpen = true;

                    DropIndex = collectionIndex;
                }
                else
                {
                    Popup.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Uses the object itself when it is a panel; for an ItemsControl it looks for an
        /// ItemsPresenter in its visual tree, then a Panel under that; for anything else it returns
        /// null.
        /// </summary>
        public static Panel GetPanel(DependencyObject itemsContainer)
        {
            Panel panel = itemsContainer as Panel;
            if (panel == null)
            {
                ItemsControl itemsControl = itemsContainer as ItemsControl;
                if (itemsControl != null)
                {
                    ItemsPresenter itemsPresenter = ItemSeparatorBase.GetVisualChild<ItemsPresenter>(itemsControl);
                    panel = ItemSeparatorBase.GetVisualChild<Panel>(itemsPresenter);
                }
            }
            return panel;
        }

        #endregion
    }
}
