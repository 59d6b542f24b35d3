/*
 * Registers GeographicContourLineSeriesDescription with a type-description context. Register first
 * registers the GeographicXYTriangulatingSeries base. EnsureMetadata then builds the static
 * property table and registers the three described types it references. Finally the constructor
 * and the table are registered under GeographicContourLineSeries. The table is created once and
 * shared by all contexts.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="GeographicContourLineSeriesDescription" />
    /// </summary>
    public class GeographicContourLineSeriesDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // avoid infinite recursion in files with one Description class
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            // One Register call per type the table references: ValueBrushScale for both fill-scale
            // entries, ContourValueResolver for ValueResolver, and TriangulationStatusEventArgs
            // for the event's @args entry.
            ValueBrushScaleDescriptionMetadata.Register(context);
            ContourValueResolverDescriptionMetadata.Register(context);
            TriangulationStatusEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Inherited entries are written first, so a key assigned below replaces any base value
            // of the same name.
            GeographicXYTriangulatingSeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["ValueMemberPath"] = "String";
            metadata["FillScale"] = "ExportedType:ValueBrushScale";
            metadata["ActualFillScale"] = "ExportedType:ValueBrushScale";
            metadata["ValueResolver"] = "ExportedType:ContourValueResolver";
            metadata["TriangulationStatusChangedRef"] = "EventRef:TriangulationStatusEventHandler:triangulationStatusChanged";
            metadata["TriangulationStatusChangedRef@args"] = "TriangulationStatusEventArgs";
        }

        /// <summary>
        /// Registers the metadata for GeographicContourLineSeriesDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            GeographicXYTriangulatingSeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GeographicContourLineSeries", () => new GeographicContourLineSeriesDescription());
            // _metadata is non-null here because EnsureMetadata ran just above.
            context.Register("GeographicContourLineSeries", _metadata);
        }
    }
}
