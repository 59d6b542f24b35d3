// The suite's undo framework (namespace Synetors.Undo), which no part holds: written from the
// callers in 136 (TextDocument.CreateNextSnapshot, ClearUndoRedoHistory).
using System;
using System.Collections.Generic;

namespace Synetors.Undo
{
	/// <summary>
	/// Keeps the undo and redo histories. A change added while a unit is being undone goes onto
	/// the redo history, one added while redoing goes onto the undo history, and any other change
	/// goes onto the undo history (merged with the top unit where that unit agrees) and clears the
	/// redo history.
	/// </summary>
	public class UndoManager
	{
		private readonly List<UndoUnit> _undoHistory = new List<UndoUnit>();
		private readonly List<UndoUnit> _redoHistory = new List<UndoUnit>();
		private UndoHistoryItemType? _executing;

		public bool CanUndo
		{
			get { return _undoHistory.Count > 0 && _executing == null; }
		}

		public bool CanRedo
		{
			get { return _redoHistory.Count > 0 && _executing == null; }
		}

		public void AddChange(UndoUnit unit)
		{
			if (unit == null)
				throw new ArgumentNullException("unit");

			if (_executing == UndoHistoryItemType.Undo)
			{
				_redoHistory.Add(unit);
				return;
			}

			if (_executing == null)
			{
				_redoHistory.Clear();

				if (_undoHistory.Count > 0 &&
					_undoHistory[_undoHistory.Count - 1].Merge(new UndoMergeContext(this, unit)) == UndoMergeAction.Merged)
					return;
			}

			_undoHistory.Add(unit);
		}

		public bool Undo()
		{
			return this.Execute(_undoHistory, UndoHistoryItemType.Undo);
		}

		public bool Redo()
		{
			return this.Execute(_redoHistory, UndoHistoryItemType.Redo);
		}

		/// <summary>
		/// Drops every unit, from both histories, that the match picks. There are no transactions
		/// here, so includeRootTransaction changes nothing.
		/// </summary>
		public void RemoveAll(Func<UndoUnit, bool> match, bool includeRootTransaction)
		{
			_undoHistory.RemoveAll(unit => match(unit));
			_redoHistory.RemoveAll(unit => match(unit));
		}

		private bool Execute(List<UndoUnit> history, UndoHistoryItemType itemType)
		{
			if (_executing != null || history.Count == 0)
				return false;

			UndoUnit unit = history[history.Count - 1];
			history.RemoveAt(history.Count - 1);

			_executing = itemType;
			try
			{
				return unit.Execute(new UndoExecuteContext(this, itemType));
			}
			finally
			{
				_executing = null;
			}
		}
	}
}
