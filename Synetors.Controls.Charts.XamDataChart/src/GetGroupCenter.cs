using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a method that gets the center of category by index.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="window">The window rect.</param>
    /// <param name="viewport">The viewport rect.</param>
    /// <param name="effectiveViewport">The effective viewport rect.</param>
    /// <returns>
    /// The center of the category.
    /// </returns>
    [XamWidget]
    [UwpWidget]
    public delegate double GetGroupCenterHandler(int index, Rect window, Rect viewport, Rect effectiveViewport);
}
