/*
 * Bundle of a command parameter, an event's sender and its event args, filled through Create and
 * handed to EventCommand's delegates as their parameter.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class EventToCommandArgs : EventArgs
    {
        public object CommandParameter
        {
            get; private set;
        }
        public object Sender
        {
            get; private set;
        }
        public object Arguments
        {
            get; private set;
        }

        public static EventToCommandArgs Create(object commandparameter, object sender, object arguments)
        {
            return new EventToCommandArgs() { CommandParameter = commandparameter, Sender = sender, Arguments = arguments };
        }
    }
}
