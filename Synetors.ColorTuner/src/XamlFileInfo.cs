/*
 * Wraps a FileInfo for listing in the UI: FileName and Path read from the wrapped file,
 * ShouldBeImported is a dependency property whose change callback also raises PropertyChanged, and
 * ShouldBeWashed is a plain internal flag the constructor sets to true.
 */
namespace Synetors.ColorTuner
{
    using System.Windows;
    using System.IO;

    public class XamlFileInfo : DependencyObjectNotifier
    {
        private readonly FileInfo _file;

        public XamlFileInfo(FileInfo fileInfo)
        {
            this._file = fileInfo;
            this.ShouldBeWashed = true;
        }

        public bool ShouldBeImported
        {
            get { return (bool)GetValue(ShouldBeImportedProperty); }
            set { SetValue(ShouldBeImportedProperty, value); }
        }

        private static void ShouldBeImportedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            XamlFileInfo fileInfo = (XamlFileInfo)obj;
            fileInfo.OnPropertyChanged("ShouldBeImported");
        }

        /// <summary>
        /// Registered without a default value in its metadata, so ShouldBeImported starts as false;
        /// every change runs ShouldBeImportedChanged, which calls OnPropertyChanged for
        /// INotifyPropertyChanged listeners.
        /// </summary>
        public static readonly DependencyProperty ShouldBeImportedProperty =
            DependencyProperty.Register("ShouldBeImported", typeof(bool),
            typeof(XamlFileInfo), new PropertyMetadata(ShouldBeImportedChanged));

        public string FileName { get { return this._file.Name; } }

        public string Path { get { return this._file.FullName; } }

        internal bool ShouldBeWashed { get; set; }
    }
}
