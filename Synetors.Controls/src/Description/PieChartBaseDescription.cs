/*
 * Keeps the settings of a pie chart as plain fields behind properties, in an abstract base that
 * concrete descriptions derive from. Every setter stores the value and then calls the inherited
 * MarkDirty with the property's C# name, and no setter validates, clamps or compares values. Four
 * label formats each pair a format string with an array of FormatSpecifierDescription, whose
 * element type admits NumberFormatSpecifierDescription entries. Every property ending in Ref is a
 * string, and those from LabelClickRef to SliceHoverRef also carry NativeProperty. Array and
 * object properties keep the reference they are given.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of PieChartBase: one property for each entry
	/// PieChartBaseDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class PieChartBaseDescription : Description
	{
		/// <summary>
		/// Declared virtual rather than override, and returns a fixed string. Since the class is
		/// abstract, a derived description reports "PieChartBase" unless it overrides this getter.
		/// </summary>
		public virtual string Type
		{
			get { return "PieChartBase"; }
		}

		/// <summary>
		/// Each property here follows the same pattern. The setter writes the backing field, then
		/// calls MarkDirty with the literal PascalCase name, while ClientName carries the camelCase
		/// name. The two literals are independent, so a rename must update both by hand.
		/// </summary>
		private string _tooltipTemplateRef;
		[ClientName("tooltipTemplateRef")]
		public string TooltipTemplateRef
		{
			get { return _tooltipTemplateRef; }
			set
			{
				_tooltipTemplateRef = value;
				MarkDirty("TooltipTemplateRef");
			}
		}

		/// <summary>
		/// DataSourceRef holds only a string. Assigning one does not check that anything by that
		/// name exists, and null is stored like any other value.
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

		private string _fontFamily;
		[ClientName("fontFamily")]
		public string FontFamily
		{
			get { return _fontFamily; }
			set
			{
				_fontFamily = value;
				MarkDirty("FontFamily");
			}
		}

		/// <summary>
		/// Double properties such as FontSize accept any double, including negatives, NaN and
		/// infinities, and store it unchanged. A double that was never set reads 0.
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
		/// InnerExtent is stored with no range check, so 0.3 and 30 are both kept as given.
		/// </summary>
		private double _innerExtent;
		[ClientName("innerExtent")]
		public double InnerExtent
		{
			get { return _innerExtent; }
			set
			{
				_innerExtent = value;
				MarkDirty("InnerExtent");
			}
		}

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

		private string _labelMemberPath;
		[ClientName("labelMemberPath")]
		public string LabelMemberPath
		{
			get { return _labelMemberPath; }
			set
			{
				_labelMemberPath = value;
				MarkDirty("LabelMemberPath");
			}
		}

		private string _legendLabelMemberPath;
		[ClientName("legendLabelMemberPath")]
		public string LegendLabelMemberPath
		{
			get { return _legendLabelMemberPath; }
			set
			{
				_legendLabelMemberPath = value;
				MarkDirty("LegendLabelMemberPath");
			}
		}

		private string _labelsPosition;
		[ClientName("labelsPosition")]
		public string LabelsPosition
		{
			get { return _labelsPosition; }
			set
			{
				_labelsPosition = value;
				MarkDirty("LabelsPosition");
			}
		}

		private string _labelOuterColor;
		[ClientName("labelOuterColor")]
		public string LabelOuterColor
		{
			get { return _labelOuterColor; }
			set
			{
				_labelOuterColor = value;
				MarkDirty("LabelOuterColor");
			}
		}

		private string _labelInnerColor;
		[ClientName("labelInnerColor")]
		public string LabelInnerColor
		{
			get { return _labelInnerColor; }
			set
			{
				_labelInnerColor = value;
				MarkDirty("LabelInnerColor");
			}
		}

		/// <summary>
		/// ActualLabelOuterColor is independent of LabelOuterColor in this class. Setting
		/// LabelOuterColor leaves it unchanged, and each has its own field and its own MarkDirty
		/// call. The same holds for the inner colours.
		/// </summary>
		private string _actualLabelOuterColor;
		[ClientName("actualLabelOuterColor")]
		public string ActualLabelOuterColor
		{
			get { return _actualLabelOuterColor; }
			set
			{
				_actualLabelOuterColor = value;
				MarkDirty("ActualLabelOuterColor");
			}
		}

		private string _actualLabelInnerColor;
		[ClientName("actualLabelInnerColor")]
		public string ActualLabelInnerColor
		{
			get { return _actualLabelInnerColor; }
			set
			{
				_actualLabelInnerColor = value;
				MarkDirty("ActualLabelInnerColor");
			}
		}

		private string _leaderLineVisibility;
		[ClientName("leaderLineVisibility")]
		public string LeaderLineVisibility
		{
			get { return _leaderLineVisibility; }
			set
			{
				_leaderLineVisibility = value;
				MarkDirty("LeaderLineVisibility");
			}
		}

		private string _leaderLineType;
		[ClientName("leaderLineType")]
		public string LeaderLineType
		{
			get { return _leaderLineType; }
			set
			{
				_leaderLineType = value;
				MarkDirty("LeaderLineType");
			}
		}

		private double _leaderLineMargin;
		[ClientName("leaderLineMargin")]
		public double LeaderLineMargin
		{
			get { return _leaderLineMargin; }
			set
			{
				_leaderLineMargin = value;
				MarkDirty("LeaderLineMargin");
			}
		}

		/// <summary>
		/// The threshold is stored without any link to OthersCategoryType or OthersCategoryText.
		/// All three are set and read independently, and an unset threshold reads 0.
		/// </summary>
		private double _othersCategoryThreshold;
		[ClientName("othersCategoryThreshold")]
		public double OthersCategoryThreshold
		{
			get { return _othersCategoryThreshold; }
			set
			{
				_othersCategoryThreshold = value;
				MarkDirty("OthersCategoryThreshold");
			}
		}

		private string _othersCategoryType;
		[ClientName("othersCategoryType")]
		public string OthersCategoryType
		{
			get { return _othersCategoryType; }
			set
			{
				_othersCategoryType = value;
				MarkDirty("OthersCategoryType");
			}
		}

		private string _othersCategoryText;
		[ClientName("othersCategoryText")]
		public string OthersCategoryText
		{
			get { return _othersCategoryText; }
			set
			{
				_othersCategoryText = value;
				MarkDirty("OthersCategoryText");
			}
		}

		private double _explodedRadius;
		[ClientName("explodedRadius")]
		public double ExplodedRadius
		{
			get { return _explodedRadius; }
			set
			{
				_explodedRadius = value;
				MarkDirty("ExplodedRadius");
			}
		}

		private double _radiusFactor;
		[ClientName("radiusFactor")]
		public double RadiusFactor
		{
			get { return _radiusFactor; }
			set
			{
				_radiusFactor = value;
				MarkDirty("RadiusFactor");
			}
		}

		/// <summary>
		/// AllowSliceSelection and AllowSliceExplosion start false, as every bool field here does,
		/// and setting one does not change the other.
		/// </summary>
		private bool _allowSliceSelection;
		[ClientName("allowSliceSelection")]
		public bool AllowSliceSelection
		{
			get { return _allowSliceSelection; }
			set
			{
				_allowSliceSelection = value;
				MarkDirty("AllowSliceSelection");
			}
		}

		private bool _allowSliceExplosion;
		[ClientName("allowSliceExplosion")]
		public bool AllowSliceExplosion
		{
			get { return _allowSliceExplosion; }
			set
			{
				_allowSliceExplosion = value;
				MarkDirty("AllowSliceExplosion");
			}
		}

		/// <summary>
		/// The setter keeps the array reference it is given, and null is stored as null. Changing
		/// an element afterwards, such as ExplodedSlices[0] = 2, goes through no setter and so
		/// calls no MarkDirty; assigning a new array does call it.
		/// </summary>
		private int[] _explodedSlices;
		[ClientName("explodedSlices")]
		public int[] ExplodedSlices
		{
			get { return _explodedSlices; }
			set
			{
				_explodedSlices = value;
				MarkDirty("ExplodedSlices");
			}
		}

		/// <summary>
		/// LegendRef is a string kept apart from the legend template and format properties further
		/// down. Setting it changes none of them.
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

		private double _startAngle;
		[ClientName("startAngle")]
		public double StartAngle
		{
			get { return _startAngle; }
			set
			{
				_startAngle = value;
				MarkDirty("StartAngle");
			}
		}

		private string _sweepDirection;
		[ClientName("sweepDirection")]
		public string SweepDirection
		{
			get { return _sweepDirection; }
			set
			{
				_sweepDirection = value;
				MarkDirty("SweepDirection");
			}
		}

		private string _othersCategoryFill;
		[ClientName("othersCategoryFill")]
		public string OthersCategoryFill
		{
			get { return _othersCategoryFill; }
			set
			{
				_othersCategoryFill = value;
				MarkDirty("OthersCategoryFill");
			}
		}

		private string _othersCategoryStroke;
		[ClientName("othersCategoryStroke")]
		public string OthersCategoryStroke
		{
			get { return _othersCategoryStroke; }
			set
			{
				_othersCategoryStroke = value;
				MarkDirty("OthersCategoryStroke");
			}
		}

		private double _othersCategoryStrokeThickness;
		[ClientName("othersCategoryStrokeThickness")]
		public double OthersCategoryStrokeThickness
		{
			get { return _othersCategoryStrokeThickness; }
			set
			{
				_othersCategoryStrokeThickness = value;
				MarkDirty("OthersCategoryStrokeThickness");
			}
		}

		private double _othersCategoryOpacity;
		[ClientName("othersCategoryOpacity")]
		public double OthersCategoryOpacity
		{
			get { return _othersCategoryOpacity; }
			set
			{
				_othersCategoryOpacity = value;
				MarkDirty("OthersCategoryOpacity");
			}
		}

		private string _selectedSliceFill;
		[ClientName("selectedSliceFill")]
		public string SelectedSliceFill
		{
			get { return _selectedSliceFill; }
			set
			{
				_selectedSliceFill = value;
				MarkDirty("SelectedSliceFill");
			}
		}

		private string _selectedSliceStroke;
		[ClientName("selectedSliceStroke")]
		public string SelectedSliceStroke
		{
			get { return _selectedSliceStroke; }
			set
			{
				_selectedSliceStroke = value;
				MarkDirty("SelectedSliceStroke");
			}
		}

		private double _selectedSliceStrokeThickness;
		[ClientName("selectedSliceStrokeThickness")]
		public double SelectedSliceStrokeThickness
		{
			get { return _selectedSliceStrokeThickness; }
			set
			{
				_selectedSliceStrokeThickness = value;
				MarkDirty("SelectedSliceStrokeThickness");
			}
		}

		private double _selectedSliceOpacity;
		[ClientName("selectedSliceOpacity")]
		public double SelectedSliceOpacity
		{
			get { return _selectedSliceOpacity; }
			set
			{
				_selectedSliceOpacity = value;
				MarkDirty("SelectedSliceOpacity");
			}
		}

		/// <summary>
		/// Brushes and ActualBrushes are separate array fields, so setting one leaves the other as
		/// it was. The same holds for Outlines and ActualOutlines below. Editing elements in place
		/// bypasses the setter, just as with ExplodedSlices.
		/// </summary>
		private string[] _brushes;
		[ClientName("brushes")]
		public string[] Brushes
		{
			get { return _brushes; }
			set
			{
				_brushes = value;
				MarkDirty("Brushes");
			}
		}

		private string[] _actualBrushes;
		[ClientName("actualBrushes")]
		public string[] ActualBrushes
		{
			get { return _actualBrushes; }
			set
			{
				_actualBrushes = value;
				MarkDirty("ActualBrushes");
			}
		}

		private string[] _outlines;
		[ClientName("outlines")]
		public string[] Outlines
		{
			get { return _outlines; }
			set
			{
				_outlines = value;
				MarkDirty("Outlines");
			}
		}

		private string[] _actualOutlines;
		[ClientName("actualOutlines")]
		public string[] ActualOutlines
		{
			get { return _actualOutlines; }
			set
			{
				_actualOutlines = value;
				MarkDirty("ActualOutlines");
			}
		}

		/// <summary>
		/// LabelFormat and LabelFormatSpecifiers are set separately. Nothing here checks that the
		/// specifier array fits the format string, and each assignment calls MarkDirty only for its
		/// own name.
		/// </summary>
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
		/// The element type is the FormatSpecifierDescription base, so an entry can be a
		/// NumberFormatSpecifierDescription. Since nothing inspects the array, it may also mix
		/// specifier types or hold null entries.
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
		/// OthersLabelFormat, LegendLabelFormat and LegendOthersLabelFormat repeat the same pairing
		/// of a string with a specifier array. Each has its own two fields, so setting the main
		/// label format leaves these unchanged.
		/// </summary>
		private string _othersLabelFormat;
		[ClientName("othersLabelFormat")]
		public string OthersLabelFormat
		{
			get { return _othersLabelFormat; }
			set
			{
				_othersLabelFormat = value;
				MarkDirty("OthersLabelFormat");
			}
		}

		private FormatSpecifierDescription[] _othersLabelFormatSpecifiers;
		[ClientName("othersLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] OthersLabelFormatSpecifiers
		{
			get { return _othersLabelFormatSpecifiers; }
			set
			{
				_othersLabelFormatSpecifiers = value;
				MarkDirty("OthersLabelFormatSpecifiers");
			}
		}

		private string _legendLabelFormat;
		[ClientName("legendLabelFormat")]
		public string LegendLabelFormat
		{
			get { return _legendLabelFormat; }
			set
			{
				_legendLabelFormat = value;
				MarkDirty("LegendLabelFormat");
			}
		}

		private FormatSpecifierDescription[] _legendLabelFormatSpecifiers;
		[ClientName("legendLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] LegendLabelFormatSpecifiers
		{
			get { return _legendLabelFormatSpecifiers; }
			set
			{
				_legendLabelFormatSpecifiers = value;
				MarkDirty("LegendLabelFormatSpecifiers");
			}
		}

		private string _legendOthersLabelFormat;
		[ClientName("legendOthersLabelFormat")]
		public string LegendOthersLabelFormat
		{
			get { return _legendOthersLabelFormat; }
			set
			{
				_legendOthersLabelFormat = value;
				MarkDirty("LegendOthersLabelFormat");
			}
		}

		private FormatSpecifierDescription[] _legendOthersLabelFormatSpecifiers;
		[ClientName("legendOthersLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] LegendOthersLabelFormatSpecifiers
		{
			get { return _legendOthersLabelFormatSpecifiers; }
			set
			{
				_legendOthersLabelFormatSpecifiers = value;
				MarkDirty("LegendOthersLabelFormatSpecifiers");
			}
		}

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

		/// <summary>
		/// ActualLegendItemBadgeTemplateRef has its own field. LegendItemBadgeTemplateRef above
		/// never writes to it, so the two can differ until each is assigned.
		/// </summary>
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
		/// Both interaction flags start false, so by default drag interaction reads as off and
		/// surface interaction reads as not disabled. Each is stored independently.
		/// </summary>
		private bool _isDragInteractionEnabled;
		[ClientName("isDragInteractionEnabled")]
		public bool IsDragInteractionEnabled
		{
			get { return _isDragInteractionEnabled; }
			set
			{
				_isDragInteractionEnabled = value;
				MarkDirty("IsDragInteractionEnabled");
			}
		}

		private bool _isSurfaceInteractionDisabled;
		[ClientName("isSurfaceInteractionDisabled")]
		public bool IsSurfaceInteractionDisabled
		{
			get { return _isSurfaceInteractionDisabled; }
			set
			{
				_isSurfaceInteractionDisabled = value;
				MarkDirty("IsSurfaceInteractionDisabled");
			}
		}

		/// <summary>
		/// The two mock-data flags are stored independently, so ShouldUseSkeletonStyleForMockData
		/// can be true while ShouldDisplayMockData is false.
		/// </summary>
		private bool _shouldDisplayMockData;
		[ClientName("shouldDisplayMockData")]
		public bool ShouldDisplayMockData
		{
			get { return _shouldDisplayMockData; }
			set
			{
				_shouldDisplayMockData = value;
				MarkDirty("ShouldDisplayMockData");
			}
		}

		private bool _shouldUseSkeletonStyleForMockData;
		[ClientName("shouldUseSkeletonStyleForMockData")]
		public bool ShouldUseSkeletonStyleForMockData
		{
			get { return _shouldUseSkeletonStyleForMockData; }
			set
			{
				_shouldUseSkeletonStyleForMockData = value;
				MarkDirty("ShouldUseSkeletonStyleForMockData");
			}
		}

		private string _legendEmptyValuesMode;
		[ClientName("legendEmptyValuesMode")]
		public string LegendEmptyValuesMode
		{
			get { return _legendEmptyValuesMode; }
			set
			{
				_legendEmptyValuesMode = value;
				MarkDirty("LegendEmptyValuesMode");
			}
		}

		/// <summary>
		/// FormatLabelRef and FormatLegendLabelRef are strings held apart from the LabelFormat and
		/// LegendLabelFormat strings. Setting one kind does not touch the other.
		/// </summary>
		private string _formatLabelRef;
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

		private string _formatLegendLabelRef;
		[ClientName("formatLegendLabelRef")]
		public string FormatLegendLabelRef
		{
			get { return _formatLegendLabelRef; }
			set
			{
				_formatLegendLabelRef = value;
				MarkDirty("FormatLegendLabelRef");
			}
		}

		/// <summary>
		/// PixelScalingRatio and ActualPixelScalingRatio are independent doubles. Both read 0 until
		/// they are assigned.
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
		/// SelectionMode is a free string with no list of accepted values checked here. Any text,
		/// including null, is stored.
		/// </summary>
		private string _selectionMode;
		[ClientName("selectionMode")]
		public string SelectionMode
		{
			get { return _selectionMode; }
			set
			{
				_selectionMode = value;
				MarkDirty("SelectionMode");
			}
		}

		/// <summary>
		/// SelectedItem is typed object, so any value, including a boxed number or null, is stored
		/// as given. SelectedItems is a separate array, and assigning one does not update the
		/// other.
		/// </summary>
		private object _selectedItem;
		[ClientName("selectedItem")]
		public object SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				MarkDirty("SelectedItem");
			}
		}

		private object[] _selectedItems;
		[ClientName("selectedItems")]
		public object[] SelectedItems
		{
			get { return _selectedItems; }
			set
			{
				_selectedItems = value;
				MarkDirty("SelectedItems");
			}
		}

		/// <summary>
		/// TextStyle is stored apart from FontFamily, FontSize, FontStyle and FontWeight, and
		/// setting it changes none of them.
		/// </summary>
		private string _textStyle;
		[ClientName("textStyle")]
		public string TextStyle
		{
			get { return _textStyle; }
			set
			{
				_textStyle = value;
				MarkDirty("TextStyle");
			}
		}

		/// <summary>
		/// From here to the end of the class, each Ref property carries NativeProperty as well as
		/// ClientName. Apart from that attribute, its setter works like every other setter in the
		/// class.
		/// </summary>
		private string _labelClickRef;
		[NativeProperty]
		[ClientName("labelClickRef")]
		public string LabelClickRef
		{
			get { return _labelClickRef; }
			set
			{
				_labelClickRef = value;
				MarkDirty("LabelClickRef");
			}
		}

		/// <summary>
		/// The Changing and Changed references for the single item and for the item list are four
		/// separate strings, and setting any one leaves the other three unchanged.
		/// </summary>
		private string _selectedItemChangingRef;
		[NativeProperty]
		[ClientName("selectedItemChangingRef")]
		public string SelectedItemChangingRef
		{
			get { return _selectedItemChangingRef; }
			set
			{
				_selectedItemChangingRef = value;
				MarkDirty("SelectedItemChangingRef");
			}
		}

		private string _selectedItemsChangingRef;
		[NativeProperty]
		[ClientName("selectedItemsChangingRef")]
		public string SelectedItemsChangingRef
		{
			get { return _selectedItemsChangingRef; }
			set
			{
				_selectedItemsChangingRef = value;
				MarkDirty("SelectedItemsChangingRef");
			}
		}

		private string _selectedItemChangedRef;
		[NativeProperty]
		[ClientName("selectedItemChangedRef")]
		public string SelectedItemChangedRef
		{
			get { return _selectedItemChangedRef; }
			set
			{
				_selectedItemChangedRef = value;
				MarkDirty("SelectedItemChangedRef");
			}
		}

		private string _selectedItemsChangedRef;
		[NativeProperty]
		[ClientName("selectedItemsChangedRef")]
		public string SelectedItemsChangedRef
		{
			get { return _selectedItemsChangedRef; }
			set
			{
				_selectedItemsChangedRef = value;
				MarkDirty("SelectedItemsChangedRef");
			}
		}

		private string _sliceClickRef;
		[NativeProperty]
		[ClientName("sliceClickRef")]
		public string SliceClickRef
		{
			get { return _sliceClickRef; }
			set
			{
				_sliceClickRef = value;
				MarkDirty("SliceClickRef");
			}
		}

		/// <summary>
		/// SliceEnterRef, SliceLeaveRef and SliceHoverRef are three separate strings, so setting
		/// one does not set the others.
		/// </summary>
		private string _sliceEnterRef;
		[NativeProperty]
		[ClientName("sliceEnterRef")]
		public string SliceEnterRef
		{
			get { return _sliceEnterRef; }
			set
			{
				_sliceEnterRef = value;
				MarkDirty("SliceEnterRef");
			}
		}

		private string _sliceLeaveRef;
		[NativeProperty]
		[ClientName("sliceLeaveRef")]
		public string SliceLeaveRef
		{
			get { return _sliceLeaveRef; }
			set
			{
				_sliceLeaveRef = value;
				MarkDirty("SliceLeaveRef");
			}
		}

		private string _sliceHoverRef;
		[NativeProperty]
		[ClientName("sliceHoverRef")]
		public string SliceHoverRef
		{
			get { return _sliceHoverRef; }
			set
			{
				_sliceHoverRef = value;
				MarkDirty("SliceHoverRef");
			}
		}
	}
}
