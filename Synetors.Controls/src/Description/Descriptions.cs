/*
 * Defines description objects for chart series, indicators, a size scale and a slice-click event
 * argument, and pairs each with a static metadata class that publishes its property types to a
 * TypeDescriptionContext. Each description setter stores the value and then passes the changed
 * property's name to MarkDirty. Each metadata class builds one static name-to-type dictionary on
 * first use, chaining to its base class's FillMetadata so inherited entries are written first. Its
 * Register registers the base type first, then its dependencies once per context, then a
 * constructor for concrete types and the dictionary under the type name. Module classes are
 * one-call entry points into that registration.
 */
namespace Synetors.Controls.Description
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Runtime.CompilerServices;
    using global::System.Threading;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Input;
    using global::System.Windows.Media;
    using global::Synetors;
    using global::Synetors.Controls;
    using global::Synetors.Controls.Charts;
    using global::Synetors.Controls.Gauges;
    using global::Synetors.Controls.Grids;
    using global::Synetors.Controls.Interactions;
    using global::Synetors.Controls.Map;
    using global::Synetors.Controls.Menus;
    using global::Synetors.Controls.Editors;
    using global::Synetors.Controls.Chat;
    using global::Synetors.Controls.QuadView;
    using global::System.Windows.Automation.Peers;

    /// <summary>
    /// Abstract property bag for shape-based series. Its metadata is registered under
    /// "ShapeSeriesBase", but no constructor is registered for it here, so its values reach a
    /// context only through concrete subclasses. Each setter passes the C# property name, not the
    /// camel-case ClientName, to MarkDirty, and that name matches the key used in
    /// ShapeSeriesBaseDescriptionMetadata.FillMetadata.
    /// </summary>
    [DontHide, DontObfuscate]
    public abstract class ShapeSeriesBaseDescription : SeriesDescription
    {
        private bool _isCustomShapeStyleAllowed;
        private bool _isCustomShapeMarkerStyleAllowed;
        private string _fillMemberPath;
        private BrushScaleDescription _fillScale;
        private bool _fillScaleUseGlobalValues;
        private string _actualItemSearchMode;
        private string _itemSearchMode;
        private int _itemSearchThreshold;
        private int _itemSearchPointsThreshold;
        private string _shapeMemberPath;
        private string _highlightedShapeMemberPath;
        private string _xAxisRef;
        private string _yAxisRef;
        private double _shapeFilterResolution;
        private string _assigningShapeStyle;
        private string _assigningShapeMarkerStyle;
        private string _styleShape;

        /// <summary>
        /// The returned name equals the key under which ShapeSeriesBaseDescriptionMetadata.Register
        /// stores this type's metadata; concrete subclasses override it again with their own name.
        /// </summary>
        public override string Type
        {
            get { return "ShapeSeriesBase"; }
        }

        [ClientName("isCustomShapeStyleAllowed")]
        public bool IsCustomShapeStyleAllowed
        {
            get {
                 return _isCustomShapeStyleAllowed; }
            // Every setter in this file has this shape: assign first, then call MarkDirty, so the
            // field already holds the new value when MarkDirty runs. There is no equality check,
            // so assigning the current value again still marks the property.
            set {
                _isCustomShapeStyleAllowed = value;
                MarkDirty("IsCustomShapeStyleAllowed"); }
        }


        [ClientName("isCustomShapeMarkerStyleAllowed")]
        public bool IsCustomShapeMarkerStyleAllowed
        {
            get {
                 return _isCustomShapeMarkerStyleAllowed; }
            set {
                _isCustomShapeMarkerStyleAllowed = value;
                MarkDirty("IsCustomShapeMarkerStyleAllowed"); }
        }


        [ClientName("fillMemberPath")]
        public string FillMemberPath
        {
            get {
                 return _fillMemberPath; }
            set {
                _fillMemberPath = value;
                MarkDirty("FillMemberPath"); }
        }


        [ClientName("fillScale")]
        public BrushScaleDescription FillScale
        {
            get {
                 return _fillScale; }
            set {
                _fillScale = value;
                MarkDirty("FillScale"); }
        }


        [ClientName("fillScaleUseGlobalValues")]
        public bool FillScaleUseGlobalValues
        {
            get {
                 return _fillScaleUseGlobalValues; }
            set {
                _fillScaleUseGlobalValues = value;
                MarkDirty("FillScaleUseGlobalValues"); }
        }


        /// <summary>
        /// Stored as a plain string. The metadata lists Auto, ClosestBoundingBox, ClosestShape,
        /// ClosestPointOnClosestShape and None as its names, but the setter stores any text as
        /// given, null included.
        /// </summary>
        [ClientName("actualItemSearchMode")]
        public string ActualItemSearchMode
        {
            get {
                 return _actualItemSearchMode; }
            set {
                _actualItemSearchMode = value;
                MarkDirty("ActualItemSearchMode"); }
        }


        [ClientName("itemSearchMode")]
        public string ItemSearchMode
        {
            get {
                 return _itemSearchMode; }
            set {
                _itemSearchMode = value;
                MarkDirty("ItemSearchMode"); }
        }


        /// <summary>
        /// Typed as Number:int in the metadata; the setter applies no range check, so zero and
        /// negative values are stored unchanged, and the same holds for ItemSearchPointsThreshold.
        /// </summary>
        [ClientName("itemSearchThreshold")]
        public int ItemSearchThreshold
        {
            get {
                 return _itemSearchThreshold; }
            set {
                _itemSearchThreshold = value;
                MarkDirty("ItemSearchThreshold"); }
        }


        [ClientName("itemSearchPointsThreshold")]
        public int ItemSearchPointsThreshold
        {
            get {
                 return _itemSearchPointsThreshold; }
            set {
                _itemSearchPointsThreshold = value;
                MarkDirty("ItemSearchPointsThreshold"); }
        }


        [ClientName("shapeMemberPath")]
        public string ShapeMemberPath
        {
            get {
                 return _shapeMemberPath; }
            set {
                _shapeMemberPath = value;
                MarkDirty("ShapeMemberPath"); }
        }


        [ClientName("highlightedShapeMemberPath")]
        public string HighlightedShapeMemberPath
        {
            get {
                 return _highlightedShapeMemberPath; }
            set {
                _highlightedShapeMemberPath = value;
                MarkDirty("HighlightedShapeMemberPath"); }
        }


        [ClientName("xAxisRef")]
        public string XAxisRef
        {
            get {
                 return _xAxisRef; }
            set {
                _xAxisRef = value;
                MarkDirty("XAxisRef"); }
        }


        [ClientName("yAxisRef")]
        public string YAxisRef
        {
            get {
                 return _yAxisRef; }
            set {
                _yAxisRef = value;
                MarkDirty("YAxisRef"); }
        }


        /// <summary>
        /// A double with no range check in the setter; the metadata types it as Number:double.
        /// </summary>
        [ClientName("shapeFilterResolution")]
        public double ShapeFilterResolution
        {
            get {
                 return _shapeFilterResolution; }
            set {
                _shapeFilterResolution = value;
                MarkDirty("ShapeFilterResolution"); }
        }


        /// <summary>
        /// Marked NativeProperty. The backing field drops the Ref suffix, but both the ClientName
        /// and the MarkDirty key keep it. The metadata describes it as an EventRef for
        /// assigningShapeStyle, with AssigningShapeStyleEventArgs as its argument type.
        /// </summary>
        [NativeProperty]
        [ClientName("assigningShapeStyleRef")]
        public string AssigningShapeStyleRef
        {
            get {
                 return _assigningShapeStyle; }
            set {
                _assigningShapeStyle = value;
                MarkDirty("AssigningShapeStyleRef"); }
        }


        /// <summary>
        /// Same pattern as AssigningShapeStyleRef, tied to the assigningShapeMarkerStyle event and
        /// AssigningShapeMarkerStyleEventArgs.
        /// </summary>
        [NativeProperty]
        [ClientName("assigningShapeMarkerStyleRef")]
        public string AssigningShapeMarkerStyleRef
        {
            get {
                 return _assigningShapeMarkerStyle; }
            set {
                _assigningShapeMarkerStyle = value;
                MarkDirty("AssigningShapeMarkerStyleRef"); }
        }


        [NativeProperty]
        [ClientName("styleShapeRef")]
        public string StyleShapeRef
        {
            get {
                 return _styleShape; }
            set {
                _styleShape = value;
                MarkDirty("StyleShapeRef"); }
        }
    }

    /// <summary>
    /// Builds and registers the type table for ShapeSeriesBase. Because _metadata is static, one
    /// dictionary is shared by every context this class registers with, and its entries are filled
    /// only on the first EnsureMetadata call.
    /// </summary>
    public class ShapeSeriesBaseDescriptionMetadata
    {
        /// <summary>
        /// Null until the first EnsureMetadata call. After that, this same instance is what
        /// HasMetadata, MarkSeen and Register receive for every context.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        /// <summary>
        /// Two separate guards. The null check builds the dictionary once for the class.
        /// HasMetadata stops the dependency registrations from repeating for a context that has
        /// already seen this dictionary.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // MarkSeen runs before the dependent types register. If any of them leads back to this
            // class on the same context, the HasMetadata check above returns early instead of
            // registering the dependencies a second time.
            context.MarkSeen(_metadata);

            // Registers the types that ShapeSeriesBase properties refer to: BrushScale for
            // FillScale and the argument types of its three events. Their @args and ExportedType
            // entries below name these same types.
            BrushScaleDescriptionMetadata.Register(context);
            AssigningShapeStyleEventArgsDescriptionMetadata.Register(context);
            AssigningShapeMarkerStyleEventArgsDescriptionMetadata.Register(context);
            StyleShapeEventArgsDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Base entries are written first, then this type's 25 entries: 17 property keys plus 8
        /// annotation keys of the form Property@tag. Indexer assignment replaces rather than
        /// throws, so any key the base also set ends up with the value written here.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    SeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["IsCustomShapeStyleAllowed"] = "Boolean";
            metadata["IsCustomShapeMarkerStyleAllowed"] = "Boolean";
            metadata["FillMemberPath"] = "String";
            metadata["FillScale"] = "ExportedType:BrushScale";
            // The main FillScale entry names the exported BrushScale type, and this annotation
            // holds a semicolon-separated list of platform names for that property.
            metadata["FillScale@mustSetInCode"] = "WebComponents;Blazor;React;Angular";
            metadata["FillScaleUseGlobalValues"] = "Boolean";
            // Each ExportedType:string entry is paired with an @names entry that lists the allowed
            // values separated by semicolons; ActualItemSearchMode and ItemSearchMode share the
            // same five names.
            metadata["ActualItemSearchMode"] = "ExportedType:string:ShapeItemSearchMode";
            metadata["ActualItemSearchMode@names"] = "Auto;ClosestBoundingBox;ClosestShape;ClosestPointOnClosestShape;None";
            metadata["ItemSearchMode"] = "ExportedType:string:ShapeItemSearchMode";
            metadata["ItemSearchMode@names"] = "Auto;ClosestBoundingBox;ClosestShape;ClosestPointOnClosestShape;None";
            metadata["ItemSearchThreshold"] = "Number:int";
            metadata["ItemSearchPointsThreshold"] = "Number:int";
            metadata["ShapeMemberPath"] = "String";
            metadata["HighlightedShapeMemberPath"] = "String";
            // Axis references are typed as DataRef strings. Each is paired with an @nameBinding
            // entry whose value is the text "true" rather than a bool, because every value in this
            // table is a string.
            metadata["XAxisRef"] = "(w:XAxis,p:XAxis)DataRef::object";
            metadata["XAxisRef@nameBinding"] = "true";
            metadata["YAxisRef"] = "(w:YAxis,p:YAxis)DataRef::object";
            metadata["YAxisRef@nameBinding"] = "true";
            metadata["ShapeFilterResolution"] = "Number:double";
            // Event entries are written as EventRef followed by a handler type name and the event
            // name. The argument type goes in a separate @args entry, and the types registered in
            // EnsureMetadata match those @args values.
            metadata["AssigningShapeStyleRef"] = "EventRef:AssigningShapeStyleEventHandler:assigningShapeStyle";
            metadata["AssigningShapeStyleRef@args"] = "AssigningShapeStyleEventArgs";
            metadata["AssigningShapeMarkerStyleRef"] = "EventRef:AssigningShapeMarkerStyleEventHandler:assigningShapeMarkerStyle";
            metadata["AssigningShapeMarkerStyleRef@args"] = "AssigningShapeMarkerStyleEventArgs";
            metadata["StyleShapeRef"] = "EventRef:EventHandler:styleShape";
            metadata["StyleShapeRef@args"] = "StyleShapeEventArgs";
        }

        /// <summary>
        /// Order matters here: the SeriesDescription metadata registers first, then this type's
        /// dependencies, then this table under "ShapeSeriesBase". No constructor is registered
        /// because ShapeSeriesBaseDescription is abstract.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            SeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("ShapeSeriesBase", _metadata);
        }
    }

    /// <summary>
    /// Range settings for a size scale: global and local bounds plus an optional logarithmic mode
    /// and its base. It derives from Description directly, so Type is declared virtual here instead
    /// of overriding. The setters do not check that a minimum is below its maximum or that
    /// LogarithmBase is positive.
    /// </summary>
    [DontHide, DontObfuscate]
    public class SizeScaleDescription : Description
    {
        private double _globalMinimum;
        private double _globalMaximum;
        private double _minimumValue;
        private double _maximumValue;
        private bool _isLogarithmic;
        private int _logarithmBase;
        private string _propertyUpdated;

        public virtual string Type
        {
            get { return "SizeScale"; }
        }

        /// <summary>
        /// GlobalMinimum and GlobalMaximum are separate fields from MinimumValue and MaximumValue.
        /// Each of the four setters marks only its own name, so setting one bound never changes or
        /// marks another.
        /// </summary>
        [ClientName("globalMinimum")]
        public double GlobalMinimum
        {
            get {
                 return _globalMinimum; }
            set {
                _globalMinimum = value;
                MarkDirty("GlobalMinimum"); }
        }


        [ClientName("globalMaximum")]
        public double GlobalMaximum
        {
            get {
                 return _globalMaximum; }
            set {
                _globalMaximum = value;
                MarkDirty("GlobalMaximum"); }
        }


        [ClientName("minimumValue")]
        public double MinimumValue
        {
            get {
                 return _minimumValue; }
            set {
                _minimumValue = value;
                MarkDirty("MinimumValue"); }
        }


        [ClientName("maximumValue")]
        public double MaximumValue
        {
            get {
                 return _maximumValue; }
            set {
                _maximumValue = value;
                MarkDirty("MaximumValue"); }
        }


        [ClientName("isLogarithmic")]
        public bool IsLogarithmic
        {
            get {
                 return _isLogarithmic; }
            set {
                _isLogarithmic = value;
                MarkDirty("IsLogarithmic"); }
        }


        /// <summary>
        /// Typed as an int in the metadata too (Number:int), so only whole-number bases can be
        /// stored.
        /// </summary>
        [ClientName("logarithmBase")]
        public int LogarithmBase
        {
            get {
                 return _logarithmBase; }
            set {
                _logarithmBase = value;
                MarkDirty("LogarithmBase"); }
        }


        /// <summary>
        /// Native event reference. The metadata maps it to the propertyUpdated event with
        /// PropertyUpdatedEventArgs, which is why SizeScaleDescriptionMetadata registers that
        /// argument type as a dependency.
        /// </summary>
        [NativeProperty]
        [ClientName("propertyUpdatedRef")]
        public string PropertyUpdatedRef
        {
            get {
                 return _propertyUpdated; }
            set {
                _propertyUpdated = value;
                MarkDirty("PropertyUpdatedRef"); }
        }
    }

    public class SizeScaleDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

            // The only dependency is the argument type named by PropertyUpdatedRef@args.
            PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["GlobalMinimum"] = "Number:double";
            metadata["GlobalMaximum"] = "Number:double";
            metadata["MinimumValue"] = "Number:double";
            metadata["MaximumValue"] = "Number:double";
            metadata["IsLogarithmic"] = "Boolean";
            metadata["LogarithmBase"] = "Number:int";
            metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
            metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
        }

        /// <summary>
        /// There is no base Register call here. Because the class is concrete, a factory lambda is
        /// registered under "SizeScale" so a new SizeScaleDescription can be produced from that
        /// name, and then the table is registered under the same name.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SizeScale", () => new SizeScaleDescription());
            context.Register("SizeScale", _metadata);
        }
    }

    /// <summary>
    /// One-line entry point that forwards to the metadata Register; each Module class in this file
    /// has this same shape.
    /// </summary>
    [SwiftExposedToObjC, DontObfuscate]
    public class SizeScaleDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            SizeScaleDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Carries the state of a clicked slice: selected and exploded flags, plus OriginalEventRef,
    /// which is a string reference to the source event rather than the event object.
    /// </summary>
    [DontHide, DontObfuscate]
    public class SliceClickEventArgsDescription : Description
    {
        private bool _isSelected;
        private bool _isExploded;
        private string _originalEventRef;

        public virtual string Type
        {
            get { return "SliceClickEventArgs"; }
        }

        [ClientName("isSelected")]
        public bool IsSelected
        {
            get {
                 return _isSelected; }
            set {
                _isSelected = value;
                MarkDirty("IsSelected"); }
        }


        [ClientName("isExploded")]
        public bool IsExploded
        {
            get {
                 return _isExploded; }
            set {
                _isExploded = value;
                MarkDirty("IsExploded"); }
        }


        [ClientName("originalEventRef")]
        public string OriginalEventRef
        {
            get {
                 return _originalEventRef; }
            set {
                _originalEventRef = value;
                MarkDirty("OriginalEventRef"); }
        }
    }

    /// <summary>
    /// Has no dependencies, so EnsureMetadata only builds the table and marks it seen. The table
    /// holds exactly 3 entries, with nothing inherited from a base.
    /// </summary>
    public class SliceClickEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["IsSelected"] = "Boolean";
            metadata["IsExploded"] = "Boolean";
            // Typed as a DataRef without the ::object suffix that the axis references in
            // ShapeSeriesBase carry.
            metadata["OriginalEventRef"] = "(w:OriginalEvent,p:OriginalEvent)DataRef";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SliceClickEventArgs", () => new SliceClickEventArgsDescription());
            context.Register("SliceClickEventArgs", _metadata);
        }
    }

    /// <summary>
    /// Adds a single int Period over the strategy-based indicator base; the setter accepts any int,
    /// zero and negative values included.
    /// </summary>
    [DontHide, DontObfuscate]
    public class SlowStochasticOscillatorIndicatorDescription : StrategyBasedIndicatorDescription
    {
        private int _period;

        public override string Type
        {
            get { return "SlowStochasticOscillatorIndicator"; }
        }

        [ClientName("period")]
        public int Period
        {
            get {
                 return _period; }
            set {
                _period = value;
                MarkDirty("Period"); }
        }
    }

    public class SlowStochasticOscillatorIndicatorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// Base entries first, then Period. On a fresh table this gives every
        /// StrategyBasedIndicator entry plus one, and a base key named Period would be replaced by
        /// this value.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            metadata["Period"] = "Number:int";
        }

        /// <summary>
        /// Registration climbs the hierarchy first:
        /// StrategyBasedIndicatorDescriptionMetadata.Register runs before this type's table and
        /// constructor are added, so a caller can register the indicator alone.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SlowStochasticOscillatorIndicator", () => new SlowStochasticOscillatorIndicatorDescription());
            context.Register("SlowStochasticOscillatorIndicator", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class SlowStochasticOscillatorIndicatorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            SlowStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Adds no properties. It is distinguished from SplineSeriesDescription only by its Type
    /// string, which matches the key it is registered under.
    /// </summary>
    [DontHide, DontObfuscate]
    public class SplineAreaSeriesDescription : SplineSeriesBaseDescription
    {
        public override string Type
        {
            get { return "SplineAreaSeries"; }
        }
    }

    public class SplineAreaSeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        /// <summary>
        /// The table holds only the SplineSeriesBase entries, but it is a separate dictionary
        /// instance from the base one, so HasMetadata and MarkSeen track the two types
        /// independently.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    SplineSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// On a fresh context, SplineSeriesBase registers first; it registers
        /// HorizontalAnchoredCategorySeries, builds its own table and registers it under
        /// "SplineSeriesBase". Only then is the SplineAreaSeries table built, its constructor added
        /// and the table registered under "SplineAreaSeries".
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            SplineSeriesBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SplineAreaSeries", () => new SplineAreaSeriesDescription());
            context.Register("SplineAreaSeries", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class SplineAreaSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            SplineAreaSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Same shape as SplineAreaSeriesDescription; all of its properties come from
    /// SplineSeriesBaseDescription.
    /// </summary>
    [DontHide, DontObfuscate]
    public class SplineSeriesDescription : SplineSeriesBaseDescription
    {
        public override string Type
        {
            get { return "SplineSeries"; }
        }
    }

    public class SplineSeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    SplineSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            SplineSeriesBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("SplineSeries", () => new SplineSeriesDescription());
            context.Register("SplineSeries", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class SplineSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            SplineSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Abstract base for both spline series that adds IsSplineShapePartOfRange and SplineType. As
    /// with ShapeSeriesBase, only its metadata is registered, with no constructor.
    /// </summary>
    [DontHide, DontObfuscate]
    public abstract class SplineSeriesBaseDescription : HorizontalAnchoredCategorySeriesDescription
    {
        private bool _isSplineShapePartOfRange;
        private string _splineType;

        public override string Type
        {
            get { return "SplineSeriesBase"; }
        }

        [ClientName("isSplineShapePartOfRange")]
        public bool IsSplineShapePartOfRange
        {
            get {
                 return _isSplineShapePartOfRange; }
            set {
                _isSplineShapePartOfRange = value;
                MarkDirty("IsSplineShapePartOfRange"); }
        }


        /// <summary>
        /// Stored as a string. The metadata lists Natural and Clamped as its names, but the setter
        /// stores whatever value it is given.
        /// </summary>
        [ClientName("splineType")]
        public string SplineType
        {
            get {
                 return _splineType; }
            set {
                _splineType = value;
                MarkDirty("SplineType"); }
        }
    }

    public class SplineSeriesBaseDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        /// <summary>
        /// Same two-guard pattern as the other metadata classes, with no dependent types to
        /// register after MarkSeen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
            metadata["IsSplineShapePartOfRange"] = "Boolean";
            metadata["SplineType"] = "ExportedType:string:SplineType";
            metadata["SplineType@names"] = "Natural;Clamped";
        }

        public static void Register(TypeDescriptionContext context)
        {
            HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("SplineSeriesBase", _metadata);
        }
    }

    /// <summary>
    /// Same layout as SlowStochasticOscillatorIndicatorDescription: a single Period over the
    /// strategy-based base, with an identical metadata chain under its own name.
    /// </summary>
    [DontHide, DontObfuscate]
    public class StandardDeviationIndicatorDescription : StrategyBasedIndicatorDescription
    {
        private int _period;

        public override string Type
        {
            get { return "StandardDeviationIndicator"; }
        }

        [ClientName("period")]
        public int Period
        {
            get {
                 return _period; }
            set {
                _period = value;
                MarkDirty("Period"); }
        }
    }

    public class StandardDeviationIndicatorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            metadata["Period"] = "Number:int";
        }

        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StandardDeviationIndicator", () => new StandardDeviationIndicatorDescription());
            context.Register("StandardDeviationIndicator", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class StandardDeviationIndicatorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            StandardDeviationIndicatorDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Adds nothing to HorizontalAnchoredCategorySeriesDescription. Its metadata table is the base
    /// entries alone, and only its Type string and registration key set it apart from
    /// StepLineSeries.
    /// </summary>
    [DontHide, DontObfuscate]
    public class StepAreaSeriesDescription : HorizontalAnchoredCategorySeriesDescription
    {
        public override string Type
        {
            get { return "StepAreaSeries"; }
        }
    }

    public class StepAreaSeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Base registration runs before EnsureMetadata, so a caller can register StepAreaSeries
        /// without registering HorizontalAnchoredCategorySeries first.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StepAreaSeries", () => new StepAreaSeriesDescription());
            context.Register("StepAreaSeries", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class StepAreaSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            StepAreaSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Same as StepAreaSeriesDescription except for its Type string and registration key,
    /// "StepLineSeries".
    /// </summary>
    [DontHide, DontObfuscate]
    public class StepLineSeriesDescription : HorizontalAnchoredCategorySeriesDescription
    {
        public override string Type
        {
            get { return "StepLineSeries"; }
        }
    }

    public class StepLineSeriesDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    HorizontalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StepLineSeries", () => new StepLineSeriesDescription());
            context.Register("StepLineSeries", _metadata);
        }
    }

    [SwiftExposedToObjC, DontObfuscate]
    public class StepLineSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            StepLineSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Another indicator with the single-Period pattern; its Type string and registration key are
    /// both "StochRSIIndicator".
    /// </summary>
    [DontHide, DontObfuscate]
    public class StochRSIIndicatorDescription : StrategyBasedIndicatorDescription
    {
        private int _period;

        public override string Type
        {
            get { return "StochRSIIndicator"; }
        }

        [ClientName("period")]
        public int Period
        {
            get {
                 return _period; }
            set {
                _period = value;
                MarkDirty("Period"); }
        }
    }

    public class StochRSIIndicatorDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
    StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            metadata["Period"] = "Number:int";
        }

        /// <summary>
        /// A repeat call with the same context skips the dependency step inside EnsureMetadata but
        /// still calls RegisterDescriptionConstructor and Register again. How a repeated name is
        /// handled is up to TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StochRSIIndicator", () => new StochRSIIndicatorDescription());
            context.Register("StochRSIIndicator", _metadata);
        }
    }

}
