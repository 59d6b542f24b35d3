/*
 * Builds and registers the range slider's metadata in a dictionary that is filled on first use and
 * cached in a static field. The dictionary starts from the slider base's entries and layers the
 * range slider's own keys on top. Register first registers the slider base, then ensures this
 * dictionary, then registers the constructor delegate and the metadata under "WebRangeSlider".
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
    
    
    public class WebRangeSliderDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRangeSliderDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // This runs after marking, so a re-entry during the call finds the dictionary already
            // marked. It covers the argument type named by both InputRef@args and ChangeRef@args.
            WebRangeSliderValueEventArgsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Base entries go in first, so any key set again below ends up with this file's value,
            // because the dictionary indexer overwrites instead of adding.
            WebSliderBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:RangeSlider";
            metadata["__tagNameWC"] = "String:igc-range-slider";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Lower"] = "Number:double";
            metadata["Upper"] = "Number:double";
            metadata["ThumbLabelLower"] = "String";
            metadata["ThumbLabelUpper"] = "String";
            metadata["InputRef"] = "EventRef:RangeSliderValueEventHandler:input";
            metadata["InputRef@args"] = "RangeSliderValueEventArgs";
            metadata["ChangeRef"] = "EventRef:RangeSliderValueEventHandler:change";
            metadata["ChangeRef@args"] = "RangeSliderValueEventArgs";
        }

		public static void Register(TypeDescriptionContext context)
		{
			// The slider base is registered before this type's own metadata, so the base is
			// handled first on every call.
			WebSliderBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("WebRangeSlider", delegate() { return new WebRangeSliderDescription(); });
			context.Register("WebRangeSlider", _metadata);
		}
    }
}
