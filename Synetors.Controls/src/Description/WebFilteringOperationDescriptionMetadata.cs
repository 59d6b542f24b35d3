/*
 * Registers the metadata for a filtering operation. A static dictionary is built once, filled with
 * marker entries and one type descriptor per property, then handed to the context along with a
 * constructor under WebFilteringOperation. No other type is registered from here, since none of
 * the property types is another description.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    public class WebFilteringOperationDescriptionMetadata
    {





        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                WebFilteringOperationDescriptionMetadata.FillMetadata(_metadata);
            }

            // Already seen in this context: skip marking; Register still registers the constructor
            // and dictionary.
            if (context.HasMetadata(_metadata))
            { return; }

            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Entries valued just Boolean act as flags. Property entries pair a C# property name with
        /// a descriptor such as String or Boolean. Add throws on any duplicate key, so each key can
        /// appear only once.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata.Add("__qualifiedNameTS", "String:FilteringOperation");
            metadata.Add("__packageNameWC", "String:grids");
            metadata.Add("__skipModuleRegisterWebComponents", "Boolean");
            metadata.Add("__importOverrideWebComponents", "String:igniteui-webcomponents-grids/grids/combined");
            metadata.Add("__importTypesWebComponents", "String:igniteui-webcomponents-grids/grids");
            metadata.Add("__isPlainObject", "Boolean");
            metadata.Add("__marshalByValue", "Boolean");
            metadata.Add("__skipSuffix", "Boolean");
            metadata.Add("__isTSPlainInterface", "Boolean");
            metadata.Add("Name", "String");
            metadata.Add("IsUnary", "Boolean");
            metadata.Add("IsNestedQuery", "Boolean");
            metadata.Add("IconName", "String");
            metadata.Add("Hidden", "Boolean");
            // The parenthesized prefix is kept verbatim. The descriptor types LogicRef as a method
            // reference, while the description stores a string.
            metadata.Add("LogicRef", "(w:Logic,p:Logic)MethodRef");
        }

        public static void Register(TypeDescriptionContext context)
        {

            WebFilteringOperationDescriptionMetadata.EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebFilteringOperation", () => new WebFilteringOperationDescription());

            context.Register("WebFilteringOperation", _metadata);

        }
        

    }





}
