/*
 * Base class for providers that read a workbook from, or write one to, a data object context,
 * listing the formats supported in each direction. GetPreferredLoadFormat picks the first
 * supported load format that the context offers, and subclasses implement Load and Save.
 * UpdateSheetSelection rewrites each target sheet's active-pane selection to the given ranges
 * after extending them over merged cells.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives {
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Known limitation.")]
	internal abstract class WorkbookSerializationProviderBase {
		#region Static

		#region Member Variables

		/* NOTE: Do not modify values in this array! */
		static readonly string[] EmptyFormats = new string[0];

		#endregion // Member Variables

		#endregion // Static

		#region Constructor

		/// <summary>
		/// Uses the same format list for both loading and saving.
		/// </summary>
		protected WorkbookSerializationProviderBase(params string[] supportedFormats)
			: this(supportedFormats, supportedFormats) { }

		protected WorkbookSerializationProviderBase(string[] supportedLoadFormats, string[] supportedSaveFormats) {
			// A null array becomes the shared empty array, so neither list is null. The
			// collections wrap the arrays they are given rather than copying them.
			this.SupportedLoadFormats = new ReadOnlyCollection<string>(supportedLoadFormats ?? EmptyFormats);
			this.SupportedSaveFormats = new ReadOnlyCollection<string>(supportedSaveFormats ?? EmptyFormats);
		}

		#endregion // Constructor

		#region SupportedLoadFormats and SupportedSaveFormats

		public IList<string> SupportedLoadFormats { get; private set; }
		public IList<string> SupportedSaveFormats { get; private set; }

		#endregion // SupportedLoadFormats and SupportedSaveFormats

		#region Virtual Methods

		#region GetPreferredLoadFormat

		/// <summary>
		/// List order sets the priority: the first format the context reports as present wins, and
		/// null is returned when none is present.
		/// </summary>
		public virtual string GetPreferredLoadFormat(WorkbookDataObjectLoadContext context) {
			foreach (var supportedLoadFormat in this.SupportedLoadFormats) {
				if (context.GetDataPresent(supportedLoadFormat))
					return supportedLoadFormat;
			}
			return null;
		}

		#endregion // GetPreferredLoadFormat

		#endregion // Virtual Methods

		#region Load and Save (abstract)

		public abstract bool Load(WorkbookDataObjectLoadContext context);
		public abstract void Save(WorkbookDataObjectSaveContext context);

		#endregion // Load and Save (abstract)

		#region Methods

		#region UpdateSheetSelection

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Known limitation.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Known limitation.")]
		internal static WorksheetRegionAddress? UpdateSheetSelection(Worksheet[] sheetsTarget, WorksheetRegionAddress[] cellRangesTarget) {
			// Holds the first range, across all sheets, that grew when extended over merged cells;
			// it stays null if no range grew.
			var oldSelection = default(WorksheetRegionAddress?);
			foreach (var resultSheet in sheetsTarget) {
				var worksheetSelection = resultSheet.DisplayOptions.Selection;
				var worksheetPaneSelection = worksheetSelection.GetSelection(resultSheet.DisplayOptions.ActivePane);

				#region Select the appropriate cell

				// A sheet with no selection for its active pane gets a default selection added, so
				// the code below always has a pane selection to work with.
				if (null == worksheetPaneSelection) {
					worksheetPaneSelection = WorksheetPaneSelection.CreateDefault(resultSheet.DisplayOptions.ActivePane);
					worksheetSelection.PaneSelections.Add(worksheetPaneSelection);
				}

				// Resets the active cell in three cases: its range index is past the new ranges,
				// the active cell lies outside the new range at that index, or that range differs
				// from the old one there. The first test must come first so the next two do not
				// index past cellRangesTarget.
				if (worksheetPaneSelection.ActiveCellRangesId >= cellRangesTarget.Length ||
					!cellRangesTarget[worksheetPaneSelection.ActiveCellRangesId].Contains(worksheetPaneSelection.ActiveCell) ||
					!cellRangesTarget[worksheetPaneSelection.ActiveCellRangesId].Equals(worksheetPaneSelection.Ranges[worksheetPaneSelection.ActiveCellRangesId])) {
					// Clamps the index to the last new range (index 3 with two ranges becomes 1)
					// and moves the active cell to that range's top-left cell.
					var activeRangesId = worksheetPaneSelection.ActiveCellRangesId = Math.Min(worksheetPaneSelection.ActiveCellRangesId, cellRangesTarget.Length - 1);

					worksheetPaneSelection.ActiveCell = new WorksheetCellAddress(cellRangesTarget[activeRangesId].FirstRowIndex, cellRangesTarget[activeRangesId].FirstColumnIndex);
				}

				#endregion // Select the appropriate cell

				// Replaces the old ranges with the new ones, each possibly enlarged so that no
				// merged cell is cut.
				worksheetPaneSelection.Ranges.Clear();
				for (var i = 0; i < cellRangesTarget.Length; i++) {
					var cra = cellRangesTarget[i];
					resultSheet.ExtendRegionForMergedCells(ref cra, null);
					if (false == oldSelection.HasValue && cra != cellRangesTarget[i]) {
						oldSelection = cra;
					}
					worksheetPaneSelection.Ranges.Add(cra);
				}
			}

			return oldSelection;
		}

		#endregion // UpdateSheetSelection

		#endregion // Methods
	}
}
