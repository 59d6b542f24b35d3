using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;


namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Strip layout: children keep their given order and fill full-length strips along
    /// LayoutOrientation, and each strip grows while its average aspect ratio does not get worse.
    /// </summary>
    internal class Stripped : LayoutBase
    {
        internal static void ArrangeTreemapNode( XamTreemap treemap, TreemapNodeInfo node )
        {
            int rootLevel = treemap.CalculateRootLevel();
            // A negative ShowingDepth disables the depth limit; children below the limit are
            // marked TooDeep.
            if ( treemap.ShowingDepth >= 0 && ( node.Level - rootLevel ) >= treemap.ShowingDepth )
            {
                foreach ( var item in node.Children )
                {
                    item.DisplayMode = TreemapNodeDisplayMode.TooDeep;
                }
                return;
            }
            var padding = node.Node != null ? node.Node.Padding : new Thickness( 4 );
            Rect containerBounds = new Rect( 0, 0, node.Bounds.Width, node.Bounds.Height );
            var direction = treemap.LayoutOrientation;
            
            double spaceForHorizPadding = padding.Left + padding.Right;
            double spaceForVertPadding = padding.Top + padding.Bottom;
            // Padding that fills either dimension leaves no room, so all children are marked
            // TooSmall.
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
            
            // determine the small size limit given the space
            DetermineTooSamllItems( node.Children, containerBounds );                        
            // calculate the sum of the remaing items' area
            double remainingArea = CalculateItemsArea(node.Children, true );

            // Pixels per unit of area, based on the padded container and only the items that are
            // still displayable.
            double sizeCoef = (containerBounds.Width * containerBounds.Height) / remainingArea;

            // Strip length: the width for horizontal strips and the height for vertical strips.
            var containerDirection = direction == Orientation.Horizontal ? containerBounds.Width : containerBounds.Height;
            
            // create a list to hold the strips that are currently being layed out.       
            List<TreemapNodeInfo> bestStrip = new List<TreemapNodeInfo>();

            List<TreemapNodeInfo> currentStrip = new List<TreemapNodeInfo>();
            

            // Unlike Squarified, children are not sorted, so strips follow the order of
            // node.Children.
            foreach ( TreemapNodeInfo nodeInfo in node.Children ) 
            {
                // skip too small items
                if ( nodeInfo.DisplayMode == TreemapNodeDisplayMode.TooSmall || double.IsNaN( nodeInfo.Area ) ) {
                    continue;
                }

                // add the child to the current strip and if the ratio worsened with the addition, 
                // lay out the other nodes already added and start laying out the other nodes 

                double ratio1 = CalculateAverageStripRatio( currentStrip, containerDirection, sizeCoef );

                currentStrip.Add( nodeInfo );

                double ratio2 = CalculateAverageStripRatio( currentStrip, containerDirection, sizeCoef );

                // Adding the child made the average ratio worse, so the pending bestStrip is
                // placed and the current strip, minus this child, becomes the new bestStrip, with
                // this child starting a new current strip. Equal ratios keep growing the strip.
                if ( ratio1 < ratio2 )
                {                    
                    // On the first break bestStrip is empty, so nothing is placed yet.
                    if ( bestStrip.Count > 0 )
                    { 
                        // add the best strip as a non-final strip
                        AddStrip( treemap, bestStrip, sizeCoef, ref containerBounds, direction, false );
                    }  

                    currentStrip.RemoveAt( currentStrip.Count - 1 );
                    bestStrip.AddRange( currentStrip );
                    currentStrip.Clear();
                    currentStrip.Add( nodeInfo );
                }

            }
                        
            // calculate final strip ratios
            double bestRatio = CalculateAverageStripRatio( bestStrip, containerDirection, sizeCoef );
            double currentRatio = CalculateAverageStripRatio( currentStrip, containerDirection, sizeCoef );

            List<TreemapNodeInfo> finalStrip = new List<TreemapNodeInfo>();
            finalStrip.AddRange( bestStrip );
            finalStrip.AddRange( currentStrip );
            double finalRatio = CalculateAverageStripRatio( finalStrip, containerDirection, sizeCoef );

            // add the final strip as a final one if it was not much worse then the average branch solution
            // or if it's the last strip and the container is too small
            if ( finalRatio < ( bestRatio + currentRatio ) / 2 || containerBounds.Height < 6 )
            {
                AddStrip( treemap, finalStrip, sizeCoef, ref containerBounds, direction, true );
            }
            else
            {
                AddStrip( treemap, bestStrip, sizeCoef, ref containerBounds, direction, false );
                AddStrip( treemap, currentStrip, sizeCoef, ref containerBounds, direction, true );
            }


        }


       

        /// <summary>
        /// lastStrip is passed through but the strip methods shown do not read it.
        /// </summary>
        private static void AddStrip( XamTreemap treemap, List<TreemapNodeInfo> strip, double sizeCoef, ref Rect container, Orientation direction, bool lastStrip ) 
        {
            if( strip.Count == 0 )
            {
                return;
            }

            if( direction == Orientation.Horizontal )
            {
                AddHorizontalStrip( treemap, strip, sizeCoef, ref container, lastStrip );
            }
            else
            {
                AddVerticalStrip( treemap, strip, sizeCoef, ref container, lastStrip );
            }  
        }

        private static void AddHorizontalStrip( XamTreemap treemap, List<TreemapNodeInfo> strip, double sizeCoef, ref Rect container, bool lastStrip )
        {
            double stripArea = CalculateStripArea( strip );

            // We can't draw anything if the sum of the areas is 0            
            if ( stripArea <= 0 )     
            {
                return;
            }

            double stripLength = container.Width;
            // Strip thickness is its pixel area divided by its length. For example, area 20 with
            // sizeCoef 50 and length 200 gives a thickness of 5.
            double stripWidth = stripArea * sizeCoef / stripLength;
            double containerX = container.X;
            
            for ( int i = 0; i < strip.Count; ++i )
            {
                TreemapNodeInfo item = strip[ i ];
                
                // Round to the next lower pixel                
                double itemWidth = Math.Floor( item.Area / stripArea * stripLength );
                
                Rect bounds = new Rect( containerX, container.Y, itemWidth, stripWidth );
                item.Bounds = bounds;
                item.DetermineDisplayMode();
                // A TooSmall item does not advance X, and its area is removed, so later items in
                // the strip are sized against a smaller total.
                if ( item.DisplayMode == TreemapNodeDisplayMode.TooSmall ) {
                    stripArea -= item.Area;
                    continue;
                }

                containerX += itemWidth;
            }
            
            // set the leftover space on the strip as its remaining width 
            DistributeRemainingWidth( strip, container.Right - containerX );

            // Subtract the area of the strip from the node bounds
            container.Y += stripWidth;

            // The thickness is fractional and may exceed the remaining height, so the height is
            // clamped at zero.
            if ( container.Height < stripWidth )
            {
                container.Height = 0;
            }
            else
            {
                container.Height -= stripWidth;
            }
                        
            strip.Clear();
        }


        private static void AddVerticalStrip( XamTreemap treemap, List<TreemapNodeInfo> strip, double sizeCoef, ref Rect container, bool lastStrip )
        {
            // Calculate the total area of the strip at this point                      
            double stripArea = CalculateStripArea( strip );

            // We can't draw anything if the sum of the areas is 0
            if ( stripArea <= 0 )     
            {
                return;
            }

            double stripLength = container.Height;
            double stripWidth = stripArea * sizeCoef / stripLength;
            double containerY = container.Y;

            for ( int i = 0; i < strip.Count; ++i )
            {
                TreemapNodeInfo item = strip[ i ];

                // The height is floored to whole pixels; the leftover height goes to
                // DistributeRemainingHeight below.
                double itemHeight = Math.Floor( item.Area / stripArea * stripLength );

                Rect bounds = new Rect( container.X, containerY, stripWidth, itemHeight );
                item.Bounds = bounds;
                item.DetermineDisplayMode();
                
                // A TooSmall item does not advance Y, and later items are sized against the
                // reduced strip area.
                if ( item.DisplayMode == TreemapNodeDisplayMode.TooSmall ) {
                    stripArea -= item.Area;
                    continue;
                }

                containerY += itemHeight;
            }
            
            // set the leftover space on the strip as its remaining height 
            DistributeRemainingHeight( strip, container.Bottom - containerY );

            // Subtract the area of the strip from the node bounds
            container.X += stripWidth;
            // The width is clamped at zero when the strip is thicker than the width that remains.
            if( container.Width < stripWidth )
            {
                container.Width = 0;
            }
            else
            {
                container.Width -= stripWidth;
            }

            strip.Clear();
        }


        // get an average ratio of the provided strip 
        private static double CalculateAverageStripRatio( List<TreemapNodeInfo> strip, double stripLength, double sizeCohef ) 
        {
            if( strip.Count == 0 ) 
            {
                return double.MaxValue;
            }

            double stripArea = CalculateStripArea( strip );

            double stripWidth = stripArea * sizeCohef / stripLength;
            double ratioSum = 0;

            double itemHeight;
            foreach( TreemapNodeInfo item in strip )
            {
                itemHeight = (item.Area / stripArea * stripLength);
                ratioSum += Math.Max( itemHeight / stripWidth , stripWidth / itemHeight );
            }

            // To find the average, divide the total by number of items
            ratioSum = ratioSum / strip.Count;

            return ratioSum;
        }

        private static double CalculateStripArea( List<TreemapNodeInfo> strip ) 
        {
            double stripArea = 0;
            foreach( var item in strip )
            {
                stripArea += item.Area;
            }

            return stripArea;
        }
        
        // don't display a child item if its area is too small compared to the total area
        private static void DetermineTooSamllItems( IList<TreemapNodeInfo> items, Rect container )
        {
            double sumArea = CalculateItemsArea( items, false );
            // The same 9-square-pixel floor as in Squarified: items whose area share is below 9
            // pixels of the padded container are hidden.
            double minRatio = 9 / ( container.Width * container.Height );

            foreach ( TreemapNodeInfo item in items ) 
            {
                if ( item.Area / sumArea < minRatio ) 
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
