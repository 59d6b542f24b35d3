/*
 * Builds the property-to-descriptor table for the WebSelect type and registers it on a
 * TypeDescriptionContext under the key "WebSelect", together with a factory for
 * WebSelectDescription. Register first registers the combo-box-like base type. EnsureMetadata then
 * fills the shared table once and, for each context that does not yet report it, registers the
 * event argument types named by the @args entries. Last, the factory and the table go to the
 * context. FillMetadata is internal and starts from the base table's entries.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSelectDescriptionMetadata
    {
        /// <summary>
        /// Built on the first EnsureMetadata call and reused afterward, so every context receives
        /// the same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When the context already reports this dictionary, the dependent registrations below
            // are skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // Marking comes before the dependent Register calls, so a nested call that reaches
            // this method again with the same context does so after the mark is in place.
            context.MarkSeen(_metadata);
            WebSelectItemComponentEventArgsDescriptionMetadata.Register(context);
            VoidEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first, and the assignments below overwrite any base entry with
            // the same key, because the Dictionary indexer replaces existing values.
            WebComboBoxBaseLikeDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:Select";
            metadata["__tagNameWC"] = "String:igc-select";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Value"] = "String";
            metadata["Outlined"] = "Boolean";
            metadata["Autofocus"] = "Boolean";
            metadata["Distance"] = "Number:double";
            metadata["Label"] = "String";
            metadata["Placeholder"] = "String";
            metadata["Placement"] = "ExportedType:string:PopoverPlacement";
            metadata["Placement@stringUnion"] = "WebComponents;React";
            // Semicolon-separated: Placement@names lists 12 names, and ScrollStrategy@names below
            // lists 3.
            metadata["Placement@names"] = "Top;TopStart;TopEnd;Bottom;BottomStart;BottomEnd;Right;RightStart;RightEnd;Left;LeftStart;LeftEnd";
            metadata["ScrollStrategy"] = "ExportedType:string:PopoverScrollStrategy";
            metadata["ScrollStrategy@stringUnion"] = "WebComponents;React";
            metadata["ScrollStrategy@names"] = "Scroll;Block;Close";
            metadata["Disabled"] = "Boolean";
            metadata["Required"] = "Boolean";
            metadata["DefaultValue"] = "Unknown";
            metadata["Name"] = "String";
            metadata["Invalid"] = "Boolean";
            // Each ...Ref entry has a matching ...@args entry naming its argument type,
            // SelectItemComponentEventArgs or VoidEventArgs, and those are the types
            // EnsureMetadata registers.
            metadata["ChangeRef"] = "EventRef:SelectItemComponentEventHandler:change";
            metadata["ChangeRef@args"] = "SelectItemComponentEventArgs";
            metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
            metadata["FocusRef@args"] = "VoidEventArgs";
            metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
            metadata["BlurRef@args"] = "VoidEventArgs";
            metadata["OpeningRef"] = "EventRef:VoidHandler:opening";
            metadata["OpeningRef@args"] = "VoidEventArgs";
            metadata["OpenedRef"] = "EventRef:VoidHandler:opened";
            metadata["OpenedRef@args"] = "VoidEventArgs";
            metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
            metadata["ClosingRef@args"] = "VoidEventArgs";
            metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
            metadata["ClosedRef@args"] = "VoidEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered before this type's own table is built and registered.
            WebComboBoxBaseLikeDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSelect", () => new WebSelectDescription());
            context.Register("WebSelect", _metadata);
        }
    }
}
