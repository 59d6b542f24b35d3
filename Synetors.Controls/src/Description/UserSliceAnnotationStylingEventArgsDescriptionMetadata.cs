/*
 * Registers the slice styling event-args type, whose table has a single key, Annotation, that
 * refers to the UserSliceAnnotation type by name. Unlike the annotation metadata classes, it runs
 * no base Register up front. Instead, EnsureMetadata registers the slice annotation type, but only
 * on the path where the context had not already reported this table.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    public class UserSliceAnnotationStylingEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            Synetors.Controls.Description.UserSliceAnnotationDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // There is no base FillMetadata call and no @names key, because this ExportedType
            // value names a registered type rather than a string choice.
            metadata["Annotation"] = "ExportedType:UserSliceAnnotation";
        }

        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("UserSliceAnnotationStylingEventArgs", () => new Synetors.Controls.Description.UserSliceAnnotationStylingEventArgsDescription());context.Register("UserSliceAnnotationStylingEventArgs", _metadata);
        }
    }
}
#pragma warning restore 1591
