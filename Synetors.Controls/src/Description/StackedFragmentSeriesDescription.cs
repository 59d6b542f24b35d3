/*
 * Keeps the settings of one stacked fragment series as plain fields behind properties, most of
 * them paired as a requested value and a matching Actual value. Each setter stores the value and
 * then calls the inherited MarkDirty with the property's C# name, and nothing checks, clamps or
 * compares values. In this class the two halves of a pair are unrelated fields, so setting Brush
 * leaves ActualBrush as it was. The three Ref properties at the end also carry NativeProperty.
 * Unlike PieChartBaseDescription, this class is concrete and can be created directly.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of StackedFragmentSeries: one property for each entry
	/// StackedFragmentSeriesDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class StackedFragmentSeriesDescription : Description
	{
		/// <summary>
		/// Virtual and returning a fixed string, so every instance reports "StackedFragmentSeries",
		/// as does any subclass that does not override it.
		/// </summary>
		public virtual string Type
		{
			get { return "StackedFragmentSeries"; }
		}

		/// <summary>
		/// The setters use the same pattern as the other descriptions. The field is written first,
		/// then MarkDirty is called with the PascalCase literal, which is separate from the
		/// camelCase ClientName literal. Nothing compares old and new values, so reassigning an
		/// equal value still calls MarkDirty.
		/// </summary>
		private string _dataSourceRef;
		[ClientName("dataSourceRef")]
		public string DataSourceRef
		{
			get { return _dataSourceRef; }
			set
			{
				_dataSourceRef = value;
				MarkDirty("DataSourceRef");
			}
		}

		/// <summary>
		/// HighlightedDataSourceRef is a second string reference kept apart from DataSourceRef, and
		/// setting one leaves the other unchanged.
		/// </summary>
		private string _highlightedDataSourceRef;
		[ClientName("highlightedDataSourceRef")]
		public string HighlightedDataSourceRef
		{
			get { return _highlightedDataSourceRef; }
			set
			{
				_highlightedDataSourceRef = value;
				MarkDirty("HighlightedDataSourceRef");
			}
		}

		private string _brush;
		[ClientName("brush")]
		public string Brush
		{
			get { return _brush; }
			set
			{
				_brush = value;
				MarkDirty("Brush");
			}
		}

		/// <summary>
		/// ActualBrush has its own field and is written only through its own setter, not computed
		/// from Brush. After setting Brush alone, the getter still returns the earlier ActualBrush,
		/// or null if it was never set.
		/// </summary>
		private string _actualBrush;
		[ClientName("actualBrush")]
		public string ActualBrush
		{
			get { return _actualBrush; }
			set
			{
				_actualBrush = value;
				MarkDirty("ActualBrush");
			}
		}

		/// <summary>
		/// DashArray keeps the double array reference it receives. Editing an element in place, for
		/// example DashArray[1] = 4, calls no setter and so no MarkDirty; assigning a new array
		/// does.
		/// </summary>
		private double[] _dashArray;
		[ClientName("dashArray")]
		public double[] DashArray
		{
			get { return _dashArray; }
			set
			{
				_dashArray = value;
				MarkDirty("DashArray");
			}
		}

		/// <summary>
		/// IsDropShadowEnabled and ActualIsDropShadowEnabled both start false and change
		/// separately. Enabling one does not enable the other.
		/// </summary>
		private bool _isDropShadowEnabled;
		[ClientName("isDropShadowEnabled")]
		public bool IsDropShadowEnabled
		{
			get { return _isDropShadowEnabled; }
			set
			{
				_isDropShadowEnabled = value;
				MarkDirty("IsDropShadowEnabled");
			}
		}

		private bool _actualIsDropShadowEnabled;
		[ClientName("actualIsDropShadowEnabled")]
		public bool ActualIsDropShadowEnabled
		{
			get { return _actualIsDropShadowEnabled; }
			set
			{
				_actualIsDropShadowEnabled = value;
				MarkDirty("ActualIsDropShadowEnabled");
			}
		}

		/// <summary>
		/// ShadowBlur, ShadowOffsetX and ShadowOffsetY accept any double, including negatives and
		/// NaN, and start at 0. Each one's Actual counterpart is a separate field that keeps its
		/// own value.
		/// </summary>
		private double _shadowBlur;
		[ClientName("shadowBlur")]
		public double ShadowBlur
		{
			get { return _shadowBlur; }
			set
			{
				_shadowBlur = value;
				MarkDirty("ShadowBlur");
			}
		}

		private double _actualShadowBlur;
		[ClientName("actualShadowBlur")]
		public double ActualShadowBlur
		{
			get { return _actualShadowBlur; }
			set
			{
				_actualShadowBlur = value;
				MarkDirty("ActualShadowBlur");
			}
		}

		private string _shadowColor;
		[ClientName("shadowColor")]
		public string ShadowColor
		{
			get { return _shadowColor; }
			set
			{
				_shadowColor = value;
				MarkDirty("ShadowColor");
			}
		}

		private string _actualShadowColor;
		[ClientName("actualShadowColor")]
		public string ActualShadowColor
		{
			get { return _actualShadowColor; }
			set
			{
				_actualShadowColor = value;
				MarkDirty("ActualShadowColor");
			}
		}

		/// <summary>
		/// UseSingleShadow is stored without reference to IsDropShadowEnabled, so it can be true
		/// while shadows are off.
		/// </summary>
		private bool _useSingleShadow;
		[ClientName("useSingleShadow")]
		public bool UseSingleShadow
		{
			get { return _useSingleShadow; }
			set
			{
				_useSingleShadow = value;
				MarkDirty("UseSingleShadow");
			}
		}

		private bool _actualUseSingleShadow;
		[ClientName("actualUseSingleShadow")]
		public bool ActualUseSingleShadow
		{
			get { return _actualUseSingleShadow; }
			set
			{
				_actualUseSingleShadow = value;
				MarkDirty("ActualUseSingleShadow");
			}
		}

		private double _shadowOffsetX;
		[ClientName("shadowOffsetX")]
		public double ShadowOffsetX
		{
			get { return _shadowOffsetX; }
			set
			{
				_shadowOffsetX = value;
				MarkDirty("ShadowOffsetX");
			}
		}

		private double _actualShadowOffsetX;
		[ClientName("actualShadowOffsetX")]
		public double ActualShadowOffsetX
		{
			get { return _actualShadowOffsetX; }
			set
			{
				_actualShadowOffsetX = value;
				MarkDirty("ActualShadowOffsetX");
			}
		}

		private double _shadowOffsetY;
		[ClientName("shadowOffsetY")]
		public double ShadowOffsetY
		{
			get { return _shadowOffsetY; }
			set
			{
				_shadowOffsetY = value;
				MarkDirty("ShadowOffsetY");
			}
		}

		private double _actualShadowOffsetY;
		[ClientName("actualShadowOffsetY")]
		public double ActualShadowOffsetY
		{
			get { return _actualShadowOffsetY; }
			set
			{
				_actualShadowOffsetY = value;
				MarkDirty("ActualShadowOffsetY");
			}
		}

		/// <summary>
		/// LineCap and ActualLineCap are free strings with no set of accepted values checked here.
		/// </summary>
		private string _lineCap;
		[ClientName("lineCap")]
		public string LineCap
		{
			get { return _lineCap; }
			set
			{
				_lineCap = value;
				MarkDirty("LineCap");
			}
		}

		private string _actualLineCap;
		[ClientName("actualLineCap")]
		public string ActualLineCap
		{
			get { return _actualLineCap; }
			set
			{
				_actualLineCap = value;
				MarkDirty("ActualLineCap");
			}
		}

		private string _legendItemBadgeTemplateRef;
		[ClientName("legendItemBadgeTemplateRef")]
		public string LegendItemBadgeTemplateRef
		{
			get { return _legendItemBadgeTemplateRef; }
			set
			{
				_legendItemBadgeTemplateRef = value;
				MarkDirty("LegendItemBadgeTemplateRef");
			}
		}

		private string _actualLegendItemBadgeTemplateRef;
		[ClientName("actualLegendItemBadgeTemplateRef")]
		public string ActualLegendItemBadgeTemplateRef
		{
			get { return _actualLegendItemBadgeTemplateRef; }
			set
			{
				_actualLegendItemBadgeTemplateRef = value;
				MarkDirty("ActualLegendItemBadgeTemplateRef");
			}
		}

		/// <summary>
		/// LegendItemTemplateRef and LegendItemBadgeTemplateRef are distinct strings, each with its
		/// own Actual counterpart, so four separate fields hold legend template references.
		/// </summary>
		private string _legendItemTemplateRef;
		[ClientName("legendItemTemplateRef")]
		public string LegendItemTemplateRef
		{
			get { return _legendItemTemplateRef; }
			set
			{
				_legendItemTemplateRef = value;
				MarkDirty("LegendItemTemplateRef");
			}
		}

		private string _actualLegendItemTemplateRef;
		[ClientName("actualLegendItemTemplateRef")]
		public string ActualLegendItemTemplateRef
		{
			get { return _actualLegendItemTemplateRef; }
			set
			{
				_actualLegendItemTemplateRef = value;
				MarkDirty("ActualLegendItemTemplateRef");
			}
		}

		private string _legendItemVisibility;
		[ClientName("legendItemVisibility")]
		public string LegendItemVisibility
		{
			get { return _legendItemVisibility; }
			set
			{
				_legendItemVisibility = value;
				MarkDirty("LegendItemVisibility");
			}
		}

		private string _actualLegendItemVisibility;
		[ClientName("actualLegendItemVisibility")]
		public string ActualLegendItemVisibility
		{
			get { return _actualLegendItemVisibility; }
			set
			{
				_actualLegendItemVisibility = value;
				MarkDirty("ActualLegendItemVisibility");
			}
		}

		/// <summary>
		/// In this group the Actual members do not follow their sources directly:
		/// LegendItemBadgeShape and LegendItemBadgeMode come before ActualLegendItemBadgeShape and
		/// ActualLegendItemBadgeMode. Declaration order has no effect on the values.
		/// </summary>
		private string _legendItemBadgeShape;
		[ClientName("legendItemBadgeShape")]
		public string LegendItemBadgeShape
		{
			get { return _legendItemBadgeShape; }
			set
			{
				_legendItemBadgeShape = value;
				MarkDirty("LegendItemBadgeShape");
			}
		}

		private string _legendItemBadgeMode;
		[ClientName("legendItemBadgeMode")]
		public string LegendItemBadgeMode
		{
			get { return _legendItemBadgeMode; }
			set
			{
				_legendItemBadgeMode = value;
				MarkDirty("LegendItemBadgeMode");
			}
		}

		private string _actualLegendItemBadgeShape;
		[ClientName("actualLegendItemBadgeShape")]
		public string ActualLegendItemBadgeShape
		{
			get { return _actualLegendItemBadgeShape; }
			set
			{
				_actualLegendItemBadgeShape = value;
				MarkDirty("ActualLegendItemBadgeShape");
			}
		}

		private string _actualLegendItemBadgeMode;
		[ClientName("actualLegendItemBadgeMode")]
		public string ActualLegendItemBadgeMode
		{
			get { return _actualLegendItemBadgeMode; }
			set
			{
				_actualLegendItemBadgeMode = value;
				MarkDirty("ActualLegendItemBadgeMode");
			}
		}

		/// <summary>
		/// The marker settings repeat the requested and Actual pairing. MarkerBrush is separate
		/// from Brush, and MarkerOutline is separate from Outline, so setting the series colours
		/// leaves the marker colours unchanged.
		/// </summary>
		private string _markerBrush;
		[ClientName("markerBrush")]
		public string MarkerBrush
		{
			get { return _markerBrush; }
			set
			{
				_markerBrush = value;
				MarkDirty("MarkerBrush");
			}
		}

		private string _actualMarkerBrush;
		[ClientName("actualMarkerBrush")]
		public string ActualMarkerBrush
		{
			get { return _actualMarkerBrush; }
			set
			{
				_actualMarkerBrush = value;
				MarkDirty("ActualMarkerBrush");
			}
		}

		private string _markerOutline;
		[ClientName("markerOutline")]
		public string MarkerOutline
		{
			get { return _markerOutline; }
			set
			{
				_markerOutline = value;
				MarkDirty("MarkerOutline");
			}
		}

		private string _actualMarkerOutline;
		[ClientName("actualMarkerOutline")]
		public string ActualMarkerOutline
		{
			get { return _actualMarkerOutline; }
			set
			{
				_actualMarkerOutline = value;
				MarkDirty("ActualMarkerOutline");
			}
		}

		private string _markerTemplateRef;
		[ClientName("markerTemplateRef")]
		public string MarkerTemplateRef
		{
			get { return _markerTemplateRef; }
			set
			{
				_markerTemplateRef = value;
				MarkDirty("MarkerTemplateRef");
			}
		}

		private string _actualMarkerTemplateRef;
		[ClientName("actualMarkerTemplateRef")]
		public string ActualMarkerTemplateRef
		{
			get { return _actualMarkerTemplateRef; }
			set
			{
				_actualMarkerTemplateRef = value;
				MarkDirty("ActualMarkerTemplateRef");
			}
		}

		/// <summary>
		/// MarkerType, MarkerFillMode and MarkerOutlineMode are plain strings. An unknown value is
		/// stored as readily as a known one, since nothing here compares it against a list.
		/// </summary>
		private string _markerType;
		[ClientName("markerType")]
		public string MarkerType
		{
			get { return _markerType; }
			set
			{
				_markerType = value;
				MarkDirty("MarkerType");
			}
		}

		private string _actualMarkerType;
		[ClientName("actualMarkerType")]
		public string ActualMarkerType
		{
			get { return _actualMarkerType; }
			set
			{
				_actualMarkerType = value;
				MarkDirty("ActualMarkerType");
			}
		}

		private string _markerFillMode;
		[ClientName("markerFillMode")]
		public string MarkerFillMode
		{
			get { return _markerFillMode; }
			set
			{
				_markerFillMode = value;
				MarkDirty("MarkerFillMode");
			}
		}

		private string _actualMarkerFillMode;
		[ClientName("actualMarkerFillMode")]
		public string ActualMarkerFillMode
		{
			get { return _actualMarkerFillMode; }
			set
			{
				_actualMarkerFillMode = value;
				MarkDirty("ActualMarkerFillMode");
			}
		}

		private string _markerOutlineMode;
		[ClientName("markerOutlineMode")]
		public string MarkerOutlineMode
		{
			get { return _markerOutlineMode; }
			set
			{
				_markerOutlineMode = value;
				MarkDirty("MarkerOutlineMode");
			}
		}

		private string _actualMarkerOutlineMode;
		[ClientName("actualMarkerOutlineMode")]
		public string ActualMarkerOutlineMode
		{
			get { return _actualMarkerOutlineMode; }
			set
			{
				_actualMarkerOutlineMode = value;
				MarkDirty("ActualMarkerOutlineMode");
			}
		}

		/// <summary>
		/// Opacity, AreaFillOpacity, MarkerFillOpacity and HighlightingFadeOpacity are four
		/// separate doubles with no range check, so a value like 1.5 or -0.2 is stored as given.
		/// </summary>
		private double _opacity;
		[ClientName("opacity")]
		public double Opacity
		{
			get { return _opacity; }
			set
			{
				_opacity = value;
				MarkDirty("Opacity");
			}
		}

		private double _actualOpacity;
		[ClientName("actualOpacity")]
		public double ActualOpacity
		{
			get { return _actualOpacity; }
			set
			{
				_actualOpacity = value;
				MarkDirty("ActualOpacity");
			}
		}

		private string _outline;
		[ClientName("outline")]
		public string Outline
		{
			get { return _outline; }
			set
			{
				_outline = value;
				MarkDirty("Outline");
			}
		}

		private string _actualOutline;
		[ClientName("actualOutline")]
		public string ActualOutline
		{
			get { return _actualOutline; }
			set
			{
				_actualOutline = value;
				MarkDirty("ActualOutline");
			}
		}

		private double _areaFillOpacity;
		[ClientName("areaFillOpacity")]
		public double AreaFillOpacity
		{
			get { return _areaFillOpacity; }
			set
			{
				_areaFillOpacity = value;
				MarkDirty("AreaFillOpacity");
			}
		}

		private double _actualAreaFillOpacity;
		[ClientName("actualAreaFillOpacity")]
		public double ActualAreaFillOpacity
		{
			get { return _actualAreaFillOpacity; }
			set
			{
				_actualAreaFillOpacity = value;
				MarkDirty("ActualAreaFillOpacity");
			}
		}

		private double _markerFillOpacity;
		[ClientName("markerFillOpacity")]
		public double MarkerFillOpacity
		{
			get { return _markerFillOpacity; }
			set
			{
				_markerFillOpacity = value;
				MarkDirty("MarkerFillOpacity");
			}
		}

		private double _actualMarkerFillOpacity;
		[ClientName("actualMarkerFillOpacity")]
		public double ActualMarkerFillOpacity
		{
			get { return _actualMarkerFillOpacity; }
			set
			{
				_actualMarkerFillOpacity = value;
				MarkDirty("ActualMarkerFillOpacity");
			}
		}

		/// <summary>
		/// OutlineMode and ActualOutlineMode are kept apart from MarkerOutlineMode. Setting the
		/// series outline mode does not change the marker outline mode.
		/// </summary>
		private string _outlineMode;
		[ClientName("outlineMode")]
		public string OutlineMode
		{
			get { return _outlineMode; }
			set
			{
				_outlineMode = value;
				MarkDirty("OutlineMode");
			}
		}

		private string _actualOutlineMode;
		[ClientName("actualOutlineMode")]
		public string ActualOutlineMode
		{
			get { return _actualOutlineMode; }
			set
			{
				_actualOutlineMode = value;
				MarkDirty("ActualOutlineMode");
			}
		}

		private double _highlightingFadeOpacity;
		[ClientName("highlightingFadeOpacity")]
		public double HighlightingFadeOpacity
		{
			get { return _highlightingFadeOpacity; }
			set
			{
				_highlightingFadeOpacity = value;
				MarkDirty("HighlightingFadeOpacity");
			}
		}

		private double _actualHighlightingFadeOpacity;
		[ClientName("actualHighlightingFadeOpacity")]
		public double ActualHighlightingFadeOpacity
		{
			get { return _actualHighlightingFadeOpacity; }
			set
			{
				_actualHighlightingFadeOpacity = value;
				MarkDirty("ActualHighlightingFadeOpacity");
			}
		}

		/// <summary>
		/// ActualHighlightedValuesDisplayMode has no requested counterpart in this class and is set
		/// directly, like any other property.
		/// </summary>
		private string _actualHighlightedValuesDisplayMode;
		[ClientName("actualHighlightedValuesDisplayMode")]
		public string ActualHighlightedValuesDisplayMode
		{
			get { return _actualHighlightedValuesDisplayMode; }
			set
			{
				_actualHighlightedValuesDisplayMode = value;
				MarkDirty("ActualHighlightedValuesDisplayMode");
			}
		}

		/// <summary>
		/// RadiusX and RadiusY are set independently, so giving RadiusX the value 5 leaves RadiusY
		/// at 0 if it was never set.
		/// </summary>
		private double _radiusX;
		[ClientName("radiusX")]
		public double RadiusX
		{
			get { return _radiusX; }
			set
			{
				_radiusX = value;
				MarkDirty("RadiusX");
			}
		}

		private double _actualRadiusX;
		[ClientName("actualRadiusX")]
		public double ActualRadiusX
		{
			get { return _actualRadiusX; }
			set
			{
				_actualRadiusX = value;
				MarkDirty("ActualRadiusX");
			}
		}

		/// <summary>
		/// Here the Actual member is declared before its requested counterpart. The two are still
		/// separate fields, and declaration order does not link them.
		/// </summary>
		private bool _actualIsSplineShapePartOfRange;
		[ClientName("actualIsSplineShapePartOfRange")]
		public bool ActualIsSplineShapePartOfRange
		{
			get { return _actualIsSplineShapePartOfRange; }
			set
			{
				_actualIsSplineShapePartOfRange = value;
				MarkDirty("ActualIsSplineShapePartOfRange");
			}
		}

		private bool _isSplineShapePartOfRange;
		[ClientName("isSplineShapePartOfRange")]
		public bool IsSplineShapePartOfRange
		{
			get { return _isSplineShapePartOfRange; }
			set
			{
				_isSplineShapePartOfRange = value;
				MarkDirty("IsSplineShapePartOfRange");
			}
		}

		private double _radiusY;
		[ClientName("radiusY")]
		public double RadiusY
		{
			get { return _radiusY; }
			set
			{
				_radiusY = value;
				MarkDirty("RadiusY");
			}
		}

		private double _actualRadiusY;
		[ClientName("actualRadiusY")]
		public double ActualRadiusY
		{
			get { return _actualRadiusY; }
			set
			{
				_actualRadiusY = value;
				MarkDirty("ActualRadiusY");
			}
		}

		/// <summary>
		/// Thickness and MarkerThickness are separate doubles, each with its own Actual field, so a
		/// value of 2 given to Thickness does not reach MarkerThickness.
		/// </summary>
		private double _thickness;
		[ClientName("thickness")]
		public double Thickness
		{
			get { return _thickness; }
			set
			{
				_thickness = value;
				MarkDirty("Thickness");
			}
		}

		private double _actualThickness;
		[ClientName("actualThickness")]
		public double ActualThickness
		{
			get { return _actualThickness; }
			set
			{
				_actualThickness = value;
				MarkDirty("ActualThickness");
			}
		}

		private double _markerThickness;
		[ClientName("markerThickness")]
		public double MarkerThickness
		{
			get { return _markerThickness; }
			set
			{
				_markerThickness = value;
				MarkDirty("MarkerThickness");
			}
		}

		private double _actualMarkerThickness;
		[ClientName("actualMarkerThickness")]
		public double ActualMarkerThickness
		{
			get { return _actualMarkerThickness; }
			set
			{
				_actualMarkerThickness = value;
				MarkDirty("ActualMarkerThickness");
			}
		}

		/// <summary>
		/// Title is typed object, so a string, a number or any other value is stored as given, and
		/// null is allowed.
		/// </summary>
		private object _title;
		[ClientName("title")]
		public object Title
		{
			get { return _title; }
			set
			{
				_title = value;
				MarkDirty("Title");
			}
		}

		/// <summary>
		/// The easing settings are string references beside the int durations. TransitionDuration
		/// and TransitionInDuration keep negative values as given, and an unset one reads 0.
		/// </summary>
		private string _transitionEasingFunctionRef;
		[ClientName("transitionEasingFunctionRef")]
		public string TransitionEasingFunctionRef
		{
			get { return _transitionEasingFunctionRef; }
			set
			{
				_transitionEasingFunctionRef = value;
				MarkDirty("TransitionEasingFunctionRef");
			}
		}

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

		private int _transitionInDuration;
		[ClientName("transitionInDuration")]
		public int TransitionInDuration
		{
			get { return _transitionInDuration; }
			set
			{
				_transitionInDuration = value;
				MarkDirty("TransitionInDuration");
			}
		}

		private string _transitionInEasingFunctionRef;
		[ClientName("transitionInEasingFunctionRef")]
		public string TransitionInEasingFunctionRef
		{
			get { return _transitionInEasingFunctionRef; }
			set
			{
				_transitionInEasingFunctionRef = value;
				MarkDirty("TransitionInEasingFunctionRef");
			}
		}

		private string _transitionInMode;
		[ClientName("transitionInMode")]
		public string TransitionInMode
		{
			get { return _transitionInMode; }
			set
			{
				_transitionInMode = value;
				MarkDirty("TransitionInMode");
			}
		}

		/// <summary>
		/// IsTransitionInEnabled and ActualIsTransitionInEnabled start false. Setting
		/// TransitionInMode or TransitionInDuration does not turn either of them on.
		/// </summary>
		private bool _isTransitionInEnabled;
		[ClientName("isTransitionInEnabled")]
		public bool IsTransitionInEnabled
		{
			get { return _isTransitionInEnabled; }
			set
			{
				_isTransitionInEnabled = value;
				MarkDirty("IsTransitionInEnabled");
			}
		}

		private string _transitionInSpeedType;
		[ClientName("transitionInSpeedType")]
		public string TransitionInSpeedType
		{
			get { return _transitionInSpeedType; }
			set
			{
				_transitionInSpeedType = value;
				MarkDirty("TransitionInSpeedType");
			}
		}

		/// <summary>
		/// The Actual transition members each have their own field and do not reflect later changes
		/// to the requested transition properties above.
		/// </summary>
		private bool _actualIsTransitionInEnabled;
		[ClientName("actualIsTransitionInEnabled")]
		public bool ActualIsTransitionInEnabled
		{
			get { return _actualIsTransitionInEnabled; }
			set
			{
				_actualIsTransitionInEnabled = value;
				MarkDirty("ActualIsTransitionInEnabled");
			}
		}

		private int _actualTransitionInDuration;
		[ClientName("actualTransitionInDuration")]
		public int ActualTransitionInDuration
		{
			get { return _actualTransitionInDuration; }
			set
			{
				_actualTransitionInDuration = value;
				MarkDirty("ActualTransitionInDuration");
			}
		}

		private string _actualTransitionInMode;
		[ClientName("actualTransitionInMode")]
		public string ActualTransitionInMode
		{
			get { return _actualTransitionInMode; }
			set
			{
				_actualTransitionInMode = value;
				MarkDirty("ActualTransitionInMode");
			}
		}

		private string _actualTransitionInSpeedType;
		[ClientName("actualTransitionInSpeedType")]
		public string ActualTransitionInSpeedType
		{
			get { return _actualTransitionInSpeedType; }
			set
			{
				_actualTransitionInSpeedType = value;
				MarkDirty("ActualTransitionInSpeedType");
			}
		}

		private string _actualTransitionInEasingFunctionRef;
		[ClientName("actualTransitionInEasingFunctionRef")]
		public string ActualTransitionInEasingFunctionRef
		{
			get { return _actualTransitionInEasingFunctionRef; }
			set
			{
				_actualTransitionInEasingFunctionRef = value;
				MarkDirty("ActualTransitionInEasingFunctionRef");
			}
		}

		private string _actualTransitionEasingFunctionRef;
		[ClientName("actualTransitionEasingFunctionRef")]
		public string ActualTransitionEasingFunctionRef
		{
			get { return _actualTransitionEasingFunctionRef; }
			set
			{
				_actualTransitionEasingFunctionRef = value;
				MarkDirty("ActualTransitionEasingFunctionRef");
			}
		}

		private int _actualTransitionDuration;
		[ClientName("actualTransitionDuration")]
		public int ActualTransitionDuration
		{
			get { return _actualTransitionDuration; }
			set
			{
				_actualTransitionDuration = value;
				MarkDirty("ActualTransitionDuration");
			}
		}

		/// <summary>
		/// ValueMemberPath, ValueMemberAsLegendLabel and ValueMemberAsLegendUnit are three
		/// independent strings, and setting the path fills in neither legend string.
		/// </summary>
		private string _valueMemberPath;
		[ClientName("valueMemberPath")]
		public string ValueMemberPath
		{
			get { return _valueMemberPath; }
			set
			{
				_valueMemberPath = value;
				MarkDirty("ValueMemberPath");
			}
		}

		private string _valueMemberAsLegendLabel;
		[ClientName("valueMemberAsLegendLabel")]
		public string ValueMemberAsLegendLabel
		{
			get { return _valueMemberAsLegendLabel; }
			set
			{
				_valueMemberAsLegendLabel = value;
				MarkDirty("ValueMemberAsLegendLabel");
			}
		}

		private string _valueMemberAsLegendUnit;
		[ClientName("valueMemberAsLegendUnit")]
		public string ValueMemberAsLegendUnit
		{
			get { return _valueMemberAsLegendUnit; }
			set
			{
				_valueMemberAsLegendUnit = value;
				MarkDirty("ValueMemberAsLegendUnit");
			}
		}

		private string _actualValueMemberAsLegendLabel;
		[ClientName("actualValueMemberAsLegendLabel")]
		public string ActualValueMemberAsLegendLabel
		{
			get { return _actualValueMemberAsLegendLabel; }
			set
			{
				_actualValueMemberAsLegendLabel = value;
				MarkDirty("ActualValueMemberAsLegendLabel");
			}
		}

		private string _actualValueMemberAsLegendUnit;
		[ClientName("actualValueMemberAsLegendUnit")]
		public string ActualValueMemberAsLegendUnit
		{
			get { return _actualValueMemberAsLegendUnit; }
			set
			{
				_actualValueMemberAsLegendUnit = value;
				MarkDirty("ActualValueMemberAsLegendUnit");
			}
		}

		/// <summary>
		/// DataLegendGroup and HighlightedValuesDataLegendGroup are separate strings, each with its
		/// own Actual field, so four legend group values can all differ.
		/// </summary>
		private string _dataLegendGroup;
		[ClientName("dataLegendGroup")]
		public string DataLegendGroup
		{
			get { return _dataLegendGroup; }
			set
			{
				_dataLegendGroup = value;
				MarkDirty("DataLegendGroup");
			}
		}

		private string _highlightedValuesDataLegendGroup;
		[ClientName("highlightedValuesDataLegendGroup")]
		public string HighlightedValuesDataLegendGroup
		{
			get { return _highlightedValuesDataLegendGroup; }
			set
			{
				_highlightedValuesDataLegendGroup = value;
				MarkDirty("HighlightedValuesDataLegendGroup");
			}
		}

		private string _actualDataLegendGroup;
		[ClientName("actualDataLegendGroup")]
		public string ActualDataLegendGroup
		{
			get { return _actualDataLegendGroup; }
			set
			{
				_actualDataLegendGroup = value;
				MarkDirty("ActualDataLegendGroup");
			}
		}

		private string _actualHighlightedValuesDataLegendGroup;
		[ClientName("actualHighlightedValuesDataLegendGroup")]
		public string ActualHighlightedValuesDataLegendGroup
		{
			get { return _actualHighlightedValuesDataLegendGroup; }
			set
			{
				_actualHighlightedValuesDataLegendGroup = value;
				MarkDirty("ActualHighlightedValuesDataLegendGroup");
			}
		}

		/// <summary>
		/// Visibility is held as a string rather than a typed value, so any text is accepted, and
		/// ActualVisibility is not derived from it.
		/// </summary>
		private string _visibility;
		[ClientName("visibility")]
		public string Visibility
		{
			get { return _visibility; }
			set
			{
				_visibility = value;
				MarkDirty("Visibility");
			}
		}

		private string _actualVisibility;
		[ClientName("actualVisibility")]
		public string ActualVisibility
		{
			get { return _actualVisibility; }
			set
			{
				_actualVisibility = value;
				MarkDirty("ActualVisibility");
			}
		}

		/// <summary>
		/// The two Allowed flags start false and are independent of the Assigning Ref strings
		/// below. Setting a Ref does not turn its flag on.
		/// </summary>
		private bool _isCustomCategoryStyleAllowed;
		[ClientName("isCustomCategoryStyleAllowed")]
		public bool IsCustomCategoryStyleAllowed
		{
			get { return _isCustomCategoryStyleAllowed; }
			set
			{
				_isCustomCategoryStyleAllowed = value;
				MarkDirty("IsCustomCategoryStyleAllowed");
			}
		}

		private bool _isCustomCategoryMarkerStyleAllowed;
		[ClientName("isCustomCategoryMarkerStyleAllowed")]
		public bool IsCustomCategoryMarkerStyleAllowed
		{
			get { return _isCustomCategoryMarkerStyleAllowed; }
			set
			{
				_isCustomCategoryMarkerStyleAllowed = value;
				MarkDirty("IsCustomCategoryMarkerStyleAllowed");
			}
		}

		/// <summary>
		/// ParentOrLocalBrush is a third brush string beside Brush and ActualBrush, and none of the
		/// three setters writes to another.
		/// </summary>
		private string _parentOrLocalBrush;
		[ClientName("parentOrLocalBrush")]
		public string ParentOrLocalBrush
		{
			get { return _parentOrLocalBrush; }
			set
			{
				_parentOrLocalBrush = value;
				MarkDirty("ParentOrLocalBrush");
			}
		}

		/// <summary>
		/// The last three properties carry NativeProperty in addition to ClientName. Otherwise
		/// their setters work like the rest of the class.
		/// </summary>
		private string _assigningCategoryStyleRef;
		[NativeProperty]
		[ClientName("assigningCategoryStyleRef")]
		public string AssigningCategoryStyleRef
		{
			get { return _assigningCategoryStyleRef; }
			set
			{
				_assigningCategoryStyleRef = value;
				MarkDirty("AssigningCategoryStyleRef");
			}
		}

		private string _assigningCategoryMarkerStyleRef;
		[NativeProperty]
		[ClientName("assigningCategoryMarkerStyleRef")]
		public string AssigningCategoryMarkerStyleRef
		{
			get { return _assigningCategoryMarkerStyleRef; }
			set
			{
				_assigningCategoryMarkerStyleRef = value;
				MarkDirty("AssigningCategoryMarkerStyleRef");
			}
		}

		/// <summary>
		/// PropertyUpdatedRef is stored like the other Ref strings, and assigning it calls
		/// MarkDirty with "PropertyUpdatedRef", just as for any other property.
		/// </summary>
		private string _propertyUpdatedRef;
		[NativeProperty]
		[ClientName("propertyUpdatedRef")]
		public string PropertyUpdatedRef
		{
			get { return _propertyUpdatedRef; }
			set
			{
				_propertyUpdatedRef = value;
				MarkDirty("PropertyUpdatedRef");
			}
		}
	}
}
