using System;
using System.Windows;
using Synetors.Controls.Editors;


namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides data for the <see cref="XamPropertyGrid.CommandExecuted"/> event.
    /// </summary>
    public class PropertyGridCommandExecutedEventArgs : EventArgs
    {
        #region Private Members

        private readonly PropertyGridCommandType _command;
        private readonly object _commandParameter;
        private readonly FrameworkElement _sourceElement;

        #endregion //Private Members

        #region Constructors

        /// <summary>
        /// Internal constructor: only the grid creates these arguments, and all three values are
        /// fixed after creation.
        /// </summary>
        internal PropertyGridCommandExecutedEventArgs( PropertyGridCommandType command, object commandParameter, FrameworkElement sourceElement )
        {
            _command = command;
            _commandParameter = commandParameter;
            _sourceElement = sourceElement;
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets the type of command that is being executed.
        /// </summary>
        public PropertyGridCommandType Command
        {
            get
            {
                // The command type, parameter and source element are the same values that were
                // passed to the matching CommandExecuting arguments.
                return _command;
            }
        }

        /// <summary>
        /// Gets the parameter, if any, that should be passed when executing the command.
        /// </summary>
        public object CommandParameter
        {
            get
            {
                return _commandParameter;
            }
        }

        /// <summary>
        /// The element that was the source of the event.
        /// </summary>
        public FrameworkElement SourceElement
        {
            get
            {
                // May be null when the command did not come from an element; it is not checked
                // here.
                return _sourceElement;
            }
        }

        #endregion //Properties
    }
}
