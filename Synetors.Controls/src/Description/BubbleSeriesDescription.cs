#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Charts;
using Synetors.Shared;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes a Bubble Series.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    [System.Runtime.CompilerServices.DontHideAttribute]
    public class BubbleSeriesDescription : ScatterBaseDescription {
        /// <summary>
        /// Gets the type of description.
        /// </summary>

        public override string Type {
            // This string must match the key used in BubbleSeriesDescriptionMetadata.Register,
            // because the factory and the metadata are looked up by this type name.
            get {
                return "BubbleSeries";
            }
        }

        /// <summary>
        /// Initializes a new instance of BubbleSeriesDescription.
        /// </summary>
        public  BubbleSeriesDescription() {}


        /// <summary>
        /// Every setter in this class stores the value and then calls MarkDirty with the property
        /// name. There is no equality check, so assigning an unchanged value still flags the
        /// property as modified.
        /// </summary>
        private string _radiusMemberPath;
        /// <summary>
        /// Gets or sets the name of the item data source member that contains the bubble area size for each bubble data point.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberPath")]
        public string RadiusMemberPath {
            get {
                return _radiusMemberPath;
            }
            set {
                // Assign before MarkDirty so anything that reacts to the dirty flag reads the new
                // value.
                _radiusMemberPath = value; 
                MarkDirty("RadiusMemberPath");
            }
        }

        /// <summary>
        /// A null RadiusScale is stored and flagged like any other value. The metadata records this
        /// property as set in code on several front-ends.
        /// </summary>
        private SizeScaleDescription _radiusScale;
        /// <summary>
        /// Gets or sets a size scale for determining the bubble area sizes from the values in the RadiusMemberPath data member.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("radiusScale")]
        public SizeScaleDescription RadiusScale {
            get {
                return _radiusScale;
            }
            set {
                _radiusScale = value; 
                MarkDirty("RadiusScale");
            }
        }

        private string _labelMemberPath;
        /// <summary>
        /// Gets or sets an item data source member that serves as labels for the bubble data points.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("labelMemberPath")]
        public string LabelMemberPath {
            get {
                return _labelMemberPath;
            }
            set {
                _labelMemberPath = value; 
                MarkDirty("LabelMemberPath");
            }
        }

        private string _fillMemberPath;
        /// <summary>
        /// Gets or sets an item data source member from which to read fill values for the bubble data points.
        /// </summary>
        /// <remarks>
        ///  Use this property to provide fill colors for individual data points.
        /// </remarks>
        [System.Runtime.CompilerServices.ClientNameAttribute("fillMemberPath")]
        public string FillMemberPath {
            get {
                return _fillMemberPath;
            }
            set {
                _fillMemberPath = value; 
                MarkDirty("FillMemberPath");
            }
        }

        private BrushScaleDescription _fillScale;
        /// <summary>
        /// Gets or sets a brush scale through which to translate the colors.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("fillScale")]
        public BrushScaleDescription FillScale {
            get {
                return _fillScale;
            }
            set {
                _fillScale = value; 
                MarkDirty("FillScale");
            }
        }

        /// <summary>
        /// Defaults to false until it is assigned, and only an assigned value is flagged as
        /// modified.
        /// </summary>
        private bool _fillScaleUseGlobalValues;
        /// <summary>
        /// Gets or sets whether fill values for all bubble series on a context should be considered together.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("fillScaleUseGlobalValues")]
        public bool FillScaleUseGlobalValues {
            get {
                return _fillScaleUseGlobalValues;
            }
            set {
                _fillScaleUseGlobalValues = value; 
                MarkDirty("FillScaleUseGlobalValues");
            }
        }

        private bool _markerOutlineUsesFillScale;
        /// <summary>
        /// Gets or sets whether the marker outline brush should be set with the scale set with FillScale.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("markerOutlineUsesFillScale")]
        public bool MarkerOutlineUsesFillScale {
            get {
                return _markerOutlineUsesFillScale;
            }
            set {
                _markerOutlineUsesFillScale = value; 
                MarkDirty("MarkerOutlineUsesFillScale");
            }
        }

        /// <summary>
        /// Defaults to 0.0. The setter accepts any double, including NaN and negative values.
        /// </summary>
        private double _markerOutlineBrightness;
        /// <summary>
        /// Gets or sets a value to use to change the brightness of the MarkerOutline color
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("markerOutlineBrightness")]
        public double MarkerOutlineBrightness {
            get {
                return _markerOutlineBrightness;
            }
            set {
                _markerOutlineBrightness = value; 
                MarkDirty("MarkerOutlineBrightness");
            }
        }

        private double _markerBrushBrightness;
        /// <summary>
        /// Gets or sets a value to use to change the brightness of the MarkerBrushes color.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("markerBrushBrightness")]
        public double MarkerBrushBrightness {
            get {
                return _markerBrushBrightness;
            }
            set {
                _markerBrushBrightness = value; 
                MarkDirty("MarkerBrushBrightness");
            }
        }
        private bool _radiusScaleUseGlobalValues;
        /// <summary>
        /// Gets or sets a value indicating whether the values in the RadiusMemberPath property across all series on a context shall be considered together when calculating the size scaling.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("radiusScaleUseGlobalValues")]
        public bool RadiusScaleUseGlobalValues {
            get {
                return _radiusScaleUseGlobalValues;
            }
            set {
                _radiusScaleUseGlobalValues = value; 
                MarkDirty("RadiusScaleUseGlobalValues");
            }
        }

        /// <summary>
        /// Stored as a plain member name. The setter does not check it against RadiusMemberPath.
        /// </summary>
        private string _radiusMemberAsLegendLabel;
        /// <summary>
        /// Gets or sets a data member whose values are displayed in the legend item labels.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberAsLegendLabel")]
        public string RadiusMemberAsLegendLabel {
            get {
                return _radiusMemberAsLegendLabel;
            }
            set {
                _radiusMemberAsLegendLabel = value; 
                MarkDirty("RadiusMemberAsLegendLabel");
            }
        }

        private string _fillMemberAsLegendLabel;
        /// <summary>
        /// Gets or sets a data member whose values are displayed in the legend item labels.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("fillMemberAsLegendLabel")]
        public string FillMemberAsLegendLabel {
            get {
                return _fillMemberAsLegendLabel;
            }
            set {
                _fillMemberAsLegendLabel = value; 
                MarkDirty("FillMemberAsLegendLabel");
            }
        }

        private string _radiusMemberAsLegendUnit;
        /// <summary>
        /// Gets or sets a data member whose values are displayed next to the legend item labels.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberAsLegendUnit")]
        public string RadiusMemberAsLegendUnit {
            get {
                return _radiusMemberAsLegendUnit;
            }
            set {
                _radiusMemberAsLegendUnit = value; 
                MarkDirty("RadiusMemberAsLegendUnit");
            }
        }

        private string _fillMemberAsLegendUnit;
        /// <summary>
        /// Gets or sets a data member whose values are displayed next to the legend item labels.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("fillMemberAsLegendUnit")]
        public string FillMemberAsLegendUnit {
            get {
                return _fillMemberAsLegendUnit;
            }
            set {
                _fillMemberAsLegendUnit = value; 
                MarkDirty("FillMemberAsLegendUnit");
            }
        }
    }

    /// <summary>
    /// Builds this type's metadata dictionary once per process, then registers it with each
    /// context. The same dictionary instance is handed to every context.
    /// </summary>
    public class BubbleSeriesDescriptionMetadata {      private static Dictionary<string, string> _metadata;    
        private static void EnsureMetadata(TypeDescriptionContext context) {
            // The dictionary is created lazily on first use and then kept in a static field for
            // all later contexts.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>(); 
                FillMetadata(_metadata);
            }
            // A context that has already seen this dictionary has already registered the dependent
            // scale types, so the method stops here.
            if (context.HasMetadata(_metadata))
                return;
            // Mark the dictionary as seen before registering the dependent types. If registration
            // leads back to this type, the check above then ends the recursion.
            context.MarkSeen(_metadata);


	        // Register the types named by the ExportedType entries for RadiusScale and FillScale,
	        // so the context can resolve them.
	        SizeScaleDescriptionMetadata.Register(context);
	        BrushScaleDescriptionMetadata.Register(context);
        }        
        /// <summary>
        /// Fills the map from property name to type tag. The base scatter entries are written
        /// first, so an entry below with the same key replaces the inherited one.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            ScatterBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["RadiusMemberPath"] = "String";
            // The "ExportedType:" prefix names another registered description type, rather than a
            // primitive type.
            metadata["RadiusScale"] = "ExportedType:SizeScale";
            // A key of the form "Property@mustSetInCode" holds a semicolon-separated list of
            // front-ends. It is a separate key and not a property.
            metadata["RadiusScale@mustSetInCode"] = "WebComponents;Blazor;React;Angular";
            metadata["LabelMemberPath"] = "String";
            metadata["FillMemberPath"] = "String";
            metadata["FillScale"] = "ExportedType:BrushScale";
            metadata["FillScale@mustSetInCode"] = "WebComponents;Blazor;React;Angular";
            metadata["FillScaleUseGlobalValues"] = "Boolean";
            metadata["MarkerOutlineUsesFillScale"] = "Boolean";
            // "Number:double" tags a double-valued property. Booleans use "Boolean" and text uses
            // "String".
            metadata["MarkerOutlineBrightness"] = "Number:double";
            metadata["MarkerBrushBrightness"] = "Number:double";
            metadata["RadiusScaleUseGlobalValues"] = "Boolean";
            metadata["RadiusMemberAsLegendLabel"] = "String";
            metadata["FillMemberAsLegendLabel"] = "String";
            metadata["RadiusMemberAsLegendUnit"] = "String";
            metadata["FillMemberAsLegendUnit"] = "String";
        }        
        /// <summary>
        /// Registers the base type first, then this type's metadata and factory. A context can call
        /// this more than once, because EnsureMetadata skips work it has already done.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // register the object base metadata
            ScatterBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The factory and the metadata share the key "BubbleSeries", which is also the Type
            // value.
            context.RegisterDescriptionConstructor("BubbleSeries", () => { return new BubbleSeriesDescription(); });
            context.Register("BubbleSeries", _metadata);
        }
    }
} // namespace Synetors.Controls.Description
    
#pragma warning restore 1591
