/*
 * Builds and registers the metadata for "WebNavDrawer", a type with no base metadata to chain to.
 * On first use EnsureMetadata fills a static dictionary with the tag, import, position, open,
 * escape and label entries and the two event-reference entries. For a context that has not seen
 * the dictionary, it marks it and registers VoidEventArgs, which both events use as their
 * arguments. Register then adds a factory for WebNavDrawerDescription and the dictionary under the
 * same name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Synetors.Clients.Framework.Serialization;

namespace Synetors.Controls.Description
{
    public partial class WebNavDrawerDescriptionMetadata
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
            VoidEventArgsDescriptionMetadata.Register(context);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // There is no base FillMetadata call, so the entries below are the complete set.
            metadata["__qualifiedNameTS"] = "String:NavDrawer";
            metadata["__tagNameWC"] = "String:igc-nav-drawer";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Position"] = "ExportedType:string:NavDrawerPosition";
            metadata["Position@stringUnion"] = "WebComponents;React";
            // Position is an exported string type; its @names entry lists five semicolon-separated
            // names and its @stringUnion entry lists two.
            metadata["Position@names"] = "Start;End;Top;Bottom;Relative";
            metadata["Open"] = "Boolean";
            metadata["KeepOpenOnEscape"] = "Boolean";
            metadata["Label"] = "String";
            metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
            metadata["ClosingRef@args"] = "VoidEventArgs";
            metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
            metadata["ClosedRef@args"] = "VoidEventArgs";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebNavDrawer", () => { return new WebNavDrawerDescription(); });
            context.Register("WebNavDrawer", _metadata);
        }
	}
}
