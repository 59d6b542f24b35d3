using System.Collections.Generic;

using System.Collections;

namespace Synetors.Controls
{
	/// <summary>
	/// A common interface implemented by all datasource objects that are only capable of synchronously returning a set of data no larger than in memory.
	/// </summary>
	[System.Runtime.CompilerServices.DontHideAttribute]
	public interface IDataSourceLocalDataProvider : IDataSourceDataProvider
	{
		/// <summary>
		/// Source whose items the provider exposes.
		/// </summary>
		IEnumerable ItemsSource { get; set; }
		/// <summary>
		/// Index runs over the items counted by GetCount.
		/// </summary>
		object GetItemAtIndex( int index );
	}
}
