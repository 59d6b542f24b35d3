using Synetors.Controls;
using System.Windows.Input;

namespace Synetors.Controls.Editors.Primitives
{
	#region SyntaxEditorCommandSource

	/// <summary>
	/// CommandSource for the XamEditor components.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>XamEditorCommandSource</b> class defines a source for commands that are specific to the
	/// components in the XamEditor assembly.
	/// </para>
	/// </remarks>
	/// <seealso cref="SyntaxEditorCommand"/>
	public class SyntaxEditorCommandSource : CommandSource
	{
		#region Properties

		#region Public Properties

		#region CommandType

		/// <summary>
		/// Specifies the type of editor command that this source supports.
		/// </summary>
		public SyntaxEditorCommandType CommandType
		{
			// This value is read only when a command is resolved; changing it later has no effect
			// on a command that was already created.
			get;
			set;
		}

		#endregion // CommandType

		#endregion // Public Properties

		#endregion // Properties

		#region Base class overrides

		#region ResolveCommand

		/// <summary>
		/// Gets the <see cref="SyntaxEditorCommand"/> that this source supports.
		/// </summary>
		/// <returns>The <see cref="SyntaxEditorCommand"/> as defined by the CommandType property.</returns>
		protected override ICommand ResolveCommand()
		{
			// A new command instance is created on every resolve; it keeps no state except the
			// command type.
			return new SyntaxEditorCommand( CommandType );
		}

		#endregion // ResolveCommand

		#endregion // Base class overrides
	}

	#endregion // SyntaxEditorCommandSource
}
