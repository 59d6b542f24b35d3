/*
 * Data carriers for a gauge's needle angle and its range paths, each able to write itself as a
 * small object-literal string.
 */
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Primitives;
using Synetors.Controls.Gauges.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData
{
    [DontObfuscate]
    public class NeedleVisualData
    {
        public double Angle { get; set; }

        /// <summary>
        /// Produces a small object-literal style string with the angle in the invariant culture's
        /// number format.
        /// </summary>
        public string Serialize()
        {
            return "{ angle: " + Angle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}";
        }
    }

    [DontObfuscate]
    public class RangeVisualDataList : List<RangeVisualData>
    {
    }

    [DontObfuscate]
    public class RangeVisualData
    {
        public PrimitiveVisualData RangePath { get; set; }

        /// <summary>
        /// Nests the path's own serialized text under rangePath; a null RangePath throws
        /// NullReferenceException here.
        /// </summary>
        public string Serialize()
        {
            return "{ rangePath: " + RangePath.Serialize() + "}";
        }
    }
}
