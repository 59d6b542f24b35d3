/*
 * Describes chart callout event arguments, category axes and highlight layers as property bags,
 * and registers per-type metadata tables that map each property name to a type descriptor string.
 * Each Description class pairs a private field with a setter that stores the value and then calls
 * MarkDirty with the property name. That name is also the key used in the matching metadata table.
 * Each Metadata class builds a static dictionary once, fills it with its base type's entries first
 * and its own after, and hands it to a TypeDescriptionContext together with a constructor delegate
 * when the type is concrete. Module classes are entry points whose Register forwards to a Metadata
 * class's Register.
 */
namespace Synetors.Controls.Description {
	using System.Runtime.CompilerServices;
	using Synetors;

#region CalloutLayerDescriptionModule

	/// <summary>
	/// This class provides a `Register` method to register the callout layer's
	/// description metadata.
	/// </summary>
	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
	public class CalloutLayerDescriptionModule
	{
		/// <summary>
		/// Delegates all work to CalloutLayerDescriptionMetadata.Register, so registering through
		/// this module and through the metadata class has the same effect.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			CalloutLayerDescriptionMetadata.Register(context);
		}
	}

#endregion // CalloutLayerDescriptionModule

#region CalloutSeriesSelectingEventArgsDescription

	/// <summary>
	/// Arguments of a callout series-selecting event, held as data reference strings, a nested
	/// SeriesDescription and a series name. Every setter passes its property name to MarkDirty on
	/// each assignment, including null or an unchanged value, because no setter compares old and
	/// new values.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public class CalloutSeriesSelectingEventArgsDescription : Description {
		/// <summary>
		/// The same string is the key used by CalloutSeriesSelectingEventArgsDescriptionMetadata
		/// when it calls RegisterDescriptionConstructor and Register.
		/// </summary>
		public virtual string Type { get { return "CalloutSeriesSelectingEventArgs"; } }


		/// <summary>
		/// Stored as a reference string rather than a value; the metadata table declares XValueRef
		/// as a DataRef.
		/// </summary>
		private string _xValueRef;
		/// <summary>
		/// ClientName carries the camelCase name, while MarkDirty and the metadata table both use
		/// the PascalCase property name, so renaming a property means changing all three strings
		/// together.
		/// </summary>
		[ClientName("xValueRef")]
		public string XValueRef {
			get { return this._xValueRef; }
			set { this._xValueRef = value; this.MarkDirty("XValueRef"); }
		}

		private string _yValueRef;
		[ClientName("yValueRef")]
		public string YValueRef {
			get { return this._yValueRef; }
			set { this._yValueRef = value; this.MarkDirty("YValueRef"); }
		}

		private string _itemRef;
		[ClientName("itemRef")]
		public string ItemRef {
			get { return this._itemRef; }
			set { this._itemRef = value; this.MarkDirty("ItemRef"); }
		}

		/// <summary>
		/// Series is a nested description object rather than a reference string, which is why this
		/// type's metadata class also registers SeriesDescriptionMetadata.
		/// </summary>
		private SeriesDescription _series;
		[ClientName("series")]
		public SeriesDescription Series {
			get { return this._series; }
			set { this._series = value; this.MarkDirty("Series"); }
		}

		private string _seriesName;
		[ClientName("seriesName")]
		public string SeriesName {
			get { return this._seriesName; }
			set { this._seriesName = value; this.MarkDirty("SeriesName"); }
		}
	}
#endregion // CalloutSeriesSelectingEventArgsDescription

