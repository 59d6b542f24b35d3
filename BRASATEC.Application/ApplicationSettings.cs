using System.Globalization;

namespace BRASATEC.Application
{
    /// <summary>
    /// The program's settings as the older data parts (197) read them.
    /// </summary>
    public interface IApplicationSettings
    {
        CultureInfo CurrentCulture { get; }
    }

    /// <summary>
    /// Lets the program hand its settings to an object; the property is write-only.
    /// </summary>
    public interface IRequireApplicationSettings
    {
        IApplicationSettings ApplicationSettings { set; }
    }
}
