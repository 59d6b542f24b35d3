using System;
using System.Globalization;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// The application settings a project screen shows and edits: the locale and the folder of
    /// new projects, read from and written to the running application's settings.
    /// </summary>
    public class ApplicationSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// The running application's settings; the application sets them when it starts.
        /// </summary>
        public static IWPFApplicationSettings Settings { get; set; }

        public CultureInfo Locale
        {
            get { return Settings?.CurrentCulture ?? CultureInfo.CurrentCulture; }
        }

        public string DefaultNewProjectDirectory
        {
            get { return Settings?.DefaultNewProjectDirectory ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
            set
            {
                if (Settings != null)
                {
                    Settings.DefaultNewProjectDirectory = value;
                }
                RaisePropertyChanged("DefaultNewProjectDirectory");
            }
        }
    }
}
