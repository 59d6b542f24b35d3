/*
 * Percent-stacked spline area series. It reports IsPercentBased as true and uses a
 * Stacked100SplineAreaSeriesView, stored after creation. It extends data preparation with the
 * shared pass that sets Minimum and Maximum as percentages of each item's stack height. Values
 * read by index are the series' share of the sum across all child series at that index.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public class Stacked100SplineAreaSeries : 
		StackedSplineAreaSeries,
		IStacked100Series
    {
		#region Protected

		protected override SeriesView CreateView()
		{
			return new Stacked100SplineAreaSeriesView( this );
		}

		[TSSuppressSynthesizedInitializer]
		internal Stacked100SplineAreaSeriesView Stacked100SplineAreaView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// CreateView always builds this view type, so the cast does not fail for views made
			// here.
			this.Stacked100SplineAreaView = (Stacked100SplineAreaSeriesView)view;
		}

		#endregion // Protected

		#region Public

		public override bool IsPercentBased
        {
			get
			{
				return true;
			}
		}

		public Stacked100SplineAreaSeries()
        {
			this.DefaultStyleKey = typeof(Stacked100SplineAreaSeries);
        }

		#region Overrides

        [JAVASuppressWidgetMember]
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // Draws the series again right after the template has been applied.
            this.RenderSeries (false);
        }

		#endregion // Overrides

		#endregion // Public

		#region Protected

		protected override void PrepareData()
        {
			base.PrepareData();

			// Ordered after base.PrepareData so the percentage Minimum and Maximum replace the
			// ones set there.
			Stacked100DataPreparer.PrepareData( this );
        } 

		#endregion // Protected

		#region Internal

		internal override double GetValueForSeriesAtIndex(int seriesIndex, int valueIndex)
        {
            double totalItemValue = 0;
            for (int j = 0; j < this.Series.Count; j++)            
                totalItemValue += this.Series[j].ValueColumn[valueIndex];

            // Example: children 5, 5 and 10 total 20, so series 2 gives 10 / 20 * 100 = 50; an
            // all-zero index yields NaN or infinity.
            return this.Series[seriesIndex].ValueColumn[valueIndex] / totalItemValue * 100;
        }

		#endregion // Internal
	}
}
