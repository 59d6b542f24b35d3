/*
 * Describes LinearGraphRange for a TypeDescriptionContext with no base type. FillMetadata writes
 * every entry itself, EnsureMetadata builds the static map once and marks it seen, and Register
 * adds a factory and the map under "LinearGraphRange".
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LinearGraphRangeDescription.</summary>
    public class LinearGraphRangeDescriptionMetadata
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
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Name is listed in addition to the nine properties that LinearGraphRangeDescription
            // declares.
            metadata["Name"] = "String";
            // Both paint entries use the Brush tag, while the description stores them as strings.
            metadata["Brush"] = "Brush";
            metadata["Outline"] = "Brush";
            // All seven numeric entries use Number:double, matching their Double fields.
            metadata["StartValue"] = "Number:double";
            metadata["EndValue"] = "Number:double";
            metadata["InnerStartExtent"] = "Number:double";
            metadata["InnerEndExtent"] = "Number:double";
            metadata["OuterStartExtent"] = "Number:double";
            metadata["OuterEndExtent"] = "Number:double";
            metadata["StrokeThickness"] = "Number:double";
        }
        
        /// <summary>Registers the describers for LinearGraphRangeDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Must run before the registrations below: _metadata stays null until EnsureMetadata
            // has built it.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LinearGraphRange", delegate() { return new LinearGraphRangeDescription(); });
            context.Register("LinearGraphRange", _metadata);
        }
    }
}
