using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AreaSeries properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class AreaSeriesDescription : Synetors.Controls.Description.HorizontalAnchoredCategorySeriesDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AreaSeries"; } }
        /// <summary>
        /// Holds a name from "UnknownValuePlotting@names"; the setter does not check it.
        /// </summary>
        string _unknownValuePlotting;

        /// <summary>
        /// Constructor for AreaSeriesDescription.
        /// </summary>
        public AreaSeriesDescription() {

        }


        /// <summary>
        /// Setter/Getter for UnknownValuePlotting
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("unknownValuePlotting")]
        public string UnknownValuePlotting {
            get { return _unknownValuePlotting; }
            // Marks the property dirty on every assignment.
            set { _unknownValuePlotting = value; MarkDirty("UnknownValuePlotting"); }
        }

    }
}
