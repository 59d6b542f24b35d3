/*
 * Describes a radial area series: Type reports "RadialAreaSeries", and the one added string
 * property, UnknownValuePlotting, is stored and passed by name to MarkDirty on each set.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class RadialAreaSeriesDescription : AnchoredRadialSeriesDescription
    {
        /// <summary>
        /// Null until set. The setter takes any string and does not check it against the two names
        /// listed in the metadata.
        /// </summary>
        private string _unknownValuePlotting;

        public override string Type
        {
            get
            {
                return "RadialAreaSeries";
            }
        }

        public RadialAreaSeriesDescription()
        {
        }

        [ClientNameAttribute("unknownValuePlotting")]
        public string UnknownValuePlotting
        {
            get
            {
                return _unknownValuePlotting;
            }
            set
            {
                _unknownValuePlotting = value;

                MarkDirty("UnknownValuePlotting");
            }
        }
    }
}
