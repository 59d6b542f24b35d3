using System.Windows;

namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// Represents a serializable element that holds all visual data for the scale.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleVisualData
    {
    }
}
