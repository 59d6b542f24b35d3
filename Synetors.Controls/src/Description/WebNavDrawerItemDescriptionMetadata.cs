/*
 * Registers the "WebNavDrawerItem" description. EnsureMetadata fills a static dictionary once with
 * the tag and import entries plus the Disabled and Active flags, and marks it seen for a context
 * that lacks it. Register then adds a factory that creates WebNavDrawerItemDescription and
 * registers the dictionary under the same name. No base metadata is chained in and no dependent
 * type is registered.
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
    public partial class WebNavDrawerItemDescriptionMetadata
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
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:NavDrawerItem";
            metadata["__tagNameWC"] = "String:igc-nav-drawer-item";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // These keys are the same strings that WebNavDrawerItemDescription passes to
            // MarkDirty.
            metadata["Disabled"] = "Boolean";
            metadata["Active"] = "Boolean";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebNavDrawerItem", () => { return new WebNavDrawerItemDescription(); });
            context.Register("WebNavDrawerItem", _metadata);
        }
	}
}
