using System.Collections.Generic;
using System.Windows.Input;

namespace Synetors.Controls.Primitives
{
	/// <summary>
	/// A control's command table: for each command the states it needs (and may not be in) to
	/// run at all, and the key gestures that trigger commands in given states. States are bit
	/// masks of the control's state enumeration.
	/// </summary>
	internal class CommandsHelper<TCommand> where TCommand : struct
	{
		#region CommandDefinition

		internal class CommandDefinition
		{
			internal readonly TCommand _command;
			internal readonly long _disallowedState;
			internal readonly long _requiredState;

			internal CommandDefinition(TCommand command, long disallowedState, long requiredState)
			{
				_command = command;
				_disallowedState = disallowedState;
				_requiredState = requiredState;
			}

			internal bool Matches(long state)
			{
				return (state & _requiredState) == _requiredState && (state & _disallowedState) == 0;
			}
		}

		#endregion // CommandDefinition

		#region CommandWrapper

		/// <summary>
		/// A key gesture bound to a command in the states given; the gesture's modifiers must be
		/// down and the disallowed modifiers up.
		/// </summary>
		internal class CommandWrapper : CommandDefinition
		{
			internal readonly KeyGesture _gesture;
			internal readonly ModifierKeys _disallowedModifiers;

			internal CommandWrapper(TCommand command, long disallowedState, long requiredState, KeyGesture gesture, ModifierKeys disallowedModifiers)
				: base(command, disallowedState, requiredState)
			{
				_gesture = gesture;
				_disallowedModifiers = disallowedModifiers;
			}

			internal bool Matches(Key key, ModifierKeys modifiers, long state)
			{
				return _gesture.Key == key
					&& (modifiers & _gesture.Modifiers) == _gesture.Modifiers
					&& (modifiers & _disallowedModifiers) == 0
					&& this.Matches(state);
			}
		}

		#endregion // CommandWrapper

		private readonly CommandWrapper[] _wrappers;
		private readonly Dictionary<TCommand, CommandDefinition> _definitions = new Dictionary<TCommand, CommandDefinition>();

		internal CommandsHelper(CommandWrapper[] wrappers, CommandDefinition[] definitions)
		{
			_wrappers = wrappers;
			foreach (CommandDefinition definition in definitions)
				_definitions[definition._command] = definition;
		}

		/// <summary>
		/// The minimum states of the command, or null when it has none.
		/// </summary>
		internal CommandDefinition GetDefinition(TCommand command)
		{
			CommandDefinition definition;
			return _definitions.TryGetValue(command, out definition) ? definition : null;
		}

		/// <summary>
		/// Whether the state meets the command's minimum states; null when the command has none.
		/// </summary>
		internal bool? DoesMinimumStateMatch(TCommand command, long state)
		{
			CommandDefinition definition = this.GetDefinition(command);
			return definition != null ? definition.Matches(state) : (bool?)null;
		}

		/// <summary>
		/// The commands that the key with the modifiers triggers in the state, in the order they
		/// were bound, or null when there are none.
		/// </summary>
		internal IEnumerable<TCommand> GetMatchingCommands(Key key, ModifierKeys modifiers, long state)
		{
			List<TCommand> commands = null;
			foreach (CommandWrapper wrapper in _wrappers)
			{
				if (wrapper.Matches(key, modifiers, state) && this.DoesMinimumStateMatch(wrapper._command, state) != false)
				{
					if (commands == null)
						commands = new List<TCommand>();

					commands.Add(wrapper._command);
				}
			}

			return commands;
		}
	}
}
