/*
 * Builds and registers the metadata for the range slider value type, cached in a static dictionary
 * filled on first use. Unlike the control metadata classes, it has no tag name entry and registers
 * no dependent types after marking the dictionary seen.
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
    
    
    public class WebRangeSliderValueDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRangeSliderValueDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RangeSliderValue";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // Type-level keys start with two underscores. Property keys such as Lower and Upper
            // match the names passed to MarkDirty in WebRangeSliderValueDescription.
            metadata["__marshalByValue"] = "Boolean";
            metadata["Lower"] = "Number:double";
            metadata["Upper"] = "Number:double";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Runs on every call, even when EnsureMetadata returned early, so the constructor and
			// the metadata are handed to the context each time.
			context.RegisterDescriptionConstructor("WebRangeSliderValue", delegate() { return new WebRangeSliderValueDescription(); });
			context.Register("WebRangeSliderValue", _metadata);
		}
    }
}
