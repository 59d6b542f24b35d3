/*
 * Builds the metadata dictionary for "WebMaskInputBase" and registers it. Register first registers
 * the WebInputBase metadata. EnsureMetadata then fills a static dictionary once, with the base
 * entries followed by this type's own, and Register hands it to the context. No description
 * constructor is registered, because the description class is abstract and cannot be instantiated.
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
    public partial class WebMaskInputBaseDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null) 
			{
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}
            
            // When the context already reports this dictionary, only MarkSeen is skipped; Register
            // still calls context.Register afterwards.
            if (context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // The base entries go in first, so any key written both there and below keeps the
            // value set below.
            WebInputBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:MaskInputBase";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["ReadOnly"] = "Boolean";
            metadata["Mask"] = "String";
            metadata["Prompt"] = "String";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            WebInputBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("WebMaskInputBase", _metadata);
        }
	}
}
