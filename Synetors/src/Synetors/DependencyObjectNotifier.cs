using System.ComponentModel;
using System.Windows;

namespace Synetors
{
    /// <summary>
    /// A DependencyObject that also raises INotifyPropertyChanged notifications, for properties
    /// kept outside the dependency property system.
    /// </summary>
    public class DependencyObjectNotifier : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property named.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }
    }
}
