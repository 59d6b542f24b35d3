/*
 * Holds the full set of linear gauge settings as plain properties: fonts, size, value range,
 * needle, scale, ticks, labels, backing, highlight, tooltip and several reference strings. Every
 * setter writes its backing field and then calls MarkDirty from the Description base with a string
 * literal of the property's C# name. Nothing here validates, clamps, orders or links values, so
 * related pairs such as MinimumValue and ActualMinimumValue are fully independent fields. Until a
 * property is assigned it keeps its type default: null for strings and arrays, 0 for numbers and
 * false for bools. No property depends on another being set first.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of LinearGauge: one property for each entry
	/// LinearGaugeDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class LinearGaugeDescription : Description
	{
		/// <summary>
		/// Returns the constant "LinearGauge" whatever the gauge state is. It is virtual, so a
		/// derived description could report a different name.
		/// </summary>
		public virtual string Type
		{
			get { return "LinearGauge"; }
		}

		private string _fontFamily;
		[ClientName("fontFamily")]
		public string FontFamily
		{
			get { return _fontFamily; }
			// Shows the pattern that every setter in this class repeats. The value is assigned
			// before MarkDirty is called, and the string passed is the C# property name
			// "FontFamily", not the ClientName "fontFamily". The literal is not tied to the
			// property name by the compiler, so renaming a property leaves its MarkDirty string
			// unchanged unless it is edited too.
			set
			{
				_fontFamily = value;
				MarkDirty("FontFamily");
			}
		}

		/// <summary>
		/// This is a double that holds 0 until it is assigned, because no initializer is given. A
		/// negative or NaN size is stored as given, since the setter does no range checking.
		/// </summary>
		private double _fontSize;
		[ClientName("fontSize")]
		public double FontSize
		{
			get { return _fontSize; }
			set
			{
				_fontSize = value;
				MarkDirty("FontSize");
			}
		}

		private string _fontStyle;
		[ClientName("fontStyle")]
		public string FontStyle
		{
			get { return _fontStyle; }
			set
			{
				_fontStyle = value;
				MarkDirty("FontStyle");
			}
		}

		private string _fontWeight;
		[ClientName("fontWeight")]
		public string FontWeight
		{
			get { return _fontWeight; }
			set
			{
				_fontWeight = value;
				MarkDirty("FontWeight");
			}
		}

		/// <summary>
		/// The backing field has two leading underscores because the field pattern adds an
		/// underscore to a property name that already starts with one. Both the ClientName and the
		/// MarkDirty string keep the single-underscore form "_qualifiedName".
		/// </summary>
		private string __qualifiedName;
		[ClientName("_qualifiedName")]
		public string _qualifiedName
		{
			get { return __qualifiedName; }
			set
			{
				__qualifiedName = value;
				MarkDirty("_qualifiedName");
			}
		}

		/// <summary>
		/// Width and Height are strings, not numbers, and are stored exactly as given with no
		/// parsing here. For example, "300px" and "300" are both kept verbatim.
		/// </summary>
		private string _width;
		[ClientName("width")]
		public string Width
		{
			get { return _width; }
			set
			{
				_width = value;
				MarkDirty("Width");
			}
		}

		private string _height;
		[ClientName("height")]
		public string Height
		{
			get { return _height; }
			set
			{
				_height = value;
				MarkDirty("Height");
			}
		}

		/// <summary>
		/// This reference string carries only ClientName. Unlike the six Ref properties near the
		/// end of the class, it has no NativeProperty attribute.
		/// </summary>
		private string _legendRef;
		[ClientName("legendRef")]
		public string LegendRef
		{
			get { return _legendRef; }
			set
			{
				_legendRef = value;
				MarkDirty("LegendRef");
			}
		}

		private string _background;
		[ClientName("background")]
		public string Background
		{
			get { return _background; }
			set
			{
				_background = value;
				MarkDirty("Background");
			}
		}

		/// <summary>
		/// This is a double stored with no clamping. A value of 1.5 or -0.2 is kept as given.
		/// </summary>
		private double _transitionProgress;
		[ClientName("transitionProgress")]
		public double TransitionProgress
		{
			get { return _transitionProgress; }
			set
			{
				_transitionProgress = value;
				MarkDirty("TransitionProgress");
			}
		}

		private string _orientation;
		[ClientName("orientation")]
		public string Orientation
		{
			get { return _orientation; }
			set
			{
				_orientation = value;
				MarkDirty("Orientation");
			}
		}

		/// <summary>
		/// The array is held by reference. Changing an element in place, as in Ranges[0] = x, does
		/// not run this setter, so MarkDirty is not called for that change. Only assigning an array
		/// to the property, even the same array again, reaches MarkDirty.
		/// </summary>
		private LinearGraphRangeDescription[] _ranges;
		[ClientName("ranges")]
		public LinearGraphRangeDescription[] Ranges
		{
			get { return _ranges; }
			set
			{
				_ranges = value;
				MarkDirty("Ranges");
			}
		}

		/// <summary>
		/// RangeBrushes, RangeOutlines and Ranges are separate arrays with no length check between
		/// them. For example, three ranges with two brushes are stored exactly as given. In-place
		/// edits to these arrays also bypass MarkDirty.
		/// </summary>
		private string[] _rangeBrushes;
		[ClientName("rangeBrushes")]
		public string[] RangeBrushes
		{
			get { return _rangeBrushes; }
			set
			{
				_rangeBrushes = value;
				MarkDirty("RangeBrushes");
			}
		}

		private string[] _rangeOutlines;
		[ClientName("rangeOutlines")]
		public string[] RangeOutlines
		{
			get { return _rangeOutlines; }
			set
			{
				_rangeOutlines = value;
				MarkDirty("RangeOutlines");
			}
		}

		/// <summary>
		/// MinimumValue and ActualMinimumValue are distinct fields. Setting MinimumValue to 10
		/// leaves ActualMinimumValue at its previous value, which is 0 if it was never set, and the
		/// same holds for the maximum pair.
		/// </summary>
		private double _minimumValue;
		[ClientName("minimumValue")]
		public double MinimumValue
		{
			get { return _minimumValue; }
			set
			{
				_minimumValue = value;
				MarkDirty("MinimumValue");
			}
		}

		private double _actualMinimumValue;
		[ClientName("actualMinimumValue")]
		public double ActualMinimumValue
		{
			get { return _actualMinimumValue; }
			set
			{
				_actualMinimumValue = value;
				MarkDirty("ActualMinimumValue");
			}
		}

		/// <summary>
		/// There is no check that the maximum exceeds the minimum. MinimumValue = 100 followed by
		/// MaximumValue = 0 stores both values unchanged.
		/// </summary>
		private double _maximumValue;
		[ClientName("maximumValue")]
		public double MaximumValue
		{
			get { return _maximumValue; }
			set
			{
				_maximumValue = value;
				MarkDirty("MaximumValue");
			}
		}

		private double _actualMaximumValue;
		[ClientName("actualMaximumValue")]
		public double ActualMaximumValue
		{
			get { return _actualMaximumValue; }
			set
			{
				_actualMaximumValue = value;
				MarkDirty("ActualMaximumValue");
			}
		}

		/// <summary>
		/// Value is not clamped to the minimum or maximum. With MaximumValue at 100, assigning 150
		/// stores 150.
		/// </summary>
		private double _value;
		[ClientName("value")]
		public double Value
		{
			get { return _value; }
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}

		/// <summary>
		/// NeedleShape and NeedleName are free strings. No set of allowed values is enforced in
		/// this class.
		/// </summary>
		private string _needleShape;
		[ClientName("needleShape")]
		public string NeedleShape
		{
			get { return _needleShape; }
			set
			{
				_needleShape = value;
				MarkDirty("NeedleShape");
			}
		}

		private string _needleName;
		[ClientName("needleName")]
		public string NeedleName
		{
			get { return _needleName; }
			set
			{
				_needleName = value;
				MarkDirty("NeedleName");
			}
		}

		/// <summary>
		/// The range, scale, needle and backing inner and outer extents are separate doubles.
		/// Nothing requires inner to be less than outer, so an inner of 0.8 with an outer of 0.2 is
		/// stored as given.
		/// </summary>
		private double _rangeInnerExtent;
		[ClientName("rangeInnerExtent")]
		public double RangeInnerExtent
		{
			get { return _rangeInnerExtent; }
			set
			{
				_rangeInnerExtent = value;
				MarkDirty("RangeInnerExtent");
			}
		}

		private double _scaleInnerExtent;
		[ClientName("scaleInnerExtent")]
		public double ScaleInnerExtent
		{
			get { return _scaleInnerExtent; }
			set
			{
				_scaleInnerExtent = value;
				MarkDirty("ScaleInnerExtent");
			}
		}

		private double _rangeOuterExtent;
		[ClientName("rangeOuterExtent")]
		public double RangeOuterExtent
		{
			get { return _rangeOuterExtent; }
			set
			{
				_rangeOuterExtent = value;
				MarkDirty("RangeOuterExtent");
			}
		}

		private double _scaleOuterExtent;
		[ClientName("scaleOuterExtent")]
		public double ScaleOuterExtent
		{
			get { return _scaleOuterExtent; }
			set
			{
				_scaleOuterExtent = value;
				MarkDirty("ScaleOuterExtent");
			}
		}

		private double _needleInnerExtent;
		[ClientName("needleInnerExtent")]
		public double NeedleInnerExtent
		{
			get { return _needleInnerExtent; }
			set
			{
				_needleInnerExtent = value;
				MarkDirty("NeedleInnerExtent");
			}
		}

		private double _needleOuterExtent;
		[ClientName("needleOuterExtent")]
		public double NeedleOuterExtent
		{
			get { return _needleOuterExtent; }
			set
			{
				_needleOuterExtent = value;
				MarkDirty("NeedleOuterExtent");
			}
		}

		/// <summary>
		/// The needle base and point width pairs, like the extents, are independent doubles with no
		/// ordering or sign checks.
		/// </summary>
		private double _needleInnerBaseWidth;
		[ClientName("needleInnerBaseWidth")]
		public double NeedleInnerBaseWidth
		{
			get { return _needleInnerBaseWidth; }
			set
			{
				_needleInnerBaseWidth = value;
				MarkDirty("NeedleInnerBaseWidth");
			}
		}

		private double _needleOuterBaseWidth;
		[ClientName("needleOuterBaseWidth")]
		public double NeedleOuterBaseWidth
		{
			get { return _needleOuterBaseWidth; }
			set
			{
				_needleOuterBaseWidth = value;
				MarkDirty("NeedleOuterBaseWidth");
			}
		}

		private double _needleInnerPointWidth;
		[ClientName("needleInnerPointWidth")]
		public double NeedleInnerPointWidth
		{
			get { return _needleInnerPointWidth; }
			set
			{
				_needleInnerPointWidth = value;
				MarkDirty("NeedleInnerPointWidth");
			}
		}

		private double _needleOuterPointWidth;
		[ClientName("needleOuterPointWidth")]
		public double NeedleOuterPointWidth
		{
			get { return _needleOuterPointWidth; }
			set
			{
				_needleOuterPointWidth = value;
				MarkDirty("NeedleOuterPointWidth");
			}
		}

		private double _needleInnerPointExtent;
		[ClientName("needleInnerPointExtent")]
		public double NeedleInnerPointExtent
		{
			get { return _needleInnerPointExtent; }
			set
			{
				_needleInnerPointExtent = value;
				MarkDirty("NeedleInnerPointExtent");
			}
		}

		private double _needleOuterPointExtent;
		[ClientName("needleOuterPointExtent")]
		public double NeedleOuterPointExtent
		{
			get { return _needleOuterPointExtent; }
			set
			{
				_needleOuterPointExtent = value;
				MarkDirty("NeedleOuterPointExtent");
			}
		}

		/// <summary>
		/// Interval accepts any double, including 0 or a negative number, and stores it unchanged.
		/// The label and tick settings that follow behave the same way.
		/// </summary>
		private double _interval;
		[ClientName("interval")]
		public double Interval
		{
			get { return _interval; }
			set
			{
				_interval = value;
				MarkDirty("Interval");
			}
		}

		/// <summary>
		/// TicksPostInitial and TicksPreTerminal are plain doubles that default to 0. Setting one
		/// does not affect the other.
		/// </summary>
		private double _ticksPostInitial;
		[ClientName("ticksPostInitial")]
		public double TicksPostInitial
		{
			get { return _ticksPostInitial; }
			set
			{
				_ticksPostInitial = value;
				MarkDirty("TicksPostInitial");
			}
		}

		private double _ticksPreTerminal;
		[ClientName("ticksPreTerminal")]
		public double TicksPreTerminal
		{
			get { return _ticksPreTerminal; }
			set
			{
				_ticksPreTerminal = value;
				MarkDirty("TicksPreTerminal");
			}
		}

		private double _labelInterval;
		[ClientName("labelInterval")]
		public double LabelInterval
		{
			get { return _labelInterval; }
			set
			{
				_labelInterval = value;
				MarkDirty("LabelInterval");
			}
		}

		private double _labelExtent;
		[ClientName("labelExtent")]
		public double LabelExtent
		{
			get { return _labelExtent; }
			set
			{
				_labelExtent = value;
				MarkDirty("LabelExtent");
			}
		}

		private double _labelsPostInitial;
		[ClientName("labelsPostInitial")]
		public double LabelsPostInitial
		{
			get { return _labelsPostInitial; }
			set
			{
				_labelsPostInitial = value;
				MarkDirty("LabelsPostInitial");
			}
		}

		private double _labelsPreTerminal;
		[ClientName("labelsPreTerminal")]
		public double LabelsPreTerminal
		{
			get { return _labelsPreTerminal; }
			set
			{
				_labelsPreTerminal = value;
				MarkDirty("LabelsPreTerminal");
			}
		}

		/// <summary>
		/// Although it is named a count, this is a double. A value like 2.5 is stored without
		/// rounding in this class.
		/// </summary>
		private double _minorTickCount;
		[ClientName("minorTickCount")]
		public double MinorTickCount
		{
			get { return _minorTickCount; }
			set
			{
				_minorTickCount = value;
				MarkDirty("MinorTickCount");
			}
		}

		private double _tickStartExtent;
		[ClientName("tickStartExtent")]
		public double TickStartExtent
		{
			get { return _tickStartExtent; }
			set
			{
				_tickStartExtent = value;
				MarkDirty("TickStartExtent");
			}
		}

		private double _tickEndExtent;
		[ClientName("tickEndExtent")]
		public double TickEndExtent
		{
			get { return _tickEndExtent; }
			set
			{
				_tickEndExtent = value;
				MarkDirty("TickEndExtent");
			}
		}

		private double _tickStrokeThickness;
		[ClientName("tickStrokeThickness")]
		public double TickStrokeThickness
		{
			get { return _tickStrokeThickness; }
			set
			{
				_tickStrokeThickness = value;
				MarkDirty("TickStrokeThickness");
			}
		}

		/// <summary>
		/// Brush and outline properties throughout the class are strings stored verbatim. Null
		/// stays null until assigned.
		/// </summary>
		private string _tickBrush;
		[ClientName("tickBrush")]
		public string TickBrush
		{
			get { return _tickBrush; }
			set
			{
				_tickBrush = value;
				MarkDirty("TickBrush");
			}
		}

		private string _fontBrush;
		[ClientName("fontBrush")]
		public string FontBrush
		{
			get { return _fontBrush; }
			set
			{
				_fontBrush = value;
				MarkDirty("FontBrush");
			}
		}

		private double _needleBreadth;
		[ClientName("needleBreadth")]
		public double NeedleBreadth
		{
			get { return _needleBreadth; }
			set
			{
				_needleBreadth = value;
				MarkDirty("NeedleBreadth");
			}
		}

		private string _needleBrush;
		[ClientName("needleBrush")]
		public string NeedleBrush
		{
			get { return _needleBrush; }
			set
			{
				_needleBrush = value;
				MarkDirty("NeedleBrush");
			}
		}

		private string _needleOutline;
		[ClientName("needleOutline")]
		public string NeedleOutline
		{
			get { return _needleOutline; }
			set
			{
				_needleOutline = value;
				MarkDirty("NeedleOutline");
			}
		}

		private double _needleStrokeThickness;
		[ClientName("needleStrokeThickness")]
		public double NeedleStrokeThickness
		{
			get { return _needleStrokeThickness; }
			set
			{
				_needleStrokeThickness = value;
				MarkDirty("NeedleStrokeThickness");
			}
		}

		private double _minorTickStartExtent;
		[ClientName("minorTickStartExtent")]
		public double MinorTickStartExtent
		{
			get { return _minorTickStartExtent; }
			set
			{
				_minorTickStartExtent = value;
				MarkDirty("MinorTickStartExtent");
			}
		}

		private double _minorTickEndExtent;
		[ClientName("minorTickEndExtent")]
		public double MinorTickEndExtent
		{
			get { return _minorTickEndExtent; }
			set
			{
				_minorTickEndExtent = value;
				MarkDirty("MinorTickEndExtent");
			}
		}

		private double _minorTickStrokeThickness;
		[ClientName("minorTickStrokeThickness")]
		public double MinorTickStrokeThickness
		{
			get { return _minorTickStrokeThickness; }
			set
			{
				_minorTickStrokeThickness = value;
				MarkDirty("MinorTickStrokeThickness");
			}
		}

		private string _minorTickBrush;
		[ClientName("minorTickBrush")]
		public string MinorTickBrush
		{
			get { return _minorTickBrush; }
			set
			{
				_minorTickBrush = value;
				MarkDirty("MinorTickBrush");
			}
		}

		/// <summary>
		/// This bool defaults to false, as do MergeViewports, LabelsVisible and both dragging flags
		/// below, until they are assigned.
		/// </summary>
		private bool _isScaleInverted;
		[ClientName("isScaleInverted")]
		public bool IsScaleInverted
		{
			get { return _isScaleInverted; }
			set
			{
				_isScaleInverted = value;
				MarkDirty("IsScaleInverted");
			}
		}

		private string _backingBrush;
		[ClientName("backingBrush")]
		public string BackingBrush
		{
			get { return _backingBrush; }
			set
			{
				_backingBrush = value;
				MarkDirty("BackingBrush");
			}
		}

		private string _backingOutline;
		[ClientName("backingOutline")]
		public string BackingOutline
		{
			get { return _backingOutline; }
			set
			{
				_backingOutline = value;
				MarkDirty("BackingOutline");
			}
		}

		private double _backingStrokeThickness;
		[ClientName("backingStrokeThickness")]
		public double BackingStrokeThickness
		{
			get { return _backingStrokeThickness; }
			set
			{
				_backingStrokeThickness = value;
				MarkDirty("BackingStrokeThickness");
			}
		}

		private double _backingInnerExtent;
		[ClientName("backingInnerExtent")]
		public double BackingInnerExtent
		{
			get { return _backingInnerExtent; }
			set
			{
				_backingInnerExtent = value;
				MarkDirty("BackingInnerExtent");
			}
		}

		private double _backingOuterExtent;
		[ClientName("backingOuterExtent")]
		public double BackingOuterExtent
		{
			get { return _backingOuterExtent; }
			set
			{
				_backingOuterExtent = value;
				MarkDirty("BackingOuterExtent");
			}
		}

		private double _scaleStartExtent;
		[ClientName("scaleStartExtent")]
		public double ScaleStartExtent
		{
			get { return _scaleStartExtent; }
			set
			{
				_scaleStartExtent = value;
				MarkDirty("ScaleStartExtent");
			}
		}

		private double _scaleEndExtent;
		[ClientName("scaleEndExtent")]
		public double ScaleEndExtent
		{
			get { return _scaleEndExtent; }
			set
			{
				_scaleEndExtent = value;
				MarkDirty("ScaleEndExtent");
			}
		}

		private string _scaleBrush;
		[ClientName("scaleBrush")]
		public string ScaleBrush
		{
			get { return _scaleBrush; }
			set
			{
				_scaleBrush = value;
				MarkDirty("ScaleBrush");
			}
		}

		private string _scaleOutline;
		[ClientName("scaleOutline")]
		public string ScaleOutline
		{
			get { return _scaleOutline; }
			set
			{
				_scaleOutline = value;
				MarkDirty("ScaleOutline");
			}
		}

		private double _scaleStrokeThickness;
		[ClientName("scaleStrokeThickness")]
		public double ScaleStrokeThickness
		{
			get { return _scaleStrokeThickness; }
			set
			{
				_scaleStrokeThickness = value;
				MarkDirty("ScaleStrokeThickness");
			}
		}

		private bool _mergeViewports;
		[ClientName("mergeViewports")]
		public bool MergeViewports
		{
			get { return _mergeViewports; }
			set
			{
				_mergeViewports = value;
				MarkDirty("MergeViewports");
			}
		}

		private bool _labelsVisible;
		[ClientName("labelsVisible")]
		public bool LabelsVisible
		{
			get { return _labelsVisible; }
			set
			{
				_labelsVisible = value;
				MarkDirty("LabelsVisible");
			}
		}

		private bool _isNeedleDraggingEnabled;
		[ClientName("isNeedleDraggingEnabled")]
		public bool IsNeedleDraggingEnabled
		{
			get { return _isNeedleDraggingEnabled; }
			set
			{
				_isNeedleDraggingEnabled = value;
				MarkDirty("IsNeedleDraggingEnabled");
			}
		}

		private bool _isHighlightNeedleDraggingEnabled;
		[ClientName("isHighlightNeedleDraggingEnabled")]
		public bool IsHighlightNeedleDraggingEnabled
		{
			get { return _isHighlightNeedleDraggingEnabled; }
			set
			{
				_isHighlightNeedleDraggingEnabled = value;
				MarkDirty("IsHighlightNeedleDraggingEnabled");
			}
		}

		private string _labelFormat;
		[ClientName("labelFormat")]
		public string LabelFormat
		{
			get { return _labelFormat; }
			set
			{
				_labelFormat = value;
				MarkDirty("LabelFormat");
			}
		}

		/// <summary>
		/// This array of FormatSpecifierDescription follows the same reference rule as Ranges. Only
		/// reassigning the whole array calls MarkDirty.
		/// </summary>
		private FormatSpecifierDescription[] _labelFormatSpecifiers;
		[ClientName("labelFormatSpecifiers")]
		public FormatSpecifierDescription[] LabelFormatSpecifiers
		{
			get { return _labelFormatSpecifiers; }
			set
			{
				_labelFormatSpecifiers = value;
				MarkDirty("LabelFormatSpecifiers");
			}
		}

		/// <summary>
		/// TransitionDuration is an int, unlike the double-typed values around it, so fractional
		/// durations cannot be stored here.
		/// </summary>
		private int _transitionDuration;
		[ClientName("transitionDuration")]
		public int TransitionDuration
		{
			get { return _transitionDuration; }
			set
			{
				_transitionDuration = value;
				MarkDirty("TransitionDuration");
			}
		}

		private double _highlightValue;
		[ClientName("highlightValue")]
		public double HighlightValue
		{
			get { return _highlightValue; }
			set
			{
				_highlightValue = value;
				MarkDirty("HighlightValue");
			}
		}

		/// <summary>
		/// ActualHighlightValueOpacity and HighlightValueOpacity are separate fields. Writing one
		/// does not update the other, and the same is true for the two display-mode strings.
		/// </summary>
		private double _actualHighlightValueOpacity;
		[ClientName("actualHighlightValueOpacity")]
		public double ActualHighlightValueOpacity
		{
			get { return _actualHighlightValueOpacity; }
			set
			{
				_actualHighlightValueOpacity = value;
				MarkDirty("ActualHighlightValueOpacity");
			}
		}

		private double _highlightValueOpacity;
		[ClientName("highlightValueOpacity")]
		public double HighlightValueOpacity
		{
			get { return _highlightValueOpacity; }
			set
			{
				_highlightValueOpacity = value;
				MarkDirty("HighlightValueOpacity");
			}
		}

		private string _actualHighlightValueDisplayMode;
		[ClientName("actualHighlightValueDisplayMode")]
		public string ActualHighlightValueDisplayMode
		{
			get { return _actualHighlightValueDisplayMode; }
			set
			{
				_actualHighlightValueDisplayMode = value;
				MarkDirty("ActualHighlightValueDisplayMode");
			}
		}

		private string _highlightValueDisplayMode;
		[ClientName("highlightValueDisplayMode")]
		public string HighlightValueDisplayMode
		{
			get { return _highlightValueDisplayMode; }
			set
			{
				_highlightValueDisplayMode = value;
				MarkDirty("HighlightValueDisplayMode");
			}
		}

		/// <summary>
		/// ShowToolTipTimeout is an int and is independent of the ShowToolTip flag. Either one can
		/// be set without the other.
		/// </summary>
		private int _showToolTipTimeout;
		[ClientName("showToolTipTimeout")]
		public int ShowToolTipTimeout
		{
			get { return _showToolTipTimeout; }
			set
			{
				_showToolTipTimeout = value;
				MarkDirty("ShowToolTipTimeout");
			}
		}

		private bool _showToolTip;
		[ClientName("showToolTip")]
		public bool ShowToolTip
		{
			get { return _showToolTip; }
			set
			{
				_showToolTip = value;
				MarkDirty("ShowToolTip");
			}
		}

		/// <summary>
		/// Font is a separate string from FontFamily, FontSize, FontStyle and FontWeight. Setting
		/// Font does not change those four fields, nor do they change Font.
		/// </summary>
		private string _font;
		[ClientName("font")]
		public string Font
		{
			get { return _font; }
			set
			{
				_font = value;
				MarkDirty("Font");
			}
		}

		/// <summary>
		/// PixelScalingRatio and ActualPixelScalingRatio are independent doubles that default to 0.
		/// Neither is derived from the other here.
		/// </summary>
		private double _pixelScalingRatio;
		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get { return _pixelScalingRatio; }
			set
			{
				_pixelScalingRatio = value;
				MarkDirty("PixelScalingRatio");
			}
		}

		private double _actualPixelScalingRatio;
		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get { return _actualPixelScalingRatio; }
			set
			{
				_actualPixelScalingRatio = value;
				MarkDirty("ActualPixelScalingRatio");
			}
		}

		/// <summary>
		/// This is the first of six reference strings marked NativeProperty. Each one follows the
		/// same store-then-MarkDirty pattern as the other properties.
		/// </summary>
		private string _formatLabelRef;
		[NativeProperty]
		[ClientName("formatLabelRef")]
		public string FormatLabelRef
		{
			get { return _formatLabelRef; }
			set
			{
				_formatLabelRef = value;
				MarkDirty("FormatLabelRef");
			}
		}

		private string _alignLabelRef;
		[NativeProperty]
		[ClientName("alignLabelRef")]
		public string AlignLabelRef
		{
			get { return _alignLabelRef; }
			set
			{
				_alignLabelRef = value;
				MarkDirty("AlignLabelRef");
			}
		}

		private string _valueChangedRef;
		[NativeProperty]
		[ClientName("valueChangedRef")]
		public string ValueChangedRef
		{
			get { return _valueChangedRef; }
			set
			{
				_valueChangedRef = value;
				MarkDirty("ValueChangedRef");
			}
		}

		private string _highlightValueChangedRef;
		[NativeProperty]
		[ClientName("highlightValueChangedRef")]
		public string HighlightValueChangedRef
		{
			get { return _highlightValueChangedRef; }
			set
			{
				_highlightValueChangedRef = value;
				MarkDirty("HighlightValueChangedRef");
			}
		}

		/// <summary>
		/// The client name and the MarkDirty string both use "Change" rather than "Changed" here
		/// and in the maximum counterpart. Any code matching these names must use the same
		/// spelling.
		/// </summary>
		private string _actualMinimumValueChangeRef;
		[NativeProperty]
		[ClientName("actualMinimumValueChangeRef")]
		public string ActualMinimumValueChangeRef
		{
			get { return _actualMinimumValueChangeRef; }
			set
			{
				_actualMinimumValueChangeRef = value;
				MarkDirty("ActualMinimumValueChangeRef");
			}
		}

		private string _actualMaximumValueChangeRef;
		[NativeProperty]
		[ClientName("actualMaximumValueChangeRef")]
		public string ActualMaximumValueChangeRef
		{
			get { return _actualMaximumValueChangeRef; }
			set
			{
				// As in every other setter, the field is written before MarkDirty runs, so the new
				// value is already in place when the property is marked.
				_actualMaximumValueChangeRef = value;
				MarkDirty("ActualMaximumValueChangeRef");
			}
		}
	}
}
