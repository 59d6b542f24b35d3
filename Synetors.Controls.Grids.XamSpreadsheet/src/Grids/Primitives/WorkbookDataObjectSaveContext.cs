/*
 * Carries what the save providers need: the target data object, the worksheets whose tabs are
 * selected, and a map of the active pane's selected ranges. The constructor derives whole-column
 * and whole-row flags from that map. ShouldAddFormat asks the callback once per format and caches
 * the answer, so providers may ask repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Documents.Excel;
using System.Collections.ObjectModel;
using System.Linq;

namespace Synetors.Controls.Grids.Primitives
{
	internal class WorkbookDataObjectSaveContext
	{
		#region Member Variables

		private IDataObject _dataObject;
		/// <summary>
		/// Created lazily on the first ShouldAddFormat call that has a callback.
		/// </summary>
		private Dictionary<string, bool> _formatResults;
		private readonly Func<string, bool> _shouldAddFormatCallback;
		private readonly IList<Worksheet> _worksheetsToSave;
		private readonly bool _hasColumnSelection;
		private readonly bool _hasRowSelection;

		/// <summary>
		/// Stays null when no worksheet is found or the active pane has no selection.
		/// </summary>
		internal readonly CellRegionMapBase CellRegionMap;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookDataObjectSaveContext(Workbook workbook, IDataObject dataObject, Func<string, bool> shouldAddFormatCallback)
		{
			CoreUtilities.ValidateNotNull(workbook, "workbook");

			this.Workbook = workbook;
			_shouldAddFormatCallback = shouldAddFormatCallback;
			this.DataObject = dataObject;

			List<Worksheet> visibleWorksheets = new List<Worksheet>();
			foreach (Worksheet ws in (WorksheetCollection)workbook.Worksheets)
			{
				if (ws.DisplayOptions.IsTabSelected)
					visibleWorksheets.Add(ws);
			}

			_worksheetsToSave = new ReadOnlyCollection<Worksheet>(visibleWorksheets);

			// Falls back to the first tab-selected sheet when the window names none, and if no tab
			// is selected, no selection is read.
			Worksheet selectedWorksheet = (Worksheet)workbook.WindowOptions.SelectedWorksheet ?? visibleWorksheets.FirstOrDefault();

			if (selectedWorksheet != null)
			{
				selectedWorksheet.DisplayOptions.VerifySelectionInfo();

				WorksheetSelection worksheetSelection = selectedWorksheet.DisplayOptions.Selection;
				WorksheetPaneSelection selection = worksheetSelection.GetSelection(selectedWorksheet.DisplayOptions.ActivePane);
				if (selection != null)
				{
					// A single range uses the single-region map, while zero or several ranges go
					// to the many-region map.
					if (selection.Ranges.Count == 1)
					{
						this.CellRegionMap = new CellRegionMapSingle(selection.Ranges[0]);
					}
					else
					{
						this.CellRegionMap = new CellRegionMapMany(selection.Ranges.ToArray());
					}

					// Whole columns count as selected when the single row span starts at 0 and
					// reaches the last row, so with MaxCount 100, rows 0 to 99 qualify but 0 to 98
					// do not.
					_hasColumnSelection = this.CellRegionMap.SourceRows.Length == 1 && this.CellRegionMap.SourceRows[0].Start == 0 &&
						this.CellRegionMap.SourceRows[0].End >= selectedWorksheet.Rows.MaxCount - 1;
					// The same test on columns: one full-width span means whole rows are selected.
					_hasRowSelection = this.CellRegionMap.SourceColumns.Length == 1 && this.CellRegionMap.SourceColumns[0].Start == 0 &&
						this.CellRegionMap.SourceColumns[0].End >= selectedWorksheet.Columns.MaxCount - 1;
				}
			}
		}

		#endregion // Constructor

		#region Properties

		internal IDataObject DataObject
		{
			get { return _dataObject; }
			private set
			{
				if (_dataObject != value)
				{
					if (value == null)
						throw new ArgumentNullException();

					_dataObject = value;
				}
			}
		}

		public bool HasSelectedColumns
		{
			get { return _hasColumnSelection; }
		}

		public bool HasSelectedRows
		{
			get { return _hasRowSelection; }
		}

		public Workbook Workbook { get; private set; }

		public IList<Worksheet> Worksheets
		{
			get { return _worksheetsToSave; }
		}

		#endregion // Properties

		#region Methods

		public void AddData(string format, object data)
		{
			_dataObject.SetData(format, data);
		}

		public bool ShouldAddFormat(string format)
		{
			if (_shouldAddFormatCallback == null)
				return true;

			if (_formatResults == null)
				_formatResults = new Dictionary<string, bool>();

			bool result;
			// A cached result is reused, so the callback, and any SettingData event behind it,
			// runs at most once per format per context.
			if (!_formatResults.TryGetValue(format, out result))
				result = _formatResults[format] = _shouldAddFormatCallback(format);

			return result;
		}

		#endregion // Methods
	}
}
