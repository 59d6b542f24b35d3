/*
 * Builds and registers the rating control's metadata. A dictionary filled once into a static field
 * holds a type entry for each property, and Register passes it with a constructor delegate to the
 * context under "WebRating". The first registration with a context also registers the number event
 * arguments used by both the change and hover events.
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
    
    
    public class WebRatingDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((_metadata == null))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebRatingDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // ChangeRef and HoverRef both name NumberEventArgs as their argument type, so this one
            // registration serves both events.
            WebNumberEventArgsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:Rating";
            metadata["__tagNameWC"] = "String:igc-rating";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Max"] = "Number:double";
            metadata["Step"] = "Number:double";
            metadata["Label"] = "String";
            metadata["ValueFormat"] = "String";
            metadata["Value"] = "Number:double";
            metadata["HoverPreview"] = "Boolean";
            metadata["ReadOnly"] = "Boolean";
            metadata["Single"] = "Boolean";
            metadata["AllowReset"] = "Boolean";
            metadata["Disabled"] = "Boolean";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            // Each EventRef value has three colon-separated parts: EventRef, the handler type and
            // the event name, which is change here and hover below.
            metadata["ChangeRef"] = "EventRef:NumberEventHandler:change";
            metadata["ChangeRef@args"] = "NumberEventArgs";
            metadata["HoverRef"] = "EventRef:NumberEventHandler:hover";
            metadata["HoverRef@args"] = "NumberEventArgs";
        }

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// Always runs after EnsureMetadata, even when the context had already seen this
			// dictionary.
			context.RegisterDescriptionConstructor("WebRating", delegate() { return new WebRatingDescription(); });
			context.Register("WebRating", _metadata);
		}
    }
}
