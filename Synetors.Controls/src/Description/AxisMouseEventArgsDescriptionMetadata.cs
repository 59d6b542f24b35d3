/*
 * Registers the axis mouse event type with a constructor and an eight-entry table built once per
 * process. The entries mirror the description properties: the reference strings get DataRef tags,
 * AxisValue is Number:double, AxisDateValue is Date and the three positions are Point. A context
 * that already reports this dictionary skips MarkSeen, but Register still runs the constructor and
 * name registration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    public partial class AxisMouseEventArgsDescriptionMetadata
        {
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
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
            // AxisRef's tag ends in ::object while LabelContextRef's does not; keep each tag
            // exactly as written when editing.
            metadata["AxisRef"] = "(w:Axis,p:Axis)DataRef::object";
            metadata["AxisValue"] = "Number:double";
            metadata["AxisDateValue"] = "Date";
            metadata["ChartPosition"] = "Point";
            metadata["PlotAreaPosition"] = "Point";
            metadata["WorldPosition"] = "Point";
            metadata["Label"] = "String";
            metadata["LabelContextRef"] = "(w:LabelContext,p:LabelContext)DataRef";
            }

        public static void Register(TypeDescriptionContext context)
            {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("AxisMouseEventArgs", () =>
                {
                return new AxisMouseEventArgsDescription();
                });
            context.Register("AxisMouseEventArgs", _metadata);
            }
        }
}
