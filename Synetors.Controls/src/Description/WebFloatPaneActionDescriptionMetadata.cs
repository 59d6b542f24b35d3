/*
 * Registers metadata for the float pane action on top of the pane drag action metadata. Register
 * registers the base first. It then registers the shared dictionary, built from the base entries
 * plus this type's overrides. On first sight in a context, EnsureMetadata also registers the dock
 * manager point type used by Location.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFloatPaneActionDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFloatPaneActionDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// Location is a WebDockManagerPointDescription, so its metadata is registered after
		// MarkSeen, only when this dictionary was new to the context.
		WebDockManagerPointDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first. Every later line uses the indexer, so a key the base
            // already set is replaced rather than throwing.
            WebPaneDragActionDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:FloatPaneAction";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__skipSuffix"] = "Boolean";
            metadata["ActionType"] = "(wc:Type)ExportedType:string:PaneDragActionType";
            // A semicolon-separated list of the four names allowed for ActionType.
            metadata["ActionType@names"] = "FloatPane;MoveFloatingPane;DockPane;MoveTab";
            metadata["Location"] = "ExportedType:WebDockManagerPoint";
            metadata["Width"] = "Number:double";
            metadata["Height"] = "Number:double";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered before this one, so the base constructor and metadata
            // are in the context first.
            WebPaneDragActionDescriptionMetadata.Register(context);

            WebFloatPaneActionDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFloatPaneAction", () => new WebFloatPaneActionDescription());

            context.Register("WebFloatPaneAction", _metadata);

        }
        

    }





}
