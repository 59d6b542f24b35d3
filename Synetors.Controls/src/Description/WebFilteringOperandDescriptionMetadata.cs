/*
 * Registers metadata for the filtering operand. Every call registers the constructor and the
 * shared dictionary. The first call that finds this dictionary unseen in a context also registers
 * the operation type that the Operations array holds.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringOperandDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringOperandDescriptionMetadata.FillMetadata(_metadata);
            }

            // A context that already has this dictionary skips both MarkSeen and the nested
            // operation registration below.
            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);
		// Operation metadata is registered here because Operations is an array of
		// WebFilteringOperationDescription. It runs after MarkSeen, so a path that leads back to
		// this type finds the dictionary already marked.
		WebFilteringOperationDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Every entry uses Add, so this must run on an empty dictionary, as EnsureMetadata
            // guarantees. Entries whose value is just Boolean act as flags.
            metadata.Add("__qualifiedNameTS", "String:FilteringOperand");
            metadata.Add("__packageNameWC", "String:grids");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importOverrideWebComponents", "String:igniteui-webcomponents-grids/grids/combined");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents-grids/grids");
            metadata.Add("__skipSuffix", "Boolean");
            // The descriptor names Array, then the element description type, then the element's
            // client-side name.
            metadata.Add("Operations", "Array:WebFilteringOperationDescription:FilteringOperation");
        }

        public static void Register(TypeDescriptionContext context)
        {

            WebFilteringOperandDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringOperand", () => new WebFilteringOperandDescription());

            context.Register("WebFilteringOperand", _metadata);

        }
        

    }





}
