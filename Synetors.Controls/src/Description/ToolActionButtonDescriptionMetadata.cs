/*
 * Builds and registers the button's type metadata: a dictionary from property name to kind string
 * that holds every base tool-action entry plus the button's own DisplayType and CornerRadius keys.
 * Register first registers the base ToolAction metadata, then registers this dictionary under
 * ToolActionButton, together with a constructor that returns a new ToolActionButtonDescription.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    public class ToolActionButtonDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ( _metadata == null )
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if ( context.HasMetadata( _metadata ) )
                return;

            context.MarkSeen( _metadata );
        }
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries are written first, so a button key with the same name, set below, would
            // overwrite the base entry.
            ToolActionDescriptionMetadata.FillMetadata(metadata);
            metadata["DisplayType"] = "ExportedType:string:ToolActionButtonDisplayType";
            metadata["DisplayType@names"] = "Raised;Flat;Outlined";
            metadata["CornerRadius"] = "Number:double";
        }


        public static void Register(TypeDescriptionContext context)
        {
			ToolActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ToolActionButton", new Func<object>(() => { return new ToolActionButtonDescription(); }));
            context.Register("ToolActionButton", _metadata);
        }
    }
}
