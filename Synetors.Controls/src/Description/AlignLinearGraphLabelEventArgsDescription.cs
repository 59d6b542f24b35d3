using System;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Class for AlignLinearGraphLabelEventArgs properties description.
    /// </summary>
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class AlignLinearGraphLabelEventArgsDescription : Synetors.Controls.Description.FormatLinearGraphLabelEventArgsDescription {

        /// <summary>
        /// Returns the type string.
        /// </summary>
        public override string Type { get { return "AlignLinearGraphLabelEventArgs"; } }

        /// <summary>
        /// Constructor for AlignLinearGraphLabelEventArgsDescription.
        /// </summary>
        public AlignLinearGraphLabelEventArgsDescription() {

        }


    }
}
