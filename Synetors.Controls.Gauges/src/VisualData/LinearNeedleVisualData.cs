using System.Collections.Generic;

namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// A collection of LinearNeedleVisualData.
    /// </summary>
    [DontObfuscate]
    public class LinearNeedleVisualDataList : List<LinearNeedleVisualData>
    {
    }

    /// <summary>
    /// Represents the visual data of a linear needle.
    /// </summary>
    [DontObfuscate]
    public class LinearNeedleVisualData : ToolTipItemVisualData
    {
        /// <summary>
        /// Gets or sets the value of the needle.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Serializes the visual data.
        /// </summary>
        public override string Serialize()
        {
            // Value is formatted with the invariant culture, so the decimal separator is always a
            // period.
            return "{ value: " + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", type: '" + this.Type + "'}";
        }

        /// <summary>
        /// Gets type
        /// </summary>
        public override string Type
        {
            // Fixed as "needle" so consumers of the serialized data can tell needle items apart
            // from other tooltip items.
            get
            {
                return "needle";
            }
        }

    }
}
