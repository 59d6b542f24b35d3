/*
 * Exposes a MapColorSwatchPane to UI Automation as a custom control that offers the Dock and
 * Transform patterns. Dock requests are translated to and from the pane's XamDock edge. Move and
 * Resize rewrite the pane's Margin, Width and Height. The peer holds only a typed reference to the
 * pane, taken in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps.AutomationPeers
{
    public class MapColorSwatchPaneAutomationPeer : FrameworkElementAutomationPeer, IDockProvider, ITransformProvider
    {
        public MapColorSwatchPaneAutomationPeer(MapColorSwatchPane pane) :
            base(pane)
        {
            Pane = pane;
        }

        private MapColorSwatchPane Pane { get; set; }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return Pane.GetType().Name;
        }

        /// <summary>
        /// An unnamed pane falls back to its runtime type name, so the automation name is not
        /// empty.
        /// </summary>
        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty(Pane.Name))
                return Pane.GetType().Name;

            return Pane.Name;
        }

        /// <summary>
        /// Returning the peer itself is how clients reach the IDockProvider and ITransformProvider
        /// members below; other patterns go to the base peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Dock ||
                patternInterface == PatternInterface.Transform)
                return this;

            return base.GetPattern(patternInterface);
        }

        #region IDockProvider Members

        public DockPosition DockPosition
        {
            get
            {
                // A plain edge and its overlay variant report the same side; Center reports Fill,
                // and any other edge reports None.
                switch (XamDock.GetEdge(Pane))
                {
                    case DockEdge.Left:
                    case DockEdge.LeftOverlay:
                        return DockPosition.Left;
                    case DockEdge.Bottom:
                    case DockEdge.BottomOverlay:
                        return DockPosition.Bottom;
                    case DockEdge.Right:
                    case DockEdge.RightOverlay:
                        return DockPosition.Right;
                    case DockEdge.Top:
                    case DockEdge.TopOverlay:
                        return DockPosition.Top;
                    case DockEdge.Center:
                        return DockPosition.Fill;
                    default:
                        return DockPosition.None;
                }
            }
        }

        /// <summary>
        /// Each side maps to its overlay edge, never the plain one; Fill and None both map to
        /// Center, so setting None reads back as Fill.
        /// </summary>
        public void SetDockPosition(DockPosition dockPosition)
        {
            switch (dockPosition)
            {
                case DockPosition.Top:
                    XamDock.SetEdge(Pane, DockEdge.TopOverlay);
                    break;
                case DockPosition.Left:
                    XamDock.SetEdge(Pane, DockEdge.LeftOverlay);
                    break;
                case DockPosition.Bottom:
                    XamDock.SetEdge(Pane, DockEdge.BottomOverlay);
                    break;
                case DockPosition.Right:
                    XamDock.SetEdge(Pane, DockEdge.RightOverlay);
                    break;
                case DockPosition.Fill:
                    XamDock.SetEdge(Pane, DockEdge.Center);
                    break;
                case DockPosition.None:
                    XamDock.SetEdge(Pane, DockEdge.Center);
                    break;
            }
        }

        #endregion

        #region ITransformProvider Members

        public bool CanMove
        {
            get { return true; }
        }

        public bool CanResize
        {
            get { return true; }
        }

        public bool CanRotate
        {
            get { return false; }
        }

        /// <summary>
        /// Adds the offset to one margin per axis; if the pane plus its margins would exceed the
        /// parent XamDock's actual size, the offset is taken from the opposite margin. The pane
        /// must sit directly in a XamDock.
        /// </summary>
        public void Move(double x, double y)
        {
            Thickness margin = new Thickness();
            XamDock dock = Pane.Parent as XamDock;

            margin = Pane.Margin;
            // Example: Left 10, Right 20, width 100, dock width 200 and x = 80 give Left 90; 90 +
            // 20 + 100 = 210 exceeds 200, so Right becomes -60.
            if (x > 0)
            {
                margin.Left += x;
                if (margin.Left + margin.Right + Pane.ActualWidth > dock.ActualWidth)
                    margin.Right -= x;
            }
            else
            {
                // For zero or negative x, Right grows by the magnitude of x, and on overflow Left
                // shrinks by the same amount.
                margin.Right -= x;
                if (margin.Left + margin.Right + Pane.ActualWidth > dock.ActualWidth)
                    margin.Left += x;
            }
            // The vertical axis mirrors this: positive y is added to Bottom and Top is trimmed on
            // overflow; otherwise Top grows and Bottom is trimmed.
            if (y > 0)
            {
                margin.Bottom += y;
                if (margin.Bottom + margin.Top + Pane.ActualHeight > dock.ActualHeight)
                    margin.Top -= y;
            }
            else
            {
                margin.Top -= y;
                if (margin.Bottom + margin.Top + Pane.ActualHeight > dock.ActualHeight)
                    margin.Bottom += y;
            }
            Pane.Margin = margin;
        }

        /// <summary>
        /// Writes the requested size straight to Width and Height, with no check against the dock.
        /// </summary>
        public void Resize(double width, double height)
        {
            Pane.Width = width;
            Pane.Height = height;
        }

        /// <summary>
        /// Does nothing; CanRotate reports false.
        /// </summary>
        public void Rotate(double degrees)
        {

        }

        #endregion
    }
}
