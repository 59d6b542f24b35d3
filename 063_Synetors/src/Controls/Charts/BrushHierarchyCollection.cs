/*
 * Holds BrushHierarchy items in an observable collection whose indexer returns null for an index
 * outside the list instead of throwing.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Olap.Data;
using Synetors.Olap.Helpers;
using Synetors.Olap.Data.Schema;
using System.Collections.ObjectModel;
using Synetors.Olap;
using Synetors.Olap.Helpers.UI;

namespace Synetors.Controls.Charts
{
	public class BrushHierarchyCollection : ObservableCollection<BrushHierarchy>
	{
		/// <summary>
		/// Reads out of range give null; writes go straight to the base indexer.
		/// </summary>
		public BrushHierarchy this[int index]
		{
			get
			{
				if (index < 0 || index >= Count)
					return null;
				return base[index];
			}
			set
			{
				base[index] = value;
			}
		}
	}
}
