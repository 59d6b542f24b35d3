/*
 * Builds and registers the metadata for the range slider value event arguments, filling a static
 * dictionary once and offering it to each context. The Detail property's type is another described
 * type, so registering these arguments also registers the range slider value metadata.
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
    
    
    public class WebRangeSliderValueEventArgsDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRangeSliderValueEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Runs after MarkSeen, so the value type is registered only when this context has not
            // yet seen this dictionary.
            WebRangeSliderValueDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RangeSliderValueEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // ExportedType names the described type WebRangeSliderValue, whose metadata
            // EnsureMetadata registers.
            metadata["Detail"] = "ExportedType:WebRangeSliderValue";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRangeSliderValueEventArgs", delegate() { return new WebRangeSliderValueEventArgsDescription(); });
			context.Register("WebRangeSliderValueEventArgs", _metadata);
		}
    }
}
