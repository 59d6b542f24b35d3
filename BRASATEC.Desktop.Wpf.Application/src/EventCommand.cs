/*
 * ICommand whose execute and can-execute delegates take EventToCommandArgs, the parameter being
 * cast to that type on each call. Without a can-execute delegate the command is always enabled,
 * and CanExecuteChanged is routed to CommandManager.RequerySuggested so WPF re-queries it on its
 * own schedule.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class EventCommand : ICommand
    {
        private readonly Action<EventToCommandArgs> _execute;
        private readonly Predicate<EventToCommandArgs> _canexecute;

        public EventCommand(Action<EventToCommandArgs> execute) : this(execute, null)
        {
        }

        public EventCommand(Action<EventToCommandArgs> execute,  Predicate<EventToCommandArgs> canexecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canexecute = canexecute;
        }

        public bool CanExecute(object parameter)
        {
            // A parameter of another type throws InvalidCastException; null casts to null and is
            // passed on.
            return _canexecute == null || _canexecute((EventToCommandArgs)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((EventToCommandArgs)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
    }
}
