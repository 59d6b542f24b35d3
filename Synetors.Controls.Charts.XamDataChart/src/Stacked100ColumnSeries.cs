/*
 * Percent-stacked column series built on the stacked column series. It reports IsPercentBased,
 * creates and keeps a Stacked100ColumnSeriesView that GetSeriesView returns, and falls back to the
 * column default resolution when none is set. After the base data pass, the shared preparer turns
 * Minimum and Maximum into percentages. Single values are returned as their share of the per-index
 * total across all child series.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	public class Stacked100ColumnSeries : 
		StackedColumnSeries,
		IStacked100Series
    {
        protected override double ResolveActualResolution()
        {
            // A NaN Resolution means unset and gets the column default; an explicit value keeps
            // the base behaviour.
            if (!double.IsNaN(this.Resolution))
                return base.ResolveActualResolution();
            return Defaults.ColumnSeries_Resolution;
        }

		#region Public

		public override bool IsPercentBased
        {
			get
			{
				return true;
			}
		}

		public Stacked100ColumnSeries()
        {
			this.DefaultStyleKey = typeof(Stacked100ColumnSeries);
        }

		#region Overrides

        [JAVASuppressWidgetMember]
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            this.RenderSeries (false);
        }

		#endregion // Overrides

		#endregion // Public

		#region Protected

		protected override SeriesView CreateView()
		{
			return new Stacked100ColumnSeriesView( this );
		}

		[TSSuppressSynthesizedInitializer]
		internal Stacked100ColumnSeriesView Stacked100ColumnView { get; set; }

		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The view always comes from CreateView above, so the cast matches its type.
			this.Stacked100ColumnView = (Stacked100ColumnSeriesView)view;
		}

		internal override CategorySeriesView GetSeriesView()
		{
			// Null until OnViewCreated has run, because the auto-property starts empty.
			return this.Stacked100ColumnView;
		}

		protected override void PrepareData()
        {
            base.PrepareData();

			// Must follow the base call, since it overwrites the bounds that call set.
			Stacked100DataPreparer.PrepareData( this );
        }

		#endregion // Protected

		#region Internal

		internal override double GetValueForSeriesAtIndex(int seriesIndex, int valueIndex)
        {
            double totalItemValue = 0;
            for (int j = 0; j < this.Series.Count; j++)            
                totalItemValue += this.Series[j].ValueColumn[valueIndex];

            // Example: children 1 and 3 sum to 4, so series 0 gives 1 / 4 * 100 = 25; an all-zero
            // index gives NaN or infinity.
            return this.Series[seriesIndex].ValueColumn[valueIndex] / totalItemValue * 100;
        }

		#endregion // Internal
	}
}
