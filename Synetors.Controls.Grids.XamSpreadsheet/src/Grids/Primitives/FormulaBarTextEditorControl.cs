/*
 * Hosts formula-bar cell editing and sends its rich-text formatting and clipboard commands to the
 * spreadsheet's edit helper rather than acting on them locally. The static constructor registers
 * one pair of class-wide handlers for every listed command. On measure, the control finds its
 * embedded ScrollViewer and sets its scroll behaviour.
 */
namespace Synetors.Controls.Grids.Primitives
{
	using Synetors.Documents.Excel;

	using System.Windows;
	using System.Windows.Automation;
	using System.Windows.Automation.Peers;
	using System.Windows.Input;
	using System.Windows.Media.Animation;


	using System.Windows.Controls;
	using Synetors.ComponentModel;

	using Synetors.Documents.Excel.Serialization;

	using Synetors.Windows.Controls;
	using System.Windows.Documents;

	using Synetors;

	using Synetors.Windows.Grids;


	public class FormulaBarTextEditorControl : SpreadsheetCellEditorBase
	{
		/// <summary>
		/// Becomes true only after a ScrollViewer descendant is found, so measure passes before
		/// that point keep searching.
		/// </summary>
		private bool _embeddedScrollViewerInitializationComplete;

		static FormulaBarTextEditorControl()
		{
			// When Spreadsheet is null, Handled stays unchanged and the command keeps routing;
			// otherwise it carries the helper's result.
			var onCommandExecuted = new ExecutedRoutedEventHandler((o, e) =>
			{
				var editor = (FormulaBarTextEditorControl)o;
				if (editor.Spreadsheet != null)
					e.Handled = editor.Spreadsheet.EditHelper.ExecuteCommandOnInPlaceEditor(e.Command, e.Parameter);
			});

			var onCommandCanExecute = new CanExecuteRoutedEventHandler((o, e) =>
			{
				var editor = (FormulaBarTextEditorControl)o;
				if (editor.Spreadsheet != null)
					e.CanExecute = editor.Spreadsheet.EditHelper.CanExecuteCommandOnInPlaceEditor(e.Command, e.Parameter);

				// Set even when Spreadsheet is null, so CanExecute keeps its default false: the
				// commands show as disabled and the query stops here.
				e.Handled = true;
			});

			// copy some commands from RichTextBox
			foreach (var command in new RoutedUICommand[] { 
				EditingCommands.AlignCenter, EditingCommands.AlignJustify, EditingCommands.AlignLeft, EditingCommands.AlignRight,
				EditingCommands.DecreaseFontSize, EditingCommands.DecreaseIndentation, 
				EditingCommands.IncreaseFontSize, EditingCommands.IncreaseIndentation, EditingCommands.ToggleBold,
				EditingCommands.ToggleBullets, EditingCommands.ToggleInsert, EditingCommands.ToggleItalic, EditingCommands.ToggleNumbering,
				EditingCommands.ToggleSubscript, EditingCommands.ToggleSuperscript, EditingCommands.ToggleUnderline,
				ApplicationCommands.Copy, ApplicationCommands.Cut, ApplicationCommands.Paste, ApplicationCommands.Redo, ApplicationCommands.Undo, })
				CommandManager.RegisterClassCommandBinding(typeof(FormulaBarTextEditorControl), new CommandBinding(command, onCommandExecuted, onCommandCanExecute));
		}

		public FormulaBarTextEditorControl()
		{
		}

		internal override SpreadsheetCellEditorType EditorType
		{
			get
			{
				return SpreadsheetCellEditorType.FormularBarEditor;
			}
		}

		protected override Size MeasureOverride(Size constraint)
		{
			// initialize the embedded scrollviewer once to 
			// keep the ScrollIntoView feature that the RichTextBox provides
			if (!_embeddedScrollViewerInitializationComplete)
			{
				// Returns null before the template's visual tree exists; the flag then stays false
				// and the next measure retries.
				var viewer = PresentationUtilities.GetVisualDescendant<ScrollViewer>(this, null, null);
				if (viewer != null)
				{
					// Disabling horizontal scrolling limits content to the available width, so
					// text wraps, while vertical scrolling appears only on overflow.
					viewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
					viewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
					_embeddedScrollViewerInitializationComplete = true;
				}
			}

			// Runs after the viewer setup, so this layout pass already uses the new scroll
			// settings.
			return base.MeasureOverride(constraint);
		}
	}
}
