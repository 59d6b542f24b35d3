using System.Windows.Input;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Represents a means for declaratively invoking a <see cref="SyntaxEditorCommand"/>.
	/// </summary>
	public class SyntaxEditorCommandSource : CommandSource
	{
		#region Base Class Overrides

		#region ResolveCommand

		/// <summary>
		/// Returns the <see cref="SyntaxEditorCommand"/> for the exposed <see cref="CommandSource.Command"/> property.
		/// </summary>
		/// <returns>Returns a new instance of <see cref="SyntaxEditorCommand"/> for the value of the <see cref="CommandType"/> property.</returns>
		protected override ICommand ResolveCommand()
		{
			// A new command is built on each resolve from the current CommandType; a command
			// already resolved keeps the type it was created with, because SyntaxEditorCommand
			// stores it at construction.
			return new SyntaxEditorCommand( CommandType );
		}

		#endregion // ResolveCommand

		#endregion // Base Class Overrides

		#region Public Properties

		#region CommandType

		/// <summary>
		/// Gets or sets a value identifying the expected result of the command when invoked.
		/// </summary>
		/// <returns>Returns a value representing the specified <see cref="SyntaxEditorCommandType"/> value which identifies the expected result of the command when invoked.</returns>
		public SyntaxEditorCommandType CommandType { get; set; }

		#endregion // CommandType

		#endregion // Public Properties
    }
}