#region CalloutSeriesSelectingEventArgsDescriptionMetadata

	/// <summary>
	/// Holds the CalloutSeriesSelectingEventArgs table in a static dictionary shared by every
	/// TypeDescriptionContext; it is created and filled on the first Register call and the same
	/// instance is reused afterwards.
	/// </summary>
	public class CalloutSeriesSelectingEventArgsDescriptionMetadata {
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the table if needed, then consults the context. Only when the context does not
		/// yet report this table does it call MarkSeen and register the dependent Series type. On a
		/// repeat call the early return skips that dependency, while Register still runs its own
		/// two calls.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context) {
			// Lazy creation: the first call in the process fills the dictionary, and later calls
			// from any context reuse it without refilling.
			if (_metadata is null) {
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			// MarkSeen runs before the dependent registration, so the table is already marked when
			// SeriesDescriptionMetadata.Register runs.
			context.MarkSeen(_metadata);

			// Other types

			SeriesDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Keys are the description's property names and values are descriptor strings read by the
		/// context. The five entries match the five properties of
		/// CalloutSeriesSelectingEventArgsDescription one to one.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			metadata["XValueRef"] = "(w:XValue,j:xValue,p:XValue)DataRef";
			metadata["YValueRef"] = "(w:YValue,j:yValue,p:YValue)DataRef";
			metadata["ItemRef"] = "(w:Item,j:item,p:Item)DataRef";
			// Describes the Series property as an exported Series type, matching the
			// SeriesDescription field it belongs to.
			metadata["Series"] = "(j:_internalSeries)ExportedType:Series";
			metadata["SeriesName"] = "String";
		}

		/// <summary>
		/// EnsureMetadata must run first: on the first call _metadata is still null, and
		/// context.Register would otherwise receive null.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			// Registers a factory lambda under the type name; each call of the lambda returns a
			// new, empty CalloutSeriesSelectingEventArgsDescription.
			context.RegisterDescriptionConstructor("CalloutSeriesSelectingEventArgs", () => new CalloutSeriesSelectingEventArgsDescription());
			context.Register("CalloutSeriesSelectingEventArgs", _metadata);
		}
	}
#endregion // CalloutSeriesSelectingEventArgsDescriptionMetadata

