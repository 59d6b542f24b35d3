using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a method that gets the unscaled center of category by index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <returns>
    /// The unscaled center of the category.
    /// </returns>
    [XamWidget]
    [UwpWidget]
    public delegate double GetUnscaledGroupCenterHandler(int index);
}
