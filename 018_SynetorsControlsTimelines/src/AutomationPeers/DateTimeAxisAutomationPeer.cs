namespace Synetors.Controls.Timelines.AutomationPeers
{
    using System.Windows.Automation.Provider;
    using System;
    using System.Windows.Automation.Peers;

    /// <summary>
    /// Exposes a <see cref="Synetors.Controls.Timelines.DateTimeAxis"/> type for purposes of the <see cref="System.Windows.Automation.Peers.AutomationPeer"/> infrastructure.
    /// </summary>
    public class DateTimeAxisAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeAxisAutomationPeer"/> class.
        /// </summary>
        /// <param name="axis">The <see cref="Synetors.Controls.Timelines.DateTimeAxis"/> object that is associated with this <see cref="DateTimeAxisAutomationPeer"/>.</param>
        public DateTimeAxisAutomationPeer(DateTimeAxis axis)
            : base(axis)
        {
            this.Axis = axis;
        }

        /// <summary>
        /// Gets or sets the <see cref="Synetors.Controls.Timelines.DateTimeAxis"/> object that is associated with this <see cref="DateTimeAxisAutomationPeer"/>.
        /// </summary>
        public DateTimeAxis Axis { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the value changes
        /// are permitted on the related <see cref="DateTimeAxis"/>.
        /// </summary>
        public bool IsReadOnly
        {
            // Always false, so UI Automation clients may call SetValue at any time and never see
            // the axis as read-only.
            get { return false; }
        }

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        public string Value
        {
            // SelectedTime is formatted with the current culture. A client that reads this string
            // and passes it back to SetValue depends on DateTime.Parse accepting that same
            // culture's format.
            get { return this.Axis.SelectedTime.ToString(); }
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public void SetValue(string value)
        {
            // DateTime.Parse uses the current culture. It throws FormatException for text it
            // cannot read and ArgumentNullException for null, and both reach the calling client.
            this.Axis.SelectedTime = DateTime.Parse(value);
        }

        /// <summary>
        /// Returns the element type represented by all implementations of peers.
        /// </summary>
        /// <returns>The element type represented by all implementations of peers.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom gives clients no built-in role, so they identify the axis by the class name
            // and the Value pattern below.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the string that describes the control.
        /// </summary>
        /// <returns>Returns the string that describes the control.</returns>
        protected override string GetClassNameCore()
        {
            // Reports the runtime type, so a subclass of the axis shows its own type name.
            return this.Axis.GetType().Name;
        }

        /// <summary>
        /// Gets the text label that is used to identify the element object.
        /// </summary>
        /// <returns>The text label for the element.</returns>
        protected override string GetNameCore()
        {
            // A null or empty Name falls back to the type name, so the peer never reports an empty
            // name.
            if (string.IsNullOrEmpty(this.Axis.Name))
            {
                return this.Axis.GetType().Name;
            }
            else
            {
                return this.Axis.Name;
            }
        }
        /// <summary>
        /// Gets the control pattern for the specified pattern interface.
        /// </summary>
        /// <param name="patternInterface">The pattern interface.</param>
        /// <returns></returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only the Value pattern is answered by this peer. Every other pattern request goes to
            // the base peer.
            if (patternInterface == PatternInterface.Value)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
    }
}
