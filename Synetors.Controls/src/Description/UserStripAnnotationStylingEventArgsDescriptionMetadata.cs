/*
 * Registers the strip styling event-args type, whose table holds only the Annotation key, naming
 * the UserStripAnnotation type. It runs no base Register first. EnsureMetadata marks this table
 * seen and then registers the strip annotation type, but only when the context had not already
 * reported the table.
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    public class UserStripAnnotationStylingEventArgsDescriptionMetadata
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
            Synetors.Controls.Description.UserStripAnnotationDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // This is a type reference by registered name, without the string: form or the @names
            // list that choice properties use.
            metadata["Annotation"] = "ExportedType:UserStripAnnotation";
        }

        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("UserStripAnnotationStylingEventArgs", () => new Synetors.Controls.Description.UserStripAnnotationStylingEventArgsDescription());context.Register("UserStripAnnotationStylingEventArgs", _metadata);
        }
    }
}
#pragma warning restore 1591
