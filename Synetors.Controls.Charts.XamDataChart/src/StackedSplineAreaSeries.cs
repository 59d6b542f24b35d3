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
	/// Plots a stacked spline area series.
	/// </summary>
	[WidgetCreatableNonLeaf]
	public class StackedSplineAreaSeries : HorizontalStackedSeriesBase
	{
		/// <summary>
		/// Must equal the dependency property's registered name, since PropertyUpdatedOverride
		/// compares against it.
		/// </summary>
		private const string IsSplineShapePartOfRangePropertyName = "IsSplineShapePartOfRange";

		protected override Series CreateCloneInstance()
		{
			return new StackedSplineAreaSeries();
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

		/// <summary>
		/// Calculates the actual resolution to be used.
		/// </summary>
		protected override double ResolveActualResolution()
		{
			// An explicit Resolution goes through the base rules; NaN means the view picks the
			// spline resolution.
			if (!double.IsNaN(this.Resolution))
			{
				return base.ResolveActualResolution();
			}
			else
			{
				// Uses the view set in OnViewCreated, so it must not be called before the view
				// exists.
				return StackedSplineAreaView.ResolveSplineSeriesResolution();
			}
		}

		public override bool IsArea
		{
			get { return true; }
		}

		public override bool IsSpline
		{
			get { return true; }
		}
		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="StackedSplineAreaSeries"/> class.
		/// </summary>
		public StackedSplineAreaSeries()
		{
			this.DefaultStyleKey = typeof(StackedSplineAreaSeries);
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
			// Redraws once the template parts are available.
			RenderSeries(false);
		}

        protected override SeriesView CreateView()
        {
            return new StackedSplineAreaSeriesView(this);
        }

		[TSSuppressSynthesizedInitializerAttribute]
		internal StackedSplineAreaSeriesView StackedSplineAreaView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			// Keeps a typed reference to the view; the cast fails if CreateView returns another
			// view type.
			this.StackedSplineAreaView = (StackedSplineAreaSeriesView)view;
		}

        /// <summary>
        /// Returns range of values for the given axis.
        /// </summary>
        protected internal override AxisRange GetRange(Axis axis)
        {
            // With no items source neither axis gets a range.
            if (this.ItemsSource == null)
            {
                return null;
            }
            else if (axis == this.XAxis)
            {
                // The category axis covers item indexes 0 to Count - 1, so an empty source gives
                // the range 0 to -1.
                return new AxisRange(0, this.FastItemsSource.Count - 1);
            }
            else if (axis == this.YAxis)
            {
                // Data is prepared first because Minimum and Maximum are derived from the stacked
                // values.
                PrepareData();
                return new AxisRange(this.Minimum, this.Maximum);
            }

            // Any axis other than the series' own X and Y axes gets no range.
            return null;
        }

		internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
		{
			// Mode0 is the category mode this series asks for on any category axis.
			return CategoryMode.Mode0;
		}

        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // Fragments hold their own copy of the setting, so every one of them is told when the
            // parent's value changes.
            if (propertyName == IsSplineShapePartOfRangePropertyName)
            {
                foreach (StackedFragmentSeries series in ActualSeries)
                {
                    series.UpdateIsSplineShapePartOfRangePropertyName();
                }
            }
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
            // Collects the hits into a list and returns them as a new array.
            return selections.ToArray<ChartSelection>();
        }

		internal override void GetItemsForSelectionInternal(Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
		{
			// Hits use the category collision mode along x and the actual value along y.
			GetItemsForSelection(rect, selections, selectionBehavior, this.CategoryCollisionMode, ValueCollisionMode.Value);
		}

		#endregion Selection

		#endregion Methods

		#region Dependency Properties

		/// <summary>
		/// Changes are sent through RaisePropertyChanged, which reaches PropertyUpdatedOverride and
		/// updates the fragments.
		/// </summary>
		public static readonly DependencyProperty IsSplineShapePartOfRangeProperty = DependencyProperty.Register("IsSplineShapePartOfRange", typeof(bool), typeof(StackedSplineAreaSeries),
			new PropertyMetadata(false, (sender, e) => { ((StackedSplineAreaSeries)sender).RaisePropertyChanged("IsSplineShapePartOfRange", e.OldValue, e.NewValue); }));
		#endregion Dependency Properties		
	}
}
