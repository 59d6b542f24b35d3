using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Synetors.Controls;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ColorTunerContentControl
    /// </summary>
    public abstract class ColorTunerContentControl : Control, ICommandTarget
	{

		private ColorTunerPage _page = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorTunerContentControl"/> class.
        /// </summary>
	    protected ColorTunerContentControl()
	    {
			this.IsTabStop = false;
	    }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
	    public ColorTunerPage Page
        {
            // Setting the same page again does nothing. A new page re-runs the visual state logic
            // at once, even before the template exists.
            get { return _page; }
            set
            {
                if(_page != value)
                {
                    _page = value;
                    EnsureVisualStates();
                }
            }
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            // Gives a page a way to re-evaluate visual states without reassigning Page.
            EnsureVisualStates();
        }

        /// <summary>
        /// Ensures the state of the visual.
        /// </summary>
        protected virtual void EnsureVisualStates()
        {
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Re-applies states once template parts exist, because states set before templating
            // would have had no visual effect.
            EnsureVisualStates();
        }

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
        protected virtual bool SupportsCommand(ICommand command)
        {
            // By default the control handles no commands, so commands fall through to an ancestor
            // target.
            return false;
        }

        /// <summary>
        /// Determines whether the specified command supports command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns><c>true</c> if the specified command supports command; otherwise, <c>false</c>.</returns>
        bool ICommandTarget.SupportsCommand(ICommand command)
        {
            return SupportsCommand(command);
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.Object.</returns>
        protected virtual object GetParameter(CommandSource source)
        {
            // By default the command receives no parameter.
            return null;
        }

        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>System.Object.</returns>
        object ICommandTarget.GetParameter(CommandSource source)
        {
            return GetParameter(source);
        }

    }
}
