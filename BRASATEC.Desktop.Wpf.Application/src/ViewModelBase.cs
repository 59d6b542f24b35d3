using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// Base of the view models that raise their own change notifications by property name.
    /// </summary>
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
