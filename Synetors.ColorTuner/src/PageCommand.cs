using EnvDTE;
using Synetors.ColorTuner.VisualStudio;
using Synetors.Controls;
using Synetors.ColorTuner.Primitives;
using System.Windows.Controls;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Base class for our commands that work on a <see cref="ColorTunerPageManager"/>
    /// </summary>
    public abstract class PageCommandBase : CommandBase
    {
        /// <summary>
        /// Retrieves if the command can be executed.
        /// </summary>
        /// <param name="parameter">Command data object to determine command availability.</param>
        /// <returns>True if the command can be executed, otherwise false.</returns>
        public override bool CanExecute(object parameter)
        {
            // Always true. Page commands are not gated on the manager's state.
            return true;
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The data for the command.</param>
        public override void Execute(object parameter)
        {
            base.Execute(parameter);

            ColorTunerPageManager data = parameter as ColorTunerPageManager;
            if (data != null)
            {
                ColorTunerPageCommandSource commandSource = this.CommandSource as ColorTunerPageCommandSource;
                // With PopCurrent set, the current page is popped before the command runs.
                // PreviousPageCommand is left out because it pops by itself, so going back never
                // pops twice.
                if (commandSource != null && !(this is PreviousPageCommand))
                {
                    if (commandSource.PopCurrent)
                    {
                        data.PopPage();
                    }
                }

                // This runs after any pop, so CurrentPage here is the page beneath the popped one.
                this.Execute(data);
            }
        }

        /// <summary>
        /// Called when the command executes.
        /// </summary>
        /// <param name="manager">The <see cref="ColorTunerPageManager"/> the command is executing on.</param>
        protected abstract void Execute(ColorTunerPageManager manager);
    }

    /// <summary>
    /// Command for refreshing the current <see cref="ColorTunerPage"/> if it is of a type that can refresh itself,
    /// <see cref="IColorTunerPage"/>
    /// </summary>
    public class RefreshCurrentPageCommand : PageCommandBase
    {
        /// <summary>
        /// Outlines the way commands are executed
        /// </summary>
        /// <param name="manager">A <see cref="ColorTunerPageManager"/> representing the pagemanager of the project.</param>
        protected override void Execute(ColorTunerPageManager manager)
        {
            // If there is no current page, this does nothing.
            if (manager.CurrentPage != null)
            {
                manager.CurrentPage.Refresh();
            }
        }
    }

    /// <summary>
    /// Command invokes the data reload of the current open projects in the visual studio host.
    /// </summary>
    public class ReloadProjectsCommand : PageCommandBase
    {
        /// <summary>
        /// Outlines the way commands are executed
        /// </summary>
        /// <param name="manager">A <see cref="ColorTunerPageManager"/> representing the pagemanager of the project.</param>
        protected override void Execute(ColorTunerPageManager manager)
        {
            // If there is no VS manager, this does nothing.
            if (manager.VSManager != null)
            {
                manager.VSManager.Invalidate();
            }
        }
    }

    /// <summary>
    /// A command type that indicates that the browser should revert to the previous page.
    /// </summary>
    public class PreviousPageCommand : PageCommandBase
    {
        /// <summary>
        /// When overriden in a derived class, executes logic using the specified data manager.
        /// </summary>
        /// <param name="manager">The <see cref="ColorTunerPageManager"/> representing the page manager of the current project.</param>
        protected override void Execute(ColorTunerPageManager manager)
        {
            // Pops exactly one page, because the base class skips the PopCurrent pop for this
            // command.
            manager.PopPage();
        }
    }
}
