using System;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Type of the argument in the <see cref="XamSyntaxEditor.ClipboardOperationExecuted">ClipboardOperationExecuted</see> event.
	/// </summary>
	public class ClipboardOperationExecutedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardOperationExecutedEventArgs"/> class.
		/// </summary>
		/// <param name="clipboardOperation">Specifies the <see cref="ClipboardOperation"/> that was executed.</param>
		/// <param name="dataObject">Specifies the <see cref="Primitives.SyntaxEditorDataObject"/> that was used to perform the operation.</param>
		public ClipboardOperationExecutedEventArgs(ClipboardOperation clipboardOperation, Primitives.SyntaxEditorDataObject dataObject)
		{
			// The checks match the executing arguments, but there is no Cancel flag: handlers can
			// only read the operation and its data object, both fixed here.
			CoreUtilities.ValidateNotNull(dataObject, "dataObject");
            CoreUtilities.ValidateEnum("clipboardOperation", typeof(ClipboardOperation), clipboardOperation);

			this.ClipboardOperation = clipboardOperation;

			this.DataObject = dataObject;
		}

		/// <summary>
		/// Gets the <see cref="ClipboardOperation">clipboard operation</see> that was executed.
		/// </summary>
		public ClipboardOperation ClipboardOperation { get; private set; }

		/// <summary>
		/// Gets the <see cref="Primitives.SyntaxEditorDataObject">data object</see> that was used
		/// to execute the <see cref="ClipboardOperation"/>.
		/// </summary>
		public Primitives.SyntaxEditorDataObject DataObject { get; private set; }
	}
}
