/*
 * Supplies the metadata for "WebMaskInput" and registers both a factory and that metadata with a
 * TypeDescriptionContext. Register runs the WebInputBase registration first. EnsureMetadata then
 * builds the static dictionary on first use. For a context that has not yet seen the dictionary,
 * it marks it and registers the event-args type that the change event refers to. Only after that
 * are the constructor and the dictionary registered, both under the key "WebMaskInput".
 */
using Synetors.Controls.Inputs.Serialization;
using Synetors.Clients.Framework.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    public partial class WebMaskInputDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null) 
			{
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}
            
            if (context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
            // Needed because ChangeRef@args names ComponentValueChangedEventArgs; it runs only
            // when the context had not yet seen this dictionary.
            WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            WebInputBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:MaskInput";
            metadata["__tagNameWC"] = "String:igc-mask-input";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["ValueMode"] = "ExportedType:string:MaskInputValueMode";
            // The companion keys share the ValueMode prefix with an @ suffix, and each holds a
            // semicolon-separated list: two entries for the string union and two for the names.
            metadata["ValueMode@stringUnion"] = "WebComponents;React";
            metadata["ValueMode@names"] = "Raw;WithFormatting";
            metadata["Value"] = "String";
            metadata["Mask"] = "String";
            metadata["Prompt"] = "String";
            metadata["ReadOnly"] = "Boolean";
            metadata["ChangeRef"] = "EventRef:ComponentValueChangedEventHandler:change";
            metadata["ChangeRef@args"] = "ComponentValueChangedEventArgs";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            WebInputBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebMaskInput", () => { return new WebMaskInputDescription(); });
            context.Register("WebMaskInput", _metadata);
        }
	}
}
