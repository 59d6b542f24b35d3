/*
 * Describes a typical price indicator and registers it with a TypeDescriptionContext. The
 * description class adds no properties and only reports the type name TypicalPriceIndicator, so
 * its tree carries Type plus whichever base properties were set. Its metadata dictionary therefore
 * holds just the strategy-based indicator base entries, built once in a static field and shared by
 * every context. Register installs the base metadata, then a constructor and this dictionary under
 * the type name, and the module class forwards to it.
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
    public class TypicalPriceIndicatorDescription : StrategyBasedIndicatorDescription
    {
        
        public override string Type
        {
            get
            {
                return "TypicalPriceIndicator";
            }
        }
    }
    public class TypicalPriceIndicatorDescriptionMetadata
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
            // Nothing is added after the base fill, so this dictionary ends up with exactly the
            // entries the base fill writes, registered under a different type name.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TypicalPriceIndicator", () => new TypicalPriceIndicatorDescription());
            context.Register("TypicalPriceIndicator", _metadata);
        }
        
        static TypicalPriceIndicatorDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class TypicalPriceIndicatorDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			TypicalPriceIndicatorDescriptionMetadata.Register(context);
		}
    }
}
