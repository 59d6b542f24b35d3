/*
 * Describes a polar spline series: Type reports "PolarSplineSeries", and the one added property,
 * Stiffness, is stored in a field. Its setter then passes the property name to MarkDirty on every
 * assignment.
 */
using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class PolarSplineSeriesDescription : PolarLineSeriesBaseDescription
    {
        /// <summary>
        /// Defaults to 0.0 until Stiffness is set. The setter does no range check, so any double,
        /// NaN included, is kept as given.
        /// </summary>
        private double _stiffness;

        public override string Type
        {
            get
            {
                return "PolarSplineSeries";
            }
        }

        public PolarSplineSeriesDescription()
        {
        }

        [ClientNameAttribute("stiffness")]
        public double Stiffness
        {
            get
            {
                return _stiffness;
            }
            set
            {
                _stiffness = value;

                MarkDirty("Stiffness");
            }
        }
    }
}
