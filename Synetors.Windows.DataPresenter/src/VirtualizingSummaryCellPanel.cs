using System.Windows;
using System.Windows.Controls;

namespace Synetors.Windows.DataPresenter
{
	/// <summary>
	/// A virtualizing cells panel for <see cref="Synetors.Windows.DataPresenter.CellPresenter"/> elements that render summaries (XamDataGrid only).
	/// </summary>
	public class VirtualizingSummaryCellPanel : VirtualizingDataRecordCellPanel
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="VirtualizingSummaryCellPanel"/> class.
		/// </summary>
		public VirtualizingSummaryCellPanel()
		{
		}
		#endregion //Constructor
	}
}
