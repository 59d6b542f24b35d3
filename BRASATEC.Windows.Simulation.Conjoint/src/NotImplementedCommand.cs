using System;
using System.Diagnostics;
using System.Windows.Input;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A command object which displays a temporary message indicating that the method passed in was 
    /// attempted to perform but no implementation has been written yet
    /// </summary>
    internal class NotImplementedCommand : ICommand
    {
        /// <summary>
        /// Always false, so a control bound to this command stays disabled and Execute runs only
        /// when it is called directly.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return false;
        }

        // required
        public event EventHandler CanExecuteChanged
        {
            // Handlers are dropped because the result of CanExecute never changes.
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            // Getting the calling method
            // http://stackoverflow.com/questions/17621775/how-can-i-get-the-calling-method-name
            StackFrame frame = new StackFrame(1, true); // the 1 is to skip one backwards in the stackframe
            System.Windows.MessageBox.Show(
                string.Format(
                    "The method '{0}.{1}' has been bound to a command, but no implementation exists yet.",
                    frame.GetMethod().DeclaringType.Name, // http://stackoverflow.com/questions/1548245/get-the-declaring-type-of-the-method-that-called-me
                    frame.GetMethod().Name));
        }
    }

}
