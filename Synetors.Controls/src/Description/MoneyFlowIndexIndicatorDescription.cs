/*
 * Pairs a module that forwards registration to the MoneyFlowIndexIndicator metadata with a
 * description that adds one integer Period over StrategyBasedIndicatorDescription.
 */
using System;


using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.DataVisualization;
using Synetors.Shared;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
    [SwiftExposedToObjC]
	public class MoneyFlowIndexIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			MoneyFlowIndexIndicatorDescriptionMetadata.Register(context);
		}
    }
		
	[DontObfuscate]
	[DontHide]
	public class MoneyFlowIndexIndicatorDescription : StrategyBasedIndicatorDescription
	{
        public override string Type { get { return "MoneyFlowIndexIndicator"; } }
        
        /// <summary>
        /// Defaults to zero until set; the setter stores any int, including zero or negative
        /// values, and marks Period dirty.
        /// </summary>
        private int _period;
        
        [ClientName("period")]
        public int Period 
        {
            get
            {
                return this._period;
            }
            set
            {
                this._period = value;
                this.MarkDirty("Period");
            }
        }
	}
}
