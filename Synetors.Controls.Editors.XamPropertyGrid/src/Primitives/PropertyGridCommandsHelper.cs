/*
 * Builds the two tables the base command helper is constructed from: the grid states each command
 * requires before it can run, and the key gestures that trigger commands, each with its own
 * required and forbidden states and modifiers. Both come from static builders called in the
 * constructor, so each instance gets fresh arrays, and state flags are widened to long.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// The property grid's command table: the states each command needs and its keys. Up, Down,
	/// Home, End and the page keys reach the grid as the framework's component commands (see
	/// XamPropertyGrid.InitializeHandlersForFrameworkCommands), so they are not bound here.
	/// </summary>
	internal class PropertyGridCommandsHelper : CommandsHelper<PropertyGridCommandType>
	{
		internal PropertyGridCommandsHelper()
			: base(GetCommandWrappers(), GetMinimumStates())
		{
		}

		private static CommandDefinition[] GetMinimumStates()
		{
			List<CommandDefinition> definitions = new List<CommandDefinition>();

			// The disallowed mask is 0 in every definition here, so each command is gated only by
			// the flags it requires; moving the selection needs just a selected item.
			AddDefinitions(definitions, 0, PropertyGridStates.HasSelectedItem,
				PropertyGridCommandType.SelectNextItem, PropertyGridCommandType.SelectPreviousItem);
			// Expand and collapse each join the expandable flag with the state they change:
			// expanding asks for a collapsed item and collapsing for an expanded one, while the
			// toggle below needs only expandability.
			AddDefinitions(definitions, 0, PropertyGridStates.SelectedItemIsExpandable | PropertyGridStates.SelectedItemIsCollapsed,
				PropertyGridCommandType.ExpandSelectedItem);
			AddDefinitions(definitions, 0, PropertyGridStates.SelectedItemIsExpandable | PropertyGridStates.SelectedItemIsExpanded,
				PropertyGridCommandType.CollapseSelectedItem);
			AddDefinitions(definitions, 0, PropertyGridStates.SelectedItemIsExpandable,
				PropertyGridCommandType.ToggleSelectedItemExpandedState);
			AddDefinitions(definitions, 0, PropertyGridStates.SelectedPropertyIsNotInEditMode,
				PropertyGridCommandType.EnterEditMode);
			AddDefinitions(definitions, 0, PropertyGridStates.SelectedPropertyIsInEditMode,
				PropertyGridCommandType.ExitEditMode);
			AddDefinitions(definitions, 0, PropertyGridStates.FilterAreaIsVisible,
				PropertyGridCommandType.ToggleFilterAreaFocus);
			// Home, End and the scroll commands ask only for displayable items, not for a
			// selection.
			AddDefinitions(definitions, 0, PropertyGridStates.HasDisplayableItems,
				PropertyGridCommandType.MoveToHome, PropertyGridCommandType.MoveToEnd,
				PropertyGridCommandType.ScrollLineUp, PropertyGridCommandType.ScrollLineDown,
				PropertyGridCommandType.ScrollPageUp, PropertyGridCommandType.ScrollPageDown);

			return definitions.ToArray();
		}

		private static CommandWrapper[] GetCommandWrappers()
		{
			List<CommandWrapper> wrappers = new List<CommandWrapper>();

			// Expanding and collapsing from the keyboard leaves an editor's own caret keys alone.
			Add(wrappers, PropertyGridCommandType.ExpandSelectedItem, Key.Right, disallowedStates: PropertyGridStates.SelectedPropertyIsInEditMode);
			Add(wrappers, PropertyGridCommandType.CollapseSelectedItem, Key.Left, disallowedStates: PropertyGridStates.SelectedPropertyIsInEditMode);

			// Enter edits a property and opens or closes a category.
			Add(wrappers, PropertyGridCommandType.EnterEditMode, Key.Enter);
			Add(wrappers, PropertyGridCommandType.EnterEditMode, Key.F2);
			// Enter is bound a second time, limited to a selected category; EnterEditMode's own
			// definition instead requires a property outside edit mode.
			Add(wrappers, PropertyGridCommandType.ToggleSelectedItemExpandedState, Key.Enter, requiredStates: PropertyGridStates.SelectedItemIsCategory);
			Add(wrappers, PropertyGridCommandType.ExitEditMode, Key.Escape);

			Add(wrappers, PropertyGridCommandType.ToggleFilterAreaFocus, Key.F, ModifierKeys.Control);

			return wrappers.ToArray();
		}

		private static void AddDefinitions(List<CommandDefinition> definitions, PropertyGridStates disallowed, PropertyGridStates required, params PropertyGridCommandType[] commands)
		{
			foreach (PropertyGridCommandType command in commands)
				definitions.Add(new CommandDefinition(command, (long)disallowed, (long)required));
		}

		/// <summary>
		/// Binds the key with exactly the given modifiers.
		/// </summary>
		private static void Add(List<CommandWrapper> wrappers, PropertyGridCommandType command, Key key, ModifierKeys modifiers = ModifierKeys.None,
			PropertyGridStates requiredStates = 0, PropertyGridStates disallowedStates = 0)
		{
			// Every modifier not asked for is forbidden: for Ctrl+F the mask is Alt, Shift and
			// Windows, and for plain Right it is all four, so Shift+Right is not this gesture.
			ModifierKeys disallowedModifiers = (ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Windows) & ~modifiers;
			// The wrapper takes disallowed states before required ones, the reverse of this
			// method's optional parameter order.
			wrappers.Add(new CommandWrapper(command, (long)disallowedStates, (long)requiredStates, new KeyGesture(key, modifiers), disallowedModifiers));
		}
	}
}
