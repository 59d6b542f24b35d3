/*
 * Makes the stacked area series percent-based. IsPercentBased reports true. The data pass also
 * rescales Minimum and Maximum to percentages of each item's stack height. A value at one index is
 * read as its share of the sum of all child series at that index.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public class Stacked100AreaSeries : 
		StackedAreaSeries,
		IStacked100Series
    {
		#region Public

		public override bool IsPercentBased
        {
			get
			{
				return true;
			}
		}

		public Stacked100AreaSeries()
        {
			this.DefaultStyleKey = typeof(Stacked100AreaSeries);
        }

		#region Overrides

        [JAVASuppressWidgetMember]
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // Draws the series again once the base template has been applied.
            this.RenderSeries (false);
        }

		#endregion // Overrides

		#endregion // Public

		#region Protected

		protected override SeriesView CreateView()
		{
			return new Stacked100AreaSeriesView( this );
		}

		[TSSuppressSynthesizedInitializer]
		internal Stacked100AreaSeriesView Stacked100AreaView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast holds because CreateView returns a Stacked100AreaSeriesView; any other view
			// type would throw InvalidCastException.
			this.Stacked100AreaView = (Stacked100AreaSeriesView)view;
		}

		protected override void PrepareData()
        {
			base.PrepareData();

			// Runs after the base pass so the percent bounds overwrite whatever Minimum and
			// Maximum it set.
			Stacked100DataPreparer.PrepareData( this );
        } 

		#endregion // Protected

		#region Internal

		internal override double GetValueForSeriesAtIndex(int seriesIndex, int valueIndex)
        {
            double totalItemValue = 0;
            for (int j = 0; j < this.Series.Count; j++)            
                totalItemValue += this.Series[j].ValueColumn[valueIndex];

            // Example: child values 2, 3 and 5 total 10, so series 1 gives 3 / 10 * 100 = 30; a
            // zero total yields NaN or infinity.
            return this.Series[seriesIndex].ValueColumn[valueIndex] / totalItemValue * 100;
        }

		#endregion // Internal

	}
}
