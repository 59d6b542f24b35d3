/*
 * Describes how a cell's underline is drawn. Thickness and the single-or-double choice come
 * straight from the caller, while ClipToTextArea is worked out from the sheet, the value and its
 * format.
 */
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;

namespace Synetors.Controls.Grids
{
	internal class AccountingUnderlineInfo
	{
		#region Members
		
		internal bool IsSingle; 
		internal ushort Thickness; 
		internal bool ClipToTextArea;

		#endregion //Members

		#region Methods

		internal static AccountingUnderlineInfo Create(ushort underlineHeight, bool isSingle, Worksheet worksheet, object value, WorksheetCellFormatData format)
		{
			var accInfo = new AccountingUnderlineInfo();
			accInfo.Thickness = underlineHeight;
			accInfo.IsSingle = isSingle; 

			bool clipToTextArea = false;
			// Clipping is only considered for a number shown as its value rather than as formula
			// text, on a sheet that has a workbook; every other case leaves it false.
			if (null != worksheet && !worksheet.DisplayOptions.ShowFormulasInCells && null != value && Utilities.IsNumber(value))
			{
				Workbook workbook = worksheet.Workbook;
				if (null != workbook)
				{
					clipToTextArea = true;
					int formatStringIndex = format.FormatStringIndexResolved;
					// Index zero skips the lookup and keeps clipping on; a valid format whose
					// first section is Accounting turns clipping back off.
					if (0 != formatStringIndex)
					{
						ValueFormatter valueFormatter = workbook.Formats.GetValueFormatter(formatStringIndex);
						if (valueFormatter.IsValid && valueFormatter.GetSectionType(0) == ValueFormatter.SectionType.Accounting)
							clipToTextArea = false;
					}
				}
			}

			accInfo.ClipToTextArea = clipToTextArea;

			return accInfo;
		}

		#endregion //Methods
	}
}
