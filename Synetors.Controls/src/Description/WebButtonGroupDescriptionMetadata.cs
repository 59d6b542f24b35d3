/*
 * Describes WebButtonGroup as a standalone table with no inherited entries and registers it with a
 * factory for WebButtonGroupDescription. EnsureMetadata builds the shared static table once. For a
 * context that does not already report the table, it marks it and registers the value-changed
 * event-args metadata that the select and deselect events use.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebButtonGroup.
    /// </summary>
    public class WebButtonGroupDescriptionMetadata
    {
        /// <summary>
        /// One instance for the whole process, passed by reference to every context that registers
        /// it.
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
            // SelectRef and DeselectRef name ComponentValueChangedEventArgs in their @args keys;
            // its metadata is registered after this table is marked.
            WebComponentValueChangedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:ButtonGroup";
            metadata["__tagNameWC"] = "String:igc-button-group";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Disabled"] = "Boolean";
            metadata["Alignment"] = "ExportedType:string:ContentOrientation";
            metadata["Alignment@stringUnion"] = "WebComponents;React";
            // Two allowed values, listed in @names and separated by semicolons.
            metadata["Alignment@names"] = "Horizontal;Vertical";
            metadata["Selection"] = "ExportedType:string:ButtonGroupSelection";
            metadata["Selection@stringUnion"] = "WebComponents;React";
            metadata["Selection@names"] = "Single;SingleRequired;Multiple";
            // An array of strings; unlike the event entries, it needs no extra registration in
            // EnsureMetadata.
            metadata["SelectedItems"] = "Array:string";
            metadata["SelectRef"] = "EventRef:ComponentValueChangedEventHandler:select";
            metadata["SelectRef@args"] = "ComponentValueChangedEventArgs";
            metadata["DeselectRef"] = "EventRef:ComponentValueChangedEventHandler:deselect";
            metadata["DeselectRef@args"] = "ComponentValueChangedEventArgs";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebButtonGroup", () => new WebButtonGroupDescription());
            context.Register("WebButtonGroup", _metadata);
        }
    }
}
