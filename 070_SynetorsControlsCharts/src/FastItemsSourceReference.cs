/*
 * Pairs a FastItemsSource with a public reference count, which the constructor sets to zero for
 * each new wrapper.
 */
namespace Synetors.Controls.Charts
{
	public class FastItemsSourceReference
	{
		public Synetors.FastItemsSource FastItemsSource;
		public int References;

		public FastItemsSourceReference(Synetors.FastItemsSource fastItemsSource)
		{
			this.FastItemsSource = fastItemsSource;
			References = 0;
		}
	}
}
