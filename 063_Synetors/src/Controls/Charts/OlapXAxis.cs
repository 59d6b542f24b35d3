/*
 * Provides a horizontal OLAP category axis for the data chart. It keeps an inner CategoryXAxis,
 * added to the chart and fed with LabelProvider.LabelsInfo, and the created series are attached to
 * it. This axis maps category indexes to pixels itself and draws the multi-row OLAP labels.
 * Rendering turns the viewport into a range of category indexes and measures one column for each
 * index for OlapLabelPanel. It then asks LabelProvider for that range's labels and binds them to
 * label controls. A change to YAxis, or to DefaultSeries once data has a result, leads to
 * ArrangeLayoutInternal.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Synetors.Olap;
using Synetors.Olap.Helpers;
using System.ComponentModel;
using System.Linq;
using Synetors.Olap.Data;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Olap X axis, uses <see cref="CategoryXAxis"/> to render chart categories based on <see cref="OlapAxis.DataSource"/>
	/// </summary>
	public class OlapXAxis : OlapAxis
	{
		#region Constants

		/// <summary>
		/// LayoutArranged narrows the window so this many categories are in view once there are
		/// more.
		/// </summary>
		private const double VisibleCountBeforeScroll = 10;

		#endregion // Constants

		#region Fields

		/// <summary>
		/// Axis the series are bound to; SetCategoryAxis attaches it to the chart and
		/// InitializeSeries to each series.
		/// </summary>
		private CategoryXAxis _categoryAxis;
		
		#endregion // Fields

		#region ColumnBounds

		/// <summary>
		/// Pixel edges of one category column in the viewport, tagged with its category index.
		/// </summary>
		private struct ColumnBounds
		{
			public readonly int Index;
			public readonly double Left;
			public readonly double Right;

			public ColumnBounds(int index, double left, double right)
			{
				Index = index;
				Left = left;
				Right = right;
			}
		}

		#endregion // ColumnBounds

		#region Constructor
		
		/// <summary>
		/// OlapXAxis constructor
		/// </summary>
		public OlapXAxis()
			: base()
		{
			DefaultStyleKey = typeof(OlapXAxis);
			_categoryAxis = new CategoryXAxis();
			// Zero label extent keeps the inner axis's own labels from taking room; this axis
			// draws the labels.
			_categoryAxis.LabelSettings = new AxisLabelSettings { Extent = 0 };
			_categoryAxis.CategoryMode = CategoryMode.Mode0;

			// Listening to its own PropertyChanged lets a YAxis change rebuild the layout through
			// OlapXAxis_PropertyChanged.
			this.PropertyChanged += OlapXAxis_PropertyChanged;
		}
		#endregion // Constructor

		#region Properties
		#region DefaultSeries
		internal const string DefaultSeriesPropertyName = "DefaultSeries";
		
		#region DefaultSeries Dependency Property

		/// <summary>
		/// Identifies the <see cref="DefaultSeries"/> dependency property
		/// </summary>		
		public static readonly DependencyProperty DefaultSeriesProperty = DependencyProperty.Register(
			"DefaultSeries", 
			typeof(OlapXAxisDefaultSeries), 
			typeof(OlapXAxis), 
			new PropertyMetadata(OlapXAxisDefaultSeries.ColumnSeries, DefaultSeriesChanged));

		#endregion // DefaultSeries Dependency Property

		/// <summary>
		/// Gets/sets the series type which XIG can create automatically. Since this is OlapXAxis the following types are supported: AreaSeries, ColumnSeries, LineSeries, 
		/// PointSeries, StepAreaSeries, StepLineSeries, WaterfallSeries.
		/// </summary>
		public OlapXAxisDefaultSeries DefaultSeries
		{
			get
			{
				return (OlapXAxisDefaultSeries)base.GetValue(OlapXAxis.DefaultSeriesProperty);
			}
			set
			{
				base.SetValue(OlapXAxis.DefaultSeriesProperty, value);
			}
		}
		#endregion // DefaultSeries
		#region YAxis
		internal const string YAxisPropertyName = "YAxis";

		#region YAxis Dependency Property

		/// <summary>
		/// Identifies the <see cref="YAxis"/> dependency property
		/// </summary>		
		public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register(
			"YAxis",
			typeof(NumericYAxis),
			typeof(OlapXAxis),
			new PropertyMetadata(null, (sender, e) =>
				{
					(sender as OlapXAxis).RaisePropertyChanged(YAxisPropertyName, e.OldValue, e.NewValue);
				}));

		#endregion // YAxis Dependency Property

		/// <summary>
		/// Gets/sets a <see cref="NumericYAxis"/> which will be attached to the automatically created/initialized series if they don't have an YAxis assigned already
		/// </summary>
		public NumericYAxis YAxis
		{
			get
			{
				return (NumericYAxis)base.GetValue(OlapXAxis.YAxisProperty);
			}
			set
			{
				base.SetValue(OlapXAxis.YAxisProperty, value);
			}
		}
		#endregion

		#endregion // Properties

		#region Overrides

		/// <summary>
		/// Reached through RaisePropertyChanged from the YAxis metadata callback.
		/// </summary>
		private void OlapXAxis_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == YAxisPropertyName)
			{
				ArrangeLayoutInternal(); 
			}
		}

		/// <summary>
		/// Converts scaled value to unscaled one using current chart window, viewport and axis settings (e.g. <see cref="Axis.IsInverted"/>)
		/// </summary>
		/// <param name="scaledValue">Value to convert from scaled coordinate space</param>
		/// <param name="p">Scaling parameters</param>
		/// <returns>Converted value</returns>
		public override double GetUnscaledValue(double scaledValue, ScalerParams p)
		{
			// Only the window and viewport of p are used; inversion comes from IsInvertedCached
			// inside the helper.
			return GetUnscaledValueInternal(scaledValue, p.WindowRect, p.ViewportRect);
		}

		/// <summary>
		/// Converts unscaled value to scaled one using current chart window, viewport and axis settings (e.g. <see cref="Axis.IsInverted"/>)
		/// </summary>
		/// <param name="unscaledValue">Value to convert to scaled coordinate space</param>
		/// <param name="p">Scaling parameters</param>
		/// <returns>Converted value</returns>
		public override double GetScaledValue(double unscaledValue, ScalerParams p)
		{
			return GetScaledValueInternal(unscaledValue, p.WindowRect, p.ViewportRect);
		}		

		internal override AxisLabelPanelBase CreateLabelPanel()
		{
			// Keeps the panel in OlapLabelPanel, whose column positions and widths
			// RenderAxisOverride fills.
			OlapLabelPanel = new OlapLabelPanelHorizontal();
			return OlapLabelPanel;
		}

		/// <summary>
		/// Gets the Orientation of the axis
		/// </summary>
		protected internal override AxisOrientation Orientation
		{
			get
			{
				return AxisOrientation.X;
			}
		}

		/// <summary>
		/// Qualifies the axis lines, ticks and labels
		/// </summary>
		/// <param name="animate">Whether to animate axis or not</param>
		protected override void RenderAxisOverride(bool animate)
		{			
			// Without a SeriesViewer the window is empty, so only the clearing below takes place.
			Rect windowRect = SeriesViewer != null ? SeriesViewer.ActualWindowRect : Rect.Empty;			
			Rect viewportRect = ViewportRect;

			GeometryCollection axisLinesGeometry = View.GetAxisLinesGeometry();
			GeometryCollection stripGeometry = View.GetStripsGeometry();
			GeometryCollection majorLinesGeometry = View.GetMajorLinesGeometry();
			GeometryCollection minorLinesGeometry = View.GetMinorLinesGeometry();

			UpdateLineVisibility();

			// Axis lines, strips and grid lines are only cleared; no marks are added to them here.
			ClearMarks(axisLinesGeometry);
			ClearMarks(stripGeometry);
			ClearMarks(majorLinesGeometry);
			ClearMarks(minorLinesGeometry);

			// Old label data and column measures are cleared before the data check, so an axis
			// without data shows no labels.
			LabelDataContext.Clear();
			LabelPositions.Clear();
			OlapLabelPanel.ColumnsPosition.Clear();
			OlapLabelPanel.ColumnsWidth.Clear();

			if (DataSource == null || DataSource.Result == null || DataSource.Result.ColumnAxis == null)
			{
				return;
			}

			ScalerParams labelScalerParams = new ScalerParams(windowRect, viewportRect, IsInverted);
			#region ColumnsPosition and ColumnsWidth			
			if (!windowRect.IsEmpty && !viewportRect.IsEmpty)
			{
				// Viewport edges as fractional category indexes; with no items they are NaN and
				// the method returns below. Min and max make the order independent of inversion.
				double trueLeft = GetUnscaledValue(viewportRect.Left, labelScalerParams);
				double trueRight = GetUnscaledValue(viewportRect.Right, labelScalerParams);

				double start = Math.Min(trueLeft, trueRight);
				double end = Math.Max(trueLeft, trueRight);

				// Shrinking by half a category, then flooring and ceiling, gives the index range.
				// Example: -0.5 to 9.5 gives startIndex 0 and endIndex 10, exclusive.
				start = start + 0.5;
				end = end - 0.5;

				double floorStart = Math.Floor(start);
				double ceilEnd = Math.Ceiling(end);

				if (double.IsNaN(floorStart) || double.IsNaN(ceilEnd))
				{
					return;
				}				

				int startIndex = (int)floorStart;
				int endIndex = (int)ceilEnd + 1;			

				// Starts as an empty list of bounds.
				List<ColumnBounds> bounds = Enumerable.Empty<int>()
					.Select(i => new ColumnBounds(0, 0, 0)).ToList();
				double prevScaledValue = GetScaledValue(startIndex, labelScalerParams);

				// Each width is the scaled distance from index i to i + 1, and the left edge sits
				// half a width before the scaled position of i, centring the column on its
				// category. Example: positions 100 and 160 give width 60 and edges 70 and 130,
				// rounded to whole pixels.
				for (int i = startIndex; i < endIndex; i++)
				{
					double currentScaledValue = GetScaledValue(i + 1, labelScalerParams);
					double width = Math.Abs(currentScaledValue - prevScaledValue);
					double left = prevScaledValue - width / 2;
					bounds.Add(new ColumnBounds(i, Math.Round(left), Math.Round(left + width)));
					prevScaledValue = currentScaledValue;
				}

				// Sorting by left edge puts columns in screen order, also when inversion places
				// higher indexes further left; the outer columns are then stretched or cut to the
				// viewport edges.
				ColumnBounds[] sortedBounds = bounds.OrderBy(c => c.Left).ToArray();
				sortedBounds[0] = new ColumnBounds(sortedBounds[0].Index, viewportRect.Left, sortedBounds[0].Right);
				sortedBounds[sortedBounds.Length - 1] = new ColumnBounds(sortedBounds[sortedBounds.Length - 1].Index, sortedBounds[sortedBounds.Length - 1].Left, viewportRect.Right);
				
				foreach (var bound in sortedBounds)
				{
					OlapLabelPanel.ColumnsPosition.Add(bound.Index, bound.Left);					
					// A column without positive width is stored as 0 wide.
					double itemWidth = (bound.Right - bound.Left) > 0 ? (bound.Right - bound.Left) : 0;
					OlapLabelPanel.ColumnsWidth.Add(bound.Index, itemWidth);
				}
				#endregion //ColumnsPosition and ColumnsWidth 
																
				// The same index range as the columns, so each label's ColumnIndex matches a key
				// in ColumnsPosition.
				var labels =  LabelProvider.GetLabels(startIndex, endIndex, IsInverted);			
				RenderLabels(labels);
			}			
		}

		#endregion

		#region Methods
		/// <summary>
		/// Sets the inner category axis and YAxis on the two horizontal series kinds handled here,
		/// replacing the axes they had; any other series is left unchanged.
		/// </summary>
		internal override void InitializeSeries(CategorySeries series)
		{
			if (series is HorizontalAnchoredCategorySeries)
			{
				(series as HorizontalAnchoredCategorySeries).XAxis = _categoryAxis;
				(series as HorizontalAnchoredCategorySeries).YAxis = YAxis;
			}
			else if (series is HorizontalStackedSeriesBase)
			{
				(series as HorizontalStackedSeriesBase).XAxis = _categoryAxis;
				(series as HorizontalStackedSeriesBase).YAxis = YAxis;
			}			
		}

		internal override void SetCategoryAxis()
		{
			// Removing before adding keeps a single copy of the inner axis in the chart's axes
			// when this runs again; other viewers skip this but still get the items source.
			var chart = SeriesViewer as XamDataChart;
			if (chart != null)
			{
                chart.Axes.Remove(_categoryAxis);
				chart.Axes.Add(_categoryAxis);
			}

			// One category for each LabelsInfo entry, labelled from its OriginalTupleIndex.
			_categoryAxis.ItemsSource = LabelProvider.LabelsInfo;
			_categoryAxis.Label = "{OriginalTupleIndex}";
		}

    /// <summary>
    /// Mode2 wins if any series prefers it, then Mode1, else Mode0; series without a preference are
    /// ignored. Example: one series preferring Mode1 and another Mode2 give Mode2.
    /// </summary>
    internal override void UpdateCategoryMode()
    {
      bool supportsMode1 = false;
      bool supportsMode2 = false;
      foreach (var series in SeriesViewer.Series)
      {
        var prefCategoryMode = series as IHasCategoryModePreference;
        if (prefCategoryMode != null)
        {
          var preferredMode = prefCategoryMode.PreferredCategoryMode(_categoryAxis);
          supportsMode1 |= preferredMode == CategoryMode.Mode1;
          supportsMode2 |= preferredMode == CategoryMode.Mode2;
        }
      }
      CategoryMode = supportsMode2
        ? CategoryMode.Mode2
        : supportsMode1
          ? CategoryMode.Mode1
          : CategoryMode.Mode0;
    }

		/// <summary>
		/// Builds the series for DefaultSeries, with ColumnSeries for any other value; every series
		/// reads values through the Cell.Value path of its items.
		/// </summary>
		internal override CategorySeries CreateSeries()
		{
			HorizontalAnchoredCategorySeries result;

			switch (DefaultSeries)
			{
				case OlapXAxisDefaultSeries.AreaSeries:
					result = new AreaSeries();
					break;
				case OlapXAxisDefaultSeries.ColumnSeries:
					result = new ColumnSeries();
					break;
				case OlapXAxisDefaultSeries.LineSeries:
					result = new LineSeries();
					break;
				case OlapXAxisDefaultSeries.PointSeries:
					result = new PointSeries();
					break;
				case OlapXAxisDefaultSeries.StepAreaSeries:
					result = new StepAreaSeries();
					break;
				case OlapXAxisDefaultSeries.StepLineSeries:
					result = new StepLineSeries();
					break;
				case OlapXAxisDefaultSeries.WaterfallSeries:
					result = new WaterfallSeries();
					break;
				default:
					result = new ColumnSeries();
					break;
			}
			result.ValueMemberPath = "Cell.Value";
			return result;
		}
		/// <summary>
		/// With more than ten categories the window width becomes 10 / ItemsCount at full height,
		/// keeping its X. Example: 40 items give a width of 0.25, showing ten at a time.
		/// </summary>
		internal override void LayoutArranged()
		{
			if (ItemsCount > VisibleCountBeforeScroll)
			{
				SeriesViewer.WindowRect = new Rect(SeriesViewer.WindowRect.X, 0, VisibleCountBeforeScroll/ ItemsCount, 1);
			}
		}

		/// <summary>
		/// Raises the change first; the layout is only rebuilt once the data source holds a result.
		/// </summary>
		private static void DefaultSeriesChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			OlapXAxis sender = obj as OlapXAxis;

			if (sender != null)
			{
				sender.RaisePropertyChanged(DefaultSeriesPropertyName, e.OldValue, e.NewValue);
				var ds = sender.DataSource;
				if (ds != null && ds.Result != null)
				{
					sender.ArrangeLayoutInternal();
				}
			}
		}
		/// <summary>
		/// Renders the labels and sets their position
		/// </summary>
		/// <param name="labels">List of labels to render</param>
		private void RenderLabels(List<OlapLabel> labels)
		{
			// Hands the shared label data and positions to the panel before the controls are
			// filled.
			LabelPanel.LabelDataContext = LabelDataContext;
			LabelPanel.LabelPositions = LabelPositions;
			int controlIndex = 0;
			for (int i = 0; i < labels.Count; i++)
			{
				OlapLabel label = labels[i];
				if (label != null)
				{					
					// The label control index and the kept count both come from controlIndex,
					// which skips null labels.
					OlapLabelControl labelControl = LabelControls[controlIndex];
					labelControl.Content = label.Member;
					labelControl.Label = label;					
					controlIndex++;
				}						
			}
			// Count follows the number of controls filled in this pass.
			LabelControls.Count = controlIndex;
		}
		/// <summary>
		/// Maps a category index to a pixel X. In Mode0 with at least two items the index is
		/// divided by count - 1, putting the first and last categories at 0 and 1; otherwise each
		/// category sits at the centre of a 1 / count slot. Example: four items, index 0 gives
		/// 0.125 outside Mode0. The fraction is flipped when inverted, then mapped from window to
		/// viewport: window Left 0 and Width 0.5 with viewport 0 to 1000 turn 0.25 into 500.
		/// </summary>
		private double GetScaledValueInternal(double unscaledValue, Rect windowRect, Rect viewportRect)
		{
			double itemsCount = ItemsCount;
            if (itemsCount <= 0)
            {
                // if there are no items, the value is undefined
                return double.NaN;
            }

			double scaled;
            if (itemsCount > 1 && this.CategoryMode == CategoryMode.Mode0)
            {
                // reasonable only if there are at least two items
            scaled = unscaledValue / (itemsCount - 1);
            }
            else
            {
            	scaled = unscaledValue / itemsCount;
            	scaled += 1d / itemsCount / 2d;
            }      

			if (IsInvertedCached)
			{
				scaled = 1 - scaled;
			}

			scaled = viewportRect.Left + (viewportRect.Width * (scaled - windowRect.Left)) / windowRect.Width;

			return scaled;
		}
		/// <summary>
		/// Undoes GetScaledValueInternal in reverse order: viewport to window fraction, undo
		/// inversion, then undo the slot mapping. Example: four items outside Mode0, fraction 0.125
		/// gives (0.125 - 0.125) * 4 = 0.
		/// </summary>
		private double GetUnscaledValueInternal(double scaledValue, Rect windowRect, Rect viewportRect)
		{
            double itemsCount = ItemsCount;
			if (itemsCount <= 0)
			{
				// if there are no items, the value is undefined
				return double.NaN;
			}

			double unscaled = windowRect.Left + ((scaledValue - viewportRect.Left) * windowRect.Width) / viewportRect.Width;

			if (IsInvertedCached)
			{
				unscaled = 1 - unscaled;
			}
            if (itemsCount > 1 && this.CategoryMode == CategoryMode.Mode0)
            {
            unscaled = unscaled * (itemsCount - 1);
			}
			else
			{
				unscaled -= 1d / itemsCount / 2d;
				unscaled = unscaled * itemsCount;
			}

			return unscaled;
		}
		#endregion // Methods		
	}
}
