using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Description of the rate of change and momentum indicator, adding the period setting.
    /// </summary>
    [DontHide]
    [DontObfuscate]
	public class RateOfChangeAndMomentumIndicatorDescription : StrategyBasedIndicatorDescription
    {
    #region Self Properties

        /// <summary>
        /// Gets the type of the description.
        /// </summary>
        public override string Type
        {
            get
            {
                return "RateOfChangeAndMomentumIndicator";
            }
        }
    #endregion

    #region Constructors

        /// <summary>
        /// Initializes a new instance of the RateOfChangeAndMomentumIndicatorDescription class.
        /// </summary>
        public RateOfChangeAndMomentumIndicatorDescription()
        {

        }
    #endregion

    #region Properties

        /// <summary>
        /// Defaults to 0 until set and is not validated here; the metadata types it as
        /// "Number:int".
        /// </summary>
        private int _period;

        /// <summary>
        /// Gets or sets the number of periods over which the RateOfChangeAndMomentumIndicator should be computed.
        /// </summary>
        [ClientName("period")]
        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;
                this.MarkDirty("Period");
            }
        }
       
    #endregion
    }
}
