namespace Synetors.Controls.Timelines.AutomationPeers
{
    using Synetors.Controls.Timelines;
    using System.Windows.Automation.Provider;
    using System.Windows.Automation.Peers;

    /// <summary>
    /// Exposes a <see cref="Synetors.Controls.Timelines.NumericTimeAxis"/> type for purposes of the <see cref="System.Windows.Automation.Peers.AutomationPeer"/> infrastructure
    /// </summary>
    public class NumericTimeAxisAutomationPeer : FrameworkElementAutomationPeer, IRangeValueProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericTimeAxisAutomationPeer"/> class.
        /// </summary>
        /// <param name="axis">The <see cref="Synetors.Controls.Timelines.NumericTimeAxis"/> object that is associated with this <see cref="NumericTimeAxisAutomationPeer"/>.</param>
        public NumericTimeAxisAutomationPeer(NumericTimeAxis axis)
            : base(axis)
        {
            this.Axis = axis;
        }

        /// <summary>
        /// Gets or sets the <see cref="Synetors.Controls.Timelines.NumericTimeAxis"/> object that is associated with this <see cref="NumericTimeAxisAutomationPeer"/>.
        /// </summary>
        public NumericTimeAxis Axis { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the value changes
        /// are permitted on the related <see cref="NumericTimeAxis"/>.
        /// </summary>
        public bool IsReadOnly
        {
            // Always false, so clients may call SetValue at any time.
            get { return false; }
        }

        /// <summary>
        /// Gets the value that is added to or subtracted from the value of the automated element when a significant <see cref="IRangeValueProvider.Value"/> is incremented or decremented.
        /// </summary>
        public double LargeChange
        {
            // Both step sizes are zero, so a client that steps by LargeChange or SmallChange does
            // not move the value. The value changes only through SetValue with an explicit number.
            get { return 0; }
        }

        /// <summary>
        /// Gets the minimum value of the related <see cref="NumericTimeAxis"/>.
        /// </summary>
        public double Minimum
        {
            // The reported range is the axis's ActualMinimum and ActualMaximum, read fresh on
            // every call.
            get { return this.Axis.ActualMinimum; }
        }

        /// <summary>
        /// Gets the maximum value of the related <see cref="NumericTimeAxis"/>.
        /// </summary>
        public double Maximum
        {
            get { return this.Axis.ActualMaximum; }
        }

        /// <summary>
        /// Gets the value that is added to or subtracted from the value of the automated element when the automated element's <see cref="IRangeValueProvider.Value"/> is incremented or decremented.
        /// </summary>
        public double SmallChange
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets the value of the related <see cref="NumericTimeAxis"/>.
        /// </summary>
        public double Value
        {
            // The value is SelectedTime as a plain number, in the same units as Minimum and
            // Maximum.
            get { return this.Axis.SelectedTime; }
        }

        /// <summary>
        /// Sets the value of the related <see cref="NumericTimeAxis"/>.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public void SetValue(double value)
        {
            // The value goes to the axis unchanged. Nothing here clamps it to Minimum and Maximum,
            // so any limiting is left to the SelectedTime setter.
            this.Axis.SelectedTime = value;
        }

        /// <summary>
        /// Returns the element type represented by all implementations of peers.
        /// </summary>
        /// <returns>The element type represented by all implementations of peers.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            // Custom gives clients no built-in role, so they identify the axis by the class name
            // and the RangeValue pattern.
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
        /// Only RangeValue is answered by this peer. Every other pattern request goes to the base
        /// peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.RangeValue)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }
    }
}