#region CalloutStyleUpdatingEventArgsDescription

	/// <summary>
	/// Arguments of a callout style-updating event: data references, the Series, and brush, size
	/// and badge style values. Brushes are stored as strings, numeric values as double and
	/// BadgeVisible as bool. As elsewhere, each setter calls MarkDirty with its own property name.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public class CalloutStyleUpdatingEventArgsDescription : Description {
		/// <summary>
		/// Key shared with the registration calls in
		/// CalloutStyleUpdatingEventArgsDescriptionMetadata.
		/// </summary>
		public virtual string Type { get { return "CalloutStyleUpdatingEventArgs"; } }


		private string _xValueRef;
		[ClientName("xValueRef")]
		public string XValueRef {
			get { return this._xValueRef; }
			set { this._xValueRef = value; this.MarkDirty("XValueRef"); }
		}

		private string _yValueRef;
		[ClientName("yValueRef")]
		public string YValueRef {
			get { return this._yValueRef; }
			set { this._yValueRef = value; this.MarkDirty("YValueRef"); }
		}

		private string _itemRef;
		[ClientName("itemRef")]
		public string ItemRef {
			get { return this._itemRef; }
			set { this._itemRef = value; this.MarkDirty("ItemRef"); }
		}

		private SeriesDescription _series;
		[ClientName("series")]
		public SeriesDescription Series {
			get { return this._series; }
			set { this._series = value; this.MarkDirty("Series"); }
		}

		/// <summary>
		/// Kept as a string here; the metadata table types Background, TextColor, Outline,
		/// LeaderBrush, BadgeBackground and BadgeOutline as Brush.
		/// </summary>
		private string _background;
		[ClientName("background")]
		public string Background {
			get { return this._background; }
			set { this._background = value; this.MarkDirty("Background"); }
		}

		private string _textColor;
		[ClientName("textColor")]
		public string TextColor {
			get { return this._textColor; }
			set { this._textColor = value; this.MarkDirty("TextColor"); }
		}

		private string _outline;
		[ClientName("outline")]
		public string Outline {
			get { return this._outline; }
			set { this._outline = value; this.MarkDirty("Outline"); }
		}

		private string _leaderBrush;
		[ClientName("leaderBrush")]
		public string LeaderBrush {
			get { return this._leaderBrush; }
			set { this._leaderBrush = value; this.MarkDirty("LeaderBrush"); }
		}

		/// <summary>
		/// Numeric style values are double fields, and the metadata declares each of them
		/// Number:double.
		/// </summary>
		private double _strokeThickness;
		[ClientName("strokeThickness")]
		public double StrokeThickness {
			get { return this._strokeThickness; }
			set { this._strokeThickness = value; this.MarkDirty("StrokeThickness"); }
		}

		private string _badgeBackground;
		[ClientName("badgeBackground")]
		public string BadgeBackground {
			get { return this._badgeBackground; }
			set { this._badgeBackground = value; this.MarkDirty("BadgeBackground"); }
		}

		private string _badgeOutline;
		[ClientName("badgeOutline")]
		public string BadgeOutline {
			get { return this._badgeOutline; }
			set { this._badgeOutline = value; this.MarkDirty("BadgeOutline"); }
		}

		private double _badgeThickness;
		[ClientName("badgeThickness")]
		public double BadgeThickness {
			get { return this._badgeThickness; }
			set { this._badgeThickness = value; this.MarkDirty("BadgeThickness"); }
		}

		private double _badgeWidth;
		[ClientName("badgeWidth")]
		public double BadgeWidth {
			get { return this._badgeWidth; }
			set { this._badgeWidth = value; this.MarkDirty("BadgeWidth"); }
		}

		private double _badgeHeight;
		[ClientName("badgeHeight")]
		public double BadgeHeight {
			get { return this._badgeHeight; }
			set { this._badgeHeight = value; this.MarkDirty("BadgeHeight"); }
		}

		/// <summary>
		/// The only bool in this class, declared Boolean in the metadata.
		/// </summary>
		private bool _badgeVisible;
		[ClientName("badgeVisible")]
		public bool BadgeVisible {
			get { return this._badgeVisible; }
			set { this._badgeVisible = value; this.MarkDirty("BadgeVisible"); }
		}

		private double _badgeGap;
		[ClientName("badgeGap")]
		public double BadgeGap {
			get { return this._badgeGap; }
			set { this._badgeGap = value; this.MarkDirty("BadgeGap"); }
		}

		private string _badgeImage;
		[ClientName("badgeImage")]
		public string BadgeImage {
			get { return this._badgeImage; }
			set { this._badgeImage = value; this.MarkDirty("BadgeImage"); }
		}

		private double _badgeCorner;
		[ClientName("badgeCorner")]
		public double BadgeCorner {
			get { return this._badgeCorner; }
			set { this._badgeCorner = value; this.MarkDirty("BadgeCorner"); }
		}

		private double _backgroundCorner;
		[ClientName("backgroundCorner")]
		public double BackgroundCorner {
			get { return this._backgroundCorner; }
			set { this._backgroundCorner = value; this.MarkDirty("BackgroundCorner"); }
		}

		/// <summary>
		/// The property name, the ClientName, the MarkDirty argument and the metadata key are all
		/// spelled identically. The four padding properties must therefore be renamed in all four
		/// places at once, or lookups by key would stop matching.
		/// </summary>
		private double _bacgkroundPaddingLeft;
		[ClientName("bacgkroundPaddingLeft")]
		public double BacgkroundPaddingLeft {
			get { return this._bacgkroundPaddingLeft; }
			set { this._bacgkroundPaddingLeft = value; this.MarkDirty("BacgkroundPaddingLeft"); }
		}

		private double _bacgkroundPaddingTop;
		[ClientName("bacgkroundPaddingTop")]
		public double BacgkroundPaddingTop {
			get { return this._bacgkroundPaddingTop; }
			set { this._bacgkroundPaddingTop = value; this.MarkDirty("BacgkroundPaddingTop"); }
		}

		private double _bacgkroundPaddingRight;
		[ClientName("bacgkroundPaddingRight")]
		public double BacgkroundPaddingRight {
			get { return this._bacgkroundPaddingRight; }
			set { this._bacgkroundPaddingRight = value; this.MarkDirty("BacgkroundPaddingRight"); }
		}

		private double _bacgkroundPaddingBottom;
		[ClientName("bacgkroundPaddingBottom")]
		public double BacgkroundPaddingBottom {
			get { return this._bacgkroundPaddingBottom; }
			set { this._bacgkroundPaddingBottom = value; this.MarkDirty("BacgkroundPaddingBottom"); }
		}
	}
