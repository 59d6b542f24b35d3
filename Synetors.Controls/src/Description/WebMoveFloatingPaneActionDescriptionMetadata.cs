/*
 * Registers the "WebMoveFloatingPaneAction" description with a TypeDescriptionContext. Register
 * handles the WebPaneDragAction base first. EnsureMetadata then fills the static dictionary once,
 * with the base entries followed by this type's keys. For a context that does not yet have the
 * dictionary, it marks it seen and registers the point type that both locations use. Finally a
 * factory that returns a new WebMoveFloatingPaneActionDescription and the dictionary are
 * registered under the same name.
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
    public partial class WebMoveFloatingPaneActionDescriptionMetadata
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
            // OldLocation and NewLocation are typed as ExportedType:WebDockManagerPoint, so that
            // type's metadata is registered with the same context.
            WebDockManagerPointDescriptionMetadata.Register(context);
		}

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            WebPaneDragActionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:MoveFloatingPaneAction";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__skipSuffix"] = "Boolean";
            // The same four-name list for ActionType appears word for word in
            // WebMoveTabActionDescriptionMetadata.
            metadata["ActionType"] = "(wc:Type)ExportedType:string:PaneDragActionType";
            metadata["ActionType@names"] = "FloatPane;MoveFloatingPane;DockPane;MoveTab";
            metadata["OldLocation"] = "ExportedType:WebDockManagerPoint";
            metadata["NewLocation"] = "ExportedType:WebDockManagerPoint";
		}
        
        public static void Register(TypeDescriptionContext context) 
        {
        
            WebPaneDragActionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebMoveFloatingPaneAction", () => { return new WebMoveFloatingPaneActionDescription(); });
            context.Register("WebMoveFloatingPaneAction", _metadata);
        }
	}
}
