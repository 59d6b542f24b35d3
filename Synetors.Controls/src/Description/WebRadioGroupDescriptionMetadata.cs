/*
 * Builds and registers the radio group's metadata. A string-to-string dictionary is filled on
 * first use and cached in a static field, then handed to each TypeDescriptionContext through
 * Register. Register calls EnsureMetadata first, so the dictionary exists before the constructor
 * delegate and the metadata are registered under "WebRadioGroup".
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
    
    
    public class WebRadioGroupDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRadioGroupDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // The dictionary is marked before the change event arguments are registered, so any
            // re-entry during that call finds it already marked.
            context.MarkSeen(_metadata);
            WebRadioChangeEventArgsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:RadioGroup";
            metadata["__tagNameWC"] = "String:igc-radio-group";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Alignment"] = "ExportedType:string:ContentOrientation";
            metadata["Alignment@stringUnion"] = "WebComponents;React";
            metadata["Alignment@names"] = "Horizontal;Vertical";
            metadata["DefaultValue"] = "String";
            metadata["Name"] = "String";
            metadata["Value"] = "String";
            // Keys with an @ suffix add detail to the property named before the @. Here
            // ChangeRef@args names RadioChangeEventArgs as the argument type of ChangeRef, and
            // Alignment@ entries qualify Alignment.
            metadata["ChangeRef"] = "EventRef:RadioChangeEventHandler:change";
            metadata["ChangeRef@args"] = "RadioChangeEventArgs";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The delegate creates a new WebRadioGroupDescription each time it is called. These
			// two lines run on every Register call, even when EnsureMetadata returned early.
			context.RegisterDescriptionConstructor("WebRadioGroup", delegate() { return new WebRadioGroupDescription(); });
			context.Register("WebRadioGroup", _metadata);
		}
    }
}
