/*
 * Describes a weighted close indicator and registers it with a TypeDescriptionContext. The
 * description class adds no properties and only reports the type name WeightedCloseIndicator, so
 * its tree holds Type plus whatever base properties were set. Its base is the itemwise
 * strategy-based indicator, whose entries make up this type's whole static dictionary, built once
 * and shared across contexts. Register installs the base metadata first, then a constructor and
 * the dictionary under the type name, and the module class only forwards to it.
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
    public class WeightedCloseIndicatorDescription : ItemwiseStrategyBasedIndicatorDescription
    {
        
        public override string Type
        {
            get
            {
                return "WeightedCloseIndicator";
            }
        }
    }
    public class WeightedCloseIndicatorDescriptionMetadata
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
            // No entries are added after the itemwise base fill, so this dictionary has exactly
            // the base's keys and values.
            ItemwiseStrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            ItemwiseStrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WeightedCloseIndicator", () => new WeightedCloseIndicatorDescription());
            context.Register("WeightedCloseIndicator", _metadata);
        }
        
        static WeightedCloseIndicatorDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class WeightedCloseIndicatorDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			WeightedCloseIndicatorDescriptionMetadata.Register(context);
		}
    }
}
