/*
 * Reports the treemap's layout to UI Automation through the MultipleView pattern, where each view
 * ID packs a layout type with a vertical flag. GetSupportedViews, GetViewName and SetCurrentView
 * decode these IDs against the treemap's LayoutType and LayoutOrientation. SetCurrentView writes
 * both properties back to the treemap. When the treemap raises LayoutTypeChanged, the peer works
 * out the new ID and raises a CurrentView property change. The old value in that change is the ID
 * cached in _lastView.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.AutomationPeers;

namespace Synetors.Controls.Charts.AutomationPeers
{ 
    public class XamTreemapAutomationPeer : FrameworkElementAutomationPeer, IMultipleViewProvider
    {
        public XamTreemapAutomationPeer(XamTreemap treemap)
            : base(treemap)
        {
            Treemap = treemap;
            // The subscription is made before _lastView is seeded, so the first layout change can
            // report a real previous view.
            Treemap.LayoutTypeChanged += new System.EventHandler<LayoutTypeChangedEventArgs>(Treemap_LayoutTypeChanged);
            this._lastView = this.CurrentView;
        }

        private XamTreemap _treemap;
        private int _lastView;
        public XamTreemap Treemap
        {
            get
            {
                return this._treemap;
            }
            set
            {
                this._treemap = value;
            }
        }

        /// <summary>
        /// The low two bits of a view ID hold the LayoutType value and bit 4 marks vertical
        /// orientation. For example, 6 splits into layout type 2 (6 &amp; 3) plus the vertical flag
        /// (6 &amp; 4).
        /// </summary>
        private static readonly int TypeMask = 3;
        private static readonly int Vertical = 4;
        private static readonly int[] supportedViews = new int[] { 0, 1, 2, Vertical, Vertical | 2 };
        /// <summary>
        /// Squarified ignores orientation, so its ID never carries the vertical flag. Any other
        /// layout gains the flag only when the orientation is vertical.
        /// </summary>
        public int CurrentView
        {
            get
            {
                if ( this.Treemap.LayoutType == LayoutType.Squarified || this.Treemap.LayoutOrientation == Orientation.Horizontal )
                {
                    return ( int )this.Treemap.LayoutType;
                }
                else
                {
                    return Vertical | ( int )this.Treemap.LayoutType;
                }
            }
        }

        public int[] GetSupportedViews()
        {
            return supportedViews;
        }

        public string GetViewName(int viewId)
        {
            // An ID outside supportedViews yields an empty name instead of throwing.
            if ( this.IsValidId(viewId) == false )
            {
                return string.Empty;
            }

            // Masking drops the orientation bit, so 2 and 6 decode to the same layout type and
            // differ only in the prefix added below.
            LayoutType layoutType = ( LayoutType )( viewId & TypeMask );
            if ( layoutType == LayoutType.Squarified )
            {
                return layoutType.ToString();
            }
            else if ( ( viewId & Vertical ) != 0 )
            {
                return "Vertical " + layoutType.ToString();
            }
            else
            {
                return "Horizontal " + layoutType.ToString();
            }
        }

        public void SetCurrentView(int viewId)
        {
            if ( this.IsValidId(viewId) == false )
            {
                return;
            }

            // An invalid ID returns above, so neither property changes. A valid one always sets
            // both, with orientation taken from bit 4.
            this.Treemap.LayoutType = ( LayoutType )( viewId & TypeMask );
            if ( ( viewId & Vertical ) != 0 )
            {
                this.Treemap.LayoutOrientation = Orientation.Vertical;
            }
            else
            {
                this.Treemap.LayoutOrientation = Orientation.Horizontal;
            }
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return Treemap.GetType().Name;
        }

        protected override string GetNameCore()
        {
            if ( string.IsNullOrEmpty(this.Treemap.Name) )
            {
                return this.Treemap.GetType().Name;
            }

            return Treemap.Name;
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            if ( patternInterface == PatternInterface.MultipleView )
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        private void Treemap_LayoutTypeChanged(object sender, LayoutTypeChangedEventArgs e)
        {   
            this.RaiseLayoutTypeChangedEvent(e.NewLayoutType);
        }

        private void RaiseLayoutTypeChangedEvent(LayoutType newLayoutType)
        {
            // This uses the same encoding as CurrentView, but the layout type comes from the event
            // and the orientation is read from the treemap as it is now.
            int newView = ( newLayoutType == LayoutType.Squarified || this.Treemap.LayoutOrientation == Orientation.Horizontal ) ? ( int )newLayoutType : Vertical | ( int )newLayoutType;
            int oldView = this._lastView;
            // _lastView is updated even when no listener exists, so a later event still reports
            // the correct old view.
            this._lastView = newView;
            if ( AutomationPeer.ListenerExists(AutomationEvents.PropertyChanged) )
            {
                // The old and new values are both packed view IDs, matching what CurrentView and
                // GetSupportedViews return.
                this.RaisePropertyChangedEvent(MultipleViewPatternIdentifiers.CurrentViewProperty, oldView, newView);
            }
        }

        private bool IsValidId(int viewId)
        {
            // This is a linear scan of the five supported IDs. Any other integer, including
            // negative ones, is rejected.
            for ( int index = 0; index < supportedViews.GetLength(0); index++ )
            {
                if ( viewId == supportedViews[index] )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
