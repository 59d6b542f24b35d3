namespace Synetors.Controls.Gauges.VisualData
{
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearScaleVisualData
    {
        // This intentionally left blank.
    } // LinearScaleVisualData
} // Synetors.Controls.Gauges.VisualData
