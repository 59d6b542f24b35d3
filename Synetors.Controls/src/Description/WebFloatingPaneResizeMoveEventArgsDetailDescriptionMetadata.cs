/*
 * Registers metadata for the resize-move detail on top of the resize detail metadata. Register
 * registers the base type first, then builds the shared dictionary from the base entries plus
 * overrides. On first sight in a context, it also registers the dock manager point type used by
 * OldLocation and NewLocation.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// Both location properties use WebDockManagerPointDescription, so one registration covers
		// them.
		WebDockManagerPointDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Starts from the base entries, including SourcePane and the ResizerLocation entries.
            // Each later line uses the indexer, so __qualifiedNameTS and the marker keys the base
            // also sets are overwritten instead of throwing.
            WebFloatingPaneResizeEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:FloatingPaneResizeMoveEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["OldWidth"] = "Number:double";
            metadata["NewWidth"] = "Number:double";
            metadata["OldHeight"] = "Number:double";
            metadata["NewHeight"] = "Number:double";
            metadata["OldLocation"] = "ExportedType:WebDockManagerPoint";
            metadata["NewLocation"] = "ExportedType:WebDockManagerPoint";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Base registration first. That call also registers the split pane type for SourcePane
            // when the context has not yet seen the base dictionary.
            WebFloatingPaneResizeEventArgsDetailDescriptionMetadata.Register(context);

            WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFloatingPaneResizeMoveEventArgsDetail", () => new WebFloatingPaneResizeMoveEventArgsDetailDescription());

            context.Register("WebFloatingPaneResizeMoveEventArgsDetail", _metadata);

        }
        

    }





}
