using System.ComponentModel;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// The sort (and group) descriptions of a data source or data provider; a data source keeps
	/// its provider's collection in step through SyncTarget.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	public class SortDescriptionCollection : Synetors.Collections.SyncableObservableCollection<SortDescription>
	{
		public SortDescriptionCollection()
		{
		}
	}
}
