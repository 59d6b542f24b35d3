using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A subclass of a <see cref="SyncableObservableCollection&lt;Object&gt;"/> that exposes an option to suppress collection change events.
	/// </summary>
	[JAVAWidget(UseMethodAccessorsStyle = true)]
	[TSWidget(UseMethodAccessorsStyle = true)]
	public class FunnelChartSelectedItemsCollection : SyncableObservableCollection<object>
	{
		/// <summary>
		/// This only stores the flag. The class never reads it itself, so the code that raises
		/// change notifications has to check it.
		/// </summary>
		private bool _suppressCollectionChange;

		/// <summary>
		/// Gets or sets whether collection change notifications will be sent.
		/// </summary>
		public bool SuppressCollectionChange
		{
			get { return _suppressCollectionChange; }
			set { _suppressCollectionChange = value; }
		}
	}
}
