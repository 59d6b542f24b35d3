using EnvDTE;
using Synetors.ColorTuner.Messages;
using Synetors.ColorTuner.VisualStudio;
using Synetors.Controls;
using Microsoft.VisualStudio.Shell.Interop;
using Synetors.ColorTuner.Primitives;
using Synetors.ColorTuner.EventAggregator;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Base class for our commands that work on a <see cref="ThemeItem"/>
    /// </summary>
    public abstract class ThemeCommandBase : CommandBase
    {
        /// <summary>
        /// Retrieves if the command can be executed.
        /// </summary>
        /// <param name="parameter">Command data object to determine command availability.</param>
        /// <returns>True if the command can be executed, otherwise false.</returns>
        public override bool CanExecute(object parameter)
        {
            // Always true. Subclasses narrow this where an item must meet a condition.
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The data for the command.</param>
        public override void Execute(object parameter)
        {
            // Any parameter that is not a ThemeItem is ignored after the base call.
            base.Execute(parameter);

            ThemeItem data = parameter as ThemeItem;
            if (data != null)
            {
                this.Execute(data);
            }
        }

        /// <summary>
        /// Called when the command executes.
        /// </summary>
        /// <param name="item">The <see cref="ThemeItem"/> the command is executing on.</param>
        protected abstract void Execute(ThemeItem item);
    }

    /// <summary>
    /// Command class for saving a theme.
    /// </summary>
    public class SaveThemeCommand : ThemeCommandBase
    {
        /// <summary>
        /// Retrieves if the command can be executed.
        /// </summary>
        /// <param name="parameter">Command data object to determine command availability.</param>
        /// <returns>True if the command can be executed, otherwise false.</returns>
        public override bool CanExecute(object parameter)
        {
            // Saving requires a valid item. Removing uses the base rule, which always allows it.
            ThemeItem themeItem = parameter as ThemeItem;
            return themeItem != null && themeItem.IsValid;
        }

        /// <summary>
        /// Called when the command executes.
        /// </summary>
        /// <param name="item">The <see cref="ThemeItem"/> the command is executing on.</param>
        protected override void Execute(ThemeItem item)
        {
            ThemeItem.SaveThemeItem(item);
        }
    }

    /// <summary>
    /// Command class for removing the current <see cref="ThemeItem"/>
    /// </summary>
    public class RemoveThemeCommand : ThemeCommandBase
    {
        /// <summary>
        /// Called when the command executes.
        /// </summary>
        /// <param name="item">The <see cref="ThemeItem"/> the command is executing on.</param>
        protected override void Execute(ThemeItem item)
        {
            ThemeItem.RemoveThemeItem(item);
        }
    }

    /// <summary>
    /// Command source for performing a <see cref="ThemeCommands"/> action on a <see cref="ThemeItem"/>.
    /// </summary>
    public class ThemesCommandSource : CommandSource
    {
        /// <summary>
        /// Gets or sets the command type to perform on the associated <see cref="ThemeItem"/>. 
        /// </summary>
        /// <value>One of the <see cref="ThemeCommands"/> enumerations representing a command type to perform on a <see cref="ThemeItem"/>.</value>
        public ThemeCommands CommandType { get; set; }

        /// <summary>
        /// Returns the requested command instance based on the <see cref="CommandType"/>.
        /// </summary>
        /// <returns>Returns a <see cref="ICommand"/> for the given <see cref="CommandType"/>.</returns>
        protected override System.Windows.Input.ICommand ResolveCommand()
        {
            // A new command instance is created on each resolve. Any type not listed returns null.
            switch (CommandType)
            {
                case ThemeCommands.SaveTheme:
                    return new SaveThemeCommand();
                case ThemeCommands.RemoveTheme:
                    return new RemoveThemeCommand();
            }

            return null;
        }
    }
}
