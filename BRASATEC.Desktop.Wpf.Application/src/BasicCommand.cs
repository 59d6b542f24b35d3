using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// A command over an action and an optional predicate, both taking the command parameter.
    /// Without a predicate it can always run; WPF asks again whenever it re-queries commands.
    /// </summary>
    [ExcludeFromCodeCoverage] // Simple class with only delegation code that should not be tested
    public class BasicCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public BasicCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
