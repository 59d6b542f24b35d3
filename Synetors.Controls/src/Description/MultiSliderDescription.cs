/*
 * Holds the settable state of a MultiSlider as a description object. Each public property stores
 * its value in a private backing field and then passes the property's own C# name to MarkDirty on
 * every assignment. ClientName attributes give each property its camelCase name, and
 * NativeProperty marks the callout font settings and the event-reference strings. Colors and
 * brushes are carried as strings, nested parts as MultiSliderThumbDescription and RectDescription
 * objects, and event handlers as reference strings.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    #pragma warning disable 1591 // Missing XML documentation for publicly visible type or member
    #pragma warning disable 1998 // Asynchronous method lacks await operators.

    [DontHideAttribute][DontObfuscateAttribute]
    public class MultiSliderDescription : Description
    {
    	/// <summary>
    	/// Constant type name with no ClientName and no setter, so it is never passed to MarkDirty.
    	/// </summary>
    	public virtual string Type { get { return "MultiSlider"; } }
    	/// <summary>
    	/// Fields keep the language defaults until a setter runs: 0 for doubles, false for the
    	/// bool, and null for strings, the thumb array and WindowRect. Those defaults never reach
    	/// MarkDirty.
    	/// </summary>
    	private MultiSliderThumbDescription[] _thumbs;
    	private double _min;
    	private double _max;
    	private double _step;
    	private double _yMax;
    	private double _yMin;
    	private double _yStep;
    	private double _pixelScalingRatio;
    	private double _actualPixelScalingRatio;
    	private RectDescription _windowRect;
    	private double _yValue;
    	private double _startInset;
    	private double _endInset;
    	private double _trackStartInset;
    	private double _trackEndInset;
    	private double _yTrackStartInset;
    	private double _yTrackEndInset;
    	private double _barExtent;
    	private string _orientation;
    	private string _thumbBrush;
    	private double _thumbStrokeThickness;
    	private string _thumbOutline;
    	private double _thumbWidth;
    	private double _thumbHeight;
    	private string _barBrush;
    	private string _barOutline;
    	private double _barStrokeThickness;
    	private string _rangeThumbBrush;
    	private string _rangeThumbOutline;
    	private double _rangeThumbStrokeThickness;
    	private string _rangeThumbRidgesBrush;
    	private string _thumbRidgesBrush;
    	private string _calloutBrush;
    	private string _calloutTextColor;
    	private string _calloutOutline;
    	private double _calloutStrokeThickness;
    	private bool _areThumbCalloutsEnabled;
    	private string _thumbCalloutFontFamily;
    	private double _thumbCalloutFontSize;
    	private string _thumbCalloutFontStyle;
    	private string _thumbCalloutFontWeight;
    	private string _resolvingToolTipValue;
    	private string _thumbValueChanging;
    	private string _thumbValueChanged;
    	private string _yValueChanging;
    	private string _yValueChanged;
    	/// <summary>
    	/// The setter stores the array reference itself; replacing an element inside the array
    	/// afterwards does not run this setter, so MarkDirty("Thumbs") is called only when a whole
    	/// array is assigned.
    	/// </summary>
    	[ClientName("thumbs")]
    	public MultiSliderThumbDescription[] Thumbs { get { return _thumbs; } set { _thumbs = value; MarkDirty("Thumbs"); } }
    	/// <summary>
    	/// No clamping and no ordering check between Min, Max and Step happen here; each value is
    	/// stored exactly as given.
    	/// </summary>
    	[ClientName("min")]
    	public double Min { get { return _min; } set { _min = value; MarkDirty("Min"); } }
    	[ClientName("max")]
    	public double Max { get { return _max; } set { _max = value; MarkDirty("Max"); } }
    	[ClientName("step")]
    	public double Step { get { return _step; } set { _step = value; MarkDirty("Step"); } }
    	/// <summary>
    	/// The Y-prefixed properties (YMin, YMax, YStep, YValue, YTrackStartInset, YTrackEndInset)
    	/// have their own fields and are marked dirty independently of the unprefixed ones.
    	/// </summary>
    	[ClientName("yMax")]
    	public double YMax { get { return _yMax; } set { _yMax = value; MarkDirty("YMax"); } }
    	[ClientName("yMin")]
    	public double YMin { get { return _yMin; } set { _yMin = value; MarkDirty("YMin"); } }
    	[ClientName("yStep")]
    	public double YStep { get { return _yStep; } set { _yStep = value; MarkDirty("YStep"); } }
    	/// <summary>
    	/// PixelScalingRatio and ActualPixelScalingRatio are separate fields; setting one neither
    	/// changes nor marks the other.
    	/// </summary>
    	[ClientName("pixelScalingRatio")]
    	public double PixelScalingRatio { get { return _pixelScalingRatio; } set { _pixelScalingRatio = value; MarkDirty("PixelScalingRatio"); } }
    	[ClientName("actualPixelScalingRatio")]
    	public double ActualPixelScalingRatio { get { return _actualPixelScalingRatio; } set { _actualPixelScalingRatio = value; MarkDirty("ActualPixelScalingRatio"); } }
    	/// <summary>
    	/// Holds a RectDescription reference; changes made to that object after assignment do not
    	/// call MarkDirty("WindowRect").
    	/// </summary>
    	[ClientName("windowRect")]
    	public RectDescription WindowRect { get { return _windowRect; } set { _windowRect = value; MarkDirty("WindowRect"); } }
    	[ClientName("yValue")]
    	public double YValue { get { return _yValue; } set { _yValue = value; MarkDirty("YValue"); } }
    	[ClientName("startInset")]
    	public double StartInset { get { return _startInset; } set { _startInset = value; MarkDirty("StartInset"); } }
    	[ClientName("endInset")]
    	public double EndInset { get { return _endInset; } set { _endInset = value; MarkDirty("EndInset"); } }
    	[ClientName("trackStartInset")]
    	public double TrackStartInset { get { return _trackStartInset; } set { _trackStartInset = value; MarkDirty("TrackStartInset"); } }
    	[ClientName("trackEndInset")]
    	public double TrackEndInset { get { return _trackEndInset; } set { _trackEndInset = value; MarkDirty("TrackEndInset"); } }
    	[ClientName("yTrackStartInset")]
    	public double YTrackStartInset { get { return _yTrackStartInset; } set { _yTrackStartInset = value; MarkDirty("YTrackStartInset"); } }
    	[ClientName("yTrackEndInset")]
    	public double YTrackEndInset { get { return _yTrackEndInset; } set { _yTrackEndInset = value; MarkDirty("YTrackEndInset"); } }
    	[ClientName("barExtent")]
    	public double BarExtent { get { return _barExtent; } set { _barExtent = value; MarkDirty("BarExtent"); } }
    	/// <summary>
    	/// Orientation is a plain string; nothing here restricts it to particular values.
    	/// </summary>
    	[ClientName("orientation")]
    	public string Orientation { get { return _orientation; } set { _orientation = value; MarkDirty("Orientation"); } }
    	/// <summary>
    	/// Brush and outline properties take strings and store them as text without parsing.
    	/// </summary>
    	[ClientName("thumbBrush")]
    	public string ThumbBrush { get { return _thumbBrush; } set { _thumbBrush = value; MarkDirty("ThumbBrush"); } }
    	[ClientName("thumbStrokeThickness")]
    	public double ThumbStrokeThickness { get { return _thumbStrokeThickness; } set { _thumbStrokeThickness = value; MarkDirty("ThumbStrokeThickness"); } }
    	[ClientName("thumbOutline")]
    	public string ThumbOutline { get { return _thumbOutline; } set { _thumbOutline = value; MarkDirty("ThumbOutline"); } }
    	[ClientName("thumbWidth")]
    	public double ThumbWidth { get { return _thumbWidth; } set { _thumbWidth = value; MarkDirty("ThumbWidth"); } }
    	[ClientName("thumbHeight")]
    	public double ThumbHeight { get { return _thumbHeight; } set { _thumbHeight = value; MarkDirty("ThumbHeight"); } }
    	[ClientName("barBrush")]
    	public string BarBrush { get { return _barBrush; } set { _barBrush = value; MarkDirty("BarBrush"); } }
    	[ClientName("barOutline")]
    	public string BarOutline { get { return _barOutline; } set { _barOutline = value; MarkDirty("BarOutline"); } }
    	[ClientName("barStrokeThickness")]
    	public double BarStrokeThickness { get { return _barStrokeThickness; } set { _barStrokeThickness = value; MarkDirty("BarStrokeThickness"); } }
    	[ClientName("rangeThumbBrush")]
    	public string RangeThumbBrush { get { return _rangeThumbBrush; } set { _rangeThumbBrush = value; MarkDirty("RangeThumbBrush"); } }
    	[ClientName("rangeThumbOutline")]
    	public string RangeThumbOutline { get { return _rangeThumbOutline; } set { _rangeThumbOutline = value; MarkDirty("RangeThumbOutline"); } }
    	[ClientName("rangeThumbStrokeThickness")]
    	public double RangeThumbStrokeThickness { get { return _rangeThumbStrokeThickness; } set { _rangeThumbStrokeThickness = value; MarkDirty("RangeThumbStrokeThickness"); } }
    	[ClientName("rangeThumbRidgesBrush")]
    	public string RangeThumbRidgesBrush { get { return _rangeThumbRidgesBrush; } set { _rangeThumbRidgesBrush = value; MarkDirty("RangeThumbRidgesBrush"); } }
    	[ClientName("thumbRidgesBrush")]
    	public string ThumbRidgesBrush { get { return _thumbRidgesBrush; } set { _thumbRidgesBrush = value; MarkDirty("ThumbRidgesBrush"); } }
    	[ClientName("calloutBrush")]
    	public string CalloutBrush { get { return _calloutBrush; } set { _calloutBrush = value; MarkDirty("CalloutBrush"); } }
    	[ClientName("calloutTextColor")]
    	public string CalloutTextColor { get { return _calloutTextColor; } set { _calloutTextColor = value; MarkDirty("CalloutTextColor"); } }
    	[ClientName("calloutOutline")]
    	public string CalloutOutline { get { return _calloutOutline; } set { _calloutOutline = value; MarkDirty("CalloutOutline"); } }
    	[ClientName("calloutStrokeThickness")]
    	public double CalloutStrokeThickness { get { return _calloutStrokeThickness; } set { _calloutStrokeThickness = value; MarkDirty("CalloutStrokeThickness"); } }
    	/// <summary>
    	/// A single bool switch; the callout brush, outline, text color and font properties are
    	/// stored whether or not it is true.
    	/// </summary>
    	[ClientName("areThumbCalloutsEnabled")]
    	public bool AreThumbCalloutsEnabled { get { return _areThumbCalloutsEnabled; } set { _areThumbCalloutsEnabled = value; MarkDirty("AreThumbCalloutsEnabled"); } }
    	/// <summary>
    	/// NativeProperty marks only the four callout font properties and the five event-reference
    	/// properties; every other property carries ClientName alone.
    	/// </summary>
    	[NativeProperty]
    	[ClientName("thumbCalloutFontFamily")]
    	public string ThumbCalloutFontFamily { get { return _thumbCalloutFontFamily; } set { _thumbCalloutFontFamily = value; MarkDirty("ThumbCalloutFontFamily"); } }
    	[NativeProperty]
    	[ClientName("thumbCalloutFontSize")]
    	public double ThumbCalloutFontSize { get { return _thumbCalloutFontSize; } set { _thumbCalloutFontSize = value; MarkDirty("ThumbCalloutFontSize"); } }
    	[NativeProperty]
    	[ClientName("thumbCalloutFontStyle")]
    	public string ThumbCalloutFontStyle { get { return _thumbCalloutFontStyle; } set { _thumbCalloutFontStyle = value; MarkDirty("ThumbCalloutFontStyle"); } }
    	[NativeProperty]
    	[ClientName("thumbCalloutFontWeight")]
    	public string ThumbCalloutFontWeight { get { return _thumbCalloutFontWeight; } set { _thumbCalloutFontWeight = value; MarkDirty("ThumbCalloutFontWeight"); } }
    	/// <summary>
    	/// Backing field names drop the Ref suffix (_resolvingToolTipValue backs
    	/// ResolvingToolTipValueRef), while the property name, its MarkDirty key and its client
    	/// name all keep it.
    	/// </summary>
    	[NativeProperty]
    	[ClientName("resolvingToolTipValueRef")]
    	public string ResolvingToolTipValueRef { get { return _resolvingToolTipValue; } set { _resolvingToolTipValue = value; MarkDirty("ResolvingToolTipValueRef"); } }
    	/// <summary>
    	/// ThumbValueChangingRef and ThumbValueChangedRef are independent strings; setting one
    	/// leaves the other null unless it is assigned too.
    	/// </summary>
    	[NativeProperty]
    	[ClientName("thumbValueChangingRef")]
    	public string ThumbValueChangingRef { get { return _thumbValueChanging; } set { _thumbValueChanging = value; MarkDirty("ThumbValueChangingRef"); } }
    	[NativeProperty]
    	[ClientName("thumbValueChangedRef")]
    	public string ThumbValueChangedRef { get { return _thumbValueChanged; } set { _thumbValueChanged = value; MarkDirty("ThumbValueChangedRef"); } }
    	[NativeProperty]
    	[ClientName("yValueChangingRef")]
    	public string YValueChangingRef { get { return _yValueChanging; } set { _yValueChanging = value; MarkDirty("YValueChangingRef"); } }
    	/// <summary>
    	/// Like every setter in this class, it assigns the field first and then calls MarkDirty, so
    	/// the new value is already stored when MarkDirty runs.
    	/// </summary>
    	[NativeProperty]
    	[ClientName("yValueChangedRef")]
    	public string YValueChangedRef { get { return _yValueChanged; } set { _yValueChanged = value; MarkDirty("YValueChangedRef"); } }
    }
}
