using System;
using System.Windows;

namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Arguments provided for the SpreadsheetCommandExecutedEvent event.
    /// </summary>
    public class SpreadsheetCommandExecutedEventArgs : EventArgs
    {
        /// <summary>
        /// The three values are fixed at construction, so handlers see the command exactly as it
        /// was run.
        /// </summary>
        private readonly SpreadsheetCommandType _command;
        private readonly object _commandParameter;
        private readonly FrameworkElement _sourceElement;

        /// <summary>
        /// Internal so that only the control raises this event; the parameter and source element
        /// may be null.
        /// </summary>
        internal SpreadsheetCommandExecutedEventArgs(SpreadsheetCommandType command, object commandParameter, FrameworkElement sourceElement)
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
