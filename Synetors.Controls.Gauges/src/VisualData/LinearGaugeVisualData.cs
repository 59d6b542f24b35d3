using System.Text;

namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// A class that holds the visual data for a linear gauge. It is ment to be populated data from the objects that are the part of the LinearGaugeFrame.
    /// </summary>
    [DontObfuscate]
    public class LinearGaugeVisualData : LinearGraphVisualData
    {
        /// <summary>
        /// Gets or sets the path data for the needle 
        /// </summary>
        public PrimitiveVisualData NeedlePath { get; set; }

        /// <summary>
        /// Gets or sets the visual data for the needle tooltip.
        /// </summary>
        public LinearNeedleVisualData Needle { get; set; }

        /// <summary>
        /// Scales all the paths if their data.
        /// </summary>
        public override void ScaleByViewport()
        {
            base.ScaleByViewport();
            if(NeedlePath != null)
                this.NeedlePath.ScaleByViewport(Viewport);
        }

        /// <summary>
        /// Serialized the info in json format.
        /// </summary>
        public override string Serialize()
        {
            // The base output is expected to end with a closing brace, which is dropped so the
            // needle entries can be added inside the same object.
            var str = base.Serialize();
            var sb = new StringBuilder();
            // When the base output is empty, no separator goes before the first entry.
            bool @continue = str.Length == 0;
            if(NeedlePath != null)
            {
                if(@continue)
                    @continue = false;
                else
                    sb.Append(", ");

                sb.Append("needlePath: ");
                sb.AppendLine(NeedlePath.Serialize());
            }
            if(Needle != null)
            {
                if(@continue)
                    @continue = false;
                else
                    sb.Append(", ");
                sb.Append("needle: ");
                sb.AppendLine(Needle.Serialize());
            }
            // With no needle data the base string is returned as it is.
            if(@continue)
                return str;
            sb.Append("}");

            // If the base output is empty but needle data exists, Substring(0, -1) throws
            // ArgumentOutOfRangeException.
            return str.Substring(0, str.Length - 1) + sb.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the LinearGaugeVisualData class.
        /// </summary>
        public LinearGaugeVisualData()
        {
        }
    }
}
