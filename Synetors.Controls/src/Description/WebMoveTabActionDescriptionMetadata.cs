/*
 * Registers the "WebMoveTabAction" description. The WebPaneDragAction base is registered first.
 * EnsureMetadata then fills the static dictionary on first use, and a factory and the dictionary
 * are registered under that name. Unlike the floating-pane action, there is no nested type to
 * register, because both indices are plain numbers.
 */
using Synetors.Controls.Layouts.Serialization;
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
    public partial class WebMoveTabActionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null) 
			{
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
			}
            
            // A context that already has this dictionary returns here, and any other context marks
            // it seen. The dictionary itself is built only once for all contexts, because
            // _metadata is static.
            if (context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // Filled before this type's keys, so the assignments below win on any key the two
            // share.
            WebPaneDragActionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:MoveTabAction";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__skipSuffix"] = "Boolean";
            metadata["ActionType"] = "(wc:Type)ExportedType:string:PaneDragActionType";
            metadata["ActionType@names"] = "FloatPane;MoveFloatingPane;DockPane;MoveTab";
            metadata["OldIndex"] = "Number:double";
            metadata["NewIndex"] = "Number:double";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            WebPaneDragActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebMoveTabAction", () => { return new WebMoveTabActionDescription(); });
            context.Register("WebMoveTabAction", _metadata);
        }
	}
}
