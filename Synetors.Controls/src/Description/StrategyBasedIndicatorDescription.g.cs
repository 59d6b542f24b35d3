using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="StrategyBasedIndicator"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public abstract class StrategyBasedIndicatorDescription : FinancialIndicatorDescription 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "StrategyBasedIndicator"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="StrategyBasedIndicatorDescription"/> instance.
        /// </summary>
        public StrategyBasedIndicatorDescription()
        {
        }

        #endregion // Constructor
    }
}
