/*
 * Describes LegendMouseButtonEventArgs for a TypeDescriptionContext. FillMetadata maps each
 * property name to a type string, and EnsureMetadata builds that map once and records it with the
 * context. Register then adds a description factory and the map under the type name.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LegendMouseButtonEventArgsDescription.</summary>
    public class LegendMouseButtonEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Returning here skips only MarkSeen; Register still registers the constructor and the
            // map again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["Handled"] = "Boolean";
            // The two Ref properties are strings in the description class, but here they are
            // listed with DataRef type strings rather than String.
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
            metadata["LegendItemRef"] = "(w:LegendItem,p:LegendItem)DataRef";
        }
        
        /// <summary>Registers the describers for LegendMouseButtonEventArgsDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LegendMouseButtonEventArgs", delegate() { return new LegendMouseButtonEventArgsDescription(); });
            context.Register("LegendMouseButtonEventArgs", _metadata);
        }
    }
}
