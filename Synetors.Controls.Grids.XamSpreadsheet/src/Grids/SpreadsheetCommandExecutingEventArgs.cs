using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the SpreadsheetCommandExecutingEvent event.
    /// </summary>
    public class SpreadsheetCommandExecutingEventArgs : CancellableEventArgs
    {
        /// <summary>
        /// Same fields as the executed arguments; setting Cancel from the base class lets a handler
        /// stop the command before it runs.
        /// </summary>
        private readonly SpreadsheetCommandType _command;
        private readonly object _commandParameter;
        private readonly FrameworkElement _sourceElement;

        /// <summary>
        /// Only the control creates these arguments; the parameter and source element pass through
        /// unchanged.
        /// </summary>
        internal SpreadsheetCommandExecutingEventArgs(SpreadsheetCommandType command, object commandParameter, FrameworkElement sourceElement)
        {
            _command = command;
            _commandParameter = commandParameter;
            _sourceElement = sourceElement;
        }

        /// <summary>
        /// Gets the command being executed.
        /// </summary>
        public SpreadsheetCommandType Command
        {
            get { return _command; }
        }

        /// <summary>
        /// Gets the parameter being passed along with this command.
        /// </summary>
        public object CommandParameter
        {
            get { return _commandParameter; }
        }

        /// <summary>
        /// Gets the source attached to this command.
        /// </summary>
        public FrameworkElement SourceElement
        {
            get { return _sourceElement; }
        }
    }
}
