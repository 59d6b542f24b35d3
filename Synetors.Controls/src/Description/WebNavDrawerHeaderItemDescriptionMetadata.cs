/*
 * Registers the "WebNavDrawerHeaderItem" description with a TypeDescriptionContext. EnsureMetadata
 * fills a static dictionary once with only the qualified name, tag name and import entries, since
 * the item has no properties. It marks the dictionary seen for a new context. Register then adds a
 * factory that creates WebNavDrawerHeaderItemDescription and registers the dictionary under the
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
    public partial class WebNavDrawerHeaderItemDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null) 
			{
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}
            
            // Returning here skips only MarkSeen; Register still registers the constructor and the
            // metadata.
            if (context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:NavDrawerHeaderItem";
            metadata["__tagNameWC"] = "String:igc-nav-drawer-header-item";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebNavDrawerHeaderItem", () => { return new WebNavDrawerHeaderItemDescription(); });
            context.Register("WebNavDrawerHeaderItem", _metadata);
        }
	}
}
