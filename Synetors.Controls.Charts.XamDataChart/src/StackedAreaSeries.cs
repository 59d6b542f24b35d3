using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a series of data displayed as an area that is 
	/// is stacked with other area series.
	/// </summary>
	[WidgetCreatableNonLeaf]
	public class StackedAreaSeries : HorizontalStackedSeriesBase
	{
		#region Protected

        /// <summary>
        /// Cloning produces a plain StackedAreaSeries, whatever the runtime type.
        /// </summary>
        protected override Series CreateCloneInstance()
        {
            return new StackedAreaSeries();
        }

		#endregion // Protected

		#region Public

		public override bool IsArea
		{
			get { return true; }
		}

		#region Constructor

		public StackedAreaSeries()
		{
			this.DefaultStyleKey = typeof(StackedAreaSeries);
		}

		#endregion // Constructor

		#region Overrides

		#region OnApplyTemplate

        [JAVASuppressWidgetMember]
		public override void OnApplyTemplate( )
		{
			base.OnApplyTemplate();
			
			this.RenderSeries ( false );
		}
		#endregion OnApplyTemplate

		#endregion // Overrides

		#endregion // Public

		#region Protected

		/// <summary>
		/// Creates the series view. 
		/// </summary>
		/// <returns>StackedAreaSeriesView.</returns>		
		protected override SeriesView CreateView()
		{
			return new StackedAreaSeriesView( this );
		}

		[TSSuppressSynthesizedInitializer]
		internal StackedAreaSeriesView StackedAreaView
		{
			get;
			set;
		}

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast throws unless CreateView returned a StackedAreaSeriesView.
			this.StackedAreaView = (StackedAreaSeriesView)view;
		}

		/// <summary>
		/// Gets the min max data values for the specified axis.
		/// </summary>
		internal protected override AxisRange GetRange(Axis axis)
        {
            // With no items source there is no range to report on either axis.
            if (this.ItemsSource == null)
                return null;

            // The category axis spans item indexes, so 5 items give a range of 0 to 4.
            if (axis == this.XAxis)
                return new AxisRange(0, this.FastItemsSource.Count - 1);
			else if (axis == this.YAxis)
            {
                // The data is prepared again so that Minimum and Maximum match the current data
                // before they are reported.
                this.PrepareData();
                return new AxisRange(this.Minimum, this.Maximum);
            }
            // Axes other than XAxis and YAxis get no range from this series.
            return null;
        }

		internal override CategoryMode PreferredCategoryMode( CategoryAxisBase axis )
		{
			return CategoryMode.Mode0;
		}


		/// <summary>
		/// Gets the indexes for the filled area of the chart
		/// </summary>
		/// <param name="rect">Rectangle representing a data rect</param>
		/// <param name="selectionBehavior">Mode of selection operation.</param>
        public override ChartSelection[] GetItemsForSelection(Rect rect, SeriesSelectionBehavior selectionBehavior)
        {
            // Hits are collected into a list, so the result is an empty array when nothing falls
            // inside the rectangle.
            List<ChartSelection> selections = new List<ChartSelection>();
            GetItemsForSelectionInternal(rect, selections, selectionBehavior);
            return selections.ToArray();
        }

		internal override void GetItemsForSelectionInternal (Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
        {
            // Category hits follow the series' CategoryCollisionMode, while value hits always use
            // ValueCollisionMode.Value.
            GetItemsForSelection(rect, selections, selectionBehavior, this.CategoryCollisionMode, ValueCollisionMode.Value);
        }

		#endregion // Protected
	}
}
