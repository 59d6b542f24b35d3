using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Custom indicator that allows for using an user supplied financial indicator strategy.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class CustomIndicatorDescription : StrategyBasedIndicatorDescription {

        /// <summary>
        /// Type name for description and assoiciation of legacy properties with presentation.
        /// </summary>
        public override string Type {
            // Adds no properties; its settings all come from StrategyBasedIndicatorDescription and
            // it differs only in this type name.
            get {
                return "CustomIndicator";
            }
        }

        /// <summary>
        /// Creates an instance of the CustomIndicatorDescription class.
        /// </summary>
        public CustomIndicatorDescription() {
        }
    }
}
