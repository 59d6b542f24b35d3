/*
 * Registers the "WebNumberEventArgs" description. EnsureMetadata fills a static dictionary once
 * with the qualified name, the import entry, the marshal-by-value flag and the Detail number, and
 * marks it seen for a context that lacks it. Register then adds a factory that creates
 * WebNumberEventArgsDescription and registers the dictionary under that name. No tag name is set,
 * unlike the nav drawer and navbar entries.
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
    public partial class WebNumberEventArgsDescriptionMetadata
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
            metadata["__qualifiedNameTS"] = "String:NumberEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // Declared as a Boolean entry, matching the static __marshalByValue field on the
            // description class.
            metadata["__marshalByValue"] = "Boolean";
            metadata["Detail"] = "Number:double";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebNumberEventArgs", () => { return new WebNumberEventArgsDescription(); });
            context.Register("WebNumberEventArgs", _metadata);
        }
	}
}
