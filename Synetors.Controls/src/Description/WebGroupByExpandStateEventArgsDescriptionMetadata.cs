/*
 * Registers the group-by expand state event args type with a context, building its dictionary once
 * and then the element type's metadata on first sight. Register then adds the constructor delegate
 * and the dictionary under WebGroupByExpandStateEventArgs.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Description {
    public class WebGroupByExpandStateEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context){
        
                                
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
        
            if (context.HasMetadata(_metadata)) return;
        
            // Marked before the element type is registered, so a registration that loops back here
            // returns early.
            context.MarkSeen(_metadata);
                        
                        
            WebGroupByExpandStateDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(Dictionary<string, string> metadata) {

            metadata["__qualifiedNameTS"] = "String:GroupByExpandStateEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Lists __marshalByValue but has neither __skipSuffix nor __isPlainObject, which sets
            // it apart from the grid state types.
            metadata["__marshalByValue"] = "Boolean";
            // An array descriptor with element type WebGroupByExpandStateDescription and alias
            // GroupByExpandState. Because of this entry, EnsureMetadata registers that element
            // type's metadata.
            metadata["Detail"] = "Array:WebGroupByExpandStateDescription:GroupByExpandState";

        }
        
        /// <summary>
        /// Both context calls run on every invocation, keyed by the string the description's Type
        /// returns.
        /// </summary>
        public static void Register(TypeDescriptionContext context){
        
            EnsureMetadata(context);
        
            context.RegisterDescriptionConstructor("WebGroupByExpandStateEventArgs", () => {
                return new WebGroupByExpandStateEventArgsDescription();
            });
        
            context.Register("WebGroupByExpandStateEventArgs", _metadata);
            
        }
    }
}
