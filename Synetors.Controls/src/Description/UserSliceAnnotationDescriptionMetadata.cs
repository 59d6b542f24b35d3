/*
 * Registers the slice annotation type. Its table is a separate copy filled entirely from the
 * shape-annotation entries, since the slice description adds no properties. Register runs the
 * shape registration, which itself runs the axis one, then prepares this table, then registers a
 * constructor and the table under "UserSliceAnnotation".
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    public class UserSliceAnnotationDescriptionMetadata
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
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            Synetors.Controls.Description.UserShapeAnnotationDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.UserShapeAnnotationDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The constructor is registered before the table, and the lambda creates a new
            // UserSliceAnnotationDescription each time it is invoked.
            context.RegisterDescriptionConstructor("UserSliceAnnotation", () => new Synetors.Controls.Description.UserSliceAnnotationDescription());context.Register("UserSliceAnnotation", _metadata);
        }
    }
}
#pragma warning restore 1591