#endregion // CalloutStyleUpdatingEventArgsDescription

#region CalloutStyleUpdatingEventArgsDescriptionMetadata

	/// <summary>
	/// Follows the same lazy, static, shared-table pattern as the series-selecting metadata, and
	/// also registers SeriesDescriptionMetadata as a dependency after MarkSeen.
	/// </summary>
	public class CalloutStyleUpdatingEventArgsDescriptionMetadata {
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Same guard as the other metadata classes. The dictionary is built at most once per
		/// process, and the Series dependency is registered only while the context does not yet
		/// report this table.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata is null) {
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			context.MarkSeen(_metadata);

			// Other types

			SeriesDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// One entry per property of CalloutStyleUpdatingEventArgsDescription, 23 in all. Unlike
		/// the series-selecting table, the data reference descriptors carry only w and p entries,
		/// and Series has no j alias.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			metadata["XValueRef"] = "(w:XValue,p:XValue)DataRef";
			metadata["YValueRef"] = "(w:YValue,p:YValue)DataRef";
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
			metadata["Series"] = "ExportedType:Series";
			metadata["Background"] = "Brush";
			metadata["TextColor"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["LeaderBrush"] = "Brush";
			metadata["StrokeThickness"] = "Number:double";
			metadata["BadgeBackground"] = "Brush";
			metadata["BadgeOutline"] = "Brush";
			metadata["BadgeThickness"] = "Number:double";
			metadata["BadgeWidth"] = "Number:double";
			metadata["BadgeHeight"] = "Number:double";
			metadata["BadgeVisible"] = "Boolean";
			metadata["BadgeGap"] = "Number:double";
			metadata["BadgeImage"] = "String";
			metadata["BadgeCorner"] = "Number:double";
			metadata["BackgroundCorner"] = "Number:double";
			metadata["BacgkroundPaddingLeft"] = "Number:double";
			metadata["BacgkroundPaddingTop"] = "Number:double";
			metadata["BacgkroundPaddingRight"] = "Number:double";
			metadata["BacgkroundPaddingBottom"] = "Number:double";
		}

		/// <summary>
		/// Same order requirement as the other Register methods: EnsureMetadata first, so _metadata
		/// is non-null before context.Register receives it.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("CalloutStyleUpdatingEventArgs", () => new CalloutStyleUpdatingEventArgsDescription());
			context.Register("CalloutStyleUpdatingEventArgs", _metadata);
		}
	}
#endregion // CalloutStyleUpdatingEventArgsDescriptionMetadata

