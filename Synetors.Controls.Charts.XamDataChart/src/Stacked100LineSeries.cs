/*
 * Percent-stacked line series. It reports IsPercentBased as true and creates a
 * Stacked100LineSeriesView, which it keeps once created. Data preparation adds the shared pass
 * that rescales Minimum and Maximum to percentages. A single value is returned as its share of the
 * sum of all child series at that index.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public class Stacked100LineSeries : 
		StackedLineSeries,	
		IStacked100Series
    {
		#region Protected

		protected override SeriesView CreateView()
		{
			return new Stacked100LineSeriesView( this );
		}

		[TSSuppressSynthesizedInitializer]
		internal Stacked100LineSeriesView Stacked100LineView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast holds because CreateView here always returns a Stacked100LineSeriesView.
			this.Stacked100LineView = (Stacked100LineSeriesView)view;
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

		public Stacked100LineSeries()
        {
			this.DefaultStyleKey = typeof(Stacked100LineSeries);
        }

		#region Overrides

        [JAVASuppressWidgetMember]
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // Redraws once the base template is in place.
            this.RenderSeries (false);
        }

		#endregion // Overrides

		#endregion // Public

		#region Protected

		protected override void PrepareData()
        {
			base.PrepareData();

			// Called after the base pass so its percentage bounds win over the earlier Minimum and
			// Maximum.
			Stacked100DataPreparer.PrepareData( this );
        } 

		#endregion // Protected

		#region Internal

		internal override double GetValueForSeriesAtIndex(int seriesIndex, int valueIndex)
        {
            double totalItemValue = 0;
            for (int j = 0; j < this.Series.Count; j++)            
                totalItemValue += this.Series[j].ValueColumn[valueIndex];

            // Example: children 4 and 12 sum to 16, so series 1 gives 12 / 16 * 100 = 75; a zero
            // sum gives NaN or infinity.
            return this.Series[seriesIndex].ValueColumn[valueIndex] / totalItemValue * 100;
        }

		#endregion // Internal

	}
}
