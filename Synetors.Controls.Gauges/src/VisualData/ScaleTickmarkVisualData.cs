using System.Collections.Generic;

namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// Represents a serializable element that holds all visual data for a tickmark.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleTickmarkVisualDataList: List<ScaleTickmarkVisualData>
    {
    }
    /// <summary>
    /// Represents a serializable element that holds all visual data for a tickmark.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleTickmarkVisualData
    {
        /// <summary>
        /// Gets or sets the Path visual data.
        /// </summary>
        public PrimitiveVisualData TickPath { get; set; }

        /// <summary>
        /// Outputs a string in JS format that could be used for the current visual data structure.
        /// </summary>
        public string Serialize()
        {
            // TickPath must not be null here; the viewport scaling skips null paths, but this
            // method does not.
            string path = "{ tickPath: " + TickPath.Serialize() + "}";

            return path;
        }
    }
}
