/*
 * Registers the strip annotation type. Its table starts from every shape-annotation entry and adds
 * fourteen strip keys: ten plain typed entries, plus two display-mode choices with their @names
 * lists. Register runs the shape registration first, then builds the static table once, then
 * registers a constructor and the table under "UserStripAnnotation".
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    public class UserStripAnnotationDescriptionMetadata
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
            // The shape entries, which themselves begin with the axis entries, are copied first,
            // so the strip table contains all keys of both.
            Synetors.Controls.Description.UserShapeAnnotationDescriptionMetadata.FillMetadata(metadata);
            metadata["StartValue"] = "Number:double";
            metadata["StartLabel"] = "String";
            metadata["StartLabelColor"] = "Brush";
            metadata["StartLabelBackground"] = "Brush";
            metadata["StartLabelBorderColor"] = "Brush";
            metadata["EndValue"] = "Number:double";
            metadata["EndLabel"] = "String";
            metadata["EndLabelColor"] = "Brush";
            metadata["EndLabelBackground"] = "Brush";
            metadata["EndLabelBorderColor"] = "Brush";
            // The same descriptor and seven-name list as the inherited ValueDisplayMode, repeated
            // for each end so each end can be set on its own.
            metadata["StartValueDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            metadata["StartValueDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
            metadata["EndValueDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            metadata["EndValueDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
        }

        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.UserShapeAnnotationDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("UserStripAnnotation", () => new Synetors.Controls.Description.UserStripAnnotationDescription());context.Register("UserStripAnnotation", _metadata);
        }
    }
}
#pragma warning restore 1591
