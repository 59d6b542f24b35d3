/*
 * Registers metadata for the resize detail description, including the split pane type referenced
 * by SourcePane. The resize-move detail metadata reuses the same FillMetadata as its base entries.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFloatingPaneResizeEventArgsDetailDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFloatingPaneResizeEventArgsDetailDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// SourcePane is a WebSplitPaneDescription, so its metadata is registered after MarkSeen,
		// only for a context new to this dictionary.
		WebSplitPaneDescriptionMetadata.Register(context);

        }

        /// <summary>
        /// Called on a new dictionary here, and as the first step of
        /// WebFloatingPaneResizeMoveEventArgsDetailDescriptionMetadata.FillMetadata. Add would
        /// throw if it ran on a dictionary that already held these keys.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FloatingPaneResizeEventArgsDetail");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents");
            metadata.Add("__marshalByValue", "Boolean");
            metadata.Add("__skipSuffix", "Boolean");
            metadata.Add("SourcePane", "ExportedType:WebSplitPane");
            metadata.Add("ResizerLocation", "ExportedType:string:ResizerLocation");
            // The @stringUnion entry lists two names separated by semicolons, and @names lists the
            // eight allowed values. Both attach to ResizerLocation through the key prefix.
            metadata.Add("ResizerLocation@stringUnion", "WebComponents;React");
            metadata.Add("ResizerLocation@names", "Top;Bottom;Left;Right;TopLeft;TopRight;BottomLeft;BottomRight");
        }

        public static void Register(TypeDescriptionContext context)
        {

            WebFloatingPaneResizeEventArgsDetailDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFloatingPaneResizeEventArgsDetail", () => new WebFloatingPaneResizeEventArgsDetailDescription());

            context.Register("WebFloatingPaneResizeEventArgsDetail", _metadata);

        }
        

    }





}
