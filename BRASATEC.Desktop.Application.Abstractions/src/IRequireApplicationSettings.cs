namespace BRASATEC.Desktop.Application.Abstractions
{
    /// <summary>
    /// Lets the shell inject the settings object; the property is write-only.
    /// </summary>
    public interface IRequireApplicationSettings
    {
        /// <summary>
        /// The shell will set a reference to the application setting.
        /// The user might change local settings.
        /// </summary>
        IApplicationSettings ApplicationSettings
        { 
            set;
        }
    }
}
