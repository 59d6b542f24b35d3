/*
 * Registers LegendMouseEventArgs with a TypeDescriptionContext. A static map from property name to
 * type string is built on first use and marked as seen by the context. It is then registered along
 * with a factory that creates a new LegendMouseEventArgsDescription on each call.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LegendMouseEventArgsDescription.</summary>
    public class LegendMouseEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        /// <summary>
        /// Lists its own two entries rather than reusing the button variant's FillMetadata, so a
        /// change to either type string has to be made in both classes.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
            metadata["LegendItemRef"] = "(w:LegendItem,p:LegendItem)DataRef";
        }
        
        /// <summary>Registers the describers for LegendMouseEventArgsDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LegendMouseEventArgs", delegate() { return new LegendMouseEventArgsDescription(); });
            context.Register("LegendMouseEventArgs", _metadata);
        }
    }
}
