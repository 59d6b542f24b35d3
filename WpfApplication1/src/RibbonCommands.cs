/*
 * Exposes one shared ApplyListStyleCommand instance as a static field that markup or code can bind
 * to. The command implements ICommand, reports that it can always run, and stores
 * CanExecuteChanged subscribers in a private delegate field.
 */
using System;
using System.Windows.Input;

namespace WpfApplication1
{
    public class RibbonCommands
    {

        #region Properties

        /// <summary>
        /// Being static and readonly, every reference gets the same command instance for the life
        /// of the application.
        /// </summary>
        public static readonly ApplyListStyleCommand ApplyListStyle = new ApplyListStyleCommand();

        #endregion // Properties

        #region Constructor

        public RibbonCommands()
        {
        }

        #endregion // Constructor
    }

    public class ApplyListStyleCommand : ICommand
    {
        #region Member Variables

        private EventHandler _canExecuteChanged;

        #endregion Member Variables

        #region CanExecute
        /// <summary>
        /// The parameter is ignored and true is returned, so controls bound to this command are
        /// never disabled by it.
        /// </summary>
        public bool CanExecute(Object parameter)
        {
            return true;
        }
        #endregion //CanExecute

        #region CanExecuteChanged

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are combined into the private delegate instead of being routed through
            // CommandManager.RequerySuggested.
            add { _canExecuteChanged += value; }
            remove { _canExecuteChanged -= value; }
        }

        #endregion // CanExecuteChanged

        #region Execute

        public void Execute(Object parameter)
        {
           
        }

        #endregion // Execute
    }
}
