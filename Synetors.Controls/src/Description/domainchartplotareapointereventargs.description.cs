/*
 * Describes pointer event arguments for a chart plot area as a single position, held as a
 * PointDescription. It registers the description's metadata and constructor under the key
 * "DomainChartPlotAreaPointerEventArgs", using a metadata dictionary built lazily once and shared
 * across contexts.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization.Json;

    [DontHide]
    [DontObfuscate]
    public class DomainChartPlotAreaPointerEventArgsDescription : Description
    {
        
        public virtual string Type{
            get {
                return "DomainChartPlotAreaPointerEventArgs";
            }
        }



        
        public DomainChartPlotAreaPointerEventArgsDescription() : base()
        {
        
        }


        /// <summary>
        /// Holds a reference to a PointDescription. Changes made inside that point do not run this
        /// setter, so only assigning a different point marks PlotAreaPosition dirty.
        /// </summary>
        private PointDescription _plotAreaPosition;
        /**
         * Gets The plot area position.
         */
        [ClientName("plotAreaPosition")]
        public PointDescription PlotAreaPosition
        {
            get
            {
                return _plotAreaPosition;
            }
            set
            {
                _plotAreaPosition = value;
                MarkDirty("PlotAreaPosition");
            }
        }
    }

    public class DomainChartPlotAreaPointerEventArgsDescriptionMetadata {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared dictionary once, then marks it seen for a context that does not already
        /// report it.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (DomainChartPlotAreaPointerEventArgsDescriptionMetadata._metadata == null) {
                DomainChartPlotAreaPointerEventArgsDescriptionMetadata._metadata = new Dictionary<string, string>();
                FillMetadata(DomainChartPlotAreaPointerEventArgsDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(DomainChartPlotAreaPointerEventArgsDescriptionMetadata._metadata)) {
                return;
            }

            context.MarkSeen(DomainChartPlotAreaPointerEventArgsDescriptionMetadata._metadata);



        }

        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // The position is described as Point in the metadata.
            metadata["PlotAreaPosition"]= "Point";
        }

        /// <summary>
        /// Registers the type with the given <see cref="TypeDescriptionContext"/>.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // EnsureMetadata assigns _metadata before context.Register receives it. The lambda
            // creates a fresh description for this key.
            EnsureMetadata(context); context.RegisterDescriptionConstructor("DomainChartPlotAreaPointerEventArgs", () => new DomainChartPlotAreaPointerEventArgsDescription()); context.Register("DomainChartPlotAreaPointerEventArgs", _metadata);
        }
    }
}
