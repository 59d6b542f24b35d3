/*
 * Declares a contract to get a FastItemsSource for an enumerable and later release it.
 */
namespace Synetors.Controls.Charts
{
	public interface IFastItemsSourceProvider
	{
		Synetors.FastItemsSource GetFastItemsSource(System.Collections.IEnumerable target);
		Synetors.FastItemsSource ReleaseFastItemsSource(System.Collections.IEnumerable itemsSource);
	}
}
