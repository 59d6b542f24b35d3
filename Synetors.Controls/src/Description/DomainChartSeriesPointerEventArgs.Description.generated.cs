/*
 * Describes a DomainChartSeriesPointerEventArgs for a TypeDescriptionContext: a series, an item
 * reference, two points and a CancelSelection flag. Register fills a static map once and registers
 * a factory plus that map under the name Type returns. Unlike the indicator descriptions, this one
 * has no base registration. Its one dependency, the Series metadata, is registered inside
 * EnsureMetadata, and only when the context does not already report this map.
 */
namespace Synetors.Controls.Description {
    using System;
    using System.Runtime.CompilerServices;
    
    
    public class DomainChartSeriesPointerEventArgsDescriptionMetadata {
        /// <summary>
        /// Static, so the first call fills it and every later context gets the same dictionary
        /// instance.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The early return also skips the Series registration below, so a context that already
            // reports this map does not register its dependency a second time.
            if (context.HasMetadata(_metadata)) return;
            context.MarkSeen(_metadata);
            // This is called after MarkSeen. If the Series registration leads back here, the
            // HasMetadata check can stop at this point instead of recursing, provided the context
            // reports the map once it has been marked.
            SeriesDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // The Series type string names Series, which is why EnsureMetadata registers the
            // Series metadata; the property itself holds a SeriesDescription.
            metadata[ "Series" ] = "ExportedType:Series";
            // The property behind this entry is a plain string.
            metadata[ "ItemRef" ] = "(w:Item,p:Item)DataRef";
            // Both Point entries are backed by PointDescription properties.
            metadata[ "PlotAreaPosition" ] = "Point";
            metadata[ "WorldPosition" ] = "Point";
            metadata[ "CancelSelection" ] = "Boolean";
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DomainChartSeriesPointerEventArgs", () => { return new DomainChartSeriesPointerEventArgsDescription(); });
            context.Register("DomainChartSeriesPointerEventArgs", _metadata);
        }
    }

    [ DontHideAttribute ]
    [ DontObfuscateAttribute ]
    public class DomainChartSeriesPointerEventArgsDescription : Description {
        
        
        /// <summary>
        /// This literal must stay equal to the name used twice in Register.
        /// </summary>
        public virtual string Type { get { return "DomainChartSeriesPointerEventArgs"; } }
        
        public DomainChartSeriesPointerEventArgsDescription() {
        }
        
        
        private SeriesDescription _series;
        [ ClientName("series") ]
        public SeriesDescription Series {
            get {
                return _series;
            }
            set {
                _series = value;
                MarkDirty("Series");
            }
        }
        private string _itemRef;
        [ ClientName("itemRef") ]
        public string ItemRef {
            get {
                return _itemRef;
            }
            set {
                _itemRef = value;
                MarkDirty("ItemRef");
            }
        }
        private PointDescription _plotAreaPosition;
        [ ClientName("plotAreaPosition") ]
        public PointDescription PlotAreaPosition {
            get {
                return _plotAreaPosition;
            }
            set {
                _plotAreaPosition = value;
                MarkDirty("PlotAreaPosition");
            }
        }
        private PointDescription _worldPosition;
        [ ClientName("worldPosition") ]
        public PointDescription WorldPosition {
            get {
                return _worldPosition;
            }
            set {
                _worldPosition = value;
                MarkDirty("WorldPosition");
            }
        }
        private bool _cancelSelection;
        [ ClientName("cancelSelection") ]
        public bool CancelSelection {
            get {
                return _cancelSelection;
            }
            set {
                _cancelSelection = value;
                // Every property setter here stores the value and then passes MarkDirty the same
                // key that FillMetadata uses for it.
                MarkDirty("CancelSelection");
            }
        }
    }
}