#region CategoryAngleAxisDescription

	/// <summary>
	/// Category angle axis description. It inherits the category axis base properties and adds
	/// companion axis settings, a start angle offset, a label mode and the interval values. Type
	/// overrides the base's CategoryAxisBase string, so instances report CategoryAngleAxis.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public class CategoryAngleAxisDescription : CategoryAxisBaseDescription {
		public override string Type { get { return "CategoryAngleAxis"; } }


		/// <summary>
		/// The companion axis settings mirror this axis's own Interval, MinorInterval,
		/// StartAngleOffset and LabelMode, each kept in a separate field.
		/// </summary>
		private double _companionAxisInterval;
		[ClientName("companionAxisInterval")]
		public double CompanionAxisInterval {
			get { return this._companionAxisInterval; }
			set { this._companionAxisInterval = value; this.MarkDirty("CompanionAxisInterval"); }
		}

		private double _companionAxisMinorInterval;
		[ClientName("companionAxisMinorInterval")]
		public double CompanionAxisMinorInterval {
			get { return this._companionAxisMinorInterval; }
			set { this._companionAxisMinorInterval = value; this.MarkDirty("CompanionAxisMinorInterval"); }
		}

		private double _companionAxisStartAngleOffset;
		[ClientName("companionAxisStartAngleOffset")]
		public double CompanionAxisStartAngleOffset {
			get { return this._companionAxisStartAngleOffset; }
			set { this._companionAxisStartAngleOffset = value; this.MarkDirty("CompanionAxisStartAngleOffset"); }
		}

		/// <summary>
		/// Label modes are strings rather than enum values; the metadata lists Auto, Center and
		/// ClosestPoint as the allowed names for both label mode properties.
		/// </summary>
		private string _companionAxisLabelMode;
		[ClientName("companionAxisLabelMode")]
		public string CompanionAxisLabelMode {
			get { return this._companionAxisLabelMode; }
			set { this._companionAxisLabelMode = value; this.MarkDirty("CompanionAxisLabelMode"); }
		}

		private double _startAngleOffset;
		[ClientName("startAngleOffset")]
		public double StartAngleOffset {
			get { return this._startAngleOffset; }
			set { this._startAngleOffset = value; this.MarkDirty("StartAngleOffset"); }
		}

		private string _labelMode;
		[ClientName("labelMode")]
		public string LabelMode {
			get { return this._labelMode; }
			set { this._labelMode = value; this.MarkDirty("LabelMode"); }
		}

		/// <summary>
		/// Interval and ActualInterval are independent fields; setting one does not change the
		/// other.
		/// </summary>
		private double _interval;
		[ClientName("interval")]
		public double Interval {
			get { return this._interval; }
			set { this._interval = value; this.MarkDirty("Interval"); }
		}

		private double _actualInterval;
		[ClientName("actualInterval")]
		public double ActualInterval {
			get { return this._actualInterval; }
			set { this._actualInterval = value; this.MarkDirty("ActualInterval"); }
		}

		private double _minorInterval;
		[ClientName("minorInterval")]
		public double MinorInterval {
			get { return this._minorInterval; }
			set { this._minorInterval = value; this.MarkDirty("MinorInterval"); }
		}

		private double _actualMinorInterval;
		[ClientName("actualMinorInterval")]
		public double ActualMinorInterval {
			get { return this._actualMinorInterval; }
			set { this._actualMinorInterval = value; this.MarkDirty("ActualMinorInterval"); }
		}

		/// <summary>
		/// The backing field is named _ActualIntervalChange, but the MarkDirty key and the metadata
		/// key are both ActualIntervalChangeRef. The string holds an event reference, declared as
		/// an EventRef in the metadata.
		/// </summary>
		private string _ActualIntervalChange;
		[ClientName("actualIntervalChangeRef")]
		[NativeProperty]
		public string ActualIntervalChangeRef {
			get { return this._ActualIntervalChange; }
			set { this._ActualIntervalChange = value; this.MarkDirty("ActualIntervalChangeRef"); }
		}
	}
#endregion // CategoryAngleAxisDescription

#region CategoryAngleAxisDescriptionMetadata

	/// <summary>
	/// The CategoryAngleAxis table contains the full CategoryAxisBase table, which in turn contains
	/// the Axis table, so this one dictionary lists every property of the type.
	/// </summary>
	public class CategoryAngleAxisDescriptionMetadata {
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// No dependent types are registered after MarkSeen here, because Register has already
		/// registered the base type before this runs.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata is null) {
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			// Base entries go in first, so any key this class also sets replaces the inherited
			// value; the call order decides which descriptor is kept.
			CategoryAxisBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["CompanionAxisInterval"] = "Number:double";
			metadata["CompanionAxisMinorInterval"] = "Number:double";
			metadata["CompanionAxisStartAngleOffset"] = "Number:double";
			metadata["CompanionAxisLabelMode"] = "ExportedType:string:AxisAngleLabelMode";
			// A key with the @names suffix stores the allowed string values for the property,
			// separated by semicolons; here there are three names.
			metadata["CompanionAxisLabelMode@names"] = "Auto;Center;ClosestPoint";
			metadata["StartAngleOffset"] = "Number:double";
			metadata["LabelMode"] = "ExportedType:string:AxisAngleLabelMode";
			metadata["LabelMode@names"] = "Auto;Center;ClosestPoint";
			metadata["Interval"] = "Number:double";
			metadata["ActualInterval"] = "Number:double";
			metadata["MinorInterval"] = "Number:double";
			metadata["ActualMinorInterval"] = "Number:double";
			// EventRef descriptor for the ActualIntervalChangeRef string property.
			metadata["ActualIntervalChangeRef"] = "EventRef::actualIntervalChange";
		}

		/// <summary>
		/// Trace of a first call: CategoryAxisBase, and through it Axis, is registered; _metadata
		/// is null, so it is created and filled; the context does not report it yet, so MarkSeen
		/// runs; then the constructor and the table are registered under CategoryAngleAxis.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			CategoryAxisBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("CategoryAngleAxis", () => new CategoryAngleAxisDescription());
			context.Register("CategoryAngleAxis", _metadata);
		}
	}
