using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using BRASATEC.Application;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Bundles the bound window and project view model into the WindowAndProjectObject that the
    /// scenario settings commands take; values of other types are dropped.
    /// </summary>
    internal class WindowAndProjectObjectConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new WindowAndProjectObject();
            foreach (object val in values)
            {
                if (val is Window)
                    result.Window = (Window)val;
                else if (val is ProjectViewModel)
                    result.ProjectVM = (ProjectViewModel)val;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Builds the SimulationRunInfo that the simulate and report commands take from the bound
    /// window and selected utility run. Errors go to a message box, or with AggregateErrors to
    /// the collector that the simulate-all commands report once the queue is done.
    /// </summary>
    internal class SimulationRunInfoConverter : IMultiValueConverter
    {
        public bool AggregateErrors { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new ScenarioViewModel.SimulationRunInfo
            {
                UserInteraction = AggregateErrors ? (IUserInteraction)new ErrorAggregatorUserInteraction() : new MessageBoxUserInteraction()
            };
            foreach (object val in values)
            {
                if (val is Window)
                    result.ParentWindow = (Window)val;
                else if (val is string)
                    result.SelectedUtilityRun = (string)val;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Bundles the dock manager and the selected scenario's label into the
    /// DockManagerSelectedTabNameInfo that the delete-scenario command takes to close that tab.
    /// </summary>
    internal class DockManagerSelectedTabNameInfoConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new ProjectViewModel.DockManagerSelectedTabNameInfo();
            foreach (object val in values)
            {
                if (val is Synetors.Windows.DockManager.XamDockManager)
                    result.DockManager = (Synetors.Windows.DockManager.XamDockManager)val;
                else if (val is string)
                    result.TabName = (string)val;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Pairs the bound pricing table with its window into the PricingTableVMAggregator that the
    /// remove-table command takes.
    /// </summary>
    internal class PricingTableVMAggregatorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new PricingTableVMAggregator();
            foreach (object val in values)
            {
                if (val is Window)
                    result.Window = (Window)val;
                else if (val is PricingInfoTableViewModel)
                    result.TableVM = (PricingInfoTableViewModel)val;
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Runs a command when its event fires, passing the EventToCommandArgs (command parameter,
    /// sender, event arguments) that the grid-event commands read.
    /// </summary>
    internal class EventToCommandAction : System.Windows.Interactivity.TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(EventToCommandAction));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(EventToCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var args = EventToCommandArgs.Create(CommandParameter, AssociatedObject, parameter);
            if (Command != null && Command.CanExecute(args))
                Command.Execute(args);
        }
    }
}
