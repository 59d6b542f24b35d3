/*
 * Describes an ultimate oscillator indicator and registers it with a TypeDescriptionContext. The
 * description class declares no properties of its own beyond the type name
 * UltimateOscillatorIndicator, so everything else it carries comes from the strategy-based
 * indicator base. The metadata class fills a static dictionary once with the base entries only and
 * reuses it for every context. Register registers the base metadata first, then a constructor and
 * the dictionary under the type name, and the module class simply forwards to it.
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
    public class UltimateOscillatorIndicatorDescription : StrategyBasedIndicatorDescription
    {
        
        public override string Type
        {
            get
            {
                return "UltimateOscillatorIndicator";
            }
        }
    }
    public class UltimateOscillatorIndicatorDescriptionMetadata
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
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            // Base metadata is registered before this type's, so the context receives the base
            // entries first. EnsureMetadata then makes sure _metadata is non-null before it is
            // passed to context.Register.
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("UltimateOscillatorIndicator", () => new UltimateOscillatorIndicatorDescription());
            context.Register("UltimateOscillatorIndicator", _metadata);
        }
        
        static UltimateOscillatorIndicatorDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class UltimateOscillatorIndicatorDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			UltimateOscillatorIndicatorDescriptionMetadata.Register(context);
		}
    }
}
