/*
 * Registers the description of the arguments for the custom contour values event. The type has no
 * base metadata. FillMetadata writes only its single entry, which types ContourValues as an array
 * of doubles. Register therefore goes straight to the lazy fill, the factory and the type entry.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: The args for the CustomContourValueResolver.GetCustomContourValues event.
    /// </summary>
    public class CustomContourValueResolverEventArgsDescriptionMetadata
    {
        static CustomContourValueResolverEventArgsDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Filled on the first call only; later calls reuse the same dictionary.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CustomContourValueResolverEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Matches the double[] ContourValues property of the description class.
            metadata["ContourValues"] = "Array:double";
        }

        /// <summary>
        /// Register the CustomContourValueResolverEventArgs type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // This name matches the Type property of the description and the @args value in the
            // resolver's table.
            context.RegisterDescriptionConstructor("CustomContourValueResolverEventArgs", () => { return new CustomContourValueResolverEventArgsDescription(); });
            context.Register("CustomContourValueResolverEventArgs", _metadata);
        }
    }
}
