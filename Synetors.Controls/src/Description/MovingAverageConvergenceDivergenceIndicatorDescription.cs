/*
 * Pairs a module that forwards registration to the metadata class with a description holding three
 * integer periods over StrategyBasedIndicatorDescription. Each setter stores its value and marks
 * its own property name dirty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using System.Windows.Media.Animation;

using P = Synetors.Controls.P;

using Synetors.Shared;
using System.Runtime.CompilerServices;

using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts;
using Synetors.Controls.DataVisualization;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
    [SwiftExposedToObjC]
	public class MovingAverageConvergenceDivergenceIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			MovingAverageConvergenceDivergenceIndicatorDescriptionMetadata.Register(context);
		}
	}
		
	[DontObfuscate]
	[DontHide]
	public class MovingAverageConvergenceDivergenceIndicatorDescription : StrategyBasedIndicatorDescription
	{
        /// <summary>
        /// Must match the name used in the metadata Register calls.
        /// </summary>
        public override string Type { get { return "MovingAverageConvergenceDivergenceIndicator"; } }
        
        /// <summary>
        /// The three periods are stored independently; nothing here checks that ShortPeriod is
        /// smaller than LongPeriod or that any period is positive.
        /// </summary>
        private int _shortPeriod;
        
        [ClientName("shortPeriod")]
        public int ShortPeriod 
        {
            get
            {
                return this._shortPeriod;
            }
            set
            {
                this._shortPeriod = value;
                this.MarkDirty("ShortPeriod");
            }
        }
        private int _longPeriod;
        
        [ClientName("longPeriod")]
        public int LongPeriod 
        {
            get
            {
                return this._longPeriod;
            }
            set
            {
                this._longPeriod = value;
                this.MarkDirty("LongPeriod");
            }
        }
        /// <summary>
        /// Defaults to zero, like the other two periods, until set.
        /// </summary>
        private int _signalPeriod;
        
        [ClientName("signalPeriod")]
        public int SignalPeriod 
        {
            get
            {
                return this._signalPeriod;
            }
            set
            {
                this._signalPeriod = value;
                this.MarkDirty("SignalPeriod");
            }
        }
	}
}
