/*
 * Registers the "WebOverlayOutletDirective" description. EnsureMetadata fills a static dictionary
 * once with the qualified name, grids package, import and skip-suffix entries; there is no base to
 * chain to and there are no properties. It marks the dictionary seen when the context does not
 * have it. Register then adds a factory that creates WebOverlayOutletDirectiveDescription and
 * registers the dictionary under the same name.
 */
using Synetors.Controls.Grids.Primitives.Serialization;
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
    public partial class WebOverlayOutletDirectiveDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null) 
			{
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}
            
            // Returns early for a context that already has this dictionary; Register still
            // performs its constructor and metadata registration afterwards.
            if (context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:OverlayOutletDirective";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            // The two import entries use the same paths as the number filtering and number summary
            // operands.
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebOverlayOutletDirective", () => { return new WebOverlayOutletDirectiveDescription(); });
            context.Register("WebOverlayOutletDirective", _metadata);
        }
	}
}
