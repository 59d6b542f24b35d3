/*
 * Registers metadata for the floating pane resize event args. On first sight in a context, it also
 * registers the detail type that the Detail property holds. The dictionary is built once and
 * shared by every context.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFloatingPaneResizeEventArgsDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFloatingPaneResizeEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// The nested call comes after MarkSeen, so a path that leads back to this type meets an
		// already marked dictionary.
		WebFloatingPaneResizeEventArgsDetailDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Keys are added with Add into the freshly created dictionary. The Detail descriptor
            // names the exported detail type.
            metadata.Add("__qualifiedNameTS", "String:FloatingPaneResizeEventArgs");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents");
            metadata.Add("__marshalByValue", "Boolean");
            metadata.Add("__skipSuffix", "Boolean");
            metadata.Add("Detail", "ExportedType:WebFloatingPaneResizeEventArgsDetail");
        }

        public static void Register(TypeDescriptionContext context)
        {

            WebFloatingPaneResizeEventArgsDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFloatingPaneResizeEventArgs", () => new WebFloatingPaneResizeEventArgsDescription());

            context.Register("WebFloatingPaneResizeEventArgs", _metadata);

        }
        

    }





}
