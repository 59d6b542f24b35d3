using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart.
    /// </summary>
    [DontObfuscate]
    public class RingVisualData
    {
        #region Properties

        /// <summary>
        /// Gets or sets all of the arcs that should be displayed.
        /// </summary>
        public ArcVisualDataList Arcs { get; set; }
        #endregion

        /// <summary>
        /// Serializes current <see cref="RingVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="RingVisualData"/>.</returns>
        public string Serialize()
        {
            // Arcs are only serialized here; RingVisualData has no scaling of its own, and the
            // doughnut chart reaches into Arcs directly to scale the slices.
            StringBuilder sb = new StringBuilder();
            bool first = true;

            sb.AppendLine("{");
            // When Arcs is null the result is an empty object rather than an empty arcs list.
            if (Arcs != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.AppendLine("arcs: [");
                for (int i = 0; i < Arcs.Count; i++)
                {
                    if (i != 0) sb.Append(", ");
                    sb.Append(Arcs[i].Serialize());
                }
                sb.AppendLine("]");
            }
            sb.AppendLine("}");

            return sb.ToString();
        }
    }
}
