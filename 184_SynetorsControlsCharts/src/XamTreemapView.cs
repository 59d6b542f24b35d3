/*
 * Holds a XamTreemap and acts on it through empty virtual hooks for subclasses, an error display
 * and measuring. ErrorMessage raises the treemap's error event, then replaces the layout grid's
 * content with the message text. HandleMeasureOverride replaces infinite sizes with the minimum
 * sizes and gives the root node bounds of that size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace Synetors.Controls.Charts
{
    public class XamTreemapView
    {
        [System.Runtime.CompilerServices.WeakAttribute()]
        protected XamTreemap Treemap { get; set; }

        public XamTreemapView(XamTreemap treemap)
        {
            Treemap = treemap;
        }

        public virtual void OnTemplateProvided()
        {
        }

        public virtual void OnContainerProvided(object container)
        {
        }

        public virtual void OnInit()
        {
        }

        internal void ErrorMessage(string errorMessage)
        {
            // Raise Error Message
            ErrorMessageDisplayingEventArgs ee = new ErrorMessageDisplayingEventArgs(errorMessage);
            // The event is raised first so that handlers can change ee.ErrorMessage, and the
            // changed text is what gets shown.
            Treemap.RaiseErrorMessageDisplaying(ee);

            TextBlock textBlock = new TextBlock();
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Text = ee.ErrorMessage;

            // Detaching the root node and setting it to null leaves no stale node once the grid
            // holds only the message.
            if (Treemap.RootNode != null && Treemap.LayoutGrid.Children.Contains(Treemap.RootNode))
            {
                Treemap.LayoutGrid.Children.Remove(Treemap.RootNode);
            }
            Treemap.RootNode = null;
            Treemap.RootNodeInfo.DataContext = null;
            Treemap.LayoutGrid.Children.Clear();
            Treemap.LayoutGrid.Children.Add(textBlock);
            
        }

        internal Size HandleMeasureOverride(Size availableSize)
        {
            // Infinite space would give the root infinite bounds, so for example an infinite width
            // with MinWidth 200 becomes 200.
            if (double.IsInfinity(availableSize.Width))
                availableSize.Width = Treemap.MinWidth;
            if (double.IsInfinity(availableSize.Height))
                availableSize.Height = Treemap.MinHeight;

            if (Treemap.RootNode != null && Treemap.RootNode.NodeInfo != null)
                Treemap.RootNode.NodeInfo.Bounds = new Rect(0, 0, availableSize.Width, availableSize.Height);

            // Returning the adjusted size makes the treemap take all the finite space it is
            // offered.
            return availableSize;
        }
    }
}
