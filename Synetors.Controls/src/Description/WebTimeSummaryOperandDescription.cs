using System;
using System.Runtime.CompilerServices;
using System.Dynamic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// [WebComponent(SkipSuffix=true, MarshalByValueAlias="GridSummaryDescription")]
    /// Specifies a time-based summary operand.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class WebTimeSummaryOperandDescription : WebSummaryOperandDescription
    {
        /// <summary>
        /// Overrides the inherited Type so hosts receive the key WebTimeSummaryOperand rather than
        /// the base operand's key.
        /// </summary>
        public override string Type
        {
            get
            {
               return "WebTimeSummaryOperand";
            }
        }
        /// <summary>
        /// Specifies a time-based summary operand.
        /// </summary>
        public WebTimeSummaryOperandDescription() { }
    }
}
