using Synetors.Shared;





using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Synetors.Controls.Charts.Util;



using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Plots a stacked spline series.
	/// </summary>
	[WidgetCreatableNonLeaf]
	public class StackedSplineSeries : HorizontalStackedSeriesBase
	{
		/// <summary>
		/// Must equal the name registered for IsSplineShapePartOfRangeProperty.
		/// </summary>
		private const string IsSplineShapePartOfRangePropertyName = "IsSplineShapePartOfRange";

		protected override Series CreateCloneInstance()
		{
			return new StackedSplineSeries();
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets a value indicating whether any markers contributed
		/// to the spline shapes should be considered when calculating the vertical range of the axis.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool IsSplineShapePartOfRange
		{
			get { return (bool)GetValue(IsSplineShapePartOfRangeProperty); }
			set { SetValue(IsSplineShapePartOfRangeProperty, value); }
		}

		public override bool IsSpline
		{
			get { return true; }
		}

		/// <summary>
		/// Calculates the actual resolution to be used.
		/// </summary>
		protected override double ResolveActualResolution()
		{
			// NaN Resolution means automatic, so the spline view supplies the value; any other
			// value uses the base resolution.
			if (!double.IsNaN(this.Resolution))
			{
				return base.ResolveActualResolution();
			}
			else
			{
				// Depends on StackedSplineView, which is assigned only in OnViewCreated.
				return StackedSplineView.ResolveSplineSeriesResolution();
			}
		}
		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="StackedSplineSeries"/> class.
		/// </summary>
		public StackedSplineSeries()
		{
			this.DefaultStyleKey = typeof(StackedSplineSeries);
		}
		#endregion Constructor

		#region Methods

		#region Overrides

		/// <summary>
		/// Called when the control template changes.
		/// </summary>
		[JAVASuppressWidgetMember]
		[TSSuppressWidgetMember]
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Renders again now that template parts exist.
			RenderSeries(false);
		}

        protected override SeriesView CreateView()
        {
            return new StackedSplineSeriesView(this);
        }

		[TSSuppressSynthesizedInitializerAttribute]
		internal StackedSplineSeriesView StackedSplineView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// The cast assumes CreateView produced a StackedSplineSeriesView.
			this.StackedSplineView = (StackedSplineSeriesView)view;
		}

        /// <summary>
        /// Returns range of values for the given axis.
        /// </summary>
        protected internal override AxisRange GetRange(Axis axis)
        {
            // Without an items source no axis range is reported.
            if (this.ItemsSource == null)
            {
                return null;
            }
            else if (axis == this.XAxis)
            {
                // Categories run from index 0 to Count - 1; for 5 items the range is 0 to 4.
                return new AxisRange(0, this.FastItemsSource.Count - 1);
            }
            else if (axis == this.YAxis)
            {
                // Minimum and Maximum are valid only after PrepareData has computed the stacked
                // totals.
                PrepareData();
                return new AxisRange(this.Minimum, this.Maximum);
            }

            // Any axis other than XAxis and YAxis gets no range.
            return null;
        }

		internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
		{
			// This series always asks for category Mode0.
			return CategoryMode.Mode0;
		}
        #endregion Overrides

        #region Selection

        /// <summary>
        /// Gets the items that should be selected for the given rectangle.
        /// </summary>
        /// <param name="rect">The rectangle to check for any data points lying within its bounds in the current index. Note that item selections are made based on the data point's specific pixel coordinates, rather than the index. </param>
        /// <param name="selectionBehavior">Determines how the series selection should happen.</param>
        public override ChartSelection[] GetItemsForSelection(Rect rect, SeriesSelectionBehavior selectionBehavior)
        {
            List<ChartSelection> selections = new List<ChartSelection>();
            GetItemsForSelectionInternal(rect, selections, selectionBehavior);
            return selections.ToArray<ChartSelection>();
        }

		internal override void GetItemsForSelectionInternal(Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
		{
			// Selection matches by category collision mode along x and by the actual value along
			// y.
			GetItemsForSelection(rect, selections, selectionBehavior,
				this.CategoryCollisionMode, ValueCollisionMode.Value);
		}
        #endregion Selection
        #endregion Methods

        #region Dependency Properties

        /// <summary>
        /// The changed callback sends old and new values through RaisePropertyChanged under the
        /// registered name.
        /// </summary>
        public static readonly DependencyProperty IsSplineShapePartOfRangeProperty = DependencyProperty.Register("IsSplineShapePartOfRange", typeof(bool), typeof(StackedSplineSeries),
			new PropertyMetadata(false, (sender, e) => { ((StackedSplineSeries)sender).RaisePropertyChanged("IsSplineShapePartOfRange", e.OldValue, e.NewValue); }));
		#endregion Dependency Properties		
	}


}
