/*
 * An observable list of ring series that raises change notifications whenever series are added or
 * removed.
 */
using System.Collections.ObjectModel;
namespace Synetors.Controls.Charts
{
	[global::System.Runtime.CompilerServices.TSWidgetAttribute]
	public class RingSeriesCollection : global::System.Collections.ObjectModel.ObservableCollection<RingSeriesBase>
	{
		public RingSeriesCollection()
		{
		}
	}
}
