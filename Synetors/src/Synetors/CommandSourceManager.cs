using System;
using System.Collections.Generic;
using System.Windows.Input;
using Synetors.Controls;

namespace Synetors
{
	/// <summary>
	/// Keeps (weakly) the command sources attached to elements and the command targets registered
	/// by controls, so a change in a command's availability reaches every source of that command.
	/// </summary>
	public static class CommandSourceManager
	{
		#region Member Variables

		private static readonly object _lock = new object();
		private static readonly List<WeakReference> _sources = new List<WeakReference>();
		private static readonly List<WeakReference> _targets = new List<WeakReference>();

		#endregion //Member Variables

		#region Public Methods

		/// <summary>
		/// Registers a command target that a source falls back to when no element above it
		/// supports its command.
		/// </summary>
		public static void RegisterCommandTarget(ICommandTarget target)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			Add(_targets, target);
		}

		/// <summary>
		/// Re-evaluates CanExecute for every attached source (of the calling thread) whose command
		/// is of the given type, enabling or disabling its element.
		/// </summary>
		public static void NotifyCanExecuteChanged(Type commandType)
		{
			foreach (CommandSource source in Live(_sources))
			{
				if (!source.CheckAccess())
					continue;

				ICommand command = source.Command;
				if (command != null && commandType.IsInstanceOfType(command))
					source.RefreshCanExecute();
			}
		}

		#endregion //Public Methods

		#region Internal Methods

		internal static void AddSource(CommandSource source)
		{
			Add(_sources, source);
		}

		internal static void RemoveSource(CommandSource source)
		{
			lock (_lock)
				_sources.RemoveAll(r => !r.IsAlive || r.Target == source);
		}

		/// <summary>
		/// The first live registered target that supports the command, or null.
		/// </summary>
		internal static ICommandTarget FindRegisteredTarget(ICommand command)
		{
			foreach (ICommandTarget target in Live(_targets))
			{
				if (target.SupportsCommand(command))
					return target;
			}

			return null;
		}

		#endregion //Internal Methods

		#region Private Methods

		private static void Add(List<WeakReference> list, object item)
		{
			lock (_lock)
			{
				list.RemoveAll(r => !r.IsAlive || r.Target == item);
				list.Add(new WeakReference(item));
			}
		}

		private static List<object> Live(List<WeakReference> list)
		{
			var live = new List<object>();
			lock (_lock)
			{
				list.RemoveAll(r => !r.IsAlive);
				foreach (WeakReference r in list)
				{
					object item = r.Target;
					if (item != null)
						live.Add(item);
				}
			}

			return live;
		}

		#endregion //Private Methods
	}
}
