/*
 * Registers GeographicHighDensityScatterSeriesDescription under GeographicHighDensityScatterSeries
 * with a constructor and a property-type table. Register registers the GeographicMapSeriesHost
 * base first. EnsureMetadata then fills the static table once and registers
 * ProgressiveLoadStatusEventArgs, which the event entry names as its arguments type. The
 * constructor and table registration follow.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="GeographicHighDensityScatterSeriesDescription" />
    /// </summary>
    public class GeographicHighDensityScatterSeriesDescriptionMetadata
    {
        /// <summary>
        /// Shared across contexts: it is filled only while still null, so later calls reuse the
        /// same entries.
        /// </summary>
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
            // Follows MarkSeen, so if registering the args type leads back into this class, the
            // HasMetadata check returns before repeating the work.
            ProgressiveLoadStatusEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
            metadata["LatitudeMemberPath"] = "String";
            metadata["LongitudeMemberPath"] = "String";
            metadata["UseBruteForce"] = "Boolean";
            metadata["ProgressiveLoad"] = "Boolean";
            // The heat bounds are doubles, while PointExtent and ProgressiveStatus below are ints,
            // matching the int and double fields of the description class.
            metadata["HeatMinimum"] = "Number:double";
            metadata["HeatMaximum"] = "Number:double";
            metadata["HeatMinimumColor"] = "Color";
            metadata["HeatMaximumColor"] = "Color";
            metadata["PointExtent"] = "Number:int";
            metadata["ProgressiveStatus"] = "Number:int";
            // The @args key on the next line pairs this event entry with the args type registered
            // in EnsureMetadata.
            metadata["ProgressiveLoadStatusChangedRef"] = "EventRef:EventHandler:progressiveLoadStatusChanged";
            metadata["ProgressiveLoadStatusChangedRef@args"] = "ProgressiveLoadStatusEventArgs";
        }

        /// <summary>
        /// Registers the metadata for GeographicHighDensityScatterSeriesDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            GeographicMapSeriesHostDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GeographicHighDensityScatterSeries", () => new GeographicHighDensityScatterSeriesDescription());
            context.Register("GeographicHighDensityScatterSeries", _metadata);
        }
    }
}
