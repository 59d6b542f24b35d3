/*
 * Registers metadata for the resize-move event args. The first time a context sees this
 * dictionary, it also registers the move detail metadata. That call in turn registers the resize
 * detail, split pane and point types.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFloatingPaneResizeMoveEventArgsDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFloatingPaneResizeMoveEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// Runs after MarkSeen, so a later call with a context that already has this dictionary
		// skips the nested registration.
		WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Entries use Add, which is safe only because EnsureMetadata passes a freshly created
        /// dictionary.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FloatingPaneResizeMoveEventArgs");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents");
            metadata.Add("__marshalByValue", "Boolean");
            metadata.Add("__skipSuffix", "Boolean");
            metadata.Add("Detail", "ExportedType:WebFloatingPaneResizeMoveEventArgsDetail");
        }

        public static void Register(TypeDescriptionContext context)
        {

            WebFloatingPaneResizeMoveEventArgsDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFloatingPaneResizeMoveEventArgs", () => new WebFloatingPaneResizeMoveEventArgsDescription());

            context.Register("WebFloatingPaneResizeMoveEventArgs", _metadata);

        }
        

    }





}