#endregion // CategoryAngleAxisDescriptionMetadata

#region CategoryAngleAxisDescriptionModule

	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
	public class CategoryAngleAxisDescriptionModule
	{
		/// <summary>
		/// Forwards to CategoryAngleAxisDescriptionMetadata.Register, which also registers the axis
		/// base types.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			CategoryAngleAxisDescriptionMetadata.Register(context);
		}
	}
#endregion // CategoryAngleAxisDescriptionModule

#region CategoryAxisBaseDescription

	/// <summary>
	/// Abstract base description shared by category axes such as CategoryAngleAxisDescription. Its
	/// metadata class registers a table under CategoryAxisBase but no constructor, since an
	/// abstract class cannot be instantiated.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public abstract class CategoryAxisBaseDescription : AxisDescription {
		public override string Type { get { return "CategoryAxisBase"; } }

		/// <summary>
		/// Reference string to the axis data source; the descriptor finally stored for it comes
		/// from RegisterOtherMetadata.
		/// </summary>
		private string _dataSourceRef;
		[ClientName("dataSourceRef")]
		public string DataSourceRef {
			get { return this._dataSourceRef; }
			set { this._dataSourceRef = value; this.MarkDirty("DataSourceRef"); }
		}

		/// <summary>
		/// The only int-typed property in this file; the metadata declares it Number:int.
		/// </summary>
		private int _itemsCount;
		[ClientName("itemsCount")]
		public int ItemsCount {
			get { return this._itemsCount; }
			set { this._itemsCount = value; this.MarkDirty("ItemsCount"); }
		}

		private double _gap;
		[ClientName("gap")]
		public double Gap {
			get { return this._gap; }
			set { this._gap = value; this.MarkDirty("Gap"); }
		}

		private double _maximumGap;
		[ClientName("maximumGap")]
		public double MaximumGap {
			get { return this._maximumGap; }
			set { this._maximumGap = value; this.MarkDirty("MaximumGap"); }
		}

		private double _minimumGapSize;
		[ClientName("minimumGapSize")]
		public double MinimumGapSize {
			get { return this._minimumGapSize; }
			set { this._minimumGapSize = value; this.MarkDirty("MinimumGapSize"); }
		}

		private double _overlap;
		[ClientName("overlap")]
		public double Overlap {
			get { return this._overlap; }
			set { this._overlap = value; this.MarkDirty("Overlap"); }
		}

		private bool _useClusteringMode;
		[ClientName("useClusteringMode")]
		public bool UseClusteringMode {
			get { return this._useClusteringMode; }
			set { this._useClusteringMode = value; this.MarkDirty("UseClusteringMode"); }
		}

		private bool _isLastLabelMandatory;
		[ClientName("isLastLabelMandatory")]
		public bool IsLastLabelMandatory {
			get { return this._isLastLabelMandatory; }
			set { this._isLastLabelMandatory = value; this.MarkDirty("IsLastLabelMandatory"); }
		}

		/// <summary>
		/// Holds an event reference string, declared as an EventRef in the metadata; the field name
		/// drops the Ref suffix that the property and keys carry.
		/// </summary>
		private string _ItemsCountChange;
		[ClientName("itemsCountChangeRef")]
		[NativeProperty]
		public string ItemsCountChangeRef {
			get { return this._ItemsCountChange; }
			set { this._ItemsCountChange = value; this.MarkDirty("ItemsCountChangeRef"); }
		}
	}
#endregion // CategoryAxisBaseDescription

