/*
 * Holds design-time property values for the RingSeriesBase type: labels, leader lines, the others
 * category, selection styling, brushes and format strings. Each value sits behind a property whose
 * setter stores it and then calls MarkDirty with the property's own name. The class is abstract
 * and adds no behavior beyond that. Type returns "RingSeriesBase" and is virtual so a derived
 * description can report its own name. Most properties carry a ClientName attribute giving a
 * camelCase client name. The four font properties have none, and PropertyUpdatedRef is also marked
 * NativeProperty.
 */
using Synetors.Shared.Templating;
using System;
using System.Dynamic;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
	/// Declares the design time xaml/md/js properties and/or events
	[DontObfuscate]
	[DontHide]
	public abstract class RingSeriesBaseDescription : Description {
		/// <summary>
		/// No field has an initializer, so strings and arrays start null, doubles start at 0 and
		/// the bool starts false until a setter runs.
		/// </summary>
		private string _tooltipTemplateRef;
		private string _fontFamily;
		/// <summary>
		/// A 0 in this field or any other double field can mean either "never set" or "set to 0";
		/// the field alone cannot tell these apart.
		/// </summary>
		private double _fontSize;
		private string _fontWeight;
		private string _fontStyle;
		private string _dataSourceRef;
		private string _valueMemberPath;
		private string _labelMemberPath;
		private string _legendLabelMemberPath;
		private string _labelsPosition;
		private string _leaderLineVisibility;
		private string _leaderLineFill;
		private string _leaderLineStroke;
		private double _leaderLineStrokeThickness;
		private double _leaderLineOpacity;
		private string _leaderLineType;
		private double _leaderLineMargin;
		private double _othersCategoryThreshold;
		private string _othersCategoryType;
		private string _othersCategoryText;
		private string _legendRef;
		private string _formatLabelRef;
		private string _formatLegendLabelRef;
		private string _labelFormat;
		/// <summary>
		/// The four specifier arrays, like _brushes and _outlines, keep the reference passed to the
		/// setter. Later edits to that array's elements change what these fields return without any
		/// setter or MarkDirty call.
		/// </summary>
		private FormatSpecifierDescription[] _labelFormatSpecifiers;
		private string _othersLabelFormat;
		private FormatSpecifierDescription[] _othersLabelFormatSpecifiers;
		private string _legendLabelFormat;
		private FormatSpecifierDescription[] _legendLabelFormatSpecifiers;
		private string _legendOthersLabelFormat;
		private FormatSpecifierDescription[] _legendOthersLabelFormatSpecifiers;
		private double _labelExtent;
		private double _startAngle;
		private string _othersCategoryFill;
		private string _othersCategoryStroke;
		private double _othersCategoryStrokeThickness;
		private double _othersCategoryOpacity;
		private string _selectedSliceFill;
		private string _selectedSliceStroke;
		private double _selectedSliceStrokeThickness;
		private double _selectedSliceOpacity;
		private string[] _brushes;
		private string[] _outlines;
		private string _labelOuterColor;
		private string _labelInnerColor;
		private string _textStyle;
		private bool _isSurfaceInteractionDisabled;
		private double _radiusFactor;
		/// <summary>
		/// Backs PropertyUpdatedRef. Unlike the other fields, its name drops the "Ref" suffix that
		/// the property and its dirty key carry.
		/// </summary>
		private string _propertyUpdated;
		#region Properties

		/// Property declaration.
		///
		[ClientName("tooltipTemplateRef")]
		public string TooltipTemplateRef {
			// Getters return the backing field unchanged; no default or fallback is applied.
			get { return _tooltipTemplateRef; }
			set {
				// Every setter stores first and calls MarkDirty second, so anything MarkDirty
				// reads through the getter already sees the new value.
				_tooltipTemplateRef = value;
				// The old value is never compared, so assigning the same value again still calls
				// MarkDirty. The key is the C# property name, not the ClientName.
				MarkDirty("TooltipTemplateRef");
			}
		}
		/// Property declaration.
		///
		public string FontFamily {
			// FontFamily, FontSize, FontWeight and FontStyle have no ClientName attribute, unlike
			// every property declared after the constructor.
			get { return _fontFamily; }
			set {
				_fontFamily = value;
				MarkDirty("FontFamily");
			}
		}
		/// Property declaration.
		///
		public double FontSize {
			get { return _fontSize; }
			set {
				// Any double is stored, including 0, negative values or NaN; no range check is
				// made here or in the other double setters.
				_fontSize = value;
				MarkDirty("FontSize");
			}
		}
		/// Property declaration.
		///
		public string FontWeight {
			get { return _fontWeight; }
			set {
				_fontWeight = value;
				MarkDirty("FontWeight");
			}
		}
		/// Property declaration.
		///
		public string FontStyle {
			get { return _fontStyle; }
			set {
				_fontStyle = value;
				MarkDirty("FontStyle");
			}
		}

		/// This property should be overridden by every series in order to return the name of the series' type.
		public virtual string Type { get { return "RingSeriesBase"; } }

		#endregion

		#region Constructors
		/// <summary>
		/// Does nothing, so a new instance has only the field defaults until properties are set.
		/// </summary>
		public RingSeriesBaseDescription() { }
		#endregion

		#region Properties
		/// Property declaration.
		///
		[ClientName("dataSourceRef")]
		public string DataSourceRef {
			get { return _dataSourceRef; }
			set {
				// DataSourceRef and the other "Ref" properties are plain strings and go through
				// the same store-then-mark path as values.
				_dataSourceRef = value;
				MarkDirty("DataSourceRef");
			}
		}
		/// Property declaration.
		///
		[ClientName("valueMemberPath")]
		public string ValueMemberPath {
			get { return _valueMemberPath; }
			set {
				_valueMemberPath = value;
				MarkDirty("ValueMemberPath");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelMemberPath")]
		public string LabelMemberPath {
			get { return _labelMemberPath; }
			set {
				_labelMemberPath = value;
				MarkDirty("LabelMemberPath");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendLabelMemberPath")]
		public string LegendLabelMemberPath {
			get { return _legendLabelMemberPath; }
			set {
				_legendLabelMemberPath = value;
				MarkDirty("LegendLabelMemberPath");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelsPosition")]
		public string LabelsPosition {
			get { return _labelsPosition; }
			set {
				// LabelsPosition is a string, so any text is stored as given without being checked
				// against a list of names. The same applies to LeaderLineVisibility,
				// LeaderLineType and OthersCategoryType.
				_labelsPosition = value;
				MarkDirty("LabelsPosition");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineVisibility")]
		public string LeaderLineVisibility {
			get { return _leaderLineVisibility; }
			set {
				_leaderLineVisibility = value;
				MarkDirty("LeaderLineVisibility");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineFill")]
		public string LeaderLineFill {
			get { return _leaderLineFill; }
			set {
				// LeaderLineFill, LeaderLineStroke, LeaderLineStrokeThickness and
				// LeaderLineOpacity are independent setters, and each marks only its own name.
				_leaderLineFill = value;
				MarkDirty("LeaderLineFill");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineStroke")]
		public string LeaderLineStroke {
			get { return _leaderLineStroke; }
			set {
				_leaderLineStroke = value;
				MarkDirty("LeaderLineStroke");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineStrokeThickness")]
		public double LeaderLineStrokeThickness {
			get { return _leaderLineStrokeThickness; }
			set {
				_leaderLineStrokeThickness = value;
				MarkDirty("LeaderLineStrokeThickness");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineOpacity")]
		public double LeaderLineOpacity {
			get { return _leaderLineOpacity; }
			set {
				_leaderLineOpacity = value;
				MarkDirty("LeaderLineOpacity");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineType")]
		public string LeaderLineType {
			get { return _leaderLineType; }
			set {
				_leaderLineType = value;
				MarkDirty("LeaderLineType");
			}
		}
		/// Property declaration.
		///
		[ClientName("leaderLineMargin")]
		public double LeaderLineMargin {
			get { return _leaderLineMargin; }
			set {
				_leaderLineMargin = value;
				MarkDirty("LeaderLineMargin");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryThreshold")]
		public double OthersCategoryThreshold {
			get { return _othersCategoryThreshold; }
			set {
				_othersCategoryThreshold = value;
				// Setting the threshold does not mark OthersCategoryType or OthersCategoryText;
				// each related property records its own change.
				MarkDirty("OthersCategoryThreshold");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryType")]
		public string OthersCategoryType {
			get { return _othersCategoryType; }
			set {
				_othersCategoryType = value;
				MarkDirty("OthersCategoryType");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryText")]
		public string OthersCategoryText {
			get { return _othersCategoryText; }
			set {
				_othersCategoryText = value;
				MarkDirty("OthersCategoryText");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendRef")]
		public string LegendRef {
			get { return _legendRef; }
			set {
				_legendRef = value;
				MarkDirty("LegendRef");
			}
		}
		/// Property declaration.
		///
		[ClientName("formatLabelRef")]
		public string FormatLabelRef {
			get { return _formatLabelRef; }
			set {
				_formatLabelRef = value;
				// FormatLabelRef and FormatLegendLabelRef hold only a string reference; nothing
				// here checks what it points to.
				MarkDirty("FormatLabelRef");
			}
		}
		/// Property declaration.
		///
		[ClientName("formatLegendLabelRef")]
		public string FormatLegendLabelRef {
			get { return _formatLegendLabelRef; }
			set {
				_formatLegendLabelRef = value;
				MarkDirty("FormatLegendLabelRef");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelFormat")]
		public string LabelFormat {
			get { return _labelFormat; }
			set {
				_labelFormat = value;
				MarkDirty("LabelFormat");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelFormatSpecifiers")]
		public FormatSpecifierDescription[] LabelFormatSpecifiers {
			get { return _labelFormatSpecifiers; }
			set {
				// The array is stored as given, including null or an empty array. MarkDirty
				// receives only the name, not the contents.
				_labelFormatSpecifiers = value;
				MarkDirty("LabelFormatSpecifiers");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersLabelFormat")]
		public string OthersLabelFormat {
			get { return _othersLabelFormat; }
			set {
				_othersLabelFormat = value;
				MarkDirty("OthersLabelFormat");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] OthersLabelFormatSpecifiers {
			get { return _othersLabelFormatSpecifiers; }
			set {
				_othersLabelFormatSpecifiers = value;
				MarkDirty("OthersLabelFormatSpecifiers");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendLabelFormat")]
		public string LegendLabelFormat {
			get { return _legendLabelFormat; }
			set {
				_legendLabelFormat = value;
				MarkDirty("LegendLabelFormat");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] LegendLabelFormatSpecifiers {
			get { return _legendLabelFormatSpecifiers; }
			set {
				_legendLabelFormatSpecifiers = value;
				MarkDirty("LegendLabelFormatSpecifiers");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendOthersLabelFormat")]
		public string LegendOthersLabelFormat {
			get { return _legendOthersLabelFormat; }
			set {
				_legendOthersLabelFormat = value;
				MarkDirty("LegendOthersLabelFormat");
			}
		}
		/// Property declaration.
		///
		[ClientName("legendOthersLabelFormatSpecifiers")]
		public FormatSpecifierDescription[] LegendOthersLabelFormatSpecifiers {
			get { return _legendOthersLabelFormatSpecifiers; }
			set {
				_legendOthersLabelFormatSpecifiers = value;
				MarkDirty("LegendOthersLabelFormatSpecifiers");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelExtent")]
		public double LabelExtent {
			get { return _labelExtent; }
			set {
				_labelExtent = value;
				MarkDirty("LabelExtent");
			}
		}
		/// Property declaration.
		///
		[ClientName("startAngle")]
		public double StartAngle {
			get { return _startAngle; }
			set {
				// StartAngle is stored as given; no wrapping or normalization to a range takes
				// place.
				_startAngle = value;
				MarkDirty("StartAngle");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryFill")]
		public string OthersCategoryFill {
			get { return _othersCategoryFill; }
			set {
				// The others-category and selected-slice style values are separate flat
				// properties, each with its own backing field and dirty key.
				_othersCategoryFill = value;
				MarkDirty("OthersCategoryFill");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryStroke")]
		public string OthersCategoryStroke {
			get { return _othersCategoryStroke; }
			set {
				_othersCategoryStroke = value;
				MarkDirty("OthersCategoryStroke");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryStrokeThickness")]
		public double OthersCategoryStrokeThickness {
			get { return _othersCategoryStrokeThickness; }
			set {
				_othersCategoryStrokeThickness = value;
				MarkDirty("OthersCategoryStrokeThickness");
			}
		}
		/// Property declaration.
		///
		[ClientName("othersCategoryOpacity")]
		public double OthersCategoryOpacity {
			get { return _othersCategoryOpacity; }
			set {
				_othersCategoryOpacity = value;
				MarkDirty("OthersCategoryOpacity");
			}
		}
		/// Property declaration.
		///
		[ClientName("selectedSliceFill")]
		public string SelectedSliceFill {
			get { return _selectedSliceFill; }
			set {
				_selectedSliceFill = value;
				MarkDirty("SelectedSliceFill");
			}
		}
		/// Property declaration.
		///
		[ClientName("selectedSliceStroke")]
		public string SelectedSliceStroke {
			get { return _selectedSliceStroke; }
			set {
				_selectedSliceStroke = value;
				MarkDirty("SelectedSliceStroke");
			}
		}
		/// Property declaration.
		///
		[ClientName("selectedSliceStrokeThickness")]
		public double SelectedSliceStrokeThickness {
			get { return _selectedSliceStrokeThickness; }
			set {
				_selectedSliceStrokeThickness = value;
				MarkDirty("SelectedSliceStrokeThickness");
			}
		}
		/// Property declaration.
		///
		[ClientName("selectedSliceOpacity")]
		public double SelectedSliceOpacity {
			get { return _selectedSliceOpacity; }
			set {
				_selectedSliceOpacity = value;
				MarkDirty("SelectedSliceOpacity");
			}
		}
		/// Property declaration.
		///
		[ClientName("brushes")]
		public string[] Brushes {
			get { return _brushes; }
			set {
				// Assigning null stores null and still marks "Brushes", the same as for Outlines
				// below.
				_brushes = value;
				MarkDirty("Brushes");
			}
		}
		/// Property declaration.
		///
		[ClientName("outlines")]
		public string[] Outlines {
			get { return _outlines; }
			set {
				_outlines = value;
				MarkDirty("Outlines");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelOuterColor")]
		public string LabelOuterColor {
			get { return _labelOuterColor; }
			set {
				_labelOuterColor = value;
				MarkDirty("LabelOuterColor");
			}
		}
		/// Property declaration.
		///
		[ClientName("labelInnerColor")]
		public string LabelInnerColor {
			get { return _labelInnerColor; }
			set {
				_labelInnerColor = value;
				MarkDirty("LabelInnerColor");
			}
		}
		/// Property declaration.
		///
		[ClientName("textStyle")]
		public string TextStyle {
			get { return _textStyle; }
			set {
				_textStyle = value;
				MarkDirty("TextStyle");
			}
		}
		/// Property declaration.
		///
		[ClientName("isSurfaceInteractionDisabled")]
		public bool IsSurfaceInteractionDisabled {
			get { return _isSurfaceInteractionDisabled; }
			set {
				// A bool field: false is both the default and an explicit value, as with the
				// double fields.
				_isSurfaceInteractionDisabled = value;
				MarkDirty("IsSurfaceInteractionDisabled");
			}
		}
		/// Property declaration.
		///
		[ClientName("radiusFactor")]
		public double RadiusFactor {
			get { return _radiusFactor; }
			set {
				// RadiusFactor is stored without limits; callers decide what range makes sense.
				_radiusFactor = value;
				MarkDirty("RadiusFactor");
			}
		}
        /// Property declaration.
		///
		[NativeProperty]
		[ClientName("propertyUpdatedRef")]
        public string PropertyUpdatedRef
        {
            // The getter reads _propertyUpdated, whose name differs from the property's.
            get { return _propertyUpdated; }
            set
            {
                _propertyUpdated = value;
                // The dirty key "PropertyUpdatedRef" matches the property name, the same rule
                // every other setter follows, rather than the backing field name.
                MarkDirty("PropertyUpdatedRef");
            }
        }
		#endregion // Properties
	}
}
