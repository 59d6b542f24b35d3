using System;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Type of the argument in the <see cref="XamSyntaxEditor.ClipboardOperationExecuting">ClipboardOperationExecuting</see> and
	/// <see cref="XamSyntaxEditor.ClipboardOperationExecuted">ClipboardOperationExecuted</see> events.
	/// </summary>
	public class ClipboardOperationExecutingEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardOperationExecutingEventArgs"/> class.
		/// </summary>
		/// <param name="clipboardOperation">Specifies the <see cref="ClipboardOperation"/> that was executed.</param>
		/// <param name="dataObject">Specifies the <see cref="DataObject"/> that was used to perform the operation.</param>
		public ClipboardOperationExecutingEventArgs(ClipboardOperation clipboardOperation, Primitives.SyntaxEditorDataObject dataObject)
		{
			// The arguments are validated before either property is set. With private setters,
			// handlers see the values fixed at construction.
			CoreUtilities.ValidateNotNull(dataObject, "dataObject");
            CoreUtilities.ValidateEnum("clipboardOperation", typeof(ClipboardOperation), clipboardOperation);

			// As a CancelEventArgs, this also carries a Cancel flag that handlers can set.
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
