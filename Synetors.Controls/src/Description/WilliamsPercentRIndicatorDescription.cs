/*
 * Describes a Williams %R indicator and registers it with a TypeDescriptionContext. The
 * description class reports the type name WilliamsPercentRIndicator and adds an integer Period,
 * which is marked dirty on assignment so the tree builder emits it. The metadata class fills a
 * static dictionary once with the strategy-based indicator base entries plus an int entry for
 * Period, and reuses it for every context. Register installs the base metadata, then a constructor
 * and the dictionary under the type name, and the module class forwards to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
namespace Synetors.Controls.Description
{
    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WilliamsPercentRIndicatorDescription : StrategyBasedIndicatorDescription
    {
        
        private int _period;
        
        public override string Type
        {
            get
            {
                return "WilliamsPercentRIndicator";
            }
        }
        
        [ClientNameAttribute("period")]
        public int Period
        {
            get
            {
                return this._period;
            }
            set
            {
                // Any int, zero or negative included, is stored and marked dirty, because no check
                // is made here. The dirty key matches the property name that the tree builder
                // tests.
                this._period = value;
                this.MarkDirty("Period");
            }
        }
    }
    public class WilliamsPercentRIndicatorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            // Written after the base fill, so this entry would override any Period entry the base
            // had already added.
            metadata["Period"] = "Number:int";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WilliamsPercentRIndicator", () => new WilliamsPercentRIndicatorDescription());
            context.Register("WilliamsPercentRIndicator", _metadata);
        }
        
        static WilliamsPercentRIndicatorDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class WilliamsPercentRIndicatorDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			WilliamsPercentRIndicatorDescriptionMetadata.Register(context);
		}
    }
}
