using System.Windows;
using Synetors.Controls.Editors;


namespace Synetors.Controls.Editors
{
    /// <summary>
    /// Provides data for the <see cref="XamPropertyGrid.CommandExecuting"/> event.
    /// </summary>
    public class PropertyGridCommandExecutingEventArgs : CancellableEventArgs
    {
        #region Private Members

        private readonly PropertyGridCommandType _command;
        private readonly object _commandParameter;
        private readonly FrameworkElement _sourceElement;

        #endregion //Private Members

        #region Constructors

        /// <summary>
        /// Internal and immutable; handlers can change only the cancel flag inherited from
        /// CancellableEventArgs.
        /// </summary>
        internal PropertyGridCommandExecutingEventArgs( PropertyGridCommandType command, object commandParameter, FrameworkElement sourceElement )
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
                return _command;
            }
        }

        /// <summary>
        /// Gets the parameter value, if any, that will be passed when executing the command.
        /// </summary>
        public object CommandParameter
        {
            get
            {
                // Handlers can read the parameter but cannot replace it; the command always runs
                // with the value given here.
                return _commandParameter;
            }
        }

        /// <summary>
        /// The element that is the source of the event.
        /// </summary>
        public FrameworkElement SourceElement
        {
            get
            {
                return _sourceElement;
            }
        }

        #endregion //Properties
    }
}
