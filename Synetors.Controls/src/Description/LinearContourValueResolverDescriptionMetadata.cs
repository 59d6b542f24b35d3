/*
 * Describes LinearContourValueResolver for a TypeDescriptionContext. The map starts with every
 * entry of the ContourValueResolver map and then adds ValueCount. Register registers the base
 * resolver before this type.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>The describer for LinearContourValueResolverDescription.</summary>
    public class LinearContourValueResolverDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Builds the map lazily on the first call and reuses it afterwards, so the base entries
        /// are written into it only that once.
        /// </summary>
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
            Synetors.Controls.Description.ContourValueResolverDescriptionMetadata.FillMetadata(metadata);
            // Tagged as an int number, matching the int field in the description class.
            metadata["ValueCount"] = "Number:int";
        }
        
        /// <summary>Registers the describers for LinearContourValueResolverDescription.</summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Runs on every call, before this type's own registration.
            Synetors.Controls.Description.ContourValueResolverDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("LinearContourValueResolver", delegate() { return new LinearContourValueResolverDescription(); });
            context.Register("LinearContourValueResolver", _metadata);
        }
    }
}
