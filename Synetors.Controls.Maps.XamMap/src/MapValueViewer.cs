/*
 * Shows a content control for a map element, placed at a chosen side of an origin point, so a
 * smart placer can query its bounds for a position and then move it there. Sizes are converted
 * from screen pixels into layer units using the layer's viewport scale, so the label keeps a
 * constant on-screen size as the map zooms.
 */
using System.Windows;
using System.Windows.Controls;

using Synetors;

namespace Synetors.Controls.Maps
{
    internal class MapValueViewer : ContentControl, ISmartPlaceable
    {
        MapElement element;
        
        internal MapValueViewer(MapElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Only Center is offered, so a placer can choose only the centred position.
        /// </summary>
        static private SmartPosition[] smartPositions = new SmartPosition[] { SmartPosition.Center };

        public virtual SmartPosition[] GetSmartPositions()
        {
            return MapValueViewer.smartPositions;
        }

        public Point Origin
        {
            get;
            set;
        }

        /// <summary>
        /// Needs Content to be a measured FrameworkElement. Example: DesiredSize 40x20 at
        /// ViewportScale 2 gives w 20 and h 10; Center offsets by (-10,-5), so origin (100,50)
        /// yields a rect at (90,45) sized 20x10.
        /// </summary>
        public Rect GetSmartBounds(SmartPosition position)
        {
            FrameworkElement content = this.Content as FrameworkElement;
            double s = 1.0 / this.element.Layer.ViewportScale;
            double w = content.DesiredSize.Width * s;
            double h = content.DesiredSize.Height * s;
            Point p = this.GetOffset(position, w, h);

            return new Rect(this.Origin.X + p.X, this.Origin.Y + p.Y, w, h);
        }

        SmartPosition smartPosition;

        public SmartPosition SmartPosition
        {
            get
            {
                return this.smartPosition;
            }
            // Setting the position moves the control on its Canvas using the same size and offset
            // steps as GetSmartBounds, so the bounds a placer checks match where the control is
            // drawn.
            set
            {
                this.smartPosition = value;
                FrameworkElement content = this.Content as FrameworkElement;

                double s = 1.0 / this.element.Layer.ViewportScale;
                double w = content.DesiredSize.Width * s;
                double h = content.DesiredSize.Height * s;

                Point p = this.GetOffset(this.smartPosition, w, h);

                Canvas.SetLeft(this, this.Origin.X + p.X);
                Canvas.SetTop(this, this.Origin.Y + p.Y);
            }
        }

        /// <summary>
        /// Returns the top-left corner relative to Origin, so Top centres the box horizontally
        /// above the origin. Any position not listed, including BottomRight, puts the box's
        /// top-left at the origin.
        /// </summary>
        private Point GetOffset(SmartPosition position, double w, double h)
        {
            switch (position)
            {
                case SmartPosition.TopLeft: return new Point(-1 * w, -1 * h);
                case SmartPosition.Top: return new Point(-0.5 * w, -1 * h);
                case SmartPosition.TopRight: return new Point(0 * w, -1 * h);
                case SmartPosition.Left: return new Point(-1 * w, -0.5 * h);
                case SmartPosition.Center: return new Point(-0.5 * w, -0.5 * h);
                case SmartPosition.Right: return new Point(0 * w, -0.5 * h);
                case SmartPosition.BottomLeft: return new Point(-1 * w, 0 * h);
                case SmartPosition.Bottom: return new Point(-0.5 * w, 0 * h);
                default: return new Point(0 * w, 0 * h);
            }
        }

        /// <summary>
        /// Explicit implementation that maps the placer's fade onto the control's own Opacity.
        /// </summary>
        double ISmartPlaceable.Opacity 
        { 
            get
            {
                return this.Opacity;
            }
            set
            {
                this.Opacity = value;
            }
        }
    }
}
