/*
 * Describes a TRIX indicator and registers it with a TypeDescriptionContext. The description class
 * reports the type name TRIXIndicator and marks Period dirty on every assignment, so the tree
 * builder emits it. The metadata class builds one static dictionary, shared by all contexts, from
 * the strategy-based indicator base entries plus Period. Register installs that dictionary
 * together with a constructor under the type name, and the module class simply forwards to it.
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
    public class TRIXIndicatorDescription : StrategyBasedIndicatorDescription
    {
        
        private int _period;
        
        public override string Type
        {
            get
            {
                return "TRIXIndicator";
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
                this._period = value;
                // The dirty key must equal the property name, because the tree builder checks
                // IsDirty with the Pascal-cased property name. Assigning the default 0 still marks
                // Period dirty.
                this.MarkDirty("Period");
            }
        }
    }
    public class TRIXIndicatorDescriptionMetadata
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
            metadata["Period"] = "Number:int";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            // EnsureMetadata must run before context.Register, since on the first call it is what
            // creates _metadata, which would otherwise still be null.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("TRIXIndicator", () => new TRIXIndicatorDescription());
            context.Register("TRIXIndicator", _metadata);
        }
        
        static TRIXIndicatorDescriptionMetadata()
        {
        }
    }
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
    public class TRIXIndicatorDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
		{
			TRIXIndicatorDescriptionMetadata.Register(context);
		}
    }
}
