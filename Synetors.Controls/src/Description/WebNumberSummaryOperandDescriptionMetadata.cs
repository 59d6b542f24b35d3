/*
 * Registers the "WebNumberSummaryOperand" description with a TypeDescriptionContext. The
 * WebSummaryOperand registration runs first. EnsureMetadata then fills a static dictionary once
 * with the base entries and this type's grids-package and import keys, marking it seen when the
 * context lacks it. Register finally adds a factory that creates
 * WebNumberSummaryOperandDescription and registers the dictionary under that name.
 */
using Synetors.Controls.Grids.Serialization;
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
    public partial class WebNumberSummaryOperandDescriptionMetadata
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
            // The base entries are copied first, so the keys set below take precedence on any key
            // the base also writes.
            WebSummaryOperandDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:NumberSummaryOperand";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = "Boolean";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            // The base type is registered with the context before this derived type's constructor
            // and metadata.
            WebSummaryOperandDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebNumberSummaryOperand", () => { return new WebNumberSummaryOperandDescription(); });
            context.Register("WebNumberSummaryOperand", _metadata);
        }
	}
}
