using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;


namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Squarified layout: children are taken in descending area order and packed into rows or
    /// columns along the shorter side, growing each run while its worst aspect ratio keeps
    /// improving.
    /// </summary>
    internal class Squarified : LayoutBase
    {
        internal static void ArrangeTreemapNode( XamTreemap treemap, TreemapNodeInfo node )
        {
            
            // Depth is measured from the root level, so a negative ShowingDepth means no depth
            // limit.
            int rootLevel = treemap.CalculateRootLevel();
            if( treemap.ShowingDepth >= 0 && ( node.Level - rootLevel ) >= treemap.ShowingDepth )
            {
                foreach( var item in node.Children )
                {
                    item.DisplayMode = TreemapNodeDisplayMode.TooDeep;
                }
                return;
            }

            // A node with no Node uses a uniform padding of 4 on every side.
            var padding = node.Node != null ? node.Node.Padding : new Thickness( 4 );
            Rect containerBounds = new Rect( 0, 0, node.Bounds.Width, node.Bounds.Height );
            
            double spaceForHorizPadding = padding.Left + padding.Right;
            double spaceForVertPadding = padding.Top + padding.Bottom;
            // Padding that fills or exceeds either dimension would leave zero or negative space,
            // so every child is marked TooSmall and nothing is laid out.
            if( spaceForHorizPadding >= containerBounds.Width || spaceForVertPadding >= containerBounds.Height )
            {
                // if the node is too small to contain any children, mark all TooSmall
                foreach( TreemapNodeInfo child in node.Children ) {
                    child.DisplayMode = TreemapNodeDisplayMode.TooSmall;
                }
                return;
            }
            containerBounds.X += padding.Left;
            containerBounds.Width -= spaceForHorizPadding;
            containerBounds.Y += padding.Top;
            containerBounds.Height -= spaceForVertPadding;
            
            // The list of nodes that are currently being layed out.       
            // Add nodes to the currentLayout until the worst aspect ratio
            // no longer improves when a node is added.
            List<TreemapNodeInfo> currentLayout = new List<TreemapNodeInfo>();

           
            // Determine the items that are too small to be displayed in the available space.
            DetermineTooSamllItems( node.Children, containerBounds );
            // calculate the sum of the areas of the remaining items                       
            double remainingArea = CalculateItemsArea( node.Children, true );

            // calculate the scale of the items given the avaialble area
            double sizeCoef = (containerBounds.Width * containerBounds.Height) / remainingArea;

            // The sort runs on a copy, so node.Children keeps its order; ties in area keep their
            // relative order because LINQ orderby is stable.
            List<TreemapNodeInfo> childList = new List<TreemapNodeInfo>();
            childList.AddRange( node.Children );

            var orderedChildren = from el in childList
                                  orderby el.Area descending
                                  select el;
            childList = orderedChildren.ToList();
           
            //Layout all the items sequentially in the container.
            foreach( TreemapNodeInfo childItem in childList )
            {
                // Children marked TooSmall, or with a NaN area, get no bounds here.
                if( childItem.DisplayMode == TreemapNodeDisplayMode.TooSmall || double.IsNaN( childItem.Area ) )
                {
                    continue;
                }

                // The run is laid along the shorter side of the space that is still free. For
                // example, a 300x200 container gives a length of 200.
                double squareLen = Math.Min( containerBounds.Width, containerBounds.Height );

                // An empty run returns double.MaxValue, so the first child always starts a run.
                double ratio = WorstRatio( currentLayout, squareLen, sizeCoef );

                currentLayout.Add( childItem );

                double ratio2 = WorstRatio( currentLayout, squareLen, sizeCoef );

                // if the current worst ratio did not improve when the node was added,
                // lay out the other nodes already added and start laying out the other nodes  
                if( ratio <= ratio2 )
                {
                    currentLayout.RemoveAt( currentLayout.Count - 1 );
                    AddItems( treemap, currentLayout, ref containerBounds, ref remainingArea );
                    currentLayout.Add( childItem );
                }  

            }
            // add the leftovers
            AddItems( treemap, currentLayout, ref containerBounds, ref remainingArea );
        }


        /// <summary>
        /// Returns the worse of the two extreme aspect ratios for a run laid along layoutSize, with
        /// areas scaled to pixels by sizeCoef. For example, areas 40 and 10 with length 10 give sum
        /// 50, ratio1 = 100*40/2500 = 1.6 and ratio2 = 2500/(100*10) = 2.5, so the result is 2.5.
        /// </summary>
        private static double WorstRatio( List<TreemapNodeInfo> items, double layoutSize, double sizeCoef )
        {
            if( items.Count == 0 )
                return double.MaxValue;

            double sum = 0;
            double minArea = double.MaxValue;
            double maxArea = double.MinValue;
            double area;
            foreach( TreemapNodeInfo item in items )
            {
                area = item.Area * sizeCoef;

                if( minArea > area )
                    minArea = area;
                if( maxArea < area )                     
                    maxArea = area;
                

                sum += area;
            }

            double ratio1 = (layoutSize * layoutSize * maxArea) / (sum * sum);
            double ratio2 = (sum * sum) / (layoutSize * layoutSize * minArea);

            return Math.Max( ratio1, ratio2 );
        }


        /// <summary>
        /// Places one run and consumes its share of the container; the list is cleared by AddRow or
        /// AddColumn.
        /// </summary>
        private static void AddItems( XamTreemap treemap, List<TreemapNodeInfo> items, ref Rect container, ref double remainingArea )
        {
            // exit if there are no items to layout 
            if( items.Count < 1 )
            {
                return;
            }
           
            // Calculate total area of all items
            double areaSum = 0;
            for( int i = 0; i < items.Count; i++ ) {
                areaSum += items[ i ].Area;
            }
            // We can't draw anything if the sum of the areas is 0
            if( areaSum <= 0 ) {
                return;
            }

            // if the container is wider than it is tall, fill columns
            if( container.Width > container.Height )
            {
                AddColumn( treemap, items, areaSum, ref container, ref remainingArea );
            }
            else
            {
                AddRow( treemap, items, areaSum, ref container, ref remainingArea );
            }
        }


        // arranges and adds a row to the node
        private static void AddRow( XamTreemap treemap, List<TreemapNodeInfo> row, double rowArea, ref Rect container, ref double remainingArea )
        {
            // Round the height of the row to the nearest pixel
            double rowHeight = Math.Round( rowArea / remainingArea * container.Height );
            double rowX = container.X;
            
            for( int j = 0; j < row.Count; ++j )
            {
                TreemapNodeInfo item = row[ j ];
                
                // If the child's left position is past the right side of the bounds
                // we don't have enough space to continue adding items.
                if( container.Right < rowX )
                {
                    continue;
                }
                // Round to the next lower pixel
                double rowWidth = Math.Floor( item.Area / rowArea * container.Width );
                
                Rect bounds = new Rect( rowX, container.Y, rowWidth, rowHeight );
                item.Bounds = bounds;
                item.DetermineDisplayMode();

                rowX += bounds.Width;
            }
            
            // set the leftover space on the row as its remaining width 
            DistributeRemainingWidth( row, container.Right - rowX );          

            container.Y += rowHeight;

            // Rounding the row height can overshoot the remaining height, so the height is clamped
            // at zero rather than going negative.
            if( container.Height < rowHeight )
            {
                container.Height = 0;
            }
            else
            {
                container.Height -= rowHeight;
            }
            
            // remainingArea must shrink along with the container so later rows get correct
            // fractions.
            remainingArea = remainingArea - rowArea;
            row.Clear();
        }

        // arranges and adds a column to the node 
        private static void AddColumn( XamTreemap treemap, List<TreemapNodeInfo> column, double columnArea, ref Rect container, ref double remainingArea )
        {
            // The column width is rounded to whole pixels, matching how AddRow rounds its height.
            double columnWitdth = Math.Round( columnArea / remainingArea * container.Width );
            double columnY = container.Y;

            for( int i = 0; i < column.Count; ++i )
            {
                TreemapNodeInfo item = column[ i ];
                
                // If the child's top position is past the bottom side of the bounds
                // we don't have enough space to continue adding items.
                if( container.Bottom < columnY )                    
                {
                    continue;
                }
                // Flooring keeps the column inside the container height; DistributeRemainingHeight
                // gives out the leftover pixels.
                double columnHeight = Math.Floor( item.Area / columnArea * container.Height );
                Rect bounds = new Rect( container.X, columnY, columnWitdth, columnHeight );
                item.Bounds = bounds;
                item.DetermineDisplayMode();
                    
                columnY += bounds.Height;
            }
            
            // set the leftover space on the column as its remaining height 
            DistributeRemainingHeight( column, container.Bottom - columnY );

            container.X += columnWitdth;

            // Rounding the column width can overshoot the remaining width, so the width is clamped
            // at zero.
            if (container.Width < columnWitdth)
            {
                container.Width = 0;
            }
            else
            {
                container.Width -= columnWitdth;
            }

            remainingArea = remainingArea - columnArea;
            column.Clear();

        }

        // don't display a child item if its area is too small compared to the total area
        private static void DetermineTooSamllItems( IList<TreemapNodeInfo> items, Rect container )
        {

            double sumArea = CalculateItemsArea( items, false );            
            // An item is hidden if its share of the total area would be under 9 square pixels. For
            // example, a 100x90 container gives minRatio 0.001, so an item holding 0.05% of the
            // total is TooSmall.
            double minRatio = 9 / (container.Width * container.Height);

            foreach( TreemapNodeInfo item in items )
            {
                if( item.Area / sumArea  < minRatio )
                {
                    item.DisplayMode = TreemapNodeDisplayMode.TooSmall;
                }
                else
                {
                    item.DisplayMode = TreemapNodeDisplayMode.UIElement;
                }
            }
        }
    }
}
