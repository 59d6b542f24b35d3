/*
 * Declares the callback signature for events that report a changed dictionary value.
 */
using System;

namespace BRASATEC.Desktop.Wpf.Application
{
    public delegate void DictionaryValueChangedEventHandler( Object sender, DictionaryValueChangedEventArgs e );
}
