/*
 * Supplies the property-type table for GeographicScatterAreaSeries and registers it, with a
 * constructor for its description object, on a TypeDescriptionContext. Register first registers
 * the GeographicXYTriangulatingSeries metadata. EnsureMetadata then builds the shared table and
 * registers the color scale and event-args types. Last, the constructor and table are registered
 * under the type name.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description 
{
    public class GeographicScatterAreaSeriesDescriptionMetadata
    {
        /// <summary>
        /// Built on the first EnsureMetadata call, then shared by every context that registers this
        /// type.
        /// </summary>
        private static Dictionary<string, string> _metadata = null;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // If the context already reports this table, the dependency registrations below are
            // skipped.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);

            ColorScaleDescriptionMetadata.Register(context);
            TriangulationStatusEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicXYTriangulatingSeriesDescriptionMetadata.FillMetadata(metadata);
            // Base entries go in first, so any key assigned below replaces a base entry of the
            // same name.
            metadata["ColorMemberPath"] = "String";
            metadata["ColorScale"] = "ExportedType:ColorScale";
            metadata["ActualColorScale"] = "ExportedType:ColorScale";
            metadata["TriangulationStatusChangedRef"] = "EventRef:TriangulationStatusEventHandler:triangulationStatusChanged";
            metadata["TriangulationStatusChangedRef@args"] = "TriangulationStatusEventArgs";

        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicXYTriangulatingSeriesDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("GeographicScatterAreaSeries", () => { return new GeographicScatterAreaSeriesDescription(); });

            context.Register("GeographicScatterAreaSeries", _metadata);
        }
    }
}
