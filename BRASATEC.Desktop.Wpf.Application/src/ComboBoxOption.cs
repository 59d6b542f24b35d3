using System.Diagnostics.CodeAnalysis;
using System.Windows;


namespace BRASATEC.Desktop.Wpf.Application
{
    [ExcludeFromCodeCoverage] // Simple class with only notification code that should not be tested
    public class ComboBoxOption : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// Name and Value raise no change notification; only IsEnabled does, and it starts false.
        /// </summary>
        public string Name { get; set; }

        public object Value { get; set; }

        bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }
    }
}
