/*
 * Registers the custom contour value resolver description. The contour resolver base is registered
 * first, then this type's metadata, factory and type entry. Besides the inherited entries, the
 * table adds one event-reference property and an @args key that names the event-args type.
 * EnsureMetadata also registers that event-args type, so its description exists alongside.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    public class CustomContourValueResolverDescriptionMetadata
    {
        static CustomContourValueResolverDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Same lazy fill and seen check as the other metadata classes, plus a dependent
        /// registration.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CustomContourValueResolverDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
            // Reached only when HasMetadata returned false, and only after MarkSeen, so a later
            // call on a context that already has this dictionary does not repeat it.
            CustomContourValueResolverEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            ContourValueResolverDescriptionMetadata.FillMetadata(metadata);
            metadata["GetCustomContourValuesRef"] = "EventRef:CustomContourValueResolverEventHandler:getCustomContourValues";
            // Names the args type for the event reference above; it is the same name under which
            // the args type registers itself.
            metadata["GetCustomContourValuesRef@args"] = "CustomContourValueResolverEventArgs";
        }

        /// <summary>
        /// Register the CustomContourValueResolver type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            ContourValueResolverDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("CustomContourValueResolver", () => { return new CustomContourValueResolverDescription(); });
            context.Register("CustomContourValueResolver", _metadata);
        }
    }
}
