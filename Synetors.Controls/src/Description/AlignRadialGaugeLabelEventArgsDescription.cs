using System;
using System.ComponentModel;
using Synetors.Controls.Gauges;
using Synetors.Controls.Gauges.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AlignRadialGaugeLabelEventArgs properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class AlignRadialGaugeLabelEventArgsDescription : Synetors.Controls.Description.FormatRadialGaugeLabelEventArgsDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AlignRadialGaugeLabelEventArgs"; } }

        /// <summary>
        /// Constructor for AlignRadialGaugeLabelEventArgsDescription.
        /// </summary>
        public AlignRadialGaugeLabelEventArgsDescription() {

        }


    }
}
