namespace Synetors.Controls.Timelines.AutomationPeers
{
    using Synetors.Controls.Timelines;
    using System.Windows.Automation.Peers;

    /// <summary>
    /// Exposes <see cref="Synetors.Controls.Timelines.XamTimeline"/> types for purposes of the <see cref="System.Windows.Automation.Peers.AutomationPeer"/> infrastructure.
    /// </summary>
    public class XamTimelineAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XamTimelineAutomationPeer"/> class.
        /// </summary>
        /// <param name="timeline">The <see cref="Synetors.Controls.Timelines.XamTimeline"/> component that is associated with this <see cref="XamTimelineAutomationPeer"/> instance.</param>
        public XamTimelineAutomationPeer(XamTimeline timeline)
            : base(timeline)
        {
            // The timeline is kept in a settable property. GetClassNameCore and GetNameCore read
            // it on each call, so replacing it changes what clients see.
            this.Timeline = timeline;
        }

        /// <summary>
        /// Gets or sets the <see cref="Synetors.Controls.Timelines.XamTimeline"/> component that is associated with this automation peer.
        /// </summary>
        public XamTimeline Timeline { get; set; }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type for the related <see cref="Synetors.Controls.Timelines.XamTimeline" />.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom gives clients no built-in role, so they identify the timeline by the class
            // name and name.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>
        ///         A string that contains the control type for the related <see cref="Synetors.Controls.Timelines.XamTimeline" /> item.</returns>
        protected override string GetClassNameCore()
        {
            // Reports the runtime type, so a subclass of the timeline shows its own type name.
            return this.Timeline.GetType().Name;
        }

        /// <summary>
        /// Gets the text label of the related <see cref="Synetors.Controls.Timelines.XamTimeline" />.
        /// </summary>
        /// <returns>
        /// A string that describes the related <see cref="Synetors.Controls.Timelines.XamTimeline" />'s content.</returns>
        protected override string GetNameCore()
        {
            // A null or empty Name falls back to the type name, so the timeline peer never reports
            // an empty name.
            if (string.IsNullOrEmpty(this.Timeline.Name))
            {
                return this.Timeline.GetType().Name;
            }
            else
            {
                return this.Timeline.Name;
            }
        }

        /// <summary>
        /// Gets the control pattern for the specified pattern interface for the peer of the related <see cref="Synetors.Controls.Timelines.XamTimeline" />.
        /// </summary>
        /// <param name="patternInterface">The abstract base for the pattern interface to match.</param>
        /// <returns>
        /// Returns the current automation peer object for this <see cref="Synetors.Controls.Timelines.XamTimeline" />.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // The timeline peer implements no pattern itself. Every request is answered by
            // FrameworkElementAutomationPeer.
            return base.GetPattern(patternInterface);
        }
    }
}
