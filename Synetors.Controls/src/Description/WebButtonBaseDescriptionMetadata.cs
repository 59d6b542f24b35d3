/*
 * Builds the table of property types that describes WebButtonBase and files it with a
 * TypeDescriptionContext. EnsureMetadata fills the table once into a static field. For any context
 * that does not already report the table, it then marks it and registers the event-args metadata
 * the table depends on. Register files the table under "WebButtonBase". Derived button tables
 * inherit these entries by calling FillMetadata.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebButtonBase.
    /// </summary>
    public class WebButtonBaseDescriptionMetadata
    {
        /// <summary>
        /// Built on first use and then shared: every context is handed this same instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // The three event entries name VoidEventArgs in their @args keys, so its metadata is
            // registered alongside.
            VoidEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ButtonBase";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["DisplayType"] = "(wc:Type)ExportedType:string:ButtonBaseType";
            metadata["DisplayType@stringUnion"] = "WebComponents;React";
            metadata["DisplayType@names"] = "Button;Reset;Submit";
            metadata["Href"] = "String";
            metadata["Download"] = "String";
            metadata["Target"] = "ExportedType:string:ButtonBaseTarget";
            metadata["Target@stringUnion"] = "WebComponents;React";
            metadata["Target@names"] = "_blank;_parent;_self;_top";
            metadata["Rel"] = "String";
            metadata["Disabled"] = "Boolean";
            metadata["Command"] = "String";
            metadata["Commandfor"] = "String";
            metadata["ClickedRef"] = "EventRef:VoidHandler:clicked";
            metadata["ClickedRef@args"] = "VoidEventArgs";
            metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
            metadata["FocusRef@args"] = "VoidEventArgs";
            metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
            metadata["BlurRef@args"] = "VoidEventArgs";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // No description constructor is registered here, since WebButtonBaseDescription is
            // abstract; the key matches its Type property.
            context.Register("WebButtonBase", _metadata);
        }
    }
}
