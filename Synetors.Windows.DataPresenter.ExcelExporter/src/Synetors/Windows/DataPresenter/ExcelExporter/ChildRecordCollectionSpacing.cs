using System;
using System.Windows;
using Synetors.Windows.Licensing;
using Synetors.Windows;
using Synetors.Windows.DataPresenter;


namespace Synetors.Windows.DataPresenter.ExcelExporter
{
	#region ChildRecordCollectionSpacing

	/// <summary>
	/// Describes how to space out the child record collections when exporting to the worksheet.
	/// </summary>
	/// <seealso cref="DataPresenterExcelExporter.ChildRecordCollectionSpacing"/>
	public enum ChildRecordCollectionSpacing
	{
		/// <summary>
		/// No gaps between child records and their child records or parent records.
		/// </summary>
		None			= 0,

		/// <summary>
		/// Single row gap between a child record and it's parent record and its sibling data records.
		/// </summary>
		SingleRow		= 1,
	}

	#endregion // ChildRecordCollectionSpacing
}
