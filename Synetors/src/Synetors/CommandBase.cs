using System;
using System.Windows.Input;
using Synetors.Controls;

namespace Synetors
{
	/// <summary>
	/// Base class for the suite's commands. A <see cref="CommandSource"/> resolves an instance for
	/// itself, so <see cref="CommandSource"/> tells the command which source (and so which element
	/// and target) it is running for.
	/// </summary>
	public abstract class CommandBase : ICommand
	{
		#region CommandSource

		/// <summary>
		/// The command source that resolved this command, or null when it is used on its own.
		/// </summary>
		public CommandSource CommandSource { get; internal set; }

		#endregion //CommandSource

		#region ICommand

		/// <summary>
		/// Returns whether the command can run with the given parameter.
		/// </summary>
		public abstract bool CanExecute(object parameter);

		/// <summary>
		/// Runs the command. Derived commands do their work in their override; the base does nothing.
		/// </summary>
		public virtual void Execute(object parameter)
		{
		}

		/// <summary>
		/// Sources re-query CanExecute through <see cref="CommandSourceManager.NotifyCanExecuteChanged"/>,
		/// so the command itself raises nothing.
		/// </summary>
		event EventHandler ICommand.CanExecuteChanged
		{
			add { }
			remove { }
		}

		#endregion //ICommand
	}
}
