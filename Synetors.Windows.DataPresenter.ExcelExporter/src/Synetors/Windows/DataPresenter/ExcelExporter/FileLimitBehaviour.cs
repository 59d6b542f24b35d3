using System.Windows;
using Synetors.Windows.Licensing;
using Synetors.Windows;
using Synetors.Windows.DataPresenter;


namespace Synetors.Windows.DataPresenter.ExcelExporter
{
	#region FileLimitBehaviour

	/// <summary>
	/// Used to control the behaviour when the between the record manager's <see cref="DataPresenterExcelExporter.MaxRecordsExportedPerFile"/> and the number
	/// of records that the workbook has allocated space for.
	/// </summary>
	public enum FileLimitBehaviour
	{
		/// <summary>
		/// Truncates the data.
		/// </summary>
		TruncateData = 1,

		/// <summary>
		/// Throws an exception.
		/// </summary>
		ThrowException  = 0,
	}

	#endregion // FileLimitBehaviour
}
