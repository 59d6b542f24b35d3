/*
 * Places event controls horizontally along a timeline axis, each at the position of its entry's
 * time value. Measure gives every child unlimited space so its desired width is known, and Arrange
 * then puts point events centred on their time and span events from start to end, clamped near the
 * visible area. AxisPane must be set before arranging, because ArrangeOverride reads its Axis. The
 * panel clips itself to its own bounds on each resize, so controls that reach past the edges are
 * not drawn outside it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// Defines an area that can host EventControls in an AxisPane. 
    /// </summary>
    [DesignTimeVisible(false)]
    public class AxisEventsPanel : Panel
    {
        #region Members

        private AxisPane _axisPane;

        /// <summary>
        /// Pixels a span may reach past either edge before it is clamped.
        /// </summary>
        private const int AdditionalWidth = 20;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AxisEventsPanel"/> class.
        /// </summary>
        public AxisEventsPanel()
        {
            this.SizeChanged += new SizeChangedEventHandler(axisEventsPanel_SizeChanged);
        }

        #endregion

        #region Eventhandlers

        private void axisEventsPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RectangleGeometry rec = new RectangleGeometry();
            rec.Rect = new Rect(0, 0, ActualWidth, ActualHeight);
            // The clip rectangle is rebuilt on every resize so it always matches the current
            // ActualWidth and ActualHeight.
            Clip = rec;
        }

        #endregion

        #region Internal Properties

        internal AxisPane AxisPane
        {
            get
            {
                return _axisPane;
            }
            set
            {
                _axisPane = value;
            }
        }
        
        #endregion
 
        #region Internal Methods

        /// <summary>
        /// Replaces all children with the given controls, in list order. A control still held by
        /// another Panel is removed from it first, because WPF allows an element only one visual
        /// parent and Add would throw.
        /// </summary>
        internal void SwitchElements(List<EventControl> newControls)
        {
            this.Children.Clear();
            foreach (EventControl existing in newControls)
            {
                if (existing.Parent != null && existing.Parent is Panel)
                {
                    ((Panel)existing.Parent).Children.Remove(existing);
                }
                this.Children.Add(existing);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns the measured size of this panel
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            base.MeasureOverride(availableSize);

            // WPF rejects an infinite desired size, so an unbounded dimension reports 0 instead.
            if (Double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = 0;
            }

            if (Double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = 0;
            }

            Size constraint = new Size(Double.MaxValue, Double.MaxValue);

            foreach (UIElement child in this.Children)
            {
                child.Measure(constraint);
            }

            return availableSize;
        }

        /// <summary>
        /// This is where the arranging takes place
        /// </summary>
        /// <param name="finalSize">the size the panel is to be in</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = 0;
            double y = 0;
            double width = 0;
            double height = 0;

            RangeAxis axis = this.AxisPane.Axis;

            // Until the axis is attached and valid, children keep their previous arrangement.
            if (axis == null || axis.Timeline == null || axis.IsValid == false)
            {
                return finalSize;
            }

            foreach (EventControl eventControl in this.Children)
            {
                width = eventControl.DesiredSize.Width;
                height = finalSize.Height;
                x = axis.GetWindowBasedPosition(eventControl.EventEntry.TimeValue);

                EventPoint point = eventControl as EventPoint;

                if (point != null)
                {
                    // Centres the point on its time.
                    x -= width / 2;
                }

                EventSpan span = eventControl as EventSpan;

                if (span != null)
                {
                    double dxEnd = axis.GetWindowBasedPosition(eventControl.EventEntry.EndTimeValue);

                    // Example: with finalSize.Width 500, start -80 and end 600, x becomes -20 and
                    // width 620. Width is then capped at 500+20+20=540, so the span ends at 520,
                    // 20 past the right edge. MinWidth is applied last as a floor.
                    x = Math.Max(x, -AxisEventsPanel.AdditionalWidth);
                    width = dxEnd - x;
                    width = Math.Min(width, finalSize.Width - x + AxisEventsPanel.AdditionalWidth);
                    width = Math.Max(eventControl.MinWidth, width);
                }
                eventControl.Arrange(new Rect(x, y, width, height));
            }
            return finalSize;
        }

        #endregion
    }
}
