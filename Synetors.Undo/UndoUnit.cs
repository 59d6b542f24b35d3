// The suite's undo framework (namespace Synetors.Undo), which no part holds: written from the
// callers in 136 (TextDocumentUndoUnit, IndentOutdentUndoUnit, ReplaceAllUndoUnit, TextDocument).
using System;

namespace Synetors.Undo
{
	/// <summary>
	/// Says whether a unit is being run as an undo or as a redo.
	/// </summary>
	public enum UndoHistoryItemType
	{
		Undo,
		Redo
	}

	/// <summary>
	/// The answer of <see cref="UndoUnit.Merge"/>: whether the unit being added was folded into the
	/// unit on top of the history.
	/// </summary>
	public enum UndoMergeAction
	{
		NotMerged,
		Merged
	}

	/// <summary>
	/// Handed to <see cref="UndoUnit.Execute"/>.
	/// </summary>
	public class UndoExecuteContext
	{
		internal UndoExecuteContext(UndoManager undoManager, UndoHistoryItemType executeItemType)
		{
			this.UndoManager = undoManager;
			this.ExecuteItemType = executeItemType;
		}

		public UndoManager UndoManager { get; private set; }

		/// <summary>
		/// Undo when the unit comes off the undo history, Redo when it comes off the redo history.
		/// </summary>
		public UndoHistoryItemType ExecuteItemType { get; private set; }
	}

	/// <summary>
	/// Handed to <see cref="UndoUnit.Merge"/> of the unit on top of the undo history.
	/// </summary>
	public class UndoMergeContext
	{
		internal UndoMergeContext(UndoManager undoManager, UndoUnit unitBeingAdded)
		{
			this.UndoManager = undoManager;
			this.UnitBeingAdded = unitBeingAdded;
		}

		public UndoManager UndoManager { get; private set; }

		public UndoUnit UnitBeingAdded { get; private set; }
	}

	/// <summary>
	/// One undoable change. Executing it makes the reverse change, which its target hands back to
	/// the manager through <see cref="UndoManager.AddChange"/>.
	/// </summary>
	public abstract class UndoUnit
	{
		/// <summary>
		/// The object the change was made to.
		/// </summary>
		public abstract object Target { get; }

		protected internal abstract bool Execute(UndoExecuteContext executeInfo);

		public abstract string GetDescription(UndoHistoryItemType itemType, bool detailed);

		protected internal virtual UndoMergeAction Merge(UndoMergeContext mergeInfo)
		{
			return UndoMergeAction.NotMerged;
		}

		public override string ToString()
		{
			return this.GetDescription(UndoHistoryItemType.Undo, false);
		}
	}
}
