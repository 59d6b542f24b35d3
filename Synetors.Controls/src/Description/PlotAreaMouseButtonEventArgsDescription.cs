/*
 * Describes a mouse-button event in a chart's plot area: two positions, a manipulation flag and
 * the viewer that raised it. Its metadata marks both positions as "PixelPoint" and the viewer as
 * an exported SeriesViewer. When a context sees this metadata for the first time, registration
 * also registers the SeriesViewer description, so the type that the Viewer property names can be
 * resolved in that same context.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PlotAreaMouseButtonEventArgsDescription : Synetors.Controls.Description.Description
    {
        /// <summary>
        /// Both position fields use PointDescription, but the metadata types them as "PixelPoint",
        /// not as "Point".
        /// </summary>
        private Synetors.Controls.Description.PointDescription _chartPosition;
        private Synetors.Controls.Description.PointDescription _plotAreaPosition;
        private bool _manipulationOccurred;
        /// <summary>
        /// Holds a nested description, not a plain value; assigning a new one marks "Viewer" dirty,
        /// but changes made inside the nested object do not pass through this setter.
        /// </summary>
        private Synetors.Controls.Description.SeriesViewerDescription _viewer;
        public virtual string Type
        {
            get { return "PlotAreaMouseButtonEventArgs"; }
        }
        public PlotAreaMouseButtonEventArgsDescription() { }
        [System.Runtime.CompilerServices.ClientNameAttribute("chartPosition")]
        public Synetors.Controls.Description.PointDescription ChartPosition
        {
            get { return _chartPosition; }
            // No null check, so null can be stored and marked dirty like any other value.
            set { _chartPosition = value; this.MarkDirty("ChartPosition"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPosition")]
        public Synetors.Controls.Description.PointDescription PlotAreaPosition
        {
            get { return _plotAreaPosition; }
            set { _plotAreaPosition = value; this.MarkDirty("PlotAreaPosition"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("manipulationOccurred")]
        public bool ManipulationOccurred
        {
            get { return _manipulationOccurred; }
            set { _manipulationOccurred = value; this.MarkDirty("ManipulationOccurred"); }
        }
        [System.Runtime.CompilerServices.ClientNameAttribute("viewer")]
        public Synetors.Controls.Description.SeriesViewerDescription Viewer
        {
            get { return _viewer; }
            set { _viewer = value; this.MarkDirty("Viewer"); }
        }
    }
    public class PlotAreaMouseButtonEventArgsDescriptionMetadata {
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
            // Runs only on the first sighting in a context, after MarkSeen. If HasMetadata reports
            // what MarkSeen records, a registration chain that leads back here stops at the check
            // above.
            Synetors.Controls.Description.SeriesViewerDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // The mouse-move variant of these args types the same PointDescription fields as
            // "Point".
            metadata["ChartPosition"] = "PixelPoint";
            metadata["PlotAreaPosition"] = "PixelPoint";
            metadata["ManipulationOccurred"] = "Boolean";
            // Names SeriesViewer as an exported type, which is why EnsureMetadata registers the
            // SeriesViewer metadata.
            metadata["Viewer"] = "ExportedType:SeriesViewer";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PlotAreaMouseButtonEventArgs", () => { return new PlotAreaMouseButtonEventArgsDescription(); });
            context.Register("PlotAreaMouseButtonEventArgs", _metadata);
        }    }
}
