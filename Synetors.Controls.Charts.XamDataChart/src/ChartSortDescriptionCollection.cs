/*
 * Pairs ChartSortDescription items with framework SortDescription values. Compare matches on field
 * name alone, so two sorts of one field in opposite directions still match. CreateFrom and
 * CreateTo copy field and direction between the two types.
 */
namespace Synetors.Controls.Charts
{
    using System.ComponentModel;

    using Synetors.Controls;
    using System.Windows;

    [System.Runtime.CompilerServices.Widget]
	[System.Runtime.CompilerServices.WidgetTreatAsCollection("Synetors.Controls.Charts.ChartSortDescription")]
	public class ChartSortDescriptionCollection : SyncableObservableCollection<ChartSortDescription, SortDescription>
	{
		public ChartSortDescriptionCollection()
		{
			this.Compare = delegate(ChartSortDescription s1, SortDescription s2)
			{
				if (s1.Field == s2.PropertyName)
					return true;
				return false;
			};

			this.CreateFrom = delegate(SortDescription s2)
			{
				return new ChartSortDescription(s2.PropertyName, s2.Direction);
			};
		   
			this.CreateTo = delegate(ChartSortDescription s1)
			{
				var direction = s1.SortDirection;
				return new SortDescription(s1.Field, direction);
			};
			
		}
	}

}
