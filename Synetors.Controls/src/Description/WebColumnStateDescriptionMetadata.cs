/*
 * Builds, once per process, a dictionary that describes the column state type and each of its
 * options. It then registers that dictionary with a TypeDescriptionContext, together with a
 * factory for WebColumnStateDescription. Register calls EnsureMetadata first, which fills the
 * static dictionary on first use and marks it seen in the given context. This type names no nested
 * description types, so no further registrations start from here. Every context receives the same
 * dictionary instance.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebColumnStateDescriptionMetadata
    {
        /// <summary>
        /// Static, so every context shares it. It stays null until the first EnsureMetadata call.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            // Lazy one-time fill. After the first call the same dictionary is reused, and
            // FillMetadata does not run again for it.
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            // Returns early when the context already reports this dictionary. Otherwise it is
            // marked as seen before returning.
            if (context.HasMetadata(_metadata)) return;
        
            context.MarkSeen(_metadata);
                        
        }
        
        /// <summary>
        /// Keys that start with two underscores describe the type as a whole. The remaining keys
        /// are C# property names, each mapped to a type descriptor such as Boolean, String or
        /// Number:double. The indexer overwrites existing keys, so filling the same dictionary
        /// twice leaves its contents unchanged.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:ColumnState";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            metadata["Pinned"] = "Boolean";
            metadata["Sortable"] = "Boolean";
            metadata["Filterable"] = "Boolean";
            metadata["Editable"] = "Boolean";
            metadata["SortingIgnoreCase"] = "Boolean";
            metadata["FilteringIgnoreCase"] = "Boolean";
            metadata["HeaderClasses"] = "String";
            metadata["HeaderGroupClasses"] = "String";
            metadata["MaxWidth"] = "String";
            metadata["Groupable"] = "Boolean";
            metadata["Hidden"] = "Boolean";
            // DataType takes three entries: the descriptor itself, plus two companions keyed
            // DataType@stringUnion and DataType@names. Both companions hold semicolon-separated
            // lists, and the names list has nine items.
            metadata["DataType"] = "ExportedType:string:GridColumnDataType";
            metadata["DataType@stringUnion"] = "WebComponents;React";
            metadata["DataType@names"] = "String;Number;Boolean;Date;DateTime;Time;Currency;Percent;Image";
            metadata["HasSummary"] = "Boolean";
            metadata["Field"] = "String";
            metadata["Width"] = "Unknown";
            metadata["Header"] = "String";
            metadata["Resizable"] = "Boolean";
            metadata["Searchable"] = "Boolean";
            metadata["ColumnGroup"] = "Boolean";
            metadata["ColumnLayout"] = "Boolean";
            metadata["RowStart"] = "Number:double";
            metadata["RowEnd"] = "Number:double";
            metadata["ColStart"] = "Number:double";
            metadata["ColEnd"] = "Number:double";
            metadata["Parent"] = "Unknown";
            metadata["Key"] = "String";
            metadata["ParentKey"] = "String";
            metadata["DisableHiding"] = "Boolean";
            metadata["DisablePinning"] = "Boolean";
            metadata["Collapsible"] = "Boolean";
            metadata["Expanded"] = "Boolean";
            metadata["VisibleWhenCollapsed"] = "Boolean";

        }
        
        /// <summary>
        /// Both context calls below run on every invocation, even when EnsureMetadata returned
        /// early. Both use WebColumnState, the same string the description's Type property returns.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebColumnState", () => {
                return new WebColumnStateDescription();
            });
        
            context.Register("WebColumnState", _metadata);
            
        }
    }
}
