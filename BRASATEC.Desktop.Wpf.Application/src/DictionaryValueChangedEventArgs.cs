/*
 * Event data naming a dictionary key with its value before and after a change; its setters are
 * private, so Create is how the three values get filled.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class DictionaryValueChangedEventArgs : EventArgs
    {
        public string Key
        {
            get; private set;
        }
        public object OldValue
        {
            get; private set;
        }
        public object NewValue
        {
            get; private set;
        }

        public static DictionaryValueChangedEventArgs Create(String key, object oldvalue, object newvalue)
        {
            // An OldValue of null can mean either that the key was new or that it held null.
            return new DictionaryValueChangedEventArgs() { Key = key, OldValue = oldvalue, NewValue = newvalue };
        }
    }
}
