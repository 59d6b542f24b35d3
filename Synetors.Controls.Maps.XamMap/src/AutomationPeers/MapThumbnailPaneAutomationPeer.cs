/*
 * Gives UI Automation clients a peer for a map thumbnail pane that reports a Custom control type,
 * is named after the pane's Name or runtime type name, and serves as its own provider for the dock
 * and transform patterns. Dock reads and writes translate between automation DockPosition values
 * and the XamDock edge attached to the pane. Move shifts the pane by rewriting its Margin against
 * the parent dock's actual size, and Resize sets the pane's Width and Height directly. The pane
 * passed to the constructor is the element every member reads and changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps.AutomationPeers
{
    /// <summary>
    /// Exposes the thumbnail pane to UI Automation as dockable and movable; Move expects the parent
    /// to be a XamDock.
    /// </summary>
    public class MapThumbnailPaneAutomationPeer : FrameworkElementAutomationPeer, IDockProvider, ITransformProvider
    {
        public MapThumbnailPaneAutomationPeer(MapThumbnailPane pane) :
            base(pane)
        {
            // Kept so that every pattern member acts on the same element that was handed to the
            // base peer.
            Pane = pane;
        }

        private MapThumbnailPane Pane { get; set; }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            // The runtime type name is used, so a subclass of MapThumbnailPane reports its own
            // class name.
            return Pane.GetType().Name;
        }

        protected override string GetNameCore()
        {
            // A null or an empty Name both fall back to the type name, so clients always receive a
            // non-empty name.
            if (string.IsNullOrEmpty(Pane.Name))
                return Pane.GetType().Name;

            return Pane.Name;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning this makes the peer itself the provider for both patterns, and any other
            // pattern request goes to the base peer.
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
                // Overlay and plain edges map to the same side, so the edge kind is lost when
                // reading.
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
                    // Any edge value outside the listed cases reads as None.
                    default:
                        return DockPosition.None;
                }
            }
        }

        /// <summary>
        /// Sides are always applied as overlay edges; Fill and None both become Center.
        /// </summary>
        public void SetDockPosition(DockPosition dockPosition)
        {
            // A value outside the six listed cases leaves the current edge unchanged.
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

        /// <summary>
        /// Move and Resize are advertised as usable, while CanRotate reports false.
        /// </summary>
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
        /// Each axis moves one margin by the delta and adjusts the opposite margin only on
        /// overflow. For example, dock 200, pane 100, margins 50/50, x = 10 gives 60/40.
        /// </summary>
        public void Move(double x, double y)
        {
            Thickness margin = new Thickness();
            XamDock dock = Pane.Parent as XamDock;

            margin = Pane.Margin;
            // An x of zero takes the else branch and leaves both margins unchanged.
            if (x > 0)
            {
                margin.Left += x;
                if (margin.Left + margin.Right + Pane.ActualWidth > dock.ActualWidth)
                    margin.Right -= x;
            }
            else
            {
                // A negative x grows the right margin by its size. For example, with dock 200,
                // pane 100, margins 50/50 and x = -10, Right becomes 60, the sum of 210 overflows,
                // and Left drops to 40.
                margin.Right -= x;
                if (margin.Left + margin.Right + Pane.ActualWidth > dock.ActualWidth)
                    margin.Left += x;
            }
            // The vertical axis follows the same rule, with Top in the role of Left and Bottom in
            // the role of Right.
            if (y > 0)
            {
                margin.Top += y;
                if (margin.Bottom + margin.Top + Pane.ActualHeight > dock.ActualHeight)
                    margin.Bottom -= y;
            }
            else
            {
                margin.Bottom -= y;
                if (margin.Bottom + margin.Top + Pane.ActualHeight > dock.ActualHeight)
                    margin.Top += y;
            }
            // Thickness is a value type, so the edited copy has to be written back, and both axes
            // are applied in one assignment.
            Pane.Margin = margin;
        }

        /// <summary>
        /// Explicit sizes replace layout sizing with no bound to the dock.
        /// </summary>
        public void Resize(double width, double height)
        {
            Pane.Width = width;
            Pane.Height = height;
        }

        public void Rotate(double degrees)
        {

        }

        #endregion
    }
}
