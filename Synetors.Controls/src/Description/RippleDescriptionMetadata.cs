/*
 * Describes the "Ripple" type to a TypeDescriptionContext. The map holds one property entry for
 * each property of RippleDescription, plus a "__qualifiedNameTS" entry. Register builds the map
 * once, registers a constructor for RippleDescription, and then registers the map, always in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using Synetors;
using Synetors.Controls;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Provides a 
    /// class that describes the types for ripple description.
    /// </summary>
    public class RippleDescriptionMetadata
    {
        #region Members

        /// <summary>
        /// Null until the first EnsureMetadata call; the map is then shared by every context.
        /// </summary>
        private static Dictionary<string, string> _metadata; // items: names; value: info

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The map is built only on the first call.
            if (RippleDescriptionMetadata._metadata == null)
            {
                RippleDescriptionMetadata._metadata = new Dictionary<string, string>(StringComparer.Ordinal);
                RippleDescriptionMetadata.FillMetadata(RippleDescriptionMetadata._metadata);
            }	
            // When the context already reports this map, MarkSeen is skipped.
            if (context.HasMetadata(RippleDescriptionMetadata._metadata))
                return;			
            // Reached only when HasMetadata returned false.
            context.MarkSeen(RippleDescriptionMetadata._metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata) // items: names; value: info
        {
            // This key has no matching property on RippleDescription; its value uses the "String:"
            // kind.
            metadata["__qualifiedNameTS"] = "String:XRipple";
            // Data-reference entry with an alias prefix; on RippleDescription the property is a
            // string.
            metadata["EventSourceRef"] = "(w:EventSource,p:EventSource)DataRef";
            // The four colour entries are "Brush", but RippleDescription stores all four as
            // strings.
            metadata["RippleColor"] = "Brush";
            metadata["HoverColor"] = "Brush";
            metadata["ActualHoverColor"] = "Brush";
            metadata["ActualRippleColor"] = "Brush";
            metadata["RippleDuration"] = "Number:double";
            metadata["IsDisabled"] = "Boolean";
            metadata["IsCentered"] = "Boolean";
            metadata["IsHoverEnabled"] = "Boolean";
        }

		/// <summary>
		/// Registers the specified context.
		/// </summary>
		/// <param name="context">The context.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// Must run before the map is passed below, because the field is null until it is first
			// built.
			RippleDescriptionMetadata.EnsureMetadata(context);
            
			context.RegisterDescriptionConstructor("Ripple",BuildDescription);
            
			context.Register("Ripple", RippleDescriptionMetadata._metadata);
		}

		/// <summary>
		/// Returns a new RippleDescription on every call.
		/// </summary>
		static private object BuildDescription()
		{
			return new RippleDescription();
		}

 		#endregion
    }
}
