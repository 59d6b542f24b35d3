/*
 * Holds the settings of a value layer as plain fields behind properties, with no logic beyond
 * storing values. Each setter stores the new value and then calls the inherited MarkDirty with the
 * property's own name. That name is the same string used as the key in
 * ValueLayerDescriptionMetadata.FillMetadata. The ClientName attribute gives the camelCase name
 * alongside it. The Type name "ValueLayer" is the key under which the metadata class registers
 * both this type's constructor and its metadata dictionary.
 */
using System;
using System.Windows;
using Synetors.Description;
using Synetors.Serialization;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
using Synetors.Collections;
using Synetors.NamedObjectModel;
using System.ComponentModel;
using System.Windows.Controls;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Adds value-layer settings to those inherited from AnnotationLayerDescription. Brushes, modes
	/// and references are held as strings and are not parsed here, so any string, null included, is
	/// accepted and stored as given.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class ValueLayerDescription : AnnotationLayerDescription
	{
		#region Members
		/// <summary>
		/// Null until set, like every String field here. The empty constructor leaves all fields at
		/// their language defaults: null, false or 0.
		/// </summary>
		private String _valueMode;
		private String _horizontalLineStroke;
		private String _verticalLineStroke;
		/// <summary>
		/// The target series and axis are kept only as reference strings, and this class never
		/// resolves them to objects.
		/// </summary>
		private String _targetSeriesRef;
		private String _targetAxisRef;
		private Boolean _useInterpolation;
		private Boolean _isAxisAnnotationEnabled;
		private String _xAxisAnnotationFormatLabelRef;
		private String _yAxisAnnotationFormatLabelRef;
		private String _xAxisAnnotationTextColor;
		private String _xAxisAnnotationBackground;
		/// <summary>
		/// Corner radii and paddings start at 0 and accept any Double, negative or NaN included,
		/// because no setter checks a range.
		/// </summary>
		private Double _xAxisAnnotationBackgroundCornerRadius;
		/// <summary>
		/// The precision fields are Int32 and, like the Doubles, start at 0 until assigned.
		/// </summary>
		private Int32 _xAxisAnnotationInterpolatedValuePrecision;
		private String _xAxisAnnotationOutline;
		private Double _xAxisAnnotationPaddingLeft;
		private Double _xAxisAnnotationPaddingTop;
		private Double _xAxisAnnotationPaddingRight;
		private Double _xAxisAnnotationPaddingBottom;
		private Double _yAxisAnnotationPaddingLeft;
		private Double _yAxisAnnotationPaddingTop;
		private Double _yAxisAnnotationPaddingRight;
		private Double _yAxisAnnotationPaddingBottom;
		private Double _xAxisAnnotationStrokeThickness;
		private String _yAxisAnnotationTextColor;
		private String _yAxisAnnotationBackground;
		private Double _yAxisAnnotationBackgroundCornerRadius;
		private Int32 _yAxisAnnotationInterpolatedValuePrecision;
		private String _yAxisAnnotationOutline;
		private Double _yAxisAnnotationStrokeThickness;
		/// <summary>
		/// Boolean options start false, so skipping, interpolation, axis annotation and overlay
		/// text visibility all read false on a new instance until a setter changes them.
		/// </summary>
		private Boolean _skipUnknownValues;
		private String _overlayTextLocation;
		private Double _overlayTextHorizontalMargin;
		private Double _overlayTextVerticalMargin;
		private Double _overlayTextHorizontalPadding;
		private Double _overlayTextVerticalPadding;
		private Double _overlayTextAngle;
		private String _overlayTextColor;
		private String _overlayTextBackground;
		private String _overlayTextBorderColor;
		private Double _overlayTextBorderRadius;
		private Double _overlayTextBorderThickness;
		private Boolean _overlayTextVisible;
		private String _overlayText;
		private Double _overlayTextColorShift;
		private String _overlayTextColorMode;
		private Boolean _overlayTextColorMatchLayer;
		private Double _overlayTextBackgroundShift;
		private String _overlayTextBackgroundMode;
		private Boolean _overlayTextBackgroundMatchLayer;
		private Double _overlayTextBorderShift;
		private String _overlayTextBorderMode;
		private Boolean _overlayTextBorderMatchLayer;
		private String _overlayTextFontFamily;
		private Double _overlayTextFontSize;
		private String _overlayTextFontStyle;
		private String _overlayTextFontWeight;
		private String _actualValueLayerBrush;
		/// <summary>
		/// Backs StylingOverlayTextRef. The field name drops the Ref suffix that the property, its
		/// ClientName and its MarkDirty name all keep.
		/// </summary>
		private String _stylingOverlayText;
		#endregion

		#region Constants
		/// <summary>
		/// The name of the description type
		/// </summary>
		public override String Type { get { return "ValueLayer"; } }
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor for the ValueLayerDescription
		/// </summary>
		public ValueLayerDescription()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// ValueMode is meant to hold one of the names listed under ValueMode@names in the
		/// metadata, such as Auto or GlobalAverage, but the setter stores any string unchanged.
		/// </summary>
		[ClientName("valueMode")]
		public String ValueMode
		{
			get
			{
				return _valueMode;
			}
			set
			{
				// The value is stored before MarkDirty runs, so MarkDirty and anything it calls
				// can read the new value. The call is made on every assignment, even one that
				// repeats the current value.
				_valueMode = value; MarkDirty("ValueMode");
			}
		}
		/// <summary>
		/// Both line strokes are brush strings, and the metadata registers HorizontalLineStroke and
		/// VerticalLineStroke with the type code Brush.
		/// </summary>
		[ClientName("horizontalLineStroke")]
		public String HorizontalLineStroke
		{
			get
			{
				return _horizontalLineStroke;
			}
			set
			{
				_horizontalLineStroke = value; MarkDirty("HorizontalLineStroke");
			}
		}
		[ClientName("verticalLineStroke")]
		public String VerticalLineStroke
		{
			get
			{
				return _verticalLineStroke;
			}
			set
			{
				_verticalLineStroke = value; MarkDirty("VerticalLineStroke");
			}
		}
		[ClientName("targetSeriesRef")]
		public String TargetSeriesRef
		{
			get
			{
				return _targetSeriesRef;
			}
			set
			{
				_targetSeriesRef = value; MarkDirty("TargetSeriesRef");
			}
		}
		[ClientName("targetAxisRef")]
		public String TargetAxisRef
		{
			get
			{
				return _targetAxisRef;
			}
			set
			{
				_targetAxisRef = value; MarkDirty("TargetAxisRef");
			}
		}
		/// <summary>
		/// UseInterpolation only stores the flag. Nothing in this class links it to the two
		/// interpolated value precision properties.
		/// </summary>
		[ClientName("useInterpolation")]
		public Boolean UseInterpolation
		{
			get
			{
				return _useInterpolation;
			}
			set
			{
				_useInterpolation = value; MarkDirty("UseInterpolation");
			}
		}
		[ClientName("isAxisAnnotationEnabled")]
		public Boolean IsAxisAnnotationEnabled
		{
			get
			{
				return _isAxisAnnotationEnabled;
			}
			set
			{
				_isAxisAnnotationEnabled = value; MarkDirty("IsAxisAnnotationEnabled");
			}
		}
		/// <summary>
		/// Each axis has its own format label reference string, registered as a MethodRef entry in
		/// the metadata.
		/// </summary>
		[ClientName("xAxisAnnotationFormatLabelRef")]
		public String XAxisAnnotationFormatLabelRef
		{
			get
			{
				return _xAxisAnnotationFormatLabelRef;
			}
			set
			{
				_xAxisAnnotationFormatLabelRef = value; MarkDirty("XAxisAnnotationFormatLabelRef");
			}
		}
		[ClientName("yAxisAnnotationFormatLabelRef")]
		public String YAxisAnnotationFormatLabelRef
		{
			get
			{
				return _yAxisAnnotationFormatLabelRef;
			}
			set
			{
				_yAxisAnnotationFormatLabelRef = value; MarkDirty("YAxisAnnotationFormatLabelRef");
			}
		}
		[ClientName("xAxisAnnotationTextColor")]
		public String XAxisAnnotationTextColor
		{
			get
			{
				return _xAxisAnnotationTextColor;
			}
			set
			{
				_xAxisAnnotationTextColor = value; MarkDirty("XAxisAnnotationTextColor");
			}
		}
		[ClientName("xAxisAnnotationBackground")]
		public String XAxisAnnotationBackground
		{
			get
			{
				return _xAxisAnnotationBackground;
			}
			set
			{
				_xAxisAnnotationBackground = value; MarkDirty("XAxisAnnotationBackground");
			}
		}
		[ClientName("xAxisAnnotationBackgroundCornerRadius")]
		public Double XAxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return _xAxisAnnotationBackgroundCornerRadius;
			}
			set
			{
				_xAxisAnnotationBackgroundCornerRadius = value; MarkDirty("XAxisAnnotationBackgroundCornerRadius");
			}
		}
		/// <summary>
		/// An integer precision, registered as Number:int, unlike the Double paddings and radii,
		/// which are registered as Number:double.
		/// </summary>
		[ClientName("xAxisAnnotationInterpolatedValuePrecision")]
		public Int32 XAxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return _xAxisAnnotationInterpolatedValuePrecision;
			}
			set
			{
				_xAxisAnnotationInterpolatedValuePrecision = value; MarkDirty("XAxisAnnotationInterpolatedValuePrecision");
			}
		}
		[ClientName("xAxisAnnotationOutline")]
		public String XAxisAnnotationOutline
		{
			get
			{
				return _xAxisAnnotationOutline;
			}
			set
			{
				_xAxisAnnotationOutline = value; MarkDirty("XAxisAnnotationOutline");
			}
		}
		/// <summary>
		/// The four X padding values are separate Doubles rather than one combined value, and each
		/// marks dirty under its own name.
		/// </summary>
		[ClientName("xAxisAnnotationPaddingLeft")]
		public Double XAxisAnnotationPaddingLeft
		{
			get
			{
				return _xAxisAnnotationPaddingLeft;
			}
			set
			{
				_xAxisAnnotationPaddingLeft = value; MarkDirty("XAxisAnnotationPaddingLeft");
			}
		}
		[ClientName("xAxisAnnotationPaddingTop")]
		public Double XAxisAnnotationPaddingTop
		{
			get
			{
				return _xAxisAnnotationPaddingTop;
			}
			set
			{
				_xAxisAnnotationPaddingTop = value; MarkDirty("XAxisAnnotationPaddingTop");
			}
		}
		[ClientName("xAxisAnnotationPaddingRight")]
		public Double XAxisAnnotationPaddingRight
		{
			get
			{
				return _xAxisAnnotationPaddingRight;
			}
			set
			{
				_xAxisAnnotationPaddingRight = value; MarkDirty("XAxisAnnotationPaddingRight");
			}
		}
		[ClientName("xAxisAnnotationPaddingBottom")]
		public Double XAxisAnnotationPaddingBottom
		{
			get
			{
				return _xAxisAnnotationPaddingBottom;
			}
			set
			{
				_xAxisAnnotationPaddingBottom = value; MarkDirty("XAxisAnnotationPaddingBottom");
			}
		}
		/// <summary>
		/// The Y padding properties mirror the X ones one for one, each with its own field and
		/// dirty name.
		/// </summary>
		[ClientName("yAxisAnnotationPaddingLeft")]
		public Double YAxisAnnotationPaddingLeft
		{
			get
			{
				return _yAxisAnnotationPaddingLeft;
			}
			set
			{
				_yAxisAnnotationPaddingLeft = value; MarkDirty("YAxisAnnotationPaddingLeft");
			}
		}
		[ClientName("yAxisAnnotationPaddingTop")]
		public Double YAxisAnnotationPaddingTop
		{
			get
			{
				return _yAxisAnnotationPaddingTop;
			}
			set
			{
				_yAxisAnnotationPaddingTop = value; MarkDirty("YAxisAnnotationPaddingTop");
			}
		}
		[ClientName("yAxisAnnotationPaddingRight")]
		public Double YAxisAnnotationPaddingRight
		{
			get
			{
				return _yAxisAnnotationPaddingRight;
			}
			set
			{
				_yAxisAnnotationPaddingRight = value; MarkDirty("YAxisAnnotationPaddingRight");
			}
		}
		[ClientName("yAxisAnnotationPaddingBottom")]
		public Double YAxisAnnotationPaddingBottom
		{
			get
			{
				return _yAxisAnnotationPaddingBottom;
			}
			set
			{
				_yAxisAnnotationPaddingBottom = value; MarkDirty("YAxisAnnotationPaddingBottom");
			}
		}
		[ClientName("xAxisAnnotationStrokeThickness")]
		public Double XAxisAnnotationStrokeThickness
		{
			get
			{
				return _xAxisAnnotationStrokeThickness;
			}
			set
			{
				_xAxisAnnotationStrokeThickness = value; MarkDirty("XAxisAnnotationStrokeThickness");
			}
		}
		[ClientName("yAxisAnnotationTextColor")]
		public String YAxisAnnotationTextColor
		{
			get
			{
				return _yAxisAnnotationTextColor;
			}
			set
			{
				_yAxisAnnotationTextColor = value; MarkDirty("YAxisAnnotationTextColor");
			}
		}
		[ClientName("yAxisAnnotationBackground")]
		public String YAxisAnnotationBackground
		{
			get
			{
				return _yAxisAnnotationBackground;
			}
			set
			{
				_yAxisAnnotationBackground = value; MarkDirty("YAxisAnnotationBackground");
			}
		}
		[ClientName("yAxisAnnotationBackgroundCornerRadius")]
		public Double YAxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return _yAxisAnnotationBackgroundCornerRadius;
			}
			set
			{
				_yAxisAnnotationBackgroundCornerRadius = value; MarkDirty("YAxisAnnotationBackgroundCornerRadius");
			}
		}
		[ClientName("yAxisAnnotationInterpolatedValuePrecision")]
		public Int32 YAxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return _yAxisAnnotationInterpolatedValuePrecision;
			}
			set
			{
				_yAxisAnnotationInterpolatedValuePrecision = value; MarkDirty("YAxisAnnotationInterpolatedValuePrecision");
			}
		}
		[ClientName("yAxisAnnotationOutline")]
		public String YAxisAnnotationOutline
		{
			get
			{
				return _yAxisAnnotationOutline;
			}
			set
			{
				_yAxisAnnotationOutline = value; MarkDirty("YAxisAnnotationOutline");
			}
		}
		[ClientName("yAxisAnnotationStrokeThickness")]
		public Double YAxisAnnotationStrokeThickness
		{
			get
			{
				return _yAxisAnnotationStrokeThickness;
			}
			set
			{
				_yAxisAnnotationStrokeThickness = value; MarkDirty("YAxisAnnotationStrokeThickness");
			}
		}
		[ClientName("skipUnknownValues")]
		public Boolean SkipUnknownValues
		{
			get
			{
				return _skipUnknownValues;
			}
			set
			{
				_skipUnknownValues = value; MarkDirty("SkipUnknownValues");
			}
		}
		/// <summary>
		/// OverlayTextLocation is meant to name one of the 19 entries under
		/// OverlayTextLocation@names, running from Auto to Hidden. An unlisted string is still
		/// stored as is.
		/// </summary>
		[ClientName("overlayTextLocation")]
		public String OverlayTextLocation
		{
			get
			{
				return _overlayTextLocation;
			}
			set
			{
				_overlayTextLocation = value; MarkDirty("OverlayTextLocation");
			}
		}
		[ClientName("overlayTextHorizontalMargin")]
		public Double OverlayTextHorizontalMargin
		{
			get
			{
				return _overlayTextHorizontalMargin;
			}
			set
			{
				_overlayTextHorizontalMargin = value; MarkDirty("OverlayTextHorizontalMargin");
			}
		}
		[ClientName("overlayTextVerticalMargin")]
		public Double OverlayTextVerticalMargin
		{
			get
			{
				return _overlayTextVerticalMargin;
			}
			set
			{
				_overlayTextVerticalMargin = value; MarkDirty("OverlayTextVerticalMargin");
			}
		}
		[ClientName("overlayTextHorizontalPadding")]
		public Double OverlayTextHorizontalPadding
		{
			get
			{
				return _overlayTextHorizontalPadding;
			}
			set
			{
				_overlayTextHorizontalPadding = value; MarkDirty("OverlayTextHorizontalPadding");
			}
		}
		[ClientName("overlayTextVerticalPadding")]
		public Double OverlayTextVerticalPadding
		{
			get
			{
				return _overlayTextVerticalPadding;
			}
			set
			{
				_overlayTextVerticalPadding = value; MarkDirty("OverlayTextVerticalPadding");
			}
		}
		[ClientName("overlayTextAngle")]
		public Double OverlayTextAngle
		{
			get
			{
				return _overlayTextAngle;
			}
			set
			{
				_overlayTextAngle = value; MarkDirty("OverlayTextAngle");
			}
		}
		[ClientName("overlayTextColor")]
		public String OverlayTextColor
		{
			get
			{
				return _overlayTextColor;
			}
			set
			{
				_overlayTextColor = value; MarkDirty("OverlayTextColor");
			}
		}
		[ClientName("overlayTextBackground")]
		public String OverlayTextBackground
		{
			get
			{
				return _overlayTextBackground;
			}
			set
			{
				_overlayTextBackground = value; MarkDirty("OverlayTextBackground");
			}
		}
		[ClientName("overlayTextBorderColor")]
		public String OverlayTextBorderColor
		{
			get
			{
				return _overlayTextBorderColor;
			}
			set
			{
				_overlayTextBorderColor = value; MarkDirty("OverlayTextBorderColor");
			}
		}
		[ClientName("overlayTextBorderRadius")]
		public Double OverlayTextBorderRadius
		{
			get
			{
				return _overlayTextBorderRadius;
			}
			set
			{
				_overlayTextBorderRadius = value; MarkDirty("OverlayTextBorderRadius");
			}
		}
		[ClientName("overlayTextBorderThickness")]
		public Double OverlayTextBorderThickness
		{
			get
			{
				return _overlayTextBorderThickness;
			}
			set
			{
				_overlayTextBorderThickness = value; MarkDirty("OverlayTextBorderThickness");
			}
		}
		/// <summary>
		/// OverlayTextVisible is a separate flag from the Hidden location name, and setting one
		/// here does not change the other.
		/// </summary>
		[ClientName("overlayTextVisible")]
		public Boolean OverlayTextVisible
		{
			get
			{
				return _overlayTextVisible;
			}
			set
			{
				_overlayTextVisible = value; MarkDirty("OverlayTextVisible");
			}
		}
		/// <summary>
		/// OverlayText is stored verbatim, with no trimming or length check.
		/// </summary>
		[ClientName("overlayText")]
		public String OverlayText
		{
			get
			{
				return _overlayText;
			}
			set
			{
				_overlayText = value; MarkDirty("OverlayText");
			}
		}
		/// <summary>
		/// Text colour, background and border each have three settings: a Shift number, a Mode
		/// string and a MatchLayer flag.
		/// </summary>
		[ClientName("overlayTextColorShift")]
		public Double OverlayTextColorShift
		{
			get
			{
				return _overlayTextColorShift;
			}
			set
			{
				_overlayTextColorShift = value; MarkDirty("OverlayTextColorShift");
			}
		}
		/// <summary>
		/// All three Mode properties are registered with the same AnnotationAppearanceMode names in
		/// the metadata.
		/// </summary>
		[ClientName("overlayTextColorMode")]
		public String OverlayTextColorMode
		{
			get
			{
				return _overlayTextColorMode;
			}
			set
			{
				_overlayTextColorMode = value; MarkDirty("OverlayTextColorMode");
			}
		}
		/// <summary>
		/// The MatchLayer flags default to false, so on a new description none of the three overlay
		/// parts reads as matching the layer.
		/// </summary>
		[ClientName("overlayTextColorMatchLayer")]
		public Boolean OverlayTextColorMatchLayer
		{
			get
			{
				return _overlayTextColorMatchLayer;
			}
			set
			{
				_overlayTextColorMatchLayer = value; MarkDirty("OverlayTextColorMatchLayer");
			}
		}
		[ClientName("overlayTextBackgroundShift")]
		public Double OverlayTextBackgroundShift
		{
			get
			{
				return _overlayTextBackgroundShift;
			}
			set
			{
				_overlayTextBackgroundShift = value; MarkDirty("OverlayTextBackgroundShift");
			}
		}
		[ClientName("overlayTextBackgroundMode")]
		public String OverlayTextBackgroundMode
		{
			get
			{
				return _overlayTextBackgroundMode;
			}
			set
			{
				_overlayTextBackgroundMode = value; MarkDirty("OverlayTextBackgroundMode");
			}
		}
		[ClientName("overlayTextBackgroundMatchLayer")]
		public Boolean OverlayTextBackgroundMatchLayer
		{
			get
			{
				return _overlayTextBackgroundMatchLayer;
			}
			set
			{
				_overlayTextBackgroundMatchLayer = value; MarkDirty("OverlayTextBackgroundMatchLayer");
			}
		}
		[ClientName("overlayTextBorderShift")]
		public Double OverlayTextBorderShift
		{
			get
			{
				return _overlayTextBorderShift;
			}
			set
			{
				_overlayTextBorderShift = value; MarkDirty("OverlayTextBorderShift");
			}
		}
		[ClientName("overlayTextBorderMode")]
		public String OverlayTextBorderMode
		{
			get
			{
				return _overlayTextBorderMode;
			}
			set
			{
				_overlayTextBorderMode = value; MarkDirty("OverlayTextBorderMode");
			}
		}
		[ClientName("overlayTextBorderMatchLayer")]
		public Boolean OverlayTextBorderMatchLayer
		{
			get
			{
				return _overlayTextBorderMatchLayer;
			}
			set
			{
				_overlayTextBorderMatchLayer = value; MarkDirty("OverlayTextBorderMatchLayer");
			}
		}
		/// <summary>
		/// The four font properties carry NativeProperty, as does StylingOverlayTextRef. No other
		/// property in this class has it.
		/// </summary>
		[ClientName("overlayTextFontFamily")]
		[NativeProperty]
		public String OverlayTextFontFamily
		{
			get
			{
				return _overlayTextFontFamily;
			}
			set
			{
				_overlayTextFontFamily = value; MarkDirty("OverlayTextFontFamily");
			}
		}
		/// <summary>
		/// OverlayTextFontSize is a Double with no lower bound, and it keeps its default of 0 until
		/// it is set.
		/// </summary>
		[ClientName("overlayTextFontSize")]
		[NativeProperty]
		public Double OverlayTextFontSize
		{
			get
			{
				return _overlayTextFontSize;
			}
			set
			{
				_overlayTextFontSize = value; MarkDirty("OverlayTextFontSize");
			}
		}
		[ClientName("overlayTextFontStyle")]
		[NativeProperty]
		public String OverlayTextFontStyle
		{
			get
			{
				return _overlayTextFontStyle;
			}
			set
			{
				_overlayTextFontStyle = value; MarkDirty("OverlayTextFontStyle");
			}
		}
		[ClientName("overlayTextFontWeight")]
		[NativeProperty]
		public String OverlayTextFontWeight
		{
			get
			{
				return _overlayTextFontWeight;
			}
			set
			{
				_overlayTextFontWeight = value; MarkDirty("OverlayTextFontWeight");
			}
		}
		/// <summary>
		/// ActualValueLayerBrush is a settable string like the rest, and this class never computes
		/// it.
		/// </summary>
		[ClientName("actualValueLayerBrush")]
		public String ActualValueLayerBrush
		{
			get
			{
				return _actualValueLayerBrush;
			}
			set
			{
				_actualValueLayerBrush = value; MarkDirty("ActualValueLayerBrush");
			}
		}
		/// <summary>
		/// Holds a string that the metadata registers as an EventRef to an
		/// OverlayTextUpdatingEventHandler, with OverlayTextUpdatingEventArgs as its argument type.
		/// </summary>
		[ClientName("stylingOverlayTextRef")]
		[NativeProperty]
		public String StylingOverlayTextRef
		{
			get
			{
				return _stylingOverlayText;
			}
			set
			{
				// Marks dirty under the property name StylingOverlayTextRef rather than the field
				// name, which matches its metadata key.
				_stylingOverlayText = value; MarkDirty("StylingOverlayTextRef");
			}
		}
		#endregion
	}
}
