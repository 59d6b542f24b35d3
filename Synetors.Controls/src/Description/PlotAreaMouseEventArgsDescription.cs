/*
 * Describes a mouse event in a chart's plot area: two positions, a flag for whether a manipulation
 * is in progress, and the viewer. It matches the mouse-button description except for the flag name
 * and the "Point" position type. On the first sighting in a context, EnsureMetadata also registers
 * the SeriesViewer description that the Viewer metadata refers to, before this type's constructor
 * and metadata are registered.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PlotAreaMouseEventArgsDescription : Synetors.Controls.Description.Description
    {
        private Synetors.Controls.Description.PointDescription _chartPosition;
        private Synetors.Controls.Description.PointDescription _plotAreaPosition;
        /// <summary>
        /// Its key "IsDuringManipulation" differs from the button variant's "ManipulationOccurred",
        /// so the two args types do not share a flag key.
        /// </summary>
        private bool _isDuringManipulation;
        private Synetors.Controls.Description.SeriesViewerDescription _viewer;
        public virtual string Type
        {
            get { return "PlotAreaMouseEventArgs"; }
        }
        public PlotAreaMouseEventArgsDescription() { }
        [System.Runtime.CompilerServices.ClientNameAttribute("chartPosition")]
        public Synetors.Controls.Description.PointDescription ChartPosition
        {
            get { return _chartPosition; }
            set { _chartPosition = value; this.MarkDirty("ChartPosition"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPosition")]
        public Synetors.Controls.Description.PointDescription PlotAreaPosition
        {
            get { return _plotAreaPosition; }
            set { _plotAreaPosition = value; this.MarkDirty("PlotAreaPosition"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("isDuringManipulation")]
        public bool IsDuringManipulation
        {
            get { return _isDuringManipulation; }
            set { _isDuringManipulation = value; this.MarkDirty("IsDuringManipulation"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("viewer")]
        public Synetors.Controls.Description.SeriesViewerDescription Viewer
        {
            get { return _viewer; }
            set { _viewer = value; this.MarkDirty("Viewer"); }
        }
    }
    public class PlotAreaMouseEventArgsDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // Placed after MarkSeen and skipped when the context already has this metadata, so a
            // second Register call does not repeat the SeriesViewer registration.
            Synetors.Controls.Description.SeriesViewerDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Both positions are typed "Point" here, while the mouse-button args use "PixelPoint"
            // for the same PointDescription fields.
            metadata["ChartPosition"] = "Point";
            metadata["PlotAreaPosition"] = "Point";
            metadata["IsDuringManipulation"] = "Boolean";
            metadata["Viewer"] = "ExportedType:SeriesViewer";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PlotAreaMouseEventArgs", () => { return new PlotAreaMouseEventArgsDescription(); });
            context.Register("PlotAreaMouseEventArgs", _metadata);
        }    }
}
