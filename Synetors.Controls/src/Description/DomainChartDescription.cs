using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// The description class for DomainChart
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public abstract class DomainChartDescription : Description
	{
		/// <summary>
		///  [Description("The description of property - TitleFontSize.")]
		/// </summary>
        private double _titleFontSize;

		/// <summary>
		///  [Description("The description of property - TitleFontWeight.")]
		/// </summary>
        private string _titleFontWeight;

		/// <summary>
		///  [Description("The description of property - TitleFontStyle.")]
		/// </summary>
        private string _titleFontStyle;

		/// <summary>
		///  [Description("The description of property - SubtitleFontFamily.")]
		/// </summary>
        private string _subtitleFontFamily;

		/// <summary>
		///  [Description("The description of property - SubtitleFontSize.")]
		/// </summary>
        private double _subtitleFontSize;

		/// <summary>
		///  [Description("The description of property - SubtitleFontWeight.")]
		/// </summary>
        private string _subtitleFontWeight;

		/// <summary>
		///  [Description("The description of property - SubtitleFontStyle.")]
		/// </summary>
        private string _subtitleFontStyle;

		/// <summary>
		/// The description of property - TitleFontSize.
		/// </summary>
		public double TitleFontSize { 
            get { 
                return this._titleFontSize; 
            } 
            set 
            { 
                // These title and subtitle font settings carry no ClientNameAttribute, unlike the
                // settings further down.
                this._titleFontSize = value;
                // Every setter records the name of the changed setting after storing the value, so
                // the live chart can later pick up only what changed; a new property that skips
                // this call is never applied.
                MarkDirty("TitleFontSize");
            }
        }

		/// <summary>
		/// The description of property - TitleFontWeight.
		/// </summary>
		public string TitleFontWeight { 
            get { 
                return this._titleFontWeight; 
            } 
            set 
            { 
                this._titleFontWeight = value;
                MarkDirty("TitleFontWeight");
            }
        }

		/// <summary>
		/// The description of property - TitleFontStyle.
		/// </summary>
		public string TitleFontStyle { 
            get { 
                return this._titleFontStyle; 
            } 
            set 
            { 
                this._titleFontStyle = value;
                MarkDirty("TitleFontStyle");
            }
        }

		/// <summary>
		/// The description of property - SubtitleFontFamily.
		/// </summary>
		public string SubtitleFontFamily { 
            get { 
                return this._subtitleFontFamily; 
            } 
            set 
            { 
                this._subtitleFontFamily = value;
                MarkDirty("SubtitleFontFamily");
            }
        }

		/// <summary>
		/// The description of property - SubtitleFontSize.
		/// </summary>
		public double SubtitleFontSize { 
            get { 
                return this._subtitleFontSize; 
            } 
            set 
            { 
                this._subtitleFontSize = value;
                MarkDirty("SubtitleFontSize");
            }
        }

		/// <summary>
		/// The description of property - SubtitleFontWeight.
		/// </summary>
		public string SubtitleFontWeight { 
            get { 
                return this._subtitleFontWeight; 
            } 
            set 
            { 
                this._subtitleFontWeight = value;
                MarkDirty("SubtitleFontWeight");
            }
        }

		/// <summary>
		/// The description of property - SubtitleFontStyle.
		/// </summary>
		public string SubtitleFontStyle { 
            get { 
                return this._subtitleFontStyle; 
            } 
            set 
            { 
                this._subtitleFontStyle = value;
                MarkDirty("SubtitleFontStyle");
            }
        }

		

		/// <summary>
		///  [Description("The description of property - Type.")]
		/// </summary>
        public virtual string Type
        {
            // Always "DomainChart" whatever the concrete subclass, unless a subclass overrides it;
            // code that tells chart kinds apart by this string must have those subclasses override
            // it.
            get { return "DomainChart"; }
        }

		/// <summary>
		/// The default constructor.
		/// </summary>
		public DomainChartDescription () : base()
		{

		}

		/// <summary>
		///  [Description("The description of property - PixelScalingRatio.")]
		/// </summary>
        private double _pixelScalingRatio;

		/// <summary>
		/// The description of property - PixelScalingRatio.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("pixelScalingRatio")]
        public double PixelScalingRatio { 
            get { 
                return this._pixelScalingRatio; 
            } 
            set 
            { 
                this._pixelScalingRatio = value;
                // Stored as given: no setter here clamps, rounds or rejects values, so zero,
                // negative or NaN doubles pass through unchanged to whatever reads them.
                MarkDirty("PixelScalingRatio");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleLeftMargin.")]
		/// </summary>
        private double _titleLeftMargin;

		/// <summary>
		/// The description of property - TitleLeftMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleLeftMargin")]
        public double TitleLeftMargin { 
            get { 
                return this._titleLeftMargin; 
            } 
            set 
            { 
                this._titleLeftMargin = value;
                MarkDirty("TitleLeftMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleRightMargin.")]
		/// </summary>
        private double _titleRightMargin;

		/// <summary>
		/// The description of property - TitleRightMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleRightMargin")]
        public double TitleRightMargin { 
            get { 
                return this._titleRightMargin; 
            } 
            set 
            { 
                this._titleRightMargin = value;
                MarkDirty("TitleRightMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleTopMargin.")]
		/// </summary>
        private double _titleTopMargin;

		/// <summary>
		/// The description of property - TitleTopMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleTopMargin")]
        public double TitleTopMargin { 
            get { 
                return this._titleTopMargin; 
            } 
            set 
            { 
                this._titleTopMargin = value;
                MarkDirty("TitleTopMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleBottomMargin.")]
		/// </summary>
        private double _titleBottomMargin;

		/// <summary>
		/// The description of property - TitleBottomMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleBottomMargin")]
        public double TitleBottomMargin { 
            get { 
                return this._titleBottomMargin; 
            } 
            set 
            { 
                this._titleBottomMargin = value;
                MarkDirty("TitleBottomMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleLeftMargin.")]
		/// </summary>
        private double _subtitleLeftMargin;

		/// <summary>
		/// The description of property - SubtitleLeftMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleLeftMargin")]
        public double SubtitleLeftMargin { 
            get { 
                return this._subtitleLeftMargin; 
            } 
            set 
            { 
                this._subtitleLeftMargin = value;
                MarkDirty("SubtitleLeftMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleTopMargin.")]
		/// </summary>
        private double _subtitleTopMargin;

		/// <summary>
		/// The description of property - SubtitleTopMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleTopMargin")]
        public double SubtitleTopMargin { 
            get { 
                return this._subtitleTopMargin; 
            } 
            set 
            { 
                this._subtitleTopMargin = value;
                MarkDirty("SubtitleTopMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleRightMargin.")]
		/// </summary>
        private double _subtitleRightMargin;

		/// <summary>
		/// The description of property - SubtitleRightMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleRightMargin")]
        public double SubtitleRightMargin { 
            get { 
                return this._subtitleRightMargin; 
            } 
            set 
            { 
                this._subtitleRightMargin = value;
                MarkDirty("SubtitleRightMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleBottomMargin.")]
		/// </summary>
        private double _subtitleBottomMargin;

		/// <summary>
		/// The description of property - SubtitleBottomMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleBottomMargin")]
        public double SubtitleBottomMargin { 
            get { 
                return this._subtitleBottomMargin; 
            } 
            set 
            { 
                this._subtitleBottomMargin = value;
                MarkDirty("SubtitleBottomMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleTextColor.")]
		/// </summary>
        private string _subtitleTextColor;

		/// <summary>
		/// The description of property - SubtitleTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleTextColor")]
        public string SubtitleTextColor { 
            get { 
                return this._subtitleTextColor; 
            } 
            set 
            { 
                this._subtitleTextColor = value;
                MarkDirty("SubtitleTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleTextColor.")]
		/// </summary>
        private string _titleTextColor;

		/// <summary>
		/// The description of property - TitleTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleTextColor")]
        public string TitleTextColor { 
            get { 
                return this._titleTextColor; 
            } 
            set 
            { 
                this._titleTextColor = value;
                MarkDirty("TitleTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - LeftMargin.")]
		/// </summary>
        private double _leftMargin;

		/// <summary>
		/// The description of property - LeftMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("leftMargin")]
        public double LeftMargin { 
            get { 
                return this._leftMargin; 
            } 
            set 
            { 
                this._leftMargin = value;
                MarkDirty("LeftMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - TopMargin.")]
		/// </summary>
        private double _topMargin;

		/// <summary>
		/// The description of property - TopMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("topMargin")]
        public double TopMargin { 
            get { 
                return this._topMargin; 
            } 
            set 
            { 
                this._topMargin = value;
                MarkDirty("TopMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - RightMargin.")]
		/// </summary>
        private double _rightMargin;

		/// <summary>
		/// The description of property - RightMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("rightMargin")]
        public double RightMargin { 
            get { 
                return this._rightMargin; 
            } 
            set 
            { 
                this._rightMargin = value;
                MarkDirty("RightMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - BottomMargin.")]
		/// </summary>
        private double _bottomMargin;

		/// <summary>
		/// The description of property - BottomMargin.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("bottomMargin")]
        public double BottomMargin { 
            get { 
                return this._bottomMargin; 
            } 
            set 
            { 
                this._bottomMargin = value;
                MarkDirty("BottomMargin");
            }
        }
		/// <summary>
		///  [Description("The description of property - TransitionDuration.")]
		/// </summary>
        private int _transitionDuration;

		/// <summary>
		/// The description of property - TransitionDuration.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("transitionDuration")]
        public int TransitionDuration { 
            get { 
                return this._transitionDuration; 
            } 
            set 
            { 
                this._transitionDuration = value;
                // Durations here are plain ints with no check on sign or range; zero and negative
                // values are stored as given.
                MarkDirty("TransitionDuration");
            }
        }
		/// <summary>
		///  [Description("The description of property - TransitionEasingFunctionRef.")]
		/// </summary>
        private string _transitionEasingFunctionRef;

		/// <summary>
		/// The description of property - TransitionEasingFunctionRef.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("transitionEasingFunctionRef")]
        public string TransitionEasingFunctionRef { 
            get { 
                return this._transitionEasingFunctionRef; 
            } 
            set 
            { 
                this._transitionEasingFunctionRef = value;
                MarkDirty("TransitionEasingFunctionRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightingTransitionDuration.")]
		/// </summary>
        private int _highlightingTransitionDuration;

		/// <summary>
		/// The description of property - HighlightingTransitionDuration.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightingTransitionDuration")]
        public int HighlightingTransitionDuration { 
            get { 
                return this._highlightingTransitionDuration; 
            } 
            set 
            { 
                this._highlightingTransitionDuration = value;
                MarkDirty("HighlightingTransitionDuration");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectionTransitionDuration.")]
		/// </summary>
        private int _selectionTransitionDuration;

		/// <summary>
		/// The description of property - SelectionTransitionDuration.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectionTransitionDuration")]
        public int SelectionTransitionDuration { 
            get { 
                return this._selectionTransitionDuration; 
            } 
            set 
            { 
                this._selectionTransitionDuration = value;
                MarkDirty("SelectionTransitionDuration");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusTransitionDuration.")]
		/// </summary>
        private int _focusTransitionDuration;

		/// <summary>
		/// The description of property - FocusTransitionDuration.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("focusTransitionDuration")]
        public int FocusTransitionDuration { 
            get { 
                return this._focusTransitionDuration; 
            } 
            set 
            { 
                this._focusTransitionDuration = value;
                MarkDirty("FocusTransitionDuration");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleTextStyle.")]
		/// </summary>
        private string _subtitleTextStyle;

		/// <summary>
		/// The description of property - SubtitleTextStyle.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleTextStyle")]
        public string SubtitleTextStyle { 
            get { 
                return this._subtitleTextStyle; 
            } 
            set 
            { 
                this._subtitleTextStyle = value;
                MarkDirty("SubtitleTextStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleTextStyle.")]
		/// </summary>
        private string _titleTextStyle;

		/// <summary>
		/// The description of property - TitleTextStyle.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleTextStyle")]
        public string TitleTextStyle { 
            get { 
                return this._titleTextStyle; 
            } 
            set 
            { 
                this._titleTextStyle = value;
                MarkDirty("TitleTextStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupingMode.")]
		/// </summary>
        private string _dataToolTipGroupingMode;

		/// <summary>
		/// The description of property - DataToolTipGroupingMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupingMode")]
        public string DataToolTipGroupingMode { 
            get { 
                return this._dataToolTipGroupingMode; 
            } 
            set 
            { 
                this._dataToolTipGroupingMode = value;
                MarkDirty("DataToolTipGroupingMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipPositionOffsetX.")]
		/// </summary>
        private double _dataToolTipPositionOffsetX;

		/// <summary>
		/// The description of property - DataToolTipPositionOffsetX.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipPositionOffsetX")]
        public double DataToolTipPositionOffsetX { 
            get { 
                return this._dataToolTipPositionOffsetX; 
            } 
            set 
            { 
                this._dataToolTipPositionOffsetX = value;
                MarkDirty("DataToolTipPositionOffsetX");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipPositionOffsetY.")]
		/// </summary>
        private double _dataToolTipPositionOffsetY;

		/// <summary>
		/// The description of property - DataToolTipPositionOffsetY.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipPositionOffsetY")]
        public double DataToolTipPositionOffsetY { 
            get { 
                return this._dataToolTipPositionOffsetY; 
            } 
            set 
            { 
                this._dataToolTipPositionOffsetY = value;
                MarkDirty("DataToolTipPositionOffsetY");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipDefaultPositionOffsetX.")]
		/// </summary>
        private double _dataToolTipDefaultPositionOffsetX;

		/// <summary>
		/// The description of property - DataToolTipDefaultPositionOffsetX.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipDefaultPositionOffsetX")]
        public double DataToolTipDefaultPositionOffsetX { 
            get { 
                return this._dataToolTipDefaultPositionOffsetX; 
            } 
            set 
            { 
                this._dataToolTipDefaultPositionOffsetX = value;
                MarkDirty("DataToolTipDefaultPositionOffsetX");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipDefaultPositionOffsetY.")]
		/// </summary>
        private double _dataToolTipDefaultPositionOffsetY;

		/// <summary>
		/// The description of property - DataToolTipDefaultPositionOffsetY.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipDefaultPositionOffsetY")]
        public double DataToolTipDefaultPositionOffsetY { 
            get { 
                return this._dataToolTipDefaultPositionOffsetY; 
            } 
            set 
            { 
                this._dataToolTipDefaultPositionOffsetY = value;
                MarkDirty("DataToolTipDefaultPositionOffsetY");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupedPositionModeX.")]
		/// </summary>
        private string _dataToolTipGroupedPositionModeX;

		/// <summary>
		/// The description of property - DataToolTipGroupedPositionModeX.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupedPositionModeX")]
        public string DataToolTipGroupedPositionModeX { 
            get { 
                return this._dataToolTipGroupedPositionModeX; 
            } 
            set 
            { 
                this._dataToolTipGroupedPositionModeX = value;
                MarkDirty("DataToolTipGroupedPositionModeX");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupedPositionModeY.")]
		/// </summary>
        private string _dataToolTipGroupedPositionModeY;

		/// <summary>
		/// The description of property - DataToolTipGroupedPositionModeY.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupedPositionModeY")]
        public string DataToolTipGroupedPositionModeY { 
            get { 
                return this._dataToolTipGroupedPositionModeY; 
            } 
            set 
            { 
                this._dataToolTipGroupedPositionModeY = value;
                MarkDirty("DataToolTipGroupedPositionModeY");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipShouldUpdateWhenSeriesDataChanges.")]
		/// </summary>
        private bool _dataToolTipShouldUpdateWhenSeriesDataChanges;

		/// <summary>
		/// The description of property - DataToolTipShouldUpdateWhenSeriesDataChanges.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipShouldUpdateWhenSeriesDataChanges")]
        public bool DataToolTipShouldUpdateWhenSeriesDataChanges { 
            get { 
                return this._dataToolTipShouldUpdateWhenSeriesDataChanges; 
            } 
            set 
            { 
                this._dataToolTipShouldUpdateWhenSeriesDataChanges = value;
                MarkDirty("DataToolTipShouldUpdateWhenSeriesDataChanges");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipIncludedSeries.")]
		/// </summary>
        private string[] _dataToolTipIncludedSeries;

		/// <summary>
		/// The description of property - DataToolTipIncludedSeries.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipIncludedSeries")]
        public string[] DataToolTipIncludedSeries { 
            get { 
                return this._dataToolTipIncludedSeries; 
            } 
            set 
            { 
                this._dataToolTipIncludedSeries = value;
                // The array is stored by reference, not copied, and the dirty mark is raised only
                // on assignment; changing elements in place afterwards is not recorded, so assign
                // a new array to have the change picked up.
                MarkDirty("DataToolTipIncludedSeries");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipExcludedSeries.")]
		/// </summary>
        private string[] _dataToolTipExcludedSeries;

		/// <summary>
		/// The description of property - DataToolTipExcludedSeries.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipExcludedSeries")]
        public string[] DataToolTipExcludedSeries { 
            get { 
                return this._dataToolTipExcludedSeries; 
            } 
            set 
            { 
                this._dataToolTipExcludedSeries = value;
                MarkDirty("DataToolTipExcludedSeries");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipIncludedColumns.")]
		/// </summary>
        private string[] _dataToolTipIncludedColumns;

		/// <summary>
		/// The description of property - DataToolTipIncludedColumns.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipIncludedColumns")]
        public string[] DataToolTipIncludedColumns { 
            get { 
                return this._dataToolTipIncludedColumns; 
            } 
            set 
            { 
                this._dataToolTipIncludedColumns = value;
                MarkDirty("DataToolTipIncludedColumns");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipExcludedColumns.")]
		/// </summary>
        private string[] _dataToolTipExcludedColumns;

		/// <summary>
		/// The description of property - DataToolTipExcludedColumns.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipExcludedColumns")]
        public string[] DataToolTipExcludedColumns { 
            get { 
                return this._dataToolTipExcludedColumns; 
            } 
            set 
            { 
                this._dataToolTipExcludedColumns = value;
                MarkDirty("DataToolTipExcludedColumns");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatAbbreviation.")]
		/// </summary>
        private string _dataToolTipValueFormatAbbreviation;

		/// <summary>
		/// The description of property - DataToolTipValueFormatAbbreviation.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatAbbreviation")]
        public string DataToolTipValueFormatAbbreviation { 
            get { 
                return this._dataToolTipValueFormatAbbreviation; 
            } 
            set 
            { 
                this._dataToolTipValueFormatAbbreviation = value;
                MarkDirty("DataToolTipValueFormatAbbreviation");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatMaxFractions.")]
		/// </summary>
        private int _dataToolTipValueFormatMaxFractions;

		/// <summary>
		/// The description of property - DataToolTipValueFormatMaxFractions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatMaxFractions")]
        public int DataToolTipValueFormatMaxFractions { 
            get { 
                return this._dataToolTipValueFormatMaxFractions; 
            } 
            set 
            { 
                this._dataToolTipValueFormatMaxFractions = value;
                // The maximum and minimum fraction counts are set independently; nothing here
                // keeps the maximum at or above the minimum.
                MarkDirty("DataToolTipValueFormatMaxFractions");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatMinFractions.")]
		/// </summary>
        private int _dataToolTipValueFormatMinFractions;

		/// <summary>
		/// The description of property - DataToolTipValueFormatMinFractions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatMinFractions")]
        public int DataToolTipValueFormatMinFractions { 
            get { 
                return this._dataToolTipValueFormatMinFractions; 
            } 
            set 
            { 
                this._dataToolTipValueFormatMinFractions = value;
                MarkDirty("DataToolTipValueFormatMinFractions");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatMode.")]
		/// </summary>
        private string _dataToolTipValueFormatMode;

		/// <summary>
		/// The description of property - DataToolTipValueFormatMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatMode")]
        public string DataToolTipValueFormatMode { 
            get { 
                return this._dataToolTipValueFormatMode; 
            } 
            set 
            { 
                this._dataToolTipValueFormatMode = value;
                MarkDirty("DataToolTipValueFormatMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatCulture.")]
		/// </summary>
        private string _dataToolTipValueFormatCulture;

		/// <summary>
		/// The description of property - DataToolTipValueFormatCulture.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatCulture")]
        public string DataToolTipValueFormatCulture { 
            get { 
                return this._dataToolTipValueFormatCulture; 
            } 
            set 
            { 
                this._dataToolTipValueFormatCulture = value;
                MarkDirty("DataToolTipValueFormatCulture");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatUseGrouping.")]
		/// </summary>
        private bool _dataToolTipValueFormatUseGrouping;

		/// <summary>
		/// The description of property - DataToolTipValueFormatUseGrouping.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatUseGrouping")]
        public bool DataToolTipValueFormatUseGrouping { 
            get { 
                return this._dataToolTipValueFormatUseGrouping; 
            } 
            set 
            { 
                this._dataToolTipValueFormatUseGrouping = value;
                MarkDirty("DataToolTipValueFormatUseGrouping");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatString.")]
		/// </summary>
        private string _dataToolTipValueFormatString;

		/// <summary>
		/// The description of property - DataToolTipValueFormatString.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatString")]
        public string DataToolTipValueFormatString { 
            get { 
                return this._dataToolTipValueFormatString; 
            } 
            set 
            { 
                this._dataToolTipValueFormatString = value;
                MarkDirty("DataToolTipValueFormatString");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueFormatSpecifiers.")]
		/// </summary>
        private FormatSpecifierDescription[] _dataToolTipValueFormatSpecifiers;

		/// <summary>
		/// The description of property - DataToolTipValueFormatSpecifiers.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueFormatSpecifiers")]
        public FormatSpecifierDescription[] DataToolTipValueFormatSpecifiers { 
            get { 
                return this._dataToolTipValueFormatSpecifiers; 
            } 
            set 
            { 
                this._dataToolTipValueFormatSpecifiers = value;
                // The specifier descriptions are held by reference, so later changes inside them
                // are not recorded against this setting.
                MarkDirty("DataToolTipValueFormatSpecifiers");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueRowMarginBottom.")]
		/// </summary>
        private double _dataToolTipValueRowMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipValueRowMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueRowMarginBottom")]
        public double DataToolTipValueRowMarginBottom { 
            get { 
                return this._dataToolTipValueRowMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipValueRowMarginBottom = value;
                MarkDirty("DataToolTipValueRowMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueRowMarginLeft.")]
		/// </summary>
        private double _dataToolTipValueRowMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipValueRowMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueRowMarginLeft")]
        public double DataToolTipValueRowMarginLeft { 
            get { 
                return this._dataToolTipValueRowMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipValueRowMarginLeft = value;
                MarkDirty("DataToolTipValueRowMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueRowMarginRight.")]
		/// </summary>
        private double _dataToolTipValueRowMarginRight;

		/// <summary>
		/// The description of property - DataToolTipValueRowMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueRowMarginRight")]
        public double DataToolTipValueRowMarginRight { 
            get { 
                return this._dataToolTipValueRowMarginRight; 
            } 
            set 
            { 
                this._dataToolTipValueRowMarginRight = value;
                MarkDirty("DataToolTipValueRowMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueRowMarginTop.")]
		/// </summary>
        private double _dataToolTipValueRowMarginTop;

		/// <summary>
		/// The description of property - DataToolTipValueRowMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueRowMarginTop")]
        public double DataToolTipValueRowMarginTop { 
            get { 
                return this._dataToolTipValueRowMarginTop; 
            } 
            set 
            { 
                this._dataToolTipValueRowMarginTop = value;
                MarkDirty("DataToolTipValueRowMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueRowVisible.")]
		/// </summary>
        private bool _dataToolTipValueRowVisible;

		/// <summary>
		/// The description of property - DataToolTipValueRowVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueRowVisible")]
        public bool DataToolTipValueRowVisible { 
            get { 
                return this._dataToolTipValueRowVisible; 
            } 
            set 
            { 
                this._dataToolTipValueRowVisible = value;
                MarkDirty("DataToolTipValueRowVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextWhenMissingData.")]
		/// </summary>
        private string _dataToolTipValueTextWhenMissingData;

		/// <summary>
		/// The description of property - DataToolTipValueTextWhenMissingData.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextWhenMissingData")]
        public string DataToolTipValueTextWhenMissingData { 
            get { 
                return this._dataToolTipValueTextWhenMissingData; 
            } 
            set 
            { 
                this._dataToolTipValueTextWhenMissingData = value;
                MarkDirty("DataToolTipValueTextWhenMissingData");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextUseSeriesColors.")]
		/// </summary>
        private bool _dataToolTipValueTextUseSeriesColors;

		/// <summary>
		/// The description of property - DataToolTipValueTextUseSeriesColors.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextUseSeriesColors")]
        public bool DataToolTipValueTextUseSeriesColors { 
            get { 
                return this._dataToolTipValueTextUseSeriesColors; 
            } 
            set 
            { 
                this._dataToolTipValueTextUseSeriesColors = value;
                MarkDirty("DataToolTipValueTextUseSeriesColors");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipValueTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipValueTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextMarginBottom")]
        public double DataToolTipValueTextMarginBottom { 
            get { 
                return this._dataToolTipValueTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipValueTextMarginBottom = value;
                MarkDirty("DataToolTipValueTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipValueTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipValueTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextMarginLeft")]
        public double DataToolTipValueTextMarginLeft { 
            get { 
                return this._dataToolTipValueTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipValueTextMarginLeft = value;
                MarkDirty("DataToolTipValueTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextMarginRight.")]
		/// </summary>
        private double _dataToolTipValueTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipValueTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextMarginRight")]
        public double DataToolTipValueTextMarginRight { 
            get { 
                return this._dataToolTipValueTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipValueTextMarginRight = value;
                MarkDirty("DataToolTipValueTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextMarginTop.")]
		/// </summary>
        private double _dataToolTipValueTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipValueTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextMarginTop")]
        public double DataToolTipValueTextMarginTop { 
            get { 
                return this._dataToolTipValueTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipValueTextMarginTop = value;
                MarkDirty("DataToolTipValueTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextColor.")]
		/// </summary>
        private string _dataToolTipValueTextColor;

		/// <summary>
		/// The description of property - DataToolTipValueTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextColor")]
        public string DataToolTipValueTextColor { 
            get { 
                return this._dataToolTipValueTextColor; 
            } 
            set 
            { 
                this._dataToolTipValueTextColor = value;
                MarkDirty("DataToolTipValueTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextFontFamily.")]
		/// </summary>
        private string _dataToolTipValueTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipValueTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextFontFamily")]
        public string DataToolTipValueTextFontFamily { 
            get { 
                return this._dataToolTipValueTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipValueTextFontFamily = value;
                // Settings that carry NativePropertyAttribute are marked dirty in the same way as
                // the others; the attribute does not change what the setter does.
                MarkDirty("DataToolTipValueTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextFontSize.")]
		/// </summary>
        private double _dataToolTipValueTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipValueTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextFontSize")]
        public double DataToolTipValueTextFontSize { 
            get { 
                return this._dataToolTipValueTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipValueTextFontSize = value;
                MarkDirty("DataToolTipValueTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextFontStyle.")]
		/// </summary>
        private string _dataToolTipValueTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipValueTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextFontStyle")]
        public string DataToolTipValueTextFontStyle { 
            get { 
                return this._dataToolTipValueTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipValueTextFontStyle = value;
                MarkDirty("DataToolTipValueTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipValueTextFontWeight.")]
		/// </summary>
        private string _dataToolTipValueTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipValueTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipValueTextFontWeight")]
        public string DataToolTipValueTextFontWeight { 
            get { 
                return this._dataToolTipValueTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipValueTextFontWeight = value;
                MarkDirty("DataToolTipValueTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderFormatString.")]
		/// </summary>
        private string _dataToolTipHeaderFormatString;

		/// <summary>
		/// The description of property - DataToolTipHeaderFormatString.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderFormatString")]
        public string DataToolTipHeaderFormatString { 
            get { 
                return this._dataToolTipHeaderFormatString; 
            } 
            set 
            { 
                this._dataToolTipHeaderFormatString = value;
                MarkDirty("DataToolTipHeaderFormatString");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderFormatSpecifiers.")]
		/// </summary>
        private FormatSpecifierDescription[] _dataToolTipHeaderFormatSpecifiers;

		/// <summary>
		/// The description of property - DataToolTipHeaderFormatSpecifiers.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderFormatSpecifiers")]
        public FormatSpecifierDescription[] DataToolTipHeaderFormatSpecifiers { 
            get { 
                return this._dataToolTipHeaderFormatSpecifiers; 
            } 
            set 
            { 
                this._dataToolTipHeaderFormatSpecifiers = value;
                MarkDirty("DataToolTipHeaderFormatSpecifiers");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderFormatCulture.")]
		/// </summary>
        private string _dataToolTipHeaderFormatCulture;

		/// <summary>
		/// The description of property - DataToolTipHeaderFormatCulture.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderFormatCulture")]
        public string DataToolTipHeaderFormatCulture { 
            get { 
                return this._dataToolTipHeaderFormatCulture; 
            } 
            set 
            { 
                this._dataToolTipHeaderFormatCulture = value;
                MarkDirty("DataToolTipHeaderFormatCulture");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderFormatDate.")]
		/// </summary>
        private string _dataToolTipHeaderFormatDate;

		/// <summary>
		/// The description of property - DataToolTipHeaderFormatDate.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderFormatDate")]
        public string DataToolTipHeaderFormatDate { 
            get { 
                return this._dataToolTipHeaderFormatDate; 
            } 
            set 
            { 
                this._dataToolTipHeaderFormatDate = value;
                MarkDirty("DataToolTipHeaderFormatDate");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderFormatTime.")]
		/// </summary>
        private string _dataToolTipHeaderFormatTime;

		/// <summary>
		/// The description of property - DataToolTipHeaderFormatTime.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderFormatTime")]
        public string DataToolTipHeaderFormatTime { 
            get { 
                return this._dataToolTipHeaderFormatTime; 
            } 
            set 
            { 
                this._dataToolTipHeaderFormatTime = value;
                MarkDirty("DataToolTipHeaderFormatTime");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderText.")]
		/// </summary>
        private string _dataToolTipHeaderText;

		/// <summary>
		/// The description of property - DataToolTipHeaderText.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderText")]
        public string DataToolTipHeaderText { 
            get { 
                return this._dataToolTipHeaderText; 
            } 
            set 
            { 
                this._dataToolTipHeaderText = value;
                MarkDirty("DataToolTipHeaderText");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextColor.")]
		/// </summary>
        private string _dataToolTipHeaderTextColor;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextColor")]
        public string DataToolTipHeaderTextColor { 
            get { 
                return this._dataToolTipHeaderTextColor; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextColor = value;
                MarkDirty("DataToolTipHeaderTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipHeaderTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextMarginBottom")]
        public double DataToolTipHeaderTextMarginBottom { 
            get { 
                return this._dataToolTipHeaderTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextMarginBottom = value;
                MarkDirty("DataToolTipHeaderTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipHeaderTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextMarginLeft")]
        public double DataToolTipHeaderTextMarginLeft { 
            get { 
                return this._dataToolTipHeaderTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextMarginLeft = value;
                MarkDirty("DataToolTipHeaderTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextMarginRight.")]
		/// </summary>
        private double _dataToolTipHeaderTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextMarginRight")]
        public double DataToolTipHeaderTextMarginRight { 
            get { 
                return this._dataToolTipHeaderTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextMarginRight = value;
                MarkDirty("DataToolTipHeaderTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextMarginTop.")]
		/// </summary>
        private double _dataToolTipHeaderTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextMarginTop")]
        public double DataToolTipHeaderTextMarginTop { 
            get { 
                return this._dataToolTipHeaderTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextMarginTop = value;
                MarkDirty("DataToolTipHeaderTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderRowMarginBottom.")]
		/// </summary>
        private double _dataToolTipHeaderRowMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipHeaderRowMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderRowMarginBottom")]
        public double DataToolTipHeaderRowMarginBottom { 
            get { 
                return this._dataToolTipHeaderRowMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipHeaderRowMarginBottom = value;
                MarkDirty("DataToolTipHeaderRowMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderRowMarginLeft.")]
		/// </summary>
        private double _dataToolTipHeaderRowMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipHeaderRowMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderRowMarginLeft")]
        public double DataToolTipHeaderRowMarginLeft { 
            get { 
                return this._dataToolTipHeaderRowMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipHeaderRowMarginLeft = value;
                MarkDirty("DataToolTipHeaderRowMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderRowMarginRight.")]
		/// </summary>
        private double _dataToolTipHeaderRowMarginRight;

		/// <summary>
		/// The description of property - DataToolTipHeaderRowMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderRowMarginRight")]
        public double DataToolTipHeaderRowMarginRight { 
            get { 
                return this._dataToolTipHeaderRowMarginRight; 
            } 
            set 
            { 
                this._dataToolTipHeaderRowMarginRight = value;
                MarkDirty("DataToolTipHeaderRowMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderRowMarginTop.")]
		/// </summary>
        private double _dataToolTipHeaderRowMarginTop;

		/// <summary>
		/// The description of property - DataToolTipHeaderRowMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderRowMarginTop")]
        public double DataToolTipHeaderRowMarginTop { 
            get { 
                return this._dataToolTipHeaderRowMarginTop; 
            } 
            set 
            { 
                this._dataToolTipHeaderRowMarginTop = value;
                MarkDirty("DataToolTipHeaderRowMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderRowVisible.")]
		/// </summary>
        private bool _dataToolTipHeaderRowVisible;

		/// <summary>
		/// The description of property - DataToolTipHeaderRowVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderRowVisible")]
        public bool DataToolTipHeaderRowVisible { 
            get { 
                return this._dataToolTipHeaderRowVisible; 
            } 
            set 
            { 
                this._dataToolTipHeaderRowVisible = value;
                MarkDirty("DataToolTipHeaderRowVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextFontFamily.")]
		/// </summary>
        private string _dataToolTipHeaderTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextFontFamily")]
        public string DataToolTipHeaderTextFontFamily { 
            get { 
                return this._dataToolTipHeaderTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextFontFamily = value;
                MarkDirty("DataToolTipHeaderTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextFontSize.")]
		/// </summary>
        private double _dataToolTipHeaderTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextFontSize")]
        public double DataToolTipHeaderTextFontSize { 
            get { 
                return this._dataToolTipHeaderTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextFontSize = value;
                MarkDirty("DataToolTipHeaderTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextFontStyle.")]
		/// </summary>
        private string _dataToolTipHeaderTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextFontStyle")]
        public string DataToolTipHeaderTextFontStyle { 
            get { 
                return this._dataToolTipHeaderTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextFontStyle = value;
                MarkDirty("DataToolTipHeaderTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipHeaderTextFontWeight.")]
		/// </summary>
        private string _dataToolTipHeaderTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipHeaderTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipHeaderTextFontWeight")]
        public string DataToolTipHeaderTextFontWeight { 
            get { 
                return this._dataToolTipHeaderTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipHeaderTextFontWeight = value;
                MarkDirty("DataToolTipHeaderTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextColor.")]
		/// </summary>
        private string _dataToolTipGroupTextColor;

		/// <summary>
		/// The description of property - DataToolTipGroupTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextColor")]
        public string DataToolTipGroupTextColor { 
            get { 
                return this._dataToolTipGroupTextColor; 
            } 
            set 
            { 
                this._dataToolTipGroupTextColor = value;
                MarkDirty("DataToolTipGroupTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipGroupTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipGroupTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextMarginBottom")]
        public double DataToolTipGroupTextMarginBottom { 
            get { 
                return this._dataToolTipGroupTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipGroupTextMarginBottom = value;
                MarkDirty("DataToolTipGroupTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipGroupTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipGroupTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextMarginLeft")]
        public double DataToolTipGroupTextMarginLeft { 
            get { 
                return this._dataToolTipGroupTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipGroupTextMarginLeft = value;
                MarkDirty("DataToolTipGroupTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextMarginRight.")]
		/// </summary>
        private double _dataToolTipGroupTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipGroupTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextMarginRight")]
        public double DataToolTipGroupTextMarginRight { 
            get { 
                return this._dataToolTipGroupTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipGroupTextMarginRight = value;
                MarkDirty("DataToolTipGroupTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextMarginTop.")]
		/// </summary>
        private double _dataToolTipGroupTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipGroupTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextMarginTop")]
        public double DataToolTipGroupTextMarginTop { 
            get { 
                return this._dataToolTipGroupTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipGroupTextMarginTop = value;
                MarkDirty("DataToolTipGroupTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupRowMarginBottom.")]
		/// </summary>
        private double _dataToolTipGroupRowMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipGroupRowMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupRowMarginBottom")]
        public double DataToolTipGroupRowMarginBottom { 
            get { 
                return this._dataToolTipGroupRowMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipGroupRowMarginBottom = value;
                MarkDirty("DataToolTipGroupRowMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupRowMarginLeft.")]
		/// </summary>
        private double _dataToolTipGroupRowMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipGroupRowMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupRowMarginLeft")]
        public double DataToolTipGroupRowMarginLeft { 
            get { 
                return this._dataToolTipGroupRowMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipGroupRowMarginLeft = value;
                MarkDirty("DataToolTipGroupRowMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupRowMarginRight.")]
		/// </summary>
        private double _dataToolTipGroupRowMarginRight;

		/// <summary>
		/// The description of property - DataToolTipGroupRowMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupRowMarginRight")]
        public double DataToolTipGroupRowMarginRight { 
            get { 
                return this._dataToolTipGroupRowMarginRight; 
            } 
            set 
            { 
                this._dataToolTipGroupRowMarginRight = value;
                MarkDirty("DataToolTipGroupRowMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupRowMarginTop.")]
		/// </summary>
        private double _dataToolTipGroupRowMarginTop;

		/// <summary>
		/// The description of property - DataToolTipGroupRowMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupRowMarginTop")]
        public double DataToolTipGroupRowMarginTop { 
            get { 
                return this._dataToolTipGroupRowMarginTop; 
            } 
            set 
            { 
                this._dataToolTipGroupRowMarginTop = value;
                MarkDirty("DataToolTipGroupRowMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupRowVisible.")]
		/// </summary>
        private bool _dataToolTipGroupRowVisible;

		/// <summary>
		/// The description of property - DataToolTipGroupRowVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupRowVisible")]
        public bool DataToolTipGroupRowVisible { 
            get { 
                return this._dataToolTipGroupRowVisible; 
            } 
            set 
            { 
                this._dataToolTipGroupRowVisible = value;
                MarkDirty("DataToolTipGroupRowVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextFontFamily.")]
		/// </summary>
        private string _dataToolTipGroupTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipGroupTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextFontFamily")]
        public string DataToolTipGroupTextFontFamily { 
            get { 
                return this._dataToolTipGroupTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipGroupTextFontFamily = value;
                MarkDirty("DataToolTipGroupTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextFontSize.")]
		/// </summary>
        private double _dataToolTipGroupTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipGroupTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextFontSize")]
        public double DataToolTipGroupTextFontSize { 
            get { 
                return this._dataToolTipGroupTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipGroupTextFontSize = value;
                MarkDirty("DataToolTipGroupTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextFontStyle.")]
		/// </summary>
        private string _dataToolTipGroupTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipGroupTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextFontStyle")]
        public string DataToolTipGroupTextFontStyle { 
            get { 
                return this._dataToolTipGroupTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipGroupTextFontStyle = value;
                MarkDirty("DataToolTipGroupTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipGroupTextFontWeight.")]
		/// </summary>
        private string _dataToolTipGroupTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipGroupTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipGroupTextFontWeight")]
        public string DataToolTipGroupTextFontWeight { 
            get { 
                return this._dataToolTipGroupTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipGroupTextFontWeight = value;
                MarkDirty("DataToolTipGroupTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextColor.")]
		/// </summary>
        private string _dataToolTipSummaryTitleTextColor;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextColor")]
        public string DataToolTipSummaryTitleTextColor { 
            get { 
                return this._dataToolTipSummaryTitleTextColor; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextColor = value;
                MarkDirty("DataToolTipSummaryTitleTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextFontFamily.")]
		/// </summary>
        private string _dataToolTipSummaryTitleTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextFontFamily")]
        public string DataToolTipSummaryTitleTextFontFamily { 
            get { 
                return this._dataToolTipSummaryTitleTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextFontFamily = value;
                MarkDirty("DataToolTipSummaryTitleTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextFontSize.")]
		/// </summary>
        private double _dataToolTipSummaryTitleTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextFontSize")]
        public double DataToolTipSummaryTitleTextFontSize { 
            get { 
                return this._dataToolTipSummaryTitleTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextFontSize = value;
                MarkDirty("DataToolTipSummaryTitleTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextFontStyle.")]
		/// </summary>
        private string _dataToolTipSummaryTitleTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextFontStyle")]
        public string DataToolTipSummaryTitleTextFontStyle { 
            get { 
                return this._dataToolTipSummaryTitleTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextFontStyle = value;
                MarkDirty("DataToolTipSummaryTitleTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextFontWeight.")]
		/// </summary>
        private string _dataToolTipSummaryTitleTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextFontWeight")]
        public string DataToolTipSummaryTitleTextFontWeight { 
            get { 
                return this._dataToolTipSummaryTitleTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextFontWeight = value;
                MarkDirty("DataToolTipSummaryTitleTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryType.")]
		/// </summary>
        private string _dataToolTipSummaryType;

		/// <summary>
		/// The description of property - DataToolTipSummaryType.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryType")]
        public string DataToolTipSummaryType { 
            get { 
                return this._dataToolTipSummaryType; 
            } 
            set 
            { 
                this._dataToolTipSummaryType = value;
                MarkDirty("DataToolTipSummaryType");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleText.")]
		/// </summary>
        private string _dataToolTipSummaryTitleText;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleText.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleText")]
        public string DataToolTipSummaryTitleText { 
            get { 
                return this._dataToolTipSummaryTitleText; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleText = value;
                MarkDirty("DataToolTipSummaryTitleText");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipSummaryTitleTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextMarginBottom")]
        public double DataToolTipSummaryTitleTextMarginBottom { 
            get { 
                return this._dataToolTipSummaryTitleTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextMarginBottom = value;
                MarkDirty("DataToolTipSummaryTitleTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipSummaryTitleTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextMarginLeft")]
        public double DataToolTipSummaryTitleTextMarginLeft { 
            get { 
                return this._dataToolTipSummaryTitleTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextMarginLeft = value;
                MarkDirty("DataToolTipSummaryTitleTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextMarginRight.")]
		/// </summary>
        private double _dataToolTipSummaryTitleTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextMarginRight")]
        public double DataToolTipSummaryTitleTextMarginRight { 
            get { 
                return this._dataToolTipSummaryTitleTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextMarginRight = value;
                MarkDirty("DataToolTipSummaryTitleTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryTitleTextMarginTop.")]
		/// </summary>
        private double _dataToolTipSummaryTitleTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipSummaryTitleTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryTitleTextMarginTop")]
        public double DataToolTipSummaryTitleTextMarginTop { 
            get { 
                return this._dataToolTipSummaryTitleTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipSummaryTitleTextMarginTop = value;
                MarkDirty("DataToolTipSummaryTitleTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryRowMarginBottom.")]
		/// </summary>
        private double _dataToolTipSummaryRowMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipSummaryRowMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryRowMarginBottom")]
        public double DataToolTipSummaryRowMarginBottom { 
            get { 
                return this._dataToolTipSummaryRowMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipSummaryRowMarginBottom = value;
                MarkDirty("DataToolTipSummaryRowMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryRowMarginLeft.")]
		/// </summary>
        private double _dataToolTipSummaryRowMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipSummaryRowMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryRowMarginLeft")]
        public double DataToolTipSummaryRowMarginLeft { 
            get { 
                return this._dataToolTipSummaryRowMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipSummaryRowMarginLeft = value;
                MarkDirty("DataToolTipSummaryRowMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryRowMarginRight.")]
		/// </summary>
        private double _dataToolTipSummaryRowMarginRight;

		/// <summary>
		/// The description of property - DataToolTipSummaryRowMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryRowMarginRight")]
        public double DataToolTipSummaryRowMarginRight { 
            get { 
                return this._dataToolTipSummaryRowMarginRight; 
            } 
            set 
            { 
                this._dataToolTipSummaryRowMarginRight = value;
                MarkDirty("DataToolTipSummaryRowMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryRowMarginTop.")]
		/// </summary>
        private double _dataToolTipSummaryRowMarginTop;

		/// <summary>
		/// The description of property - DataToolTipSummaryRowMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryRowMarginTop")]
        public double DataToolTipSummaryRowMarginTop { 
            get { 
                return this._dataToolTipSummaryRowMarginTop; 
            } 
            set 
            { 
                this._dataToolTipSummaryRowMarginTop = value;
                MarkDirty("DataToolTipSummaryRowMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryValueTextColor.")]
		/// </summary>
        private string _dataToolTipSummaryValueTextColor;

		/// <summary>
		/// The description of property - DataToolTipSummaryValueTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryValueTextColor")]
        public string DataToolTipSummaryValueTextColor { 
            get { 
                return this._dataToolTipSummaryValueTextColor; 
            } 
            set 
            { 
                this._dataToolTipSummaryValueTextColor = value;
                MarkDirty("DataToolTipSummaryValueTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryValueTextFontFamily.")]
		/// </summary>
        private string _dataToolTipSummaryValueTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipSummaryValueTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryValueTextFontFamily")]
        public string DataToolTipSummaryValueTextFontFamily { 
            get { 
                return this._dataToolTipSummaryValueTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipSummaryValueTextFontFamily = value;
                MarkDirty("DataToolTipSummaryValueTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryValueTextFontSize.")]
		/// </summary>
        private double _dataToolTipSummaryValueTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipSummaryValueTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryValueTextFontSize")]
        public double DataToolTipSummaryValueTextFontSize { 
            get { 
                return this._dataToolTipSummaryValueTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipSummaryValueTextFontSize = value;
                MarkDirty("DataToolTipSummaryValueTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryValueTextFontStyle.")]
		/// </summary>
        private string _dataToolTipSummaryValueTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipSummaryValueTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryValueTextFontStyle")]
        public string DataToolTipSummaryValueTextFontStyle { 
            get { 
                return this._dataToolTipSummaryValueTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipSummaryValueTextFontStyle = value;
                MarkDirty("DataToolTipSummaryValueTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryValueTextFontWeight.")]
		/// </summary>
        private string _dataToolTipSummaryValueTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipSummaryValueTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryValueTextFontWeight")]
        public string DataToolTipSummaryValueTextFontWeight { 
            get { 
                return this._dataToolTipSummaryValueTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipSummaryValueTextFontWeight = value;
                MarkDirty("DataToolTipSummaryValueTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelText.")]
		/// </summary>
        private string _dataToolTipSummaryLabelText;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelText.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelText")]
        public string DataToolTipSummaryLabelText { 
            get { 
                return this._dataToolTipSummaryLabelText; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelText = value;
                MarkDirty("DataToolTipSummaryLabelText");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelTextColor.")]
		/// </summary>
        private string _dataToolTipSummaryLabelTextColor;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelTextColor")]
        public string DataToolTipSummaryLabelTextColor { 
            get { 
                return this._dataToolTipSummaryLabelTextColor; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelTextColor = value;
                MarkDirty("DataToolTipSummaryLabelTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelTextFontFamily.")]
		/// </summary>
        private string _dataToolTipSummaryLabelTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelTextFontFamily")]
        public string DataToolTipSummaryLabelTextFontFamily { 
            get { 
                return this._dataToolTipSummaryLabelTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelTextFontFamily = value;
                MarkDirty("DataToolTipSummaryLabelTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelTextFontSize.")]
		/// </summary>
        private double _dataToolTipSummaryLabelTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelTextFontSize")]
        public double DataToolTipSummaryLabelTextFontSize { 
            get { 
                return this._dataToolTipSummaryLabelTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelTextFontSize = value;
                MarkDirty("DataToolTipSummaryLabelTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelTextFontStyle.")]
		/// </summary>
        private string _dataToolTipSummaryLabelTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelTextFontStyle")]
        public string DataToolTipSummaryLabelTextFontStyle { 
            get { 
                return this._dataToolTipSummaryLabelTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelTextFontStyle = value;
                MarkDirty("DataToolTipSummaryLabelTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryLabelTextFontWeight.")]
		/// </summary>
        private string _dataToolTipSummaryLabelTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipSummaryLabelTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryLabelTextFontWeight")]
        public string DataToolTipSummaryLabelTextFontWeight { 
            get { 
                return this._dataToolTipSummaryLabelTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipSummaryLabelTextFontWeight = value;
                MarkDirty("DataToolTipSummaryLabelTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsText.")]
		/// </summary>
        private string _dataToolTipSummaryUnitsText;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsText.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsText")]
        public string DataToolTipSummaryUnitsText { 
            get { 
                return this._dataToolTipSummaryUnitsText; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsText = value;
                MarkDirty("DataToolTipSummaryUnitsText");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsTextColor.")]
		/// </summary>
        private string _dataToolTipSummaryUnitsTextColor;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsTextColor")]
        public string DataToolTipSummaryUnitsTextColor { 
            get { 
                return this._dataToolTipSummaryUnitsTextColor; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsTextColor = value;
                MarkDirty("DataToolTipSummaryUnitsTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsTextFontFamily.")]
		/// </summary>
        private string _dataToolTipSummaryUnitsTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsTextFontFamily")]
        public string DataToolTipSummaryUnitsTextFontFamily { 
            get { 
                return this._dataToolTipSummaryUnitsTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsTextFontFamily = value;
                MarkDirty("DataToolTipSummaryUnitsTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsTextFontSize.")]
		/// </summary>
        private double _dataToolTipSummaryUnitsTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsTextFontSize")]
        public double DataToolTipSummaryUnitsTextFontSize { 
            get { 
                return this._dataToolTipSummaryUnitsTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsTextFontSize = value;
                MarkDirty("DataToolTipSummaryUnitsTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsTextFontStyle.")]
		/// </summary>
        private string _dataToolTipSummaryUnitsTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsTextFontStyle")]
        public string DataToolTipSummaryUnitsTextFontStyle { 
            get { 
                return this._dataToolTipSummaryUnitsTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsTextFontStyle = value;
                MarkDirty("DataToolTipSummaryUnitsTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipSummaryUnitsTextFontWeight.")]
		/// </summary>
        private string _dataToolTipSummaryUnitsTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipSummaryUnitsTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipSummaryUnitsTextFontWeight")]
        public string DataToolTipSummaryUnitsTextFontWeight { 
            get { 
                return this._dataToolTipSummaryUnitsTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipSummaryUnitsTextFontWeight = value;
                MarkDirty("DataToolTipSummaryUnitsTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipBadgeMarginBottom.")]
		/// </summary>
        private double _dataToolTipBadgeMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipBadgeMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipBadgeMarginBottom")]
        public double DataToolTipBadgeMarginBottom { 
            get { 
                return this._dataToolTipBadgeMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipBadgeMarginBottom = value;
                MarkDirty("DataToolTipBadgeMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipBadgeMarginLeft.")]
		/// </summary>
        private double _dataToolTipBadgeMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipBadgeMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipBadgeMarginLeft")]
        public double DataToolTipBadgeMarginLeft { 
            get { 
                return this._dataToolTipBadgeMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipBadgeMarginLeft = value;
                MarkDirty("DataToolTipBadgeMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipBadgeMarginRight.")]
		/// </summary>
        private double _dataToolTipBadgeMarginRight;

		/// <summary>
		/// The description of property - DataToolTipBadgeMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipBadgeMarginRight")]
        public double DataToolTipBadgeMarginRight { 
            get { 
                return this._dataToolTipBadgeMarginRight; 
            } 
            set 
            { 
                this._dataToolTipBadgeMarginRight = value;
                MarkDirty("DataToolTipBadgeMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipBadgeMarginTop.")]
		/// </summary>
        private double _dataToolTipBadgeMarginTop;

		/// <summary>
		/// The description of property - DataToolTipBadgeMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipBadgeMarginTop")]
        public double DataToolTipBadgeMarginTop { 
            get { 
                return this._dataToolTipBadgeMarginTop; 
            } 
            set 
            { 
                this._dataToolTipBadgeMarginTop = value;
                MarkDirty("DataToolTipBadgeMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipBadgeShape.")]
		/// </summary>
        private string _dataToolTipBadgeShape;

		/// <summary>
		/// The description of property - DataToolTipBadgeShape.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipBadgeShape")]
        public string DataToolTipBadgeShape { 
            get { 
                return this._dataToolTipBadgeShape; 
            } 
            set 
            { 
                this._dataToolTipBadgeShape = value;
                MarkDirty("DataToolTipBadgeShape");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsDisplayMode.")]
		/// </summary>
        private string _dataToolTipUnitsDisplayMode;

		/// <summary>
		/// The description of property - DataToolTipUnitsDisplayMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsDisplayMode")]
        public string DataToolTipUnitsDisplayMode { 
            get { 
                return this._dataToolTipUnitsDisplayMode; 
            } 
            set 
            { 
                this._dataToolTipUnitsDisplayMode = value;
                MarkDirty("DataToolTipUnitsDisplayMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsText.")]
		/// </summary>
        private string _dataToolTipUnitsText;

		/// <summary>
		/// The description of property - DataToolTipUnitsText.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsText")]
        public string DataToolTipUnitsText { 
            get { 
                return this._dataToolTipUnitsText; 
            } 
            set 
            { 
                this._dataToolTipUnitsText = value;
                MarkDirty("DataToolTipUnitsText");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextColor.")]
		/// </summary>
        private string _dataToolTipUnitsTextColor;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextColor")]
        public string DataToolTipUnitsTextColor { 
            get { 
                return this._dataToolTipUnitsTextColor; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextColor = value;
                MarkDirty("DataToolTipUnitsTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipUnitsTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextMarginBottom")]
        public double DataToolTipUnitsTextMarginBottom { 
            get { 
                return this._dataToolTipUnitsTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextMarginBottom = value;
                MarkDirty("DataToolTipUnitsTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipUnitsTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextMarginLeft")]
        public double DataToolTipUnitsTextMarginLeft { 
            get { 
                return this._dataToolTipUnitsTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextMarginLeft = value;
                MarkDirty("DataToolTipUnitsTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextMarginRight.")]
		/// </summary>
        private double _dataToolTipUnitsTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextMarginRight")]
        public double DataToolTipUnitsTextMarginRight { 
            get { 
                return this._dataToolTipUnitsTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextMarginRight = value;
                MarkDirty("DataToolTipUnitsTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextMarginTop.")]
		/// </summary>
        private double _dataToolTipUnitsTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextMarginTop")]
        public double DataToolTipUnitsTextMarginTop { 
            get { 
                return this._dataToolTipUnitsTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextMarginTop = value;
                MarkDirty("DataToolTipUnitsTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextFontFamily.")]
		/// </summary>
        private string _dataToolTipUnitsTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextFontFamily")]
        public string DataToolTipUnitsTextFontFamily { 
            get { 
                return this._dataToolTipUnitsTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextFontFamily = value;
                MarkDirty("DataToolTipUnitsTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextFontSize.")]
		/// </summary>
        private double _dataToolTipUnitsTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextFontSize")]
        public double DataToolTipUnitsTextFontSize { 
            get { 
                return this._dataToolTipUnitsTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextFontSize = value;
                MarkDirty("DataToolTipUnitsTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextFontStyle.")]
		/// </summary>
        private string _dataToolTipUnitsTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextFontStyle")]
        public string DataToolTipUnitsTextFontStyle { 
            get { 
                return this._dataToolTipUnitsTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextFontStyle = value;
                MarkDirty("DataToolTipUnitsTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipUnitsTextFontWeight.")]
		/// </summary>
        private string _dataToolTipUnitsTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipUnitsTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipUnitsTextFontWeight")]
        public string DataToolTipUnitsTextFontWeight { 
            get { 
                return this._dataToolTipUnitsTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipUnitsTextFontWeight = value;
                MarkDirty("DataToolTipUnitsTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipTitleTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipTitleTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextMarginBottom")]
        public double DataToolTipTitleTextMarginBottom { 
            get { 
                return this._dataToolTipTitleTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipTitleTextMarginBottom = value;
                MarkDirty("DataToolTipTitleTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipTitleTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipTitleTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextMarginLeft")]
        public double DataToolTipTitleTextMarginLeft { 
            get { 
                return this._dataToolTipTitleTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipTitleTextMarginLeft = value;
                MarkDirty("DataToolTipTitleTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextMarginRight.")]
		/// </summary>
        private double _dataToolTipTitleTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipTitleTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextMarginRight")]
        public double DataToolTipTitleTextMarginRight { 
            get { 
                return this._dataToolTipTitleTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipTitleTextMarginRight = value;
                MarkDirty("DataToolTipTitleTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextMarginTop.")]
		/// </summary>
        private double _dataToolTipTitleTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipTitleTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextMarginTop")]
        public double DataToolTipTitleTextMarginTop { 
            get { 
                return this._dataToolTipTitleTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipTitleTextMarginTop = value;
                MarkDirty("DataToolTipTitleTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextColor.")]
		/// </summary>
        private string _dataToolTipTitleTextColor;

		/// <summary>
		/// The description of property - DataToolTipTitleTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextColor")]
        public string DataToolTipTitleTextColor { 
            get { 
                return this._dataToolTipTitleTextColor; 
            } 
            set 
            { 
                this._dataToolTipTitleTextColor = value;
                MarkDirty("DataToolTipTitleTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextFontFamily.")]
		/// </summary>
        private string _dataToolTipTitleTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipTitleTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextFontFamily")]
        public string DataToolTipTitleTextFontFamily { 
            get { 
                return this._dataToolTipTitleTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipTitleTextFontFamily = value;
                MarkDirty("DataToolTipTitleTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextFontSize.")]
		/// </summary>
        private double _dataToolTipTitleTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipTitleTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextFontSize")]
        public double DataToolTipTitleTextFontSize { 
            get { 
                return this._dataToolTipTitleTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipTitleTextFontSize = value;
                MarkDirty("DataToolTipTitleTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextFontStyle.")]
		/// </summary>
        private string _dataToolTipTitleTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipTitleTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextFontStyle")]
        public string DataToolTipTitleTextFontStyle { 
            get { 
                return this._dataToolTipTitleTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipTitleTextFontStyle = value;
                MarkDirty("DataToolTipTitleTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipTitleTextFontWeight.")]
		/// </summary>
        private string _dataToolTipTitleTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipTitleTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipTitleTextFontWeight")]
        public string DataToolTipTitleTextFontWeight { 
            get { 
                return this._dataToolTipTitleTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipTitleTextFontWeight = value;
                MarkDirty("DataToolTipTitleTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelDisplayMode.")]
		/// </summary>
        private string _dataToolTipLabelDisplayMode;

		/// <summary>
		/// The description of property - DataToolTipLabelDisplayMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelDisplayMode")]
        public string DataToolTipLabelDisplayMode { 
            get { 
                return this._dataToolTipLabelDisplayMode; 
            } 
            set 
            { 
                this._dataToolTipLabelDisplayMode = value;
                MarkDirty("DataToolTipLabelDisplayMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextColor.")]
		/// </summary>
        private string _dataToolTipLabelTextColor;

		/// <summary>
		/// The description of property - DataToolTipLabelTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextColor")]
        public string DataToolTipLabelTextColor { 
            get { 
                return this._dataToolTipLabelTextColor; 
            } 
            set 
            { 
                this._dataToolTipLabelTextColor = value;
                MarkDirty("DataToolTipLabelTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextMarginBottom.")]
		/// </summary>
        private double _dataToolTipLabelTextMarginBottom;

		/// <summary>
		/// The description of property - DataToolTipLabelTextMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextMarginBottom")]
        public double DataToolTipLabelTextMarginBottom { 
            get { 
                return this._dataToolTipLabelTextMarginBottom; 
            } 
            set 
            { 
                this._dataToolTipLabelTextMarginBottom = value;
                MarkDirty("DataToolTipLabelTextMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextMarginLeft.")]
		/// </summary>
        private double _dataToolTipLabelTextMarginLeft;

		/// <summary>
		/// The description of property - DataToolTipLabelTextMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextMarginLeft")]
        public double DataToolTipLabelTextMarginLeft { 
            get { 
                return this._dataToolTipLabelTextMarginLeft; 
            } 
            set 
            { 
                this._dataToolTipLabelTextMarginLeft = value;
                MarkDirty("DataToolTipLabelTextMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextMarginRight.")]
		/// </summary>
        private double _dataToolTipLabelTextMarginRight;

		/// <summary>
		/// The description of property - DataToolTipLabelTextMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextMarginRight")]
        public double DataToolTipLabelTextMarginRight { 
            get { 
                return this._dataToolTipLabelTextMarginRight; 
            } 
            set 
            { 
                this._dataToolTipLabelTextMarginRight = value;
                MarkDirty("DataToolTipLabelTextMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextMarginTop.")]
		/// </summary>
        private double _dataToolTipLabelTextMarginTop;

		/// <summary>
		/// The description of property - DataToolTipLabelTextMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextMarginTop")]
        public double DataToolTipLabelTextMarginTop { 
            get { 
                return this._dataToolTipLabelTextMarginTop; 
            } 
            set 
            { 
                this._dataToolTipLabelTextMarginTop = value;
                MarkDirty("DataToolTipLabelTextMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextFontFamily.")]
		/// </summary>
        private string _dataToolTipLabelTextFontFamily;

		/// <summary>
		/// The description of property - DataToolTipLabelTextFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextFontFamily")]
        public string DataToolTipLabelTextFontFamily { 
            get { 
                return this._dataToolTipLabelTextFontFamily; 
            } 
            set 
            { 
                this._dataToolTipLabelTextFontFamily = value;
                MarkDirty("DataToolTipLabelTextFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextFontSize.")]
		/// </summary>
        private double _dataToolTipLabelTextFontSize;

		/// <summary>
		/// The description of property - DataToolTipLabelTextFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextFontSize")]
        public double DataToolTipLabelTextFontSize { 
            get { 
                return this._dataToolTipLabelTextFontSize; 
            } 
            set 
            { 
                this._dataToolTipLabelTextFontSize = value;
                MarkDirty("DataToolTipLabelTextFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextFontStyle.")]
		/// </summary>
        private string _dataToolTipLabelTextFontStyle;

		/// <summary>
		/// The description of property - DataToolTipLabelTextFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextFontStyle")]
        public string DataToolTipLabelTextFontStyle { 
            get { 
                return this._dataToolTipLabelTextFontStyle; 
            } 
            set 
            { 
                this._dataToolTipLabelTextFontStyle = value;
                MarkDirty("DataToolTipLabelTextFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataToolTipLabelTextFontWeight.")]
		/// </summary>
        private string _dataToolTipLabelTextFontWeight;

		/// <summary>
		/// The description of property - DataToolTipLabelTextFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("dataToolTipLabelTextFontWeight")]
        public string DataToolTipLabelTextFontWeight { 
            get { 
                return this._dataToolTipLabelTextFontWeight; 
            } 
            set 
            { 
                this._dataToolTipLabelTextFontWeight = value;
                MarkDirty("DataToolTipLabelTextFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - SortDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _sortDescriptions;

		/// <summary>
		/// The description of property - SortDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("sortDescriptions")]
        public ChartSortDescriptionDescription[] SortDescriptions { 
            get { 
                return this._sortDescriptions; 
            } 
            set 
            { 
                this._sortDescriptions = value;
                // Sorting, grouping, filtering and summaries each exist twice: as typed
                // description arrays and, further down, as plain strings such as InitialSorts.
                // Each form is marked dirty under its own name, and nothing here keeps the two in
                // step.
                MarkDirty("SortDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - GroupSortDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _groupSortDescriptions;

		/// <summary>
		/// The description of property - GroupSortDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("groupSortDescriptions")]
        public ChartSortDescriptionDescription[] GroupSortDescriptions { 
            get { 
                return this._groupSortDescriptions; 
            } 
            set 
            { 
                this._groupSortDescriptions = value;
                MarkDirty("GroupSortDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - GroupDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _groupDescriptions;

		/// <summary>
		/// The description of property - GroupDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("groupDescriptions")]
        public ChartSortDescriptionDescription[] GroupDescriptions { 
            get { 
                return this._groupDescriptions; 
            } 
            set 
            { 
                this._groupDescriptions = value;
                MarkDirty("GroupDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - FilterExpressions.")]
		/// </summary>
        private FilterExpressionDescription[] _filterExpressions;

		/// <summary>
		/// The description of property - FilterExpressions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("filterExpressions")]
        public FilterExpressionDescription[] FilterExpressions { 
            get { 
                return this._filterExpressions; 
            } 
            set 
            { 
                this._filterExpressions = value;
                MarkDirty("FilterExpressions");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightFilterExpressions.")]
		/// </summary>
        private FilterExpressionDescription[] _highlightFilterExpressions;

		/// <summary>
		/// The description of property - HighlightFilterExpressions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightFilterExpressions")]
        public FilterExpressionDescription[] HighlightFilterExpressions { 
            get { 
                return this._highlightFilterExpressions; 
            } 
            set 
            { 
                this._highlightFilterExpressions = value;
                MarkDirty("HighlightFilterExpressions");
            }
        }
		/// <summary>
		///  [Description("The description of property - SummaryDescriptions.")]
		/// </summary>
        private ChartSummaryDescriptionDescription[] _summaryDescriptions;

		/// <summary>
		/// The description of property - SummaryDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("summaryDescriptions")]
        public ChartSummaryDescriptionDescription[] SummaryDescriptions { 
            get { 
                return this._summaryDescriptions; 
            } 
            set 
            { 
                this._summaryDescriptions = value;
                MarkDirty("SummaryDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectionMode.")]
		/// </summary>
        private string _selectionMode;

		/// <summary>
		/// The description of property - SelectionMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectionMode")]
        public string SelectionMode { 
            get { 
                return this._selectionMode; 
            } 
            set 
            { 
                this._selectionMode = value;
                MarkDirty("SelectionMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusMode.")]
		/// </summary>
        private string _focusMode;

		/// <summary>
		/// The description of property - FocusMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("focusMode")]
        public string FocusMode { 
            get { 
                return this._focusMode; 
            } 
            set 
            { 
                this._focusMode = value;
                MarkDirty("FocusMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectionBrush.")]
		/// </summary>
        private string _selectionBrush;

		/// <summary>
		/// The description of property - SelectionBrush.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectionBrush")]
        public string SelectionBrush { 
            get { 
                return this._selectionBrush; 
            } 
            set 
            { 
                this._selectionBrush = value;
                MarkDirty("SelectionBrush");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusBrush.")]
		/// </summary>
        private string _focusBrush;

		/// <summary>
		/// The description of property - FocusBrush.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("focusBrush")]
        public string FocusBrush { 
            get { 
                return this._focusBrush; 
            } 
            set 
            { 
                this._focusBrush = value;
                MarkDirty("FocusBrush");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectionBehavior.")]
		/// </summary>
        private string _selectionBehavior;

		/// <summary>
		/// The description of property - SelectionBehavior.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectionBehavior")]
        public string SelectionBehavior { 
            get { 
                return this._selectionBehavior; 
            } 
            set 
            { 
                this._selectionBehavior = value;
                MarkDirty("SelectionBehavior");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectedSeriesItems.")]
		/// </summary>
        private ChartSelectionDescription[] _selectedSeriesItems;

		/// <summary>
		/// The description of property - SelectedSeriesItems.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectedSeriesItems")]
        public ChartSelectionDescription[] SelectedSeriesItems { 
            get { 
                return this._selectedSeriesItems; 
            } 
            set 
            { 
                this._selectedSeriesItems = value;
                // Selected and focused items are held as arrays of selection descriptions; replace
                // the whole array to have the change recorded.
                MarkDirty("SelectedSeriesItems");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusedSeriesItems.")]
		/// </summary>
        private ChartSelectionDescription[] _focusedSeriesItems;

		/// <summary>
		/// The description of property - FocusedSeriesItems.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("focusedSeriesItems")]
        public ChartSelectionDescription[] FocusedSeriesItems { 
            get { 
                return this._focusedSeriesItems; 
            } 
            set 
            { 
                this._focusedSeriesItems = value;
                MarkDirty("FocusedSeriesItems");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialSortDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _initialSortDescriptions;

		/// <summary>
		/// The description of property - InitialSortDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialSortDescriptions")]
        public ChartSortDescriptionDescription[] InitialSortDescriptions { 
            get { 
                return this._initialSortDescriptions; 
            } 
            set 
            { 
                this._initialSortDescriptions = value;
                MarkDirty("InitialSortDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialGroupSortDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _initialGroupSortDescriptions;

		/// <summary>
		/// The description of property - InitialGroupSortDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialGroupSortDescriptions")]
        public ChartSortDescriptionDescription[] InitialGroupSortDescriptions { 
            get { 
                return this._initialGroupSortDescriptions; 
            } 
            set 
            { 
                this._initialGroupSortDescriptions = value;
                MarkDirty("InitialGroupSortDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialGroupDescriptions.")]
		/// </summary>
        private ChartSortDescriptionDescription[] _initialGroupDescriptions;

		/// <summary>
		/// The description of property - InitialGroupDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialGroupDescriptions")]
        public ChartSortDescriptionDescription[] InitialGroupDescriptions { 
            get { 
                return this._initialGroupDescriptions; 
            } 
            set 
            { 
                this._initialGroupDescriptions = value;
                MarkDirty("InitialGroupDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialFilterExpressions.")]
		/// </summary>
        private FilterExpressionDescription[] _initialFilterExpressions;

		/// <summary>
		/// The description of property - InitialFilterExpressions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialFilterExpressions")]
        public FilterExpressionDescription[] InitialFilterExpressions { 
            get { 
                return this._initialFilterExpressions; 
            } 
            set 
            { 
                this._initialFilterExpressions = value;
                MarkDirty("InitialFilterExpressions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialHighlightFilterExpressions.")]
		/// </summary>
        private FilterExpressionDescription[] _initialHighlightFilterExpressions;

		/// <summary>
		/// The description of property - InitialHighlightFilterExpressions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialHighlightFilterExpressions")]
        public FilterExpressionDescription[] InitialHighlightFilterExpressions { 
            get { 
                return this._initialHighlightFilterExpressions; 
            } 
            set 
            { 
                this._initialHighlightFilterExpressions = value;
                MarkDirty("InitialHighlightFilterExpressions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialSummaryDescriptions.")]
		/// </summary>
        private ChartSummaryDescriptionDescription[] _initialSummaryDescriptions;

		/// <summary>
		/// The description of property - InitialSummaryDescriptions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialSummaryDescriptions")]
        public ChartSummaryDescriptionDescription[] InitialSummaryDescriptions { 
            get { 
                return this._initialSummaryDescriptions; 
            } 
            set 
            { 
                this._initialSummaryDescriptions = value;
                MarkDirty("InitialSummaryDescriptions");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialSorts.")]
		/// </summary>
        private string _initialSorts;

		/// <summary>
		/// The description of property - InitialSorts.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialSorts")]
        public string InitialSorts { 
            get { 
                return this._initialSorts; 
            } 
            set 
            { 
                this._initialSorts = value;
                MarkDirty("InitialSorts");
            }
        }
		/// <summary>
		///  [Description("The description of property - GroupSorts.")]
		/// </summary>
        private string _groupSorts;

		/// <summary>
		/// The description of property - GroupSorts.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("groupSorts")]
        public string GroupSorts { 
            get { 
                return this._groupSorts; 
            } 
            set 
            { 
                this._groupSorts = value;
                MarkDirty("GroupSorts");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialGroups.")]
		/// </summary>
        private string _initialGroups;

		/// <summary>
		/// The description of property - InitialGroups.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialGroups")]
        public string InitialGroups { 
            get { 
                return this._initialGroups; 
            } 
            set 
            { 
                this._initialGroups = value;
                MarkDirty("InitialGroups");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialFilter.")]
		/// </summary>
        private string _initialFilter;

		/// <summary>
		/// The description of property - InitialFilter.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialFilter")]
        public string InitialFilter { 
            get { 
                return this._initialFilter; 
            } 
            set 
            { 
                this._initialFilter = value;
                MarkDirty("InitialFilter");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialHighlightFilter.")]
		/// </summary>
        private string _initialHighlightFilter;

		/// <summary>
		/// The description of property - InitialHighlightFilter.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialHighlightFilter")]
        public string InitialHighlightFilter { 
            get { 
                return this._initialHighlightFilter; 
            } 
            set 
            { 
                this._initialHighlightFilter = value;
                MarkDirty("InitialHighlightFilter");
            }
        }
		/// <summary>
		///  [Description("The description of property - InitialSummaries.")]
		/// </summary>
        private string _initialSummaries;

		/// <summary>
		/// The description of property - InitialSummaries.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("initialSummaries")]
        public string InitialSummaries { 
            get { 
                return this._initialSummaries; 
            } 
            set 
            { 
                this._initialSummaries = value;
                MarkDirty("InitialSummaries");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataSourceRef.")]
		/// </summary>
        private string _dataSourceRef;

		/// <summary>
		/// The description of property - DataSourceRef.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataSourceRef")]
        public string DataSourceRef { 
            get { 
                return this._dataSourceRef; 
            } 
            set 
            { 
                this._dataSourceRef = value;
                // The data source can be given as a reference string here or as a description
                // object below; each is stored and marked dirty separately, and setting one does
                // not clear the other.
                MarkDirty("DataSourceRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - DataSource.")]
		/// </summary>
        private BaseDataSourceDescription _dataSource;

		/// <summary>
		/// The description of property - DataSource.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("dataSource")]
        public BaseDataSourceDescription DataSource { 
            get { 
                return this._dataSource; 
            } 
            set 
            { 
                this._dataSource = value;
                // The description object is held by reference, so edits made inside it after
                // assignment are not recorded against this setting.
                MarkDirty("DataSource");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightedDataSourceRef.")]
		/// </summary>
        private string _highlightedDataSourceRef;

		/// <summary>
		/// The description of property - HighlightedDataSourceRef.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedDataSourceRef")]
        public string HighlightedDataSourceRef { 
            get { 
                return this._highlightedDataSourceRef; 
            } 
            set 
            { 
                this._highlightedDataSourceRef = value;
                MarkDirty("HighlightedDataSourceRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightedDataSource.")]
		/// </summary>
        private BaseDataSourceDescription _highlightedDataSource;

		/// <summary>
		/// The description of property - HighlightedDataSource.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedDataSource")]
        public BaseDataSourceDescription HighlightedDataSource { 
            get { 
                return this._highlightedDataSource; 
            } 
            set 
            { 
                this._highlightedDataSource = value;
                MarkDirty("HighlightedDataSource");
            }
        }
		/// <summary>
		///  [Description("The description of property - IncludedProperties.")]
		/// </summary>
        private string[] _includedProperties;

		/// <summary>
		/// The description of property - IncludedProperties.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("includedProperties")]
        public string[] IncludedProperties { 
            get { 
                return this._includedProperties; 
            } 
            set 
            { 
                this._includedProperties = value;
                // The included and excluded lists are set independently; nothing here checks
                // whether a name appears in both.
                MarkDirty("IncludedProperties");
            }
        }
		/// <summary>
		///  [Description("The description of property - ExcludedProperties.")]
		/// </summary>
        private string[] _excludedProperties;

		/// <summary>
		/// The description of property - ExcludedProperties.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("excludedProperties")]
        public string[] ExcludedProperties { 
            get { 
                return this._excludedProperties; 
            } 
            set 
            { 
                this._excludedProperties = value;
                MarkDirty("ExcludedProperties");
            }
        }
		/// <summary>
		///  [Description("The description of property - Brushes.")]
		/// </summary>
        private string[] _brushes;

		/// <summary>
		/// The description of property - Brushes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("brushes")]
        public string[] Brushes { 
            get { 
                return this._brushes; 
            } 
            set 
            { 
                this._brushes = value;
                MarkDirty("Brushes");
            }
        }
		/// <summary>
		///  [Description("The description of property - Outlines.")]
		/// </summary>
        private string[] _outlines;

		/// <summary>
		/// The description of property - Outlines.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("outlines")]
        public string[] Outlines { 
            get { 
                return this._outlines; 
            } 
            set 
            { 
                this._outlines = value;
                MarkDirty("Outlines");
            }
        }
		/// <summary>
		///  [Description("The description of property - ActualBrushes.")]
		/// </summary>
        private string[] _actualBrushes;

		/// <summary>
		/// The description of property - ActualBrushes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("actualBrushes")]
        public string[] ActualBrushes { 
            get { 
                return this._actualBrushes; 
            } 
            set 
            { 
                this._actualBrushes = value;
                // The Actual* arrays have public setters and are marked dirty like the user-set
                // Brushes and Outlines, so both pairs can be recorded.
                MarkDirty("ActualBrushes");
            }
        }
		/// <summary>
		///  [Description("The description of property - ActualOutlines.")]
		/// </summary>
        private string[] _actualOutlines;

		/// <summary>
		/// The description of property - ActualOutlines.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("actualOutlines")]
        public string[] ActualOutlines { 
            get { 
                return this._actualOutlines; 
            } 
            set 
            { 
                this._actualOutlines = value;
                MarkDirty("ActualOutlines");
            }
        }
		/// <summary>
		///  [Description("The description of property - LegendRef.")]
		/// </summary>
        private string _legendRef;

		/// <summary>
		/// The description of property - LegendRef.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("legendRef")]
        public string LegendRef { 
            get { 
                return this._legendRef; 
            } 
            set 
            { 
                this._legendRef = value;
                MarkDirty("LegendRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - IsHorizontalZoomEnabled.")]
		/// </summary>
        private bool _isHorizontalZoomEnabled;

		/// <summary>
		/// The description of property - IsHorizontalZoomEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isHorizontalZoomEnabled")]
        public bool IsHorizontalZoomEnabled { 
            get { 
                return this._isHorizontalZoomEnabled; 
            } 
            set 
            { 
                this._isHorizontalZoomEnabled = value;
                MarkDirty("IsHorizontalZoomEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - IsVerticalZoomEnabled.")]
		/// </summary>
        private bool _isVerticalZoomEnabled;

		/// <summary>
		/// The description of property - IsVerticalZoomEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isVerticalZoomEnabled")]
        public bool IsVerticalZoomEnabled { 
            get { 
                return this._isVerticalZoomEnabled; 
            } 
            set 
            { 
                this._isVerticalZoomEnabled = value;
                MarkDirty("IsVerticalZoomEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - ShouldDisplayMockData.")]
		/// </summary>
        private bool _shouldDisplayMockData;

		/// <summary>
		/// The description of property - ShouldDisplayMockData.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldDisplayMockData")]
        public bool ShouldDisplayMockData { 
            get { 
                return this._shouldDisplayMockData; 
            } 
            set 
            { 
                this._shouldDisplayMockData = value;
                MarkDirty("ShouldDisplayMockData");
            }
        }
		/// <summary>
		///  [Description("The description of property - ShouldUseSkeletonStyleForMockData.")]
		/// </summary>
        private bool _shouldUseSkeletonStyleForMockData;

		/// <summary>
		/// The description of property - ShouldUseSkeletonStyleForMockData.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldUseSkeletonStyleForMockData")]
        public bool ShouldUseSkeletonStyleForMockData { 
            get { 
                return this._shouldUseSkeletonStyleForMockData; 
            } 
            set 
            { 
                this._shouldUseSkeletonStyleForMockData = value;
                MarkDirty("ShouldUseSkeletonStyleForMockData");
            }
        }
		/// <summary>
		///  [Description("The description of property - ShouldSimulateHoverMoveCrosshairPoint.")]
		/// </summary>
        private bool _shouldSimulateHoverMoveCrosshairPoint;

		/// <summary>
		/// The description of property - ShouldSimulateHoverMoveCrosshairPoint.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldSimulateHoverMoveCrosshairPoint")]
        public bool ShouldSimulateHoverMoveCrosshairPoint { 
            get { 
                return this._shouldSimulateHoverMoveCrosshairPoint; 
            } 
            set 
            { 
                this._shouldSimulateHoverMoveCrosshairPoint = value;
                MarkDirty("ShouldSimulateHoverMoveCrosshairPoint");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightedValuesDisplayMode.")]
		/// </summary>
        private string _highlightedValuesDisplayMode;

		/// <summary>
		/// The description of property - HighlightedValuesDisplayMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedValuesDisplayMode")]
        public string HighlightedValuesDisplayMode { 
            get { 
                return this._highlightedValuesDisplayMode; 
            } 
            set 
            { 
                this._highlightedValuesDisplayMode = value;
                MarkDirty("HighlightedValuesDisplayMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - IsSeriesHighlightingEnabled.")]
		/// </summary>
        private bool _isSeriesHighlightingEnabled;

		/// <summary>
		/// The description of property - IsSeriesHighlightingEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isSeriesHighlightingEnabled")]
        public bool IsSeriesHighlightingEnabled { 
            get { 
                return this._isSeriesHighlightingEnabled; 
            } 
            set 
            { 
                this._isSeriesHighlightingEnabled = value;
                MarkDirty("IsSeriesHighlightingEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightedLegendItemVisibility.")]
		/// </summary>
        private string _highlightedLegendItemVisibility;

		/// <summary>
		/// The description of property - HighlightedLegendItemVisibility.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedLegendItemVisibility")]
        public string HighlightedLegendItemVisibility { 
            get { 
                return this._highlightedLegendItemVisibility; 
            } 
            set 
            { 
                this._highlightedLegendItemVisibility = value;
                MarkDirty("HighlightedLegendItemVisibility");
            }
        }
		/// <summary>
		///  [Description("The description of property - LegendItemVisibility.")]
		/// </summary>
        private string _legendItemVisibility;

		/// <summary>
		/// The description of property - LegendItemVisibility.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("legendItemVisibility")]
        public string LegendItemVisibility { 
            get { 
                return this._legendItemVisibility; 
            } 
            set 
            { 
                this._legendItemVisibility = value;
                MarkDirty("LegendItemVisibility");
            }
        }
		/// <summary>
		///  [Description("The description of property - WindowRect.")]
		/// </summary>
        private RectDescription _windowRect;

		/// <summary>
		/// The description of property - WindowRect.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("windowRect")]
        public RectDescription WindowRect { 
            get { 
                return this._windowRect; 
            } 
            set 
            { 
                this._windowRect = value;
                // The rectangle description is stored by reference; changing its members after
                // assignment is not recorded, so assign a new one.
                MarkDirty("WindowRect");
            }
        }
		/// <summary>
		///  [Description("The description of property - ChartTitle.")]
		/// </summary>
        private string _chartTitle;

		/// <summary>
		/// The description of property - ChartTitle.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("chartTitle")]
        public string ChartTitle { 
            get { 
                return this._chartTitle; 
            } 
            set 
            { 
                this._chartTitle = value;
                MarkDirty("ChartTitle");
            }
        }
		/// <summary>
		///  [Description("The description of property - Subtitle.")]
		/// </summary>
        private string _subtitle;

		/// <summary>
		/// The description of property - Subtitle.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitle")]
        public string Subtitle { 
            get { 
                return this._subtitle; 
            } 
            set 
            { 
                this._subtitle = value;
                MarkDirty("Subtitle");
            }
        }
		/// <summary>
		///  [Description("The description of property - TitleAlignment.")]
		/// </summary>
        private string _titleAlignment;

		/// <summary>
		/// The description of property - TitleAlignment.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("titleAlignment")]
        public string TitleAlignment { 
            get { 
                return this._titleAlignment; 
            } 
            set 
            { 
                this._titleAlignment = value;
                MarkDirty("TitleAlignment");
            }
        }
		/// <summary>
		///  [Description("The description of property - SubtitleAlignment.")]
		/// </summary>
        private string _subtitleAlignment;

		/// <summary>
		/// The description of property - SubtitleAlignment.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("subtitleAlignment")]
        public string SubtitleAlignment { 
            get { 
                return this._subtitleAlignment; 
            } 
            set 
            { 
                this._subtitleAlignment = value;
                MarkDirty("SubtitleAlignment");
            }
        }
		/// <summary>
		///  [Description("The description of property - UnknownValuePlotting.")]
		/// </summary>
        private string _unknownValuePlotting;

		/// <summary>
		/// The description of property - UnknownValuePlotting.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("unknownValuePlotting")]
        public string UnknownValuePlotting { 
            get { 
                return this._unknownValuePlotting; 
            } 
            set 
            { 
                this._unknownValuePlotting = value;
                MarkDirty("UnknownValuePlotting");
            }
        }
		/// <summary>
		///  [Description("The description of property - Resolution.")]
		/// </summary>
        private double _resolution;

		/// <summary>
		/// The description of property - Resolution.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("resolution")]
        public double Resolution { 
            get { 
                return this._resolution; 
            } 
            set 
            { 
                this._resolution = value;
                MarkDirty("Resolution");
            }
        }
		/// <summary>
		///  [Description("The description of property - Thickness.")]
		/// </summary>
        private double _thickness;

		/// <summary>
		/// The description of property - Thickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("thickness")]
        public double Thickness { 
            get { 
                return this._thickness; 
            } 
            set 
            { 
                this._thickness = value;
                MarkDirty("Thickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - OutlineMode.")]
		/// </summary>
        private string _outlineMode;

		/// <summary>
		/// The description of property - OutlineMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("outlineMode")]
        public string OutlineMode { 
            get { 
                return this._outlineMode; 
            } 
            set 
            { 
                this._outlineMode = value;
                MarkDirty("OutlineMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerOutlineMode.")]
		/// </summary>
        private string _markerOutlineMode;

		/// <summary>
		/// The description of property - MarkerOutlineMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerOutlineMode")]
        public string MarkerOutlineMode { 
            get { 
                return this._markerOutlineMode; 
            } 
            set 
            { 
                this._markerOutlineMode = value;
                MarkDirty("MarkerOutlineMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerFillMode.")]
		/// </summary>
        private string _markerFillMode;

		/// <summary>
		/// The description of property - MarkerFillMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerFillMode")]
        public string MarkerFillMode { 
            get { 
                return this._markerFillMode; 
            } 
            set 
            { 
                this._markerFillMode = value;
                MarkDirty("MarkerFillMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerFillOpacity.")]
		/// </summary>
        private double _markerFillOpacity;

		/// <summary>
		/// The description of property - MarkerFillOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerFillOpacity")]
        public double MarkerFillOpacity { 
            get { 
                return this._markerFillOpacity; 
            } 
            set 
            { 
                this._markerFillOpacity = value;
                // Opacities are stored as any double; no range such as 0 to 1 is enforced here.
                MarkDirty("MarkerFillOpacity");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerThickness.")]
		/// </summary>
        private double _markerThickness;

		/// <summary>
		/// The description of property - MarkerThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerThickness")]
        public double MarkerThickness { 
            get { 
                return this._markerThickness; 
            } 
            set 
            { 
                this._markerThickness = value;
                MarkDirty("MarkerThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerTypes.")]
		/// </summary>
        private string[] _markerTypes;

		/// <summary>
		/// The description of property - MarkerTypes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerTypes")]
        public string[] MarkerTypes { 
            get { 
                return this._markerTypes; 
            } 
            set 
            { 
                this._markerTypes = value;
                MarkDirty("MarkerTypes");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerAutomaticBehavior.")]
		/// </summary>
        private string _markerAutomaticBehavior;

		/// <summary>
		/// The description of property - MarkerAutomaticBehavior.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerAutomaticBehavior")]
        public string MarkerAutomaticBehavior { 
            get { 
                return this._markerAutomaticBehavior; 
            } 
            set 
            { 
                this._markerAutomaticBehavior = value;
                MarkDirty("MarkerAutomaticBehavior");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerBrushes.")]
		/// </summary>
        private string[] _markerBrushes;

		/// <summary>
		/// The description of property - MarkerBrushes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerBrushes")]
        public string[] MarkerBrushes { 
            get { 
                return this._markerBrushes; 
            } 
            set 
            { 
                this._markerBrushes = value;
                MarkDirty("MarkerBrushes");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerOutlines.")]
		/// </summary>
        private string[] _markerOutlines;

		/// <summary>
		/// The description of property - MarkerOutlines.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerOutlines")]
        public string[] MarkerOutlines { 
            get { 
                return this._markerOutlines; 
            } 
            set 
            { 
                this._markerOutlines = value;
                MarkDirty("MarkerOutlines");
            }
        }
		/// <summary>
		///  [Description("The description of property - MarkerMaxCount.")]
		/// </summary>
        private int _markerMaxCount;

		/// <summary>
		/// The description of property - MarkerMaxCount.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("markerMaxCount")]
        public int MarkerMaxCount { 
            get { 
                return this._markerMaxCount; 
            } 
            set 
            { 
                this._markerMaxCount = value;
                // Zero and negative counts are accepted as given.
                MarkDirty("MarkerMaxCount");
            }
        }
		/// <summary>
		///  [Description("The description of property - AreaFillOpacity.")]
		/// </summary>
        private double _areaFillOpacity;

		/// <summary>
		/// The description of property - AreaFillOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("areaFillOpacity")]
        public double AreaFillOpacity { 
            get { 
                return this._areaFillOpacity; 
            } 
            set 
            { 
                this._areaFillOpacity = value;
                MarkDirty("AreaFillOpacity");
            }
        }
		/// <summary>
		///  [Description("The description of property - AnimateSeriesWhenAxisRangeChanges.")]
		/// </summary>
        private bool _animateSeriesWhenAxisRangeChanges;

		/// <summary>
		/// The description of property - AnimateSeriesWhenAxisRangeChanges.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("animateSeriesWhenAxisRangeChanges")]
        public bool AnimateSeriesWhenAxisRangeChanges { 
            get { 
                return this._animateSeriesWhenAxisRangeChanges; 
            } 
            set 
            { 
                this._animateSeriesWhenAxisRangeChanges = value;
                MarkDirty("AnimateSeriesWhenAxisRangeChanges");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLineBrushes.")]
		/// </summary>
        private string[] _trendLineBrushes;

		/// <summary>
		/// The description of property - TrendLineBrushes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineBrushes")]
        public string[] TrendLineBrushes { 
            get { 
                return this._trendLineBrushes; 
            } 
            set 
            { 
                this._trendLineBrushes = value;
                MarkDirty("TrendLineBrushes");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLineType.")]
		/// </summary>
        private string _trendLineType;

		/// <summary>
		/// The description of property - TrendLineType.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineType")]
        public string TrendLineType { 
            get { 
                return this._trendLineType; 
            } 
            set 
            { 
                this._trendLineType = value;
                MarkDirty("TrendLineType");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLineThickness.")]
		/// </summary>
        private double _trendLineThickness;

		/// <summary>
		/// The description of property - TrendLineThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineThickness")]
        public double TrendLineThickness { 
            get { 
                return this._trendLineThickness; 
            } 
            set 
            { 
                this._trendLineThickness = value;
                MarkDirty("TrendLineThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLineTypes.")]
		/// </summary>
        private string[] _trendLineTypes;

		/// <summary>
		/// The description of property - TrendLineTypes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineTypes")]
        public string[] TrendLineTypes { 
            get { 
                return this._trendLineTypes; 
            } 
            set 
            { 
                this._trendLineTypes = value;
                MarkDirty("TrendLineTypes");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLineLayerUseLegend.")]
		/// </summary>
        private bool _trendLineLayerUseLegend;

		/// <summary>
		/// The description of property - TrendLineLayerUseLegend.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineLayerUseLegend")]
        public bool TrendLineLayerUseLegend { 
            get { 
                return this._trendLineLayerUseLegend; 
            } 
            set 
            { 
                this._trendLineLayerUseLegend = value;
                MarkDirty("TrendLineLayerUseLegend");
            }
        }
		/// <summary>
		///  [Description("The description of property - AlignsGridLinesToPixels.")]
		/// </summary>
        private bool _alignsGridLinesToPixels;

		/// <summary>
		/// The description of property - AlignsGridLinesToPixels.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("alignsGridLinesToPixels")]
        public bool AlignsGridLinesToPixels { 
            get { 
                return this._alignsGridLinesToPixels; 
            } 
            set 
            { 
                this._alignsGridLinesToPixels = value;
                MarkDirty("AlignsGridLinesToPixels");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaMarginLeft.")]
		/// </summary>
        private double _plotAreaMarginLeft;

		/// <summary>
		/// The description of property - PlotAreaMarginLeft.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("plotAreaMarginLeft")]
        public double PlotAreaMarginLeft { 
            get { 
                return this._plotAreaMarginLeft; 
            } 
            set 
            { 
                this._plotAreaMarginLeft = value;
                MarkDirty("PlotAreaMarginLeft");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaMarginTop.")]
		/// </summary>
        private double _plotAreaMarginTop;

		/// <summary>
		/// The description of property - PlotAreaMarginTop.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("plotAreaMarginTop")]
        public double PlotAreaMarginTop { 
            get { 
                return this._plotAreaMarginTop; 
            } 
            set 
            { 
                this._plotAreaMarginTop = value;
                MarkDirty("PlotAreaMarginTop");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaMarginRight.")]
		/// </summary>
        private double _plotAreaMarginRight;

		/// <summary>
		/// The description of property - PlotAreaMarginRight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("plotAreaMarginRight")]
        public double PlotAreaMarginRight { 
            get { 
                return this._plotAreaMarginRight; 
            } 
            set 
            { 
                this._plotAreaMarginRight = value;
                MarkDirty("PlotAreaMarginRight");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaMarginBottom.")]
		/// </summary>
        private double _plotAreaMarginBottom;

		/// <summary>
		/// The description of property - PlotAreaMarginBottom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("plotAreaMarginBottom")]
        public double PlotAreaMarginBottom { 
            get { 
                return this._plotAreaMarginBottom; 
            } 
            set 
            { 
                this._plotAreaMarginBottom = value;
                MarkDirty("PlotAreaMarginBottom");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightingDismissDelayMilliseconds.")]
		/// </summary>
        private int _highlightingDismissDelayMilliseconds;

		/// <summary>
		/// The description of property - HighlightingDismissDelayMilliseconds.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightingDismissDelayMilliseconds")]
        public int HighlightingDismissDelayMilliseconds { 
            get { 
                return this._highlightingDismissDelayMilliseconds; 
            } 
            set 
            { 
                this._highlightingDismissDelayMilliseconds = value;
                MarkDirty("HighlightingDismissDelayMilliseconds");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusDismissDelayMilliseconds.")]
		/// </summary>
        private int _focusDismissDelayMilliseconds;

		/// <summary>
		/// The description of property - FocusDismissDelayMilliseconds.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("focusDismissDelayMilliseconds")]
        public int FocusDismissDelayMilliseconds { 
            get { 
                return this._focusDismissDelayMilliseconds; 
            } 
            set 
            { 
                this._focusDismissDelayMilliseconds = value;
                MarkDirty("FocusDismissDelayMilliseconds");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectionDismissDelayMilliseconds.")]
		/// </summary>
        private int _selectionDismissDelayMilliseconds;

		/// <summary>
		/// The description of property - SelectionDismissDelayMilliseconds.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("selectionDismissDelayMilliseconds")]
        public int SelectionDismissDelayMilliseconds { 
            get { 
                return this._selectionDismissDelayMilliseconds; 
            } 
            set 
            { 
                this._selectionDismissDelayMilliseconds = value;
                MarkDirty("SelectionDismissDelayMilliseconds");
            }
        }
		/// <summary>
		///  [Description("The description of property - ComputedPlotAreaMarginMode.")]
		/// </summary>
        private string _computedPlotAreaMarginMode;

		/// <summary>
		/// The description of property - ComputedPlotAreaMarginMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("computedPlotAreaMarginMode")]
        public string ComputedPlotAreaMarginMode { 
            get { 
                return this._computedPlotAreaMarginMode; 
            } 
            set 
            { 
                this._computedPlotAreaMarginMode = value;
                MarkDirty("ComputedPlotAreaMarginMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPlotAreaMarginHorizontalMode.")]
		/// </summary>
        private string _seriesPlotAreaMarginHorizontalMode;

		/// <summary>
		/// The description of property - SeriesPlotAreaMarginHorizontalMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("seriesPlotAreaMarginHorizontalMode")]
        public string SeriesPlotAreaMarginHorizontalMode { 
            get { 
                return this._seriesPlotAreaMarginHorizontalMode; 
            } 
            set 
            { 
                this._seriesPlotAreaMarginHorizontalMode = value;
                MarkDirty("SeriesPlotAreaMarginHorizontalMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPlotAreaMarginVerticalMode.")]
		/// </summary>
        private string _seriesPlotAreaMarginVerticalMode;

		/// <summary>
		/// The description of property - SeriesPlotAreaMarginVerticalMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("seriesPlotAreaMarginVerticalMode")]
        public string SeriesPlotAreaMarginVerticalMode { 
            get { 
                return this._seriesPlotAreaMarginVerticalMode; 
            } 
            set 
            { 
                this._seriesPlotAreaMarginVerticalMode = value;
                MarkDirty("SeriesPlotAreaMarginVerticalMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightingMode.")]
		/// </summary>
        private string _highlightingMode;

		/// <summary>
		/// The description of property - HighlightingMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightingMode")]
        public string HighlightingMode { 
            get { 
                return this._highlightingMode; 
            } 
            set 
            { 
                this._highlightingMode = value;
                MarkDirty("HighlightingMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightingBehavior.")]
		/// </summary>
        private string _highlightingBehavior;

		/// <summary>
		/// The description of property - HighlightingBehavior.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightingBehavior")]
        public string HighlightingBehavior { 
            get { 
                return this._highlightingBehavior; 
            } 
            set 
            { 
                this._highlightingBehavior = value;
                MarkDirty("HighlightingBehavior");
            }
        }
		/// <summary>
		///  [Description("The description of property - HighlightingFadeOpacity.")]
		/// </summary>
        private double _highlightingFadeOpacity;

		/// <summary>
		/// The description of property - HighlightingFadeOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("highlightingFadeOpacity")]
        public double HighlightingFadeOpacity { 
            get { 
                return this._highlightingFadeOpacity; 
            } 
            set 
            { 
                this._highlightingFadeOpacity = value;
                MarkDirty("HighlightingFadeOpacity");
            }
        }
		/// <summary>
		///  [Description("The description of property - LegendHighlightingMode.")]
		/// </summary>
        private string _legendHighlightingMode;

		/// <summary>
		/// The description of property - LegendHighlightingMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("legendHighlightingMode")]
        public string LegendHighlightingMode { 
            get { 
                return this._legendHighlightingMode; 
            } 
            set 
            { 
                this._legendHighlightingMode = value;
                MarkDirty("LegendHighlightingMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - LegendItemBadgeShape.")]
		/// </summary>
        private string _legendItemBadgeShape;

		/// <summary>
		/// The description of property - LegendItemBadgeShape.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("legendItemBadgeShape")]
        public string LegendItemBadgeShape { 
            get { 
                return this._legendItemBadgeShape; 
            } 
            set 
            { 
                this._legendItemBadgeShape = value;
                MarkDirty("LegendItemBadgeShape");
            }
        }
		/// <summary>
		///  [Description("The description of property - LegendItemBadgeMode.")]
		/// </summary>
        private string _legendItemBadgeMode;

		/// <summary>
		/// The description of property - LegendItemBadgeMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("legendItemBadgeMode")]
        public string LegendItemBadgeMode { 
            get { 
                return this._legendItemBadgeMode; 
            } 
            set 
            { 
                this._legendItemBadgeMode = value;
                MarkDirty("LegendItemBadgeMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - TrendLinePeriod.")]
		/// </summary>
        private int _trendLinePeriod;

		/// <summary>
		/// The description of property - TrendLinePeriod.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLinePeriod")]
        public int TrendLinePeriod { 
            get { 
                return this._trendLinePeriod; 
            } 
            set 
            { 
                this._trendLinePeriod = value;
                MarkDirty("TrendLinePeriod");
            }
        }
		/// <summary>
		///  [Description("The description of property - ToolTipType.")]
		/// </summary>
        private string _toolTipType;

		/// <summary>
		/// The description of property - ToolTipType.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("toolTipType")]
        public string ToolTipType { 
            get { 
                return this._toolTipType; 
            } 
            set 
            { 
                this._toolTipType = value;
                MarkDirty("ToolTipType");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsDisplayMode.")]
		/// </summary>
        private string _crosshairsDisplayMode;

		/// <summary>
		/// The description of property - CrosshairsDisplayMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsDisplayMode")]
        public string CrosshairsDisplayMode { 
            get { 
                return this._crosshairsDisplayMode; 
            } 
            set 
            { 
                this._crosshairsDisplayMode = value;
                MarkDirty("CrosshairsDisplayMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsSnapToData.")]
		/// </summary>
        private bool _crosshairsSnapToData;

		/// <summary>
		/// The description of property - CrosshairsSnapToData.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsSnapToData")]
        public bool CrosshairsSnapToData { 
            get { 
                return this._crosshairsSnapToData; 
            } 
            set 
            { 
                this._crosshairsSnapToData = value;
                MarkDirty("CrosshairsSnapToData");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsLineVerticalStroke.")]
		/// </summary>
        private string _crosshairsLineVerticalStroke;

		/// <summary>
		/// The description of property - CrosshairsLineVerticalStroke.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsLineVerticalStroke")]
        public string CrosshairsLineVerticalStroke { 
            get { 
                return this._crosshairsLineVerticalStroke; 
            } 
            set 
            { 
                this._crosshairsLineVerticalStroke = value;
                MarkDirty("CrosshairsLineVerticalStroke");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsLineThickness.")]
		/// </summary>
        private double _crosshairsLineThickness;

		/// <summary>
		/// The description of property - CrosshairsLineThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsLineThickness")]
        public double CrosshairsLineThickness { 
            get { 
                return this._crosshairsLineThickness; 
            } 
            set 
            { 
                this._crosshairsLineThickness = value;
                MarkDirty("CrosshairsLineThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsLineHorizontalStroke.")]
		/// </summary>
        private string _crosshairsLineHorizontalStroke;

		/// <summary>
		/// The description of property - CrosshairsLineHorizontalStroke.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsLineHorizontalStroke")]
        public string CrosshairsLineHorizontalStroke { 
            get { 
                return this._crosshairsLineHorizontalStroke; 
            } 
            set 
            { 
                this._crosshairsLineHorizontalStroke = value;
                MarkDirty("CrosshairsLineHorizontalStroke");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationEnabled.")]
		/// </summary>
        private bool _crosshairsAnnotationEnabled;

		/// <summary>
		/// The description of property - CrosshairsAnnotationEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationEnabled")]
        public bool CrosshairsAnnotationEnabled { 
            get { 
                return this._crosshairsAnnotationEnabled; 
            } 
            set 
            { 
                this._crosshairsAnnotationEnabled = value;
                MarkDirty("CrosshairsAnnotationEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsSkipZeroValueFragments.")]
		/// </summary>
        private bool _crosshairsSkipZeroValueFragments;

		/// <summary>
		/// The description of property - CrosshairsSkipZeroValueFragments.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsSkipZeroValueFragments")]
        public bool CrosshairsSkipZeroValueFragments { 
            get { 
                return this._crosshairsSkipZeroValueFragments; 
            } 
            set 
            { 
                this._crosshairsSkipZeroValueFragments = value;
                MarkDirty("CrosshairsSkipZeroValueFragments");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsSkipInvalidData.")]
		/// </summary>
        private bool _crosshairsSkipInvalidData;

		/// <summary>
		/// The description of property - CrosshairsSkipInvalidData.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsSkipInvalidData")]
        public bool CrosshairsSkipInvalidData { 
            get { 
                return this._crosshairsSkipInvalidData; 
            } 
            set 
            { 
                this._crosshairsSkipInvalidData = value;
                MarkDirty("CrosshairsSkipInvalidData");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationXAxisBackground.")]
		/// </summary>
        private string _crosshairsAnnotationXAxisBackground;

		/// <summary>
		/// The description of property - CrosshairsAnnotationXAxisBackground.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationXAxisBackground")]
        public string CrosshairsAnnotationXAxisBackground { 
            get { 
                return this._crosshairsAnnotationXAxisBackground; 
            } 
            set 
            { 
                this._crosshairsAnnotationXAxisBackground = value;
                MarkDirty("CrosshairsAnnotationXAxisBackground");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationYAxisBackground.")]
		/// </summary>
        private string _crosshairsAnnotationYAxisBackground;

		/// <summary>
		/// The description of property - CrosshairsAnnotationYAxisBackground.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationYAxisBackground")]
        public string CrosshairsAnnotationYAxisBackground { 
            get { 
                return this._crosshairsAnnotationYAxisBackground; 
            } 
            set 
            { 
                this._crosshairsAnnotationYAxisBackground = value;
                MarkDirty("CrosshairsAnnotationYAxisBackground");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationXAxisTextColor.")]
		/// </summary>
        private string _crosshairsAnnotationXAxisTextColor;

		/// <summary>
		/// The description of property - CrosshairsAnnotationXAxisTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationXAxisTextColor")]
        public string CrosshairsAnnotationXAxisTextColor { 
            get { 
                return this._crosshairsAnnotationXAxisTextColor; 
            } 
            set 
            { 
                this._crosshairsAnnotationXAxisTextColor = value;
                MarkDirty("CrosshairsAnnotationXAxisTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationYAxisTextColor.")]
		/// </summary>
        private string _crosshairsAnnotationYAxisTextColor;

		/// <summary>
		/// The description of property - CrosshairsAnnotationYAxisTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationYAxisTextColor")]
        public string CrosshairsAnnotationYAxisTextColor { 
            get { 
                return this._crosshairsAnnotationYAxisTextColor; 
            } 
            set 
            { 
                this._crosshairsAnnotationYAxisTextColor = value;
                MarkDirty("CrosshairsAnnotationYAxisTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationXAxisPrecision.")]
		/// </summary>
        private int _crosshairsAnnotationXAxisPrecision;

		/// <summary>
		/// The description of property - CrosshairsAnnotationXAxisPrecision.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationXAxisPrecision")]
        public int CrosshairsAnnotationXAxisPrecision { 
            get { 
                return this._crosshairsAnnotationXAxisPrecision; 
            } 
            set 
            { 
                this._crosshairsAnnotationXAxisPrecision = value;
                MarkDirty("CrosshairsAnnotationXAxisPrecision");
            }
        }
		/// <summary>
		///  [Description("The description of property - CrosshairsAnnotationYAxisPrecision.")]
		/// </summary>
        private int _crosshairsAnnotationYAxisPrecision;

		/// <summary>
		/// The description of property - CrosshairsAnnotationYAxisPrecision.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("crosshairsAnnotationYAxisPrecision")]
        public int CrosshairsAnnotationYAxisPrecision { 
            get { 
                return this._crosshairsAnnotationYAxisPrecision; 
            } 
            set 
            { 
                this._crosshairsAnnotationYAxisPrecision = value;
                MarkDirty("CrosshairsAnnotationYAxisPrecision");
            }
        }
		/// <summary>
		///  [Description("The description of property - ShouldAvoidAxisAnnotationCollisions.")]
		/// </summary>
        private bool _shouldAvoidAxisAnnotationCollisions;

		/// <summary>
		/// The description of property - ShouldAvoidAxisAnnotationCollisions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldAvoidAxisAnnotationCollisions")]
        public bool ShouldAvoidAxisAnnotationCollisions { 
            get { 
                return this._shouldAvoidAxisAnnotationCollisions; 
            } 
            set 
            { 
                this._shouldAvoidAxisAnnotationCollisions = value;
                MarkDirty("ShouldAvoidAxisAnnotationCollisions");
            }
        }
		/// <summary>
		///  [Description("The description of property - ShouldPanOnMaximumZoom.")]
		/// </summary>
        private bool _shouldPanOnMaximumZoom;

		/// <summary>
		/// The description of property - ShouldPanOnMaximumZoom.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("shouldPanOnMaximumZoom")]
        public bool ShouldPanOnMaximumZoom { 
            get { 
                return this._shouldPanOnMaximumZoom; 
            } 
            set 
            { 
                this._shouldPanOnMaximumZoom = value;
                MarkDirty("ShouldPanOnMaximumZoom");
            }
        }
		/// <summary>
		///  [Description("The description of property - FinalValueAnnotationsVisible.")]
		/// </summary>
        private bool _finalValueAnnotationsVisible;

		/// <summary>
		/// The description of property - FinalValueAnnotationsVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("finalValueAnnotationsVisible")]
        public bool FinalValueAnnotationsVisible { 
            get { 
                return this._finalValueAnnotationsVisible; 
            } 
            set 
            { 
                this._finalValueAnnotationsVisible = value;
                MarkDirty("FinalValueAnnotationsVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - FinalValueAnnotationsBackground.")]
		/// </summary>
        private string _finalValueAnnotationsBackground;

		/// <summary>
		/// The description of property - FinalValueAnnotationsBackground.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("finalValueAnnotationsBackground")]
        public string FinalValueAnnotationsBackground { 
            get { 
                return this._finalValueAnnotationsBackground; 
            } 
            set 
            { 
                this._finalValueAnnotationsBackground = value;
                MarkDirty("FinalValueAnnotationsBackground");
            }
        }
		/// <summary>
		///  [Description("The description of property - FinalValueAnnotationsTextColor.")]
		/// </summary>
        private string _finalValueAnnotationsTextColor;

		/// <summary>
		/// The description of property - FinalValueAnnotationsTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("finalValueAnnotationsTextColor")]
        public string FinalValueAnnotationsTextColor { 
            get { 
                return this._finalValueAnnotationsTextColor; 
            } 
            set 
            { 
                this._finalValueAnnotationsTextColor = value;
                MarkDirty("FinalValueAnnotationsTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - FinalValueAnnotationsPrecision.")]
		/// </summary>
        private int _finalValueAnnotationsPrecision;

		/// <summary>
		/// The description of property - FinalValueAnnotationsPrecision.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("finalValueAnnotationsPrecision")]
        public int FinalValueAnnotationsPrecision { 
            get { 
                return this._finalValueAnnotationsPrecision; 
            } 
            set 
            { 
                this._finalValueAnnotationsPrecision = value;
                MarkDirty("FinalValueAnnotationsPrecision");
            }
        }
		/// <summary>
		///  [Description("The description of property - AutoCalloutsVisible.")]
		/// </summary>
        private bool _autoCalloutsVisible;

		/// <summary>
		/// The description of property - AutoCalloutsVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("autoCalloutsVisible")]
        public bool AutoCalloutsVisible { 
            get { 
                return this._autoCalloutsVisible; 
            } 
            set 
            { 
                this._autoCalloutsVisible = value;
                MarkDirty("AutoCalloutsVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsVisible.")]
		/// </summary>
        private bool _calloutsVisible;

		/// <summary>
		/// The description of property - CalloutsVisible.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsVisible")]
        public bool CalloutsVisible { 
            get { 
                return this._calloutsVisible; 
            } 
            set 
            { 
                this._calloutsVisible = value;
                MarkDirty("CalloutsVisible");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutStyleUpdatingEventEnabled.")]
		/// </summary>
        private bool _calloutStyleUpdatingEventEnabled;

		/// <summary>
		/// The description of property - CalloutStyleUpdatingEventEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutStyleUpdatingEventEnabled")]
        public bool CalloutStyleUpdatingEventEnabled { 
            get { 
                return this._calloutStyleUpdatingEventEnabled; 
            } 
            set 
            { 
                this._calloutStyleUpdatingEventEnabled = value;
                MarkDirty("CalloutStyleUpdatingEventEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - UseValueForAutoCalloutLabels.")]
		/// </summary>
        private bool _useValueForAutoCalloutLabels;

		/// <summary>
		/// The description of property - UseValueForAutoCalloutLabels.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("useValueForAutoCalloutLabels")]
        public bool UseValueForAutoCalloutLabels { 
            get { 
                return this._useValueForAutoCalloutLabels; 
            } 
            set 
            { 
                this._useValueForAutoCalloutLabels = value;
                MarkDirty("UseValueForAutoCalloutLabels");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutCollisionMode.")]
		/// </summary>
        private string _calloutCollisionMode;

		/// <summary>
		/// The description of property - CalloutCollisionMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutCollisionMode")]
        public string CalloutCollisionMode { 
            get { 
                return this._calloutCollisionMode; 
            } 
            set 
            { 
                this._calloutCollisionMode = value;
                MarkDirty("CalloutCollisionMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsUseItemColorForFill.")]
		/// </summary>
        private bool _calloutsUseItemColorForFill;

		/// <summary>
		/// The description of property - CalloutsUseItemColorForFill.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsUseItemColorForFill")]
        public bool CalloutsUseItemColorForFill { 
            get { 
                return this._calloutsUseItemColorForFill; 
            } 
            set 
            { 
                this._calloutsUseItemColorForFill = value;
                MarkDirty("CalloutsUseItemColorForFill");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsUseItemColorForOutline.")]
		/// </summary>
        private bool _calloutsUseItemColorForOutline;

		/// <summary>
		/// The description of property - CalloutsUseItemColorForOutline.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsUseItemColorForOutline")]
        public bool CalloutsUseItemColorForOutline { 
            get { 
                return this._calloutsUseItemColorForOutline; 
            } 
            set 
            { 
                this._calloutsUseItemColorForOutline = value;
                MarkDirty("CalloutsUseItemColorForOutline");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsUseAutoContrastingLabelColors.")]
		/// </summary>
        private bool _calloutsUseAutoContrastingLabelColors;

		/// <summary>
		/// The description of property - CalloutsUseAutoContrastingLabelColors.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsUseAutoContrastingLabelColors")]
        public bool CalloutsUseAutoContrastingLabelColors { 
            get { 
                return this._calloutsUseAutoContrastingLabelColors; 
            } 
            set 
            { 
                this._calloutsUseAutoContrastingLabelColors = value;
                MarkDirty("CalloutsUseAutoContrastingLabelColors");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsStrokeThickness.")]
		/// </summary>
        private double _calloutsStrokeThickness;

		/// <summary>
		/// The description of property - CalloutsStrokeThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsStrokeThickness")]
        public double CalloutsStrokeThickness { 
            get { 
                return this._calloutsStrokeThickness; 
            } 
            set 
            { 
                this._calloutsStrokeThickness = value;
                MarkDirty("CalloutsStrokeThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsBackground.")]
		/// </summary>
        private string _calloutsBackground;

		/// <summary>
		/// The description of property - CalloutsBackground.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsBackground")]
        public string CalloutsBackground { 
            get { 
                return this._calloutsBackground; 
            } 
            set 
            { 
                this._calloutsBackground = value;
                MarkDirty("CalloutsBackground");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsOutline.")]
		/// </summary>
        private string _calloutsOutline;

		/// <summary>
		/// The description of property - CalloutsOutline.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsOutline")]
        public string CalloutsOutline { 
            get { 
                return this._calloutsOutline; 
            } 
            set 
            { 
                this._calloutsOutline = value;
                MarkDirty("CalloutsOutline");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsTextColor.")]
		/// </summary>
        private string _calloutsTextColor;

		/// <summary>
		/// The description of property - CalloutsTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsTextColor")]
        public string CalloutsTextColor { 
            get { 
                return this._calloutsTextColor; 
            } 
            set 
            { 
                this._calloutsTextColor = value;
                MarkDirty("CalloutsTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsLightTextColor.")]
		/// </summary>
        private string _calloutsLightTextColor;

		/// <summary>
		/// The description of property - CalloutsLightTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsLightTextColor")]
        public string CalloutsLightTextColor { 
            get { 
                return this._calloutsLightTextColor; 
            } 
            set 
            { 
                this._calloutsLightTextColor = value;
                MarkDirty("CalloutsLightTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsDarkTextColor.")]
		/// </summary>
        private string _calloutsDarkTextColor;

		/// <summary>
		/// The description of property - CalloutsDarkTextColor.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsDarkTextColor")]
        public string CalloutsDarkTextColor { 
            get { 
                return this._calloutsDarkTextColor; 
            } 
            set 
            { 
                this._calloutsDarkTextColor = value;
                MarkDirty("CalloutsDarkTextColor");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsLeaderBrush.")]
		/// </summary>
        private string _calloutsLeaderBrush;

		/// <summary>
		/// The description of property - CalloutsLeaderBrush.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsLeaderBrush")]
        public string CalloutsLeaderBrush { 
            get { 
                return this._calloutsLeaderBrush; 
            } 
            set 
            { 
                this._calloutsLeaderBrush = value;
                MarkDirty("CalloutsLeaderBrush");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsAutoLabelPrecision.")]
		/// </summary>
        private int _calloutsAutoLabelPrecision;

		/// <summary>
		/// The description of property - CalloutsAutoLabelPrecision.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsAutoLabelPrecision")]
        public int CalloutsAutoLabelPrecision { 
            get { 
                return this._calloutsAutoLabelPrecision; 
            } 
            set 
            { 
                this._calloutsAutoLabelPrecision = value;
                MarkDirty("CalloutsAutoLabelPrecision");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsDataSourceRef.")]
		/// </summary>
        private string _calloutsDataSourceRef;

		/// <summary>
		/// The description of property - CalloutsDataSourceRef.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsDataSourceRef")]
        public string CalloutsDataSourceRef { 
            get { 
                return this._calloutsDataSourceRef; 
            } 
            set 
            { 
                this._calloutsDataSourceRef = value;
                MarkDirty("CalloutsDataSourceRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsAllowedPositions.")]
		/// </summary>
        private string[] _calloutsAllowedPositions;

		/// <summary>
		/// The description of property - CalloutsAllowedPositions.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsAllowedPositions")]
        public string[] CalloutsAllowedPositions { 
            get { 
                return this._calloutsAllowedPositions; 
            } 
            set 
            { 
                this._calloutsAllowedPositions = value;
                MarkDirty("CalloutsAllowedPositions");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsXMemberPath.")]
		/// </summary>
        private string _calloutsXMemberPath;

		/// <summary>
		/// The description of property - CalloutsXMemberPath.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsXMemberPath")]
        public string CalloutsXMemberPath { 
            get { 
                return this._calloutsXMemberPath; 
            } 
            set 
            { 
                this._calloutsXMemberPath = value;
                MarkDirty("CalloutsXMemberPath");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsYMemberPath.")]
		/// </summary>
        private string _calloutsYMemberPath;

		/// <summary>
		/// The description of property - CalloutsYMemberPath.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsYMemberPath")]
        public string CalloutsYMemberPath { 
            get { 
                return this._calloutsYMemberPath; 
            } 
            set 
            { 
                this._calloutsYMemberPath = value;
                MarkDirty("CalloutsYMemberPath");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsLabelMemberPath.")]
		/// </summary>
        private string _calloutsLabelMemberPath;

		/// <summary>
		/// The description of property - CalloutsLabelMemberPath.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsLabelMemberPath")]
        public string CalloutsLabelMemberPath { 
            get { 
                return this._calloutsLabelMemberPath; 
            } 
            set 
            { 
                this._calloutsLabelMemberPath = value;
                MarkDirty("CalloutsLabelMemberPath");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsContentMemberPath.")]
		/// </summary>
        private string _calloutsContentMemberPath;

		/// <summary>
		/// The description of property - CalloutsContentMemberPath.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("calloutsContentMemberPath")]
        public string CalloutsContentMemberPath { 
            get { 
                return this._calloutsContentMemberPath; 
            } 
            set 
            { 
                this._calloutsContentMemberPath = value;
                MarkDirty("CalloutsContentMemberPath");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsFontFamily.")]
		/// </summary>
        private string _calloutsFontFamily;

		/// <summary>
		/// The description of property - CalloutsFontFamily.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutsFontFamily")]
        public string CalloutsFontFamily { 
            get { 
                return this._calloutsFontFamily; 
            } 
            set 
            { 
                this._calloutsFontFamily = value;
                MarkDirty("CalloutsFontFamily");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsFontSize.")]
		/// </summary>
        private double _calloutsFontSize;

		/// <summary>
		/// The description of property - CalloutsFontSize.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutsFontSize")]
        public double CalloutsFontSize { 
            get { 
                return this._calloutsFontSize; 
            } 
            set 
            { 
                this._calloutsFontSize = value;
                MarkDirty("CalloutsFontSize");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsFontStyle.")]
		/// </summary>
        private string _calloutsFontStyle;

		/// <summary>
		/// The description of property - CalloutsFontStyle.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutsFontStyle")]
        public string CalloutsFontStyle { 
            get { 
                return this._calloutsFontStyle; 
            } 
            set 
            { 
                this._calloutsFontStyle = value;
                MarkDirty("CalloutsFontStyle");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutsFontWeight.")]
		/// </summary>
        private string _calloutsFontWeight;

		/// <summary>
		/// The description of property - CalloutsFontWeight.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutsFontWeight")]
        public string CalloutsFontWeight { 
            get { 
                return this._calloutsFontWeight; 
            } 
            set 
            { 
                this._calloutsFontWeight = value;
                MarkDirty("CalloutsFontWeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - ValueLines.")]
		/// </summary>
        private string[] _valueLines;

		/// <summary>
		/// The description of property - ValueLines.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("valueLines")]
        public string[] ValueLines { 
            get { 
                return this._valueLines; 
            } 
            set 
            { 
                this._valueLines = value;
                MarkDirty("ValueLines");
            }
        }
		/// <summary>
		///  [Description("The description of property - ValueLinesBrushes.")]
		/// </summary>
        private string[] _valueLinesBrushes;

		/// <summary>
		/// The description of property - ValueLinesBrushes.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("valueLinesBrushes")]
        public string[] ValueLinesBrushes { 
            get { 
                return this._valueLinesBrushes; 
            } 
            set 
            { 
                this._valueLinesBrushes = value;
                MarkDirty("ValueLinesBrushes");
            }
        }
		/// <summary>
		///  [Description("The description of property - ValueLinesThickness.")]
		/// </summary>
        private double _valueLinesThickness;

		/// <summary>
		/// The description of property - ValueLinesThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("valueLinesThickness")]
        public double ValueLinesThickness { 
            get { 
                return this._valueLinesThickness; 
            } 
            set 
            { 
                this._valueLinesThickness = value;
                MarkDirty("ValueLinesThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesValueLayerUseLegend.")]
		/// </summary>
        private bool _seriesValueLayerUseLegend;

		/// <summary>
		/// The description of property - SeriesValueLayerUseLegend.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("seriesValueLayerUseLegend")]
        public bool SeriesValueLayerUseLegend { 
            get { 
                return this._seriesValueLayerUseLegend; 
            } 
            set 
            { 
                this._seriesValueLayerUseLegend = value;
                MarkDirty("SeriesValueLayerUseLegend");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarMode.")]
		/// </summary>
        private string _horizontalViewScrollbarMode;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarMode")]
        public string HorizontalViewScrollbarMode { 
            get { 
                return this._horizontalViewScrollbarMode; 
            } 
            set 
            { 
                this._horizontalViewScrollbarMode = value;
                MarkDirty("HorizontalViewScrollbarMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarMode.")]
		/// </summary>
        private string _verticalViewScrollbarMode;

		/// <summary>
		/// The description of property - VerticalViewScrollbarMode.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarMode")]
        public string VerticalViewScrollbarMode { 
            get { 
                return this._verticalViewScrollbarMode; 
            } 
            set 
            { 
                this._verticalViewScrollbarMode = value;
                MarkDirty("VerticalViewScrollbarMode");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarPosition.")]
		/// </summary>
        private string _horizontalViewScrollbarPosition;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarPosition.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarPosition")]
        public string HorizontalViewScrollbarPosition { 
            get { 
                return this._horizontalViewScrollbarPosition; 
            } 
            set 
            { 
                this._horizontalViewScrollbarPosition = value;
                MarkDirty("HorizontalViewScrollbarPosition");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarPosition.")]
		/// </summary>
        private string _verticalViewScrollbarPosition;

		/// <summary>
		/// The description of property - VerticalViewScrollbarPosition.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarPosition")]
        public string VerticalViewScrollbarPosition { 
            get { 
                return this._verticalViewScrollbarPosition; 
            } 
            set 
            { 
                this._verticalViewScrollbarPosition = value;
                MarkDirty("VerticalViewScrollbarPosition");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarFill.")]
		/// </summary>
        private string _horizontalViewScrollbarFill;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarFill.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarFill")]
        public string HorizontalViewScrollbarFill { 
            get { 
                return this._horizontalViewScrollbarFill; 
            } 
            set 
            { 
                this._horizontalViewScrollbarFill = value;
                MarkDirty("HorizontalViewScrollbarFill");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarOutline.")]
		/// </summary>
        private string _horizontalViewScrollbarOutline;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarOutline.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarOutline")]
        public string HorizontalViewScrollbarOutline { 
            get { 
                return this._horizontalViewScrollbarOutline; 
            } 
            set 
            { 
                this._horizontalViewScrollbarOutline = value;
                MarkDirty("HorizontalViewScrollbarOutline");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarStrokeThickness.")]
		/// </summary>
        private double _horizontalViewScrollbarStrokeThickness;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarStrokeThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarStrokeThickness")]
        public double HorizontalViewScrollbarStrokeThickness { 
            get { 
                return this._horizontalViewScrollbarStrokeThickness; 
            } 
            set 
            { 
                this._horizontalViewScrollbarStrokeThickness = value;
                MarkDirty("HorizontalViewScrollbarStrokeThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarMaxOpacity.")]
		/// </summary>
        private double _horizontalViewScrollbarMaxOpacity;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarMaxOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarMaxOpacity")]
        public double HorizontalViewScrollbarMaxOpacity { 
            get { 
                return this._horizontalViewScrollbarMaxOpacity; 
            } 
            set 
            { 
                this._horizontalViewScrollbarMaxOpacity = value;
                MarkDirty("HorizontalViewScrollbarMaxOpacity");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarCornerRadius.")]
		/// </summary>
        private double _horizontalViewScrollbarCornerRadius;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarCornerRadius.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarCornerRadius")]
        public double HorizontalViewScrollbarCornerRadius { 
            get { 
                return this._horizontalViewScrollbarCornerRadius; 
            } 
            set 
            { 
                this._horizontalViewScrollbarCornerRadius = value;
                MarkDirty("HorizontalViewScrollbarCornerRadius");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarHeight.")]
		/// </summary>
        private double _horizontalViewScrollbarHeight;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarHeight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarHeight")]
        public double HorizontalViewScrollbarHeight { 
            get { 
                return this._horizontalViewScrollbarHeight; 
            } 
            set 
            { 
                this._horizontalViewScrollbarHeight = value;
                MarkDirty("HorizontalViewScrollbarHeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarInset.")]
		/// </summary>
        private double _horizontalViewScrollbarInset;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarInset")]
        public double HorizontalViewScrollbarInset { 
            get { 
                return this._horizontalViewScrollbarInset; 
            } 
            set 
            { 
                this._horizontalViewScrollbarInset = value;
                MarkDirty("HorizontalViewScrollbarInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarTrackStartInset.")]
		/// </summary>
        private double _horizontalViewScrollbarTrackStartInset;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarTrackStartInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarTrackStartInset")]
        public double HorizontalViewScrollbarTrackStartInset { 
            get { 
                return this._horizontalViewScrollbarTrackStartInset; 
            } 
            set 
            { 
                this._horizontalViewScrollbarTrackStartInset = value;
                MarkDirty("HorizontalViewScrollbarTrackStartInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarTrackEndInset.")]
		/// </summary>
        private double _horizontalViewScrollbarTrackEndInset;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarTrackEndInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarTrackEndInset")]
        public double HorizontalViewScrollbarTrackEndInset { 
            get { 
                return this._horizontalViewScrollbarTrackEndInset; 
            } 
            set 
            { 
                this._horizontalViewScrollbarTrackEndInset = value;
                MarkDirty("HorizontalViewScrollbarTrackEndInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - HorizontalViewScrollbarShouldAddAutoTrackInsets.")]
		/// </summary>
        private bool _horizontalViewScrollbarShouldAddAutoTrackInsets;

		/// <summary>
		/// The description of property - HorizontalViewScrollbarShouldAddAutoTrackInsets.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalViewScrollbarShouldAddAutoTrackInsets")]
        public bool HorizontalViewScrollbarShouldAddAutoTrackInsets { 
            get { 
                return this._horizontalViewScrollbarShouldAddAutoTrackInsets; 
            } 
            set 
            { 
                this._horizontalViewScrollbarShouldAddAutoTrackInsets = value;
                MarkDirty("HorizontalViewScrollbarShouldAddAutoTrackInsets");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarFill.")]
		/// </summary>
        private string _verticalViewScrollbarFill;

		/// <summary>
		/// The description of property - VerticalViewScrollbarFill.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarFill")]
        public string VerticalViewScrollbarFill { 
            get { 
                return this._verticalViewScrollbarFill; 
            } 
            set 
            { 
                this._verticalViewScrollbarFill = value;
                MarkDirty("VerticalViewScrollbarFill");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarOutline.")]
		/// </summary>
        private string _verticalViewScrollbarOutline;

		/// <summary>
		/// The description of property - VerticalViewScrollbarOutline.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarOutline")]
        public string VerticalViewScrollbarOutline { 
            get { 
                return this._verticalViewScrollbarOutline; 
            } 
            set 
            { 
                this._verticalViewScrollbarOutline = value;
                MarkDirty("VerticalViewScrollbarOutline");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarStrokeThickness.")]
		/// </summary>
        private double _verticalViewScrollbarStrokeThickness;

		/// <summary>
		/// The description of property - VerticalViewScrollbarStrokeThickness.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarStrokeThickness")]
        public double VerticalViewScrollbarStrokeThickness { 
            get { 
                return this._verticalViewScrollbarStrokeThickness; 
            } 
            set 
            { 
                this._verticalViewScrollbarStrokeThickness = value;
                MarkDirty("VerticalViewScrollbarStrokeThickness");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarMaxOpacity.")]
		/// </summary>
        private double _verticalViewScrollbarMaxOpacity;

		/// <summary>
		/// The description of property - VerticalViewScrollbarMaxOpacity.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarMaxOpacity")]
        public double VerticalViewScrollbarMaxOpacity { 
            get { 
                return this._verticalViewScrollbarMaxOpacity; 
            } 
            set 
            { 
                this._verticalViewScrollbarMaxOpacity = value;
                MarkDirty("VerticalViewScrollbarMaxOpacity");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarCornerRadius.")]
		/// </summary>
        private double _verticalViewScrollbarCornerRadius;

		/// <summary>
		/// The description of property - VerticalViewScrollbarCornerRadius.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarCornerRadius")]
        public double VerticalViewScrollbarCornerRadius { 
            get { 
                return this._verticalViewScrollbarCornerRadius; 
            } 
            set 
            { 
                this._verticalViewScrollbarCornerRadius = value;
                MarkDirty("VerticalViewScrollbarCornerRadius");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarWidth.")]
		/// </summary>
        private double _verticalViewScrollbarWidth;

		/// <summary>
		/// The description of property - VerticalViewScrollbarWidth.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarWidth")]
        public double VerticalViewScrollbarWidth { 
            get { 
                return this._verticalViewScrollbarWidth; 
            } 
            set 
            { 
                this._verticalViewScrollbarWidth = value;
                MarkDirty("VerticalViewScrollbarWidth");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarInset.")]
		/// </summary>
        private double _verticalViewScrollbarInset;

		/// <summary>
		/// The description of property - VerticalViewScrollbarInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarInset")]
        public double VerticalViewScrollbarInset { 
            get { 
                return this._verticalViewScrollbarInset; 
            } 
            set 
            { 
                this._verticalViewScrollbarInset = value;
                MarkDirty("VerticalViewScrollbarInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarTrackStartInset.")]
		/// </summary>
        private double _verticalViewScrollbarTrackStartInset;

		/// <summary>
		/// The description of property - VerticalViewScrollbarTrackStartInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarTrackStartInset")]
        public double VerticalViewScrollbarTrackStartInset { 
            get { 
                return this._verticalViewScrollbarTrackStartInset; 
            } 
            set 
            { 
                this._verticalViewScrollbarTrackStartInset = value;
                MarkDirty("VerticalViewScrollbarTrackStartInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarTrackEndInset.")]
		/// </summary>
        private double _verticalViewScrollbarTrackEndInset;

		/// <summary>
		/// The description of property - VerticalViewScrollbarTrackEndInset.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarTrackEndInset")]
        public double VerticalViewScrollbarTrackEndInset { 
            get { 
                return this._verticalViewScrollbarTrackEndInset; 
            } 
            set 
            { 
                this._verticalViewScrollbarTrackEndInset = value;
                MarkDirty("VerticalViewScrollbarTrackEndInset");
            }
        }
		/// <summary>
		///  [Description("The description of property - VerticalViewScrollbarShouldAddAutoTrackInsets.")]
		/// </summary>
        private bool _verticalViewScrollbarShouldAddAutoTrackInsets;

		/// <summary>
		/// The description of property - VerticalViewScrollbarShouldAddAutoTrackInsets.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalViewScrollbarShouldAddAutoTrackInsets")]
        public bool VerticalViewScrollbarShouldAddAutoTrackInsets { 
            get { 
                return this._verticalViewScrollbarShouldAddAutoTrackInsets; 
            } 
            set 
            { 
                this._verticalViewScrollbarShouldAddAutoTrackInsets = value;
                MarkDirty("VerticalViewScrollbarShouldAddAutoTrackInsets");
            }
        }
		/// <summary>
		///  [Description("The description of property - WindowRectMinWidth.")]
		/// </summary>
        private double _windowRectMinWidth;

		/// <summary>
		/// The description of property - WindowRectMinWidth.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("windowRectMinWidth")]
        public double WindowRectMinWidth { 
            get { 
                return this._windowRectMinWidth; 
            } 
            set 
            { 
                this._windowRectMinWidth = value;
                // The minimum width and height settings are not checked against WindowRect or
                // against each other.
                MarkDirty("WindowRectMinWidth");
            }
        }
		/// <summary>
		///  [Description("The description of property - WindowRectMinHeight.")]
		/// </summary>
        private double _windowRectMinHeight;

		/// <summary>
		/// The description of property - WindowRectMinHeight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("windowRectMinHeight")]
        public double WindowRectMinHeight { 
            get { 
                return this._windowRectMinHeight; 
            } 
            set 
            { 
                this._windowRectMinHeight = value;
                MarkDirty("WindowRectMinHeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - WindowSizeMinWidth.")]
		/// </summary>
        private double _windowSizeMinWidth;

		/// <summary>
		/// The description of property - WindowSizeMinWidth.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("windowSizeMinWidth")]
        public double WindowSizeMinWidth { 
            get { 
                return this._windowSizeMinWidth; 
            } 
            set 
            { 
                this._windowSizeMinWidth = value;
                MarkDirty("WindowSizeMinWidth");
            }
        }
		/// <summary>
		///  [Description("The description of property - WindowSizeMinHeight.")]
		/// </summary>
        private double _windowSizeMinHeight;

		/// <summary>
		/// The description of property - WindowSizeMinHeight.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("windowSizeMinHeight")]
        public double WindowSizeMinHeight { 
            get { 
                return this._windowSizeMinHeight; 
            } 
            set 
            { 
                this._windowSizeMinHeight = value;
                MarkDirty("WindowSizeMinHeight");
            }
        }
		/// <summary>
		///  [Description("The description of property - IsUserAnnotationsEnabled.")]
		/// </summary>
        private bool _isUserAnnotationsEnabled;

		/// <summary>
		/// The description of property - IsUserAnnotationsEnabled.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("isUserAnnotationsEnabled")]
        public bool IsUserAnnotationsEnabled { 
            get { 
                return this._isUserAnnotationsEnabled; 
            } 
            set 
            { 
                this._isUserAnnotationsEnabled = value;
                MarkDirty("IsUserAnnotationsEnabled");
            }
        }
		/// <summary>
		///  [Description("The description of property - UserAnnotationInformationRequested.")]
		/// </summary>
        private string _userAnnotationInformationRequested;

		/// <summary>
		/// The description of property - UserAnnotationInformationRequested.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("userAnnotationInformationRequestedRef")]
        public string UserAnnotationInformationRequestedRef { 
            get { 
                return this._userAnnotationInformationRequested; 
            } 
            set 
            { 
                // The backing field is named without the Ref suffix, but the dirty mark and the
                // client name both use the Ref form; keep those two strings in step when renaming.
                this._userAnnotationInformationRequested = value;
                // Event properties hold only a reference string to a handler, not a delegate; the
                // string is stored and marked dirty like any other setting.
                MarkDirty("UserAnnotationInformationRequestedRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - UserAnnotationToolTipContentUpdating.")]
		/// </summary>
        private string _userAnnotationToolTipContentUpdating;

		/// <summary>
		/// The description of property - UserAnnotationToolTipContentUpdating.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("userAnnotationToolTipContentUpdatingRef")]
        public string UserAnnotationToolTipContentUpdatingRef { 
            get { 
                return this._userAnnotationToolTipContentUpdating; 
            } 
            set 
            { 
                this._userAnnotationToolTipContentUpdating = value;
                MarkDirty("UserAnnotationToolTipContentUpdatingRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesAdded.")]
		/// </summary>
        private string _seriesAdded;

		/// <summary>
		/// The description of property - SeriesAdded.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesAddedRef")]
        public string SeriesAddedRef { 
            get { 
                return this._seriesAdded; 
            } 
            set 
            { 
                this._seriesAdded = value;
                MarkDirty("SeriesAddedRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesRemoved.")]
		/// </summary>
        private string _seriesRemoved;

		/// <summary>
		/// The description of property - SeriesRemoved.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesRemovedRef")]
        public string SeriesRemovedRef { 
            get { 
                return this._seriesRemoved; 
            } 
            set 
            { 
                this._seriesRemoved = value;
                MarkDirty("SeriesRemovedRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPointerEnter.")]
		/// </summary>
        private string _seriesPointerEnter;

		/// <summary>
		/// The description of property - SeriesPointerEnter.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesPointerEnterRef")]
        public string SeriesPointerEnterRef { 
            get { 
                return this._seriesPointerEnter; 
            } 
            set 
            { 
                this._seriesPointerEnter = value;
                MarkDirty("SeriesPointerEnterRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPointerLeave.")]
		/// </summary>
        private string _seriesPointerLeave;

		/// <summary>
		/// The description of property - SeriesPointerLeave.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesPointerLeaveRef")]
        public string SeriesPointerLeaveRef { 
            get { 
                return this._seriesPointerLeave; 
            } 
            set 
            { 
                this._seriesPointerLeave = value;
                MarkDirty("SeriesPointerLeaveRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPointerMove.")]
		/// </summary>
        private string _seriesPointerMove;

		/// <summary>
		/// The description of property - SeriesPointerMove.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesPointerMoveRef")]
        public string SeriesPointerMoveRef { 
            get { 
                return this._seriesPointerMove; 
            } 
            set 
            { 
                this._seriesPointerMove = value;
                MarkDirty("SeriesPointerMoveRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPointerDown.")]
		/// </summary>
        private string _seriesPointerDown;

		/// <summary>
		/// The description of property - SeriesPointerDown.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesPointerDownRef")]
        public string SeriesPointerDownRef { 
            get { 
                return this._seriesPointerDown; 
            } 
            set 
            { 
                this._seriesPointerDown = value;
                MarkDirty("SeriesPointerDownRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesPointerUp.")]
		/// </summary>
        private string _seriesPointerUp;

		/// <summary>
		/// The description of property - SeriesPointerUp.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesPointerUpRef")]
        public string SeriesPointerUpRef { 
            get { 
                return this._seriesPointerUp; 
            } 
            set 
            { 
                this._seriesPointerUp = value;
                MarkDirty("SeriesPointerUpRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SeriesClick.")]
		/// </summary>
        private string _seriesClick;

		/// <summary>
		/// The description of property - SeriesClick.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("seriesClickRef")]
        public string SeriesClickRef { 
            get { 
                return this._seriesClick; 
            } 
            set 
            { 
                this._seriesClick = value;
                MarkDirty("SeriesClickRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaPointerEnter.")]
		/// </summary>
        private string _plotAreaPointerEnter;

		/// <summary>
		/// The description of property - PlotAreaPointerEnter.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPointerEnterRef")]
        public string PlotAreaPointerEnterRef { 
            get { 
                return this._plotAreaPointerEnter; 
            } 
            set 
            { 
                this._plotAreaPointerEnter = value;
                MarkDirty("PlotAreaPointerEnterRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaPointerLeave.")]
		/// </summary>
        private string _plotAreaPointerLeave;

		/// <summary>
		/// The description of property - PlotAreaPointerLeave.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPointerLeaveRef")]
        public string PlotAreaPointerLeaveRef { 
            get { 
                return this._plotAreaPointerLeave; 
            } 
            set 
            { 
                this._plotAreaPointerLeave = value;
                MarkDirty("PlotAreaPointerLeaveRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaPointerMove.")]
		/// </summary>
        private string _plotAreaPointerMove;

		/// <summary>
		/// The description of property - PlotAreaPointerMove.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPointerMoveRef")]
        public string PlotAreaPointerMoveRef { 
            get { 
                return this._plotAreaPointerMove; 
            } 
            set 
            { 
                this._plotAreaPointerMove = value;
                MarkDirty("PlotAreaPointerMoveRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaPointerDown.")]
		/// </summary>
        private string _plotAreaPointerDown;

		/// <summary>
		/// The description of property - PlotAreaPointerDown.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPointerDownRef")]
        public string PlotAreaPointerDownRef { 
            get { 
                return this._plotAreaPointerDown; 
            } 
            set 
            { 
                this._plotAreaPointerDown = value;
                MarkDirty("PlotAreaPointerDownRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - PlotAreaPointerUp.")]
		/// </summary>
        private string _plotAreaPointerUp;

		/// <summary>
		/// The description of property - PlotAreaPointerUp.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("plotAreaPointerUpRef")]
        public string PlotAreaPointerUpRef { 
            get { 
                return this._plotAreaPointerUp; 
            } 
            set 
            { 
                this._plotAreaPointerUp = value;
                MarkDirty("PlotAreaPointerUpRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutStyleUpdating.")]
		/// </summary>
        private string _calloutStyleUpdating;

		/// <summary>
		/// The description of property - CalloutStyleUpdating.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutStyleUpdatingRef")]
        public string CalloutStyleUpdatingRef { 
            get { 
                return this._calloutStyleUpdating; 
            } 
            set 
            { 
                this._calloutStyleUpdating = value;
                MarkDirty("CalloutStyleUpdatingRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutRenderStyleUpdating.")]
		/// </summary>
        private string _calloutRenderStyleUpdating;

		/// <summary>
		/// The description of property - CalloutRenderStyleUpdating.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutRenderStyleUpdatingRef")]
        public string CalloutRenderStyleUpdatingRef { 
            get { 
                return this._calloutRenderStyleUpdating; 
            } 
            set 
            { 
                this._calloutRenderStyleUpdating = value;
                MarkDirty("CalloutRenderStyleUpdatingRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - CalloutLabelUpdating.")]
		/// </summary>
        private string _calloutLabelUpdating;

		/// <summary>
		/// The description of property - CalloutLabelUpdating.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("calloutLabelUpdatingRef")]
        public string CalloutLabelUpdatingRef { 
            get { 
                return this._calloutLabelUpdating; 
            } 
            set 
            { 
                this._calloutLabelUpdating = value;
                MarkDirty("CalloutLabelUpdatingRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - SelectedSeriesItemsChanged.")]
		/// </summary>
        private string _selectedSeriesItemsChanged;

		/// <summary>
		/// The description of property - SelectedSeriesItemsChanged.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("selectedSeriesItemsChangedRef")]
        public string SelectedSeriesItemsChangedRef { 
            get { 
                return this._selectedSeriesItemsChanged; 
            } 
            set 
            { 
                this._selectedSeriesItemsChanged = value;
                MarkDirty("SelectedSeriesItemsChangedRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - FocusedSeriesItemsChanged.")]
		/// </summary>
        private string _focusedSeriesItemsChanged;

		/// <summary>
		/// The description of property - FocusedSeriesItemsChanged.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("focusedSeriesItemsChangedRef")]
        public string FocusedSeriesItemsChangedRef { 
            get { 
                return this._focusedSeriesItemsChanged; 
            } 
            set 
            { 
                this._focusedSeriesItemsChanged = value;
                MarkDirty("FocusedSeriesItemsChangedRef");
            }
        }
		/// <summary>
		///  [Description("The description of property - FilterStringErrorsParsing.")]
		/// </summary>
        private string _filterStringErrorsParsing;

		/// <summary>
		/// The description of property - FilterStringErrorsParsing.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute]
        [System.Runtime.CompilerServices.ClientNameAttribute("filterStringErrorsParsingRef")]
        public string FilterStringErrorsParsingRef { 
            get { 
                return this._filterStringErrorsParsing; 
            } 
            set 
            { 
                this._filterStringErrorsParsing = value;
                // The last event reference follows the same pattern: a name-only string, stored as
                // given and marked dirty under its Ref name.
                MarkDirty("FilterStringErrorsParsingRef");
            }
        }
	}
}
