using System.Windows.Input;

namespace Synetors.Controls
{
	/// <summary>
	/// An object that can run commands from a <see cref="CommandSource"/>: the source uses the
	/// first target, from its element up the tree, that supports its command.
	/// </summary>
	public interface ICommandTarget
	{
		/// <summary>
		/// Returns whether this target handles the command.
		/// </summary>
		bool SupportsCommand(ICommand command);

		/// <summary>
		/// Returns the parameter the command receives when the source sets none.
		/// </summary>
		object GetParameter(CommandSource source);
	}
}
