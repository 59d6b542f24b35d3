/*
 * Builds and registers the rating symbol's metadata. It holds only type-level entries, such as the
 * qualified name and tag name, because the description has no properties. The dictionary is filled
 * once into a static field and reused for every context.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Markup;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    
    
    public class WebRatingSymbolDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRatingSymbolDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // No dependent types follow the mark, because the symbol references no other described
            // type.
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RatingSymbol";
            metadata["__tagNameWC"] = "String:igc-rating-symbol";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The delegate returns a new WebRatingSymbolDescription on each call. Both lines run
			// even when EnsureMetadata returned early.
			context.RegisterDescriptionConstructor("WebRatingSymbol", delegate() { return new WebRatingSymbolDescription(); });
			context.Register("WebRatingSymbol", _metadata);
		}
    }
}