#region CategoryAxisBaseDescriptionMetadata

	/// <summary>
	/// Builds the CategoryAxisBase table, which subclasses copy into their own tables through
	/// FillMetadata.
	/// </summary>
	public class CategoryAxisBaseDescriptionMetadata {
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		/// <summary>
		/// Writes a second DataSourceRef descriptor. FillMetadata calls this as its last step, so
		/// this value replaces the one written earlier in every table that includes the base
		/// entries.
		/// </summary>
		static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource)DataRef:String";
		}

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata is null) {
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			AxisDescriptionMetadata.FillMetadata(metadata);
			// This descriptor is overwritten by RegisterOtherMetadata at the end of the method, so
			// the finished table holds the shorter descriptor.
			metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,s:DataSource,k:DataSource,wf:ItemsSource)DataRef::object";
			metadata["ItemsCount"] = "Number:int";
			metadata["Gap"] = "Number:double";
			metadata["MaximumGap"] = "Number:double";
			metadata["MinimumGapSize"] = "Number:double";
			metadata["Overlap"] = "Number:double";
			metadata["UseClusteringMode"] = "Boolean";
			metadata["IsLastLabelMandatory"] = "Boolean";
			metadata["ItemsCountChangeRef"] = "EventRef::itemsCountChange";
			// Runs last. Moving it above the DataSourceRef line would flip which of the two
			// descriptors is kept.
			RegisterOtherMetadata(metadata);
		}

		/// <summary>
		/// Registers the Axis base first, then only the metadata table under CategoryAxisBase, with
		/// no constructor delegate.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			AxisDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("CategoryAxisBase", _metadata);
		}
	}
#endregion // CategoryAxisBaseDescriptionMetadata

#region CategoryDateTimeXAxisDescriptionModule

	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
	public class CategoryDateTimeXAxisDescriptionModule
	{
		/// <summary>
		/// Forwards to CategoryDateTimeXAxisDescriptionMetadata.Register.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			CategoryDateTimeXAxisDescriptionMetadata.Register(context);
		}
	}
#endregion // CategoryDateTimeXAxisDescriptionModule

#region CategoryHighlightLayerDescription

	/// <summary>
	/// Category highlight layer description: an annotation layer with a target axis reference
	/// string, an interpolation flag and a band highlight width.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public class CategoryHighlightLayerDescription : AnnotationLayerDescription {
		public override string Type { get { return "CategoryHighlightLayer"; } }


		/// <summary>
		/// The axis is referenced by string. The metadata adds a TargetAxisRef@nameBinding entry
		/// set to true for this property.
		/// </summary>
		private string _targetAxisRef;
		[ClientName("targetAxisRef")]
		public string TargetAxisRef {
			get { return this._targetAxisRef; }
			set { this._targetAxisRef = value; this.MarkDirty("TargetAxisRef"); }
		}

		private bool _useInterpolation;
		[ClientName("useInterpolation")]
		public bool UseInterpolation {
			get { return this._useInterpolation; }
			set { this._useInterpolation = value; this.MarkDirty("UseInterpolation"); }
		}

		private double _bandHighlightWidth;
		[ClientName("bandHighlightWidth")]
		public double BandHighlightWidth {
			get { return this._bandHighlightWidth; }
			set { this._bandHighlightWidth = value; this.MarkDirty("BandHighlightWidth"); }
		}
	}
#endregion // CategoryHighlightLayerDescription

#region CategoryHighlightLayerDescriptionMetadata

	/// <summary>
	/// Uses the same lazy, shared-table pattern, with no dependent types registered after MarkSeen.
	/// </summary>
	public class CategoryHighlightLayerDescriptionMetadata {
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata is null) {
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata)) {
				return;
			}

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
			// Annotation layer entries go in first, so the keys added below would replace any
			// inherited ones.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["TargetAxisRef"] = "(w:TargetAxis,p:TargetAxis)DataRef::object";
			// The @nameBinding entry sits in the same dictionary as the property entries, so
			// anything that walks the table sees it alongside real property keys.
			metadata["TargetAxisRef@nameBinding"] = "true";
			metadata["UseInterpolation"] = "Boolean";
			metadata["BandHighlightWidth"] = "Number:double";
		}

		/// <summary>
		/// Registers the AnnotationLayer base before building and registering this type's table and
		/// constructor.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			AnnotationLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("CategoryHighlightLayer", () => new CategoryHighlightLayerDescription());
			context.Register("CategoryHighlightLayer", _metadata);
		}
	}
