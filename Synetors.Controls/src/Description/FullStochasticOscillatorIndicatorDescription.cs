using System;
using System.Runtime.CompilerServices;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    /// <summary>
    /// Used for initialization, this class is suitable for describing how to create objects array with state using JSON notation.
    /// </summary>
    [DontObfuscateAttribute()]
    [DontHide()]
    public class FullStochasticOscillatorIndicatorDescription : Synetors.Controls.Description.StrategyBasedIndicatorDescription
    {
        #region Members
        /// <summary>
        /// All three periods default to 0 and are not validated here; any Int32, including zero or
        /// negative, is accepted and marked dirty.
        /// </summary>
        private Int32 _period;
        private Int32 _smoothingPeriod;
        private Int32 _triggerPeriod;
        #endregion //Members

        /// <summary>
        /// The constructor that facilitates proper description reading
        /// </summary>
        public FullStochasticOscillatorIndicatorDescription()
        { }
        /// <summary>
        /// A reference that identifies this type in type descriptions.
        /// </summary>
        public override string Type
		{ get { return "FullStochasticOscillatorIndicator"; } }

        #region Properties

        #region Period
        /// <summary>
        /// Gets/sets the Period
        /// </summary>
        [ClientName("period")]
        public Int32 Period
        {
            get
            {
                return this._period;
            }
            set
            {
                this._period = value;
                // Each setter marks only its own property, so changing one period leaves the
                // others unserialized unless they were also set.
                this.MarkDirty("Period");
            }
        }
        #endregion // Period
        #region SmoothingPeriod
        /// <summary>
        /// Gets/sets the SmoothingPeriod
        /// </summary>
        [ClientName("smoothingPeriod")]
        public Int32 SmoothingPeriod
        {
            get
            {
                return this._smoothingPeriod;
            }
            set
            {
                this._smoothingPeriod = value;
                // Marks SmoothingPeriod changed even when the same value is assigned again.
                this.MarkDirty("SmoothingPeriod");
            }
        }
        #endregion // SmoothingPeriod
        #region TriggerPeriod
        /// <summary>
        /// Gets/sets the TriggerPeriod
        /// </summary>
        [ClientName("triggerPeriod")]
        public Int32 TriggerPeriod
        {
            get
            {
                return this._triggerPeriod;
            }
            set
            {
                this._triggerPeriod = value;
                // Marks TriggerPeriod changed even when the same value is assigned again.
                this.MarkDirty("TriggerPeriod");
            }
        }
        #endregion // TriggerPeriod
		#endregion //Properties
    }
}
