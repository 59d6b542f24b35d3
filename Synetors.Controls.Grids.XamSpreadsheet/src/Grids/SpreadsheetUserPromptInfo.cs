/*
 * Packages the data for a prompt shown to the user: what triggered it, an optional exception and
 * context, whether the user may cancel, and the message text. When no message is passed, the
 * constructor looks up a resource string for known triggers, then falls back to the exception's
 * message, and otherwise leaves it null. DisplayMessage starts true, and DisplayMessageResolved
 * also requires a non-empty message, so a prompt without text is not shown.
 */
using System;

namespace Synetors.Controls.Grids
{
	internal class SpreadsheetUserPromptInfo
	{
		#region Constructor
		internal SpreadsheetUserPromptInfo(
			SpreadsheetUserPromptTrigger trigger, 
			string message = null, 
			Exception exception = null, 
			object context = null, 
			bool allowCancel = false)
		{
			this.Trigger = trigger;

			this.Exception = exception;
			this.Context = context;
			this.DisplayMessage = true;
			this.AllowCancel = allowCancel;

			// Only null triggers the lookup. An explicit empty string is kept as the message and
			// later makes DisplayMessageResolved false.
			if (message == null)
			{
				string resKey = null;
				switch (trigger)
				{
					case SpreadsheetUserPromptTrigger.DeletingWorksheets:
						resKey = "DeleteWorksheets_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidCommandForMixedCellSelections:
						resKey = "InvalidCommand_MixedSelection_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidCommandForOverlappingSelections:
						resKey = "InvalidCommand_OverlappingSelection_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidNameBoxValue:
						resKey = "InvalidNameBoxValue_Message";
						break;
					case SpreadsheetUserPromptTrigger.PasteCellRangeSize:
						resKey = "PasteError_CellRangeSize_Message";
						break;
					case SpreadsheetUserPromptTrigger.PasteMultipleSourceAndTargetRanges:
						resKey = "PasteError_MultipleSourceAndTargetRanges_Message";
						break;
					case SpreadsheetUserPromptTrigger.PasteInvalidSourceRanges:
						resKey = "PasteError_InvalidSourceRanges_Message";
						break;
					case SpreadsheetUserPromptTrigger.PasteInvalidSheetCount:
						resKey = "PasteError_InvalidSelectedSheetCount_Message";
						break;
					case SpreadsheetUserPromptTrigger.PasteIntersectsMergedCells:
						resKey = "PasteError_IntersectsMergedCells_Message";
						break;
					case SpreadsheetUserPromptTrigger.IntersectsMergedCells:
						resKey = "Error_IntersectsMergedCells_Message";
						break;
					case SpreadsheetUserPromptTrigger.CopyInvalidRanges:
						resKey = "CopyError_InvalidSelection_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidCommandForMultipleSelections:
						resKey = "InvalidCommand_MultipleSelection_Message";
						break;
					case SpreadsheetUserPromptTrigger.TableChangeWithMultipleSelectedSheets:
						resKey = "InvalidCommand_TableChangeWithMultipleSheetSelection_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidHyperlinkAddress:
						resKey = "Error_InvalidHyperlinkAddress_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidHyperlinkReference:
						resKey = "Error_InvalidHyperlinkReference_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidProtectedWorksheetChange:
						resKey = "Error_InvalidProtectedWorksheetChange_Message";
						break;
					case SpreadsheetUserPromptTrigger.NoSingleAllowedEditRange:
						resKey = "Error_NoSingleAllowedEditRange_Message";
						break;
					case SpreadsheetUserPromptTrigger.InvalidArrayFormulaLockedState:
						resKey = "Error_InvalidArrayFormulaLockedState_Message";
						break;
					case SpreadsheetUserPromptTrigger.ChangePartOfDataTable:
						resKey = "Error_ChangePartOfDataTableError_Message";
						break;
					case SpreadsheetUserPromptTrigger.DeletingLockedColumnCells:
						resKey = "Error_DeletingLockedColumnCells_Message";
						break;
					case SpreadsheetUserPromptTrigger.DeletingLockedRowCells:
						resKey = "Error_DeletingLockedRowCells_Message";
						break;
				}

				// A mapped trigger's resource text wins even if an exception was passed. For
				// example, PasteCellRangeSize with an exception still gets the text for
				// PasteError_CellRangeSize_Message. An unmapped trigger with an exception gets
				// exception.Message, and with neither, Message stays null.
				if (resKey != null)
				{
					message = SpreadsheetUtilities.GetResourceString(resKey);
				}
				else if (exception != null)
				{
					message = exception.Message;
				}
			}
			
			this.Message = message;
		} 
		#endregion // Constructor

		#region Properties

		#region AllowCancel
		/// <summary>
		/// Fixed by the constructor, whereas Cancel can be set afterwards.
		/// </summary>
		internal bool AllowCancel 
		{
			get; 
			private set; 
		} 
		#endregion // AllowCancel

		#region Cancel
		internal bool Cancel 
		{
			get; 
			set; 
		}
		#endregion // Cancel

		#region Context
		internal object Context 
		{
			get; 
			private set; 
		} 
		#endregion // Context

		#region DisplayMessage
		/// <summary>
		/// Set to true by the constructor; setting it to false hides the prompt even when Message
		/// has text.
		/// </summary>
		internal bool DisplayMessage 
		{
			get; 
			set; 
		}
		#endregion // DisplayMessage

		#region DisplayMessageResolved

		/// <summary>
		/// Gets if the message will be displayed to the end users
		/// </summary>
		internal bool DisplayMessageResolved
		{
			// Null and empty messages both count as nothing to show.
			get { return this.DisplayMessage && !string.IsNullOrEmpty(this.Message); }
		}

		#endregion // DisplayMessageResolved

		#region Exception
		internal Exception Exception 
		{
			get; 
			private set; 
		}
		#endregion // Exception

		#region Message
		/// <summary>
		/// Settable after construction, which replaces the text the constructor resolved.
		/// </summary>
		internal string Message 
		{
			get; 
			set; 
		}
		#endregion // Message

		#region Trigger
		internal SpreadsheetUserPromptTrigger Trigger 
		{
			get; 
			private set; 
		} 
		#endregion // Trigger

		#endregion // Properties
	}
}