#endregion // CategoryHighlightLayerDescriptionMetadata

#region CategoryHighlightLayerDescriptionModule

	[DontObfuscateAttribute]
	[SwiftExposedToObjCAttribute]
	public class CategoryHighlightLayerDescriptionModule
	{
		/// <summary>
		/// Forwards to CategoryHighlightLayerDescriptionMetadata.Register.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
			CategoryHighlightLayerDescriptionMetadata.Register(context);
		}
	}
#endregion // CategoryHighlightLayerDescriptionModule

#region CategoryItemHighlightLayerDescription

	/// <summary>
	/// Category item highlight layer description. It targets a series by reference string or by
	/// name and holds highlight and marker settings, with brushes, types and template references
	/// all stored as strings.
	/// </summary>
	[DontObfuscateAttribute]
	[DontHideAttribute]
	public class CategoryItemHighlightLayerDescription : AnnotationLayerDescription {
		public override string Type { get { return "CategoryItemHighlightLayer"; } }


		/// <summary>
		/// TargetSeriesRef and TargetSeriesName are independent properties; setting one neither
		/// clears nor updates the other.
		/// </summary>
		private string _targetSeriesRef;
		[ClientName("targetSeriesRef")]
		public string TargetSeriesRef {
			get { return this._targetSeriesRef; }
			set { this._targetSeriesRef = value; this.MarkDirty("TargetSeriesRef"); }
		}

		private string _targetSeriesName;
		[ClientName("targetSeriesName")]
		public string TargetSeriesName {
			get { return this._targetSeriesName; }
			set { this._targetSeriesName = value; this.MarkDirty("TargetSeriesName"); }
		}

		private bool _useInterpolation;
		[ClientName("useInterpolation")]
		public bool UseInterpolation {
			get { return this._useInterpolation; }
			set { this._useInterpolation = value; this.MarkDirty("UseInterpolation"); }
		}

		/// <summary>
		/// HighlightType and MarkerType are plain strings, and the setter does not check them
		/// against any set of allowed values.
		/// </summary>
		private string _highlightType;
		[ClientName("highlightType")]
		public string HighlightType {
			get { return this._highlightType; }
			set { this._highlightType = value; this.MarkDirty("HighlightType"); }
		}

		private string _markerType;
		[ClientName("markerType")]
		public string MarkerType {
			get { return this._markerType; }
			set { this._markerType = value; this.MarkDirty("MarkerType"); }
		}

		private string _markerBrush;
		[ClientName("markerBrush")]
		public string MarkerBrush {
			get { return this._markerBrush; }
			set { this._markerBrush = value; this.MarkDirty("MarkerBrush"); }
		}

		private string _markerOutline;
		[ClientName("markerOutline")]
		public string MarkerOutline {
			get { return this._markerOutline; }
			set { this._markerOutline = value; this.MarkDirty("MarkerOutline"); }
		}

		/// <summary>
		/// Reference string for a marker template, set and dirtied like the other properties.
		/// </summary>
		private string _markerTemplateRef;
		[ClientName("markerTemplateRef")]
		public string MarkerTemplateRef {
			get { return this._markerTemplateRef; }
			set { this._markerTemplateRef = value; this.MarkDirty("MarkerTemplateRef"); }
		}

		private double _bandHighlightWidth;
		[ClientName("bandHighlightWidth")]
		public double BandHighlightWidth {
			get { return this._bandHighlightWidth; }
			set { this._bandHighlightWidth = value; this.MarkDirty("BandHighlightWidth"); }
		}

		/// <summary>
		/// Bool flag; like every setter here, it marks the property dirty even when the value is
		/// unchanged.
		/// </summary>
		private bool _skipUnknownValues;
		[ClientName("skipUnknownValues")]
		public bool SkipUnknownValues {
			get { return this._skipUnknownValues; }
			set { this._skipUnknownValues = value; this.MarkDirty("SkipUnknownValues"); }
		}
	}
#endregion // CategoryItemHighlightLayerDescription
}
