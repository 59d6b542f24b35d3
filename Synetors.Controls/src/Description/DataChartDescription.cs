/*
 * Holds the settings of a data chart as plain values, so that a chart can be described, stored and
 * rebuilt without a live control. Each property pairs a backing field with a setter that stores
 * the new value and then calls the inherited MarkDirty with the C# property name. That name is the
 * same key that DataChartDescriptionMetadata.FillMetadata registers for the property, so a
 * property and its metadata entry line up by name. Nothing here checks or converts a value:
 * enum-like strings, brushes and axis arrays are kept exactly as assigned. Until set, numbers read
 * 0, flags read false, and strings and arrays read null.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using Synetors.Controls.Description.Charts;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	public class DataChartDescription : SeriesViewerDescription
	{
		/// <summary>
		/// Returns the same "DataChart" string under which DataChartDescriptionMetadata.Register
		/// registers this type's constructor and metadata.
		/// </summary>
		public override string Type { get { return "DataChart"; } }

        public DataChartDescription()
        {
        }
		
		/// <summary>
		/// Every property below follows this pattern. The setter calls MarkDirty even when the new
		/// value equals the old one, and ClientName supplies the camelCase name, here "isSquare",
		/// that differs from the C# name passed to MarkDirty.
		/// </summary>
		bool _isSquare;
		[ClientName("isSquare")]
		public bool IsSquare
		{
			get
			{
				return this._isSquare;
			}
			set
			{
				this._isSquare = value;
				MarkDirty("IsSquare");
			}
		}
		
		/// <summary>
		/// Requested and actual scales are separate properties, each with its own dirty key.
		/// Setting WindowScaleHorizontal leaves ActualWindowScaleHorizontal unchanged here.
		/// </summary>
		double _windowScaleHorizontal;
		[ClientName("windowScaleHorizontal")]
		public double WindowScaleHorizontal
		{
			get
			{
				return this._windowScaleHorizontal;
			}
			set
			{
				this._windowScaleHorizontal = value;
				MarkDirty("WindowScaleHorizontal");
			}
		}
		
		double _windowScaleVertical;
		[ClientName("windowScaleVertical")]
		public double WindowScaleVertical
		{
			get
			{
				return this._windowScaleVertical;
			}
			set
			{
				this._windowScaleVertical = value;
				MarkDirty("WindowScaleVertical");
			}
		}
		
		double _actualWindowScaleHorizontal;
		[ClientName("actualWindowScaleHorizontal")]
		public double ActualWindowScaleHorizontal
		{
			get
			{
				return this._actualWindowScaleHorizontal;
			}
			set
			{
				this._actualWindowScaleHorizontal = value;
				MarkDirty("ActualWindowScaleHorizontal");
			}
		}
		
		double _actualWindowScaleVertical;
		[ClientName("actualWindowScaleVertical")]
		public double ActualWindowScaleVertical
		{
			get
			{
				return this._actualWindowScaleVertical;
			}
			set
			{
				this._actualWindowScaleVertical = value;
				MarkDirty("ActualWindowScaleVertical");
			}
		}
		
		bool _isHorizontalZoomEnabled;
		[ClientName("isHorizontalZoomEnabled")]
		public bool IsHorizontalZoomEnabled
		{
			get
			{
				return this._isHorizontalZoomEnabled;
			}
			set
			{
				this._isHorizontalZoomEnabled = value;
				MarkDirty("IsHorizontalZoomEnabled");
			}
		}
		
		bool _isVerticalZoomEnabled;
		[ClientName("isVerticalZoomEnabled")]
		public bool IsVerticalZoomEnabled
		{
			get
			{
				return this._isVerticalZoomEnabled;
			}
			set
			{
				this._isVerticalZoomEnabled = value;
				MarkDirty("IsVerticalZoomEnabled");
			}
		}
		
		/// <summary>
		/// Stored as a string. The metadata lists None, BeforeSeries and BehindSeries under the
		/// GridMode@names key, but this setter accepts any text, including null.
		/// </summary>
		string _gridMode;
		[ClientName("gridMode")]
		public string GridMode
		{
			get
			{
				return this._gridMode;
			}
			set
			{
				this._gridMode = value;
				MarkDirty("GridMode");
			}
		}
		
		bool _alignsGridLinesToPixels;
		[ClientName("alignsGridLinesToPixels")]
		public bool AlignsGridLinesToPixels
		{
			get
			{
				return this._alignsGridLinesToPixels;
			}
			set
			{
				this._alignsGridLinesToPixels = value;
				MarkDirty("AlignsGridLinesToPixels");
			}
		}
		
		/// <summary>
		/// Both auto-expand values are plain doubles with no range check in this class. Zero is the
		/// value when neither has been set.
		/// </summary>
		double _autoExpandMarginMaximumValue;
		[ClientName("autoExpandMarginMaximumValue")]
		public double AutoExpandMarginMaximumValue
		{
			get
			{
				return this._autoExpandMarginMaximumValue;
			}
			set
			{
				this._autoExpandMarginMaximumValue = value;
				MarkDirty("AutoExpandMarginMaximumValue");
			}
		}
		
		double _autoExpandMarginExtraPadding;
		[ClientName("autoExpandMarginExtraPadding")]
		public double AutoExpandMarginExtraPadding
		{
			get
			{
				return this._autoExpandMarginExtraPadding;
			}
			set
			{
				this._autoExpandMarginExtraPadding = value;
				MarkDirty("AutoExpandMarginExtraPadding");
			}
		}
		
		bool _shouldSuppressAxisLabelTruncation;
		[ClientName("shouldSuppressAxisLabelTruncation")]
		public bool ShouldSuppressAxisLabelTruncation
		{
			get
			{
				return this._shouldSuppressAxisLabelTruncation;
			}
			set
			{
				this._shouldSuppressAxisLabelTruncation = value;
				MarkDirty("ShouldSuppressAxisLabelTruncation");
			}
		}
		
		bool _shouldAutoExpandMarginForInitialLabels;
		[ClientName("shouldAutoExpandMarginForInitialLabels")]
		public bool ShouldAutoExpandMarginForInitialLabels
		{
			get
			{
				return this._shouldAutoExpandMarginForInitialLabels;
			}
			set
			{
				this._shouldAutoExpandMarginForInitialLabels = value;
				MarkDirty("ShouldAutoExpandMarginForInitialLabels");
			}
		}
		
		bool _shouldConsiderAutoRotationForInitialLabels;
		[ClientName("shouldConsiderAutoRotationForInitialLabels")]
		public bool ShouldConsiderAutoRotationForInitialLabels
		{
			get
			{
				return this._shouldConsiderAutoRotationForInitialLabels;
			}
			set
			{
				this._shouldConsiderAutoRotationForInitialLabels = value;
				MarkDirty("ShouldConsiderAutoRotationForInitialLabels");
			}
		}
		
		bool _suppressAutoMarginAndAngleRecalculation;
		[ClientName("suppressAutoMarginAndAngleRecalculation")]
		public bool SuppressAutoMarginAndAngleRecalculation
		{
			get
			{
				return this._suppressAutoMarginAndAngleRecalculation;
			}
			set
			{
				this._suppressAutoMarginAndAngleRecalculation = value;
				MarkDirty("SuppressAutoMarginAndAngleRecalculation");
			}
		}
		
		/// <summary>
		/// The metadata registers this property under an exported type spelled
		/// AutoMarginsAndAngleUpdateMode, with an extra "s", and lists None, SizeChanging and
		/// SizeChangingAndZoom as its names. The C# property name stays the dirty key.
		/// </summary>
		string _autoMarginAndAngleUpdateMode;
		[ClientName("autoMarginAndAngleUpdateMode")]
		public string AutoMarginAndAngleUpdateMode
		{
			get
			{
				return this._autoMarginAndAngleUpdateMode;
			}
			set
			{
				this._autoMarginAndAngleUpdateMode = value;
				MarkDirty("AutoMarginAndAngleUpdateMode");
			}
		}
		
		/// <summary>
		/// The three default axis strokes are kept as strings. The metadata marks each one as
		/// Brush, so any conversion to a brush happens outside this class.
		/// </summary>
		string _defaultAxisStroke;
		[ClientName("defaultAxisStroke")]
		public string DefaultAxisStroke
		{
			get
			{
				return this._defaultAxisStroke;
			}
			set
			{
				this._defaultAxisStroke = value;
				MarkDirty("DefaultAxisStroke");
			}
		}
		
		string _defaultAxisMajorStroke;
		[ClientName("defaultAxisMajorStroke")]
		public string DefaultAxisMajorStroke
		{
			get
			{
				return this._defaultAxisMajorStroke;
			}
			set
			{
				this._defaultAxisMajorStroke = value;
				MarkDirty("DefaultAxisMajorStroke");
			}
		}
		
		string _defaultAxisMinorStroke;
		[ClientName("defaultAxisMinorStroke")]
		public string DefaultAxisMinorStroke
		{
			get
			{
				return this._defaultAxisMinorStroke;
			}
			set
			{
				this._defaultAxisMinorStroke = value;
				MarkDirty("DefaultAxisMinorStroke");
			}
		}
		
		/// <summary>
		/// Only assigning a whole new array goes through this setter and MarkDirty. Changing an
		/// element of the existing array in place does not mark Axes dirty.
		/// </summary>
		AxisDescription[] _axes;
		[ClientName("axes")]
		public AxisDescription[] Axes
		{
			get
			{
				return this._axes;
			}
			set
			{
				this._axes = value;
				MarkDirty("Axes");
			}
		}
		
		/// <summary>
		/// Kept apart from Axes, with its own array reference and dirty key. Both are registered
		/// with the same collection metadata, "Collection:Axis:AxisCollection:Axis".
		/// </summary>
		AxisDescription[] _fullAxes;
		[ClientName("fullAxes")]
		public AxisDescription[] FullAxes
		{
			get
			{
				return this._fullAxes;
			}
			set
			{
				this._fullAxes = value;
				MarkDirty("FullAxes");
			}
		}
		
		/// <summary>
		/// The four Actual margins are separate from the PlotAreaMargin* properties further down.
		/// Setting one side marks only that side dirty.
		/// </summary>
		double _actualPlotAreaMarginLeft;
		[ClientName("actualPlotAreaMarginLeft")]
		public double ActualPlotAreaMarginLeft
		{
			get
			{
				return this._actualPlotAreaMarginLeft;
			}
			set
			{
				this._actualPlotAreaMarginLeft = value;
				MarkDirty("ActualPlotAreaMarginLeft");
			}
		}
		
		double _actualPlotAreaMarginTop;
		[ClientName("actualPlotAreaMarginTop")]
		public double ActualPlotAreaMarginTop
		{
			get
			{
				return this._actualPlotAreaMarginTop;
			}
			set
			{
				this._actualPlotAreaMarginTop = value;
				MarkDirty("ActualPlotAreaMarginTop");
			}
		}
		
		double _actualPlotAreaMarginRight;
		[ClientName("actualPlotAreaMarginRight")]
		public double ActualPlotAreaMarginRight
		{
			get
			{
				return this._actualPlotAreaMarginRight;
			}
			set
			{
				this._actualPlotAreaMarginRight = value;
				MarkDirty("ActualPlotAreaMarginRight");
			}
		}
		
		double _actualPlotAreaMarginBottom;
		[ClientName("actualPlotAreaMarginBottom")]
		public double ActualPlotAreaMarginBottom
		{
			get
			{
				return this._actualPlotAreaMarginBottom;
			}
			set
			{
				this._actualPlotAreaMarginBottom = value;
				MarkDirty("ActualPlotAreaMarginBottom");
			}
		}
		
		/// <summary>
		/// Accepts any string. The metadata lists Auto, Series and None for this property.
		/// </summary>
		string _computedPlotAreaMarginMode;
		[ClientName("computedPlotAreaMarginMode")]
		public string ComputedPlotAreaMarginMode
		{
			get
			{
				return this._computedPlotAreaMarginMode;
			}
			set
			{
				this._computedPlotAreaMarginMode = value;
				MarkDirty("ComputedPlotAreaMarginMode");
			}
		}
		
		/// <summary>
		/// The metadata lists six horizontal modes, from Auto to None, each combining a left and a
		/// right choice of Margin or Buffer. The vertical property that follows pairs Bottom with
		/// Top in the same way.
		/// </summary>
		string _seriesPlotAreaMarginHorizontalMode;
		[ClientName("seriesPlotAreaMarginHorizontalMode")]
		public string SeriesPlotAreaMarginHorizontalMode
		{
			get
			{
				return this._seriesPlotAreaMarginHorizontalMode;
			}
			set
			{
				this._seriesPlotAreaMarginHorizontalMode = value;
				MarkDirty("SeriesPlotAreaMarginHorizontalMode");
			}
		}
		
		string _seriesPlotAreaMarginVerticalMode;
		[ClientName("seriesPlotAreaMarginVerticalMode")]
		public string SeriesPlotAreaMarginVerticalMode
		{
			get
			{
				return this._seriesPlotAreaMarginVerticalMode;
			}
			set
			{
				this._seriesPlotAreaMarginVerticalMode = value;
				MarkDirty("SeriesPlotAreaMarginVerticalMode");
			}
		}
		
		/// <summary>
		/// Requested margins, one per side. The order Left, Top, Right, Bottom matches the Actual
		/// group above.
		/// </summary>
		double _plotAreaMarginLeft;
		[ClientName("plotAreaMarginLeft")]
		public double PlotAreaMarginLeft
		{
			get
			{
				return this._plotAreaMarginLeft;
			}
			set
			{
				this._plotAreaMarginLeft = value;
				MarkDirty("PlotAreaMarginLeft");
			}
		}
		
		double _plotAreaMarginTop;
		[ClientName("plotAreaMarginTop")]
		public double PlotAreaMarginTop
		{
			get
			{
				return this._plotAreaMarginTop;
			}
			set
			{
				this._plotAreaMarginTop = value;
				MarkDirty("PlotAreaMarginTop");
			}
		}
		
		double _plotAreaMarginRight;
		[ClientName("plotAreaMarginRight")]
		public double PlotAreaMarginRight
		{
			get
			{
				return this._plotAreaMarginRight;
			}
			set
			{
				this._plotAreaMarginRight = value;
				MarkDirty("PlotAreaMarginRight");
			}
		}
		
		double _plotAreaMarginBottom;
		[ClientName("plotAreaMarginBottom")]
		public double PlotAreaMarginBottom
		{
			get
			{
				return this._plotAreaMarginBottom;
			}
			set
			{
				this._plotAreaMarginBottom = value;
				MarkDirty("PlotAreaMarginBottom");
			}
		}
		
		/// <summary>
		/// Unlike the other properties, Width has no ClientName attribute. Its metadata is a
		/// prefixed string built in RegisterOtherMetadata rather than in the main FillMetadata
		/// list.
		/// </summary>
		string _width;
		public string Width
		{
			get
			{
				return this._width;
			}
			set
			{
				this._width = value;
				MarkDirty("Width");
			}
		}

		/// <summary>
		/// Like Width, Height is a string with no ClientName attribute. Its metadata entry in
		/// RegisterOtherMetadata mirrors Width's, with Height in place of Width.
		/// </summary>
		string _height;
		public string Height
		{
			get
			{
				return this._height;
			}
			set
			{
				this._height = value;
				MarkDirty("Height");
			}
		}
	}
}
