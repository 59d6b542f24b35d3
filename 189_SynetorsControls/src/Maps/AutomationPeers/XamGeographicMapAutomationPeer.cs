using System.Windows;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps.AutomationPeers
{
    /// <summary>
    /// Represents an automation peer API that enables UI automation for
    /// <see cref="XamGeographicMap"/> control.
    /// </summary>
    public class XamGeographicMapAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="XamGeographicMapAutomationPeer"/> class.
        /// </summary>
        /// <param name="chart">The <see cref="XamGeographicMap"/> that is associated with
        /// this <see cref="XamGeographicMapAutomationPeer"/>.</param>
        public XamGeographicMapAutomationPeer(XamGeographicMap chart)
            : base(chart as FrameworkElement)
        {
            this.Map = chart;
        }

        #endregion //Constructor

        #region Properties

        private XamGeographicMap Map { get; set; }

        #endregion // Properties

        #region Methods

        #region Overridden Methods

        /// <summary>
        /// Gets the System.Windows.Automation.Peers.AutomationControlType
        /// for this peer instance.
        /// </summary>
        /// <returns>The System.Windows.Automation.Peers.AutomationControlType
        /// for this peer instance.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // The map has no standard control type, so it is reported as Custom.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the class or type name of the associated <see cref="XamGeographicMap"/>.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return  Map.GetType().Name;
        }

        /// <summary>
        /// Gets the name of the associated <see cref="XamGeographicMap"/>.
        /// </summary>
        protected override string GetNameCore()
        {
            // Falls back to the type name when Name is null or empty, so accessibility tools
            // always get a non-empty name.
            if (string.IsNullOrEmpty(Map.Name))
                return Map.GetType().Name;
            return  Map.Name;
        }

        #endregion //Overridden

        #region Public

        public override object GetPattern(PatternInterface patternInterface)
        {
            return base.GetPattern(patternInterface);
        }

        #endregion //Public
        #endregion //Methods
    }
}
