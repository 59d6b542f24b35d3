using System.Globalization;

namespace BRASATEC.Desktop.Application.Abstractions
{
    // NotifyAllVersions, NotifyUpdates and Disabled are the WPF library's (212) names for these.
    public enum VersionCheckOptions { Latest, Update, Disable, NotifyAllVersions = Latest, NotifyUpdates = Update, Disabled = Disable };
    public interface IApplicationSettings
    {
        CultureInfo CurrentCulture { get; set; }

        VersionCheckOptions UpdateCheckOption { get; set; }

        bool Load();

        bool Save();

        /// <summary>
        /// Returns object, so callers must cast to the setting's concrete type.
        /// </summary>
        object GetSetting(string strSettingName);
    }
}
