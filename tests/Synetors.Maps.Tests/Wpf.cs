using System;
using System.Windows;

namespace Synetors.Maps.Tests
{
    /// <summary>
    /// Sets a dependency property as WPF does. Mono's WindowsBase stores the value but runs no
    /// PropertyChangedCallback, so under Mono the callback is run here.
    /// </summary>
    internal static class Wpf
    {
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        public static void Set(DependencyObject d, DependencyProperty property, object value)
        {
            object old = d.GetValue(property);
            d.SetValue(property, value);
            PropertyChangedCallback callback = property.GetMetadata(d.GetType()).PropertyChangedCallback;
            if (IsMono && callback != null && !Equals(old, value))
            {
                callback(d, new DependencyPropertyChangedEventArgs(property, old, value));
            }
        }
    }
}
