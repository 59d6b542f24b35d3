// A stand-in for the Synetors ribbon's toggle button tool, which 021 names. It stands here rather
// than with the rest of the ribbon stand-in (stubs/Synetors.Wpf/Ribbon.cs) because that assembly
// also holds the combo editor's Synetors.Controls.Editors.SelectionChangedEventArgs, whose name
// would clash in 021 with 216's class of that name, the one the rich-text editor hands out.
using System.Windows.Controls.Primitives;

namespace Synetors.Windows.Ribbon
{
    public class ToggleButtonTool : ToggleButton
    {
    }
}
