/*
 * Pairs ChartGroupDescription items with framework SortDescription values through three delegates.
 * Compare matches when the field equals the property name and ignores direction. CreateFrom and
 * CreateTo convert between the two types, carrying field and direction across.
 */
using System.ComponentModel;
using System.Windows;
using Synetors.Controls;

namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.Widget]
	[System.Runtime.CompilerServices.WidgetTreatAsCollection("Synetors.Controls.Charts.ChartGroupDescription")]
    public class ChartGroupDescriptionCollection : SyncableObservableCollection<ChartGroupDescription, SortDescription>
	{
		public ChartGroupDescriptionCollection()
		{
            this.Compare = delegate(ChartGroupDescription s1, SortDescription s2)
			{
				if (s1.Field == s2.PropertyName)
					return true;
				return false;
			};

            this.CreateFrom = delegate(SortDescription s2)
            {
                return new ChartGroupDescription(s2.PropertyName, s2.Direction);
            };

            this.CreateTo = delegate(ChartGroupDescription s1)
            {
                var direction = s1.SortDirection;
                return new SortDescription(s1.Field, direction);
            };

        }

    }

}
