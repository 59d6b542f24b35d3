/*
 * Describes a funnel chart as a flat set of settable properties. Each setter stores the value and
 * calls MarkDirty with the property name. A metadata table pairs each property name with a
 * type-descriptor string. FunnelChartDescriptionMetadata.Register fills that table once per
 * process and registers the event-args types it refers to. It then registers a factory for
 * FunnelChartDescription and the table, both under the name "FunnelChart". The two module classes
 * chain these registrations, so the format-specifier and interactivity modules are registered
 * along with the chart.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids;

namespace Synetors.Controls.Description {
	#region FunnelChartDescription
	/// <summary>
	/// This class is a property bag with no logic of its own: each setter passes its property name
	/// to the inherited MarkDirty. Colours, styles, enum-like choices and handler references are
	/// all kept as strings, numbers, booleans or arrays. Only the metadata table below gives their
	/// intended types.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelChartDescription : Description {
		#region Fields
		/// <summary>
		/// Backs DataSourceRef. The metadata types it as a DataRef to object and pairs it with
		/// ItemsSource for the w, xam and p keys.
		/// </summary>
		private String _dataSourceRef;
		private String _valueMemberPath;
		private String _highlightedValueMemberPath;
		/// <summary>
		/// Highlight opacity and display mode each have an Actual and a plain variant. Each variant
		/// is a separate property with its own MarkDirty name, and nothing here copies one into the
		/// other.
		/// </summary>
		private Double _actualHighlightValueOpacity;
		private Double _highlightValueOpacity;
		private String _actualHighlightValueDisplayMode;
		private String _highlightValueDisplayMode;
		/// <summary>
		/// Brushes and Outlines hold array references. Changing an element in place does not go
		/// through a setter, so MarkDirty is only called when a whole array is assigned.
		/// </summary>
		private String[] _brushes;
		private String[] _outlines;
		private Double _bottomEdgeWidth;
		private String _innerLabelMemberPath;
		private String _outerLabelMemberPath;
		private String _innerLabelVisibility;
		private String _outerLabelVisibility;
		private String _outerLabelAlignment;
		private String _funnelSliceDisplay;
		private String _formatInnerLabelRef;
		private String _formatOuterLabelRef;
		private Int32 _transitionDuration;
		private Boolean _isInverted;
		private Boolean _useBezierCurve;
		private Boolean _allowSliceSelection;
		private Boolean _useUnselectedStyle;
		private String _selectedSliceFill;
		private String _selectedSliceStroke;
		private Double _selectedSliceStrokeThickness;
		private Double _selectedSliceOpacity;
		private String _unselectedSliceFill;
		private String _unselectedSliceStroke;
		private Double _unselectedSliceStrokeThickness;
		private Double _unselectedSliceOpacity;
		/// <summary>
		/// The metadata types this as a Collection of Object backed by
		/// FunnelChartSelectedItemsCollection.
		/// </summary>
		private Object[] _selectedItems;
		private String _legendItemBadgeTemplateRef;
		private Boolean _useOuterLabelsForLegend;
		private String _textStyle;
		private String _outerLabelTextStyle;
		private Double _outlineThickness;
		private Double _pixelScalingRatio;
		private String _outerLabelTextColor;
		private String _textColor;
		/// <summary>
		/// These five handler fields back the properties ending in Ref. The field names drop the
		/// Ref suffix, but MarkDirty receives the property name with it.
		/// </summary>
		private String _selectedItemsChanged;
		private String _sliceClicked;
		private String _sliceEnter;
		private String _sliceLeave;
		private String _sliceHover;
		#endregion // Fields
		#region Type
		/// <summary>
		/// The registration key in FunnelChartDescriptionMetadata.Register is this same name, which
		/// links the class to its metadata table and factory.
		/// </summary>
		public virtual string Type { get { return "FunnelChart"; } }
		#endregion // Type
		#region Constructor
		public FunnelChartDescription() {
		}
		#endregion // Constructor
		#region Properties
		[System.Runtime.CompilerServices.ClientNameAttribute("dataSourceRef")]
		public String DataSourceRef {
			get { return _dataSourceRef; }
			// Assigning any property always calls MarkDirty, even when the new value equals the
			// one already held, because no equality check is made.
			set { _dataSourceRef = value; MarkDirty("DataSourceRef"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("valueMemberPath")]
		public String ValueMemberPath {
			get { return _valueMemberPath; }
			set { _valueMemberPath = value; MarkDirty("ValueMemberPath"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedValueMemberPath")]
		public String HighlightedValueMemberPath {
			get { return _highlightedValueMemberPath; }
			set { _highlightedValueMemberPath = value; MarkDirty("HighlightedValueMemberPath"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("actualHighlightValueOpacity")]
		public Double ActualHighlightValueOpacity {
			get { return _actualHighlightValueOpacity; }
			set { _actualHighlightValueOpacity = value; MarkDirty("ActualHighlightValueOpacity"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightValueOpacity")]
		public Double HighlightValueOpacity {
			get { return _highlightValueOpacity; }
			set { _highlightValueOpacity = value; MarkDirty("HighlightValueOpacity"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("actualHighlightValueDisplayMode")]
		public String ActualHighlightValueDisplayMode {
			get { return _actualHighlightValueDisplayMode; }
			set { _actualHighlightValueDisplayMode = value; MarkDirty("ActualHighlightValueDisplayMode"); }
		}
		/// <summary>
		/// Expected to hold one of the names listed under HighlightValueDisplayMode@names (Auto,
		/// Hidden, Overlay), but the setter accepts any string without checking.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightValueDisplayMode")]
		public String HighlightValueDisplayMode {
			get { return _highlightValueDisplayMode; }
			set { _highlightValueDisplayMode = value; MarkDirty("HighlightValueDisplayMode"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("brushes")]
		public String[] Brushes {
			get { return _brushes; }
			set { _brushes = value; MarkDirty("Brushes"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outlines")]
		public String[] Outlines {
			get { return _outlines; }
			set { _outlines = value; MarkDirty("Outlines"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("bottomEdgeWidth")]
		public Double BottomEdgeWidth {
			get { return _bottomEdgeWidth; }
			set { _bottomEdgeWidth = value; MarkDirty("BottomEdgeWidth"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("innerLabelMemberPath")]
		public String InnerLabelMemberPath {
			get { return _innerLabelMemberPath; }
			set { _innerLabelMemberPath = value; MarkDirty("InnerLabelMemberPath"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outerLabelMemberPath")]
		public String OuterLabelMemberPath {
			get { return _outerLabelMemberPath; }
			set { _outerLabelMemberPath = value; MarkDirty("OuterLabelMemberPath"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("innerLabelVisibility")]
		public String InnerLabelVisibility {
			get { return _innerLabelVisibility; }
			set { _innerLabelVisibility = value; MarkDirty("InnerLabelVisibility"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outerLabelVisibility")]
		public String OuterLabelVisibility {
			get { return _outerLabelVisibility; }
			set { _outerLabelVisibility = value; MarkDirty("OuterLabelVisibility"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outerLabelAlignment")]
		public String OuterLabelAlignment {
			get { return _outerLabelAlignment; }
			set { _outerLabelAlignment = value; MarkDirty("OuterLabelAlignment"); }
		}
		/// <summary>
		/// The metadata lists Uniform and Weighted under FunnelSliceDisplay@names.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("funnelSliceDisplay")]
		public String FunnelSliceDisplay {
			get { return _funnelSliceDisplay; }
			set { _funnelSliceDisplay = value; MarkDirty("FunnelSliceDisplay"); }
		}
		/// <summary>
		/// Names a formatting method rather than data. The metadata marks it MethodRef and pairs it
		/// with FormatInnerLabel for the w and p keys.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("formatInnerLabelRef")]
		public String FormatInnerLabelRef {
			get { return _formatInnerLabelRef; }
			set { _formatInnerLabelRef = value; MarkDirty("FormatInnerLabelRef"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("formatOuterLabelRef")]
		public String FormatOuterLabelRef {
			get { return _formatOuterLabelRef; }
			set { _formatOuterLabelRef = value; MarkDirty("FormatOuterLabelRef"); }
		}
		/// <summary>
		/// Because this is Int32, fractional durations cannot be stored. The metadata marks it
		/// Number:int, the only int entry in this table.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("transitionDuration")]
		public Int32 TransitionDuration {
			get { return _transitionDuration; }
			set { _transitionDuration = value; MarkDirty("TransitionDuration"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("isInverted")]
		public Boolean IsInverted {
			get { return _isInverted; }
			set { _isInverted = value; MarkDirty("IsInverted"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("useBezierCurve")]
		public Boolean UseBezierCurve {
			get { return _useBezierCurve; }
			set { _useBezierCurve = value; MarkDirty("UseBezierCurve"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("allowSliceSelection")]
		public Boolean AllowSliceSelection {
			get { return _allowSliceSelection; }
			set { _allowSliceSelection = value; MarkDirty("AllowSliceSelection"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("useUnselectedStyle")]
		public Boolean UseUnselectedStyle {
			get { return _useUnselectedStyle; }
			set { _useUnselectedStyle = value; MarkDirty("UseUnselectedStyle"); }
		}
		/// <summary>
		/// The selected and unselected slice settings are separate flat properties. For the w key
		/// the metadata maps each one to a member of SelectedSliceStyle or UnselectedSliceStyle,
		/// and for the p key it keeps the flat name.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedSliceFill")]
		public String SelectedSliceFill {
			get { return _selectedSliceFill; }
			set { _selectedSliceFill = value; MarkDirty("SelectedSliceFill"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedSliceStroke")]
		public String SelectedSliceStroke {
			get { return _selectedSliceStroke; }
			set { _selectedSliceStroke = value; MarkDirty("SelectedSliceStroke"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedSliceStrokeThickness")]
		public Double SelectedSliceStrokeThickness {
			get { return _selectedSliceStrokeThickness; }
			set { _selectedSliceStrokeThickness = value; MarkDirty("SelectedSliceStrokeThickness"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedSliceOpacity")]
		public Double SelectedSliceOpacity {
			get { return _selectedSliceOpacity; }
			set { _selectedSliceOpacity = value; MarkDirty("SelectedSliceOpacity"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("unselectedSliceFill")]
		public String UnselectedSliceFill {
			get { return _unselectedSliceFill; }
			set { _unselectedSliceFill = value; MarkDirty("UnselectedSliceFill"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("unselectedSliceStroke")]
		public String UnselectedSliceStroke {
			get { return _unselectedSliceStroke; }
			set { _unselectedSliceStroke = value; MarkDirty("UnselectedSliceStroke"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("unselectedSliceStrokeThickness")]
		public Double UnselectedSliceStrokeThickness {
			get { return _unselectedSliceStrokeThickness; }
			set { _unselectedSliceStrokeThickness = value; MarkDirty("UnselectedSliceStrokeThickness"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("unselectedSliceOpacity")]
		public Double UnselectedSliceOpacity {
			get { return _unselectedSliceOpacity; }
			set { _unselectedSliceOpacity = value; MarkDirty("UnselectedSliceOpacity"); }
		}
		/// <summary>
		/// The same collection descriptor is used for the three item arrays of
		/// FunnelChartSelectedItemsChangedEventArgsDescription.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedItems")]
		public Object[] SelectedItems {
			get { return _selectedItems; }
			set { _selectedItems = value; MarkDirty("SelectedItems"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("legendItemBadgeTemplateRef")]
		public String LegendItemBadgeTemplateRef {
			get { return _legendItemBadgeTemplateRef; }
			set { _legendItemBadgeTemplateRef = value; MarkDirty("LegendItemBadgeTemplateRef"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("useOuterLabelsForLegend")]
		public Boolean UseOuterLabelsForLegend {
			get { return _useOuterLabelsForLegend; }
			set { _useOuterLabelsForLegend = value; MarkDirty("UseOuterLabelsForLegend"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("textStyle")]
		public String TextStyle {
			get { return _textStyle; }
			set { _textStyle = value; MarkDirty("TextStyle"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outerLabelTextStyle")]
		public String OuterLabelTextStyle {
			get { return _outerLabelTextStyle; }
			set { _outerLabelTextStyle = value; MarkDirty("OuterLabelTextStyle"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outlineThickness")]
		public Double OutlineThickness {
			get { return _outlineThickness; }
			set { _outlineThickness = value; MarkDirty("OutlineThickness"); }
		}
		/// <summary>
		/// The setter has no range check, so zero or negative ratios are stored as given.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("pixelScalingRatio")]
		public Double PixelScalingRatio {
			get { return _pixelScalingRatio; }
			set { _pixelScalingRatio = value; MarkDirty("PixelScalingRatio"); }
		}
		[System.Runtime.CompilerServices.ClientNameAttribute("outerLabelTextColor")]
		public String OuterLabelTextColor {
			get { return _outerLabelTextColor; }
			set { _outerLabelTextColor = value; MarkDirty("OuterLabelTextColor"); }
		}
		/// <summary>
		/// The metadata types TextColor and OuterLabelTextColor as Brush, although the properties
		/// hold strings.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("textColor")]
		public String TextColor {
			get { return _textColor; }
			set { _textColor = value; MarkDirty("TextColor"); }
		}
		/// <summary>
		/// The handler properties carry NativePropertyAttribute as well as a client name. Each
		/// client name ends in Ref, matching the property name rather than the backing field.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedItemsChangedRef")]
		public String SelectedItemsChangedRef {
			get { return _selectedItemsChanged; }
			set { _selectedItemsChanged = value; MarkDirty("SelectedItemsChangedRef"); }
		}
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("sliceClickedRef")]
		public String SliceClickedRef {
			get { return _sliceClicked; }
			set { _sliceClicked = value; MarkDirty("SliceClickedRef"); }
		}
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("sliceEnterRef")]
		public String SliceEnterRef {
			get { return _sliceEnter; }
			set { _sliceEnter = value; MarkDirty("SliceEnterRef"); }
		}
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("sliceLeaveRef")]
		public String SliceLeaveRef {
			get { return _sliceLeave; }
			set { _sliceLeave = value; MarkDirty("SliceLeaveRef"); }
		}
		[System.Runtime.CompilerServices.NativePropertyAttribute]
		[System.Runtime.CompilerServices.ClientNameAttribute("sliceHoverRef")]
		public String SliceHoverRef {
			get { return _sliceHover; }
			set { _sliceHover = value; MarkDirty("SliceHoverRef"); }
		}
		#endregion // Properties
	}
	#endregion // FunnelChartDescription

	#region FunnelChartDescriptionMetadata
	/// <summary>
	/// Owns one static dictionary that is filled once and handed, as the same instance, to every
	/// context it registers with.
	/// </summary>
	public class FunnelChartDescriptionMetadata {
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Creates and fills the dictionary lazily, then checks the context. If HasMetadata reports
		/// the dictionary, it returns at once, so the event-args types below are registered only on
		/// the first pass for that context. Otherwise the dictionary is marked seen before the
		/// dependent registrations run.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FunnelChartDescriptionMetadata.FillMetadata(_metadata);
			}
            if(context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
			// Registers, with the same context, the three types named by the @args entries at the
			// end of FillMetadata.
			FunnelChartSelectedItemsChangedEventArgsDescriptionMetadata.Register(context);
			FunnelSliceClickedEventArgsDescriptionMetadata.Register(context);
			FunnelSliceEventArgsDescriptionMetadata.Register(context);
		}
		#region FillMetadata
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["ValueMemberPath"] = "String";
            metadata["HighlightedValueMemberPath"] = "String";
            metadata["ActualHighlightValueOpacity"] = "Number:double";
            metadata["HighlightValueOpacity"] = "Number:double";
            // For example, ActualHighlightValueDisplayMode is a string of the exported type
            // HighlightedValueDisplayMode, and the next line lists Auto, Hidden and Overlay as its
            // names.
            metadata["ActualHighlightValueDisplayMode"] = "ExportedType:string:HighlightedValueDisplayMode";
            metadata["ActualHighlightValueDisplayMode@names"] = "Auto;Hidden;Overlay";
            metadata["HighlightValueDisplayMode"] = "ExportedType:string:HighlightedValueDisplayMode";
            metadata["HighlightValueDisplayMode@names"] = "Auto;Hidden;Overlay";
            metadata["Brushes"] = "BrushCollection:string";
            metadata["Outlines"] = "BrushCollection:string";
            metadata["BottomEdgeWidth"] = "Number:double";
            metadata["InnerLabelMemberPath"] = "String";
            metadata["OuterLabelMemberPath"] = "String";
            metadata["InnerLabelVisibility"] = "ExportedType:string:Visibility";
            metadata["InnerLabelVisibility@names"] = "Visible;Collapsed";
            metadata["OuterLabelVisibility"] = "ExportedType:string:Visibility";
            metadata["OuterLabelVisibility@names"] = "Visible;Collapsed";
            metadata["OuterLabelAlignment"] = "ExportedType:string:OuterLabelAlignment";
            metadata["OuterLabelAlignment@names"] = "Left;Right";
            metadata["FunnelSliceDisplay"] = "ExportedType:string:FunnelSliceDisplay";
            metadata["FunnelSliceDisplay@names"] = "Uniform;Weighted";
            metadata["FormatInnerLabelRef"] = "(w:FormatInnerLabel,p:FormatInnerLabel)MethodRef";
            metadata["FormatOuterLabelRef"] = "(w:FormatOuterLabel,p:FormatOuterLabel)MethodRef";
            metadata["TransitionDuration"] = "Number:int";
            metadata["IsInverted"] = "Boolean";
            metadata["UseBezierCurve"] = "Boolean";
            metadata["AllowSliceSelection"] = "Boolean";
            metadata["UseUnselectedStyle"] = "Boolean";
            // For the w key the name is dotted into SelectedSliceStyle, such as
            // SelectedSliceStyle.Fill, while the p key keeps the flat property name.
            metadata["SelectedSliceFill"] = "(w:SelectedSliceStyle.Fill,p:SelectedSliceFill)String";
            metadata["SelectedSliceStroke"] = "(w:SelectedSliceStyle.Stroke,p:SelectedSliceStroke)String";
            metadata["SelectedSliceStrokeThickness"] = "(w:SelectedSliceStyle.StrokeThickness,p:SelectedSliceStrokeThickness)Number:double";
            metadata["SelectedSliceOpacity"] = "(w:SelectedSliceStyle.Opacity,p:SelectedSliceOpacity)Number:double";
            metadata["UnselectedSliceFill"] = "(w:UnselectedSliceStyle.Fill,p:UnselectedSliceFill)String";
            metadata["UnselectedSliceStroke"] = "(w:UnselectedSliceStyle.Stroke,p:UnselectedSliceStroke)String";
            metadata["UnselectedSliceStrokeThickness"] = "(w:UnselectedSliceStyle.StrokeThickness,p:UnselectedSliceStrokeThickness)Number:double";
            metadata["UnselectedSliceOpacity"] = "(w:UnselectedSliceStyle.Opacity,p:UnselectedSliceOpacity)Number:double";
            metadata["SelectedItems"] = "Collection:object:FunnelChartSelectedItemsCollection:Object";
            // Like DataSourceRef, this is a DataRef to object, not a MethodRef.
            metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,p:LegendItemBadgeTemplate)DataRef::object";
            metadata["UseOuterLabelsForLegend"] = "Boolean";
            metadata["TextStyle"] = "String";
            metadata["OuterLabelTextStyle"] = "String";
            metadata["OutlineThickness"] = "Number:double";
            metadata["PixelScalingRatio"] = "Number:double";
            metadata["OuterLabelTextColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            // Event entries take the form EventRef, handler type, then camel-case event name. Each
            // is followed by an @args key naming the event-args type, and all three named types
            // are registered in EnsureMetadata.
            metadata["SelectedItemsChangedRef"] = "EventRef:FunnelChartSelectedItemsChangedEventHandler:selectedItemsChanged";
            metadata["SelectedItemsChangedRef@args"] = "FunnelChartSelectedItemsChangedEventArgs";
            metadata["SliceClickedRef"] = "EventRef:FunnelSliceClickedEventHandler:sliceClicked";
            metadata["SliceClickedRef@args"] = "FunnelSliceClickedEventArgs";
            metadata["SliceEnterRef"] = "EventRef:FunnelSliceEventHandler:sliceEnter";
            metadata["SliceEnterRef@args"] = "FunnelSliceEventArgs";
            metadata["SliceLeaveRef"] = "EventRef:FunnelSliceEventHandler:sliceLeave";
            metadata["SliceLeaveRef@args"] = "FunnelSliceEventArgs";
            metadata["SliceHoverRef"] = "EventRef:FunnelSliceEventHandler:sliceHover";
            metadata["SliceHoverRef@args"] = "FunnelSliceEventArgs";
		}
		#endregion // FillMetadata
		/// <summary>
		/// Ensuring the metadata first means _metadata is non-null when it is passed to Register
		/// below. The factory and table are registered on every call, even when EnsureMetadata
		/// returned early for this context.
		/// </summary>
		public static void Register(TypeDescriptionContext context) {
            FunnelChartDescriptionMetadata.EnsureMetadata(context);
            // Each call of the factory lambda creates a new, empty FunnelChartDescription.
            context.RegisterDescriptionConstructor("FunnelChart", () => new FunnelChartDescription());
			context.Register("FunnelChart", _metadata);
		}

	}
	#endregion // FunnelChartDescriptionMetadata
	#region FunnelChartCoreDescriptionModule
	/// <summary>
	/// Registers the number and date-time format-specifier modules first, then the funnel chart
	/// metadata, in that order.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelChartCoreDescriptionModule {
	  	public static void Register(TypeDescriptionContext context)
	  	{
			NumberFormatSpecifierDescriptionModule.Register(context);
			DateTimeFormatSpecifierDescriptionModule.Register(context);
			FunnelChartDescriptionMetadata.Register(context);
		}
	}
	#endregion // FunnelChartCoreDescriptionModule

	#region FunnelChartDescriptionModule
	/// <summary>
	/// The full module registers the core chart module and then the data-chart interactivity
	/// module, all with the same context.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class FunnelChartDescriptionModule {
	  	public static void Register(TypeDescriptionContext context)
	  	{
			FunnelChartCoreDescriptionModule.Register(context);
			DataChartInteractivityDescriptionModule.Register(context);
		}
	}
	#endregion // FunnelChartDescriptionModule
}
